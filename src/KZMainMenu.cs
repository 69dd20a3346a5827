/*
 * Runs the title menu. One second after start it plays the current tween group; PlayTween moves on
 * to the next group while tweenGroup is at most _tweenCount. A touch loads the Lobby with the main
 * BGM once tweenGroup reaches _tweenCount.
 */
using UnityEngine;
using System.Collections;

public class KZMainMenu : MonoBehaviour
{
    public int _tweenCount = 0;
    public UIPlayTween _playTween;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(1f);
        _playTween.Play(true);
    }

    public void PlayTween()
    {
        if (_playTween.tweenGroup <= _tweenCount)
        {
            _playTween.tweenGroup++;
            _playTween.Play(true);
        }
    }

    public void TouchToScreen()
    {
        if (_playTween.tweenGroup >= _tweenCount)
        {
            ZGSoundMgr.ChangeBGMSound("bgm_main");
            KZLoading.LoadLevel("Lobby", null, 1f);
        }
    }
}
