/*
 * One second after InitLink, calls the player's SetAction(false), deals the boss's ATT as damage
 * from this object, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class KZBossDeathKnightSkillAni : MonoBehaviour
{
	public void InitLink(KZBossMonster boss)
	{
		StartCoroutine(Attack(boss));
	}

	IEnumerator Attack(KZBossMonster boss)
	{
		yield return new WaitForSeconds(1f);

		ZGPlayer.player.SetAction(false);
		ZGPlayer.player.Damage(boss._monsterData.ATT, boss, gameObject);

		Destroy(gameObject);
	}
}
