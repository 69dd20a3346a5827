/*
 * Keeps the last awakened instance in a static field so the static BossIn can slide its two door
 * transforms one unit apart over one second; before any Awake, BossIn does nothing.
 */
using UnityEngine;

public class ZGBackGroundMap : MonoBehaviour
{
	private static ZGBackGroundMap _instance = null;

	public Transform _leftDoor;
	public Transform _rightDoor;

	void Awake()
	{
		_instance = this;
	}

	// Bossゲートの引き戸開く
	public static void BossIn()
	{
		if(_instance != null)
		{
			TweenPosition.Begin(_instance._leftDoor.gameObject, 1f, _instance._leftDoor.localPosition + Vector3.left);
			TweenPosition.Begin(_instance._rightDoor.gameObject, 1f, _instance._rightDoor.localPosition + Vector3.right);
		}
	}
}
