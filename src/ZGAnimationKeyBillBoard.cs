/*
 * Resets the world rotation to identity after each frame's updates, so the object stays upright
 * whatever its parent does.
 */
using UnityEngine;

public class ZGAnimationKeyBillBoard : MonoBehaviour
{
	Transform _thisTRS;

	void Awake()
	{
		_thisTRS = transform;
	}

	void LateUpdate()
	{
		_thisTRS.rotation = Quaternion.Euler(0f,0f,0f);
	}
}
