/*
 * Turns a transform about z so its local axis points at the target in the XY plane; with axis up
 * and the target to the right, the angle is 0 − 90 = −90 degrees.
 */
using UnityEngine;

public static class KZTransformExtensions
{
	public static void LookAt2D(this Transform self, Transform target, Vector3 axis)
	{
		Vector3 dir = target.position - self.position;
		float angle = System.MathF.Atan2(dir.y, dir.x) - System.MathF.Atan2(axis.y, axis.x);
		self.rotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);
	}
}
