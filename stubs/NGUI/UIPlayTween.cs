// Part of the small replacement for the NGUI kit: plays a group of tweens on a target.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public int tweenGroup;
	public bool includeChildren;

	public void Play(bool forward)
	{
		UITweener[] tweens = includeChildren ? GetComponentsInChildren<UITweener>() : GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
			if (tw.tweenGroup == tweenGroup) tw.Play(forward);
	}
}
