// Part of the small replacement for the NGUI kit: plays a group of tweens on a target.
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget; // null: this object
	public int tweenGroup;
	public bool includeChildren;

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
		foreach (UITweener tw in tweens)
			if (tw.tweenGroup == tweenGroup) tw.Play(forward);
	}
}
