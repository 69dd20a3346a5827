/*
 * A monster that fights the player. SetZGStatus loads the animator and copies table stats, scaled
 * by map, stage and stage level. Each LateUpdate, unless this is the target monster or the
 * clear/defeat popup is showing, it turns and, when in range, counts toward its attack speed
 * before starting the attack animation. ZGMonsterAnimation relays animation events back to
 * ChangeAnimation, RangeAttack and the sound hooks. Hit and ReflectHit update the HP gauge and
 * call Die at zero HP, which grants experience, may drop a coin and records the kill.
 */
using UnityEngine;
using System.Collections;

public class ZGMonster : ZGCharacter
{
	public Animator 			_animator;
	[HideInInspector]
	public Transform			_thisTRS;
	/// <summary>
	/// Set once the monster is hit or the player is in range; after that UpdateRotation tracks the
	/// player instead of turning back and forth.
	/// </summary>
	bool						_isAttack;
	public ZGMonsterHpGauge		_gauge; 
	
	protected float				_attackTime;
	/// <summary>
	/// A target monster skips LateUpdate entirely and holds the idle pose set in SetTargetMonster.
	/// </summary>
	bool						_isTargetMonster;
	public ZGExcelData_Monster _monsterData = new ZGExcelData_Monster();

	/// <summary>
	/// Seconds until the idle facing flips, redrawn between 1 and 3 after each flip.
	/// </summary>
	float _doridoriTimeSec = 1f;

	// 마지막 맵에 보스가 미노인 스테이지가 있는데 키포인트에서 죽이면 다른 몬스터가 나옴 그리고 안에 마지막 들어가는 스테이지에서 키포인트 몬스터 죽일 경우 다른 마지막 몬스터가 나오는 걸 방지
	private static string _minoStageKeyPointMonsterCode	= string.Empty;
	public static bool	 isRunMino						= false;

	void Awake()
	{
		_thisTRS = transform;
		_doridoriTimeSec = Random.Range(1f, 3f);
		ZGMonsterHPManager.GetGauge(this);
	}

	// excel 데이터 셋팅
	public virtual void SetZGStatus(ZGExcelData_Monster monsterData)
	{
		string str = ZGLog.Msg("CTRL_", monsterData.NAME);
		_animator.runtimeAnimatorController = ZGDataContainer.GetRuntimeAnimatorController(str);
		monsterData.Copy(_monsterData);

		// 몬스터의 체력 방어력 경험치 공격력 별로 셋팅
		int map		= KZPlayerData.GetInstance().PlayerCharacter.CurrentMap;
		int stage	= KZPlayerData.GetInstance().PlayerCharacter.CurrentStage;
		enumStageLevel stageLevel	= (enumStageLevel)KZPlayerData.GetInstance().PlayerCharacter.CurrentStageLevel;
		
		// 체력 방어력 경험치
		_monsterData.HP		= (int)(_monsterData.HP		* ZGDataContainer.GetLevelData(map, stage, stageLevel));
		_monsterData.DEF	= (int)(_monsterData.DEF	* ZGDataContainer.GetLevelData(map, stage, stageLevel));
		_monsterData.EXP	= (int)(_monsterData.EXP	* ZGDataContainer.GetLevelData(map, stage, stageLevel));

		// 공격력
		_monsterData.ATT	= (int)(_monsterData.ATT	* ZGDataContainer.GetLevelAttData(map, stage, stageLevel));

		// Tutorial monsters take twice as long to kill but deal only 1 damage.
		if(KZTutorialPlay.IsTutorial)
		{
			_monsterData.HP *= 2;
			_monsterData.ATT = 1;
		}
	}

	public void SetTargetMonster(bool isTargetMonster)
	{
		_isTargetMonster = isTargetMonster;
		if(isTargetMonster)
		{
			// The coroutine sets the idle flags one frame later, not immediately.
			StartCoroutine(AniChangeCoroutine());

			ZGBlock _block = _thisTRS.parent.GetComponent<ZGBlock>();
			if(_block != null)
			{
				// Faces away from the block's chest side: a LEFT chest gives the Right rotation.
				_characterDirectionTRS.localRotation = _block._chestDirection == DIRECTION_TYPE.LEFT ? ZGCharacter.Right : ZGCharacter.Left;
			}
		}
		else
		{
			_animator.SetBool("AIdle", false);
			_animator.SetInteger("Change", 0);
		}
	}

	IEnumerator AniChangeCoroutine()
	{
		yield return null;
		_animator.SetBool("AIdle", true);
		_animator.SetInteger("Change", -1);
	}

	/// <summary>
	/// 반사 데미지
	/// </summary>
	/// <param name="damage">Damage.</param>
	public void ReflectHit(int damage)
	{
		// Reflected damage skips defence, criticals, lifesteal and counters, and does not change
		// the animation.
		ZGPlayerDamage.OnDamage(_thisTRS, damage, false, "Damage");
		_gauge.UpdateHP(damage);
		if(_monsterData.HP <= 0)
		{
			Die();
		}
	}

