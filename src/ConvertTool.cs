using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Turns the data tables' list cells, such as "1|2|3", into arrays.
/// </summary>
public class ConvertTool
{
    /// <summary>
    /// Splits str on separator and converts each piece to T (numbers read invariantly, enums by
    /// name). Empty pieces are skipped, so null or "" gives an empty array.
    /// </summary>
    public static T[] StringToAnyTypeArray<T>(string str, char separator)
    {
        List<T> list = new List<T>();
        if (string.IsNullOrEmpty(str))
        {
            return list.ToArray();
        }

        string[] parts = str.Split(separator);
        for (int i = 0; i < parts.Length; i++)
        {
            string part = parts[i].Trim();
            if (part.Length == 0)
            {
                continue;
            }
            list.Add(ConvertTo<T>(part));
        }
        return list.ToArray();
    }

    /// <summary>
    /// One value of type T from its text.
    /// </summary>
    public static T ConvertTo<T>(string value)
    {
        Type type = typeof(T);
        if (type.IsEnum)
        {
            return (T)Enum.Parse(type, value.Trim());
        }
        return (T)Convert.ChangeType(value.Trim(), type, CultureInfo.InvariantCulture);
    }
}
