/*
 * Keeps one player's saved game state: map and stage progress, level stats, owned items per slot
 * type, the equipped item in each slot, achievement and quest progress, and the last login day.
 * Scalar progress values are stored as KZEncrypt strings that read as 1 until first written.
 * Equipping works by code: the SetCurrent methods search a slot's list and keep the match as the
 * current item, which GetItem then returns. Every stat total first copies the five equipped items
 * into the shared _itemList buffer, then sums their skill values with GetValueToType before
 * handing them to KZCalculation. Achievement and quest counters are raised by type and target and
 * ignored during the lobby tutorial.
 */
using UnityEngine;
using System;

[Serializable]
public class KZSvCharacter
{
    public const int DBWeaponCount = 128;
    public const int DBHelmetCount = 128;
    public const int DBArmorCount = 128;
    public const int DBArtifactCount = 256;

    public const int AchiveCount = 300;
    /// <summary>
    /// Fixed 300 slots filled elsewhere. Every loop over it skips null entries, and each entry's
    /// data must be set before matching.
    /// </summary>
    public KZSvAchievement[] _achieveList = new KZSvAchievement[AchiveCount];

    public const int QuestCount = 5;

    public bool _isPlay;

    /// <summary>
    /// These map and stage values, like the stage level fields below, read as 1 until first
    /// written.
    /// </summary>
    string _currentMap = string.Empty;
    string _lastMap = string.Empty;

    string _currentStage = string.Empty;
    string _lastStage = string.Empty;

    string _currentStageLevel = string.Empty;
    string _lastStageLevel = string.Empty;

    KZSvStat _stats = new KZSvStat();
    /// <summary>
    /// Per-map records are created on demand by GetMap. Slots never requested stay null and add
    /// nothing to totalGradeCount.
    /// </summary>
    KZSvMap[] _mapInfo = new KZSvMap[128];

    //DB
    public KZSvingredient _ingredient = new KZSvingredient();

    public KZSvItem[] _weaponList = new KZSvItem[DBWeaponCount];
    /// <summary>
    /// Starts as an empty item, so GetItem returns a non-null object before anything is equipped.
    /// The same holds for the other current-item fields.
    /// </summary>
    KZSvItem _currentWeapon = new KZSvItem();

    public KZSvItem[] _helmetList = new KZSvItem[DBHelmetCount];
    KZSvItem _currentHelmet = new KZSvItem();

    public KZSvItem[] _armorList = new KZSvItem[DBArmorCount];
    KZSvItem _currentArmor = new KZSvItem();

    public KZSvItem[] _artifactList = new KZSvItem[DBArtifactCount];
    KZSvItem _currentArtifact1 = new KZSvItem();
    KZSvItem _currentArtifact2 = new KZSvItem();

    KZSvItem _potion = new KZSvItem();


    KZSvAchievement _achievement = new KZSvAchievement();

    
    //퀘스트 데이터
    KZSvQuest _quest = new KZSvQuest();
    /// <summary>
    /// Both quest lists get the same progress from SetQuestAdd.
    /// </summary>
    public KZSvQuest[] _dquestList = new KZSvQuest[QuestCount];
    public KZSvQuest[] _wquestList = new KZSvQuest[QuestCount];

    DateTime _lastLogin = DateTime.MinValue;

    /// <summary>
    /// Scratch buffer refilled before each stat calculation in the fixed order weapon, helmet,
    /// armor, artifact 1, artifact 2. MaxHP, TotalAttack and TotalDefence read their flat bonus
    /// from index 1, 0 and 2 respectively.
    /// </summary>
    KZSvItem[] _itemList = new KZSvItem[5];

    //-피버모드 관련
    public KZSvFeverData[] _feverData = new KZSvFeverData[6];
    
    public int CurrentMap
    {
        get 
        {
            if (string.IsNullOrEmpty(_currentMap))
            {
                _currentMap = KZEncrypt.SetStr("1");
            }

            return KZEncrypt.GetInt(_currentMap); 
        }
        set { _currentMap = KZEncrypt.SetStr(value.ToString()); }
    }

    public int LastMap
    {
        get 
        {
            if (string.IsNullOrEmpty(_lastMap))
            {
                _lastMap = KZEncrypt.SetStr("1");
            }

            return KZEncrypt.GetInt(_lastMap); 
        }
        set { _lastMap = KZEncrypt.SetStr(value.ToString()); }
    }

