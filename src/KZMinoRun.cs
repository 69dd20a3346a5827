/*
 * Charging monster attack that runs in a straight line from the launch point toward the current
 * block and deals double the monster's attack once.
 */
using UnityEngine;

public class KZMinoRun : KZMonsterArrow {
    private bool _isAttack = false;

    public override void Init(Transform targetTRS, ZGMonster mon)
    {
        _mon = mon;
        // Direction is fixed at launch, from the given transform toward the current block, and is
        // never re-aimed; the object self-deletes after 5 seconds.
        _target = ZGBlockManager._currentBlock._thisTRS.position - targetTRS.position;
        _target.z = 0f;
        _target.Normalize();
        _thisTRS.position = targetTRS.position;

        StartCoroutine(AutoDelete(5f));
    }

    private void LateUpdate()
    {
        _thisTRS.Translate(_target * Time.deltaTime * _spd);
        Vector3 mon = _thisTRS.position;
        Vector3 player = ZGPlayer.player.cachedTransform.position;
        player -= mon;
        float sqrDistance = (player.x * player.x) + (player.y * player.y);
        // _radius is compared with squared distance, and _isAttack limits the hit to one while the
        // charge keeps moving through the player.
        if (_radius >= sqrDistance)
        {
            if (!_isAttack)
            {
                _isAttack = true;
                ZGPlayer.player.Damage(_mon._monsterData.ATT * 2, _mon, gameObject);
            }
        }
    }
}
