/*
 * Stores one owned item's saved state as strings passed through KZEncrypt: code, type, counts,
 * enchant levels, grade, and bought or unlocked flags. Its row in the "Weapon" table is looked up
 * by Code and Type on every use. Enchant spends coins and raises both enchant counters, while
 * Evolution spends gems, raises the grade and resets the current enchant count. GetEquipValue
 * turns the table values and these counters into the stat bonus KZSvCharacter adds for the
 * equipped weapon, helmet or armor.
 */
using System;
using UnityEngine;

[Serializable]
public class KZSvItem
{
    string _code = string.Empty;
    string _type = string.Empty;
    string _require_Star = string.Empty;
    string _isbuy = string.Empty;
    string _isUnLock = string.Empty;
    string _value = string.Empty;
    string _enchant = string.Empty;
    string _enchantTotal = string.Empty;    
    string _currentGrade = string.Empty;

    //아이템 코드 ( 인덱스 )
    public string Code
    {
        get
        {
            // An unset code reads as empty without writing the backing field.
            if (string.IsNullOrEmpty(_code))
            {
                return string.Empty;
            }

            return KZEncrypt.GetStr(_code);
        }
        set { _code = KZEncrypt.SetStr(value.ToString()); }
    }
    
    //아이템 타입
    public string Type
    {
        get
        {
            if (string.IsNullOrEmpty(_type))
            {
                return string.Empty;
            }
            return KZEncrypt.GetStr(_type);
        }
        set { _type = KZEncrypt.SetStr(value.ToString()); }
    }

    public int Require_Star
    {
        get 
        {
            if (string.IsNullOrEmpty(_require_Star))
            {
                _require_Star = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_require_Star);
        }
        set { _require_Star = KZEncrypt.SetStr(value.ToString()); }
    }

    //구매여부
    public bool isBuy
    {
        get
        {
            // Only a decoded "true" counts; an unset field or any other text reads as false.
            if (string.IsNullOrEmpty(_isbuy))
            {
                return false;
            }

            if (KZEncrypt.GetStr(_isbuy) == "true")
            {
                return true;
            }

            return false;
        }
        set
        {
            if (value)
            {
                _isbuy = KZEncrypt.SetStr("true");
            }
            else
            {
                _isbuy = KZEncrypt.SetStr("false");
            }
        }
    }

    //잠금 풀리기
    public bool isUnlock
    {
        get
        {
            if (string.IsNullOrEmpty(_isUnLock))
            {
                return false;
            }
            
            if (KZEncrypt.GetStr(_isUnLock) == "true")
            {
                return true;
            }
            
            return false;
        }
        set
        {
            if (value)
            {
                _isUnLock = KZEncrypt.SetStr("true");
            }
            else
            {
                _isUnLock = KZEncrypt.SetStr("false");
            }
        }
    }
    
    
    //아이템 획득 갯수
    public int Value
    {
        get
        {
            if (string.IsNullOrEmpty(_value))
            {
                _value = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_value);
        }
        set { _value = KZEncrypt.SetStr(value.ToString()); }
    }
    
    /// <summary>
    /// EnchantValue counts enchants since the last evolution and is reset by Evolution.
    /// EnchantValueTotal keeps counting, so enchant cost and equip value keep rising across grades.
    /// </summary>
    public int EnchantValue
    {
        get 
        {
            if (string.IsNullOrEmpty(_enchant))
            {
                _enchant = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_enchant);
        }
        set { _enchant = KZEncrypt.SetStr(value.ToString()); }
    }

    public int EnchantValueTotal
    {
        get 
        {
            if (string.IsNullOrEmpty(_enchantTotal))
            {
                _enchantTotal = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_enchantTotal); 
        }
        set { _enchantTotal = KZEncrypt.SetStr(value.ToString()); }
    }
    
