/*
 * Loads boss skill rows from a sheet into KZExcelLoader_BossSKillData records and hands out copies
 * of the rows for one target. SetData rebuilds the whole list from the parsed table. Find filters
 * that list by Target and returns fresh copies, so callers can change what they get without
 * touching the stored table.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class KZExcelLoader_BossSKillData
{
    /// <summary>
    /// SetData reads these values from the sheet by their exact names.
    /// </summary>
    public enum PLAY_TYPE
    {
        TimeSec,
        HPUp,
        HPDown,
        HitCount,
        ViewOut,

    }
    public PLAY_TYPE PlayType;
    public string ID = string.Empty;
    public string Target = string.Empty;
    public string AnimationName = string.Empty;
    public string Parent = string.Empty;
    public string Next = string.Empty;
    public float PlayValue;
    public float PlayPercent;
    public float Distance;
    public bool BackMoving;
    public bool RePlay;
    public float CoolTime;


    /// <summary>
    /// Writes every field of this record into dest, overwriting whatever dest held.
    /// </summary>
    public void Copy(KZExcelLoader_BossSKillData dest)
    {
        dest.ID = this.ID;
        dest.Target = this.Target;
        dest.PlayType = this.PlayType;
        dest.PlayValue = this.PlayValue;
        dest.PlayPercent = this.PlayPercent;
        dest.AnimationName = this.AnimationName;
        dest.BackMoving = this.BackMoving;
        dest.RePlay = this.RePlay;
        dest.CoolTime = this.CoolTime;
        dest.Distance = this.Distance;
        dest.Parent = this.Parent;
        dest.Next = this.Next;
    }
}

public class KZExcelLoader_BossSKill : ZKCSVReader
{
    /// <summary>
    /// Public list that SetData fills and Find reads.
    /// </summary>
    public List<KZExcelLoader_BossSKillData> _bossSkillDataList = new List<KZExcelLoader_BossSKillData>();
    List<KZExcelLoader_BossSKillData> _getList = new List<KZExcelLoader_BossSKillData>();

    public override void SetData(List<Dictionary<string, object>> data)
    {
        _bossSkillDataList.Clear();

        for (int i = 0; i < data.Count; i++)
        {
            KZExcelLoader_BossSKillData item = new KZExcelLoader_BossSKillData();

            // Rows with an empty ID are skipped before any other cell is read.
            string number = data[i]["ID"].ToString();
            if (string.IsNullOrEmpty(number))
                continue;

            item.ID = data[i]["ID"].ToString();
            item.Target = data[i]["TARGET"].ToString();
            item.Next = data[i]["Next"].ToString();
            item.Parent = data[i]["Parent"].ToString();

            // PlayType text that matches no enum name leaves the default TimeSec, the first
            // member.
            string playType = data[i]["PlayType"].ToString();

            if (KZExcelLoader_BossSKillData.PLAY_TYPE.TimeSec.ToString().Equals(playType))
            {
                item.PlayType = KZExcelLoader_BossSKillData.PLAY_TYPE.TimeSec;
            }
            else if (KZExcelLoader_BossSKillData.PLAY_TYPE.HPUp.ToString().Equals(playType))
            {
                item.PlayType = KZExcelLoader_BossSKillData.PLAY_TYPE.HPUp;
            }
            else if (KZExcelLoader_BossSKillData.PLAY_TYPE.HPDown.ToString().Equals(playType))
            {
                item.PlayType = KZExcelLoader_BossSKillData.PLAY_TYPE.HPDown;
            }
            else if (KZExcelLoader_BossSKillData.PLAY_TYPE.HitCount.ToString().Equals(playType))
            {
                item.PlayType = KZExcelLoader_BossSKillData.PLAY_TYPE.HitCount;
            }
            else if (KZExcelLoader_BossSKillData.PLAY_TYPE.ViewOut.ToString().Equals(playType))
            {
                item.PlayType = KZExcelLoader_BossSKillData.PLAY_TYPE.ViewOut;
            }


            // PlayPercent, CoolTime and Distance go through double.Parse, so an empty cell throws.
            // Only PlayValue treats an empty cell as 0.
            item.PlayPercent = (float)double.Parse(data[i]["PlayPercent"].ToString());
            item.AnimationName = data[i]["Animation"].ToString();
            // A cell of o or O, compared after ToUpper, means true. Anything else, including an
            // empty cell, means false.
            item.BackMoving = data[i]["BackMoving"].ToString().ToUpper().Equals("O") ? true : false;
            item.PlayValue = float.Parse(string.IsNullOrEmpty(data[i]["PlayValue"].ToString()) ? "0" : data[i]["PlayValue"].ToString());
            item.RePlay = data[i]["RePlay"].ToString().ToUpper().Equals("O") ? true : false;
            item.CoolTime = (float)double.Parse(data[i]["CoolTime"].ToString());
            item.Distance = (float)double.Parse(data[i]["Distance"].ToString());
            _bossSkillDataList.Add(item);
        }
    }

    /// <summary>
    /// Matching is an exact, case-sensitive comparison of Target with monsterCode, and no match
    /// gives an empty array. _getList is reused, but the returned array is new on each call.
    /// </summary>
    public KZExcelLoader_BossSKillData[] Find(string monsterCode)
    {
        _getList.Clear();
        for (int i = 0; i < _bossSkillDataList.Count; i++)
        {
            KZExcelLoader_BossSKillData item = new KZExcelLoader_BossSKillData();
            if (_bossSkillDataList[i].Target.Equals(monsterCode))
            {
                _bossSkillDataList[i].Copy(item);
                _getList.Add(item);
            }
        }
        return _getList.ToArray();
    }
}
