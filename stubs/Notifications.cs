// Stand-in for the phone's local notifications (Area730.Notifications), a device that is not
// rebuilt: what is scheduled or cancelled is kept and reported on the output.
using System.Collections.Generic;

namespace Area730.Notifications
{
    public class Notification
    {
        internal int id;
        internal string title, body;
        internal long delay;
    }

    public class NotificationBuilder
    {
        readonly Notification notification;

        public NotificationBuilder(int id, string title, string body)
        {
            notification = new Notification { id = id, title = title, body = body };
        }

        public NotificationBuilder setDelay(long delayMilliseconds) { notification.delay = delayMilliseconds; return this; }
        /// <summary>
        /// These setters ignore their argument in this stub, so only the id, title, body and delay
        /// reach the notification, whereas the plugin's builder applies each of them to the Android
        /// notification.
        /// </summary>
        public NotificationBuilder setTicker(string ticker) => this;
        public NotificationBuilder setAlertOnlyOnce(bool value) => this;
        public NotificationBuilder setRepeating(bool value) => this;
        public NotificationBuilder setAutoCancel(bool value) => this;
        public NotificationBuilder setSound(string sound) => this;
        public NotificationBuilder setInterval(long interval) => this;
        public NotificationBuilder setColor(string color) => this;
        public Notification build() => notification;
    }

    public static class AndroidNotifications
    {
        internal static readonly Dictionary<int, Notification> scheduled = new Dictionary<int, Notification>();

        public static void scheduleNotification(Notification n)
        {
            scheduled[n.id] = n;
            UnityEngine.Engine.Log($"notification {n.id} in {n.delay / 1000} s: {n.title} | {n.body}");
        }

        public static void cancelNotification(int id)
        {
            scheduled.Remove(id);
            UnityEngine.Engine.Log("notification " + id + " cancelled");
        }

        public static void clearAll()
        {
            UnityEngine.Engine.Log("notifications cleared");
        }
    }
}
