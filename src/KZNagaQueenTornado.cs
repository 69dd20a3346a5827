/*
 * Tornado attack that sits on a target block and can hit the player once during a short window.
 * Init must run before Start. Start reparents the tornado to the block's origin and registers it
 * with MonsterMissileManager, or destroys it when no target was given. A countdown from 2 seconds
 * removes it at zero. Damage is possible only while the particle plays and the countdown is under
 * 0.7.
 */
using UnityEngine;

public class KZNagaQueenTornado : MonoBehaviour {
    public ParticleSystem _particle;

    private Transform _thisTRS;
    private ZGMonster _mon;
    private ZGBlock _target;
    /// <summary>
    /// Counts down each frame; hits are allowed once it drops below 0.7, which is the last 0.7
    /// seconds after the first 1.3.
    /// </summary>
    private float _damageTimeChecked = 2.0f;
    private bool _attack;
    private void Start()
    {
        if (_target != null)
        {
            _thisTRS = transform;

            _thisTRS.parent = _target._thisTRS;
            _thisTRS.localPosition = Vector3.zero;

            MonsterMissileManager.Push(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void Init(ZGMonster mon, ZGBlock target)
    {
        _mon = mon;
        _target = target;
    }

	// Update is called once per frame
	private void LateUpdate ()
    {
        if (_particle != null)
        {
            if (_particle.isPlaying)
            {
                if (_damageTimeChecked < 0.7f)
                {
                    if (!_attack)
                    {
                        // The player is hit only when on the same z, on the ground, alive and on
                        // the tornado's block. Test, blink and action mode each block the hit.
                        if (_thisTRS.position.z == ZGPlayer.player.cachedTransform.position.z)
                        {
                            if (!ZGPlayer.player._isJump)
                            {
                                if (ZGPlayer.player._characterState == CHARACTER_STATE_TYPE.LIFE)
                                {
                                    if (ZGBlockManager._currentBlock == _target)
                                    {
                                        if (!ZGPlayer.player.TEST_MODE)
                                        {
                                            if (!ZGPlayer.player._isBlinkMode)
                                            {
                                                if (!ZGPlayer.player._isAction)
                                                {
                                                    // 1.8 times attack, truncated: ATT 50 gives 90.
                                                    int attack = (int)(_mon._monsterData.ATT * 1.8f);
                                                    ZGPlayer.player.Damage(attack, _mon, gameObject);
                                                    _attack = true;
                                                    MonsterMissileManager.Delete(gameObject);
                                                }
                                                
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        _damageTimeChecked -= Time.deltaTime;
        if (_damageTimeChecked <= 0)
        {
            MonsterMissileManager.Delete(gameObject);
        }
	}

    /// <summary>
    /// Starts the particle, which the damage check requires to be playing.
    /// </summary>
    private void OnEffect()
    {
        _particle.Play();
    }
}
