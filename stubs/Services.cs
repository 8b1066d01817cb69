// Stand-in for the plugin services the game calls: SA.Common.Pattern.Singleton, Google Analytics
// (SA.Analytics.Google), Android local notifications, sharing (UM_ShareUtility) and game services
// sign-in (UM_GameServiceManager). Each records what it was given and reports it with Debug.Log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
    internal static class SingletonInstances
    {
        public static Dictionary<Type, object> instances = new Dictionary<Type, object>();
    }

    public abstract class Singleton<T> where T : class, new()
    {
        public static T Instance
        {
            get
            {
                object instance;
                if (!SingletonInstances.instances.TryGetValue(typeof(T), out instance))
                {
                    instance = new T();
                    SingletonInstances.instances[typeof(T)] = instance;
                }
                return (T)instance;
            }
        }
    }
}

namespace SA.Analytics.Google
{
    public static class Manager
    {
        static string trackingId = null;
        static bool tracking = false;
        static AnalyticsClient client = new AnalyticsClient();

        public static AnalyticsClient Client
        {
            get { return client; }
        }

        public static bool IsTracking
        {
            get { return tracking; }
        }

        public static void SetTrackingId(string id)
        {
            trackingId = id;
            Debug.Log("Analytics: tracking id " + id);
        }

        public static void StartTracking()
        {
            tracking = true;
            Debug.Log("Analytics: tracking started for " + trackingId);
        }
    }

    public class AnalyticsClient
    {
        void Record(string hit)
        {
            // Hits are only logged; nothing is sent to Google Analytics, even after StartTracking.
            Debug.Log("Analytics: " + hit + (Manager.IsTracking ? "" : " (tracking not started)"));
        }

        public void SendScreenHit(string screen)
        {
            Record("screen " + screen);
        }

        public void SendEventHit(string category, string action, string label, int value, bool interaction)
        {
            Record("event " + category + " / " + action + " / " + label + " / " + value + (interaction ? "" : " (non-interaction)"));
        }
    }
}

public class AndroidNotificationBuilder
{
    int id;
    string title;
    string message;
    int seconds;
    string iconName = "";
    string soundName = "";
    bool vibration = false;

    public AndroidNotificationBuilder(int id, string title, string message, int seconds)
    {
        this.id = id;
        this.title = title;
        this.message = message;
        this.seconds = seconds;
    }

    public int Id { get { return id; } }

    public override string ToString()
    {
        return id + " '" + title + "': '" + message + "' in " + seconds + " s (icon " + iconName + ", sound " + soundName + (vibration ? ", vibrate" : "") + ")";
    }

    public void SetIconName(string name)
    {
        iconName = name;
    }

    public void SetSoundName(string name)
    {
        soundName = name;
    }

    public void SetVibration(bool vibrate)
    {
        vibration = vibrate;
    }
}

public class AndroidNotificationManager : SA.Common.Pattern.Singleton<AndroidNotificationManager>
{
    List<AndroidNotificationBuilder> scheduled = new List<AndroidNotificationBuilder>();
    int launchNotificationId = -1;

    public event Action<int> OnNotificationIdLoaded;

    public void LocadAppLaunchNotificationId()
    {
        Debug.Log("Notifications: launch notification id " + launchNotificationId + (launchNotificationId < 0 ? " (not launched from a notification)" : ""));
        if (OnNotificationIdLoaded != null)
        {
            // The id is always -1 in this stub, as if the app was never opened from a
            // notification.
            OnNotificationIdLoaded(launchNotificationId);
        }
    }

    public int ScheduleLocalNotification(AndroidNotificationBuilder b)
    {
        scheduled.RemoveAll(n => n.Id == b.Id);
        // The notification is only recorded in the list; nothing is posted on the device. A new
        // one with the same id replaces the old.
        scheduled.Add(b);
        Debug.Log("Notifications: scheduled " + b);
        return b.Id;
    }

    public void CancelAllLocalNotifications()
    {
        Debug.Log("Notifications: cancelled " + scheduled.Count + " scheduled");
        scheduled.Clear();
    }
}

public static class UM_ShareUtility
{
    static void Record(string share, Texture2D texture)
    {
        // Only logs; no share sheet or social app opens.
        Debug.Log("Share: " + share + (texture != null ? " with an image" : ""));
    }

    public static void FacebookShare(string message)
    {
        Record("Facebook '" + message + "'", null);
    }

    public static void FacebookShare(string message, Texture2D texture)
    {
        Record("Facebook '" + message + "'", texture);
    }

    public static void ShareMedia(string caption, string message)
    {
        Record("native '" + caption + "': '" + message + "'", null);
    }

    public static void ShareMedia(string caption, string message, Texture2D texture)
    {
        Record("native '" + caption + "': '" + message + "'", texture);
    }

    public static void TwitterShare(string status)
    {
        Record("Twitter '" + status + "'", null);
    }

    public static void TwitterShare(string status, Texture2D texture)
    {
        Record("Twitter '" + status + "'", texture);
    }

    public static void WhatsappShare(string message, Texture2D texture)
    {
        Record("WhatsApp '" + message + "'", texture);
    }
}

public enum UM_ConnectionState
{
    UNDEFINED,
    CONNECTING,
    CONNECTED,
    DISCONNECTED
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    UM_ConnectionState state = UM_ConnectionState.DISCONNECTED;

    public UM_ConnectionState ConnectionSate
    {
        get { return state; }
    }

    public void Connect()
    {
        Debug.Log("Game services: signing in");
        // Sign-in succeeds at once, without asking the user and without ever failing, unlike the
        // platform's game services.
        state = UM_ConnectionState.CONNECTED;
        Debug.Log("Game services: signed in");
    }
}
