/*
 * Boss missile that drops from the top of the screen onto a target block. Init reparents its
 * holder onto the block and lifts it to the screen's top edge. Fall starts the descent, and the
 * speed multiplier grows every 0.2 seconds. Once the holder reaches local y 0 or below, LateUpdate
 * fires the Bomb trigger and stops the growth. Damage hurts the player only if that block is
 * current, and Delete destroys the holder.
 */
using UnityEngine;
using System.Collections;

public class KZGoblinKingMissile : MonoBehaviour {
    public ZGBlock _target;
    public Animator _animator;
    public float _spd = 1f;

    private ZGMonster _mon;
    private Transform _parent;
    private float _acc = 1f;
    private bool _isFalling;

    public void Init(ZGMonster mon, ZGBlock target)
    {
        _mon = mon;
        _target = target;

        // The missile's parent, not the missile, is moved onto the block, so all later motion acts
        // on that holder.
        transform.parent.parent = _target._thisTRS;
        _parent = transform.parent;
        Vector3 topTrsPosition = Camera.main.ViewportToWorldPoint(Vector3.up);
        // Viewport (0,1) is the top edge; only its y is kept, then local x and z are zeroed so the
        // holder sits straight above the block's origin.
        _parent.position = new Vector3(0, topTrsPosition.y, 0);
        _parent.position.Normalize();
        _parent.localPosition = new Vector3(0, _parent.localPosition.y, 0);
    }

    public void Fall()
    {
        _isFalling = true;
        StartCoroutine(Acc());
    }

    private IEnumerator Acc()
    {
        while (_isFalling)
        {
            // Each tick multiplies _acc by 1.5: 1, 1.5, 2.25, 3.375, until the bomb clears
            // _isFalling.
            _acc += _acc * 0.5f;
            yield return new WaitForSeconds(0.2f);
        }
    }

	// Update is called once per frame
	private void Update () {
        if (_parent != null)
        {
            if (_isFalling)
            {
                _parent.Translate(0, (-Time.deltaTime * _spd * _acc), 0);
            }
        }
	}

    private void LateUpdate()
    {
        if (_parent != null)
        {
            if (_parent.localPosition.y <= 0f)
            {
                _animator.SetTrigger("Bomb");
                _isFalling = false;
            }
        }
    }

    public void Damage()
    {
        if (_target == ZGBlockManager._currentBlock)
        {
            if(ZGPlayer.player != null)
                ZGPlayer.player.Damage(_mon._monsterData.ATT, _mon, gameObject);
        }
    }

    public void Delete()
    {
        if (transform != null)
        {
            if (transform.parent != null)
            {
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
