/*
 * Builds a popup-style table keyed by ID from loaded rows, replacing earlier data; Find returns
 * the default value for an unknown ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class KZExcelLoader_Popup : ZKCSVReader
{
    Dictionary<string, tagKZPopupData> _list = new Dictionary<string, tagKZPopupData>();

    public override void SetData(List<Dictionary<string, object>> data)
    {
        _list.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            string id = data[i]["ID"].ToString();
            // Rows with an empty ID are skipped, and a repeated ID keeps its last row.
            if (string.IsNullOrEmpty(id))
                continue;

            tagKZPopupData item = new tagKZPopupData();
            item.Style = (eumPopupStyle)System.Enum.Parse(typeof(eumPopupStyle), data[i]["Style"].ToString());
            _list[id] = item;
        }
    }

    public tagKZPopupData Find(string id)
    {
        tagKZPopupData item;
        _list.TryGetValue(id, out item);
        return item;
    }
}
