/*
 * Parses sheet rows into per-day records that each hold three type and quantity pairs. GetData
 * then returns one pair per day, chosen by a rotation number.
 */
using System.Collections.Generic;
using UnityEngine;

public class KZExcelLoader_AttendEvent1 : ZKCSVReader
{
    public List<ZGExcelData_AttendEvent1> _list = new List<ZGExcelData_AttendEvent1>();
    List<KZAttendEven1Data> _attendEvent1List = new List<KZAttendEven1Data>();
    public override void SetData(List<Dictionary<string, object>> data)
    {
        _list.Clear();
        // Rows with an empty Day are skipped. Every other row needs integer Day and Quan cells, or
        // int.Parse throws.
        for (int i = 0; i < data.Count; i++)
        {
            string day = data[i]["Day"].ToString();
            if (string.IsNullOrEmpty(day))
                continue;

            ZGExcelData_AttendEvent1 item = new ZGExcelData_AttendEvent1();
            item.NUMBER = int.Parse(data[i]["Day"].ToString());
            item.TYPE1 = GetType(data[i]["Type1"].ToString());
            item.QUAN1 = int.Parse(data[i]["Quan1"].ToString());
            item.TYPE2 = GetType(data[i]["Type2"].ToString());
            item.QUAN2 = int.Parse(data[i]["Quan2"].ToString());
            item.TYPE3 = GetType(data[i]["Type3"].ToString());
            item.QUAN3 = int.Parse(data[i]["Quan3"].ToString());
            _list.Add(item);
        }
    }

    /// <summary>
    /// Compares the name with the names of enumKZSellType values -1 through 20 and returns the
    /// first match, or NONE when no name matches.
    /// </summary>
    enumKZSellType GetType(string type)
    {
        for (int i = 0; i < 22; i++)
        {
            if (((enumKZSellType)(i - 1)).ToString().Equals(type))
            {
                return (enumKZSellType)(i - 1);
            }
        }
        return enumKZSellType.NONE;
    }

    /// <summary>
    /// Rotation 1, 2 or 3 picks that pair, and any other value, such as 0 or 4, falls back to pair
    /// 1. The working list is reused across calls, but ToArray hands out a new array each time.
    /// </summary>
    public KZAttendEven1Data[] GetData(int rotation)
    {
        _attendEvent1List.Clear();
        for (int i = 0; i < _list.Count; i++)
        {
            KZAttendEven1Data item = new KZAttendEven1Data();
            item.Day = _list[i].NUMBER;
            switch (rotation)
            {
                case 1:			item.Type = _list[i].TYPE1;		item.Quan = _list[i].QUAN1;		break;
                case 2:         item.Type = _list[i].TYPE2;     item.Quan = _list[i].QUAN2;     break;
                case 3:         item.Type = _list[i].TYPE3;     item.Quan = _list[i].QUAN3;     break;
                default:        item.Type = _list[i].TYPE1;     item.Quan = _list[i].QUAN1;     break;
            }
            _attendEvent1List.Add(item);
        }
        return _attendEvent1List.ToArray();
    }
}
public class KZAttendEven1Data
{
    public int Day;
    public enumKZSellType Type= enumKZSellType.NONE;
    public int Quan;
}
