// Stand-in for the online leaderboard service's client (not the service): each key's entries are
// kept in memory for as long as the program runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dan.Main
{
    public struct Entry
    {
        public string Username;
        public int Score;
    }

    public static class LeaderboardCreator
    {
        static readonly Dictionary<string, List<Entry>> boards = new();

        public static void UploadNewEntry(string publicKey, string username, int score, Action<bool> callback)
        {
            Board(publicKey).Add(new Entry { Username = username, Score = score });
            callback(true);
        }

        // Lowest score first, since scores are times.
        public static void GetLeaderboard(string publicKey, Action<Entry[]> callback) =>
            callback(Board(publicKey).OrderBy(e => e.Score).ToArray());

        static List<Entry> Board(string publicKey) =>
            boards.TryGetValue(publicKey, out var board) ? board : boards[publicKey] = new();
    }
}
