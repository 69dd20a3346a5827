/*
 * A chest that breaks after three hits. Each Hit enables the animator, sets Change to 1 and counts
 * down, and the third Hit destroys the chest and gives the player 1 experience. ChangeAnimation,
 * called from animation state changes, scales the chest up to 1.3 for DAMAGE and back to 1 for
 * IDLE.
 */
using UnityEngine;
using System.Collections;

public class ZGChest : ZGCharacter
{
	[HideInInspector]
	public bool _isChest;

	[HideInInspector]
	public Transform _thisTRS;
	public Animator _animator;

	/// <summary>
	/// Counts 3, 2, 1, and reaching 0 destroys the chest.
	/// </summary>
	int chestHP = 3;

	// Use this for initialization
	IEnumerator Start ()
	{
		// _thisTRS is only assigned one frame after Start begins, so it is null before then.
		yield return null;
		_thisTRS = transform;
	}

	void Init(bool isChest)
	{
		_isChest = isChest;
	}

	public void Hit()
	{
		// The animator may start disabled, so each hit switches it on before triggering.
		_animator.enabled = true;
		ZGSoundMgr.PlaySound("attack");
		_animator.SetInteger("Change", 1);
		chestHP--;
		if(chestHP <= 0)
		{
			Destroy(gameObject);
			ZGPlayer.player.Expup(1);
		}
	}

	public override void PlaySound_DAMAGE()
	{
		ZGSoundMgr.PlaySound("open_chest");
	}

	public override void PlaySound_DIE()
	{
		ZGSoundMgr.PlaySound("trick_block");
	}

	public void ChangeAnimation(int STATE_TYPE)
	{
		_STATE_TYPE = (ANIMATION_TYPE)STATE_TYPE;

		if(_STATE_TYPE == ANIMATION_TYPE.IDLE)
		{
			transform.localScale = Vector3.one;
		}
		else if(_STATE_TYPE == ANIMATION_TYPE.DAMAGE)
		{
			transform.localScale = Vector3.one * 1.3f;
		}
		_animator.SetInteger("Change", STATE_TYPE);
	}
	
}
