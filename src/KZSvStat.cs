/*
 * Keeps a player's level, experience and current hit points as KZEncrypt strings; level reads as 1
 * and the others as 0 until set. Attack and defence are not stored but recomputed from the level
 * by KZCalculation on every read.
 */
using UnityEngine;

[System.Serializable]
public class KZSvStat
{
    string _level = string.Empty;
    string _expPoint = string.Empty;
    string _hitPoint = string.Empty;
    
    //레벨
    public int LEVEL
    {
        get 
        {
            if (string.IsNullOrEmpty(_level))
            {
                _level = KZEncrypt.SetStr("1");
            }

            return KZEncrypt.GetInt(_level);
            }
        set { _level = KZEncrypt.SetStr(value.ToString()); }
    }
    
    //경험치
    public int EXP
    {
        get 
        {
            if (string.IsNullOrEmpty(_expPoint))
            {
                _expPoint = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_expPoint);
        }
        set { _expPoint = KZEncrypt.SetStr(value.ToString()); }
    }
    
    //공격력
    public int DAMAGE
    {
        get
        {
            return KZCalculation.GetPlayerAtt(LEVEL);
        }
    }

    //방어력
    public int DEFENCE
    {
        get
        {
            return KZCalculation.GetPlayerDef(LEVEL);
        }
    } 

    //히트포인트
    public int HITPOINT
    {
        // Current HP reads 0 until written, so a new record starts at zero HP rather than at the
        // maximum.
        get 
        {
            if (string.IsNullOrEmpty(_hitPoint))
            {
                _hitPoint = KZEncrypt.SetStr("0");
            }

            return KZEncrypt.GetInt(_hitPoint); 
        }
        set { _hitPoint = KZEncrypt.SetStr(value.ToString()); }
    }
}
