/*
 * Reads shop rows with an item, a count range, a group, a currency and a unit price, and GetData
 * builds one randomized offer from them. Each call rolls a count for each row, prices it and sorts
 * the rows into groups 1 to 5. It then picks one random entry from each group, so the result has
 * five entries in group order.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class KZExcelLoader_DarkShop : ZKCSVReader
{
    public List<ZGExcelData_DarkShop> _list = new List<ZGExcelData_DarkShop>();
    /// <summary>
    /// One bucket per group. GetData clears all of them at the start of every call.
    /// </summary>
    List<KZSvDarkShopData> _darkShopG1 = new List<KZSvDarkShopData>();
    List<KZSvDarkShopData> _darkShopG2 = new List<KZSvDarkShopData>();
    List<KZSvDarkShopData> _darkShopG3 = new List<KZSvDarkShopData>();
    List<KZSvDarkShopData> _darkShopG4 = new List<KZSvDarkShopData>();
    List<KZSvDarkShopData> _darkShopG5 = new List<KZSvDarkShopData>();
    public override void SetData(List<Dictionary<string, object>> data)
    {
        _list.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            // Rows with an empty item cell are skipped, and the numeric cells of every other row
            // must parse as integers.
            string code = data[i]["item"].ToString();
            if (string.IsNullOrEmpty(code))
                continue;

            ZGExcelData_DarkShop item = new ZGExcelData_DarkShop();
            item.item = data[i]["item"].ToString();
            item.min = int.Parse(data[i]["min"].ToString());
            item.max = int.Parse(data[i]["max"].ToString());
            item.group = int.Parse(data[i]["group"].ToString());
            item.money_type = data[i]["money_type"].ToString();
            item.unit_value = int.Parse(data[i]["unit_value"].ToString());
            _list.Add(item);
        }
    }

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
    /// Expects groups 1 to 5 to hold at least one row each, since one entry is taken from each
    /// group.
    /// </summary>
    public KZSvDarkShopData[] GetData()
    {
        _darkShopG1.Clear();
        _darkShopG2.Clear();
        _darkShopG3.Clear();
        _darkShopG4.Clear();
        _darkShopG5.Clear();
        for (int i = 0; i < _list.Count; i++)
        {
            
            KZSvDarkShopData item = new KZSvDarkShopData();
            item.item = _list[i].item;
            // Random.Range with int arguments excludes its upper bound, so max+1 makes max
            // reachable. Example: min 2, max 4 and unit_value 100 can roll cnt 3, giving
            // total_value 300.
            item.cnt = Random.Range(_list[i].min,_list[i].max+1);
            item.money_type = _list[i].money_type;
            item.total_value = _list[i].unit_value * item.cnt;
            // Rows whose group is outside 1 to 5 are left out of the offer.
            switch (_list[i].group)
            {
                case 1:_darkShopG1.Add(item); break;
                case 2:_darkShopG2.Add(item); break;
                case 3:_darkShopG3.Add(item); break;
                case 4:_darkShopG4.Add(item); break;
                case 5:_darkShopG5.Add(item); break;
            }
        }

        List<KZSvDarkShopData> resultList = new List<KZSvDarkShopData>();
        // Ordering by a fresh Guid for each element shuffles the group, so Take(1) yields one
        // entry chosen at random.
        List<KZSvDarkShopData> resultG1 = _darkShopG1.OrderBy(arg => System.Guid.NewGuid()).Take(1).ToList();
        List<KZSvDarkShopData> resultG2 = _darkShopG2.OrderBy(arg => System.Guid.NewGuid()).Take(1).ToList();
        List<KZSvDarkShopData> resultG3 = _darkShopG3.OrderBy(arg => System.Guid.NewGuid()).Take(1).ToList();
        List<KZSvDarkShopData> resultG4 = _darkShopG4.OrderBy(arg => System.Guid.NewGuid()).Take(1).ToList();
        List<KZSvDarkShopData> resultG5 = _darkShopG5.OrderBy(arg => System.Guid.NewGuid()).Take(1).ToList();
        resultList.Add(resultG1[0]);
        resultList.Add(resultG2[0]);
        resultList.Add(resultG3[0]);
        resultList.Add(resultG4[0]);
        resultList.Add(resultG5[0]);


        return resultList.ToArray();
    }
}

[System.Serializable]
public class ZGExcelData_DarkShop
{
    public string item = string.Empty;
    public int min=0;
    public int max=0;
    public int group=0;
    public string money_type = string.Empty;
    public int unit_value = 0;
}

/// <summary>
/// Holds the same kind of shop entry, but with item and currency typed as enumKZSellType and with a
/// group field.
/// </summary>
public class KZDarkShopData
{
    public enumKZSellType item= enumKZSellType.NONE;
    public int cnt;
    public int group;
    public enumKZSellType money_type = enumKZSellType.NONE;
    public int total_value;
}
