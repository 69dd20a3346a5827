/*
 * Straight-flying monster projectile and base for several variants. Init offsets the spawn point,
 * turns the image toward the target and fixes a normalized flight direction. LateUpdate moves it,
 * and on reaching the player it applies damage reduced by arrow defence. It then removes itself
 * via MonsterMissileManager, plays an optional sound and calls the hitFunction hook.
 */
using UnityEngine;
using System.Collections;

public class KZMonsterArrow : MonoBehaviour {
    public Transform _arrowImage;
    public float _spd = 1f;
    public Vector2 _initOffset = Vector3.zero;

    protected Transform _thisTRS;
    protected ZGMonster _mon;
    protected Vector3 _target = Vector3.zero;
    public string _hitSoundName = string.Empty;
    /// <summary>
    /// Compared directly against squared distance, so 0.15 means a hit range of about 0.387 units.
    /// </summary>
    public float _radius = 0.15f;

    private void Awake()
    {
        _thisTRS = transform;
    }

    private void Start()
    {
        MonsterMissileManager.Push(gameObject);
    }

    public virtual void Init(Transform targetTRS, ZGMonster mon)
    {
        Vector3 pos = _thisTRS.position;
        pos.x += _initOffset.x;
        pos.y += _initOffset.y;
        _thisTRS.position = pos;

        _mon = mon;
        _arrowImage.LookAt2D(targetTRS, Vector3.forward);
        _target = targetTRS.position - _thisTRS.position;
        // Raising the aim by 0.14 matches the same offset added to the player's position in the
        // hit test.
        _target.y += 0.14f;
        _target.z = 0f;
        _target.Normalize();

        // If it never hits, it is removed after 6 seconds.
        StartCoroutine(AutoDelete(6f));
    }

	// Update is called once per frame
	private void LateUpdate ()
    {
        _thisTRS.Translate(_target * Time.deltaTime * _spd);
        Vector3 mon = _thisTRS.position;
        Vector3 player = ZGPlayer.player.cachedTransform.position;
        player.y += 0.14f;
        player -= mon;
        float sqrDistance = (player.x * player.x) + (player.y * player.y);
        if (_radius >= sqrDistance)
        {
            float damage = _mon._monsterData.ATT;
            // Example: ATT 100 with arrow defence 0.2 gives 80 damage, truncated to int when
            // applied.
            damage -= damage * KZPlayerData.GetInstance().PlayerCharacter.TotalArrowDefence();

            ZGPlayer.player.Damage((int)damage, _mon, gameObject);
            MonsterMissileManager.Delete(gameObject);

            if (!string.IsNullOrEmpty(_hitSoundName))
            {
                ZGSoundMgr.PlaySound(_hitSoundName);
            }

            hitFunction();
        }
	}

    public virtual void hitFunction()
    {
    }

    protected IEnumerator AutoDelete(float autoTime = 3f)
    {
        yield return new WaitForSeconds(autoTime);

        MonsterMissileManager.Delete(gameObject);
    }
}
