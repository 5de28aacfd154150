// Stand-in for the engine's analytics service (UnityEngine.Analytics): keeps and logs each
// custom event instead of sending it.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Every event sent so far: its name and a copy of its data.</summary>
        public static List<KeyValuePair<string, Dictionary<string, object>>> events =
            new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Dictionary<string, object> copy = new Dictionary<string, object>(eventData);
            events.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, copy));
            Debug.Log("Analytics event " + customEventName + ": " + string.Join(", ", copy));
        }

        public static void Reset()
        {
            events.Clear();
        }
    }
}
