/*
 * Animation event hooks: plays named sounds and, when the damage animation ends, clears the
 * player's damage flag and resets Change to 0.
 */
using UnityEngine;

public class ZGPlayerAnimatiolnEvent : MonoBehaviour {

	public void PlaySound(string fileName)
	{
		ZGSoundMgr.PlaySound(fileName);
	}

	public void DamageAniEnd()
	{
		ZGPlayer.player._isDamageAction = false;
		ZGPlayer.player._animator.SetInteger("Change", 0);
	}
}
