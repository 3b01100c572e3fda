/*
 * Converts between seconds, DateTime and strings. Two formatters split a second count into whole
 * days, hours and minutes by truncation, and the other methods wrap DateTime formatting, parsing
 * and differencing.
 */
using System;
using UnityEngine;

/// <summary>
/// 时间格式转换类
/// </summary>
public class TimeUtils
{
    /// <summary>
    /// 格式化时间
    /// </summary>
    /// <param name="s">秒</param>
    /// <returns></returns>
    public static string GetTimeStrChinese(float s)
    {
        // Each unit is derived by subtracting the larger ones and truncating. For example, 3605 s
        // gives 1 hour, 0 minutes and 5 seconds, and because zero units other than seconds are
        // omitted, only the hours and seconds appear.
        int day = (int)(s / 86400);
        int hour = (int)((s - day * 86400) / 3600);
        int minute = (int)((s - day * 86400 - hour * 3600) / 60);
        int second = (int)(s - day * 86400 - hour * 3600 - minute * 60);

        string _d = day == 0 ? "" : day.ToString("00") + "天";
        string _h = hour == 0 ? "" : hour.ToString("00") + "小时";
        string _m = minute == 0 ? "" : minute.ToString("00") + "分";
        string _s = second.ToString("00") + "秒";

        return _d + _h + _m + _s; 
    }

    /// <summary>
    /// 格式化时间
    /// </summary>
    /// <param name="s">秒</param>
    /// <param name="remainMS">是否保留毫秒</param>
    /// <returns></returns>
    public static string GetTimeStrExact(float s, bool remainMS = false)
    {
        int day = (int)(s / 86400);
        int hour = (int)((s - day * 86400) / 3600);
        int minute = (int)((s - day * 86400 - hour * 3600) / 60);
        // Seconds keep their fraction so remainMS can show it; 65.25 gives "01:05", or "01:05.25"
        // with remainMS.
        float second = s - day * 86400 - hour * 3600 - minute * 60;
  
        string format = remainMS ? "00.00" : "00";
        bool isDayPositive = day > 0;
        bool isHourPositive = hour > 0;
        string _d = isDayPositive ? day.ToString("00") + ":" : "";
        // Hours appear whenever days do, even at zero, so the columns stay aligned; minutes are
        // always shown.
        string _h = isDayPositive || isHourPositive ? hour.ToString("00") + ":" : "";
        string _m = minute.ToString("00") + ":";
        string _s = second.ToString(format);

        return _d + _h + _m + _s;
    }

    /// <summary>
    /// 当前时间（格式：yyyy-MM-dd HH:mm:ss）
    /// </summary>
    /// <returns></returns>
    public static string GetDateTimeStr()
    {
        return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// 格式化指定时间
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public static string GetDateTimeStr(DateTime t)
    {
        return t.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// 将特定字符串转换为日期
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static DateTime GetDateTime(string str)
    {
        // Parsing follows Convert.ToDateTime with the current culture and throws FormatException
        // for text it cannot recognise.
        return Convert.ToDateTime(str);
    }

    /// <summary>
    /// 获取当前时间
    /// </summary>
    /// <returns></returns>
    public static DateTime GetDateTime()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// 获取两个时间之间的差
    /// </summary>
    /// <param name="t1"></param>
    /// <param name="t2"></param>
    /// <returns></returns>
    public static TimeSpan GetTimeSub(DateTime t1, DateTime t2)
    {
        // Duration makes the result nonnegative, so the order of the arguments does not matter.
        TimeSpan ts1 = new TimeSpan(t1.Ticks);
        TimeSpan ts2 = new TimeSpan(t2.Ticks);
        return ts1.Subtract(ts2).Duration();
    }
}
