/*
 * Collects local notifications from registered sources and sends them through the Android
 * notification plugin. Sources call Register, and SetNotifications asks each one to queue its
 * notifications back through SetNotification. FireNotifications then works on that shared queue in
 * a fixed order: it drops repeated messages, numbers badges, sends each entry and empties the
 * queue. Init starts the plugin and cancels everything already scheduled.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using UnityAndroidNotifications;

/// <summary>
/// One pending notification, with a fire time computed when it is created.
/// </summary>
public class NotificationData
{
	public NotificationData(string title, string message, long delay)
	{
		Title = title;
		Message = message;
		Delay = delay;
		// The fire time is local now plus the delay, stored as a DateTime.ToBinary long;
		// comparisons between these values assume all were made the same way.
		FireDate = DateTime.Now.AddSeconds(delay).ToBinary();
		BadgeNumber = 0;
	}
	
	public string Title { get; set; }
	public string Message { get; set; }
	public long FireDate { get; set; }
	public long Delay { get; set; }
	public int BadgeNumber { get; set; }

	/// <summary>
	/// Orders by fire time, latest first: an earlier x returns 1, so x is sorted after y.
	/// </summary>
	public static int Compare(NotificationData x, NotificationData y)
	{
		if (x.FireDate < y.FireDate)
			return 1;
		else if (x.FireDate == y.FireDate)
			return 0;

		return -1;
	}

}

public class LocalNotificationController : Singleton<LocalNotificationController>
{	
	/// <summary>
	/// Static, so ids keep counting up across calls and are only reset by restarting the process.
	/// </summary>
	private static int _currentNotificationId = 0;
	
	
	public LocalNotificationController()
	{
		List<string> strs = new List<string>();
		// Messages equal to this localized invite text may be sent several times; every other
		// message is reduced to one copy in PrepareNotifications.
		strs.Add((string)Localization.Get("push_invite"));
		_allowedRepeatedStrings = strs;
		
		_notificationCallers = new List<INotifiableInterface>();
		_notificationsToFire = new List<NotificationData>();
	}
	
	public void Register(INotifiableInterface caller)
	{
		if (!_notificationCallers.Contains(caller))
		{
			_notificationCallers.Add(caller);
		}
	}
	
	/// <summary>
	/// Only queues the notification; nothing reaches the device until FireNotifications runs.
	/// </summary>
	public void SetNotification(string title, string message, long delay)
	{
		NotificationData data = new NotificationData(title, message, delay);
		Debug.Log(string.Format("Setting notification, title = {0}, message = {1}, delay = {2}", title, message, delay));
		_notificationsToFire.Add(data);		
	}
	
	/// <summary>
	/// Each registered caller is expected to call SetNotification for its own notifications, so
	/// after this the queue holds them all.
	/// </summary>
	public void SetNotifications()
	{
		foreach(INotifiableInterface i in _notificationCallers)
		{
			i.SetNotifications();
		}
	}
	
	public void SetNotificationBadges()
	{
		
		// Because Compare sorts latest first, the latest notification gets badge 1 and the
		// earliest gets the highest number; for fire times in 30, 60 and 90 seconds the badges are
		// 3, 2 and 1.
		_notificationsToFire.Sort(NotificationData.Compare);

		
		for (int i = 0, count = _notificationsToFire.Count; i < count; i++)
		{
			NotificationData data = _notificationsToFire[i];
			data.BadgeNumber = i+1;
		}
	}
	
	public void FireNotifications()
	{
		Debug.Log("Firing Notifications");
		
		// Duplicates are removed before badges are numbered, so badge numbers run without gaps.
		PrepareNotifications();
		SetNotificationBadges();
		
		foreach(NotificationData data in _notificationsToFire)
		{
			CreateLocalNotification(data);
		}
		
		// Clearing the queue means a second call without new SetNotification calls sends nothing.
		_notificationsToFire.Clear();
	}
	
	/// <summary>
	/// For each message not on the allowed-repeat list, keeps only the entry with the earliest fire
	/// time. For delays of 60, 30 and 90 seconds on the same message, only the 30-second one stays.
	/// On a tie, the first entry in the list wins because the test is a strict less-than.
	/// </summary>
	private void PrepareNotifications()
	{
		List<string> uniqueMessages = new List<string>();
		foreach (NotificationData data in _notificationsToFire)
		{
			if (!_allowedRepeatedStrings.Contains(data.Message) && !uniqueMessages.Contains(data.Message))
			{
				uniqueMessages.Add(data.Message);
			}
		}
		
		foreach(string message in uniqueMessages)
		{
			List<NotificationData> dataList = _notificationsToFire.FindAll(nd => nd.Message == message);
			
			if (dataList.Count > 1)
			{
				NotificationData quickest = dataList[0];
				
				for (int i = 1; i < dataList.Count; i++)
				{
					if (dataList[i].FireDate < quickest.FireDate)
						quickest = dataList[i];
				}
				
				_notificationsToFire.RemoveAll(nd => nd.Message == message && nd != quickest);
			}
		}
	}
	
	public void Init()
	{		
		LocalNotification.Init();
		// Cancelling right after Init clears notifications scheduled by an earlier run before new
		// ones are queued.
		CancelAllNotifications();
	}
	
	/// <summary>
	/// Sends with the current counter as id, then returns that id. The delay goes to the plugin
	/// unchanged; FireDate and BadgeNumber are not passed.
	/// </summary>
	protected int CreateLocalNotification(NotificationData data)
	{
		Color32 col;
		col = new Color32();
		col.r = 255;
		col.g = 255;
		col.b = 255;
		col.a = 255;
		
		LocalNotification.SendNotification(_currentNotificationId,       //notification id (must be uniqe for each one and the same for repeated ones)
                              data.Delay,  //delay in seconds
                              data.Title, //notification title
                              data.Message, //notification message
                              col,            //LED notification color (ignored in most phones, usually defaulted to white)
                              true,              //Vibration enabled/disabled
                              true,             //Sound enabled/disabled
                              true,            //Lights enabled/disabled
                              string.Empty);              //custom sound string, leave empty for default sound
					
		_currentNotificationId++;
		
		return _currentNotificationId - 1;
	}
	
	public void CancelLocalNotification(int notificationId)
	{
		LocalNotification.CancelNotification(notificationId);
	}
	
	public void CancelAllNotifications()
	{
		LocalNotification.CancelAllNotifications();
		ResetNotifications();
	}
	
	public void ResetNotifications()
	{
	}

	public void SavePreferences()
	{
		UnityAndroidNotifications.LocalNotification.SavePreferences();
	}

	private List<string> _allowedRepeatedStrings;
	private List<INotifiableInterface> _notificationCallers;
	private List<NotificationData> _notificationsToFire;
}
