// Stand-in for the engine's social API (Social) and the game-services platform that backs it
// (GooglePlayGames): sign-in succeeds only after a platform was activated; nothing is contacted,
// reports are kept for the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated;

            /// <summary>Signs in when a platform is active; calls back with the outcome.</summary>
            public void Authenticate(Action<bool> callback)
            {
                authenticated = platformActive;
                if (callback != null)
                {
                    callback(authenticated);
                }
            }
        }

        /// <summary>Set by PlayGamesPlatform.Activate.</summary>
        public static bool platformActive;
        public static LocalUser localUser = new LocalUser();
        /// <summary>Scores reported while signed in: (board id, score).</summary>
        public static List<KeyValuePair<string, long>> reportedScores = new List<KeyValuePair<string, long>>();
        /// <summary>Achievement progress reported while signed in: (achievement id, progress).</summary>
        public static List<KeyValuePair<string, double>> reportedProgress = new List<KeyValuePair<string, double>>();
        /// <summary>How many times the leaderboard UI was opened.</summary>
        public static int leaderboardShown;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                reportedScores.Add(new KeyValuePair<string, long>(board, score));
            }
            if (callback != null)
            {
                callback(localUser.authenticated);
            }
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (localUser.authenticated)
            {
                reportedProgress.Add(new KeyValuePair<string, double>(achievementID, progress));
            }
            if (callback != null)
            {
                callback(localUser.authenticated);
            }
        }

        public static void ShowLeaderboardUI()
        {
            leaderboardShown++;
        }

        public static void Reset()
        {
            platformActive = false;
            localUser = new LocalUser();
            reportedScores.Clear();
            reportedProgress.Clear();
            leaderboardShown = 0;
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        /// <summary>Makes this platform the one Social signs in with.</summary>
        public static void Activate()
        {
            UnityEngine.Social.platformActive = true;
        }
    }
}
