/*
 * Holds the saved game for both characters, money, the quest date and player info in one shared
 * instance that Save writes whole and Load copies back field by field. Calling Init before Load
 * leaves defaults when no file exists, since Load then returns without touching any field.
 * AlwaysInit needs those fields filled. Most values other than Coin and Gem go through the
 * selected character, so SelectCharacter must have picked ZIG or ZAG before they are used, or
 * PlayerCharacter is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KZPlayerData
{
    const string FileName = "PlayerData";

    /// <summary>
    /// GetInstance creates it with no fields set, so Init, or a Load that finds a file, must run
    /// before any other member.
    /// </summary>
    static KZPlayerData _instance;

    enumKZCHARACTER _characterType;
    KZSvCharacter _zig;
    KZSvCharacter _zag;
    KZSvUserMoney _money;
    /// <summary>
    /// Day of the last quest roll; the MinValue from Init makes the first AlwaysInit roll both
    /// daily and weekly quests.
    /// </summary>
    DateTime _questDate;

    public KZPlayerData_Player _player;

    public static KZPlayerData GetInstance()
    {
        if (_instance == null)
            _instance = new KZPlayerData();

        return _instance;
    }

    public void Init()
    {
        _characterType = enumKZCHARACTER.NONE;
        _zig = new KZSvCharacter();
        _zag = new KZSvCharacter();
        _money = new KZSvUserMoney();
        _questDate = DateTime.MinValue;
        _player = new KZPlayerData_Player();
    }

    public void Load()
    {
        KZPlayerData data = null;
        FileIOGameData<KZPlayerData>.Read(FileName, ref data);

        if (data == null)
            return;

        _characterType = data._characterType;
        _zig = data._zig;
        _zag = data._zag;
        _money = data._money;
        _questDate = data._questDate;
        _player = data._player;
    }

    public void Save()
    {
        FileIOGameData<KZPlayerData>.Write(FileName, this);
    }

    //every boot: quests renewed by day and week, achievement rows, fever entries, attendance
    public void AlwaysInit()
    {
        DateTime today = DateTime.Today;
        bool newDay = _questDate != today;
        // Weeks start on Sunday, DayOfWeek 0: Saturday to Monday is 2 days, but Monday (1) is
        // below Saturday (6), so it counts as a new week; 7 or more days always does.
        bool newWeek = (today - _questDate).Days >= 7 || today.DayOfWeek < _questDate.DayOfWeek;
        // Today has no time part, so a later boot on the same day compares equal and rolls
        // nothing.
        _questDate = today;

        ZGExcelData_Achivement[] achieves = ZGDataContainer.AchivementDB;

        foreach (KZSvCharacter c in new KZSvCharacter[] { _zig, _zag })
        {
            if (newDay)
                NewQuest(c._dquestList, "D");

            if (newWeek)
                NewQuest(c._wquestList, "W");

            // Achievement slot i is bound to row i of the table on every boot, so _achieveList
            // needs at least as many slots as AchivementDB has rows.
            for (int i = 0; i < achieves.Length; i++)
            {
                if (c._achieveList[i] == null)
                    c._achieveList[i] = new KZSvAchievement();

                c._achieveList[i].data = achieves[i];
            }

            for (int i = 0; i < c._feverData.Length; i++)
            {
                if (c._feverData[i] == null)
                    c._feverData[i] = new KZSvFeverData();
            }
        }

        // Attendance starts only when no list exists yet.
        if (_player.AttendList == null)
            _player.NewAttend1(1);
    }

    /// <summary>
    /// Fills every slot with a random row of the given GUBUN and removes all rows of the picked
    /// TYPE, so no two slots share one. With types A, A, B, C and three slots, picking B leaves A,
    /// A, C, then picking A leaves C. The rows must hold at least list.Length different types, or
    /// Random.Range(0, 0) returns 0 and rows[0] throws.
    /// </summary>
    void NewQuest(KZSvQuest[] list, string gubun)
    {
        List<ZGExcelData_Quest> rows = new List<ZGExcelData_Quest>();

        foreach (ZGExcelData_Quest row in ZGDataContainer.QuestDB)
        {
            if (row.GUBUN == gubun)
                rows.Add(row);
        }

        for (int i = 0; i < list.Length; i++)
        {
            ZGExcelData_Quest row = rows[UnityEngine.Random.Range(0, rows.Count)];
            rows.RemoveAll(r => r.TYPE == row.TYPE); //KZQuest finds a quest by its type

            list[i] = new KZSvQuest();
            list[i].Gubun = gubun;
            list[i].Type = row.TYPE;
            list[i].TargetCount = row.TARGET_COUNT;
            list[i].MonsterId = row.MONSTER_ID;
            list[i].RewordType = row.REWORD_TYPE;
            list[i].RewordCnt = row.REWORD_CNT;
        }
    }

    public enumKZCHARACTER PlayerCharacterType
    {
        get { return _characterType; }
    }

    public KZSvCharacter PlayerCharacter
    {
        get { return GetCharacter(_characterType); }
    }

    /// <summary>
    /// Returns null for NONE, which is also the type after Init.
    /// </summary>
    public KZSvCharacter GetCharacter(enumKZCHARACTER type)
    {
        switch (type)
        {
            case enumKZCHARACTER.ZIG: return _zig;
            case enumKZCHARACTER.ZAG: return _zag;
        }

        return null;
    }

    public void SelectCharacter(enumKZCHARACTER type)
    {
        _characterType = type;
    }

    public int Coin { get { return _money.COIN; } set { _money.COIN = value; } }
    public int Gem { get { return _money.GEM; } set { _money.GEM = value; } }
    public int Potion { get { return PlayerCharacter.GetItem(enumKZItemType.POTION).Value; } set { PlayerCharacter.GetItem(enumKZItemType.POTION).Value = value; } }
    public int Zero { get { return PlayerCharacter._ingredient.ZERO; } set { PlayerCharacter._ingredient.ZERO = value; } }
    public int We01 { get { return PlayerCharacter._ingredient.WE01; } set { PlayerCharacter._ingredient.WE01 = value; } }
    public int We02 { get { return PlayerCharacter._ingredient.WE02; } set { PlayerCharacter._ingredient.WE02 = value; } }
    public int We03 { get { return PlayerCharacter._ingredient.WE03; } set { PlayerCharacter._ingredient.WE03 = value; } }
    public int He01 { get { return PlayerCharacter._ingredient.HE01; } set { PlayerCharacter._ingredient.HE01 = value; } }
    public int He02 { get { return PlayerCharacter._ingredient.HE02; } set { PlayerCharacter._ingredient.HE02 = value; } }
    public int He03 { get { return PlayerCharacter._ingredient.HE03; } set { PlayerCharacter._ingredient.HE03 = value; } }
    public int Ar01 { get { return PlayerCharacter._ingredient.AR01; } set { PlayerCharacter._ingredient.AR01 = value; } }
    public int Ar02 { get { return PlayerCharacter._ingredient.AR02; } set { PlayerCharacter._ingredient.AR02 = value; } }
    public int Ar03 { get { return PlayerCharacter._ingredient.AR03; } set { PlayerCharacter._ingredient.AR03 = value; } }
    public int At01 { get { return PlayerCharacter._ingredient.AT01; } set { PlayerCharacter._ingredient.AT01 = value; } }
    public int At02 { get { return PlayerCharacter._ingredient.AT02; } set { PlayerCharacter._ingredient.AT02 = value; } }
    public int At03 { get { return PlayerCharacter._ingredient.AT03; } set { PlayerCharacter._ingredient.AT03 = value; } }

    /// <summary>
    /// Case-sensitive; any name not in the enum gives NONE.
    /// </summary>
    public enumKZSellType ReturnSellType(string type)
    {
        enumKZSellType sellType;

        if (Enum.TryParse(type, out sellType))
            return sellType;

        return enumKZSellType.NONE;
    }

    /// <summary>
    /// A negative count subtracts with no floor at zero; types without a case, such as NONE, change
    /// nothing.
    /// </summary>
    public void TakeIngredient(enumKZSellType type, int count)
    {
        switch (type)
        {
            case enumKZSellType.COIN: Coin += count; break;
            case enumKZSellType.GEM: Gem += count; break;
            case enumKZSellType.ZERO: Zero += count; break;
            case enumKZSellType.WE01: We01 += count; break;
            case enumKZSellType.WE02: We02 += count; break;
            case enumKZSellType.WE03: We03 += count; break;
            case enumKZSellType.HE01: He01 += count; break;
            case enumKZSellType.HE02: He02 += count; break;
            case enumKZSellType.HE03: He03 += count; break;
            case enumKZSellType.AR01: Ar01 += count; break;
            case enumKZSellType.AR02: Ar02 += count; break;
            case enumKZSellType.AR03: Ar03 += count; break;
            case enumKZSellType.AT01: At01 += count; break;
            case enumKZSellType.AT02: At02 += count; break;
            case enumKZSellType.AT03: At03 += count; break;
            case enumKZSellType.EXP: TakeExp(count); break;
        }
    }

    //as ZGPlayer.Expup
    void TakeExp(int exp)
    {
        KZSvStat stat = PlayerCharacter.GetStat();
        // Level 0 or below uses the level-1 requirement.
        int maxExp = ZGDataContainer.GetExp(Mathf.Max(1, stat.LEVEL));

        // Levels up at most once per call: at level 3 with 80 of 100 EXP, gaining 50 gives level 4
        // with 30 EXP, and any excess over the next requirement stays in EXP.
        if (stat.EXP + exp >= maxExp)
        {
            stat.LEVEL++;
            stat.EXP = stat.EXP + exp - maxExp;
            // A level-up also refills HP and counts toward LEVEL_UP quests.
            PlayerCharacter.HP = PlayerCharacter.MaxHP;
            PlayerCharacter.SetQuestAdd(QUEST_TYPE.LEVEL_UP, string.Empty);
        }
        else
        {
            stat.EXP += exp;
        }
    }
}
