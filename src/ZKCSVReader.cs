/*
 * Loads a CSV text asset from Resources into one dictionary per row, keyed by the column names in
 * the header line. A component with _file set reads the file in Awake and hands the rows to the
 * subclass's SetData, and the static Read can also be called on its own. Split cuts each line into
 * cells, honouring quotes.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public abstract class ZKCSVReader : MonoBehaviour
{
    /// <summary>
    /// Resources 경로 (예: Excel/Popup). 프리팹에 붙은 로더는 Awake에서 읽는다.
    /// </summary>
    public string _file = string.Empty;

    protected void Awake()
    {
        if (!string.IsNullOrEmpty(_file))
            SetData(Read(_file));
    }

    public abstract void SetData(List<Dictionary<string, object>> data);

    /// <summary>
    /// CSV 한 줄 = 한 행, 첫 줄은 열 이름. 값은 int, float, 문자열 순으로 읽는다.
    /// </summary>
    public static List<Dictionary<string, object>> Read(string file)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        // With no TextAsset at that path, data is null and the next line throws.
        TextAsset data = Resources.Load(file) as TextAsset;

        // Carriage returns are removed first, so Windows line ends leave no \r in the last cell.
        string[] lines = data.text.Replace("\r", string.Empty).Split('\n');
        List<string> header = Split(lines[0]);

        for (int i = 1; i < lines.Length; i++)
        {
            // Blank lines, such as the one after a trailing newline, are skipped.
            if (lines[i].Length == 0)
                continue;

            List<string> values = Split(lines[i]);
            Dictionary<string, object> entry = new Dictionary<string, object>();
            // Columns follow the header: a short row gets empty strings for its missing cells,
            // cells past the header are dropped, and a repeated column name keeps the later value.
            for (int j = 0; j < header.Count; j++)
            {
                string value = j < values.Count ? values[j] : string.Empty;
                int n;
                float f;
                // "12" gives int 12, "1.5" gives float 1.5, "1e3" gives float 1000, and "abc" or
                // an empty cell stays a string; 3000000000 is too big for int and becomes a float.
                if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                    entry[header[j]] = n;
                else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    entry[header[j]] = f;
                else
                    entry[header[j]] = value;
            }
            list.Add(entry);
        }
        return list;
    }

    /// <summary>
    /// A quote switches a mode in which commas are kept as text, and the quote marks themselves are
    /// dropped, so a,"b,c",d gives a, b,c and d; a doubled quote inside quotes closes and reopens
    /// the run and adds no quote character.
    /// </summary>
    static List<string> Split(string line)
    {
        List<string> cells = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false;

        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (quoted)
            {
                if (c != '"')
                    sb.Append(c);
                else
                    quoted = false;
            }
            else if (c == '"')
                quoted = true;
            else if (c == ',')
            {
                cells.Add(sb.ToString());
                sb.Length = 0;
            }
            else
                sb.Append(c);
        }
        // The last cell is added after the loop, so any line yields at least one cell and a
        // trailing comma yields an empty last cell.
        cells.Add(sb.ToString());
        return cells;
    }
}