    public int CurrentStage
    {
        get
        {
            if (string.IsNullOrEmpty(_currentStage))
            {
                _currentStage = KZEncrypt.SetStr("1");
            }

            return KZEncrypt.GetInt(_currentStage);
        }
        set { _currentStage = KZEncrypt.SetStr(value.ToString()); }
    }

    public int LastStage
    {
        get
        {
            if (string.IsNullOrEmpty(_lastStage))
            {
                _lastStage = KZEncrypt.SetStr("1");
            }
            return KZEncrypt.GetInt(_lastStage);
        }
        set { _lastStage = KZEncrypt.SetStr(value.ToString()); }
    }

    public int CurrentStageLevel
    {
        get
        {
            if (string.IsNullOrEmpty(_currentStageLevel))
            {
                _currentStageLevel = KZEncrypt.SetStr("1");
            }

            return KZEncrypt.GetInt(_currentStageLevel);
        }
        set { _currentStageLevel = KZEncrypt.SetStr(value.ToString()); }
    }

    public int LastStageLevel
    {
        get
        {
            if (string.IsNullOrEmpty(_lastStageLevel))
            {
                _lastStageLevel = KZEncrypt.SetStr("1");
            }
            return KZEncrypt.GetInt(_lastStageLevel);
        }
        set { _lastStageLevel = KZEncrypt.SetStr(value.ToString()); }
    }

                
    //스탯
    public KZSvStat GetStat()
    {
        return _stats;
    }
    
    //히트포인트
    public int HP
    {
        // Current HP lives in the stats record, while MaxHP is computed separately from level and
        // equipment.
        get { return _stats.HITPOINT; }
        set { _stats.HITPOINT = value; }
    }
    
