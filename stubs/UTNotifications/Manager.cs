// Stands in for the UTNotifications plugin: a device that keeps and prints each local notification.
using System.Collections.Generic;

namespace UTNotifications
{
    public class Manager
    {
        public static Manager Instance { get; } = new Manager();
        public static readonly List<(string Title, string Text, int Id, IDictionary<string, string> UserData, string Profile, int BadgeNumber)> Posted = new();

        public void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1)
        {
            Posted.Add((title, text, id, userData, notificationProfile, badgeNumber));
            UnityEngine.Debug.Log("Notification " + id + ": " + title + " - " + text);
        }

        public static void Reset() { Posted.Clear(); }
    }
}
