using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// One tab-separated table from Resources/Data: a header row of column names, then one row per
/// id, the id in the first column.
/// </summary>
public class DataTable
{
    private string tableName;
    private Dictionary<string, int> columnIndex = new Dictionary<string, int>();
    private Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
    private List<string> ids = new List<string>();

    public DataTable(string tableName)
    {
        this.tableName = tableName;
        TextAsset asset = Resources.Load<TextAsset>("Data/" + tableName);
        if (asset == null)
        {
            Debug.LogError("DataTable: no table Data/" + tableName);
            return;
        }
        Parse(asset.text);
    }

    /// <summary>
    /// Number of rows, header not counted.
    /// </summary>
    public int RowCount
    {
        get { return ids.Count; }
    }

    /// <summary>
    /// The ids in the order of the file.
    /// </summary>
    public List<string> Ids
    {
        get { return ids; }
    }

    public bool HasRow(string id)
    {
        return rows.ContainsKey(id);
    }

    /// <summary>
    /// The cell of row id in column; "" (with a warning) when the row or column is missing.
    /// </summary>
    public string GetString(string id, string column)
    {
        string[] row;
        int index;
        if (!rows.TryGetValue(id, out row))
        {
            Debug.LogWarning("DataTable " + tableName + ": no row " + id);
            return string.Empty;
        }
        if (!columnIndex.TryGetValue(column, out index))
        {
            Debug.LogWarning("DataTable " + tableName + ": no column " + column);
            return string.Empty;
        }
        return index < row.Length ? row[index] : string.Empty;
    }

    public string GetString(int id, string column)
    {
        return GetString(id.ToString(), column);
    }

    /// <summary>
    /// The cell as an int; 0 when empty.
    /// </summary>
    public int GetInt(int id, string column)
    {
        string cell = GetString(id, column);
        return cell.Length == 0 ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The cell as a float; 0 when empty.
    /// </summary>
    public float GetFloat(int id, string column)
    {
        string cell = GetString(id, column);
        return cell.Length == 0 ? 0f : float.Parse(cell, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The cell as a flag: "1" or "true" is true.
    /// </summary>
    public bool GetBool(string id, string column)
    {
        string cell = GetString(id, column);
        return cell == "1" || cell.ToLowerInvariant() == "true";
    }

    private void Parse(string text)
    {
        string[] lines = text.Split('\n');
        bool hasHeader = false;
        for (int i = 0; i < lines.Length; i++)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Trim().Length == 0)
            {
                continue;
            }
            string[] cells = line.Split('\t');
            for (int c = 0; c < cells.Length; c++)
            {
                cells[c] = cells[c].Trim();
            }

            if (!hasHeader)
            {
                for (int c = 0; c < cells.Length; c++)
                {
                    columnIndex[cells[c]] = c;
                }
                hasHeader = true;
                continue;
            }

            string id = cells[0];
            if (!rows.ContainsKey(id))
            {
                ids.Add(id);
            }
            rows[id] = cells;
        }
    }
}
