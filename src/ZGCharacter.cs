/*
 * Base class for in-game characters, holding the facing rotations, the direction transform and the
 * animation state. PlaySound takes an int from an animation event, casts it to ANIMATION_TYPE and
 * calls a virtual sound hook that subclasses override.
 */
using UnityEngine;

public class ZGCharacter : MonoBehaviour
{

	protected delegate void delegateStateUpdate();

	// 캐릭터 방향 설정
	public static Quaternion Left	= Quaternion.Euler(0f,180f,0f);
	/// <summary>
	/// Left turns the model 180 degrees about Y, and Right is the identity rotation.
	/// </summary>
	public static Quaternion Right	= Quaternion.Euler(0f,0f,0f);

	protected bool			_isLeft;
	public Transform		_characterDirectionTRS;

	[HideInInspector]
	public ANIMATION_TYPE _STATE_TYPE;

	[HideInInspector]
	public CHARACTER_STATE_TYPE _characterState;

	protected delegateStateUpdate _stateUpdate;

	public void PlaySound(int state)
	{
		// Any state other than IDLE, DIE or DAMAGE plays nothing.
		switch((ANIMATION_TYPE)state)
		{
		case ANIMATION_TYPE.IDLE : PlaySound_Idle();	break;
		case ANIMATION_TYPE.DIE  : PlaySound_DIE();		break;
		case ANIMATION_TYPE.DAMAGE : PlaySound_DAMAGE();break;
		}
	}

	public virtual void PlaySound_Idle() {}
	public virtual void PlaySound_DIE() {}
	public virtual void PlaySound_DAMAGE() {}
	public virtual void SetState(int ID) {}

}
