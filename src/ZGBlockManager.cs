/*
 * Builds a stage as a chain of block-pattern prefabs and tracks the block the player stands on.
 * MakeStage fills a queue of pattern names for the stage kind, places the start map at the origin
 * and links the first queued pattern; each further MakeNextPattern call takes the next name and
 * remembers the one that empties the queue as the end pattern. Link places a new pattern one
 * diagonal step from a given block and joins them, and Make fills the spawn table of every block
 * in the prefab from the block's name before cloning it. NextMove and BeforeMove move
 * _currentBlock along the left and right links, keeping the previous block to bounce back to.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ZGBlockManager
{
	public static ZGBlock _currentBlock;
	public static ZGBlock _beforeBlock;
	public static ZGBlock _playerLockBlock;
	/// <summary>
	/// Must be set before MakeStage, since it picks the patterns there and the Any spawn weights in
	/// TypeGroup; BOSS_MAP likewise picks a boss end pattern over Pattern_End.
	/// </summary>
	public static STAGE_TYPE _stageType;
	public static bool BOSS_MAP;

	// 스테이지를 만드는 패턴 (Resources/Prefabs), 마지막 패턴이 스테이지를 끝낸다
	static readonly string[] _pool = { "Pattern_A", "Pattern_B", "Pattern_C" };
	/// <summary>
	/// Pattern names still to place, taken from the front by MakeNextPattern.
	/// </summary>
	static List<string> _patterns = new List<string>();
	/// <summary>
	/// The last pattern taken from the queue; EqualEndPattern compares against it.
	/// </summary>
	static ZGBlockPattern _endPattern;

	// 시작 맵 (원점)과 첫 패턴
	public static void MakeStage(int map, int stage)
	{
		_patterns.Clear();
		if (KZTutorialPlay.IsTutorial)
			_patterns.Add("Pattern_Tutorial");
		else if (_stageType == STAGE_TYPE.Fever)
			_patterns.Add("Pattern_Fever");
		else
		{
			// The count is 2 + stage / 3 and the pool index is (map + stage + i) % 3: map 0, stage
			// 7 gives 4 patterns, B, C, A, B; an Invisi stage repeats Pattern_Invisi instead.
			if (KZFeverUI.IsFeverLastMap == false)
				for (int i = 0; i < 2 + stage / 3; i++)
					_patterns.Add(_stageType == STAGE_TYPE.Invisi ? "Pattern_Invisi" : _pool[(map + stage + i) % _pool.Length]);
			// 보스 스테이지의 끝 패턴: 골렘, 미노타우로스, 마지막 보스는 제 패턴 (Pattern_Boss<CODE>)
			string boss = ZGDataContainer.GetMonsterBoss(map + 1, stage + 1).CODE;
			// Codes M030, M050 and M055 get their own pattern, e.g. M050 gives Pattern_BossM050;
			// any other boss gets Pattern_Boss, and a non-boss map ends with Pattern_End.
			_patterns.Add(BOSS_MAP ? ("M030 M050 M055".Contains(boss) ? "Pattern_Boss" + boss : "Pattern_Boss") : "Pattern_End");
		}

		_playerLockBlock = null;
		ZGBlockPattern start = Make("Start_map", Vector3.zero, false);
		// Current and previous block both start on the start map's first block, so BeforeMove has
		// a block to return to from the very first jump.
		_currentBlock = _beforeBlock = start._blockList[0];
		MakeNextPattern(start._lastBlockList[0], map, stage);
	}

	public static ZGBlockPattern MakeNextPattern(ZGBlock block, int map, int stage)
	{
		// An empty queue gives null, so calls after the end pattern add nothing.
		if (_patterns.Count == 0)
			return null;

		ZGBlockPattern pattern = Link(block, _patterns[0], false);
		_patterns.RemoveAt(0);
		// The pattern that empties the queue is the stage's last one.
		if (_patterns.Count == 0)
			_endPattern = pattern;
		return pattern;
	}

	// 보스가 옮겨 가는 "Boss" 블록이 있는 패턴, 마지막 보스는 카운트다운 안에 닿는 제 패턴 (Pattern_BossRun<CODE>)
	public static ZGBlockPattern MakeBossPattern(ZGBlock block, int map)
	{
		// The boss is looked up with stage fixed at 10 whatever the current stage, and only M055
		// gets its own Pattern_BossRunM055.
		string boss = ZGDataContainer.GetMonsterBoss(map + 1, 10).CODE;
		return Link(block, boss == "M055" ? "Pattern_BossRun" + boss : "Pattern_BossRun", true);
	}

	public static bool EqualEndPattern(ZGBlockPattern pattern)
	{
		return pattern == _endPattern;
	}

	// 패턴의 첫 블록을 block 의 가운데 쪽에 잇는다, 지나온 패턴은 화면 밖에서 지운다
	static ZGBlockPattern Link(ZGBlock block, string name, bool bossRun)
	{
		// A block right of x = 0.07 grows the path to the left, else to the right: a block at x =
		// 0.14 gets the next at x = 0, and one at x = 0 gets the next at x = 0.14.
		bool isLeft = block._thisTRS.position.x > 0.07f;
		ZGBlockPattern pattern = Make(name, NextPos(block._thisTRS.position, isLeft), bossRun);
		ZGBlock first = pattern._blockList[0];
		if (isLeft)
		{
			block.SetNextBlock(first._thisTRS, null);
			first._prevRightScript = block;
		}
		else
		{
			block.SetNextBlock(null, first._thisTRS);
			first._prevLeftScript = block;
		}
		// AutoDelete runs on the pattern that owns block, the one being left, not on the new
		// pattern.
		block._pattern.StartCoroutine("AutoDelete");
		return pattern;
	}

	static ZGBlockPattern Make(string name, Vector3 pos, bool bossRun)
	{
		Transform prefab = ZGDataContainer.GetPrefab(name);
		// The spawn tables are written onto the prefab's own blocks before Instantiate is called.
		foreach (ZGBlock block in prefab.GetComponent<ZGBlockPattern>()._blockList)
			block._typeGroup = TypeGroup(block.name, bossRun);
		return Object.Instantiate(prefab, pos, Quaternion.identity).GetComponent<ZGBlockPattern>();
	}

	// 블록 위의 것: 이름이 정한다 ("Monster", "Coin 2", "Boss" ...), "Any" 는 스테이지에 따라 무작위, 나머지는 없음
	static List<ZGBlockTypeData> TypeGroup(string name, bool bossRun)
	{
		List<ZGBlockTypeData> group = new List<ZGBlockTypeData>();
		BLOCK_OBJECT type;
		// 미노타우로스 패턴의 키 포인트 몬스터
		if (name == "Point" || name == "Doorman")
			name = "Monster";
		// Only the first word counts, matched ignoring case: "Coin 2" gives COIN and "Monster"
		// gives MONSTER, each as one entry of weight 1, but on a boss run such blocks get an empty
		// table.
		if (System.Enum.TryParse(name.Split(' ')[0], true, out type))
		{
			if (bossRun == false)
				Add(group, type, 1);
		}
		else if (name.StartsWith("Any"))
		{
			if (_stageType == STAGE_TYPE.Fever)
				Add(group, BLOCK_OBJECT.COIN, 1);
			else
			{
				// The weights add up to 100 (45 + 25 + 15 + 5 + 5 + 5), so each reads as a
				// percent; in Fever every Any block gets a coin.
				Add(group, BLOCK_OBJECT.NONE, 45);
				Add(group, BLOCK_OBJECT.MONSTER, 25);
				Add(group, BLOCK_OBJECT.COIN, 15);
				Add(group, BLOCK_OBJECT.CHEST, 5);
				Add(group, BLOCK_OBJECT.TRAP, 5);
				Add(group, BLOCK_OBJECT.ANGEL, 5);
			}
		}
		return group;
	}

	static void Add(List<ZGBlockTypeData> group, BLOCK_OBJECT type, int percent)
	{
		ZGBlockTypeData data = new ZGBlockTypeData();
		data._blockType = type;
		data._percent = percent;
		group.Add(data);
	}

	public static Vector3 NextPos(Vector3 pos, bool isLeft)
	{
		// One step is 0.14 sideways, 0.07 up and 1 forward in z.
		return pos + new Vector3(isLeft ? -0.14f : 0.14f, 0.07f, 1f);
	}

	// 점프할 블록 (없거나 떨어진 블록이면 null: 허공으로 떨어진다)
	public static Vector3 NextMove(ZGPlayer player, bool isLeft)
	{
		// The block being left is kept so BeforeMove can return to it.
		_beforeBlock = _currentBlock;
		ZGBlock next = isLeft ? _currentBlock._leftScript : _currentBlock._rightScript;
		// A missing or inactive target leaves _currentBlock null, and the position returned is one
		// step from the player in the jump direction, into empty space.
		_currentBlock = (next != null && next.gameObject.activeSelf) ? next : null;
		return _currentBlock != null ? _currentBlock._thisTRS.position : NextPos(player.cachedTransform.position, isLeft);
	}

	// 튕겨서 원래 블록으로
	public static Vector3 BeforeMove(ZGPlayer player, bool isLeft)
	{
		// Only one step is undone: a second call in a row returns the same block.
		_currentBlock = _beforeBlock;
		return _currentBlock._thisTRS.position;
	}

	public static ZGBlock FindBlock(float z)
	{
		// Scans every active ZGBlock in the scene on each call and returns the first whose z is
		// within float tolerance of z.
		foreach (ZGBlock block in Object.FindObjectsOfType<ZGBlock>())
			if (Mathf.Approximately(block._thisTRS.position.z, z))
				return block;
		return null;
	}

	public static void SetSafeBlock(ZGBlock block)
	{
		if (block._trapTRS != null)
			Object.Destroy(block._trapTRS.gameObject);
		// The type is cleared even when the block had no trap object.
		block._blockType = BLOCK_TYPE.NONE;
	}

	// 앞의 count 블록의 몬스터를 코인으로
	public static void ChangeMonsterToGold(ZGBlock block, int count)
	{
		// Walks count blocks starting with block itself, following the left link when there is one
		// and else the right; blocks without a monster still use up the count, so count 3 checks
		// block and the next two.
		for (; block != null && count > 0; count--, block = block._leftScript != null ? block._leftScript : block._rightScript)
		{
			if (block._monsterTRS != null)
			{
				Object.Destroy(block._monsterTRS.gameObject);
				// The field is cleared at once because Destroy only takes effect at the end of the
				// frame.
				block._monsterTRS = null;
				// SendMessage requires a MakeCoin receiver on the block's GameObject, or Unity
				// logs an error.
				block.SendMessage("MakeCoin");
			}
		}
	}
}
