/*
 * Reads every game table in the static constructor and serves the results through static getters.
 * Rows arrive from ZKCSVReader as column-name maps; Read drops rows with an empty key column, and
 * the Str, Int, Float, List and Parse helpers convert cells. Some sheets become typed arrays, some
 * are stored by code behind GetExcelData, and the Map, Stage, Reward and Exp sheets feed lookups
 * by 1-based map, stage or level. A persistent object carries the sprite and controller caches and
 * the sheet loaders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 게임 데이터 저장소. 처음 쓰일 때 (부팅의 KZDataGroup) Resources/Excel 의 표를 모두 읽는다.
/// </summary>
public static class ZGDataContainer
{
    /// <summary>
    /// Maps sheet name to row code to row object. Sheet creates each inner dictionary on demand, so
    /// an unknown sheet or code reads as null through GetExcelData instead of throwing.
    /// </summary>
    static Dictionary<string, Dictionary<string, object>> _sheets = new Dictionary<string, Dictionary<string, object>>();

    public static ZGExcelData_Item[] ItemDB;
    public static ZGExcelData_Achivement[] AchivementDB;
    public static ZGExcelData_Quest[] QuestDB;

    static ZGExcelData_Trap[] _traps;
    /// <summary>
    /// Per-map tables filled below: index i holds the Map sheet's row i, which the getters reach as
    /// map i + 1.
    /// </summary>
    static ZGExcelData_Monster[][] _monsterGroups;
    static ZGExcelData_Monster[][] _attackerGroups;
    static ZGExcelData_Monster[] _bosses;
    static STAGE_TYPE[][] _stageTypes;
    static List<Dictionary<string, object>> _maps;
    static List<Dictionary<string, object>> _stages;
    /// <summary>
    /// One reward list per Stage row, at index stage - 1, filled from the Reward sheet.
    /// </summary>
    static List<tagKZRewardData>[] _rewards;
    static List<Dictionary<string, object>> _exp;
    static Dictionary<string, KZTutorialData> _tutorials = new Dictionary<string, KZTutorialData>();

    static KZExcelLoader_AttendEvent1 _attendEvent1;
    static KZExcelLoader_Cartoon _cartoon;
    static KZExcelLoader_DarkShop _darkShop;
    static ZGSpriteLoad _spriteLoad;
    static ZGControllerLoad _controllerLoad;

    /// <summary>
    /// Any missing column, bad number or unknown enum name throws here. A static constructor that
    /// throws leaves the class unusable for the rest of the run, and every later access fails with
    /// TypeInitializationException.
    /// </summary>
    static ZGDataContainer()
    {
        // DontDestroyOnLoad keeps this object, and with it the caches and loaders added to it,
        // alive across scene loads.
        GameObject go = new GameObject("ZGDataContainer");
        Object.DontDestroyOnLoad(go);
        _spriteLoad = go.AddComponent<ZGSpriteLoad>();
        _controllerLoad = go.AddComponent<ZGControllerLoad>();
        _attendEvent1 = Loader<KZExcelLoader_AttendEvent1>(go, "AttendEvent1");
        _cartoon = Loader<KZExcelLoader_Cartoon>(go, "Cartoon");
        _darkShop = Loader<KZExcelLoader_DarkShop>(go, "DarkShop");

        List<ZGExcelData_Item> items = new List<ZGExcelData_Item>();
        // Each Weapon row is kept twice: in ItemDB in sheet order, and under its CODE in the
        // Weapon sheet. A repeated CODE adds both rows to ItemDB but leaves only the later one in
        // the sheet.
        foreach (Dictionary<string, object> row in Read("Weapon", "CODE"))
        {
            ZGExcelData_Item item = new ZGExcelData_Item();
            item.CODE = Str(row, "CODE");
            item.TYPE = Str(row, "TYPE");
            item.REQUIRE_STAR = Int(row, "REQUIRE_STAR");
            item.BUY_TYPE = Str(row, "BUY_TYPE");
            item.BUY_CNT = Int(row, "BUY_CNT");
            item.COIN = Int(row, "COIN");
            item.COIN_INC = Int(row, "COIN_INC");
            item.STONE = Int(row, "STONE");
            item.STONE_INC = Int(row, "STONE_INC");
            item.MAX_GRADE = Int(row, "MAX_GRADE");
            item.DAMAGE = Int(row, "DAMAGE");
            item.ENCHANT_VALUE = Int(row, "ENCHANT_VALUE");
            item.EVOL_VALUE = Int(row, "EVOL_VALUE");
            item.SKILL1 = Str(row, "SKILL1");
            item.SKILL1_VALUE = Float(row, "SKILL1_VALUE");
            item.SKILL2 = Str(row, "SKILL2");
            item.SKILL2_VALUE = Float(row, "SKILL2_VALUE");
            // Skill columns are parsed only when filled, so a weapon without a second skill leaves
            // SKILL_2_TYPE at its default.
            if (item.SKILL1.Length > 0) item.SKILL_1_TYPE = Parse<ITEM_SKILL>(item.SKILL1);
            if (item.SKILL2.Length > 0) item.SKILL_2_TYPE = Parse<ITEM_SKILL>(item.SKILL2);
            items.Add(item);
            Sheet("Weapon")[item.CODE] = item;
        }
        ItemDB = items.ToArray();

        List<ZGExcelData_Achivement> achieves = new List<ZGExcelData_Achivement>();
        foreach (Dictionary<string, object> row in Read("Achivement", "CODE"))
        {
            ZGExcelData_Achivement achieve = new ZGExcelData_Achivement();
            achieve.CODE = Str(row, "CODE");
            achieve.TYPE = Parse<ACHIVEMENT_TYPE>(Str(row, "TYPE"));
            // These columns hold slash-separated lists, so a COUNT cell of 10/20/30 becomes the
            // list 10, 20, 30. Every entry must parse or the whole load fails.
            achieve.TARGET_ID = List(row, "TARGET_ID");
            achieve.COUNT = new List<int>(Array.ConvertAll(List(row, "COUNT"), int.Parse));
            achieve.REWARD = Array.ConvertAll(List(row, "REWARD"), int.Parse);
            achieve.REWARD_TYPE = Array.ConvertAll(List(row, "REWARD_TYPE"), Parse<enumKZSellType>);
            achieve.TEXT = List(row, "TEXT");
            achieves.Add(achieve);
            Sheet("Achivement")[achieve.CODE] = achieve;
        }
        AchivementDB = achieves.ToArray();

        foreach (Dictionary<string, object> row in Read("Block", "CODE"))
        {
            ZGExcelData_Block block = new ZGExcelData_Block();
            block.NAME = Str(row, "NAME");
            block.WEAK = Str(row, "WEAK");
            block.GEM_RATE = Int(row, "GEM_RATE");
            block.BRONZE_RATE = Float(row, "BRONZE_RATE");
            block.BRONZE_MIN = Int(row, "BRONZE_MIN");
            block.BRONZE_MAX = Int(row, "BRONZE_MAX");
            block.SILVER_RATE = Float(row, "SILVER_RATE");
            block.SILVER_MIN = Int(row, "SILVER_MIN");
            block.SILVER_MAX = Int(row, "SILVER_MAX");
            block.GOLD_RATE = Float(row, "GOLD_RATE");
            block.GOLD_MIN = Int(row, "GOLD_MIN");
            block.GOLD_MAX = Int(row, "GOLD_MAX");
            Sheet("Block")[Str(row, "CODE")] = block;
        }

        foreach (Dictionary<string, object> row in Read("Sound", "CODE"))
        {
            ZGExcelData_Sound sound = new ZGExcelData_Sound();
            // The clip comes from Resources/Sound under the row's CODE. When none loads, CLIP
            // stays null and loading goes on.
            sound.CLIP = Resources.Load("Sound/" + Str(row, "CODE")) as AudioClip;
            sound.VOLUME = Float(row, "VOLUME");
            Sheet("Sound")[Str(row, "CODE")] = sound;
        }

        // Monsters stay local and are used only to resolve the codes in the Map sheet; a repeated
        // CODE keeps the later row.
        Dictionary<string, ZGExcelData_Monster> monsters = new Dictionary<string, ZGExcelData_Monster>();
        foreach (Dictionary<string, object> row in Read("Monster", "CODE"))
        {
            ZGExcelData_Monster monster = new ZGExcelData_Monster();
            monster.CODE = Str(row, "CODE");
            monster.NAME = Str(row, "NAME");
            monster.DIVSION = Str(row, "DIVSION");
            monster.HP = Int(row, "HP");
            monster.ATT = Int(row, "ATT");
            monster.DEF = Int(row, "DEF");
            monster.EXP = Int(row, "EXP");
            monster.ASPD = Float(row, "ASPD");
            monster.DISTANCE = Float(row, "DISTANCE");
            monster.DISTANCE_TYPE = Str(row, "DISTANCE_TYPE");
            monster.PREFAB = Str(row, "PREFAB");
            monster.HP_Offset_Y = Float(row, "HP_Offset_Y");
            monster.Coin_Rate = Float(row, "Coin_Rate");
            monster.COIN = Int(row, "COIN");
            monsters[monster.CODE] = monster;
        }

        List<ZGExcelData_Trap> traps = new List<ZGExcelData_Trap>();
        foreach (Dictionary<string, object> row in Read("Trap", "CODE"))
        {
            ZGExcelData_Trap trap = new ZGExcelData_Trap();
            trap.TYPE = Parse<TRAP_TYPE>(Str(row, "TYPE"));
            traps.Add(trap);
        }
        _traps = traps.ToArray();

        // 맵 1~22: 몬스터 그룹, 보스, 스테이지 타입, 레벨 배율
        _maps = Read("Map", "MAP");
        // All four per-map arrays take the Map row count, so a map number of 0 or above that count
        // makes the getters throw.
        _monsterGroups = new ZGExcelData_Monster[_maps.Count][];
        _attackerGroups = new ZGExcelData_Monster[_maps.Count][];
        _bosses = new ZGExcelData_Monster[_maps.Count];
        _stageTypes = new STAGE_TYPE[_maps.Count][];
        for (int i = 0; i < _maps.Count; i++)
        {
            // MONSTER and ATTACKER are slash lists of monster codes, so A/B gives a two-monster
            // group. A code with no Monster row throws KeyNotFoundException.
            _monsterGroups[i] = Array.ConvertAll(List(_maps[i], "MONSTER"), code => monsters[code]);
            _attackerGroups[i] = Array.ConvertAll(List(_maps[i], "ATTACKER"), code => monsters[code]);
            _bosses[i] = monsters[Str(_maps[i], "BOSS")];
            _stageTypes[i] = Array.ConvertAll(List(_maps[i], "STAGE_TYPE"), Parse<STAGE_TYPE>);
        }

        // 스테이지 1~10: 3성 시간, 보상 (모든 맵 공통)
        _stages = Read("Stage", "STAGE");
        _rewards = new List<tagKZRewardData>[_stages.Count];
        for (int i = 0; i < _rewards.Length; i++)
            _rewards[i] = new List<tagKZRewardData>();
        foreach (Dictionary<string, object> row in Read("Reward", "STAGE"))
        {
            tagKZRewardData reward = new tagKZRewardData();
            reward._type = Parse<enumKZSellType>(Str(row, "TYPE"));
            reward._rate = Float(row, "RATE");
            // STAR1 to STAR5 are stored in order, so star n reads index n - 1.
            reward._values = new int[] { Int(row, "STAR1"), Int(row, "STAR2"), Int(row, "STAR3"), Int(row, "STAR4"), Int(row, "STAR5") };
            // STAGE is 1-based: STAGE 3 lands in _rewards[2], and a value outside 1 to the Stage
            // row count throws.
            _rewards[Int(row, "STAGE") - 1].Add(reward);
        }

        _exp = Read("Exp", "LEVEL");

        // Rows sharing an ID gather in sheet order into one KZTutorialData, so three PlayStart
        // rows give a textList of three items.
        foreach (Dictionary<string, object> row in Read("Tutorial", "ID"))
        {
            KZTutorialData tutorial;
            if (!_tutorials.TryGetValue(Str(row, "ID"), out tutorial))
            {
                tutorial = new KZTutorialData();
                _tutorials[Str(row, "ID")] = tutorial;
            }
            KZTutorialDataItem item = new KZTutorialDataItem();
            item.Target = Str(row, "Target");
            item.Text = Str(row, "Text");
            tutorial.textList.Add(item);
        }

        List<ZGExcelData_Quest> quests = new List<ZGExcelData_Quest>();
        foreach (Dictionary<string, object> row in Read("Quest", "GUBUN"))
        {
            ZGExcelData_Quest quest = new ZGExcelData_Quest();
            quest.GUBUN = Str(row, "GUBUN");
            quest.TYPE = Str(row, "TYPE");
            quest.TARGET_COUNT = Int(row, "TARGET_COUNT");
            quest.MONSTER_ID = Str(row, "MONSTER_ID");
            quest.REWORD_TYPE = Str(row, "REWORD_TYPE");
            quest.REWORD_CNT = Int(row, "REWORD_CNT");
            quests.Add(quest);
        }
        QuestDB = quests.ToArray();
    }

    #region [Table]

    /// <summary>
    /// Returns the stored row object, which must be cast to that sheet's type, such as
    /// ZGExcelData_Block for Block. Returns null when the sheet or code is absent.
    /// </summary>
    public static object GetExcelData(string sheet, string key, string subKey = null)
    {
        object data;
        Sheet(sheet).TryGetValue(key, out data);
        return data;
    }

    public static ZGExcelData_Monster[] GetMonsterGroup(int map, int stage)
    {
        return _monsterGroups[map - 1];
    }

    public static ZGExcelData_Monster[] GetAttackerGroup(int map, int stage)
    {
        return _attackerGroups[map - 1];
    }

    public static ZGExcelData_Monster GetMonsterBoss(int map, int stage)
    {
        return _bosses[map - 1];
    }

    public static ZGExcelData_Trap[] GetTrapGroups()
    {
        return _traps;
    }

    /// <summary>
    /// Both numbers are 1-based: map 2, stage 3 reads the third entry of the second Map row's
    /// STAGE_TYPE list.
    /// </summary>
    public static STAGE_TYPE GetStageType(int map, int stage)
    {
        return _stageTypes[map - 1][stage - 1];
    }

    /// <summary>
    /// 몬스터 체력, 방어력, 경험치 배율
    /// </summary>
    public static float GetLevelData(int map, int stage, enumStageLevel level)
    {
        // The column name is LEVEL_ followed by the enum member's name, so a member named X reads
        // LEVEL_X from the map's row. A member with no such column throws.
        return Float(_maps[map - 1], "LEVEL_" + level);
    }

    /// <summary>
    /// 몬스터 공격력 배율
    /// </summary>
    public static float GetLevelAttData(int map, int stage, enumStageLevel level)
    {
        return Float(_maps[map - 1], "ATT_" + level);
    }

    /// <summary>
    /// 3성 시간 (초)
    /// </summary>
    public static float GetTimeData(int map, int stage, enumStageLevel level)
    {
        // Read from the Stage row alone, so every map shares the time; the column is TIME_ plus
        // the level's member name.
        return Float(_stages[stage - 1], "TIME_" + level);
    }

    public static tagKZRewardData[] GetRewardData(int map, int stage)
    {
        // ToArray gives a new array on each call, so the caller can change it without touching the
        // stored list, though the reward objects in it are shared.
        return _rewards[stage - 1].ToArray();
    }

    public static int GetExp(int level)
    {
        // Levels past the last Exp row clamp to it: with 50 rows, level 60 reads row 50. Level 0
        // gives index -1 and throws.
        return Int(_exp[Mathf.Min(level, _exp.Count) - 1], "EXP");
    }

    public static KZTutorialData GetTutorialData(string id)
    {
        KZTutorialData data;
        _tutorials.TryGetValue(id, out data);
        return data;
    }

    public static KZCartoonData[] GetCartoonData()
    {
        return _cartoon.GetData();
    }

    public static KZAttendEven1Data[] AttendEvent1Data(int rotation)
    {
        return _attendEvent1.GetData(rotation);
    }

    public static KZSvDarkShopData[] GetDarkShopData()
    {
        return _darkShop.GetData();
    }

    #endregion

    #region [Resource]

    /// <summary>
    /// Resources/Prefabs/name 의 루트
    /// </summary>
    public static Transform GetPrefab(string name)
    {
        // A null from HRResourceManager becomes a null Transform rather than an exception.
        GameObject prefab = HRResourceManager.GetResource("Lobby", "Prefabs/" + name);
        return prefab != null ? prefab.transform : null;
    }

    public static Sprite GetSprite(string name)
    {
        // The first request for a name loads Resources/Sprites/name into _spriteLoad's list, so
        // later requests skip the load. A name that never loads is tried again on every call.
        if (_spriteLoad._spriteList.Find(sprite => sprite.name == name) == null)
        {
            Sprite sprite = Resources.Load("Sprites/" + name) as Sprite;
            if (sprite != null)
                _spriteLoad._spriteList.Add(sprite);
        }

        return _spriteLoad.GetSprite(name);
    }

    public static RuntimeAnimatorController GetRuntimeAnimatorController(string name)
    {
        // Uses the same caching as GetSprite, from Resources/Controllers into _controllerLoad's
        // list.
        if (_controllerLoad._ctrlList.Find(ctrl => ctrl.name == name) == null)
        {
            RuntimeAnimatorController ctrl = Resources.Load("Controllers/" + name) as RuntimeAnimatorController;
            if (ctrl != null)
                _controllerLoad._ctrlList.Add(ctrl);
        }
        return _controllerLoad.Find(name);
    }

    #endregion

    static T Loader<T>(GameObject go, string name) where T : ZKCSVReader
    {
        // The loader is attached to the persistent object and gets the sheet's raw rows, blank
        // ones included.
        T loader = go.AddComponent<T>();
        loader.SetData(ZKCSVReader.Read("Excel/" + name));
        return loader;
    }

    static List<Dictionary<string, object>> Read(string name, string key)
    {
        // Rows with an empty key column are dropped, which skips spacer lines; a sheet lacking
        // that column throws.
        return ZKCSVReader.Read("Excel/" + name).FindAll(row => Str(row, key).Length > 0);
    }

    static Dictionary<string, object> Sheet(string sheet)
    {
        if (!_sheets.ContainsKey(sheet))
            _sheets[sheet] = new Dictionary<string, object>();
        return _sheets[sheet];
    }

    /// <summary>
    /// Each helper indexes the row directly, so a missing column throws KeyNotFoundException. Int
    /// and Float go through Convert, which takes both boxed numbers and numeric strings.
    /// </summary>
    static string Str(Dictionary<string, object> row, string column) { return row[column].ToString(); }
    static int Int(Dictionary<string, object> row, string column) { return Convert.ToInt32(row[column]); }
    static float Float(Dictionary<string, object> row, string column) { return Convert.ToSingle(row[column]); }
    static string[] List(Dictionary<string, object> row, string column) { return Str(row, column).Split('/'); }
    /// <summary>
    /// Names must match the enum's members exactly, case included; any other name throws.
    /// </summary>
    static T Parse<T>(string name) { return (T)Enum.Parse(typeof(T), name); }
}