    //맥시멈 히트포인트
    public int MaxHP
    {
        // Base HP comes from the level and the flat bonus from the equipped helmet's equip value.
        // The percent is the sum of HP_INC skills over all five equipped items.
        get
        {
            _itemList[0] = GetItem(enumKZItemType.WEAPON);
            _itemList[1] = GetItem(enumKZItemType.HELMET);
            _itemList[2] = GetItem(enumKZItemType.ARMOR);
            _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
            _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);
            
            var plusPoint = (_itemList[1] != null) ? _itemList[1].GetEquipValue() : 0;

            var percent = GetValueToType(_itemList, ITEM_SKILL.HP_INC);
            
            return KZCalculation.GetPlayerTotalHP(KZCalculation.GetPlayerHP(_stats.LEVEL), plusPoint, percent);
        }
    }
    
    //맵 정보
    public KZSvMap GetMap(int map)
    {
        // Any index outside 0 to 127 falls back to whatever is stored in slot 0.
        if (map < 0 || map >= _mapInfo.Length)
        {
            return _mapInfo[0];
        }

        // Creating the record here means later calls for the same map get the same instance.
        if (_mapInfo[map] == null)
        {
            _mapInfo[map] = new KZSvMap();
        }

        return _mapInfo[map];
    }

    /// <summary>
    /// Sums the grade totals of every map that has a record; each of those in turn adds up the
    /// three difficulty grades of its stages.
    /// </summary>
    public int totalGradeCount
    {
        get
        {
            int getGrade = 0;
            for (int i = 0; i < _mapInfo.Length; i++)
            {
                if (_mapInfo[i] != null)
                {
                    getGrade += _mapInfo[i]._totalGradeCount;
                }
            }

            return getGrade;
        }
    }

    //무기 리스트
    public KZSvItem[] WeaponList
    {
        get { return _weaponList; }
    }
    
    //투구 리스트
    public KZSvItem[] HelmetList
    {
        get { return _helmetList; }
    }
    
    //갑옷 리스트
    public KZSvItem[] ArmorList
    {
        get { return _armorList; }
    }
    
    //부적 리스트
    public KZSvItem[] ArtifactList
    {
        get { return _artifactList; }
    }

    //현재 선택된 아이템 설정
    public KZSvItem SetCurrentItem(string code, enumKZItemType type)
    {   
        KZSvItem retItem = null;
            
        // POTION and any other type match no case, so nothing changes and null is returned.
        switch (type)
        {
        case enumKZItemType.WEAPON:
            retItem = SetCurrentWeapon(code);
            break;
            
        case enumKZItemType.HELMET:
            retItem = SetCurrentHelmet(code);
            break;
            
        case enumKZItemType.ARMOR:
            retItem = SetCurrentArmor(code);
            break;
        
        case enumKZItemType.ARTIFACT1:
            retItem = SetCurrentArtifact1(code);
            break;
            
        case enumKZItemType.ARTIFACT2:
            retItem = SetCurrentArtifact2(code);
            break;
        }
        
        return retItem;
    }
    
    //현재 선택된 무기 설정
    public KZSvItem SetCurrentWeapon(string code)
    {
        // Scans the whole list, so with duplicate codes the last match wins. With no match, the
        // current weapon is left as is and returned.
        for (int i = 0; i < _weaponList.Length; i++)
        {   
            if (_weaponList[i] != null && _weaponList[i].Code.Equals(code))
            {
                _currentWeapon = _weaponList[i];
            }
        }
        
        return _currentWeapon;
    }
    
    //현재 선택된 투구 설정
    public KZSvItem SetCurrentHelmet(string code)
    {
        for (int i = 0; i < _helmetList.Length; i++)
        {
            if (_helmetList[i] != null && _helmetList[i].Code.Equals(code))
            {
                _currentHelmet = _helmetList[i];
            }
        }
        
        return _currentHelmet;
    }
    
    //현재 선택된 갑옷 설정
    public KZSvItem SetCurrentArmor(string code)
    {
        for (int i = 0; i < _armorList.Length; i++)
        {
            if (_armorList[i] != null && _armorList[i].Code.Equals(code))
            {
                _currentArmor = _armorList[i];
            }
        }
        
        return _currentArmor;
    }
    
    //현재 선택된 부적 설정
    public KZSvItem SetCurrentArtifact1(string code)
    {
        // Both artifact slots search the same list, so one item can be equipped in both.
        for (int i = 0; i < _artifactList.Length; i++)
        {
            if (_artifactList[i] != null && _artifactList[i].Code.Equals(code))
            {
                _currentArtifact1 = _artifactList[i];
            }
        }
        
        return _currentArtifact1;
    }

    public KZSvItem SetCurrentArtifact2(string code)
    {
        for (int i = 0; i < _artifactList.Length; i++)
        {
            if (_artifactList[i] != null && _artifactList[i].Code.Equals(code))
            {
                _currentArtifact2 = _artifactList[i];
            }
        }

        return _currentArtifact2;
    }

    //해당 아이템 얻기
    public KZSvItem GetItem(enumKZItemType type)
    {
        // POTION returns the stored potion item; only unlisted types give null.
        switch (type)
        {
        case enumKZItemType.WEAPON:
            return _currentWeapon;
            
        case enumKZItemType.HELMET:
            return _currentHelmet;
            
        case enumKZItemType.ARMOR:
            return _currentArmor;
        
        case enumKZItemType.ARTIFACT1:
            return _currentArtifact1;

        case enumKZItemType.ARTIFACT2:
            return _currentArtifact2;

        case enumKZItemType.POTION:
            return _potion;

        default:
            return null;
        }
    }
    

    //도전과제 데이터셋
    public void SetAchievementAdd(ACHIVEMENT_TYPE type, string targetID, int Count)
    {
        // 튜토리얼 도중일 경우 미션에 영향 x
        if (KZTutorialLobby.isTutorial)
        {
            return;
        }

        // A null target never adds progress, even for entries whose TARGET_ID holds null.
        if(targetID == null)
            return;

        for (int i = 0; i < _achieveList.Length; i++)
        {
            if (_achieveList[i] != null && type == _achieveList[i].data.TYPE)
            {
                // Adds once per equal TARGET_ID entry, so an id listed twice adds Count twice. For
                // example, {"A", "A"} with Count 3 adds 6.
                for (int j = 0; j < _achieveList[i].data.TARGET_ID.Length; j++)
                {
                    if (targetID == _achieveList[i].data.TARGET_ID[j])
                    {
                        _achieveList[i].Count += Count;
                    }
                }
            }
        }
    }
    
    public void SetAchievementAdd(ACHIVEMENT_TYPE type, string targetID)
    {
        // Only this overload, not the one taking a count, also forwards progress to quests. KILL
        // goes to kill quests with the monster id, and ENCHANT goes to enchant quests with an
        // empty id, which only quests without a MonsterId accept.
        SetAchievementAdd(type, targetID, 1);

        if (type == ACHIVEMENT_TYPE.KILL)
        {
            SetQuestAdd(QUEST_TYPE.KILL_MONSTER, targetID);
        }
        else if (type == ACHIVEMENT_TYPE.ENCHANT)
        {
            SetQuestAdd(QUEST_TYPE.ENCHANT_ITEM, string.Empty);
        }
    }

    public void SetAchieveReceive(string code)
    {
        for (int i = 0; i < _achieveList.Length; i++)
        {
            if (_achieveList[i] != null && code == _achieveList[i].data.CODE)
            {
                // There is no upper bound here; RewordCoin and RewordType return nothing once the
                // step reaches 3.
                _achieveList[i].ReceiveStep++;
            }
        }
    }

    public KZSvAchievement GetAchieve(string code)
    {
        KZSvAchievement retAchieve = null;
        
        // The last matching entry wins, and the result is null when no entry has this code.
        for (int i = 0; i < _achieveList.Length; i++)
        {
            if (_achieveList[i] != null && code == _achieveList[i].data.CODE)
            {
                retAchieve = _achieveList[i];
            }
        }
        return retAchieve;
    }
    
    public KZSvAchievement[] GetAchievement
    {
        get { return _achieveList; }
    }
    
    public void SetQuestAdd(QUEST_TYPE type, string monsterID, int Count)
    {
        // 튜토리얼 도중일 경우 미션에 영향 x
        if (KZTutorialLobby.isTutorial)
        {
            return;
        }

        // The tutorial check above covers both lists, and the same Count is added to each.
        SetQuest(_dquestList, type, monsterID, Count);
        SetQuest(_wquestList, type, monsterID, Count);
    }
    
    public void SetQuestAdd(QUEST_TYPE type, string monsterID)
    {
        SetQuestAdd(type, monsterID, 1);
    }

    void SetQuest(KZSvQuest[] questList, QUEST_TYPE type, string monsterID, int Count)
    {
        for (int i = 0; i < questList.Length; i++)
        {
            // Quest Type is a string compared with the enum name. A quest with no MonsterId counts
            // every target; otherwise the id must match exactly.
            if (questList[i] != null && type.ToString() == questList[i].Type)
            {
                if (string.IsNullOrEmpty(questList[i].MonsterId))
                {
                    questList[i].Count += Count;
                }
                else if (monsterID == questList[i].MonsterId)
                {
                    questList[i].Count += Count;
                }
            }
        }
    }


    public string LastLogin
    {
        get
        {
            // A never-set time shows "-". Otherwise month and day are zero-padded, so month 3 and
            // day 5 give "03" and "05", while the year is printed as is.
            if (_lastLogin == DateTime.MinValue)
            {
                return "-";
            }

            return string.Format("{0}-{1}-{2}",
                                 _lastLogin.Year,
                                 _lastLogin.Month.ToString("D2"),
                                 _lastLogin.Day.ToString("D2"));
        }
    }

    public void SetLastLogin()
    {
        // DateTime.Today is the local date at midnight, so only the day is kept.
        _lastLogin = DateTime.Today;
    }


    public int TotalAttack()
    {
        //공격력 총 합계 = 스테이터스에 붙은 값 + 공격력 옵션 + 공격력 퍼센트 옵션
        
        _itemList[0] = GetItem(enumKZItemType.WEAPON);
        _itemList[1] = GetItem(enumKZItemType.HELMET);
        _itemList[2] = GetItem(enumKZItemType.ARMOR);
        _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
        _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);
        
        // The flat attack bonus is the equipped weapon's equip value. The percent part is the sum
        // of ATT_INC skills over all five items, and 0 is passed as the third argument.
        var plusPoint = (_itemList[0] != null) ? _itemList[0].GetEquipValue() : 0;

        var equip = GetValueToType(_itemList, ITEM_SKILL.ATT_INC);
        
        return KZCalculation.GetPlayerTotalAtt(_stats.DAMAGE, plusPoint, 0, equip);
    }
    
    public int TotalDefence()
    {
        //방어력 총 합계 = 스테이터스에 붙은 값 + 방어력 옵션 + 방어력 퍼센트 옵션
        
        _itemList[0] = GetItem(enumKZItemType.WEAPON);
        _itemList[1] = GetItem(enumKZItemType.HELMET);
        _itemList[2] = GetItem(enumKZItemType.ARMOR);
        _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
        _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);
        
        // The flat defence bonus comes from the equipped armor, and the percent part sums ARM_INC
        // skills.
        var plusPoint = (_itemList[2] != null) ? _itemList[2].GetEquipValue() : 0;

        var equip = GetValueToType(_itemList, ITEM_SKILL.ARM_INC);
        
        return KZCalculation.GetPlayerTotalDef(_stats.DEFENCE, plusPoint, 0, equip);
    }
    
    public float TotalResistance()
    {
        _itemList[0] = GetItem(enumKZItemType.WEAPON);
        _itemList[1] = GetItem(enumKZItemType.HELMET);
        _itemList[2] = GetItem(enumKZItemType.ARMOR);
        _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
        _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);

        // Plain sum of MAC_DEC skill values across the five equipped items, with no base value.
        return GetValueToType(_itemList, ITEM_SKILL.MAC_DEC);
    }

    public float TotalArrowDefence()
    {
        _itemList[0] = GetItem(enumKZItemType.WEAPON);
        _itemList[1] = GetItem(enumKZItemType.HELMET);
        _itemList[2] = GetItem(enumKZItemType.ARMOR);
        _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
        _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);

        // Same summing as TotalResistance, for ARW_DEC.
        return GetValueToType(_itemList, ITEM_SKILL.ARW_DEC);
    }

    public int GetSkillValue100(ITEM_SKILL type)
    {
        _itemList[0] = GetItem(enumKZItemType.WEAPON);
        _itemList[1] = GetItem(enumKZItemType.HELMET);
        _itemList[2] = GetItem(enumKZItemType.ARMOR);
        _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
        _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);

        // Scales by 100 and truncates toward zero, so a summed 0.255 becomes 25.
        return (int)(GetValueToType(_itemList, type) * 100.0f);
    }

    public float GetSkillValue(ITEM_SKILL type)
    {
        _itemList[0] = GetItem(enumKZItemType.WEAPON);
        _itemList[1] = GetItem(enumKZItemType.HELMET);
        _itemList[2] = GetItem(enumKZItemType.ARMOR);
        _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
        _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);

        return GetValueToType(_itemList, type);
    }

    public float PotionPercent()
    {
        // 0.3 is the floor, and the result is the largest POT_INC value among equipped items, not
        // their sum. For example, values 0.2 and 0.5 give 0.5, and 0.2 alone gives 0.3.
        float equip = 0.3f;

        _itemList[0] = GetItem(enumKZItemType.WEAPON);
        _itemList[1] = GetItem(enumKZItemType.HELMET);
        _itemList[2] = GetItem(enumKZItemType.ARMOR);
        _itemList[3] = GetItem(enumKZItemType.ARTIFACT1);
        _itemList[4] = GetItem(enumKZItemType.ARTIFACT2);
        
        for (int i = 0; i < _itemList.Length; i++)
        {
            if (_itemList[i].DBData != null)
            {
                // As in GetValueToType, the second skill is read only when the first is not
                // POT_INC.
                if (_itemList[i].DBData.SKILL_1_TYPE == ITEM_SKILL.POT_INC)
                {
                    equip = Mathf.Max(equip, _itemList[i].DBData.SKILL1_VALUE);
                }
                else if (_itemList[i].DBData.SKILL_2_TYPE == ITEM_SKILL.POT_INC)
                {
                    equip = Mathf.Max(equip, _itemList[i].DBData.SKILL2_VALUE);
                }
            }
        }
        
        return equip;
    }
    
    /// <summary>
    /// Sums over the five slots the caller has just written into _itemList, skipping empty slots
    /// and items with no table row.
    /// </summary>
    float GetValueToType(KZSvItem[] item, ITEM_SKILL skillType)
    {
        float percent = 0;

        for (int i = 0; i < _itemList.Length; i++)
        {
            if (_itemList[i] != null && _itemList[i].DBData != null)
            {
                // Each item contributes at most one value, because the second skill counts only
                // when the first is of a different type. An item with ATT_INC 0.1 and ATT_INC 0.2
                // adds 0.1.
                if (_itemList[i].DBData.SKILL_1_TYPE == skillType)
                {
                    percent += _itemList[i].DBData.SKILL1_VALUE;
                }
                else if (_itemList[i].DBData.SKILL_2_TYPE == skillType)
                {
                    percent += _itemList[i].DBData.SKILL2_VALUE;
                }
            }
        }
        
        return percent;
    }
}
