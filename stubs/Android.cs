// Stand-in for the engine's Java bridge (AndroidJavaObject / AndroidJavaClass) on a device: it
// knows the few Java calls the share code makes, keeps the intent's action, type and extras, and
// records each activity started so a run can read what was shared.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every object passed to an activity's startActivity, in order.</summary>
        public static List<AndroidJavaObject> startedActivities = new List<AndroidJavaObject>();

        public string className;
        // An intent's state (a chooser is an intent with the CHOOSER action).
        public string action;
        public string type;
        public Dictionary<string, object> extras = new Dictionary<string, object>();
        // A chooser's wrapped intent and title.
        public AndroidJavaObject intent;
        public string title;
        // A Uri's text.
        public string uri;

        /// <summary>
        /// The constructor arguments are ignored here, unlike Unity, which passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (className == "android.net.Uri" && methodName == "parse")
            {
                return (T)(object)new AndroidJavaObject("android.net.Uri") { uri = (string)args[0] };
            }
            if (className == "android.content.Intent" && methodName == "createChooser")
            {
                AndroidJavaObject chooser = new AndroidJavaObject("android.content.Intent");
                chooser.action = "android.intent.action.CHOOSER";
                chooser.intent = (AndroidJavaObject)args[0];
                chooser.title = (string)args[1];
                return (T)(object)chooser;
            }
            // Any other static call returns the type's default here instead of reaching Java.
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "android.content.Intent")
            {
                switch (fieldName)
                {
                    case "ACTION_SEND": return (T)(object)"android.intent.action.SEND";
                    case "EXTRA_STREAM": return (T)(object)"android.intent.extra.STREAM";
                    case "EXTRA_SUBJECT": return (T)(object)"android.intent.extra.SUBJECT";
                    case "EXTRA_TITLE": return (T)(object)"android.intent.extra.TITLE";
                    case "EXTRA_TEXT": return (T)(object)"android.intent.extra.TEXT";
                }
            }
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            return default(T);
        }

        /// <summary>
        /// Only setAction, setType, putExtra and startActivity do anything in this stub; any other
        /// method name returns null without effect, unlike Unity, which calls the named Java
        /// method.
        /// </summary>
        private object Invoke(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "setAction":
                    action = (string)args[0];
                    return this;
                case "setType":
                    type = (string)args[0];
                    return this;
                case "putExtra":
                    extras[(string)args[0]] = args[1];
                    return this;
                case "startActivity":
                    startedActivities.Add((AndroidJavaObject)args[0]);
                    return null;
            }
            return null;
        }

        public static void Reset()
        {
            startedActivities.Clear();
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
