// Stands in for the device's local notifications: scheduling logs the notification and keeps it in a list; nothing is shown.
using System.Collections.Generic;
using UnityEngine;

namespace Notifications
{
    public static class LocalNotifications
    {
        public static readonly List<string> Scheduled = new List<string>();

        public static void Schedule(string title, string text, int delaySeconds)
        {
            Scheduled.Add(title + ": " + text + " in " + delaySeconds + " s");
            Debug.Log("Notification scheduled: " + Scheduled[Scheduled.Count - 1]);
        }
    }
}
