/*
 * Drives a monster that gets pushed off the screen during a boss stage. Start picks a random
 * animator controller based on the player's character type, then finds the object tagged
 * BossMonster. It then checks each frame until the boss comes within one unit. At that point the
 * monster pushes itself with _power, mirrored on x when it faces left, turns on gravity and checks
 * once a second until it is below the main camera's screen, then destroys itself. SetDirection
 * supplies _isLeft before the push reads it.
 */
using UnityEngine;
using System.Collections;

public class KZLastMapMonster : MonoBehaviour
{
	public Animator		_animator;
	public Rigidbody	_rigidbody;
	Transform			_thisTRS;

	KZBossMonster		_bossMonster;
	bool				_isLeft;
	public Vector3		_power = Vector3.up;

	string[]			ctrlName = new string[]{
		"CTRL_B_Orc", "CTRL_B_Werewolf", "CTRL_B_Swordman", "CTRL_B_Spear"
	};

	void Awake()
	{
		_thisTRS = transform;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Random.Range with ints excludes its max, so ZIG gets index 2 or 3 and every other
		// character type gets 0 or 1.
		string ctrlName = KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZIG ? this.ctrlName[Random.Range(2,4)] : this.ctrlName[Random.Range(0,2)];
		_animator.runtimeAnimatorController = ZGDataContainer.GetRuntimeAnimatorController(ctrlName);

		GameObject obj = GameObject.FindWithTag("BossMonster");
		if(obj != null)
		{
			_bossMonster = obj.GetComponent<KZBossMonster>();
			if(_bossMonster != null)
			{
				// With no tagged object or no KZBossMonster on it, the monster never moves or
				// leaves the scene.
				StartCoroutine(CheckedBossPush());
			}
		}
	}

	public void SetDirection(bool isLeft)
	{
		_thisTRS.localRotation = isLeft  ? ZGCharacter.Left : ZGCharacter.Right;
		_isLeft = isLeft;
	}

	IEnumerator CheckedBossPush()
	{
		bool isAttackWait = true;
		// A destroyed boss also ends the wait, so the push still happens.
		while(isAttackWait && _bossMonster != null)
		{
			Vector3 sqrDiff;
			sqrDiff.x = (_bossMonster._thisTRS.position.x - _thisTRS.position.x) * (_bossMonster._thisTRS.position.x - _thisTRS.position.x);
			sqrDiff.y = (_bossMonster._thisTRS.position.y - _thisTRS.position.y) * (_bossMonster._thisTRS.position.y - _thisTRS.position.y);
			sqrDiff.z = (_bossMonster._thisTRS.position.z - _thisTRS.position.z) * (_bossMonster._thisTRS.position.z - _thisTRS.position.z);

			// Comparing the squared distance with 1 avoids a square root; e.g. offsets of 0.6 and
			// 0.6 give 0.72, which triggers the push.
			if(Mathf.Abs(sqrDiff.x + sqrDiff.y + sqrDiff.z) < 1f)
			{
				isAttackWait = false;
			}
			yield return null;
		}

		// _power is negated in place, so facing left turns (3, 5, 0) into (-3, 5, 0) for this
		// single push.
		_power.x = _isLeft ? -_power.x : _power.x;
		_rigidbody.AddForce(_power);
		_rigidbody.useGravity = true;
		StartCoroutine(CheckedDieCoroutine());
	}

	IEnumerator CheckedDieCoroutine()
	{
		Vector3 pos = Vector3.zero;
		do
		{
			// Screen y at or below 0 means the monster has fallen past the bottom edge of the
			// camera's view.
			pos = Camera.main.WorldToScreenPoint(_thisTRS.position);
			yield return new WaitForSeconds(1f);
		} while (pos.y > 0f);
		Destroy(gameObject);
	}
}
