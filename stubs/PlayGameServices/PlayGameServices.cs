// Stand-in for the Prime31 Play Game Services plugin: sign-in for one local player, that player's best score per
// leaderboard with ranks computed from what it keeps, and the achievements listed in achievements.txt. Results arrive
// on a later frame through GPGManager's events; offline, sign-in and submissions fail.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public enum GPGToastPlacement { TOP, BOTTOM }

public enum GPGLeaderboardTimeScope { AllTime }

public class GPGScore
{
    public string playerId;
    public long value;
    public long rank;
}

public class GPGPlayerInfo
{
    public string playerId;
}

public class GPGAchievementMetadata
{
    public const int Unlocked = 2;
    public string achievementId;
    public string name;
    public int state;
}

public static class GPGManager
{
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;
    public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
    public static event Action<string, string> submitScoreFailedEvent;
    public static event Action<List<GPGScore>> loadScoresSucceededEvent;
    public static event Action<string, string> loadScoresFailedEvent;

    internal static void authenticated(bool ok, string s)
    {
        Action<string> e = ok ? authenticationSucceededEvent : authenticationFailedEvent;
        if (e != null) e(s);
    }

    internal static void submitted(string leaderboardId, Dictionary<string, object> report, string error)
    {
        if (error == null && submitScoreSucceededEvent != null) submitScoreSucceededEvent(leaderboardId, report);
        if (error != null && submitScoreFailedEvent != null) submitScoreFailedEvent(leaderboardId, error);
    }

    internal static void loaded(string leaderboardId, List<GPGScore> scores, string error)
    {
        if (error == null && loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores);
        if (error != null && loadScoresFailedEvent != null) loadScoresFailedEvent(leaderboardId, error);
    }
}

public static class PlayGameServices
{
    public const string PlayerId = "local-player";
    public static bool debugLog, initialised, signedIn;
    public static GPGToastPlacement toastPlacement;
    // Best score per leaderboard, per player.
    public static Dictionary<string, Dictionary<string, long>> leaderboards = new Dictionary<string, Dictionary<string, long>>();
    static List<GPGAchievementMetadata> achievements;

    static void log(string message)
    {
        if (debugLog) Debug.Log("PlayGameServices: " + message);
    }

    public static void enableDebugLog(bool enable) { debugLog = enable; }

    public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews)
    {
        initialised = true;
        log("init " + clientId);
    }

    public static void authenticate()
    {
        log("authenticate");
        Engine.Post(() =>
        {
            signedIn = initialised && Engine.Online;
            log(signedIn ? "signed in as " + PlayerId : "sign-in failed");
            GPGManager.authenticated(signedIn, signedIn ? PlayerId : "sign-in failed: no network");
        });
    }

    public static bool isSignedIn() { return signedIn; }

    public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo { playerId = PlayerId }; }

    /// <summary>
    /// This stub ignores the offset, whereas the plugin uses it to place the achievement toast.
    /// </summary>
    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) { toastPlacement = placement; }

    public static void submitScore(string leaderboardId, long score)
    {
        Engine.Post(() =>
        {
            if (!signedIn || !Engine.Online)
            {
                GPGManager.submitted(leaderboardId, null, "not signed in");
                return;
            }
            if (!leaderboards.ContainsKey(leaderboardId)) leaderboards[leaderboardId] = new Dictionary<string, long>();
            Dictionary<string, long> board = leaderboards[leaderboardId];
            long best;
            bool newBest = !board.TryGetValue(PlayerId, out best) || score > best;
            if (newBest) board[PlayerId] = score;
            GPGManager.submitted(leaderboardId, new Dictionary<string, object> { { "score", score }, { "newBest", newBest } }, null);
        });
    }

    static List<GPGScore> ranked(string leaderboardId)
    {
        List<GPGScore> scores = new List<GPGScore>();
        Dictionary<string, long> board;
        if (leaderboards.TryGetValue(leaderboardId, out board))
        {
            foreach (KeyValuePair<string, long> entry in board) scores.Add(new GPGScore { playerId = entry.Key, value = entry.Value });
        }
        scores.Sort((a, b) => b.value.CompareTo(a.value));
        for (int i = 0; i < scores.Count; i++) scores[i].rank = i + 1;
        return scores;
    }

    public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
    {
        Engine.Post(() =>
        {
            if (!signedIn || !Engine.Online) GPGManager.loaded(leaderboardId, null, "not signed in");
            else GPGManager.loaded(leaderboardId, ranked(leaderboardId), null);
        });
    }

    public static List<GPGAchievementMetadata> getAllAchievementMetadata()
    {
        if (achievements == null)
        {
            achievements = new List<GPGAchievementMetadata>();
            // The metadata is read once from a local achievements.txt, whose lines hold an id, a
            // state number and a name. The plugin instead returns what it fetched from Google
            // Play.
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "achievements.txt")))
            {
                if (line.StartsWith("#")) continue;
                string[] parts = line.Split(' ', 3);
                achievements.Add(new GPGAchievementMetadata { achievementId = parts[0], state = int.Parse(parts[1]), name = parts[2] });
            }
        }
        return achievements;
    }

    /// <summary>
    /// This stub only marks the local entry, fires no event and ignores
    /// showsCompletionNotification. The plugin sends the unlock to Google Play.
    /// </summary>
    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        GPGAchievementMetadata a = getAllAchievementMetadata().Find(x => x.achievementId == achievementId);
        if (signedIn && a != null)
        {
            a.state = GPGAchievementMetadata.Unlocked;
            log("unlocked " + a.name);
        }
    }

    /// <summary>
    /// This stub logs the locally ranked list, where the plugin opens the Play Games leaderboard
    /// screen.
    /// </summary>
    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        Debug.Log("Leaderboard " + leaderboardId + " (" + timeScope + "):");
        foreach (GPGScore s in ranked(leaderboardId)) Debug.Log("  " + s.rank + ". " + s.playerId + " " + s.value);
    }

    /// <summary>
    /// This stub logs each achievement's state, where the plugin opens the achievements screen.
    /// </summary>
    public static void showAchievements()
    {
        Debug.Log("Achievements:");
        foreach (GPGAchievementMetadata a in getAllAchievementMetadata())
        {
            Debug.Log("  " + a.name + ": " + (a.state == GPGAchievementMetadata.Unlocked ? "unlocked" : a.state == 0 ? "hidden" : "revealed"));
        }
    }
}

namespace Prime31
{
    public static class Utils
    {
        // Logs the object, or each item of a list with its public fields.
        public static void logObject(object obj)
        {
            System.Collections.IEnumerable items = obj as System.Collections.IEnumerable;
            if (items == null)
            {
                Debug.Log(obj);
                return;
            }
            foreach (object item in items)
            {
                string line = item.GetType().Name;
                foreach (System.Reflection.FieldInfo f in item.GetType().GetFields()) line += " " + f.Name + "=" + f.GetValue(item);
                Debug.Log(line);
            }
        }
    }
}
