/*
 * Shows zombie screen overlays one at a time. Init hides every renderer. OnEffect picks a random
 * hidden one, shows it in full white and restarts its alpha tween. OnFinished hides the object it
 * is given, returning it to the pool OnEffect picks from.
 */
using UnityEngine;
using System.Collections.Generic;

public class KZZombieScrren : MonoBehaviour
{
	public SpriteRenderer[] _spriteRenderer;
	List<SpriteRenderer> _spriteRendererDraw = new List<SpriteRenderer>();

	public void Init()
	{
		for(int i = 0; i < _spriteRenderer.Length; ++i)
		{
			_spriteRenderer[i].gameObject.SetActive(false);
		}
	}

	public void OnEffect()
	{
		_spriteRendererDraw.Clear();
		for(int i = 0; i < _spriteRenderer.Length; ++i)
		{
			if(_spriteRenderer[i].gameObject.activeSelf == false)
				_spriteRendererDraw.Add(_spriteRenderer[i]);
		}

		// When every overlay is already showing, the call does nothing.
		if(_spriteRendererDraw.Count > 0)
		{
			SpriteRenderer sprite = _spriteRendererDraw[UnityEngine.Random.Range(0, _spriteRendererDraw.Count)];
			sprite.gameObject.SetActive(true);
			sprite.color = Color.white;
			TweenAlpha tweenAlpha = sprite.GetComponent<TweenAlpha>();
			tweenAlpha.ResetToBeginning();
			tweenAlpha.PlayForward();
			tweenAlpha.enabled = true;
		}
	}

	public void OnFinished(GameObject obj)
	{
		if(obj != null)
			obj.SetActive(false);
	}
}
