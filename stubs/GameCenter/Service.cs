// Stands in for the GameCenter plugin's sign-in and leaderboard service: one local player, kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCenter
{
    public static class Service
    {
        public static event Action<bool> ConnectionState;
        public static event Action<string, long, string> ResponseScoresSuccess;
        public static event Action<string, string, string> ResponseScoresFailed;
        public static event Action<Achievement[]> ResponseAchievementsSuccess;
        public static event Action<string> ResponseAchievementsFailed;

        public static string PlayerID;
        public static string PlayerAlias;
        static Dictionary<string, long> scores = new Dictionary<string, long>();
        static List<string> achievements = new List<string>();

        public static void Authenticate()
        {
            PlayerID = "G:local";
            PlayerAlias = "LocalPlayer";
            if (ConnectionState != null) ConnectionState(true);
        }

        public static void ReportScore(long score, string table)
        {
            scores[table] = score;
        }

        public static void RequestScores(string playerID, string table)
        {
            long score;
            if (playerID == PlayerID && scores.TryGetValue(table, out score))
            {
                if (ResponseScoresSuccess != null) ResponseScoresSuccess(playerID, score, table);
            }
            else if (ResponseScoresFailed != null) ResponseScoresFailed(playerID, "no scores", table);
        }

        public static void ReportAchievement(string id)
        {
            if (!achievements.Contains(id)) achievements.Add(id);
        }

        public static void RequestAchievements()
        {
            if (PlayerID == null)
            {
                if (ResponseAchievementsFailed != null) ResponseAchievementsFailed("player not signed in");
            }
            else if (ResponseAchievementsSuccess != null)
                ResponseAchievementsSuccess(achievements.ConvertAll(id => new Achievement { AchievementID = id }).ToArray());
        }

        public static void ResetAchievements()
        {
            achievements.Clear();
        }

        public static void ShowAchievements()
        {
            Debug.Log("GameCenter shows achievements: " + string.Join(", ", achievements));
        }

        public static void ShowLeaderboard()
        {
            Debug.Log("GameCenter shows leaderboard: " + string.Join(", ", scores));
        }
    }
}
