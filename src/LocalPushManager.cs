/*
 * Builds a notification time on today's date from an hour and moves early-morning times to
 * 08:00:01; the hour overload forwards to the DateTime overload.
 */
using UnityEngine;
using System;
using IFix.Core;

public class LocalPushManager :MonoBehaviour
{
    [IDTag(1)]
    public void NotificationMessage(string message, int hour, bool isRepeatDay, string key)
    {
        int year = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        int day = DateTime.Now.Day;
        DateTime newDate;
        // DateTime only accepts hours 0 to 23, so 24 becomes 23:59:59 today; any other hour
        // outside 0 to 23 makes the constructor throw ArgumentOutOfRangeException.
        if (hour == 24)
        {
            hour = 23;
            newDate = new DateTime(year, month, day, hour, 59, 59);
        }
        else
        {
            newDate = new DateTime(year, month, day, hour, 0, 0);
        }
        this.NotificationMessage(message, newDate, isRepeatDay,  key);
    }
    [IDTag(0)]
    public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay, string key)
    {
        // Any time in hour 8 or earlier, e.g. 03:30 or 08:45, becomes 08:00:01 on the same day.
        if (newDate.Hour <= 8 || newDate.Hour == 24)
        {
            int year = newDate.Year;
            int month = newDate.Month;
            int day = newDate.Day;
            int hour = 8;
            newDate = new DateTime(year, month, day, hour, 0, 1);
        }
    }
    public void CleanNotification()
    {
    }
}
