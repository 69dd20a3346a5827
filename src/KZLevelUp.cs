/*
 * Plays a level-up notice on the shared popup object and reports a level-up achievement.
 * Show_LevelUp activates and rewinds the notice's tweens, sets localized text, plays a sound and
 * reports the achievement. MoveUp later waits three seconds; then Update runs MoveUpExe each frame
 * to raise the notice for one second before Close hides it and clears the step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KZLevelUp : MonoBehaviour 
{
    public static KZLevelUp _instance
    {
        get
        {
            return KZPopup.Instance.GetComponent<KZLevelUp>();
        }
    }

    public Transform LevelUpTrs;
    public Transform LevelUpTweenTrs;
    public UILabel LevelUpDesc;

    /// <summary>
    /// 함수 변수
    /// </summary>
    delegate void voidFunc();

    /// <summary>
    /// Per-frame step run by Update; null when idle, MoveUpExe while rising, Close for the final
    /// frame.
    /// </summary>
    voidFunc _updateFunc;


    Vector3 pos = new Vector3();

    float durationTime = 1f;
    
    // Use this for initialization
    void Awake()
    {
        LevelUpTrs.gameObject.SetActive(true);
        LevelUpTweenTrs.gameObject.SetActive(false);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (_updateFunc != null)
        {
            _updateFunc();
        }
    }

    void Start()
    {
    }

    public static void Show_LevelUp()
    {
        _instance.LevelUpTweenTrs.gameObject.SetActive(true);
        _instance.TweenEffect(_instance.LevelUpTweenTrs.gameObject);
        _instance.LevelUpDesc.text = ZGLocalize.Text("ID_LEVEL_UP");
        ZGSoundMgr.PlaySound("Achievement");

        // Each call also reports a LEVELUP achievement to the player's character.
        KZPlayerData.GetInstance().PlayerCharacter.SetAchievementAdd(ACHIVEMENT_TYPE.LEVELUP, "LevelupCharacter");
    }

    public void TweenEffect(GameObject obj)
    {
        TweenTransform[] components = obj.GetComponents<TweenTransform>();

        for (int i = 0; i < components.Length; i++)
        {
            components[i].enabled = true;
            components[i].ResetToBeginning();
        }
    }

    public void MoveUp()
    {
        StartCoroutine(MoveUpStart());
    }

    IEnumerator MoveUpStart()
    {
        // Holds three seconds, then samples the current position as the start of the rise.
        yield return new WaitForSeconds(3f);

        _updateFunc = MoveUpExe;
        pos = LevelUpTweenTrs.transform.position;
        durationTime = 1f;
        yield break;
    }

    void MoveUpExe()
    {
        durationTime -= Time.deltaTime;

        if(durationTime <= 0)
        {
            _updateFunc = Close;            
        }
        else
        {
            // Rises one world unit per second, so about one unit over the one-second window.
            pos.y += 1.0f * Time.deltaTime;
            LevelUpTweenTrs.transform.position = pos;
        }

    }

    void Close()
    {
        LevelUpTweenTrs.gameObject.SetActive(false);
        _updateFunc = null;
    }

}
