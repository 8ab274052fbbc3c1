// Stand-in for the Google Play games plug-in: sign-in (GooglePlayConnection) and leaderboards
// (GooglePlayManager). connect() signs the player in; a board keeps its best score while the game runs.
using System.Collections.Generic;
using UnityEngine;

public class GooglePlayConnection
{
    public static readonly GooglePlayConnection instance = new GooglePlayConnection();

    internal bool signedIn;

    public void connect()
    {
        signedIn = true;
        Debug.Log("Google Play: signed in");
    }
}

public class GooglePlayManager
{
    public static readonly GooglePlayManager instance = new GooglePlayManager();

    Dictionary<string, int> boards = new Dictionary<string, int>();

    public void submitScoreById(string leaderboardId, int score)
    {
        int best;
        if (!GooglePlayConnection.instance.signedIn)
        {
            Debug.Log("Google Play: not signed in, score " + score + " refused");
        }
        else if (!boards.TryGetValue(leaderboardId, out best) || score > best)
        {
            boards[leaderboardId] = score;
        }
    }

    public void showLeaderBoardById(string leaderboardId)
    {
        int best;
        boards.TryGetValue(leaderboardId, out best);
        Debug.Log("Google Play leaderboard " + leaderboardId + ": " + best);
    }
}
