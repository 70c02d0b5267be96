/*
 * No-op notifier that NotificationManager uses on every platform other than Android.
 */
using UnityEngine;
using System;

public class NotifactionDisable : INotification
{
    public NotifactionDisable()
    {
    }

    public void NotificationMessage(string message, DateTime newDate, bool isRepeatDay)
    {
    }

    public void CleanNotification()
    {
    }
}
