/*
 * Plays background music on one dedicated AudioSource and sound effects on a pool of child
 * AudioSources created on demand. Awake records the instance for the static methods, which check
 * the option flags and the instance before forwarding a call. Clips and volumes come from the
 * Sound table in ZGDataContainer. BGM changes fade out and in through coroutines, and the pause
 * methods store state that the matching resume methods restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZGSoundMgr : MonoBehaviour {

    public AudioSource _bgmAudioSource;
    /// <summary>
    /// Volume saved by AllStopBgm and reapplied by ResumeBgm. It stays 1.0 until the first pause.
    /// </summary>
    float _bgmVolume = 1.0f;
    public int _bgmMaxStage = 12;

    
    private static ZGSoundMgr _instance = null;
    /// <summary>
    /// Every Awake overwrites _instance, so the static methods use the most recently awakened
    /// manager. Children start inactive because GetAudioSource treats inactive, idle sources as
    /// free.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        Transform trans = this.transform;
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child != null)
                child.gameObject.SetActive(false);
        }
    }
    public List<AudioSource> _audioSource = new List<AudioSource>();
    /// <summary>
    /// First deactivates sources that have finished, then returns the first idle, inactive one.
    /// Without the first pass, finished sources would never be reused and the pool would only grow.
    /// Make is called only when no source is free.
    /// </summary>
    AudioSource GetAudioSource()
    {
        for (int i = 0; i < _audioSource.Count; i++)
        {
            if (_audioSource[i].isPlaying == false &&
                _audioSource[i].gameObject.activeSelf)
            {
                _audioSource[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < _audioSource.Count; i++)
        {
            if (_audioSource[i].isPlaying == false &&
                _audioSource[i].gameObject.activeSelf == false)
            {
                return _audioSource[i];
            }
        }
        return Make();
    }

    /// <summary>
    /// Each new source is parented under the manager, does not play on awake and starts inactive
    /// before it joins the pool.
    /// </summary>
    public AudioSource Make()
    {
        GameObject child = new GameObject();
        child.name = "Audio Source";
        child.transform.parent = this.transform;
        AudioSource adSource = child.AddComponent<AudioSource>();
        adSource.playOnAwake = false;
        adSource.gameObject.SetActive(false);

        _audioSource.Add(adSource);
        return adSource;
    }

    /// <summary>
    /// Clamps the stage to _bgmMaxStage and pads it to two digits: stage 3 gives bgm_stage03, and
    /// stage 15 with the default maximum of 12 gives bgm_stage12.
    /// </summary>
    string GetStageBGMName(int stage)
    {
        if (stage > _bgmMaxStage)
            stage = _bgmMaxStage;
        string name = ZGLog.Msg("bgm_stage" , stage.ToString("D2"));
        return name;
    }

    /// <summary>
    /// The BGM play and change calls do nothing while ZGOPTION.BGMSOUND is false. The stop, pause
    /// and resume calls below run whatever the options are.
    /// </summary>
    public static void ChangeBGMSound(int stage)
    {
        if (ZGOPTION.BGMSOUND == false)
            return;

        if (_instance != null)
        {
            string name = _instance.GetStageBGMName(stage);
            _instance.ChangeBGM(name);
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }
    public static void ChangeBGMSound(string name)
    {
        if (ZGOPTION.BGMSOUND == false)
            return;

        if (_instance != null)
        {
            _instance.ChangeBGM(name);
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }


    public static void PlayBGMSound(int stage)
    {
        if (ZGOPTION.BGMSOUND == false)
            return;

        if (_instance != null)
        {
            string name = _instance.GetStageBGMName(stage);
            _instance.PlayBGM(name);
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }
    public static void PlayBGMSound(string bgmName)
    {
        if (ZGOPTION.BGMSOUND == false)
            return;

        if (_instance != null)
        {
            _instance.PlayBGM(bgmName);
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }

    public static void ChangeStopBGMSound()
    {
        if (ZGOPTION.BGMSOUND == false)
            return;

        if (_instance != null)
        {
            _instance.ChangeStopBGM();
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }

    /// <summary>
    /// Effects are gated by ZGOPTION.EFFECTSOUND instead.
    /// </summary>
    public static void PlaySound(string AudioName)
    {
        if (ZGOPTION.EFFECTSOUND == false)
            return;

        if (_instance != null)
        {
            _instance.Play(AudioName);
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }

    public static void StopSound(string AudioName)
    {
        if (_instance != null)
        {
            _instance.Stop(AudioName);
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }
    public static void StopEffectSound()
    {
        if (_instance != null)
        {
            _instance.AllStopEffect();
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }

    public static void StopBgmSound()
    {
        if (_instance != null)
        {
            _instance.AllStopBgm();
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }
    public static void ResumeEffectSound()
    {
        if (_instance != null)
        {
            _instance.ResumeEffect();
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }

    public static void ResumeBgmSound()
    {
        if (_instance != null)
        {
            _instance.ResumeBgm();
        }
        else
        {
            ZGLog.LogError("audio instance is null");
        }
    }

    /// <summary>
    /// Stopping coroutines first keeps a fade that is still running from overwriting the clip and
    /// volume set here.
    /// </summary>
    public void PlayBGM(string AudioName)
    {
        this.StopAllCoroutines();

        AudioSource audio = _bgmAudioSource;
        if (audio == null)
        {
            ZGLog.LogError("Audio Source is null");
            return;
        }

        ZGExcelData_Sound data = ZGDataContainer.GetExcelData("Sound",AudioName) as ZGExcelData_Sound;
        if (data == null)
        {
            ZGLog.LogError("sound is null");
            return;
        }

        audio.clip = data.CLIP;
        audio.volume = data.VOLUME;
        audio.gameObject.SetActive(true);
        audio.Play();
    }

    public void ChangeBGM(string AudioName)
    {
        this.StopAllCoroutines();
        AudioSource audio = _bgmAudioSource;
        if (audio == null)
        {
            ZGLog.LogError("Audio Source is null");
            return;
        }

        ZGExcelData_Sound data = ZGDataContainer.GetExcelData("Sound", AudioName) as ZGExcelData_Sound;
        if (data == null)
        {
            ZGLog.LogError("sound is null");
            return;
        }
        this.StartCoroutine(ChangeBGMCoroutine(audio, data));
    }

    public void ChangeStopBGM()
    {
        this.StopAllCoroutines();
        this.StartCoroutine(ChangeBGMStopCoroutine(_bgmAudioSource));
    }

    /// <summary>
    /// Each step lowers or raises the volume by the last frame's deltaTime. A fade from 1 to 0
    /// therefore takes about a second or longer, since each wait lasts at least one frame. After
    /// the fade-in, the volume is set exactly, because the last step can overshoot the table value.
    /// </summary>
    IEnumerator ChangeBGMCoroutine(AudioSource audio, ZGExcelData_Sound sound)
    {
        while (audio.volume > 0)
        {
            audio.volume -= Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        audio.clip = sound.CLIP;
        audio.volume = 0;
        audio.gameObject.SetActive(true);
        audio.Play();

        while (audio.volume < sound.VOLUME)
        {
            audio.volume += Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }

        audio.volume = sound.VOLUME;
    }

    /// <summary>
    /// Fades to 0 but neither stops nor deactivates the source, so it keeps playing silently until
    /// another BGM call.
    /// </summary>
    IEnumerator ChangeBGMStopCoroutine(AudioSource audio)
    {
        while (audio.volume > 0)
        {
            audio.volume -= Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        audio.volume = 0;
    }
    /// <summary>
    /// Takes a free pool source. If the table has no entry, that source stays idle and inactive.
    /// </summary>
    public void Play(string AudioName)
    {
        AudioSource audio = GetAudioSource();
        if (audio == null)
        {
            ZGLog.LogError("Audio Source is null");
            return;
        }

        ZGExcelData_Sound data = ZGDataContainer.GetExcelData("Sound", AudioName) as ZGExcelData_Sound;
        if (data == null)
        {
            ZGLog.LogError("sound is null");
            return;
        }
        audio.clip = data.CLIP;
        audio.volume = data.VOLUME;
       
        audio.gameObject.SetActive(true);
        audio.Play();
    }

    /// <summary>
    /// Matches on the clip's name and leaves stopped sources active, so the next GetAudioSource
    /// deactivates them for reuse.
    /// </summary>
    public void Stop(string AudioName)
    {
        for (int i = 0; i < _audioSource.Count; i++)
        {
            if (_audioSource[i].isPlaying &&
                _audioSource[i].gameObject.activeSelf &&
                _audioSource[i].clip.name.Equals(AudioName))
            {
                _audioSource[i].Stop();
            }
        }
    }

    /// <summary>
    /// Finished sources are deactivated first, so the paused ones are the only sources left active
    /// for ResumeEffect.
    /// </summary>
    public void AllStopEffect()
    {
        for (int i = 0; i < _audioSource.Count; i++)
        {
            if (_audioSource[i].isPlaying == false &&
                _audioSource[i].gameObject.activeSelf)
            {
                _audioSource[i].gameObject.SetActive(false);
            }
        }
        for (int i = 0; i < _audioSource.Count; i++)
        {
            if (_audioSource[i].isPlaying)
            {
                _audioSource[i].Pause();
            }
        }
    }
    /// <summary>
    /// Must run before ResumeBgm, which restores the volume saved here.
    /// </summary>
    public void AllStopBgm()
    {
        _bgmVolume = _bgmAudioSource.volume;
        _bgmAudioSource.Pause();
    }
    /// <summary>
    /// Calls Play on each pool source that is still active, which after AllStopEffect are the
    /// paused ones.
    /// </summary>
    public void ResumeEffect()
    {
        for (int i = 0; i < _audioSource.Count; i++)
        {
            if (_audioSource[i].gameObject.activeSelf)
            {
                _audioSource[i].Play();
            }
        }
    }
    public void ResumeBgm()
    {
        _bgmAudioSource.Play();
        _bgmAudioSource.volume = _bgmVolume;
    }
}
