/*
 * Scene singleton that passes notification requests to a platform notifier chosen in Awake and
 * logs each request. It clears pending notifications again whenever the app resumes from pause.
 */
using UnityEngine;
using System;

public class NotificationManager : MonoBehaviour
{
    private INotification notifaction;

    public static NotificationManager Instance
    {
        get
        {
            return Singleton<NotificationManager>.Instance;
        }
    }

    public void NotificationMessage(string message, int hour, bool isRepeatDay)
    {
        // Builds today's date at the given hour on the local clock, with unspecified kind; hour
        // must be 0–23 or the DateTime constructor throws, and the date stays today even when that
        // hour has passed.
        DateTime newDate = new DateTime(DateTime.Now.Year,
                                        DateTime.Now.Month,
                                        DateTime.Now.Day, hour, 0, 0);
        NotificationMessage(message, newDate, isRepeatDay);
    }

    public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
        DEBUG.Log(string.Format("Set a notification [{0}]: {1}", newDate, message));
        notifaction.NotificationMessage(message, newDate, isRepeatDay);
    }

    void Awake()
    {
        // Android uses its notifier; other platforms get one that does nothing. Pending
        // notifications are dropped at start.
        notifaction = Platforms.Is(Platform.Android) ? new NotifactionAndroid() : new NotifactionDisable();
        CleanNotification();
    }

    public void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            CleanNotification();
        }
    }

    public void CleanNotification()
    {
        notifaction.CleanNotification();
    }
}
