/*
 * Controls the player in a block-hopping game. A left or right press starts a jump toward a target
 * block, eases the player there each physics step, handles whatever the block holds (monster,
 * chest, coin, angel or wall), and then lands. Each death state installs a per-frame
 * `_stateUpdate` that plays a fall, shrink or push-out. When it finishes, `DiePopupTimeChecked`
 * respawns the player on a nearby block with a short blink, or opens the end popup. HP, items and
 * fever data live in the shared `KZPlayerData` instance. Timed conditions count down every frame.
 * `Update` does nothing until `Init` has run.
 */
using UnityEngine;
using System;
using System.Collections;

public class ZGPlayer : ZGCharacter
{
	/// <summary>
	/// Target world position of the current jump or bounce. `FixedUpdate` eases toward it, and
	/// `JumpCheck` snaps onto it once within 0.1 units.
	/// </summary>
	private Vector3 _endPos = Vector3.zero;

	public float _jumpPower = 1f;

	public SpriteRenderer _headSprite;

	public SpriteRenderer _bodySprite;

	public Animator _animator;

	public bool TEST_MODE;

    /// <summary>
    /// Assigned in `Awake`, so the most recently woken instance wins. `Revive`, `OnShield`,
    /// `TakeFeverItem` and `PushBackJumpCheck` read state through this reference rather than
    /// through `this`.
    /// </summary>
    public static ZGPlayer player = null;

    private Transform _thisTRS;
    public Transform cachedTransform
    {
        get
        {
            return _thisTRS;
        }
    }

    /// <summary>
    /// Caches the transform and the player-data singleton that `Init` and the sprite setters depend
    /// on, so it must run before `Init`.
    /// </summary>
    private void Awake()
    {
        player = this;
        _thisTRS = transform;
        _playerData = KZPlayerData.GetInstance();
    }

	public GameObject _shieldEffect;

	[HideInInspector]
	public bool _isJump;

	public Transform _hitEffect;

	public Vector2 _hitEffectOffset = Vector3.zero;

	[HideInInspector]
	public ZGBuffFontEffect _buffFontEffect;

	[HideInInspector]
	public ZGBuffFontEffect[] _feverEffect;

	[HideInInspector]
	public ZGChest _currentChest;

	[HideInInspector]
	public ZGCoin _currentCoin;

	public SpriteRenderer _weaponSpriteRenderer;

	/// <summary>
	/// Holds a press buffered during a jump: 0 means none, 1 means left, 2 means right. `JumpCheck`
	/// replays it through `SaveJump` after landing.
	/// </summary>
	private int _saveButton;

	public float _playTime;

	/// <summary>
	/// Stays false until `Init` runs; until then `Update` returns at once.
	/// </summary>
	private bool _checkedInit;

	public KZPlayerData _playerData;

	public bool _isAction;

	[HideInInspector]
	public bool _isBlinkMode;

    /// <summary>
    /// Records which death produced the pending `DiePopupTimeChecked` call, so the respawn can
    /// choose where to place the player.
    /// </summary>
    private CHARACTER_STATE_TYPE _dieType;        

    private float _regenTime;

    /// <summary>
    /// Condition timers, in seconds; a value above zero means the condition is active.
    /// `_shieldTime` is counted down in `FixedUpdate`, the other three in `Update`.
    /// </summary>
    private float _keyReverseTime;
	private float _powerDownTime;
	private float _stunTime;
	private float _shieldTime;

	public PlayerStateEffect _reverse;

	public PlayerStateEffect _powerDown;

	public PlayerStateEffect_Stun _stun;

	[HideInInspector]
	public bool IsCounterAttack;

	[HideInInspector]
	public bool _isDamageAction;

	/// <summary>
	/// Resets the player for a new run: living state, origin position, unit scale, no physics
	/// motion, equipment sprites, full HP and no shield. It also resets the in-game quest checks.
	/// The state effects receive the head and body sprites first so they can tint them later.
	/// </summary>
	public void Init()
	{
		_reverse.Init(_headSprite, _bodySprite);
		_powerDown.Init(_headSprite, _bodySprite);
		_stun.Init(_headSprite, _bodySprite);

		SetState((int)CHARACTER_STATE_TYPE.LIFE);
		_thisTRS.localScale = Vector3.one;
		_thisTRS.localPosition = Vector3.zero;
		_stateUpdate = null;
		// Clears any leftover jump impulse so the player does not keep rising after a restart.
		_characterDirectionTRS.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
		_isJump = false;
		_characterDirectionTRS.GetComponent<Collider2D>().enabled = true;
		_characterDirectionTRS.transform.localPosition = Vector3.zero;
		_blockDieWaitTIme = 0.5f;
		_animator.speed = 1f;
		_playTime = 0f;
		_endPos = Vector3.zero;
		_regenTime = 0f;
		_saveButton = 0;
		_keyReverseTime = 0f;
		_animator.SetInteger ("Change",0);
		SetWeaponSprite();
        SetArmorSprite();
        SetHelmetSprite();
		_bodySprite.color = _headSprite.color = Color.white;
		if(_playerData != null)
		{
			// Refills HP before the info UI refresh below, so the UI shows the full value.
			_playerData.PlayerCharacter.HP = _playerData.PlayerCharacter.MaxHP;
		}
		KZPlayerInfoUI.Refresh();
		_checkedInit = true;
		_isBlinkMode = false;
		OnShield(false);
		_isAction = false;
        PlayerQuestInGameCheckedClass.Init();
        
    }

    /// <summary>
    /// Shows the equipped weapon sprite. If the weapon's code is empty, a default code chosen by
    /// character type is written back into the item itself, unlike the helmet and armor setters,
    /// which keep their default local.
    /// </summary>
    public void SetWeaponSprite()
    {
        if (_playerData != null)
        {
            KZSvCharacter _kzSvCharacter = _playerData.PlayerCharacter;
            if (_kzSvCharacter != null)
            {
                KZSvItem _svItem = _kzSvCharacter.GetItem(enumKZItemType.WEAPON);
                if (_svItem != null)
                {

                    string _itemcode = _svItem.Code;
                    if (string.IsNullOrEmpty(_itemcode))
                    {
                        switch (_playerData.PlayerCharacterType)
                        {
                            case enumKZCHARACTER.ZIG: _svItem.Code = "W001"; break;
                            case enumKZCHARACTER.ZAG: _svItem.Code = "S001"; break;
                        }
                    }

                        _weaponSpriteRenderer.sprite = ZGDataContainer.GetSprite(_svItem.Code);
                }
            }
        }
    }

