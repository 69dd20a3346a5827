/*
 * Looks up display text by key for the language in MyLanguage. The first call reads the Localize
 * sheet into a table keyed by each row's KEY column, where a repeated key keeps its last row, and
 * later calls reuse that table. An unknown key comes back unchanged as the text.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ZGLocalize
{
    public static SystemLanguage MyLanguage = SystemLanguage.English;

    static Dictionary<string, Dictionary<string, object>> _table;

    /// <summary>
    /// Resources/Excel/Localize.csv 의 key 행에서 MyLanguage 열(KOR, TPE, JPN, USA). 빈 칸은 USA.
    /// </summary>
    public static string Text(string key)
    {
        if (_table == null)
        {
            _table = new Dictionary<string, Dictionary<string, object>>();
            foreach (Dictionary<string, object> row in ZKCSVReader.Read("Excel/Localize"))
                _table[row["KEY"].ToString()] = row;
        }

        Dictionary<string, object> texts;
        if (!_table.TryGetValue(key, out texts))
            return key;

        string text = texts[Column()].ToString();
        return text.Length > 0 ? text : texts["USA"].ToString();
    }

    static string Column()
    {
        switch (MyLanguage)
        {
            case SystemLanguage.Korean: return "KOR";
            case SystemLanguage.ChineseTraditional: return "TPE";
            case SystemLanguage.Japanese: return "JPN";
            // Any other language, English included, reads the USA column.
            default: return "USA";
        }
    }
}
