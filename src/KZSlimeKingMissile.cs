/*
 * Slime king projectile flying in a fixed direction toward the player's position at Start, at a
 * random speed from 0.5 to 1. Awake registers it with MonsterMissileManager. SetLink must supply
 * the firing monster before any hit, since damage reads its attack. It hits a living player within
 * _radius for 1.1 times attack. It is also removed once it falls 30 units below the player.
 */
using UnityEngine;

public class KZSlimeKingMissile : MonoBehaviour {
    public SpriteRenderer _spriteRenderer;

    public float _radius = 1f;
    protected Transform _thisTRS;
    public float randomSpd;

    protected Vector3 _dirVec = Vector3.zero;

    private ZGMonster _mon;

    private void Awake()
    {
        _thisTRS = transform;
        MonsterMissileManager.Push(_thisTRS.gameObject);
    }

    public void SetLink(ZGMonster mon)
    {
        _mon = mon;
    }

    private void Start()
    {
        _dirVec.x = ZGPlayer.player.cachedTransform.position.x - _thisTRS.position.x;
        _dirVec.y = ZGPlayer.player.cachedTransform.position.y - _thisTRS.position.y; 
        _dirVec.z = 0;
        _dirVec.Normalize();
        randomSpd = Random.Range(0.5f, 1f);
    }

    private void Update()
    {
        _thisTRS.Translate(_dirVec * randomSpd * Time.deltaTime);
    }

    private void LateUpdate()
    {
        Vector3 monsterToUser = ZGPlayer.player.cachedTransform.position - _thisTRS.position;
        float length = (monsterToUser.x * monsterToUser.x) + (monsterToUser.y * monsterToUser.y);

        // The radius is squared to compare with the squared x-y distance: a radius of 1 hits
        // within 1 unit.
        float missile_length = _radius * _radius;

        if (missile_length >= length)
        {
            if (ZGPlayer.player._characterState == CHARACTER_STATE_TYPE.LIFE)
            {
                if (!ZGPlayer.player.TEST_MODE)
                {
                    // In test mode no damage is dealt and the missile keeps flying through the
                    // player.
                    int attack = (int)(_mon._monsterData.ATT * 1.1f);
                    ZGPlayer.player.Damage(attack, _mon, gameObject);
                    MonsterMissileManager.Delete(_thisTRS.gameObject);
                    return;
                }
            }
        }

        //y삭제
        if ((ZGPlayer.player.cachedTransform.position.y - 30f) > _thisTRS.position.y)
        {
            MonsterMissileManager.Delete(_thisTRS.gameObject);
        }
    }
}