    /// <summary>
    /// Shows the equipped helmet on the head sprite. An empty item code falls back to a
    /// per-character default that is used only for this lookup.
    /// </summary>
    public void SetHelmetSprite()
    {
        if (_playerData != null)
        {
            KZSvCharacter _kzSvCharacter = _playerData.PlayerCharacter;
            if (_kzSvCharacter != null)
            {
                KZSvItem _svItem = _kzSvCharacter.GetItem(enumKZItemType.HELMET);
                if (_svItem != null)
                {
                    string _itemcode = _svItem.Code;
                    if (string.IsNullOrEmpty(_itemcode))
                    {
                        switch (_playerData.PlayerCharacterType)
                        {
                            case enumKZCHARACTER.ZIG: _itemcode = "HZIG"; break;
                            case enumKZCHARACTER.ZAG: _itemcode = "HZIA"; break;
                        }
                    }
                    _headSprite.sprite = ZGDataContainer.GetSprite(_itemcode);
                    
                }
            }
        }
    }

    /// <summary>
    /// Shows the equipped armor on the body sprite, using the same local per-character fallback as
    /// the helmet.
    /// </summary>
    public void SetArmorSprite()
    {
        if (_playerData != null)
        {
            KZSvCharacter _kzSvCharacter = _playerData.PlayerCharacter;
            if (_kzSvCharacter != null)
            {
                KZSvItem _svItem = _kzSvCharacter.GetItem(enumKZItemType.ARMOR);
                if (_svItem != null)
                {
                    string _itemcode = _svItem.Code;
                    if (string.IsNullOrEmpty(_itemcode))
                    {
                        switch (_playerData.PlayerCharacterType)
                        {
                            case enumKZCHARACTER.ZIG: _itemcode = "PZIG"; break;
                            case enumKZCHARACTER.ZAG: _itemcode = "PZIA"; break;
                        }
                    }
                    _bodySprite.sprite = ZGDataContainer.GetSprite(_itemcode);
                }
            }
        }
    }

	/// <summary>
	/// Runs each frame in a fixed order: the active death animation, the landing check, the three
	/// condition timers, and then play time and HP regen, which are skipped while the end popup or
	/// either tutorial is showing.
	/// </summary>
	private void Update()
	{
        if (_checkedInit == false)
            return;

		if(_stateUpdate != null)
		{
			_stateUpdate();
		}

		JumpCheck();

		// Every timer follows the same pattern: subtract the frame time, call `Stop` on the frame
		// it reaches zero, and otherwise call `Play`. A 5-second reverse set by `SetCondition`
		// therefore plays for about 5 seconds and stops once.
		if( _keyReverseTime > 0f )
		{
			_keyReverseTime -= Time.deltaTime;
			if (_keyReverseTime <= 0f) {
				_reverse.Stop();
			}else
			{
				_reverse.Play(Time.deltaTime);
			}
		}

		if( _powerDownTime > 0f )
		{
			_powerDownTime -= Time.deltaTime;
			if (_powerDownTime <= 0f) {
				_powerDown.Stop();
			}else
			{
				_powerDown.Play(Time.deltaTime);
			}
		}

		if( _stunTime > 0f )
		{
			_stunTime -= Time.deltaTime;
			if (_stunTime <= 0f) {
				_stun.Stop();
			}else
			{
				_stun.Play(Time.deltaTime);
			}
		}

		if(ZGUIManager._instance._clearDefeatpopup.gameObject.activeSelf == false && KZTutorialPlay.IsTutorial == false
		   && KZTutorial.TutorialPlay == false)
		{
			// Play time and regen advance only while the player's world z is above zero. The
			// hourglass still receives the current play time every frame.
			if(_thisTRS.position.z > 0f)
			{
				_playTime += Time.deltaTime;
				UpdateRegenHp();
			}
			ZGUIManager._instance._hourglassProc.Update(_playTime);
		}
	}

