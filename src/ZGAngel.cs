/*
 * One-use healing pickup. Stand adds 30% of the player's max HP, capped at MaxHP, then plays the
 * Delete trigger, refreshes the player UI, plays a sound and spawns a heart effect at the player.
 */
using UnityEngine;

public class ZGAngel : ZGCharacter
{
	public Animator _animator;
	bool _isUse;

	public void Stand()
	{
		if(!_isUse)
		{
			float value = KZPlayerData.GetInstance().PlayerCharacter.MaxHP * 0.3f;
			// Example: MaxHP 100 and HP 90 gives 90 + 30 = 120, which is clamped to 100 below.
			int HP = KZPlayerData.GetInstance().PlayerCharacter.HP + (int)value;

			KZPlayerData.GetInstance().PlayerCharacter.HP = Mathf.Min(HP, KZPlayerData.GetInstance().PlayerCharacter.MaxHP);

			// Setting the flag before the effects makes any further Stand calls do nothing.
			_isUse = true;
			_animator.SetTrigger("Delete");
			KZPlayerInfoUI.Refresh();
			ZGSoundMgr.PlaySound("Angel");

			Transform _transform = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab("GetHeart"), null);
			_transform.position = ZGPlayer.player.cachedTransform.position;
		}
	}

	void Delete()
	{
		Destroy(gameObject);
	}
}
