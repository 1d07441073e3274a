// Stands in for the UTNotifications plugin: a device that keeps and prints each local notification,
// and on the host's side lets the player tap one.
using System.Collections.Generic;
using System.Linq;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public readonly IDictionary<string, string> userData;
        internal ReceivedNotification(IDictionary<string, string> userData) { this.userData = userData; }
    }

    public class Manager
    {
        public static Manager Instance { get; } = new Manager();
        public static readonly List<(string Title, string Text, int Id, IDictionary<string, string> UserData, string Profile, int BadgeNumber)> Posted = new();

        public delegate void OnNotificationClickedHandler(ReceivedNotification notification);
        static OnNotificationClickedHandler clicked;
        static ReceivedNotification tapped;  // a tap that started the game waits for the first handler

        public event OnNotificationClickedHandler OnNotificationClicked
        {
            add
            {
                clicked += value;
                if (tapped != null)
                    value(tapped);
                tapped = null;
            }
            remove { clicked -= value; }
        }

        public void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1)
        {
            Posted.Add((title, text, id, userData, notificationProfile, badgeNumber));
            UnityEngine.Debug.Log("Notification " + id + ": " + title + " - " + text);
        }

        // host side: the player taps the posted notification with this id
        public static void Tap(int id)
        {
            ReceivedNotification notification = new ReceivedNotification(Posted.Last(p => p.Id == id).UserData);
            if (clicked != null)
                clicked(notification);
            else
                tapped = notification;
        }

        public static void Reset()
        {
            Posted.Clear();
            clicked = null;
            tapped = null;
        }
    }
}
