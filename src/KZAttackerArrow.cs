/*
 * Fires the base arrow at the monster's parent block's attacker target, not at the passed target.
 */
using UnityEngine;

public class KZAttackerArrow : KZMonsterArrow {
    public override void Init(Transform targetTRS, ZGMonster mon)
    {
        ZGBlock parent = mon._thisTRS.parent.GetComponent<ZGBlock>();
        base.Init(parent._attackerTargetBlock, mon);
    }
}
