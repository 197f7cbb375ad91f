using System;
using UnityEngine;

/// <summary>
/// 签到时间: the day of the last sign-in and how many days are signed, kept in PlayerPrefs.
/// </summary>
public class SignTimeControler
{
    /// <summary>
    /// -1 when today is signed already, else the number of days signed so far.
    /// </summary>
    public static int GetSignDay()
    {
        if (PlayerPrefs.GetString("LastSignDay", string.Empty) == Today())
            return -1;
        return PlayerPrefs.GetInt("SignDays", 0);
    }

    public static void Sign()
    {
        PlayerPrefs.SetString("LastSignDay", Today());
        PlayerPrefs.SetInt("SignDays", PlayerPrefs.GetInt("SignDays", 0) + 1);
    }

    static string Today()
    {
        return DateTime.Now.ToString("yyyyMMdd");
    }
}