	public virtual void Hit(int damage)
	{
		bool isCri = false;
		// 인게임 공격 Sound 
		ZGSoundMgr.PlaySound("attack");
		_isAttack = true;
		// Defence is subtracted before a 0.97 to 1.02 spread; 50 damage against DEF 10 gives 40
		// scaled to between 38 and 40 after truncation, and never less than 1.
		damage = (int)((damage - _monsterData.DEF) * Random.Range(0.97f, 1.02f));
		damage = Mathf.Max(1, damage);
		
		// Cri inc 치명타
		if (Random.Range(0, 100) < KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue100(ITEM_SKILL.CRI_INC))
		{
			damage *= 2;
			isCri = true;
		}

		// 데미지 흡혈
		float recoveryHp = damage * KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.HP_ABSO);
		if (recoveryHp >= 0.001f)
		{
			ZGPlayer.player.RecoverHP (recoveryHp);
		}
		
		// 카운터 공격
		if (ZGPlayer.player.IsCounterAttack)
		{
			ZGPlayer.player.MakeCounterAttackEffect(_thisTRS.position);
			damage *= 3;
			isCri = true;
			ZGPlayer.player.IsCounterAttack = false;
		}

		ZGPlayerDamage.OnDamage(_thisTRS, damage, isCri, "Damage");
		_gauge.UpdateHP(damage);
		ChangeAnimation((int)ANIMATION_TYPE.DAMAGE);
		if(_monsterData.HP <= 0)
		{
			Die();
		}

