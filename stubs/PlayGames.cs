// Stand-in for the Google Play Games plug-in (GooglePlayGames): no sign-in service is reached, so
// sign-in answers "not signed in"; it keeps the best score reported for each leaderboard.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        readonly Dictionary<string, long> best = new Dictionary<string, long>();

        public static void Activate() => Social.Active = Instance;

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            Console.WriteLine("Play Games: not signed in");
            callback(false);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!best.TryGetValue(board, out long old) || score > old)
            {
                best[board] = score;
            }
            callback(true);
        }

        public void ShowLeaderboardUI() =>
            Console.WriteLine("Leaderboard: " + string.Join(", ", best.Select(b => $"{b.Key} {b.Value}")));
    }
}
