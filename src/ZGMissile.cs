/*
 * Falling hazard that moves straight down at a random speed between _minSpd and _maxSpd. Its hit
 * range is the sphere collider's radius, read once at Start. A living player inside that range,
 * outside test mode, is set to TIME_DIE. The object deactivates itself through a viewport test on
 * the player offset.
 */
using UnityEngine;

public class ZGMissile : MonoBehaviour {
    public float _minSpd = 0.5f;
    public float _maxSpd = 1f;
    public SphereCollider _spherecollider;

    private float _radius;
    private float _currentSpd;
    private Transform _thisTRS;
	// Use this for initialization
	private void Start ()
    {
        _currentSpd = Random.Range(_minSpd, _maxSpd);
        _thisTRS = transform;
        _thisTRS.position = new Vector3(_thisTRS.position.x, _thisTRS.position.y, 0);
        _radius = _spherecollider.radius;
	}

	// Update is called once per frame
	private void LateUpdate ()
    {
        _thisTRS.Translate(Vector3.down * Time.deltaTime * _currentSpd);

        Vector3 monsterToUser = ZGPlayer.player.cachedTransform.position - _thisTRS.position;
        float length = (monsterToUser.x * monsterToUser.x) + (monsterToUser.y * monsterToUser.y);

        // Squared radius against squared x-y distance, so z is ignored.
        float missile_length = _radius * _radius;

        if (missile_length >= length)
        {
            if (ZGPlayer.player._characterState == CHARACTER_STATE_TYPE.LIFE)
            {
                if (!ZGPlayer.player.TEST_MODE)
                {
                    ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.TIME_DIE);
                }
            }
        }

        // The offset vector itself is converted to viewport space; a y above 1 deactivates the
        // object.
        Vector3 v = Camera.main.WorldToViewportPoint(monsterToUser);
        if (v.y > 1)
        {
            gameObject.SetActive(false);
        }
	}
}