    public bool Enchant(Action fail, Transform effectTrs)
    {
        bool retBool = false;

        ZGExcelData_Item zitem = ZGDataContainer.GetExcelData("Weapon", Code, Type) as ZGExcelData_Item;
        // A missing table row only logs and returns false, without calling fail.
        if (zitem == null)
        {
            ZGLog.LogError("DB is null Enchant");
        }
        else
        {
            KZPlayerData _playerData = KZPlayerData.GetInstance();
            // Cost grows with total enchants: COIN 100, COIN_INC 20 and 3 earlier enchants cost
            // 160. With exactly 160 coins the enchant still succeeds.
            if ((_playerData.Coin - (zitem.COIN + (zitem.COIN_INC * EnchantValueTotal))) >= 0)
            {
                _playerData.Coin -= (zitem.COIN + (zitem.COIN_INC * EnchantValueTotal));

                EnchantValue++;
                EnchantValueTotal++;

                KZUIEffect.instance.Enchant(effectTrs);

                retBool = true;

                ZGSoundMgr.PlaySound("UI_Enchant");
            }
            else if (fail != null)
            {
                fail();
            }
        }

        return retBool;
    }

    public bool Evolution(Action failbyGem, Transform effectTrs)
    {
        bool retBool = false;

        ZGExcelData_Item zitem = ZGDataContainer.GetExcelData("Weapon", Code, Type) as ZGExcelData_Item;
        if (zitem == null)
        {
            ZGLog.LogError("DB is null Evolution");
        }
        else
        {
            KZPlayerData _playerData = KZPlayerData.GetInstance();

            // Gem cost uses the grade before it is raised. STONE 5 and STONE_INC 3 at grade 3 cost
            // 11, and grade 1 costs just STONE.
            if ((_playerData.Gem - (zitem.STONE + (zitem.STONE_INC * (CurrentGrade - 1)))) >= 0)
            {
                _playerData.Gem -= (zitem.STONE + (zitem.STONE_INC * (CurrentGrade - 1)));
                // Resetting the per-grade enchant count makes isEvolution false again until ten
                // more enchants.
                EnchantValue = 0;
                CurrentGrade++;

                KZUIEffect.instance.Evolution(effectTrs);
                
                retBool = true;
                ZGSoundMgr.PlaySound("UI_Enchant");
            }
            else if (failbyGem != null)
            {
                failbyGem();
            }
        }

        return retBool;
    }

    public int CurrentGrade
    {
        get
        {
            if (string.IsNullOrEmpty(_currentGrade))
            {
                // Grades start at 1, which is why the cost and value formulas subtract 1.
                _currentGrade = KZEncrypt.SetStr("1");
            }

            return KZEncrypt.GetInt(_currentGrade);
        }
        set
        {
            _currentGrade = KZEncrypt.SetStr(value.ToString());
        }
    }
    
    public bool isEvolution
    {
        // Ten enchants at the current grade allow evolution.
        get { return EnchantValue >= 10; }
    }
    
    public bool isEnchantMax()
    {
        ZGExcelData_Item zitem = ZGDataContainer.GetExcelData("Weapon", Code, Type) as ZGExcelData_Item;
        if (zitem == null)
        {
            ZGLog.LogError("DB is null Evolution");
            return false;
        }

        // Counts as maximum only at the table's MAX_GRADE with exactly ten enchants at that grade.
        if (CurrentGrade == zitem.MAX_GRADE && EnchantValue == 10)
        {
            return true;
        }
        return false;
    }

    public int GetEquipValue()
    {
        ZGExcelData_Item zitem = ZGDataContainer.GetExcelData("Weapon", Code, Type) as ZGExcelData_Item;
        if (zitem == null)
        {
            ZGLog.LogError("DB is null Enchant");
            // A missing row yields 1 rather than 0.
            return 1;
        }

        // For example, DAMAGE 50, ENCHANT_VALUE 2, 12 total enchants, EVOL_VALUE 10 and grade 2
        // give 50 + 24 + 10 = 84.
        return zitem.DAMAGE + ((zitem.ENCHANT_VALUE * EnchantValueTotal) + (zitem.EVOL_VALUE * (CurrentGrade - 1)));
    }

    //DB 참조 
    public ZGExcelData_Item DBData
    {
        get
        {
            // Looked up fresh on each access and null when no row matches. Callers in
            // KZSvCharacter check for that.
            return (ZGDataContainer.GetExcelData("Weapon", Code, Type) as ZGExcelData_Item);
        }
    }

    public int GetConsume()
    {
        // The consumable count is the same Value field as the acquired count.
        return Value;
    }
}
