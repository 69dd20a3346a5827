/*
 * Places text over a world point in the given camera's space, then fades and raises it 50 units
 * over one second.
 */
using UnityEngine;

public class KZCoinLabel : MonoBehaviour
{
	public UILabel _label;

	public void Init(string text, Vector3 worldPos, Camera cam)
	{
		_label.text = text;

		Vector3 pos = cam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(worldPos));
		pos.z = 0f;
		transform.position = pos;

		TweenAlpha.Begin(gameObject, 1f, 0f);
		TweenPosition t = TweenPosition.Begin(gameObject, 1f, transform.localPosition + Vector3.up * 50f);
		t.eventReceiver = gameObject;
		// The tween calls Delete by name when it ends, to destroy the label.
		t.callWhenFinished = "Delete";
	}

	void Delete()
	{
		Destroy(gameObject);
	}
}
