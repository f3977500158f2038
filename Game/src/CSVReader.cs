using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Reads Resources/name.csv into one dictionary per data row, keyed by the header line. Cells that
/// parse as numbers become int or float; the rest stay strings, quotes removed.
/// </summary>
public class CSVReader
{
    static readonly Regex Cell = new Regex("(?:^|,)(\"(?:[^\"]|\"\")*\"|[^,]*)");

    public static List<Dictionary<string, object>> Read(string file)
    {
        var list = new List<Dictionary<string, object>>();
        TextAsset data = Resources.Load(file, typeof(TextAsset)) as TextAsset;
        string[] lines = Regex.Split(data.text.Trim('\uFEFF'), "\r\n|\n|\r");
        if (lines.Length < 2) return list;

        string[] header = Split(lines[0]);
        for (int i = 1; i < lines.Length; i++)
        {
            string[] values = Split(lines[i]);
            if (values.Length == 0 || values[0] == "") continue;
            var entry = new Dictionary<string, object>();
            for (int j = 0; j < header.Length && j < values.Length; j++)
            {
                string value = values[j];
                object finalvalue = value;
                if (int.TryParse(value, out int n)) finalvalue = n;
                else if (float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f)) finalvalue = f;
                entry[header[j]] = finalvalue;
            }
            list.Add(entry);
        }
        return list;
    }

    static string[] Split(string line)
    {
        var cells = new List<string>();
        foreach (Match m in Cell.Matches(line))
        {
            string c = m.Groups[1].Value;
            if (c.StartsWith("\"")) c = c.Substring(1, c.Length - 2).Replace("\"\"", "\"");
            cells.Add(c);
        }
        return cells.ToArray();
    }
}
