using Notifications;
using UnityEngine;

/// <summary>
/// Daily gift reminders, allowed in PopupAllowNotificaitons: one a day for the five gift days.
/// </summary>
public class LocalNotificationCtrl : MonoBehaviour
{
	public void DoNotifications()
	{
		for (int day = 1; day <= 5; day++)
		{
			LocalNotifications.Schedule("Daily gift", "Your daily gift is ready", day * 24 * 3600);
		}
	}
}
