/*
 * Boss water drop that can trap the player in a bubble. Init flips the launch force for a left
 * throw and stores the boss, and Start pushes the drop's body with that force. On contact an
 * unshielded player is locked: both bodies turn kinematic and ease toward points 0.24 higher, and
 * the UI's water mode gets this script. A shielded player bursts it at once. Bomb frees the
 * player's body, plays the burst, stops the boss skill and hands control back.
 */
using UnityEngine;

public class KZWaterDropScript : MonoBehaviour {
    public Animator _animator;
    public Transform _waterDrop;
    public Rigidbody2D _thisRigidbody;
    public Vector3 power = Vector3.zero;

    private Transform _thisTRS;
    private float _dir;
    private bool _isLock;
    private Rigidbody2D playerRigidBody;
    private KZBossMonster _boss;
    private Vector3 _playerTargetPos = Vector3.zero;
    private Vector3 _waterTargetPos = Vector3.zero;

    public void Init(bool isLeft, KZBossMonster boss)
    {
        // Init must run before Start, where the force is applied: a power x of 3 thrown left
        // becomes -3.
        _dir = isLeft ? -1 : 1;
        power.x = power.x * _dir;

        _boss = boss;
    }

	// Use this for initialization
	private void Start ()
    {
        _thisTRS = transform;
        _waterDrop.GetComponent<Rigidbody2D>().AddForce(power);
	}

    private void Update()
    {
        if (_isLock)
        {
            // Lerp by deltaTime closes a fraction of the remaining gap each frame, so the rise
            // slows as it nears the target.
            ZGPlayer.player._characterDirectionTRS.localPosition = Vector3.Lerp(ZGPlayer.player._characterDirectionTRS.localPosition, _playerTargetPos, Time.deltaTime);
            _thisTRS.localPosition = Vector3.Lerp(_thisTRS.localPosition, _waterTargetPos, Time.deltaTime);
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (!ZGPlayer.player.IsShield)
        {
            _isLock = true;
            ZGPlayer.player.SetAction(true);
            playerRigidBody = ZGPlayer.player._characterDirectionTRS.GetComponent<Rigidbody2D>();
            playerRigidBody.isKinematic = true;
            _playerTargetPos = ZGPlayer.player._characterDirectionTRS.localPosition;
            _playerTargetPos.y += 0.24f;

            _thisRigidbody.isKinematic = true;
            _waterTargetPos = _thisTRS.localPosition;
            _waterTargetPos.y += 0.24f;

            ZGUIManager._instance.OnWaterModeUI(true, this);
        }
        else
        {
            Bomb();
        }
    }

    public void Bomb()
    {
        // Null when the drop burst on a shield, since no player body was locked.
        if (playerRigidBody != null)
        {
            playerRigidBody.isKinematic = false;
        }
        _animator.SetTrigger("Bomb");

        _boss.SkillStop();
        ZGPlayer.player.SetAction(false);
    }
}
