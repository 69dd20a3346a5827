// Part of the small replacement for the NGUI kit: springs an object's local position to a target.
using System;
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target;
	public float strength = 10f;
	public OnFinished onFinished;

	float threshold;

	// Closes the gap by 1 - e^(-strength * dt) each frame; done within 1% of the starting gap.
	protected void Update()
	{
		Transform t = transform;
		if (threshold == 0f) threshold = Vector3.Distance(t.localPosition, target) * 0.01f;
		t.localPosition = Vector3.Lerp(t.localPosition, target, 1f - MathF.Exp(-strength * Time.deltaTime));
		if (Vector3.Distance(t.localPosition, target) > threshold) return;
		t.localPosition = target;
		enabled = false;
		if (onFinished != null) onFinished();
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = go.GetComponent<SpringPosition>();
		if (sp == null) sp = go.AddComponent<SpringPosition>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		if (!sp.enabled) { sp.threshold = 0f; sp.enabled = true; }
		return sp;
	}
}