    /// <summary>
    /// Heals `MaxHP` times the `HP_REV` skill value once `_regenTime` passes 5 seconds, then
    /// restarts the count from zero. Example: `MaxHP` 200 with a skill value of 0.02 heals 4 HP
    /// every 5 seconds. A result of 0.001 or less is skipped.
    /// </summary>
    void UpdateRegenHp()
    {
        _regenTime += Time.deltaTime;
		if(_regenTime > 5f)
		{
            float value = KZPlayerData.GetInstance().PlayerCharacter.MaxHP * KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.HP_REV);
            if(value > 0.001f)
            {
                RecoverHP(value);
            }
			_regenTime = 0f;
		}
    }

	/// <summary>
	/// The lerp fraction is (1 − vertical velocity) × 0.5. A velocity of 1 gives 0, 0 gives 0.5,
	/// and −1 gives 1, so the motion speeds up as the upward jump slows and turns into a fall.
	/// Outside the living state the player keeps drifting toward `_endPos`, which moves a respawned
	/// or pushed player smoothly.
	/// </summary>
	private void FixedUpdate()
	{
		float _tspeed = (1f - _characterDirectionTRS.GetComponent<Rigidbody2D>().velocity.y) * 0.5f;
		if (_characterState != CHARACTER_STATE_TYPE.LIFE) {
			_thisTRS.position = Vector3.Lerp (_thisTRS.position, _endPos, _tspeed);
		} else {
			JumpFixedUpdate ();
			if( _shieldTime > 0f )
			{
				_shieldTime -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Until the fraction exceeds 0.2 (upward velocity below 0.6), the player only eases toward
	/// `_endPos`. After that, the current block's contents decide what happens on each physics step
	/// while the jump lasts.
	/// </summary>
	void JumpFixedUpdate()
	{
		float _tspeed = (1f - _characterDirectionTRS.GetComponent<Rigidbody2D>().velocity.y) * 0.5f;

		if(_isJump)
		{
			if( _tspeed > 0.2f)
			{
				if(ZGBlockManager._currentBlock != null)
				{
					// If the block has moved more than 0.05 units away from the jump target, as a
					// moving block can, the player enters `FIRE_DIE` instead of landing. Otherwise
					// the target follows the block.
					float dist = Vector2.Distance (_endPos, ZGBlockManager._currentBlock._thisTRS.position);
					if(dist > 0.05f)
					{
						SetState((int)CHARACTER_STATE_TYPE.FIRE_DIE);
						return;
					}
					_endPos = ZGBlockManager._currentBlock.transform.position;

				}
				if(ZGBlockManager._currentBlock == null)
				{
					// With no block under the target, `TEST_MODE` bounces the player back; in
					// normal play the player enters `FIRE_DIE`.
					if( TEST_MODE == true )
					{
						_endPos = ZGBlockManager.BeforeMove(this,_isLeft);
						_thisTRS.position = Vector3.Lerp(_thisTRS.position,_endPos,_tspeed);
					}else
					{
						SetState((int)CHARACTER_STATE_TYPE.FIRE_DIE);
					}
				}else if(ZGBlockManager._currentBlock._monsterTRS != null)
				{
					// A monster is hit for the full `TotalAttack`, or for 1 while power-down is
					// active. The character type `ZAG` also strikes the neighbouring block. The
					// target is then reset by `BeforeMove`, so the player bounces back instead of
					// standing on the monster.
					DrawHItEffect(ZGBlockManager._currentBlock._monsterTRS);
					if(_powerDownTime <= 0f)
					{
						ZGBlockManager._currentBlock._monsterTRS.SendMessage("Hit", _playerData.PlayerCharacter.TotalAttack());
					}else
					{
						ZGBlockManager._currentBlock._monsterTRS.SendMessage("Hit", 1);
					}

					if( KZPlayerData.GetInstance().PlayerCharacterType == enumKZCHARACTER.ZAG)
					{
						ZagDoubleAttack();
					}

					_endPos = ZGBlockManager.BeforeMove(this,_isLeft);
					_thisTRS.position = Vector3.Lerp(_thisTRS.position,_endPos,_tspeed);
				}else if(ZGBlockManager._currentBlock._chestTRS != null)
				{
					// A chest is handed to `ActionChest` with the current lerp fraction. That
					// method decides whether to open the chest or hit it and bounce back.
					ActionChest(_tspeed);
				}else if(ZGBlockManager._currentBlock._monsterTRS == null)
				{
					// An empty block may hold a coin to collect or an angel to stand up; a wall
					// block resets the target through `BeforeMove`. Every case then eases toward
					// the resulting target.
					if(ZGBlockManager._currentBlock._coinTRS != null)
					{
						ZGCoin _coin = ZGBlockManager._currentBlock._coinTRS.GetComponent<ZGCoin>();
						if(_coin != null)
						{
							ActionCoin(_coin._coinCount);
						}
					}else if(ZGBlockManager._currentBlock._angelTRS != null)
					{
						ZGBlockManager._currentBlock._angelTRS.SendMessage("Stand");
					}else if(ZGBlockManager._currentBlock._blockType == BLOCK_TYPE.WALL)
					{
						_endPos = ZGBlockManager.BeforeMove(this,_isLeft);

					}
					_thisTRS.position = Vector3.Lerp(_thisTRS.position,_endPos,_tspeed);
				}
			}else
			{
				_thisTRS.position = Vector3.Lerp(_thisTRS.position,_endPos,_tspeed);
			}
		}
		// Gradually undoes the 0.9 vertical squash that `KeyProcess` applies at the start of a
		// jump.
		_thisTRS.localScale = Vector3.Lerp(_thisTRS.localScale,Vector3.one,Time.deltaTime);

		// While a damage reaction is flagged, the animator is held on state 1, and `KeyProcess`
		// ignores all input.
		if( _isDamageAction == true)
		{
			_animator.SetInteger ("Change",1);
		}

	}

	/// <summary>
	/// Extra strike for `ZAG`: it also hits the monster on the current block's left or right
	/// neighbour, whichever side matches the jump direction. This strike uses the full attack even
	/// under power-down.
	/// </summary>
	void ZagDoubleAttack()
	{
		ZGBlock select = _isLeft ? ZGBlockManager._currentBlock._leftScript : ZGBlockManager._currentBlock._rightScript;
		if(select != null && select._monsterTRS != null)
		{
			DrawHItEffect(select._monsterTRS);
			select._monsterTRS.SendMessage("Hit", _playerData.PlayerCharacter.TotalAttack());
		}
	}

	/// <summary>
	/// Detects landing: alive, jumping, and within 0.1 of the target. It snaps onto the target,
	/// resets scale, offset and animation, tells the block the player is standing on it, and
	/// replays any press buffered during the jump.
	/// </summary>
	void JumpCheck()
	{
		if(_characterState != CHARACTER_STATE_TYPE.LIFE)
			return ;

		float _dist = Vector3.Distance(_thisTRS.position,_endPos);
		if(_dist <= 0.1f && _isJump == true) {
			_thisTRS.position = _endPos;
			_isJump = false;
			_thisTRS.localScale = Vector3.one;
			_characterDirectionTRS.localPosition = Vector3.zero;
			ZGBlockManager._currentBlock.StandBlock(_thisTRS);
			_animator.SetInteger ("Change",0);
			if(_saveButton != 0)
			{
				StartCoroutine(SaveJump());

			}
		}
	}

    IEnumerator SaveJump()
    {
		// Waits one frame so the landing is complete before the buffered press starts a new jump.
		// The buffer is cleared afterwards whichever way the press went.
		yield return null;
		if(_saveButton == 1)
		{
			Clk_Left();
		}else if(_saveButton == 2)
		{
			Clk_RIght();
		}
		_saveButton = 0;
    }

    public void Clk_Left()
    {
        KeyProcess(true);
    }

    public void Clk_RIght()
	{
		KeyProcess(false);
	}

	/// <summary>
	/// Turns a press into a jump. Stun and damage reactions block input, and reverse swaps the
	/// direction. During a jump the press is only buffered. Otherwise the jump starts only when the
	/// player is alive, not in an action, not on the locked block, with no end popup, and not
	/// shielding unless a counter-attack is in progress.
	/// </summary>
	void KeyProcess(bool isLeft)
	{
		if( _stunTime > 0f || _isDamageAction == true)
		{
			return; 
		}

		// While reverse is active, a left press becomes right and a right press becomes left.
		isLeft = _keyReverseTime > 0f ? !isLeft : isLeft;
		if(_isJump == false)
		{
			if(_characterState != CHARACTER_STATE_TYPE.LIFE || _isAction == true ||
			  ZGUIManager._instance._clearDefeatpopup.gameObject.activeSelf == true)
				return;

			if( ZGBlockManager._playerLockBlock != null && ZGBlockManager._playerLockBlock == ZGBlockManager._currentBlock)
				return ;

			// Holding the shield blocks voluntary jumps. `Damage` sets `IsCounterAttack` so a
			// counter jump can still get through.
			if( IsShield == true && IsCounterAttack == false )
				return ;
			
			// Leaving a switch block hides its pattern.
			if(ZGBlockManager._currentBlock != null && ZGBlockManager._currentBlock._blockType == BLOCK_TYPE.SWITCH)
			{
				ZGBlockManager._currentBlock._pattern.Hide();
			}
			_isJump = true;
			_isLeft = isLeft;
			_characterDirectionTRS.localRotation = (_isLeft == true ) ? ZGCharacter.Left : ZGCharacter.Right;
			// The upward impulse and the target from `NextMove` are set together. `FixedUpdate`
			// derives its lerp speed from this velocity as it decays.
			_characterDirectionTRS.GetComponent<Rigidbody2D>().velocity = Vector3.up * _jumpPower;
			_thisTRS.localScale = new Vector3(1f,0.9f,1f);
			_endPos = ZGBlockManager.NextMove(this,_isLeft);
			ZGSoundMgr.PlaySound("Jump");
			_animator.SetInteger ("Change",3);
		}else
		{
			// Only the most recent press is kept; a second press during the same jump overwrites
			// the first.
			_saveButton = isLeft ? 1 : 2;
		}
	}

	/// <summary>
	/// Spawns a hit effect at the target offset by `_hitEffectOffset`, with z forced to 0. A null
	/// target is only logged.
	/// </summary>
	void DrawHItEffect(Transform target)
	{
		if(target != null)
		{
			Transform _h = Transform.Instantiate(_hitEffect);
			if(_h != null)
			{
				Vector3 _spos = target.position;
				_spos.x += _hitEffectOffset.x;
				_spos.y += _hitEffectOffset.y;
				_spos.z = 0f;
				_h.position = _spos;
			}
		}else
		{
			ZGLog.LogError("Target is Null" );

		}
	}

	/// <summary>
	/// Switches state and installs the matching per-frame update. `BLOCK_DIE` and `DROP_DIE` add a
	/// 5-second time penalty and clear the no-fall quest flag. `TIME_DIE` sets HP to zero and
	/// resolves immediately with no animation. `FIRE_DIE` reuses the shrinking drop animation
	/// without the time penalty. Any other state clears the update.
	/// </summary>
	public override void SetState(int state)
    {
		_characterState = (CHARACTER_STATE_TYPE)state;
		switch(_characterState )
		{
		default: _stateUpdate = null; break;
		case CHARACTER_STATE_TYPE.LIFE : // life
			_thisTRS.transform.localScale = Vector3.one;
			_stateUpdate = null;
			_animator.SetInteger ("Change",0);
			_animator.speed = 1f;
			_characterDirectionTRS.GetComponent<Collider2D>().enabled = true;
			_characterDirectionTRS.localPosition = Vector3.zero;
			break;
		case CHARACTER_STATE_TYPE.BLOCK_DIE : // block die
			ZGSoundMgr.PlaySound("spring");
			_stateUpdate = BlockDieUpdate;
			_animator.SetInteger ("Change",0);
			// Speed 0 freezes the animator on its current pose while the death animation plays.
			_animator.speed = 0f;
                PlayerQuestInGameCheckedClass.CLEAR_NO_FALL = false;
                _playTime += 5;
                ZGUIManager._instance._hourglassProc.DropTimeDown("5"); 
			break;

		case CHARACTER_STATE_TYPE.PUSH_DIE :
			ZGSoundMgr.PlaySound("spring");
			_stateUpdate = PushDieUpdate;
			_animator.SetInteger ("Change",0);
			_animator.speed = 0f;
			break;

		case CHARACTER_STATE_TYPE.TIME_DIE : // time die
			ZGSoundMgr.PlaySound("spring");
			_animator.speed = 0f;
			_playerData.PlayerCharacter.HP = 0;
			KZPlayerInfoUI.Refresh();
			DiePopupTimeChecked();
			break;

		case CHARACTER_STATE_TYPE.DROP_DIE : // drop die
       			ZGSoundMgr.PlaySound("falling");
			_stateUpdate = DropDieUpdate;
			_animator.SetInteger ("Change",0);
			_animator.speed = 0f;
                _playTime += 5;
                ZGUIManager._instance._hourglassProc.DropTimeDown("5");
                PlayerQuestInGameCheckedClass.CLEAR_NO_FALL = false;
                break;

		case CHARACTER_STATE_TYPE.FIRE_DIE : //fire die
			ZGSoundMgr.PlaySound("falling");
			_stateUpdate = DropDieUpdate;
			_animator.SetInteger ("Change",0);
			_animator.speed = 0f;
			break;
		}
	}

	public float _dropDieSpd = 1f;

	/// <summary>
	/// Shrinks the player by `_dropDieSpd` per second on every axis, and any axis under 0.2 snaps
	/// to 0.05. From unit scale at speed 1, this ends after about 0.8 seconds. It then takes a
	/// screenshot, schedules `DiePopupTimeChecked` after 1 second, records `DROP_DIE` (also for
	/// fire deaths) and deals 20% of `MaxHP`.
	/// </summary>
	public void DropDieUpdate()
	{
		Vector3 _scale = _thisTRS.transform.localScale;
		_scale.x -= ( Time.deltaTime * _dropDieSpd );
		_scale.y -= ( Time.deltaTime * _dropDieSpd );
		_scale.z -= ( Time.deltaTime * _dropDieSpd );

		if( _scale.x < 0.2f)
		{
			_scale.x = 0.05f;
		}

		if(_scale.y < 0.2f)
		{
			_scale.y = 0.05f;
		}

		if(_scale.z < 0.2f )
		{
			_scale.z = 0.05f;
		}

		_thisTRS.transform.localScale = _scale;

		if(_scale.x <= 0.05f && _scale.y <= 0.05f && _scale.z <= 0.05f)
		{
			_stateUpdate = null;

			//ScreenShot 

			if(ZGGamePlay.ScreenShot != null)
			{
				ZGGamePlay.ScreenShot();
			}

			//GameOver
			_stateUpdate = null;
			_dieType = CHARACTER_STATE_TYPE.DROP_DIE;
			Invoke("DiePopupTimeChecked",1f);

			// The damage is truncated: a `MaxHP` of 155 gives (int)31.0 = 31. If the fall leaves
			// HP at zero or below, input is locked through `SetAction`.
			if( DropDamage((int)(_playerData.PlayerCharacter.MaxHP * 0.2f)) == true)
			{
				SetAction(true);
			}
		}
	}

	private float _blockDieWaitTIme = 0.5f;

	/// <summary>
	/// After 0.5 seconds the collider is disabled so the player stops colliding and falls. The
	/// death completes once the viewport y drops below −1, more than a full screen height below the
	/// bottom edge. It then deals 10% of `MaxHP`.
	/// </summary>
	public void BlockDieUpdate()
	{
		_blockDieWaitTIme -= Time.deltaTime;
		if(_blockDieWaitTIme <= 0f)
		{
			_characterDirectionTRS.GetComponent<Collider2D>().enabled = false;   
		}

		Vector3 _cpos = Camera.main.WorldToViewportPoint(_characterDirectionTRS.position);
		if( _cpos.y < -1f)
		{
			//ScreenShot 
			if(ZGGamePlay.ScreenShot != null)
			{
				ZGGamePlay.ScreenShot();
			}
			_stateUpdate = null;
			_dieType = CHARACTER_STATE_TYPE.BLOCK_DIE;
            Invoke("DiePopupTimeChecked",1f);
            if (DropDamage((int)(_playerData.PlayerCharacter.MaxHP * 0.1f)) == true)
            {
                SetAction(true);
            } 
		}
    }

    /// <summary>
    /// Current push-out speed. It grows during `PushDieUpdate` and is not reset in this class.
    /// </summary>
    private float _push_spd_acc = 0.1f;

	/// <summary>
	/// Slides the player along its own local left axis, which depends on the facing rotation. The
	/// speed grows by 80% per frame until it reaches 2: 0.1, 0.18, 0.324, 0.58, 1.05, 1.89, then
	/// 3.40, after which it stops growing. The death completes when the player leaves the viewport
	/// horizontally.
	/// </summary>
	public void PushDieUpdate()
	{
		_characterDirectionTRS.Translate(Vector3.left * Time.deltaTime * _push_spd_acc);
		if ( _push_spd_acc < 2.0f)
		{
			_push_spd_acc += _push_spd_acc * 0.8f;
		}

		Vector3 _cpos = Camera.main.WorldToViewportPoint(_characterDirectionTRS.position);

		if( _cpos.x < 0f || _cpos.x > 1f)
		{
			//ScreenShot 
			if(ZGGamePlay.ScreenShot != null)
			{
				ZGGamePlay.ScreenShot();
			}
			_stateUpdate = null;
			_dieType = CHARACTER_STATE_TYPE.PUSH_DIE;
			Invoke("DiePopupTimeChecked",1f);

			if( DropDamage((int)(_playerData.PlayerCharacter.MaxHP * 0.1f)) == true)
			{
				SetAction(true);
			}
		}
	}

	/// <summary>
	/// Resolves a finished death. On `Invisi` and `Time` stages the end popup opens at once, and
	/// during fever the fever map ends. Otherwise the player respawns if HP remains, or the end
	/// popup opens. `TIME_DIE` always reaches this method with zero HP.
	/// </summary>
	void DiePopupTimeChecked()
	{
		if(ZGBlockManager._stageType == STAGE_TYPE.Invisi || ZGBlockManager._stageType == STAGE_TYPE.Time)
		{
			ZGUIManager.OnOpenEndPopup(false);
			return;
		}

		if(KZFeverUI.IsFever == false)
		{
			if(_playerData.PlayerCharacter.HP > 0)
			{
				SetState((int)CHARACTER_STATE_TYPE.LIFE);
				_thisTRS.localScale = Vector3.one;
				switch(_dieType )
				{
				// After a block death, the player moves to the current block's left neighbour, or
				// its right neighbour if there is no left one, and that neighbour becomes the
				// current block.
				case CHARACTER_STATE_TYPE.BLOCK_DIE :
					_thisTRS.position = ZGBlockManager._currentBlock._leftScript == null ? ZGBlockManager._currentBlock._right.position : 
						ZGBlockManager._currentBlock._left.position;
					ZGBlockManager._currentBlock = ZGBlockManager._currentBlock._leftScript == null ? ZGBlockManager._currentBlock._rightScript :
						ZGBlockManager._currentBlock._leftScript;
					if(KZTutorialPlay.IsTutorial == true)
					{
						KZPopup.Instance.OnOpenTutorial("WeakBlockDrop", null);
					}
					break;
				case CHARACTER_STATE_TYPE.DROP_DIE :
					_thisTRS.position = ZGBlockManager._beforeBlock._thisTRS.position;
					ZGBlockManager._currentBlock = ZGBlockManager._beforeBlock;
					break;
				case CHARACTER_STATE_TYPE.PUSH_DIE :
					// `PushBack(0,2)` chains through `Push` with counts 0 to 3, so the player
					// steps back up to four blocks, stopping early when no previous block exists.
					PushBack(0,2);
					break;
				}
				_characterDirectionTRS.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
				_isJump = false;
				_characterDirectionTRS.GetComponent<Collider2D>().enabled = true;
				_characterDirectionTRS.transform.localPosition = Vector3.zero;
				_blockDieWaitTIme = 0.5f;
				_animator.speed = 1f;
				_saveButton = 0;
				// Stopping the blink by name first restarts it instead of running two blinks at
				// once.
				StopCoroutine("BlinkDrop");
				StartCoroutine("BlinkDrop");
				// A moving block must start tracking the respawned player's position again.
				if(ZGBlockManager._currentBlock._blockType == BLOCK_TYPE.MOVING)
				{
					ZGBlockManager._currentBlock.StartCoroutine(ZGBlockManager._currentBlock.PlayerBlockPosUpdate());
				}
			}else
			{
				ZGUIManager.OnOpenEndPopup(false);
			}
		}else
		{
			KZFeverUI.FeverEndMap(false);
		}
	}

	/// <summary>
	/// Toggles head and body between transparent and white every 0.05 seconds for about one second.
	/// `_isBlinkMode` makes `Damage` ignore hits for that time.
	/// </summary>
	IEnumerator BlinkDrop()
	{	_isBlinkMode = true;
		float blinkTime = 1f;
		yield return null;
		bool checkedAlpha = false;
		while(blinkTime > 0f)
		{
			blinkTime -= 0.05f;
			yield return new WaitForSeconds(0.05f);
			checkedAlpha = !checkedAlpha;
			_bodySprite.color = _headSprite.color = checkedAlpha ? KZUTIL.NonAlpha : Color.white;
		}
		_bodySprite.color = _headSprite.color = Color.white;
		_isBlinkMode = false;
	}

    /// <summary>
    /// Revives the player after a death. It looks up a block by the player's z, one lower after a
    /// drop death, and makes it safe. It then turns monsters to gold with an argument of 5 and
    /// places the player on the block's left neighbour, or the right one. If no block is found,
    /// only the input buffer is cleared.
    /// </summary>
    public void Revive()
    {
        Vector3 _ppos = player.cachedTransform.position;
        float _posz = _ppos.z;
        if(_characterState == CHARACTER_STATE_TYPE.DROP_DIE)
        {
            _posz -= 1f;
        }

        ZGBlock _recoveryBlock = ZGBlockManager.FindBlock(_posz);
        if(_recoveryBlock != null)
		{
			_blockDieWaitTIme = 0.5f;
			ZGBlockManager.SetSafeBlock(_recoveryBlock);
			ZGBlockManager.ChangeMonsterToGold(_recoveryBlock,5);
			SetState((int)CHARACTER_STATE_TYPE.LIFE);
			_thisTRS.localPosition =_endPos = (_recoveryBlock._leftScript != null ? _recoveryBlock._left.position : _recoveryBlock._right.position);
			ZGBlockManager._currentBlock = (_recoveryBlock._leftScript != null ? _recoveryBlock._leftScript : _recoveryBlock._rightScript);
		}
		_saveButton = 0;
    }

	/// <summary>
	/// Adds experience against the threshold for the current level, treating levels below 1 as 1.
	/// Any surplus carries over, but at most one level is gained per call. Example: need 100, have
	/// 95, gain 10 gives a new level with 5 experience and full HP.
	/// </summary>
	public void Expup(int exp = 1)
	{
		KZPlayerData _pData = KZPlayerData.GetInstance();
		if(_pData == null)
			return;

		KZSvCharacter _character = _pData.PlayerCharacter;
		if(_character == null)
			return;

		int _lv = _character.GetStat().LEVEL;
		int _maxExp = ZGDataContainer.GetExp(Mathf.Max(1,_lv));
		int _curExp = _character.GetStat().EXP;
		if(_curExp + exp >= _maxExp)
		{
			_character.GetStat().LEVEL ++;
			_character.GetStat().EXP = _curExp + exp - _maxExp;
			_character.HP = _character.MaxHP;
			LevelUPEffect();
            PlayerQuestInGameCheckedClass.LEVEL_UP();
        }else
		{
			_character.GetStat().EXP += exp;
		}
		KZPlayerInfoUI.Refresh();
	}

	public void StatsRefresh()
	{
	}

	void LevelUPEffect()
	{
		if(_buffFontEffect != null)
		{
			ZGSoundMgr.PlaySound("levelup");
			_buffFontEffect.Play();
			KZLevelUp.Show_LevelUp();
		}
	}

	/// <summary>
	/// The first visit caches the chest component. An opened chest is destroyed and grants a random
	/// fever item, using the integer `Random.Range`, which returns 0 to 5. This happens only if a
	/// "Coin" prefab exists. A closed chest is hit, and the player bounces back.
	/// </summary>
	void ActionChest(float f)
	{
		if(_currentChest == null)
		{
			_currentChest = ZGBlockManager._currentBlock._chestTRS.GetComponent<ZGChest>();
			if(_currentChest == null)
				return ;
		}

		if(_currentChest._isChest == true )
		{
			ZGSoundMgr.PlaySound("open_chest");
            _thisTRS.position = Vector3.Lerp(_thisTRS.position, _endPos, f);
			Destroy(_currentChest.gameObject);
			_currentChest = null;
            Transform _coin = ZGDataContainer.GetPrefab("Coin");
            if (_coin != null)
            {
                FEVER_TYPE _ft = (FEVER_TYPE)UnityEngine.Random.Range(0, 6);
                TakeFeverItem(_ft);
            }
        }else
		{
			_currentChest.Hit();
		    _endPos = ZGBlockManager.BeforeMove(this,_isLeft);
            _thisTRS.position = Vector3.Lerp (_thisTRS.position, _endPos, f);
		}
	}

	/// <summary>
	/// Coins gain a bonus of the count times the `COIN_INC` skill value, truncated: 10 coins at
	/// 0.25 gives 10 + 2 = 12. A gem always counts as 1. The cached coin is cleared afterwards so
	/// the next block's coin is looked up again.
	/// </summary>
	public void ActionCoin(int takeCnt, bool monsterCoin = false)
	{
		if(_currentCoin == null)
		{
			_currentCoin = ZGBlockManager._currentBlock._coinTRS.GetComponent<ZGCoin>();
			if(_currentCoin == null)
				return ;
		}

        if (_currentCoin.isGem == false)
        {
            int _additional = (int)(takeCnt * KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.COIN_INC));
            takeCnt += _additional;
        }else
        {
            takeCnt = 1;
        }

        _currentCoin.Take(_thisTRS,Vector3.up * 0.16f,takeCnt,monsterCoin);
		_currentCoin = null;
		KZPlayerInfoUI.CoinRefresh();
	}

    /// <summary>
    /// Subtracts damage directly, with no defence or shield. It returns true if the player was
    /// already at zero HP or is now at or below zero.
    /// </summary>
    public bool DropDamage(int damage)
    {
        if (KZPlayerData.GetInstance().PlayerCharacter.HP <= 0)
            return true;

        KZPlayerData.GetInstance().PlayerCharacter.HP -= damage;
        ZGPlayerDamage.OnDamage(_thisTRS, damage, false,"Damage_Player");
        KZPlayerInfoUI.Refresh();
        return (KZPlayerData.GetInstance().PlayerCharacter.HP <= 0);
    }

    /// <summary>
    /// Behaves like `DropDamage` but also flags a damage reaction, which blocks input and holds the
    /// damage animation.
    /// </summary>
    public bool ObjectDamage(int damage)
    {
        if (KZPlayerData.GetInstance().PlayerCharacter.HP <= 0)
            return true;

        KZPlayerData.GetInstance().PlayerCharacter.HP -= damage;
        ZGPlayerDamage.OnDamage(_thisTRS, damage, false, "Damage_Player");
        KZPlayerInfoUI.Refresh();
        _isDamageAction = true;
        return (KZPlayerData.GetInstance().PlayerCharacter.HP <= 0);
    }

	/// <summary>
	/// Resistance removes a fraction of the damage: 100 damage at 0.3 resistance leaves 70.
	/// </summary>
	void MagicDamage(int damage)
	{
		float _mres = _playerData.PlayerCharacter.TotalResistance();
		float _fdamage = damage - ((float)damage * _mres);
		DamageApply(_fdamage,"Damage_Player_magic");
    }

	/// <summary>
	/// Subtracts flat defence first. It then removes a percentage from `KZCalculation.Percent(def,
	/// 4000)`, capped at 98, and finally removes the `DMG_ABSO` fraction of what remains. Example:
	/// 100 damage, 20 defence, a percent of 5 and absorb 0.1 give 80 − 4 = 76, then 76 − 7.6 =
	/// 68.4. Negative results are raised to 1 by `DamageApply`.
	/// </summary>
	void NormalDamage(int damage)
	{
        float _def = _playerData.PlayerCharacter.TotalDefence();
		float _per = KZCalculation.Percent(_def, 4000f);
		_per = Mathf.Min(98.0f, _per) * 0.01f;
        float _absorb = KZPlayerData.GetInstance().PlayerCharacter.GetSkillValue(ITEM_SKILL.DMG_ABSO);
        float _fdamage = damage - _def - ((damage - _def) * _per) - ((damage - _def - ((damage - _def) * _per))*_absorb);
        DamageApply(_fdamage,"Damage_Player");
    }

	/// <summary>
	/// Ignores hits while dead or blinking. The monster's distance type chooses the handling. "ML",
	/// compared case-insensitively, is always magic. "MC" is magic unless the shield window is
	/// open, in which case it triggers a counter jump toward the monster's side. "C" counters only
	/// when the hitting object is itself a monster, and otherwise takes normal damage. Any other
	/// type takes normal damage.
	/// </summary>
	public void Damage(int damage, ZGMonster mon, GameObject thisObj)
	{
		if(_characterState != CHARACTER_STATE_TYPE.LIFE
		   || _isBlinkMode == true)
			return ;
    
        PlayerQuestInGameCheckedClass.CLEAR_NO_DAMAGE = false;
		if(mon._monsterData.DISTANCE_TYPE.ToUpper().Equals("ML"))
		{
			MagicDamage(damage);
		}else if (mon._monsterData.DISTANCE_TYPE.Equals("MC"))
		{
			if(_shieldTime > 0f)
			{
				IsCounterAttack = true;
				if(mon._thisTRS.position.x > _thisTRS.position.x)
				{
					KeyProcess(false);
				}else
				{
					KeyProcess(true);
				}
			}else
			{
				MagicDamage(damage);
			}
		}
		else if (mon._monsterData.DISTANCE_TYPE.Equals("C"))
		{
			if(_shieldTime > 0f)
			{
				if(thisObj.GetComponent<ZGMonster>() != null)
				{
					IsCounterAttack = true;
					if(mon._thisTRS.position.x > _thisTRS.position.x)
					{
						KeyProcess(false);
					}else
					{
						KeyProcess(true);
					}
				}else
				{
					NormalDamage(damage);
				}
			}else
			{
				NormalDamage(damage);
			}
		}else
		{
			NormalDamage(damage);
		}
	}

	/// <summary>
	/// An active shield cuts the damage to 10% and counts as a block; otherwise a damage reaction
	/// starts. Damage is at least 1 and truncated, so 35.7 shielded becomes 3.57, then 3. In the
	/// tutorial HP never drops below 1. Zero HP while alive triggers `TIME_DIE`; otherwise a damage
	/// sound plays.
	/// </summary>
	void DamageApply(float damage, string damagePrefabName)
	{
		if(_shieldEffect.activeSelf)
		{
			damage *= 0.1f;
            PlayerQuestInGameCheckedClass.BLOCKING();
			if(KZTutorialPlay.IsTutorial)
			{
				KZTutorialPlay.ShieldOK();
			}
		}else
		{
			_isDamageAction = true;
            PlayerQuestInGameCheckedClass.CLEAR_NO_DAMAGE = false;
        }

        PlayerQuestInGameCheckedClass.CLEAR_NO_HP = false;
		damage = (int)Mathf.Max(1f, damage);
		KZPlayerData.GetInstance().PlayerCharacter.HP -= (int)damage;
		if(KZTutorialPlay.IsTutorial == true && KZPlayerData.GetInstance().PlayerCharacter.HP <= 0)
		{
			KZPlayerData.GetInstance().PlayerCharacter.HP = 1;
		}
		ZGPlayerDamage.OnDamage(_thisTRS, (int)damage, false,damagePrefabName);
		KZPlayerInfoUI.Refresh();

		if(KZPlayerData.GetInstance().PlayerCharacter.HP <= 0 &&_characterState == CHARACTER_STATE_TYPE.LIFE)
		{
			SetState((int)CHARACTER_STATE_TYPE.TIME_DIE);
		}else
		{
			switch(KZPlayerData.GetInstance().PlayerCharacterType)
			{
			case enumKZCHARACTER.ZIG : ZGSoundMgr.PlaySound("ZIG_damage")  ; break;
			case enumKZCHARACTER.ZAG : ZGSoundMgr.PlaySound("ZAG_damage")  ; break;
			}
		}
	}

	/// <summary>
	/// Hides every sprite and locks input while the player is held in an action. `Spit` reverses
	/// this.
	/// </summary>
	public void Eat()
	{
		SetAction(true);
		_weaponSpriteRenderer.color = KZUTIL.NonAlpha;
		_headSprite.color = KZUTIL.NonAlpha;
		_bodySprite.color = KZUTIL.NonAlpha;
	}
	
	public void Spit()
	{
		SetAction(false);
		_weaponSpriteRenderer.color = Color.white;
		_headSprite.color = Color.white;
		_bodySprite.color = Color.white;
	}
	public void SetAction(bool isTrue)
	{
		_isAction = isTrue;
	}

	// 방패 

	public bool IsShield
	{
		// Reports whether the shield object is active; a missing shield object counts as no
		// shield.
		get
		{
			if(_shieldEffect == null)
			{
                Debug.LogError("shieldEffect is null");
				return false;
			}
			return _shieldEffect.activeSelf;
		}
	}
	
	/// <summary>
	/// Raising the shield is refused while stunned or during an action, and repeating the current
	/// state does nothing. Raising it opens a 0.08-second counter window that `FixedUpdate` counts
	/// down. The tutorial overrides the window with 0 or 0.8 seconds.
	/// </summary>
	public void OnShield(bool isActive)
	{
		if(isActive == true)
		{
			if(player._stun.isPlay == true)
				return;

			if(player._isAction == true)
				return;
		}

		if(_shieldEffect.activeSelf == isActive)
			return ;
		
		if(_shieldEffect.activeSelf == false && isActive == true)
		{
			_shieldTime = 0.08f;
		}else
		{
			_shieldTime = 0f;
		}

		if(KZTutorialPlay.IsTutorial == true && KZTutorialPlay.IsCounterPossible == false)
		{
			_shieldTime = 0f;
		}else if(KZTutorialPlay.IsTutorial == true && KZTutorialPlay.IsCounterPossible == true)
		{
			_shieldTime = 0.8f;
		}

		if(isActive == true)
		{
			_animator.SetInteger("Change",10);
		}else
		{
			_animator.SetInteger ("Change",0);
		}
		_shieldEffect.SetActive(isActive);
	}

	/// <summary>
	/// Steps the player back only after any jump in progress has finished.
	/// </summary>
	public void PushBack(int count, int max = 1)
    {
		StartCoroutine(PushBackJumpCheck(count,max));
    }
	/// <summary>
	/// Moves one block back. When facing left it prefers the previous right block, and when facing
	/// right the previous left block, falling back to the other side. It keeps chaining while
	/// `count` is at most `max`.
	/// </summary>
	public void Push(int count,int max)
	{
		ZGBlock _targetBlock = null;
		if(_isLeft == true)
		{
			_targetBlock = ZGBlockManager._currentBlock._prevRightScript != null ? ZGBlockManager._currentBlock._prevRightScript : ZGBlockManager._currentBlock._prevLeftScript;

		}else
		{
			_targetBlock = ZGBlockManager._currentBlock._prevLeftScript != null ? ZGBlockManager._currentBlock._prevLeftScript : ZGBlockManager._currentBlock._prevRightScript;
		}

		if(_targetBlock != null)
		{
			_thisTRS.position = _targetBlock._thisTRS.position;
			ZGBlockManager._currentBlock = _targetBlock;
			if(count <= max)
			{
				PushBack(count + 1,max);
			}
		}

	}
	IEnumerator PushBackJumpCheck(int count,int max)
	{
		while(player._isJump == true)
		{
			yield return null;
		}
		Push(count,max);
	}

	/// <summary>
	/// The sum is truncated before being capped at `MaxHP`: HP 95 plus 7.9 with `MaxHP` 100 gives
	/// min(102, 100) = 100.
	/// </summary>
	public void RecoverHP(float recoveryHP)
	{
		if(KZPlayerData.GetInstance() != null && KZPlayerData.GetInstance().PlayerCharacter != null)
		{
			float _curHp = KZPlayerData.GetInstance().PlayerCharacter.HP;
			_curHp = Mathf.Min((int)(_curHp + recoveryHP), KZPlayerData.GetInstance().PlayerCharacter.MaxHP); 
			KZPlayerData.GetInstance().PlayerCharacter.HP = (int)_curHp;
			KZPlayerInfoUI.Refresh();
		}
	}

	/// <summary>
	/// Reapplying a condition resets its timer instead of adding to it. A king stun lasts 1 second;
	/// the other conditions last 5.
	/// </summary>
	public void SetCondition(enumCONDITION conditionType)
	{
		switch(conditionType)
		{
		case enumCONDITION.REVERSE: _keyReverseTime = 5f; break;
		case enumCONDITION.POWER_DOWN: _powerDownTime = 5f; break;
		case enumCONDITION.STUN: _stunTime = 5f; break;
		case enumCONDITION.KING_STUN: _stunTime = 1f; break;
		}
	}

	/// <summary>
	/// Picks a right or left counter effect depending on which side of the player `pos` lies. It
	/// plays the character's counter sound and spawns the effect 0.14 units above `pos`.
	/// </summary>
	public void MakeCounterAttackEffect(Vector3 pos)
	{
		Transform _currentResourceEffect = null;
		string _effectName = string.Empty;
		switch ( KZPlayerData.GetInstance().PlayerCharacterType )
		{
		case enumKZCHARACTER.ZIG:
			{
				_effectName = pos.x > _thisTRS.position.x ? "ZIG_CounterR" : "ZIG_CounterL"; 
				ZGSoundMgr.PlaySound("ZIG_Counter");
			}break;
		case enumKZCHARACTER.ZAG:
			{
				_effectName = pos.x > _thisTRS.position.x ? "ZAG_CounterR" : "ZAG_CounterL";
				ZGSoundMgr.PlaySound("ZAG_Counter");
			}break;
		}

		_currentResourceEffect = ZGDataContainer.GetPrefab(_effectName);

		if( _currentResourceEffect != null)
		{
			Transform _tCounter = KZUTIL.Instantiate(_currentResourceEffect);
			if( _tCounter != null )
			{
				pos.y += 0.14f;
				_tCounter.position = pos;
			}

		}

		if(KZTutorialPlay.IsTutorial == true)
		{
			KZTutorialPlay.CounterOK();
		}
	}

	/// <summary>
	/// The fever type's integer value indexes both the effect array and the saved fever data. Each
	/// effect calls back into its matching handler when it finishes. Once every fever item has been
	/// taken, input is locked.
	/// </summary>
	public void TakeFeverItem(FEVER_TYPE feverType)
	{
        switch (feverType)
        {
            case FEVER_TYPE.H:{
				_feverEffect[(int)feverType].Play(FeverItemEffectH);
			}break;
            case FEVER_TYPE.A:{
				_feverEffect[(int)feverType].Play(FeverItemEffectA);
			}break;
            case FEVER_TYPE.E1:{
				_feverEffect[(int)feverType].Play(FeverItemEffectE1);
			}break;
            case FEVER_TYPE.R:{
				_feverEffect[(int)feverType].Play(FeverItemEffectR);
			}break;
            case FEVER_TYPE.Y:{
				_feverEffect[(int)feverType].Play(FeverItemEffectY);
			}break;
            case FEVER_TYPE.E2:{
				_feverEffect[(int)feverType].Play(FeverItemEffectE2);
			}break;
            default: return;
        }
		ZGUIManager._instance._feverUI._inTween.ResetToBeginning();
		ZGUIManager._instance._feverUI._inTween.PlayForward();
		ZGUIManager._instance._feverUI._inTween.enabled = true;

		KZSvFeverData []_fevers = KZPlayerData.GetInstance().PlayerCharacter._feverData;
		_fevers[(int)feverType].Take();

		bool _isEnd = true;
		for (int i = 0; i < _fevers.Length; i++) {
			if(_fevers[i].IsTake == false)
			{
				_isEnd = false;
				break;
			}
		}

		if(_isEnd)
		{
			player.SetAction(true);
		}
	}

    public void FeverItemEffectH()
    {
        FeverItemEffectEnd(FEVER_TYPE.H);
    }
    public void FeverItemEffectA()
    {
        FeverItemEffectEnd(FEVER_TYPE.A);
    }
    public void FeverItemEffectE1()
    {
        FeverItemEffectEnd(FEVER_TYPE.E1);
    }
    public void FeverItemEffectR()
    {
        FeverItemEffectEnd(FEVER_TYPE.R);
    }
    public void FeverItemEffectY()
    {
        FeverItemEffectEnd(FEVER_TYPE.Y);
    }
    public void FeverItemEffectE2()
    {
        FeverItemEffectEnd(FEVER_TYPE.E2);
    }

    /// <summary>
    /// Flies the fever icon from the effect's label position to the fever UI, then releases the
    /// action lock.
    /// </summary>
    public void FeverItemEffectEnd(FEVER_TYPE feverType)
    {
        Vector3 _currentPos = _feverEffect[(int)feverType]._fontpSprite.transform.position;
        ZGUIManager._instance._feverUI.MoveFeverIcon(_currentPos, feverType);
        player.SetAction(false);
    }
}
