/*
 * Parses sheet rows with Code, Type and Text cells into ZGExcelData_Cartoon records. GetData
 * copies those records, in the same order, into new KZCartoonData objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class KZExcelLoader_Cartoon : ZKCSVReader
{
    public List<ZGExcelData_Cartoon> _list = new List<ZGExcelData_Cartoon>();
    List<KZCartoonData> _CartoonList = new List<KZCartoonData>();
    public override void SetData(List<Dictionary<string, object>> data)
    {
        _list.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            // Rows with an empty Code are skipped, so every stored record has a code.
            string code = data[i]["Code"].ToString();
            if (string.IsNullOrEmpty(code))
                continue;

            ZGExcelData_Cartoon item = new ZGExcelData_Cartoon();
            item.CODE = data[i]["Code"].ToString();
            item.TYPE = data[i]["Type"].ToString();
            item.TEXT = data[i]["Text"].ToString();
            _list.Add(item);
        }
    }

    /// <summary>
    /// Builds fresh objects on every call, so changes a caller makes never reach _list. The working
    /// list is reused, but the returned array is new.
    /// </summary>
    public KZCartoonData[] GetData()
    {
        _CartoonList.Clear();
        for (int i = 0; i < _list.Count; i++)
        {
            KZCartoonData item = new KZCartoonData();
            item.Code = _list[i].CODE;
            item.Type = _list[i].TYPE;
            item.Text = _list[i].TEXT;
            _CartoonList.Add(item);
        }
        return _CartoonList.ToArray();
    }
}
public class KZCartoonData
{
    public string Code = string.Empty;
    public string Type = string.Empty;
    public string Text = string.Empty;
}
