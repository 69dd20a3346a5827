/*
 * Pops the sprite from zero to full scale over one second with a bouncing ease, then hides it and
 * runs the optional callback; the tween reaches End only by its name.
 */
using UnityEngine;

public class ZGBuffFontEffect : MonoBehaviour
{
	public UISprite _fontpSprite;

	System.Action _onFinished;

	public void Play(System.Action onFinished = null)
	{
		_onFinished = onFinished;
		_fontpSprite.cachedTransform.localScale = Vector3.zero;
		_fontpSprite.gameObject.SetActive(true);

		TweenScale t = TweenScale.Begin(_fontpSprite.gameObject, 1f, Vector3.one);
		t.method = UITweener.Method.BounceIn;
		t.eventReceiver = gameObject;
		t.callWhenFinished = "End";
	}

	void End()
	{
		_fontpSprite.gameObject.SetActive(false);

		if(_onFinished != null)
		{
			_onFinished();
		}
	}
}
