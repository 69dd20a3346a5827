/*
 * Drives a boss monster on a block track. SetSkill looks up the skill rows for the boss's monster
 * code and starts one coroutine per row. Each coroutine waits for its trigger (hit count, HP
 * percent, or elapsed seconds), then for the player to be in range, the normal attack to finish
 * and no other skill to be running, and then PlaySkill rolls a chance and fires an animator
 * trigger. _isSkill is the shared lock: PlaySkill takes it, and SkillStop, KingRunCoroutine and
 * DeathKnight_Revive release it. Several parameterless methods apply an animation's effect, such
 * as spawning missiles, weakening blocks or moving the boss to a new block pattern, where
 * BackRunSkillClass then runs per-boss harassment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class KZBossMonster : ZGMonster
{
    /// <summary>
    /// Table that Find searches by monster code to get the rows for this boss.
    /// </summary>
    public KZExcelLoader_BossSKill _bossSkill;
    /// <summary>
    /// Null until the first successful lookup. After that SetSkill() does nothing, so each row's
    /// coroutine starts once here and repeats only through RePlay. If Find returns null, the lookup
    /// is tried again on every LateUpdate in range.
    /// </summary>
    KZExcelLoader_BossSKillData[] _skillData;
    /// <summary>
    /// Counts calls to Hit and is never reset here, so HitCount rows and the golem threshold
    /// compare against a running total.
    /// </summary>
    int _hitCnt;
    /// <summary>
    /// Captured after base.SetZGStatus fills _monsterData, and used as the denominator for HP
    /// percent checks.
    /// </summary>
    int _maxHP;
    /// <summary>
    /// Set while a skill animation owns the boss. Skill coroutines wait on it, and LateUpdate
    /// suppresses the normal attack while it is set.
    /// </summary>
    bool _isSkill = false;
    /// <summary>
    /// Rebuilt by SetBlockList before each missile or tornado volley, and used as random landing
    /// targets.
    /// </summary>
    public List<ZGBlock> _missileBlockList;
    /// <summary>
    /// Block weakened by GolemAtt. GolemBackMoveCheckedCoroutine waits until it goes inactive.
    /// </summary>
    ZGBlock _hitBlock;
    /// <summary>
    /// Incremented by DeathKnightReviveFunction for M035. Die skips the end popup while it is below
    /// 2.
    /// </summary>
    int _dieCount;
	/// <summary>
	/// Scales SkyBackCoroutine's speed. With 1, the two-second move covers the full distance to the
	/// target.
	/// </summary>
	public float _backSpd = 1;
    /// <summary>
    /// Instance spawned by WaterDrop. Because of Unity's overloaded null check, it compares equal
    /// to null once destroyed, which re-enables the WaterDrop skill.
    /// </summary>
    Transform _waterDropTRS;
    BackRunSkillClass _bossSkillCoroutineGroup = new BackRunSkillClass();
    /// <summary>
    /// Hit total at which the M030 golem next retreats. IronGolemCheckedHP raises it after each
    /// retreat.
    /// </summary>
    int _golemHitCount = 13;

    public override void Hit(int damage)
    {
        // The base handles damage first. The hit is counted even if the base kills the boss.
        base.Hit(damage);

        this._hitCnt++;
        // On maps above 20, each hit also resets the boss countdown that MakeBlock starts.
        if(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap > 20)
        {
            ZGUIManager.OnBossCountDownTimer(false);//타이머 리셋
        }
    }

    public override void SetZGStatus(ZGExcelData_Monster monsterData)
    {
        // SetZGStatus also runs again on the M035 revive, so everything below is repeated then,
        // including _maxHP and the golem watcher.
        base.SetZGStatus(monsterData);
        if(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap > 20)
        {
            // On maps above 20, the animator controller is swapped for one chosen by the player's
            // character type.
            var str = KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZAG ? "BossZag" : "BossZig";
            this._animator.runtimeAnimatorController = ZGDataContainer.GetRuntimeAnimatorController(ZGLog.Msg("CTRL_", str));
        }

        this._maxHP = this._monsterData.HP;
        // Binds the back-run helper to this boss so that BackMoving can later call Play.
        _bossSkillCoroutineGroup.Init(this);

        // Only the M030 boss gets the hit-count retreat watcher.
        if (monsterData.CODE.Equals("M030")) StartCoroutine(IronGolemCheckedHP());
    }

    /// <summary>
    /// 스킬 셋팅
    /// </summary>
    void SetSkill()
    {
        // Runs every LateUpdate while in range, but only does work until a non-null row set has
        // been loaded.
        if (this._skillData == null)
        {
            this._skillData = this._bossSkill.Find(this._monsterData.CODE);
            if (this._skillData != null)
            {
                for (int i = 0; i < this._skillData.Length; ++i)
                {
                    SetSkill(this._skillData[i]);
                }
            }
        }
    }

    void SetSkill(KZExcelLoader_BossSKillData data)
    {
        // Rows whose PlayType is not one of these four start no coroutine.
        switch (data.PlayType)
        {
            case KZExcelLoader_BossSKillData.PLAY_TYPE.HitCount:
                StartCoroutine(HitCountTypeSkill(data));
                break;
            case  KZExcelLoader_BossSKillData.PLAY_TYPE.HPUp:
                StartCoroutine(HPUpTypeSkill(data));
                break;
            case KZExcelLoader_BossSKillData.PLAY_TYPE.HPDown:
                StartCoroutine(HPDownTypeSkill(data));
                break;
            case  KZExcelLoader_BossSKillData.PLAY_TYPE.TimeSec:
                StartCoroutine(TimeSecTypeSkill(data));
                break;
        }
    }

    IEnumerator HitCountTypeSkill(KZExcelLoader_BossSKillData data)
    {
        // _hitCnt is never reset, so once PlayValue hits are reached, a replayed row passes this
        // wait at once and is paced only by CoolTime.
        while(this._hitCnt < data.PlayValue)
        {
            yield return 0;
        }

        // The three waits that follow keep the skill from cutting into a normal attack or another
        // skill. This same order is repeated in each trigger type.
        while(!IsNoramlAttackCheck(data.Distance))
        {
            yield return 0;
        }
        while(this._STATE_TYPE == ANIMATION_TYPE.BOSS_NORMAL_ATTACK)
        {
            yield return 0;
        }
        while(this._isSkill == true)
        {
            yield return 0;
        }
        // PlaySkill may still decline (failed chance roll, retreating, not alive). RePlay is
        // scheduled regardless, so a declined row gets another chance after its cooldown.
        PlaySkill(data);

        if(data.RePlay) StartCoroutine(RePlay(data));
    }

    IEnumerator HPUpTypeSkill(KZExcelLoader_BossSKillData data)
    {
        // HP is checked once, one frame after start. If the percent is below PlayValue at that
        // moment (for example 50 against 80), this row ends without firing and without a replay.
        yield return 0;
        var hpPercent = KZCalculation.Percent(this._monsterData.HP, this._maxHP);
        if(hpPercent >= data.PlayValue)
        {
            while(!IsNoramlAttackCheck(data.Distance))
            {
                yield return 0;
            }
            while(this._STATE_TYPE == ANIMATION_TYPE.BOSS_NORMAL_ATTACK)
            {
                yield return 0;
            }
            while(this._isSkill == true)
            {
                yield return 0;
            }
            PlaySkill(data);
            if(data.RePlay) StartCoroutine(RePlay(data));
        }
        
    }

    IEnumerator HPDownTypeSkill(KZExcelLoader_BossSKillData data)
    {
        // Starting at 100 keeps the loop running until the percent drops below PlayValue. With
        // PlayValue 30 it waits for a value under 30, and a replay after that passes immediately.
        float hpPercent = 100f;
        while(hpPercent >= data.PlayValue)
        {
            hpPercent = KZCalculation.Percent(this._monsterData.HP, this._maxHP);
            yield return 0;
        }
        while(!IsNoramlAttackCheck(data.Distance))
        {
            yield return 0;
        }
        while(this._STATE_TYPE == ANIMATION_TYPE.BOSS_NORMAL_ATTACK)
        {
            yield return 0;
        }
        while(this._isSkill == true)
        {
            yield return 0;
        }
        PlaySkill(data);

        if (data.RePlay) StartCoroutine(RePlay(data));
    }

    IEnumerator TimeSecTypeSkill(KZExcelLoader_BossSKillData data)
    {
        // The timer only starts once the player is in range, and range is checked again afterwards
        // because the player may have left during the wait.
        while(!IsNoramlAttackCheck(data.Distance))
        {
            yield return 0;
        }
        yield return new WaitForSeconds(data.PlayValue);

        while(!IsNoramlAttackCheck(data.Distance))
        {
            yield return 0;
        }
        while (this._STATE_TYPE == ANIMATION_TYPE.BOSS_NORMAL_ATTACK)
        {
            yield return 0;
        }
        while (this._isSkill == true)
        {
            yield return 0;
        }
        PlaySkill(data);

        if(data.RePlay) StartCoroutine(RePlay(data));
    }
    
    /// <summary>
    /// 스킬 플레이
    /// </summary>
    void PlaySkill(KZExcelLoader_BossSKillData data)
    {
        // A second skill cannot start while one owns the lock.
        if(this._isSkill) return;

        // Skills are refused while the boss is in its BOSS_BACK retreat, and while it is not
        // alive.
        if (this.IsNoramlAttackCheck(data.Distance) && this._STATE_TYPE != ANIMATION_TYPE.BOSS_BACK)
        {
            if(this._characterState != CHARACTER_STATE_TYPE.LIFE) return;

            // Float Random.Range over 0 to 100 against PlayPercent. For example, PlayPercent 25
            // fires about a quarter of the time.
            if(UnityEngine.Random.Range(0f,100f) < data.PlayPercent)
            {
                this._isSkill = true;
                if(!string.IsNullOrEmpty(data.AnimationName))
                {
                    // Change -1 is set before a trigger throughout this class, to leave the
                    // state-driven animation before the named one plays.
                    this._animator.SetInteger("Change", -1);
                    var animName = data.AnimationName;
                    if(animName.Equals("Eat"))
                    {
                        // "Eat" is mapped to a mirrored clip by facing: when _isLeft is set, "Eat
                        // R" plays.
                        animName = this._isLeft ? "Eat R" : "Eat L";
                    }
                    else if(animName.Equals("Dodge"))
                    {
                        // Dodge sets the facing rotation from which side of the player the boss
                        // stands on before the clip plays.
                        if(this._thisTRS.position.x <ZGPlayer.player.cachedTransform.position.x)
                            this._characterDirectionTRS.localRotation = ZGCharacter.Left;
                        else            
                            this._characterDirectionTRS.localRotation = ZGCharacter.Right;                        
                    }
                    else if(animName.Equals("WaterDrop"))
                    {
                        // Only one water drop may exist. While one exists, the skill is cancelled:
                        // Change goes back to 0, the lock is released, and SkyBack is not started.
                        if(this._waterDropTRS != null)
                        {
                            _animator.SetInteger("Change", 0);
                            _isSkill = false;
                            return;
                        }
                    }

                    this._animator.SetTrigger(animName);
                }

                // Rows with BackMoving start the retreat animation, and Call_SkyBack then moves
                // the boss.
                if (data.BackMoving) 
                    this.SkyBack();
            }
            else
            {
                this._isSkill = false;
            }
        }
    }

    public void SkillStop()
    {
        // Releases the lock taken in PlaySkill, returns to idle and resets facing to the right.
        // DeathKnight_SKillEnd and the Naga back-run coroutine call this.
        this._isSkill = false;

        ChangeAnimation((int)ANIMATION_TYPE.IDLE);
        _characterDirectionTRS.localRotation = ZGCharacter.Right;
    }

    IEnumerator RePlay(KZExcelLoader_BossSKillData data)
    {
        // The cooldown only starts once no skill is running and the player is in range.
        while (this._isSkill || !this.IsNoramlAttackCheck(data.Distance))
        {
            yield return 0;
        }

        yield return new WaitForSeconds(data.CoolTime);

        // Restarts the row from its trigger coroutine, so each repeat must meet its trigger and
        // range conditions again.
        SetSkill(data);
    }

    void BackMoving()
    {
        // The boss must be parented under a ZGBlock. It first detaches itself from that block's
        // monster slot.
        ZGBlock preBlock = this._thisTRS.parent.GetComponent<ZGBlock>();
        if (preBlock != null)
        {
            preBlock._monsterTRS = null;

            // Builds a new boss pattern after the first entry of the current pattern's
            // _lastBlockList, using CurrentMap - 1. That list must be non-empty.
            ZGBlockPattern pattern = ZGBlockManager.MakeBossPattern(preBlock._pattern._lastBlockList[0], KZPlayerData.GetInstance().PlayerCharacter.CurrentMap - 1);
            for (int i = 0; i < pattern._blockList.Length; ++i)
            {
                // The name check is case-insensitive through ToUpper. If no block is named BOSS,
                // the boss keeps its old parent, but that block no longer references it.
                if (pattern._blockList[i].name.ToUpper().Equals("BOSS"))
                {
                    this._thisTRS.parent = pattern._blockList[i]._thisTRS;
                    this._thisTRS.localPosition = Vector3.zero;
                    this._thisTRS.localScale = Vector3.one;
                    pattern._blockList[i]._monsterTRS = this._thisTRS;
                    // The per-code harassment coroutines run on this boss while it sits on the new
                    // pattern.
                    _bossSkillCoroutineGroup.Play(this);
                    break;
                }
            }
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Outside range, or when the player is not alive, the attack timer neither advances nor
        // resets.
        if (this.IsNoramlAttackCheck(_monsterData.DISTANCE) && ZGPlayer.player._characterState == CHARACTER_STATE_TYPE.LIFE)
        /*스킬체크 & 기본공격*/
        {
            SetSkill();
            if (!this._isSkill)
            {
                DefaultAttack(Time.deltaTime);
            }else
            {
                // Holding the timer at 0 during a skill makes the next normal attack wait a full
                // ASPD after the skill ends.
                this._attackTime = 0f;
            }
        }
	}

    protected override void DefaultAttack(float deltaTime)
    {
        // Time accumulates only outside the attack animation. With ASPD 2, an attack starts after
        // about 2 seconds in range, and counting restarts when that attack ends.
        if (this._STATE_TYPE != ANIMATION_TYPE.BOSS_NORMAL_ATTACK) this._attackTime += deltaTime;
        if (this._attackTime > this._monsterData.ASPD)
        {
            this._attackTime = 0f;
            this.ChangeAnimation((int)ANIMATION_TYPE.BOSS_NORMAL_ATTACK);
        }
    }

	void SkyBack()
	{
        // Player actions stay locked from here until SkyBackCoroutine finishes. The BOSS_BACK
        // state makes PlaySkill refuse new skills.
        ZGPlayer.player.SetAction(true);
		this._STATE_TYPE = ANIMATION_TYPE.BOSS_BACK;
		_animator.SetInteger ("Change", (int)ANIMATION_TYPE.BOSS_BACK);
	} // skill back moving animation set

	void Call_SkyBack()
	{
		Vector3 targetPos = Camera.main.WorldToViewportPoint (this._thisTRS.position);
		// Viewport y of 4 places the target three screen heights above the top edge (the top is at
		// 1). Viewport z keeps the depth, so the conversion back stays at the same distance.
		targetPos.y = 4;
		targetPos = Camera.main.ViewportToWorldPoint (targetPos);
		StartCoroutine (SkyBackCoroutine (targetPos));
	}
	IEnumerator SkyBackCoroutine(Vector3 targetPos)
	{
		// dir points from the target to the boss, so subtracting it moves the boss toward the
		// target.
		Vector3 dir = this._thisTRS.position - targetPos;
		float waitforseconds = 2;
		while (waitforseconds > 0) {
			waitforseconds -= Time.deltaTime;
			// Per frame the boss moves dir × deltaTime × _backSpd / 2. Over 2 seconds that sums to
			// dir × _backSpd, so with _backSpd 1 the boss arrives and the snap below only removes
			// frame error.
			_thisTRS.position = this._thisTRS.position - dir * Time.deltaTime * this._backSpd / 2;
			yield return 0;
		}
		_thisTRS.position = targetPos;
        ZGPlayer.player.SetAction(false);
		// Player control is restored before the boss is moved onto the new pattern.
		BackMoving ();
	}// skill dir moving corutine

    protected override void Die()
    {
        base.Die();

        // M035 skips achievements and the end popup until its revive count reaches 2.
        if (this._monsterData.CODE.Equals("M035"))
        {
            if (this._dieCount < 2)
            {
                return;
            }
        }

        // Each listed boss code reports a fixed achievement at 100 before the end popup opens.
        // Other codes only open the popup.
        if (this._monsterData.CODE.Equals("M005"))
        {
            Allerio.GooglePlayGame.PlayAchivement("ACHIEVEMENT_ID_BOSS_1", 100d, null);
        }
        else if (this._monsterData.CODE.Equals("M015"))
        {
            Allerio.GooglePlayGame.PlayAchivement("ACHIEVEMENT_ID_BOSS_2", 100d, null);
        }
        else if (this._monsterData.CODE.Equals("M025"))
        {
            Allerio.GooglePlayGame.PlayAchivement("ACHIEVEMENT_ID_BOSS_3", 100d, null);
        }
        else if (this._monsterData.CODE.Equals("M035"))
        {
            Allerio.GooglePlayGame.PlayAchivement("ACHIEVEMENT_ID_BOSS_4", 100d, null);
        }
        else if (this._monsterData.CODE.Equals("M050"))
        {
            Allerio.GooglePlayGame.PlayAchivement("ACHIEVEMENT_ID_BOSS_5", 100d, null);
        }
        ZGUIManager.OnOpenEndPopup(true);
    }

    public void EatPlayer()
    {
        // The eat-mode UI gets this boss so that it can reference it.
        ZGPlayer.player.Eat();
        ZGUIManager._instance.OnEatModeUI(true, this);
    }

    public void Spit()
    {
        ZGPlayer.player.Spit();
    }

    public void SpitPlayer()
    {
        // Only starts the spit animation. Spit applies the effect to the player.
        _animator.SetTrigger("Spit");
    }

    public void Bomb()
    {
        Transform prefab = ZGDataContainer.GetPrefab("02_Boss_skill_explosion");
        if (prefab != null)
        {
            // Damage and push-back happen only if both the prefab and its instance exist.
            Transform targetTRS = KZUTIL.Instantiate<Transform>(prefab, null);
            if (targetTRS != null)
            {
                // 105% of ATT, truncated when cast. ATT 50 gives 52.5, which becomes 52 damage.
                float damage = this._monsterData.ATT * 1.05f;
                ZGPlayer.player.Damage((int)damage, this, gameObject);
                targetTRS.position = ZGPlayer.player.cachedTransform.position;
                ZGPlayer.player.PushBack(0, 3);
            }
        }
    }

    public void MissileOn()
    {
        // The target list must be rebuilt before the volley, because MissileUpdate reads it.
        SetBlockList();
        StartCoroutine(MissileUpdate("02_Boss_skill_2"));
    }

    void SetBlockList()
    {
        // The list is cleared first. With no current player block it stays empty.
        this._missileBlockList.Clear();

        if(ZGBlockManager._currentBlock == null)
        {
            return;
        }

        // The boss must be parented under a ZGBlock in a pattern.
        ZGBlock bossBlock = this._thisTRS.parent.GetComponent<ZGBlock>();
        ZGBlockPattern pattern = bossBlock._pattern;

        for (int i = 0; i < pattern._blockList.Length; ++i)
        {
            // Keeps boss-pattern blocks in a window from the player's block z up to 8 units ahead,
            // short of the boss, not WEAK, and not the boss's own block. With the player at z 10,
            // that is z 10 to under 18.
            if (pattern._blockList[i]._thisTRS.position.z >= ZGBlockManager._currentBlock._thisTRS.position.z) /*플레이어 기준 앞쪽블럭*/
            {
                if (pattern._blockList[i]._thisTRS.position.z < ZGBlockManager._currentBlock._thisTRS.position.z + 8) /*플레이어 기준 7칸전 까지 블럭*/
                {
                    if (pattern._blockList[i]._thisTRS.position.z < bossBlock._thisTRS.position.z) /*보스 기준 뒷쪽 블럭*/
                    {
                        if (pattern._blockList[i]._blockType != BLOCK_TYPE.WEAK) /*무지개 or 일반 블럭*/
                        {
                            if (bossBlock != pattern._blockList[i])
                            {
                                this._missileBlockList.Add(pattern._blockList[i]);
                            }
                        }
                    }
                }
            }
        }

        // When the player is still on an earlier pattern, every non-WEAK block at or ahead of the
        // player on that pattern is also added, without the 8-unit limit.
        if (ZGBlockManager._currentBlock._pattern != pattern)
        {
            ZGBlock[] currentList = ZGBlockManager._currentBlock._pattern._blockList;
            for (int i = 0; i < currentList.Length; ++i)
            {
                if (currentList[i]._thisTRS.position.z >= ZGBlockManager._currentBlock._thisTRS.position.z)
                {
                    if (currentList[i]._blockType != BLOCK_TYPE.WEAK)
                    {
                        this._missileBlockList.Add(currentList[i]);
                    }
                }
            }
        }
    }

    IEnumerator MissileUpdate(string prefabName)
    {
        // Integer Random.Range excludes its maximum, so at most 3 missiles are fired. With 3
        // candidates it yields 1 or 2.
        int randomCount = UnityEngine.Random.Range(1, Mathf.Min(_missileBlockList.Count, 4));
        for (int i = 0; i < randomCount; ++i)
        {
            Transform TRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab(prefabName), null);
            // The missile script is expected on the first child of the spawned prefab.
            KZGoblinKingMissile script = TRS.GetChild(0).GetComponent<KZGoblinKingMissile>();

            if (script != null)
            {
                if (i != 0)
                {
                    // The first missile always targets the player's current block. Later ones pick
                    // a random listed block, and repeats are allowed.
                    script.Init(this, this._missileBlockList[UnityEngine.Random.Range(0, this._missileBlockList.Count)]);
                }
                else
                {
                    script.Init(this, ZGBlockManager._currentBlock);
                }
            }
            // Missiles are spaced 0.3 to 0.5 seconds apart.
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 0.5f));
        }
    }

    void MakeAxe()   /* 스킬 - 스캘톤 킹 이펙트에서 호출 */
    {
        Transform prefab = ZGDataContainer.GetPrefab("03_Boss_skill_3");
        if (prefab != null)
        {
            KZSkeletonKingAxe script = KZUTIL.Instantiate<KZSkeletonKingAxe>(prefab, null);
            if (script != null)
            {
                // The axe starts at the boss and is linked back to it.
                script.transform.position = this._thisTRS.position;
                script.SetLink(this);
            }
        }
    }

    void OnDodge()   /* 스킬 - 회피 */
    {
        // The boss empties its block's monster slot and marks that block in _playerLockBlock until
        // OffDodge runs.
        ZGBlock preBlock = this._thisTRS.parent.GetComponent<ZGBlock>();
        if(preBlock != null)
        {
            preBlock._monsterTRS = null;
            ZGBlockManager._playerLockBlock = preBlock;
        }
    }

    void OffDodge() /* 스킬 - 회피 */
    {
        // The boss retakes its block. A player who is standing on that block when the dodge ends
        // falls to DROP_DIE.
        ZGBlock preBlock = this._thisTRS.parent.GetComponent<ZGBlock>();
        if (preBlock != null)
        {
            preBlock._monsterTRS = this._thisTRS;
        }

        if(ZGBlockManager._currentBlock == preBlock)
        {
            ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.DROP_DIE);
        }

        ZGBlockManager._playerLockBlock = null;
    }

    void Curse()    /* 스킬 - 마법사(좌우반전 저주) */
    {
        ZGPlayer.player.SetCondition(enumCONDITION.REVERSE);
    }

    void MakeGhost()    /* 스킬 - 마법사(랜덤유령 호출) */
    {
        Transform prefab = ZGDataContainer.GetPrefab("ghostMissile");
        if (prefab != null)
        {
            // The ghost spawns at the boss and is given the player's transform as its target.
            KZWizardMissile script = KZUTIL.Instantiate<KZWizardMissile>(prefab, null);
            if (script != null)
            {
                script.transform.position = this._thisTRS.position;
                script.Init(ZGPlayer.player.cachedTransform, this);
            }
        }
    }

    void ShieldStun()   /* 스킬 - 아이언골렘(스턴) */
    {
        // A player with a shield is not stunned.
        if (ZGPlayer.player.IsShield == false)
        {
            ZGPlayer.player.SetCondition(enumCONDITION.STUN);
        }
    }

    void GolemAtt()
    {

        ZGBlock currentBlock = this._thisTRS.parent.GetComponent<ZGBlock>();
        if(currentBlock != null)
        {
            // The previous left block is chosen first, otherwise the previous right one.
            this._hitBlock = currentBlock._prevLeftScript != null ? currentBlock._prevLeftScript : currentBlock._prevRightScript;
            if(this._hitBlock != null && this._hitBlock._blockType != BLOCK_TYPE.WEAK)
            {
                // Only a block that is not already WEAK is converted. Its sprite is refreshed for
                // the map, and its drop coroutine runs on the block itself.
                this._hitBlock._blockType = BLOCK_TYPE.WEAK;
                this._hitBlock.SetNextBlockSprite(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap);
                this._hitBlock.StartCoroutine(this._hitBlock.BlockDropUpdate(this._hitBlock._blockType));
            }
        }
        
		StartCoroutine (GolemBackMoveCheckedCoroutine ());
    }
	IEnumerator GolemBackMoveCheckedCoroutine()
	{
		// The golem waits until the weakened block is gone (null or inactive) before it retreats.
		while (this._hitBlock != null && this._hitBlock.gameObject.activeSelf) {
			yield return 0;
		}
		GolemMove ();
	}
	void GolemMove()
	{
		_animator.SetInteger ("Change", -1);
		// Player actions stay locked from here until GolemBlockChange releases them.
		_animator.SetTrigger ("GolemBack");
        ZGPlayer.player.SetAction(true);
	}
	void GolemMoveChange()
	{
		// Started by name so that GolemBlockChange can stop it with StopCoroutine using the same
		// string. Unity only stops string-started coroutines that way.
		StartCoroutine ("GolemBackMoveCoroutine");
	}
	IEnumerator GolemBackMoveCoroutine ()
	{
        ZGBlock changeBlock = null;
        ZGBlock block = this._thisTRS.parent.GetComponent<ZGBlock>();
        if (block != null)
        {
            // The same neighbour rule as GolemBlockChange: the left block when _left is set,
            // otherwise the right one.
            changeBlock = block._left != null ? block._leftScript : block._rightScript;
        }
        float dis = Mathf.Abs(changeBlock._thisTRS.position.x - this._thisTRS.position.x);
		while (dis > 0.1f) {
			// Slides left at 0.2 units per second in local space until within 0.1 on x of that
			// block.
			_thisTRS.Translate(Vector3.left*Time.deltaTime*0.2f);
			dis = Mathf.Abs(changeBlock._thisTRS.position.x - this._thisTRS.position.x);
			yield return 0;
		}
	}
    void GolemBlockChange()
    {
		// Ends the slide, then snaps the golem onto the neighbour block and hands that block the
		// monster slot.
		StopCoroutine ("GolemBackMoveCoroutine");
        ZGBlock changeBlock = null;
        ZGBlock block = this._thisTRS.parent.GetComponent<ZGBlock>();
		if (block != null) {
			block._monsterTRS = null;
            changeBlock = block._left != null ? block._leftScript : block._rightScript;
			this._thisTRS.parent = changeBlock._thisTRS;
            this._thisTRS.localPosition = Vector3.zero;
            changeBlock._monsterTRS = this._thisTRS;
		}
        ZGPlayer.player.SetAction(false);
    }

    IEnumerator IronGolemCheckedHP()
    {
        // Polls every frame while the golem is alive.
        while (this._monsterData.HP > 0)
        {
            if (_hitCnt >= _golemHitCount)
            {
                // The next threshold is the current hits plus 13 to 15 (integer Range(0,3) gives 0
                // to 2). A retreat at 13 hits sets the next one at 26 to 28.
                _golemHitCount = _hitCnt + 13 + UnityEngine.Random.Range(0, 3);
                GolemMove();
            }

            yield return 0;
        }

    }

    void DeathKnight_SKillON()
    {
        // Player actions stay locked from here until DeathKnight_SKillEnd runs.
        ZGPlayer.player.SetAction(true);
        KZPlayerInfoUI.OnDeathKnightModeUI(this);
    }
    public void DeathKnight_SKillEnd()
    {
        // Returns the animator to its normal flow and releases the skill lock.
        this._animator.SetTrigger("SkillStop");
        this.SkillStop();
    }


    protected override bool DeathKnightReviveFunction()
    {
        // Only M035 revives, and only once. The first call raises _dieCount to 1 and revives; the
        // second reaches 2 and returns true.
        if (this._monsterData.CODE.Equals("M035"))
        {
            _dieCount++;

            if (this._dieCount < 2)
            {
                this._animator.SetInteger("Change", -1);
                this._animator.SetTrigger("Revive");
                // Reloads boss data for the current map and stage, which also resets _maxHP and
                // rebinds the back-run helper.
                this.SetZGStatus(ZGDataContainer.GetMonsterBoss(KZPlayerData.GetInstance().PlayerCharacter.CurrentMap, KZPlayerData.GetInstance().PlayerCharacter.CurrentStage));
                // Both the skill lock and the player lock are held through the revive animation,
                // until DeathKnight_Revive clears them.
                _isSkill = true;
                ZGMonsterHPManager.GetGauge(this);
                ZGPlayer.player.SetAction(true);
                return false;
            }
        }

        return true;
    }

    void DeathKnight_Revive()
    {
        this._isSkill = false;
        ZGPlayer.player.SetAction(false);
    }

    

    void WaterDrop()
    {
        Transform prefab = ZGDataContainer.GetPrefab("NagaQueen_Waterdrop");
        if (prefab != null)
        {
            // The spawned instance is stored so that PlaySkill can block a second water drop while
            // it exists.
            _waterDropTRS = KZUTIL.Instantiate<Transform>(prefab, null);
            if (_waterDropTRS != null)
            {
                _waterDropTRS.position = this._thisTRS.position;
                KZWaterDropScript script = _waterDropTRS.GetComponentInChildren<KZWaterDropScript>();
                if (script != null)
                {
                    // The bool tells the water drop whether the player is to the left of the boss.
                    script.Init(ZGPlayer.player.cachedTransform.position.x < this._thisTRS.position.x, this);
                }
            }
        }
    }

    void TornadoSkill()
    {
        // The same targeting as MissileOn, with a different prefab.
        SetBlockList();
        StartCoroutine(TornadoUpdate("08_Boss_skill_2"));
    }

    IEnumerator TornadoUpdate(string prefabName)
    {
        int randomCount = UnityEngine.Random.Range(1, Mathf.Min(_missileBlockList.Count, 4));
        for (int i = 0; i < randomCount; ++i)
        {
            Transform TRS = KZUTIL.Instantiate<Transform>(ZGDataContainer.GetPrefab(prefabName), null);
            // Unlike the missile, the tornado script sits on the spawned root, and the first
            // tornado is skipped when the player has no current block.
            KZNagaQueenTornado script = TRS.GetComponent<KZNagaQueenTornado>();

            if (script != null)
            {
                if (i != 0)
                {
                    script.Init(this, this._missileBlockList[UnityEngine.Random.Range(0, this._missileBlockList.Count)]);
                }
                else if(ZGBlockManager._currentBlock != null)
                {
                    script.Init(this, ZGBlockManager._currentBlock);
                }
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 0.5f));
        }
    }
    void SwingAttack()
    {
        // A shield blocks the fall to DROP_DIE.
        if (ZGPlayer.player.IsShield == false)
        {
            ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.DROP_DIE);
        }
    }
    void MinoPush()
    {
        // A shield blocks the push-back.
        if (ZGPlayer.player.IsShield == false)
        {
            ZGPlayer.player.PushBack(0, 10);//블럭 10칸 뒤로
        }
    }

    void DoubleRangeAttack()
    {
        // Replays the Missile animation from outside the normal skill flow.
        _animator.SetInteger("Change", -1);
        _animator.SetTrigger("Missile");

    }

    void MakeBlock()
    {
        // The stun and the boss countdown begin here.
        ZGPlayer.player.SetCondition(enumCONDITION.KING_STUN);
        ZGUIManager.OnBossCountDownTimer(true);

        ZGBlock preBlock = this._thisTRS.parent.GetComponent<ZGBlock>();
        if (preBlock != null)
        {
            // Builds the next boss pattern as BackMoving does, but only records its BOSS block as
            // the run target. KingRun does the moving.
            ZGBlockPattern pattern = ZGBlockManager.MakeBossPattern(preBlock._pattern._lastBlockList[0], KZPlayerData.GetInstance().PlayerCharacter.CurrentMap - 1);
            for (int i = 0; i < pattern._blockList.Length; ++i)
            {
                if (pattern._blockList[i].name.ToUpper().Equals("BOSS"))
                {
                    this._runTargetBlock = pattern._blockList[i];
                    break;
                }
            }
        }
    }

    void KingRun()
    {
        _animator.SetInteger("Change", -1);
        _animator.SetTrigger("RUN");

        // The run starts from the block the boss is currently parented to.
        this._kingRunCurrentBlock = this._thisTRS.parent.GetComponent<ZGBlock>();
        StartCoroutine(KingRunCoroutine());
    }

    /// <summary>
    /// _runTargetBlock is set by MakeBlock. _kingRunCurrentBlock is the block the boss is moving
    /// onto at each hop.
    /// </summary>
    ZGBlock _runTargetBlock; ZGBlock _kingRunCurrentBlock;
    IEnumerator KingRunCoroutine()
    {
        // The slot is freed only if it still points at this boss.
        if (this._kingRunCurrentBlock._monsterTRS == this._thisTRS) this._kingRunCurrentBlock._monsterTRS = null;

        Vector3 nextPos = Vector3.zero;
        // The left neighbour is preferred, as in the golem moves. The new parent is set before the
        // move, so the world position is kept while the boss slides.
        if (this._kingRunCurrentBlock._left != null)
        {
            this._kingRunCurrentBlock = this._kingRunCurrentBlock._leftScript;
            nextPos = ZGBlockManager.NextPos(this._thisTRS.position, true);
            this._characterDirectionTRS.localRotation = ZGCharacter.Left;
            this._thisTRS.parent = this._kingRunCurrentBlock._thisTRS; 
        }
        else if(this._kingRunCurrentBlock._right != null)
        {
            this._kingRunCurrentBlock = this._kingRunCurrentBlock._rightScript;
            nextPos = ZGBlockManager.NextPos(this._thisTRS.position, false);
            this._characterDirectionTRS.localRotation = ZGCharacter.Right;
            this._thisTRS.parent = this._kingRunCurrentBlock._thisTRS; 
        }
        int moveCount = 10;
        // Ten steps of one tenth of the offset each, with a wait of one frame time between steps,
        // followed by a snap to nextPos.
        Vector3 movePos = (nextPos - this._thisTRS.position) * (1f/(float)moveCount);
        while(moveCount > 0)
        {
            moveCount--;
            yield return new WaitForSeconds(Time.deltaTime);
            Vector3 thisPos = _thisTRS.position;
            thisPos.x += movePos.x;
            thisPos.y += movePos.y;
            thisPos.z += movePos.z;
            this._thisTRS.position = thisPos;
        }
        this._thisTRS.position = nextPos;

        if (this._kingRunCurrentBlock != null)
        {
            // Until the target block is the parent, another hop is chained. Any monster sitting on
            // the block being passed gets SetTargetMonster(false) by message.
            if (this._runTargetBlock._thisTRS != this._thisTRS.parent)
            {
                StartCoroutine(KingRunCoroutine());
                if(this._kingRunCurrentBlock._monsterTRS != null) this._kingRunCurrentBlock._monsterTRS.SendMessage("SetTargetMonster", false);
            }
            else
            {
                // On arrival the boss claims the target block, resets Change, releases the skill
                // lock and faces right.
                this._kingRunCurrentBlock._monsterTRS = this._thisTRS;
                _animator.SetInteger("Change", 0);
                this._isSkill = false;
                this._characterDirectionTRS.localRotation = ZGCharacter.Right;
            }
        }
    }
}

