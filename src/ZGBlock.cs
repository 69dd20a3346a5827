/*
 * Runs one platform block in a scrolling block course. Awake links the block to its left and right
 * neighbours and picks its sprite from map data. It then rolls a weighted random object type and
 * spawns that object (monster, trap, chest, coin and so on) on the block. Start adds pennants and
 * goal portals one frame later. When the player lands, StandBlock runs once: goal handling,
 * next-pattern creation, and a timed shake, fall and deactivate sequence for WEAK blocks. MOVING
 * blocks slide back and forth and carry the player while it stands on them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZGBlock : MonoBehaviour 
{
	/// <summary>
	/// White with zero alpha; Hide assigns it to make a hidden block invisible while keeping it in
	/// the scene.
	/// </summary>
	public static Color NON_ALPHA = new Color(1f, 1f, 1f, 0f);

	[HideInInspector] public Transform _thisTRS;
	public Transform _left;
	public Transform _right;
	public Transform _child;

	[HideInInspector] public ZGBlock _leftScript;
	[HideInInspector] public ZGBlock _rightScript;

	/// <summary>
	/// Back-links written by the neighbour's Awake: a block's left neighbour gets this block as its
	/// _prevRightScript, and its right neighbour gets it as _prevLeftScript.
	/// </summary>
	[HideInInspector] public ZGBlock _prevLeftScript;
	[HideInInspector] public ZGBlock _prevRightScript;

	[HideInInspector] public Transform _monsterTRS;
	[HideInInspector] public Transform _trapTRS;
	[HideInInspector] public Transform _angelTRS;
	[HideInInspector] public Transform _chestTRS;
	[HideInInspector] public Transform _coinTRS;

	public BLOCK_TYPE _blockType;
	[HideInInspector] public BLOCK_OBJECT _blockObjectType;

	public DIRECTION_TYPE _chestDirection = DIRECTION_TYPE.LEFT;

	private TweenPosition _tweenPos;
	private bool _isStand = false;
	/// <summary>
	/// The roll made by SetMakeType, in the range 0 to the sum of the group weights minus one; it
	/// starts at 100 until the first roll.
	/// </summary>
	[HideInInspector] public int _percent = 100;
	/// <summary>
	/// Weighted candidates for the object spawned on this block; each entry's _percent is a weight,
	/// not a true percentage.
	/// </summary>
	[HideInInspector] public List<ZGBlockTypeData> _typeGroup = new List<ZGBlockTypeData>();
	[HideInInspector] public Vector3 _initPos = Vector3.zero;
	[HideInInspector] public ZGBlockPattern _pattern;

	public int _typeCount = 0;
	public bool _isBossStart = false;

	[HideInInspector] public SpriteRenderer _spriteRenderer;
	
	/// <summary>
	/// Awake first stores a zero-based map, but SetBlockObjectType then overwrites it with the
	/// one-based map passed in. From then on _map is one-based while _stage stays zero-based.
	/// </summary>
	[HideInInspector] public int _map;
	[HideInInspector] public int _stage;

	/// <summary>
	/// When set, a MONSTER roll spawns the monster whose CODE matches this exactly instead of a
	/// random one.
	/// </summary>
	public string _monsterCode = string.Empty;

	public bool _isHideBlock = false;

	// 공격하려는 블락인지 체크합니다.
	public Transform _attackerTargetBlock = null;

	/// <summary>
	/// Weighted pick: sum the weights, roll below the sum, then walk the cumulative totals until
	/// the roll falls under one. With weights 50, 30 and 20, the sum is 100; a roll of 65 passes
	/// 50, is below 80, and selects the second entry. Zero-weight entries are never chosen. With an
	/// empty group the loop never runs and _blockObjectType keeps its previous value.
	/// </summary>
	public void SetMakeType()
	{
		int randomMax = 0;
		for( int cnt = 0; cnt < _typeGroup.Count; cnt++ )
		{
			randomMax += _typeGroup[cnt]._percent;
		}

		// 0 ~ Max
		_percent = Random.Range(0, randomMax);

		int percent = 0;
		for( int cnt = 0; cnt < _typeGroup.Count; cnt++ )
		{
			// 현재 타입 값을 더한다.
			percent += _typeGroup[cnt]._percent;

			// 이하러면 당첨
			if( _percent < percent )
			{
				_blockObjectType = _typeGroup[cnt]._blockType;
				break;
			}
		}
	}

	/// <summary>
	/// Shared by every block, so once any last block has created a start pennant, the others skip
	/// it.
	/// </summary>
	private static Transform _pennantstart = null;

	/// <summary>
	/// Order matters here. _pattern must come from the parent before SetNextBlockSprite reads its
	/// name. Player data gives a one-based map and stage, which are stored zero-based, and the map
	/// is passed back one-based to the sprite and object setup.
	/// </summary>
	private void Awake()
	{
		_thisTRS = transform;

		if (_left != null)
		{
			_leftScript = _left.GetComponent<ZGBlock>();
			_leftScript._prevRightScript = this;
		}

		if (_right != null)
		{
			_rightScript = _right.GetComponent<ZGBlock>();
			_rightScript._prevLeftScript = this;
		}

		_pattern = _thisTRS.parent.GetComponent<ZGBlockPattern>();
		_initPos = _thisTRS.position;

		_map = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap-1;
		_stage = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage-1;

		if( _child != null )
		{
			_spriteRenderer = _child.GetComponent<SpriteRenderer>();

			// 출력되어야하는 블록 스프라이트을 찾는다.
			SetNextBlockSprite(_map + 1);		// Array[0] == Map01
		}
		SetBlockObjectType(_map + 1, _stage);

		if( _isHideBlock == true )
		{
			Hide();
		}
	}

	/// <summary>
	/// A coroutine so the pennant and portal work waits one frame, after other objects have
	/// finished Awake and the first Start calls. Attacker blocks get none of it.
	/// </summary>
	private IEnumerator Start()
	{
		if( _blockType == BLOCK_TYPE.ATTACKER)
			yield break;

		yield return null;

		if (_isBossStart)
		{
			Transform PennantBoss = ZGDataContainer.GetPrefab("Pennant_BOSS");
			MakePennant(PennantBoss,0.2f);
		}

		// Only a block listed in its pattern's _lastBlockList makes the start pennant. It faces
		// forward when a right neighbour exists and is turned 180 degrees when a left neighbour
		// exists; with both, the second one is kept in the static field.
		if (_pattern != null && _pennantstart == null)
		{
			for (int n = 0; n < _pattern._lastBlockList.Length; n++)
			{
				if (_pattern._lastBlockList[n] == this)
				{
					Transform prefab = ZGDataContainer.GetPrefab("Pennant_START");			
					if(_right != null)
					{
						_pennantstart = MakePennant (prefab,0.2f);
						_pennantstart.localEulerAngles = Vector3.zero;	
					}
					
					if(_left != null)
					{
						_pennantstart = MakePennant (prefab,0.2f);
						_pennantstart.localEulerAngles = Vector3.up * 180f;	
					}
				}
			}
		}

		// Goal blocks get a portal on non-boss maps, either when their pattern is the end pattern
		// or while fever is active.
		if( ZGBlockManager.BOSS_MAP == false && _pattern != null )
		{
			if( ZGBlockManager.EqualEndPattern(_pattern) && _blockType == BLOCK_TYPE.GOAL )
			{
				MakeObject("Goal_portal");
			}
			else if( KZFeverUI.IsFever == true && _blockType == BLOCK_TYPE.GOAL )
			{
				MakeObject("Goal_portal");
			}
		}
	}

	/// <summary>
	/// Parents the pennant under the sprite child with only a local z offset, so it stays on the
	/// block's face and moves and falls with the sprite.
	/// </summary>
	private Transform MakePennant(Transform pennantPrefab,float z)
	{
		if( pennantPrefab != null )
		{
			Transform newTRS = GameObject.Instantiate(pennantPrefab);
			if( newTRS != null )
			{
				newTRS.parent = _spriteRenderer.transform;
				Vector3 localPos = Vector3.zero;
				localPos.z = z;
				newTRS.localPosition = localPos;
				newTRS.localScale = Vector3.one;
			}
			return newTRS;			
		}
		return null;
	}

	// Set Sprite
	public void SetNextBlockSprite(int map)
	{
		// Excel Data
		string key = string.Format("B0{0}", map.ToString("D2"));
		ZGExcelData_Block data = ZGDataContainer.GetExcelData("Block", key, null) as ZGExcelData_Block;
		if( data == null )
		{
			Debug.LogError("Block Sprite Name is null");
			return;
		}

		// Blocks in a pattern whose object name contains "Start_map" keep the sprite set on their
		// prefab.
		if (_pattern.gameObject.name.Contains ("Start_map"))
			return;

		if (data != null)
		{
			// Check Sprite Render
			if (_spriteRenderer != null)
			{
				// Sprite
				Sprite spr = null;

				// WEAK uses the map's own crumbling sprite; STRONG and SWITCH use fixed sprites
				// whatever the map; every other type uses the map's normal sprite.
				if( _blockType == BLOCK_TYPE.WEAK )
				{
					// 무너지는 블럭은 맵 이름이 경로 이름과 동일하다.
					spr = ZGDataContainer.GetSprite(data.WEAK);
				}
				else if( _blockType == BLOCK_TYPE.STRONG )
				{
					spr = ZGDataContainer.GetSprite("d1");		// 강제적으로 D1
				}
				else if( _blockType == BLOCK_TYPE.SWITCH )
				{
					spr = ZGDataContainer.GetSprite("Qblock1");
				}
				else
				{
					spr = ZGDataContainer.GetSprite(data.NAME);
				}

				// Change Sprite
				if (spr == null)
				{
					ZGLog.LogError("SetNextBlockSprite > sprite is null");
				}
				else
				{
					// Change Sprite
					_spriteRenderer.sprite = spr;
				}
			}
			else
			{
				ZGLog.LogError("SetNextBlockSprite > Sprite Renderer is null");
			}
		}
		else
		{
			ZGLog.LogError("SetNextBlockSprite > data is null");
		}
	}
	
	/// <summary>
	/// Stores the given map and stage, then chooses the object. Attacker blocks always get
	/// ATTACKER; every other block rolls from _typeGroup. The matching Make method spawns it, and
	/// MOVING blocks then start sliding.
	/// </summary>
	public void SetBlockObjectType(int map, int stage)
	{	
		_map = map;
		_stage = stage;

		if( _blockType != BLOCK_TYPE.ATTACKER )
		{
			SetMakeType();
		}
		else
		{
			_blockObjectType = BLOCK_OBJECT.ATTACKER;
		}

		switch (_blockObjectType)
		{
		case BLOCK_OBJECT.NONE:
			break;
		case BLOCK_OBJECT.MONSTER:
			if( string.IsNullOrEmpty(_monsterCode) == true )
			{
				MakeNormalMonster(_map, _stage);
			}
			else
			{
				// 강제적으로 코드를 넣어서 몬스터를 출력
				MakeNormalMonster_Force(_map, _stage, _monsterCode);
			}
			break;
		case BLOCK_OBJECT.ATTACKER:
			MakeAttacker(_map, _stage);
			break;
		case BLOCK_OBJECT.BOSS:
			MakeBossMonster(_map, _stage);
			break;
		case BLOCK_OBJECT.TRAP:
			MakeTrap();
			break;
		case BLOCK_OBJECT.ANGEL:
			MakeAngel();
			break;
		case BLOCK_OBJECT.CHEST:
			MakeChest();
			break;
		case BLOCK_OBJECT.COIN:
			MakeCoin();
			break;
		case BLOCK_OBJECT.SPECIAL_MONSTER:
			MakeSpecial();
			break;
		case BLOCK_OBJECT.TARGET_MONSTER:
			MakeTargetMonster(_map, _stage);
			break;
		default:
			break;
		}

		if (_blockType == BLOCK_TYPE.MOVING)
			StartCoroutine(BlockMoveUpdate());
	}


	#region [ Drop Event ]
	/// <summary>
	/// Called when the player lands. Landing on a SWITCH block shows its whole pattern, even on
	/// repeat landings. Everything under the _isStand check happens only on the first landing.
	/// </summary>
	public void StandBlock(Transform playerTRS)
	{
		if(_pattern._isShow == false && _blockType == BLOCK_TYPE.SWITCH)
		{
			_pattern.Show();
		}

		if( _isStand == false )
		{
			// Goal Wool Event 
			if( _blockType == BLOCK_TYPE.GOAL && KZTutorialPlay.IsTutorial == false )
			{
				// feverでclear
				if (KZFeverUI.IsFever) {
					KZFeverUI.FeverEndMap(true);
					return;
				} else {
					int map = KZPlayerData.GetInstance().PlayerCharacter.CurrentMap - 1;
					int stage = KZPlayerData.GetInstance().PlayerCharacter.CurrentStage - 1;
					if( KZFeverUI.IsFeverLastMap == false )
					{
						ZGBlockPattern blockPattern = null;
						// Builds the following pattern from this pattern's first last block; a
						// null result means no pattern follows, so the end popup opens as a clear.
						blockPattern = ZGBlockManager.MakeNextPattern(_pattern._lastBlockList[0], map, stage);
						if (blockPattern == null) 
						{				
							ZGUIManager.OnOpenEndPopup(true);
						}
					}
					else
					{					
						// ゲームクリア : ボスマップクリアだから正常だ。
						ZGUIManager.OnOpenEndPopup(true);
					}
				}
			}

			_isStand = true;
			StartCoroutine( BlockDropUpdate(_blockType) );

			if( _isBossStart == true )
			{
				// Bossゲートの引き戸開く
				ZGBackGroundMap.BossIn();
			}

			if( _blockType == BLOCK_TYPE.MOVING )
			{
				// While the player stays on a moving block, this keeps the player glued to the
				// block's position every frame.
				StartCoroutine( PlayerBlockPosUpdate() );
			}
			if( gameObject.name.Equals("RunMinotauros") == true && ZGMonster.isRunMino == true)
			{
				MinoRun();
			}
		}
	}

	/// <summary>
	/// Stops by itself once the block manager's current block is no longer this block.
	/// </summary>
	public IEnumerator PlayerBlockPosUpdate()
	{
		while ( ZGBlockManager._currentBlock == this )
		{
			ZGPlayer.player.cachedTransform.position = _thisTRS.position;
			yield return null;
		}		
	}
	
	/// <summary>
	/// A random start delay of 0 to 2 seconds and a random speed of 1 to 3 keep neighbouring moving
	/// blocks out of step. The direction of the diagonal slide depends on which single neighbour
	/// exists. A block with both or no neighbours keeps movePos equal to its start point, so it
	/// never visibly moves.
	/// </summary>
	private IEnumerator BlockMoveUpdate()
	{
		yield return new WaitForSeconds(Random.Range(0f, 2f));

		Vector3 initPos = _thisTRS.position;
		Vector3 movePos = _thisTRS.position;
		float randomSpd = Random.Range(1f, 3f);

		if (_left == null && _right != null)
		{
			if(Random.Range(0,2) == 0)
			{
				movePos.x -= 0.14f;
				movePos.y += 0.07f;
				movePos.z += 1;
			}
			else
			{
				movePos.x += 0.14f;
				movePos.y -= 0.07f;
				movePos.z -= 1;
			}
		}
		else if (_left != null && _right == null)
		{
			if(Random.Range(0,2) == 0)
			{
				movePos.x -= 0.14f;
				movePos.y -= 0.07f;
				movePos.z -= 1;
			}
			else
			{
				movePos.x += 0.14f;
				movePos.y += 0.07f;
				movePos.z += 1;
			}
		}

		// A small state machine: 0 moves toward movePos, 2 moves back to the start, 1 pauses one
		// second. The check flag records which leg just finished, so the block moves out, pauses,
		// moves back, pauses, and repeats forever.
		int move = 0;
		bool check = false;

		while (true) 
		{
			switch (move)
			{
			case 0:
				// Lerp by deltaTime times speed only eases toward the target and never quite
				// arrives, so a 0.05 distance threshold ends each leg.
				_thisTRS.position = Vector3.Lerp(_thisTRS.position, movePos, Time.deltaTime * randomSpd);
				if (Vector3.Distance(_thisTRS.position, movePos) < 0.05)
				{
					move = 1;
				}
				check = true;
				break;
			case 1:
				yield return new WaitForSeconds(1f);
				move = check == true ? 2 : 0; 
				break;
			case 2:
				_thisTRS.position = Vector3.Lerp(_thisTRS.position, initPos, Time.deltaTime * randomSpd);
				if (Vector3.Distance(_thisTRS.position, initPos) < 0.05)
				{
					move = 1;
				}
				check = false;
				break;		
			}
			yield return new WaitForSeconds(Time.deltaTime);
		}

	}

	/// <summary>
	/// Only WEAK blocks react after the one-frame delay; MOVING, STRONG and any other type do
	/// nothing. The switch reads the _blockType field, not the argument.
	/// </summary>
	public IEnumerator BlockDropUpdate(BLOCK_TYPE blockType)
	{
		yield return null;

		switch (_blockType) 
		{
		case BLOCK_TYPE.MOVING:	
		case BLOCK_TYPE.STRONG:
			break;
		case BLOCK_TYPE.WEAK:
			SetShake(_child);
			break;
		}		
	}

	#endregion [ Drop Event ]

	//	블락이 무너지기 이벤트 처리
	public void SetShake(Transform target)
	{
		if( target == null )
		{
			return;
		}

		_tweenPos = TweenPosition.Begin(target.gameObject, 0.2f, Vector3.right);
		_tweenPos.style = UITweener.Style.PingPong;
		_tweenPos.from = Vector3.right * 0.006f;
		_tweenPos.to = Vector3.left * 0.006f;
		_tweenPos.ignoreTimeScale = false;

		StartCoroutine( BlockShakeUpdate(target) );
	}

	/// <summary>
	/// Sequence: crumble sprite stage 3, wait 1 second, stage 4, wait 1 second. Then the shake
	/// tween stops and a Rigidbody2D is added so the sprite child falls. It operates on _child
	/// regardless of the target passed in.
	/// </summary>
	private IEnumerator BlockShakeUpdate(Transform target)
	{
		// WEAK블럭 색 꾸미기
		if(_blockType == BLOCK_TYPE.WEAK)
			WeakBlockChange(_map, 3);

		yield return new WaitForSeconds(1f);

		// WEAK블럭 색 마지막 부분
		if(_blockType == BLOCK_TYPE.WEAK) 
			WeakBlockChange(_map, 4);

		// Wait
		yield return new WaitForSeconds(1f);

		// Tween Disable
		_tweenPos.enabled = false;

		// Rigidbody2D
		_child.gameObject.AddComponent<Rigidbody2D>();

		// Waits until the falling child has dropped 0.2 below its local origin before the
		// screen-exit check starts.
		while( _child.localPosition.y > -0.2f )
		{
			yield return null;
		}

		Vector3 pos = Camera.main.WorldToViewportPoint( _child.position );
		// Until the child leaves the bottom of the viewport, a living player still registered on
		// this block is switched to the block-death state.
		while( pos.y > 0 )
		{
			pos = Camera.main.WorldToViewportPoint( _child.position );

			// 플레이어가 현재 블락 위에 있을경우
			if( ZGBlockManager._currentBlock == this && ZGPlayer.player._characterState == CHARACTER_STATE_TYPE.LIFE)
			{
				ZGPlayer.player.SetState((int)CHARACTER_STATE_TYPE.BLOCK_DIE);
			}

			yield return null;
		}

		// 실제 해제한다
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Replaces both neighbours, logging a warning if one was already set. Unlike Awake, it does
	/// not write the neighbours' back-links, and a null argument leaves the old script reference in
	/// place.
	/// </summary>
	public void SetNextBlock(Transform left, Transform right)
	{
		if (_left != null)
		{
			Debug.LogWarning("It is already in use. Left Pos");			
		}

		_left = left;

		if (_right != null)
		{
			Debug.LogWarning("It is already in use. Right Pos");		
		}

		_right = right;

		if (left != null)
		{
			_leftScript = left.GetComponent<ZGBlock>();
		}

		if (right != null)
		{
			_rightScript = right.GetComponent<ZGBlock>();
		}
	}

	/// <summary>
	/// Picks a random trap row and spawns the prefab for its FIRE or PIKE type under the sprite
	/// child. The prefab then receives the row through SendMessage.
	/// </summary>
	private void MakeTrap()
	{
		ZGExcelData_Trap[] _traps = ZGDataContainer.GetTrapGroups();
		if (_traps == null)
		{
			ZGLog.LogError("MakeTrap() > traps is null");
			return;
		}

		ZGExcelData_Trap data = _traps[Random.Range(0, _traps.Length)];

		Transform tm = null;
		switch (data.TYPE) 
		{
		case TRAP_TYPE.FIRE:		
			tm = ZGDataContainer.GetPrefab("Fire_Trap");
			break;
		case TRAP_TYPE.PIKE:
			tm = ZGDataContainer.GetPrefab("Pike_Trap");
			break;
		}
		_trapTRS = Instantiate(tm);
		_trapTRS.parent = _child;
		_trapTRS.localScale = Vector3.one;
		_trapTRS.localPosition = Vector3.zero;
		_trapTRS.SendMessage ("SetZGStatus", data);
	}

	private void MakeAngel()
	{
		Transform tm = ZGDataContainer.GetPrefab("Angel_Devil");
		if( tm != null )
		{
			_angelTRS = Instantiate(tm);
			_angelTRS.parent = _child;
			_angelTRS.localScale = Vector3.one;
			_angelTRS.localPosition = Vector3.zero;
		}
		else
		{
			ZGLog.LogError("Make Angel Prefab is null");
		}
	}

	private void MakeChest()
	{
		Transform tm = ZGDataContainer.GetPrefab("Chest");
		if( tm != null )
		{
			_chestTRS = Instantiate(tm);
			_chestTRS.parent = _child;
			_chestTRS.localScale = Vector3.one;
			_chestTRS.localPosition = Vector3.zero;
			// The chest faces away from _chestDirection: LEFT selects ZGCharacter.Right.
			_chestTRS.localRotation = (_chestDirection == DIRECTION_TYPE.LEFT) ? ZGCharacter.Right : ZGCharacter.Left;

			// Init receives true for rolls 0 to 69 of 0 to 99, so 70 percent of chests.
			int percent = Random.Range(0,100);
			_chestTRS.SendMessage("Init", (percent < 70) ? true : false);
		}
		else
		{
			ZGLog.LogError("MakeChest Prefab is null");
		}
	}
	//特殊ステージのゴールポータル出力、オブジェクトパスにポータルプレハブが必要だ
	public void MakeObject(string Name)
	{
		Transform tm = ZGDataContainer.GetPrefab(Name);

		Transform portal = Instantiate(tm);
		portal.parent = _child;
		portal.localScale = Vector3.one;
		portal.localPosition = Vector3.zero;
	}

	private void MakeCoin()
	{	
		Transform tm = ZGDataContainer.GetPrefab("Coin");
		_coinTRS = Instantiate(tm);
		_coinTRS.parent = _child;
		_coinTRS.localScale = Vector3.one;
		_coinTRS.localPosition = Vector3.zero;
	}

	// Monsters
	// Normal Monster
	private void MakeNormalMonster(int map, int stage)
	{
		_monsterTRS = null;
		
		// Monster Groups
		ZGExcelData_Monster[] monsters = ZGDataContainer.GetMonsterGroup(map, stage);
		ZGExcelData_Monster data = null;
		if( monsters != null && monsters.Length > 0 )
		{
			// Random Monster Data
			data = monsters[Random.Range(0, monsters.Length)];

			// Check Monster Data
			Transform tm = ZGDataContainer.GetPrefab("Monster");
			if (tm != null)
			{
				_monsterTRS = Instantiate(tm);
				_monsterTRS.parent = _thisTRS;
				_monsterTRS.localScale = Vector3.one;
				_monsterTRS.localPosition = Vector3.zero;

				// Set Monster Status
				_monsterTRS.SendMessage("SetZGStatus", data);
			}
		}
	}

	/// <summary>
	/// If no monster in the group has a CODE equal to monsterCode, no monster is spawned.
	/// </summary>
	private void MakeNormalMonster_Force(int map, int stage, string monsterCode)
	{
		_monsterTRS = null;
		
		// Monster Groups
		ZGExcelData_Monster[] monsters = ZGDataContainer.GetMonsterGroup(map, stage);
		ZGExcelData_Monster data = null;
		if( monsters != null && monsters.Length > 0 )
		{
			// 강제적으로 지정한 몬스터를 출력
			for( int cnt = 0; cnt < monsters.Length; cnt++ )
			{
				if( monsters[cnt].CODE.Equals(monsterCode) == true )
				{
					data = monsters[cnt];
					break;
				}
			}

			if( data == null )
			{
				return;
			}

			// Check Monster Data
			Transform tm = ZGDataContainer.GetPrefab("Monster");
			if (tm != null)
			{
				_monsterTRS = Instantiate(tm);
				_monsterTRS.parent = _thisTRS;
				_monsterTRS.localScale = Vector3.one;
				_monsterTRS.localPosition = Vector3.zero;

				// Set Monster Status
				_monsterTRS.SendMessage("SetZGStatus", data);
			}
		}
	}

	// 最後マップのモンスター
	private void MakeSpecial()
	{
		Transform tm = ZGDataContainer.GetPrefab("Monster_LastMap");
		if( tm != null )
		{
			Transform spe = Instantiate(tm);
			spe.parent = _thisTRS;
			spe.localScale = Vector3.one;
			spe.localPosition = Vector3.zero;
			
			// SetDirection gets true when this block has a left neighbour script.
			spe.GetComponent<KZLastMapMonster>().SetDirection(_leftScript != null ? true : false);
		}
	}

	private void MakeTargetMonster(int map, int stage)
	{
		_monsterTRS = null;
		
		// Monster Groups
		ZGExcelData_Monster[] monsters = ZGDataContainer.GetMonsterGroup(map, stage);
		ZGExcelData_Monster data = null;
		if( monsters != null && monsters.Length > 0 )
		{
			// Random Monster Data
			data = monsters[Random.Range(0, monsters.Length)];
			
			// Check Monster Data
			Transform tm = ZGDataContainer.GetPrefab("Monster");
			if (tm != null)
			{
				_monsterTRS = Instantiate(tm);
				_monsterTRS.parent = _thisTRS;
				_monsterTRS.localScale = Vector3.one;
				_monsterTRS.localPosition = Vector3.zero;
				
				// Set Monster Status
				_monsterTRS.SendMessage("SetZGStatus", data);
				// Target Monster
				_monsterTRS.SendMessage("SetTargetMonster", true);
			}
		}

	}

	// Boss Monster
	private void MakeBossMonster(int map, int stage)
	{
		_monsterTRS = null;
		
		// Monster Groups
		ZGExcelData_Monster data = ZGDataContainer.GetMonsterBoss(map, stage);
		if( data != null )
		{
			Transform tm = ZGDataContainer.GetPrefab("BossMonster_TEST");
			if (tm != null)
			{
				_monsterTRS = Instantiate(tm);
				_monsterTRS.parent = _thisTRS;
				_monsterTRS.localScale = Vector3.one;
				_monsterTRS.localPosition = Vector3.zero;
				
				// Set Monster Status
				_monsterTRS.SendMessage("SetZGStatus", data);
			}
		}
	}
	
	/// <summary>
	/// Same flow as MakeNormalMonster, but it uses the attacker group and the attacker prefab.
	/// </summary>
	private void MakeAttacker(int map, int stage)
	{
		_monsterTRS = null;
		
		// Monster Groups
		ZGExcelData_Monster[] monsters = ZGDataContainer.GetAttackerGroup(map, stage);
		ZGExcelData_Monster data = null;
		if( monsters != null && monsters.Length > 0 )
		{
			// Random Monster Data
			data = monsters[Random.Range(0, monsters.Length)];
			
			// Check Monster Data
			Transform tm = ZGDataContainer.GetPrefab("Monster_Attakcer");
			if (tm != null)
			{
				_monsterTRS = Instantiate(tm);
				_monsterTRS.parent = _thisTRS;
				_monsterTRS.localScale = Vector3.one;
				_monsterTRS.localPosition = Vector3.zero;
				
				// Set Monster Status
				_monsterTRS.SendMessage("SetZGStatus", data);
			}
		}
	}

	// Weak Change
	private void ChangeWeakBlock(string blockName)
	{
		Sprite spr = null;

		if (_blockType == BLOCK_TYPE.NONE)
		{
			spr = ZGDataContainer.GetSprite(blockName);
			_blockType = BLOCK_TYPE.WEAK;
			_spriteRenderer.sprite = spr;
		}
	}

	/// <summary>
	/// Crumble stages swap the sprite to a name built by ZGLog.Msg from the text before the first
	/// '-' in the map's WEAK sprite name, then "-" and the power number. BlockShakeUpdate passes 3
	/// and then 4.
	/// </summary>
	private void WeakBlockChange(int map, int power)
	{
		// Excel Data
		string key = string.Format("B0{0}", map.ToString("D2"));
		ZGExcelData_Block data = ZGDataContainer.GetExcelData("Block", key, null) as ZGExcelData_Block;
		if( data == null )
		{
			Debug.LogError("Block Sprite Name is null");
			return;
		}

		string[] sprname = data.WEAK.Split('-');
		string name = ZGLog.Msg(sprname[0], "-", power.ToString());

		Sprite spr = ZGDataContainer.GetSprite(name);
		_spriteRenderer.sprite = spr;
	}

	// Hide Block
	public void Hide()
	{
		// Only blocks marked hidden turn transparent; a SWITCH block also shows its first switch
		// sprite.
		if( _isHideBlock == true )
		{
			_spriteRenderer.color = NON_ALPHA;
		}

		if( _blockType == BLOCK_TYPE.SWITCH )
		{
			// スタイルをオフにする
			_spriteRenderer.sprite = ZGDataContainer.GetSprite("Qblock1");
		}
	}
	// Block Show
	public void Show()
	{
		// Always makes the block opaque, which reveals blocks hidden by Hide.
		_spriteRenderer.color = Color.white;

		if( _blockType == BLOCK_TYPE.SWITCH )
		{
			// スタイル変更
			_spriteRenderer.sprite = ZGDataContainer.GetSprite("Qblock2");
		}
	}

	/// <summary>
	/// Spawns the running Minotaur and points it at the rightmost block in this block's chain. It
	/// uses the boss monster on the pattern block named "Boss" and does nothing when no such block
	/// exists.
	/// </summary>
	private void MinoRun()
	{
		Transform tm = ZGDataContainer.GetPrefab("Minotauros Run");
		if( tm != null )
		{
			KZMinoRun minoRun = KZUTIL.Instantiate<KZMinoRun>(tm, null);
			if( minoRun != null )
			{
				KZBossMonster boss = null;
				
				// パターンにある「ボス」にはボスが出力されます。
				for (int cnt = 0; cnt < _pattern._blockList.Length; cnt++)
				{
					if (_pattern._blockList[cnt].gameObject.name.Equals ("Boss"))
					{
						boss = _pattern._blockList[cnt]._monsterTRS.GetComponent<KZBossMonster>();
						break;
					}
				}
				if( boss != null )
				{
					minoRun.Init(FindMinoBlock(this)._thisTRS, boss);
				}
			}
		}
	}

	/// <summary>
	/// Follows right-neighbour links recursively and returns the first block with no right
	/// neighbour.
	/// </summary>
	private ZGBlock FindMinoBlock(ZGBlock block)
	{
		if (block._right == null)
			return block;
		else
			return  FindMinoBlock (block._rightScript);
	}
}
