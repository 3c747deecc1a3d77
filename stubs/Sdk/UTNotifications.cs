// Stand-in for UTNotifications (namespace UTNotifications), the phone's local notification
// service: the calls TSNotification makes (not the real asset; nothing reaches the phone's
// notification system). Manager keeps the scheduled notifications in a list; no click or receipt
// ever happens.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    /// <summary>UTNotifications' own notification button type; the game only passes null.</summary>
    public class Button
    {
        private Button()
        {
        }
    }

    public class ReceivedNotification
    {
        public readonly string text;
        public readonly IDictionary<string, string> userData;

        internal ReceivedNotification(string text, IDictionary<string, string> userData)
        {
            this.text = text;
            this.userData = userData;
        }
    }

    /// <summary>One entry of Manager.Scheduled.</summary>
    public class ScheduledNotification
    {
        public int Id { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        /// <summary>When it fires first.</summary>
        public DateTime FireTime { get; internal set; }
        /// <summary>Seconds from the scheduling call to the first firing.</summary>
        public int SecondsFromNow { get; internal set; }
        /// <summary>Seconds between firings; 0 when it fires once.</summary>
        public int RepeatIntervalSeconds { get; internal set; }
        public IDictionary<string, string> UserData { get; internal set; }

        public override string ToString()
        {
            return "id " + Id + " \"" + Title + "\" \"" + Text + "\" in " + SecondsFromNow + " s"
                + (RepeatIntervalSeconds > 0 ? " every " + RepeatIntervalSeconds + " s" : "");
        }
    }

    public class Manager
    {
        private static Manager instance;
        /// <summary>The scheduled notifications, one per id.</summary>
        public readonly List<ScheduledNotification> Scheduled = new List<ScheduledNotification>();

#pragma warning disable CS0067 // raised only by the phone when the player taps or receives one
        public event Action<ReceivedNotification> OnNotificationClicked;
        public event Action<IList<ReceivedNotification>> OnNotificationsReceived;
#pragma warning restore CS0067

        private Manager()
        {
        }

        public static Manager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Manager();
                }
                return instance;
            }
        }

        /// <summary>
        /// All three arguments are ignored.
        /// </summary>
        public void Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
        {
            EngineHost.Record("notifications: initialize");
        }

        public bool NotificationsAllowed()
        {
            // This is always true here, whatever the player has allowed on the device.
            return true;
        }

        public void SetNotificationsEnabled(bool enabled)
        {
            // The flag is only recorded. Scheduling and posting go on whether it is true or false.
            EngineHost.Record("notifications: enabled " + enabled);
        }

        public void PostLocalNotification(string title, string text, int id, IDictionary<string, string> userData)
        {
            // A posted notification is only recorded and never added to Scheduled.
            EngineHost.Record("notifications: posted id " + id + " \"" + title + "\" \"" + text + "\"");
        }

        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id,
            IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1,
            ICollection<Button> buttons = null)
        {
            // SecondsFromNow is rounded to whole seconds. A time already past gives a negative
            // value.
            Schedule(triggerDateTime, (int)Math.Round((triggerDateTime - DateTime.Now).TotalSeconds), 0, title, text, id, userData);
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id,
            IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1,
            ICollection<Button> buttons = null)
        {
            Schedule(DateTime.Now.AddSeconds(triggerInSeconds), triggerInSeconds, 0, title, text, id, userData);
        }

        public void ScheduleNotificationRepeating(int firstTriggerInSeconds, int intervalSeconds, string title, string text,
            int id, IDictionary<string, string> userData = null, string notificationProfile = null, int badgeNumber = -1,
            ICollection<Button> buttons = null)
        {
            Schedule(DateTime.Now.AddSeconds(firstTriggerInSeconds), firstTriggerInSeconds, intervalSeconds, title, text, id, userData);
        }

        public void CancelNotification(int id)
        {
            if (Scheduled.RemoveAll(n => n.Id == id) > 0)
            {
                EngineHost.Record("notifications: cancelled id " + id);
            }
        }

        public void CancelAllNotifications()
        {
            Scheduled.Clear();
            EngineHost.Record("notifications: cancelled all");
        }

        private void Schedule(DateTime fireTime, int secondsFromNow, int repeatSeconds, string title, string text, int id,
            IDictionary<string, string> userData)
        {
            Scheduled.RemoveAll(n => n.Id == id);
            ScheduledNotification entry = new ScheduledNotification
            {
                Id = id,
                Title = title,
                Text = text,
                FireTime = fireTime,
                SecondsFromNow = secondsFromNow,
                RepeatIntervalSeconds = repeatSeconds,
                UserData = userData == null ? null : new Dictionary<string, string>(userData)
            };
            Scheduled.Add(entry);
            EngineHost.Record("notifications: scheduled " + entry);
        }
    }

    public static class TimeUtils
    {
        public static int DaysToSeconds(int days)
        {
            return days * 86400;
        }
    }
}