		// The tutorial is told about the attack even when this hit killed the monster.
		if(KZTutorialPlay.IsTutorial)
		{
			KZTutorialPlay.MonsterAttack();
		}
	}

	/// <summary>
	/// 몬스터 죽이기 전에 재생 기능
	/// </summary>
	/// <returns>true : 계속 몬스터 죽이기 수행, false : 몬스터 죽이기 수행을 안함.</returns>
	protected virtual bool DeathKnightReviveFunction()
	{
		return true;
	}

	protected virtual void Die()
	{
		// An override returning false stops Die before any reward, sound or destruction.
		if( false == DeathKnightReviveFunction() )
		{
			return;
		}

		// On maps 19 and 20 in a boss stage, the parent's name picks the branch. A Point parent
		// stores this CODE, and a Doorman parent sets isRunMino only when its CODE differs from
		// the stored one.
		if( KZPlayerData.GetInstance().PlayerCharacter.CurrentMap == 19 ||
		    KZPlayerData.GetInstance().PlayerCharacter.CurrentMap == 20)
		{
			if( ZGBlockManager._stageType == STAGE_TYPE.Boss )
			{
				if( _thisTRS.parent.gameObject.name.Equals("Point") )
				{
					_minoStageKeyPointMonsterCode = _monsterData.CODE;
				}
				else if ( _thisTRS.parent.gameObject.name.Equals("Doorman") )
				{
					isRunMino = !_minoStageKeyPointMonsterCode.Equals( _monsterData.CODE );
				}
			}
		}

		PlaySound_DIE();
		// Destroy takes effect at the end of the frame, so the reward steps below can still read
		// this monster's data.
		Destroy(gameObject);
		ZGPlayer.player.Expup(_monsterData.EXP);

		// Coin_Rate is a fraction: 0.25 means a roll under 25, which is a 25% chance.
		if(Random.Range(0, 100) < (_monsterData.Coin_Rate * 100))
		{
			Transform _coinTR = ZGDataContainer.GetPrefab("Coin");
			if(_coinTR != null)
			{
				Transform ob = Instantiate(_coinTR);
				// The new coin is handed to the player, who is told to credit COIN as a monster
				// coin.
				ZGPlayer.player._currentCoin = ob.GetComponent<ZGCoin>();
				ZGPlayer.player.ActionCoin(_monsterData.COIN, true);
			}
		}

		KZPlayerData.GetInstance().PlayerCharacter.SetAchievementAdd(ACHIVEMENT_TYPE.KILL, _monsterData.CODE);

		// TUTORIAL (KILL)
		if(KZTutorialPlay.IsTutorial)
		{
			KZTutorialPlay.MonsterKillOk();
		}
	}

	/// <summary>
	/// 애니메이션 변경
	/// </summary>
	/// <param name="STATE_TYPE">State type.</param>
	public virtual void ChangeAnimation(int STATE_TYPE)
	{
		// A DAMAGE request is dropped during a monster attack, boss normal attack or boss back
		// state, so hits never cut those animations short.
		if(STATE_TYPE == (int)ANIMATION_TYPE.DAMAGE)
		{
			if(_STATE_TYPE == ANIMATION_TYPE.MONSTER_ATTACK	||
			   _STATE_TYPE == ANIMATION_TYPE.BOSS_NORMAL_ATTACK ||
			   _STATE_TYPE == ANIMATION_TYPE.BOSS_BACK	)
			{
				return;
			}
		}
		_STATE_TYPE = (ANIMATION_TYPE)STATE_TYPE;
		_animator.SetInteger("Change", STATE_TYPE);
	}

	void LateUpdate()
	{
		if(_isTargetMonster)
			return;

		// Monsters stop turning and attacking while the clear/defeat popup is active.
		if(!ZGUIManager._instance._clearDefeatpopup.gameObject.activeSelf)
		{
			UpdateRotation();
			if(IsNoramlAttackCheck(_monsterData.DISTANCE))
			{
				_isAttack = true;
				DefaultAttack(Time.deltaTime);
			}
		}
	}

	protected void UpdateRotation()
	{
		// 캐릭터의 방향 처리
		if(ZGPlayer.player != null)
		{
			if(_isAttack)
			{
				// While attacking, _isLeft is true exactly when the player has the greater x.
				_isLeft = ZGPlayer.player.cachedTransform.position.x > _thisTRS.position.x ? true : false;
			}
			else
			{
				_doridoriTimeSec -= Time.deltaTime;

				// Idle monsters flip their facing every 1 to 3 seconds.
				if(_doridoriTimeSec <= 0f)
				{
					_doridoriTimeSec = Random.Range(1f, 3f);
					_isLeft = !_isLeft;
				}
			}
			_characterDirectionTRS.localRotation = _isLeft  ? ZGCharacter.Left : ZGCharacter.Right;
		}
	}
	
	/// <summary>
	/// 기본 공격
	/// 1. 각 몬스터의 공격 타입에 따른 도발 여부
	/// 2. 몬스터의 공격 타입에 따른 공격 방식
	/// </summary>
	protected virtual void DefaultAttack(float deltaTime)
	{
		// 공격 시간 누적
		if(_STATE_TYPE != ANIMATION_TYPE.MONSTER_ATTACK)
			_attackTime += deltaTime;

		// 공격 시간을 체크하고 도발 처리
		if(_attackTime > _monsterData.ASPD)
		{
			_attackTime = 0;

			ChangeAnimation((int)ANIMATION_TYPE.MONSTER_ATTACK);
		}
	}

	public void RangeAttack()
	{
		// 무기 생성
		Transform _weaponTR = ZGDataContainer.GetPrefab(_monsterData.PREFAB);
		if(_weaponTR != null)
		{
			// 인스턴스 생성
			KZMonsterArrow arrow = KZUTIL.Instantiate<KZMonsterArrow>(_weaponTR, null);

			if(arrow != null)
			{
				// 원거리 몬스터 붙은 곳 높이 조절
				Vector3 v = _thisTRS.position;
				// Raises the spawn point by a fifth of HP_Offset_Y, e.g. an offset of 2 lifts it
				// by 0.4.
				v.y += _monsterData.HP_Offset_Y * 0.2f;
				arrow.transform.position = v;

				// 사이즈 조정
				arrow.transform.localScale = Vector3.one * 0.5f;

				// The arrow gets the player's transform as its target and this monster as its
				// source.
				arrow.Init(ZGPlayer.player.cachedTransform, this);
			}
		}
	}

	public override void PlaySound_DAMAGE()
	{
		string str = _monsterData.DIVSION.ToLower();
		string soundPath = ZGLog.Msg(str, "_damage");

		ZGSoundMgr.PlaySound(soundPath);
	}

	public override void PlaySound_DIE()
	{
		string str = _monsterData.DIVSION.ToLower();
		string soundPath = ZGLog.Msg(str, "_death");

		ZGSoundMgr.PlaySound(soundPath);
	}

	public bool IsNoramlAttackCheck(float distance = 1f)
	{
		Vector3 playerV = ZGPlayer.player.cachedTransform.position;
		Vector3 monsterV = _thisTRS.position;
		Vector3 abs = Vector3.zero;

		// The square root of a square gives the absolute difference on each axis.
		abs.x = Mathf.Sqrt((monsterV.x - playerV.x) * (monsterV.x - playerV.x));
		abs.y = Mathf.Sqrt((monsterV.y - playerV.y) * (monsterV.y - playerV.y));
		abs.z = Mathf.Sqrt((monsterV.z - playerV.z) * (monsterV.z - playerV.z));
		// With a C in DISTANCE_TYPE, depth only requires the monster to have the greater z; other
		// types need an absolute z gap within distance. With distance 2, x must be within 0.3, y
		// within 0.2 and z within 2.
		if(_monsterData.DISTANCE_TYPE.Contains("C"))
		{
			if( abs.x >= -(0.15f * distance) && abs.x <= 0.15f * distance &&
			    abs.y <= 0.1f * distance &&
			    monsterV.z > playerV.z)
			{
				return true;
			}
		}
		else
		{
			if( abs.x >= -(0.15f * distance) && abs.x <= 0.15f * distance &&
			   abs.y <= 0.1f * distance &&
			   abs.z <= 1f * distance)
			{
				return true;
			}
		}
		
		return false;
	}
}
