/*
 * Android notifier that schedules local notifications through a Java class via JNI. Each message
 * gets the next integer ID, which is kept in PlayerPrefs across sessions so new notifications use
 * fresh IDs, and clearing resets the counter to 0.
 */
using UnityEngine;
using System;

public class NotifactionAndroid : INotification
{
    private const string KEY = "NotificationID";
    private AndroidJavaObject notifaction;
    private int id;
    public NotifactionAndroid()
    {
        id = PlayerPrefs.GetInt(KEY, 0);
        notifaction = new AndroidJavaObject("com.lanbenex.localnotification.LocalNotification");
    }

    public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
        // The trigger time is sent as milliseconds since the Unix epoch.
        notifaction.CallStatic("showNotification", id, message, ConvertTimeMillis(newDate));
        id++;
        PlayerPrefs.SetInt(KEY, id);
    }

    public void CleanNotification()
    {
        notifaction.CallStatic("clearAllNotifications");
        id = 0;
        PlayerPrefs.SetInt(KEY, id);
    }

    private static long ConvertTimeMillis(DateTime date)
    {
        // Dates of unspecified kind are treated as local and shifted to UTC before the epoch
        // difference is taken, so one second after the epoch gives 1000.
        long utcTicks = date.ToUniversalTime().Ticks;
        TimeSpan span;
        {
            // convert to millis
            DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            span = new TimeSpan(utcTicks - unixEpoch.Ticks);
        }
        return (long)span.TotalMilliseconds;
    }
}
