/*
 * Monster arrow that shows the zombie screen effect on hit unless the player is shielded.
 */
using UnityEngine;

public class KZZombieMissile : KZMonsterArrow
{
    public override void hitFunction()
    {
        if (!ZGPlayer.player.IsShield)
        {
            ZGGamePlay.INSTANCE._zombieScreen.OnEffect();
        }
    }
}
