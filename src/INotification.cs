using System;

/// <summary>
/// A platform's local notifications: schedules a message for a time and clears the pending ones.
/// </summary>
public interface INotification
{
	void NotificationMessage(string message, DateTime newDate, bool isRepeatDay);
	void CleanNotification();
}
