/*
 * Flying fever letter icon. Init shows the letter's sprite and starts a position tween toward its
 * UI slot. Delete lights that slot, replays the fever UI's out tween and destroys the icon. If
 * every letter is now held, Delete also puts the player into action and starts fever.
 */
using UnityEngine;

public class KZFeverItem : MonoBehaviour {
    public UISprite _sprite;
    public TweenTransform _tweenPos;

    private KZFeverUI _feverUI;
    private FEVER_TYPE _feverType;

    public void Init(KZFeverUI feverUI, Transform target, FEVER_TYPE feverType)
    {
        _feverType = feverType;
        _feverUI = feverUI;
        _sprite.spriteName = KZFeverUI.GetFeverSpriteName(_feverType);
        _tweenPos.to = target;
        _tweenPos.enabled = true;
        gameObject.SetActive(true);
    }

    public void Delete()
    {
        _feverUI.SetUI((int)_feverType, true);
        _feverUI._outTween.ResetToBeginning();
        _feverUI._outTween.PlayForward();
        _feverUI._outTween.enabled = true;

        Destroy(gameObject);

        if (KZFeverUI.IsFever)
        {
            ZGPlayer.player.SetAction(true);
            KZFeverUI.FeverStart();
        }
    }
}
