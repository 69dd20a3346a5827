/*
 * Sits on the animated child of a monster and receives its animation events, passing them up to
 * the parent. State changes, sounds and named calls go through SendMessage. Attack and
 * GiantSwingAttack damage the player directly using the parent ZGMonster's ATT. Start caches that
 * ZGMonster, so the attack events need one on the parent.
 */
using UnityEngine;

public class ZGMonsterAnimation : MonoBehaviour
{
	Transform _thisTRS;
	ZGMonster _monster;

    public void Awake()
	{
		_thisTRS = transform;
	}

	void Start()
	{
		if(_thisTRS.parent != null)
		{
			// With no ZGMonster on the parent, _monster stays null.
			_monster = _thisTRS.parent.GetComponent<ZGMonster>();
		}
	}

	public void SetState(int state)
	{
		// SendMessage reaches every component on the parent that defines ChangeAnimation, such as
		// ZGMonster, ZGChest or ZGCoin.
		_thisTRS.parent.SendMessage("ChangeAnimation", state);
	}
	
	public void PlaySound(int state)
	{
		_thisTRS.parent.SendMessage("PlaySound", state);
	}

	public void PlayEffectSound(string fileName)
    {
        ZGSoundMgr.PlaySound(fileName);
    }

	public void Attack()
	{
		ZGPlayer _player = ZGPlayer.player;
		_player.Damage(_monster._monsterData.ATT, _monster, _thisTRS.parent.gameObject);
		// Damage is reflected only when DISTANCE_TYPE is neither M nor MC (ignoring case) and
		// DMG_RFT is at least 0.001; ATT 20 with DMG_RFT 0.1 reflects 2.
		if (!_monster._monsterData.DISTANCE_TYPE.ToUpper().Equals("M") && !_monster._monsterData.DISTANCE_TYPE.ToUpper().Equals("MC") && KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.DMG_RFT) >= 0.001f)
		{
			float value = _monster._monsterData.ATT * KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.DMG_RFT);
			_monster.ReflectHit((int)value);
		}
	}

	public void GiantSwingAttack()
	{
		ZGPlayer _player = ZGPlayer.player;
		// The swing deals 1.5 times ATT, truncated (ATT 15 gives 22), but reflection still uses
		// plain ATT, and this child rather than the parent is passed as the attacker object.
		float damage = _monster._monsterData.ATT * 1.5f;
		_player.Damage((int)damage, _monster, this.gameObject);
		if (!_monster._monsterData.DISTANCE_TYPE.ToUpper().Equals("M") && !_monster._monsterData.DISTANCE_TYPE.ToUpper().Equals("MC") && KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.DMG_RFT) >= 0.001f)
		{
			float value = _monster._monsterData.ATT * KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.DMG_RFT);
			_monster.ReflectHit((int)value);
		}
	}

	public void Missile()
	{
		_thisTRS.parent.SendMessage("RangeAttack");
	}

	public void CallFunction(string functionName)
	{
		_thisTRS.parent.SendMessage(functionName);
	}
	
	public void DestroyObject()
	{
		Destroy(gameObject);
	}

	public void WaterDropDelete()
	{
		// Removes the whole parent object, not just this child.
		Destroy(transform.parent.gameObject);
	}


}