/// <summary>
/// Per-boss harassment run after BackMoving puts the boss on a new pattern. The coroutines run on
/// the MonoBehaviour passed to Play, and each uses the boss bound by Init.
/// </summary>
public class BackRunSkillClass
{
    IEnumerator SlimeKingBackRunSkill_SlimeThrow()
    {
        yield return 0;
        // Waits one frame, plays the boss video, then throws slime every 1 to 2.5 seconds while
        // the boss is still above the top of the viewport (y > 1).
        ZGUIManager.OnBossSkillVidio("Slime");

        Vector3 pos = _mon._thisTRS.position;
        pos = Camera.main.WorldToViewportPoint(pos);
        while (pos.y > 1)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 2.5f));
            pos = _mon._thisTRS.position;
            pos = Camera.main.WorldToViewportPoint(pos);
            // Position is rechecked after each wait, so no throw happens once the boss is back on
            // screen.
            if (pos.y > 1)
            {
                Transform prefab = ZGDataContainer.GetPrefab("BossSkill_SlimeThrow");
                KZMonsterArrow script = KZUTIL.Instantiate<KZMonsterArrow>(prefab, null);
                if (script != null)
                {
                    script.transform.position = _mon._thisTRS.position;
                    script.Init(ZGPlayer.player.cachedTransform, _mon);
                }
            }
            else break;
        }
    }

    IEnumerator  GoblinKingBackRunSkill_Missile()
    {
        yield return 0;
        ZGUIManager.OnBossSkillVidio("Goblin");
        // While the player is not within distance 1, the gun triggers every 4 or 5 seconds
        // (integer Range(4,6) excludes 6).
        while (_mon.IsNoramlAttackCheck(1) == false)
        {
            _mon._animator.SetTrigger("GUN");
            yield return new WaitForSeconds(UnityEngine.Random.Range(4, 6));
        }

    }

    IEnumerator SkeletonKingBackRunSkill_Axe()
    {
        yield return 0;
        ZGUIManager.OnBossSkillVidio("Skeleton");
        Vector3 pos = _mon._thisTRS.position;
        pos = Camera.main.WorldToViewportPoint(pos);
        // The axe trigger fires before the position is rechecked, so one more throw can happen as
        // the boss enters the screen.
        while (pos.y > 1)
        {
            _mon._animator.SetTrigger("Axe");
            _mon._animator.SetInteger("Change", -1);
            pos = _mon._thisTRS.position;
            pos = Camera.main.WorldToViewportPoint(pos);
            yield return new WaitForSeconds(UnityEngine.Random.Range(1, 2.5f));
        }
    }

    IEnumerator OrcKingBackRun_Fighting()
    {
        yield return 0;
        ZGUIManager.OnBossSkillVidio("Orc");
        // Fighting is retriggered every frame until the player is within distance 3, then Change
        // returns to 0.
        while (_mon.IsNoramlAttackCheck(3) == false)
        {
            _mon._animator.SetTrigger("Fighting");
            _mon._animator.SetInteger("Change", -1);
            yield return 0;
        }
        _mon._animator.SetInteger("Change", 0);
    }

    IEnumerator NagaQueenBackRunSkill_Tornado()
    {
        yield return 0;
        ZGUIManager.OnBossSkillVidio("Naga");
        while (_mon.IsNoramlAttackCheck(3) == false)
        {
            _mon._animator.SetTrigger("Fighting");
            _mon._animator.SetInteger("Change", -1);
            // Fighting and its reset alternate with waits of 2 or 3 seconds (integer Range(2,4)).
            yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
            _mon._animator.SetInteger("Change", 0);
            yield return new WaitForSeconds(UnityEngine.Random.Range(2, 4));
        }
        // Ends by releasing the boss's skill lock through SkillStop.
        _mon.SkillStop();
    }

    KZBossMonster _mon;

    public void Init(KZBossMonster boss)
    {
        _mon = boss;
    }

    public void Play(MonoBehaviour mono)
    {
        // The code is uppercased before matching. M020 only plays the video, and codes not listed
        // start nothing.
        string str = _mon._monsterData.CODE;
        str = str.ToUpper();
        switch (str)
        {
            case "M005":
                mono.StartCoroutine(SlimeKingBackRunSkill_SlimeThrow());
                break;
            case "M010":
                mono.StartCoroutine(GoblinKingBackRunSkill_Missile());
                break;
            case "M015":
                mono.StartCoroutine(SkeletonKingBackRunSkill_Axe());
                break;
            case "M020":
                ZGUIManager.OnBossSkillVidio("Wizard");
                break;
            case "M025":
                mono.StartCoroutine(OrcKingBackRun_Fighting());
                break;
            case "M040":
                mono.StartCoroutine(NagaQueenBackRunSkill_Tornado());
                break;
        }
    }

}
