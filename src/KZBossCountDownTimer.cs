/*
 * Counts down from _countTime above a target's screen position and opens the fail cut-in if time
 * runs out before the clear/defeat popup appears.
 */
using UnityEngine;
using System.Collections;

public class KZBossCountDownTimer : MonoBehaviour
{
	public UILabel _label;
	public KZLastMapFailCutIn _failCutIn;
	public float _countTime = 10f;

	void Awake()
	{
		_label.gameObject.SetActive(false);
	}

	public void OnOpen(Transform target)
	{
		// Reopening restarts the count instead of running two counts at once.
		StopAllCoroutines();
		StartCoroutine(CountDown(target));
	}

	public void OnClose()
	{
		StopAllCoroutines();
		_label.gameObject.SetActive(false);
	}

	IEnumerator CountDown(Transform target)
	{
		_label.gameObject.SetActive(true);

		float time = _countTime;
		for(; time > 0f && ZGUIManager._instance._clearDefeatpopup.gameObject.activeSelf == false; time -= Time.deltaTime)
		{
			// Rounds up, so 9.2 seconds left shows 10 and 0.3 shows 1.
			_label.text = Mathf.CeilToInt(time).ToString();

			Vector3 pos = ZGUIManager._instance._UIcamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(target.position));
			pos.z = 0f;
			_label.cachedTransform.position = pos;

			yield return null;
		}

		_label.gameObject.SetActive(false);

		// Reached with time at or below zero only on timeout; a popup that ends the loop early
		// leaves time above zero.
		if(time <= 0f)
		{
			_failCutIn.OnOpen();
		}
	}
}
