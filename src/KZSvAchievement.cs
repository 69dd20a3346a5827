/*
 * Holds one achievement's saved progress: the count reached and the number of reward steps already
 * claimed. It reads thresholds and rewards from the "Achivement" data table by code. Each number
 * is kept as a string passed through KZEncrypt.SetStr and read back with KZEncrypt.GetInt, and an
 * empty backing string is replaced by an encoded "0" on first read. ClearStep compares Count
 * against the table's thresholds, while RewordCoin and RewordType index the reward columns by
 * ReceiveStep.
 */
using System;
using UnityEngine;

[Serializable]
public class KZSvAchievement
{
    /// <summary>
    /// Table row whose TYPE, TARGET_ID and CODE KZSvCharacter matches when adding progress or
    /// claiming rewards.
    /// </summary>
    public ZGExcelData_Achivement data;

    string _count = string.Empty;
    string _receive = string.Empty;
    string _isPopup = string.Empty;
    
    //카운트
    public int Count
    {
        get 
        {
            if (string.IsNullOrEmpty(_count))
            {
                _count = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_count);
        }
        set { _count = KZEncrypt.SetStr(value.ToString()); }
    }

    public int ReceiveStep
    {
        get 
        {
            if (string.IsNullOrEmpty(_receive))
            {
                _receive = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_receive); 
        }
        set { _receive = KZEncrypt.SetStr(value.ToString()); }
    } 

    //과제 완료한 단계 알려줌
    public int ClearStep(string code)
    {
        int retStep = 0;

        ZGExcelData_Achivement zaData = ZGDataContainer.GetExcelData("Achivement", code, null) as ZGExcelData_Achivement;
        if (zaData == null)
        {
            ZGLog.LogError("DB is null Enchant");
            return 0;
        }

        // Counts every threshold that Count meets. For example, COUNT {10, 50, 100} with Count 60
        // gives 2, and an empty list gives 0.
        for (int i = 0; i < zaData.COUNT.Count; i++)
        {
            if (Count >= zaData.COUNT[i])
            {
                retStep++;
            }
        }
        
        return retStep;
    }

    //보상 받을 코인 수량
    public int RewordCoin(string code)
    {
        ZGExcelData_Achivement zaData = ZGDataContainer.GetExcelData("Achivement", code, null) as ZGExcelData_Achivement;
        if (zaData == null)
        {
            ZGLog.LogError("DB is null Enchant");
            return 0;
        }

        int retStep = ReceiveStep;

        // Only three reward steps are read, so once ReceiveStep reaches 3 no coin is given and
        // REWARD is not indexed.
        if (retStep >= 3)
        {
            return 0;
        }

        return zaData.REWARD[retStep];
    }

    //보상받을 아이템 타입
    public string RewordType(string code)
    {
        ZGExcelData_Achivement zaData = ZGDataContainer.GetExcelData("Achivement", code, null) as ZGExcelData_Achivement;
        if (zaData == null)
        {
            ZGLog.LogError("DB is null Enchant");
            return string.Empty;
        }

        int retStep = ReceiveStep;

        if (retStep >= 3)
        {
            return string.Empty;
        }

        return zaData.REWARD_TYPE[retStep].ToString();
    }

    public int isPopup
    {
        get 
        {
            if (string.IsNullOrEmpty(_isPopup))
            {
                _isPopup = KZEncrypt.SetStr("0");
            }
            return KZEncrypt.GetInt(_isPopup); 
        }
        set
        {
            _isPopup = KZEncrypt.SetStr(value.ToString());
        }
    } 

    //DB 참조
    public ZGExcelData_Achivement DBData(string code)
    {
        return (ZGDataContainer.GetExcelData("Achivement", code, null) as ZGExcelData_Achivement);
    }
}
