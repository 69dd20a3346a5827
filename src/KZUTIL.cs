/*
 * Static helpers: a white colour with zero alpha, and cloning a Transform under an optional
 * parent, optionally returning a component of the clone.
 */
using UnityEngine;

public static class KZUTIL
{
	public static Color NonAlpha = new Color(1f, 1f, 1f, 0f);

	public static T Instantiate<T>(Transform original, Transform parent)
	{
		return Instantiate(original, parent).GetComponent<T>();
	}

	public static Transform Instantiate(Transform original, Transform parent = null)
	{
		return Object.Instantiate<Transform>(original, parent);
	}
}
