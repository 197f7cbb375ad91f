/*
 * Static helpers that parse text into numbers and colours and join values into one string.
 */
using System.Globalization;
using UnityEngine;

public class UtilTools
{
    public static int IntParse(string value)
    {
        return GiftControl.IntParse(value);
    }

    public static long LongParse(string value, long defaultValue)
    {
        long result;
        // Any text that long.TryParse rejects, null included, returns defaultValue.
        if (long.TryParse(value, out result))
            return result;
        return defaultValue;
    }

    /// <summary>
    /// A colour as hex RRGGBB or RRGGBBAA, '#' optional.
    /// </summary>
    public static Color ParseColor(string value)
    {
        string hex = value.Trim().TrimStart('#');
        float[] c = { 1, 1, 1, 1 };
        // Reads up to four hex pairs and leaves missing channels at 1, so "#FF0000" gives opaque
        // red and an odd last digit is dropped; a pair that is not hex throws FormatException.
        for (int i = 0; i < 4 && i * 2 + 2 <= hex.Length; i++)
        {
            c[i] = int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
        }
        return new Color(c[0], c[1], c[2], c[3]);
    }

    public static string StringBuilder(params object[] args)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (object arg in args)
        {
            sb.Append(arg);
        }
        return sb.ToString();
    }
}
