/*
 * Plays a cut-in before the defeat popup. It picks the texture for the current character, bounces
 * it to the x-mirrored widget position over 1 s and freezes game time. AlphaGo then grays it from
 * 2 s and fades it from 3.5 s (2 + 0.5 + 1); End restores time, hides it and opens the defeat
 * popup.
 */
using UnityEngine;

public class KZLastMapFailCutIn : MonoBehaviour
{
    public Texture _zigTexture;
    public Texture _zagTexture;

    public UITexture _tex;

    public Transform _widgetTRS;

    public void OnOpen()
    {
        _tex.mainTexture = (KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZIG) ? _zigTexture : _zagTexture;
        _tex.gameObject.SetActive(true);

        Vector3 pos = _widgetTRS.localPosition;
        pos.x = -pos.x;

        TweenPosition t = TweenPosition.Begin(_tex.gameObject, 1f, pos);
        t.ResetToBeginning();
        t.method = UITweener.Method.BounceIn;

        t.eventReceiver = gameObject;
        t.callWhenFinished = "AlphaGo";

        // End is the only place that sets the time scale back to 1.
        Time.timeScale = 0;
    }
    
    void AlphaGo()
    {
        float dur = 0.5f;
        TweenColor _tweenColor = TweenColor.Begin(_tex.gameObject, dur, Color.gray);
        _tweenColor.delay = 2;

        TweenAlpha t = TweenAlpha.Begin(_tex.gameObject, 0.5f, 0);
        t.delay = _tweenColor.delay + dur + 1;

        t.eventReceiver = gameObject;
        t.callWhenFinished = "End";
    }

    void End()
    {
        Time.timeScale = 1;
        _tex.gameObject.SetActive(false);

        ZGUIManager.OnOpenEndPopup( false );
    }
}
