// Stand-in for the engine's ad service (UnityEngine.Advertisements): always ready unless a run
// says otherwise; a shown ad ends at once with the result the run set (Finished by default).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>Whether an ad is ready for any placement.</summary>
        public static bool ready = true;
        /// <summary>How each shown ad ends.</summary>
        public static ShowResult result = ShowResult.Finished;
        /// <summary>The placements shown so far, in order.</summary>
        public static List<string> shown = new List<string>();

        public static bool IsReady(string placementId)
        {
            return ready;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            shown.Add(placementId);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }

        public static void Reset()
        {
            ready = true;
            result = ShowResult.Finished;
            shown.Clear();
        }
    }
}
