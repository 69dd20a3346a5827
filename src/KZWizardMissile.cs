/*
 * Wizard missile that re-aims at its target 1.5 seconds after each Init by calling Init again,
 * which also restarts that timer. A hit inside _radius of the target's raised position deals 1.1
 * times attack. It then applies POWER_DOWN and removes itself.
 */
using UnityEngine;
using System.Collections;

public class KZWizardMissile : KZMonsterArrow {
    public Transform _targetTRS;
    
    /// <summary>
    /// Unlike the base Init, no spawn offset or auto-delete timer is applied.
    /// </summary>
    public override void Init(Transform targetTRS, ZGMonster mon)
    {
        _mon = mon;
        _targetTRS = targetTRS;
        _arrowImage.LookAt2D(targetTRS, Vector3.forward);
        _target = targetTRS.position - _thisTRS.position;
        _target.y += 0.14f;
        _target.z = 0f;
        _target.Normalize();

        StartCoroutine(DirChange());
    }

    private IEnumerator DirChange()
    {
        yield return new WaitForSeconds(1.5f);

        Init(_targetTRS, _mon);
    }

    private void LateUpdate()
    {
        _thisTRS.Translate(_target * Time.deltaTime * _spd);
        Vector3 mon = _thisTRS.position;
        // Distance is measured to the stored target, while damage always goes to the player.
        Vector3 player = _targetTRS.position;
        player.y += 0.14f;
        player -= mon;
        float sqrDistance = (player.x * player.x) + (player.y * player.y);
        if (_radius >= sqrDistance)
        {
            int attack = (int)(_mon._monsterData.ATT * 1.1f);
            ZGPlayer.player.Damage(attack, _mon, gameObject);

            ZGPlayer.player.SetCondition(enumCONDITION.POWER_DOWN);
            MonsterMissileManager.Delete(gameObject);
        }
    }
}
