/*
 * Builds a notification time for today from an hour, then hands it to the DateTime overload, which
 * moves any time whose hour is 8 or below to 08:00:01 of that date.
 */
using System;
using UnityEngine;

public class PRIVORALocalPushManager : MonoBehaviour
{
    /// <summary>
    /// 设置单条提醒内容
    /// hour 24: 表示当前时间需要推送，防止：如果18点推送，当时为18：03秒推送的情况。
    /// </summary>
    /// <param name="message"></param>
    /// <param name="hour"></param>
    /// <param name="isRepeatDay"></param>
    /// <param name="key"></param>
    public void NotificationMessage(string message, int hour, bool isRepeatDay, string key)
    {
        int year = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        int day = DateTime.Now.Day;

        DateTime newDate;
        // DateTime accepts hours 0–23 only, so 24 is turned into 23:59:59 of the same day.
        if (hour == 24)
        {
            //推迟59分59秒
            hour = 23;
            newDate = new DateTime(year, month, day, hour, 59, 59);
        }
        else
        {
            // Any other hour outside 0–23 makes this constructor throw
            // ArgumentOutOfRangeException.
            newDate = new DateTime(year, month, day, hour, 00, 00);
        }
        NotificationMessage(message, newDate, isRepeatDay, key);
    }

    public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay, string key)
    {
        // E.g. 07:30 and 08:45 both become 08:00:01 on the same date; 09:00 is kept.
        if (newDate.Hour <= 8 || newDate.Hour == 24)
        {
            int year2 = newDate.Year;
            int month = newDate.Month;
            int day = newDate.Day;
            int hour = 8;
            newDate = new DateTime(year2, month, day, hour, 00, 01);
        }
    }
    //清除所有通知
    public void CleanNotification()
    {
    }
}
