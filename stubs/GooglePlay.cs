// Stand-in for the Google Play games services plug-in (sign-in, leaderboards, achievements):
// no service is reached; each call prints what a person would see.
using System;
using UnityEngine;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
    public bool IsSuccess;
    public int code;
}

public class GooglePlayConnection
{
    public static readonly GooglePlayConnection Instance = new GooglePlayConnection();
    public static GPConnectionState State { get; private set; }
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    public void Connect()
    {
        // Sign-in succeeds at once and is reported before this returns, whereas the plug-in signs
        // in through Play services and answers later, possibly with a failure code.
        State = GPConnectionState.STATE_CONNECTED;
        Debug.Log("[play games] signed in");
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = true, code = 0 });
    }

    public void Disconnect()
    {
        State = GPConnectionState.STATE_DISCONNECTED;
        Debug.Log("[play games] signed out");
    }
}

public class GooglePlayManager
{
    public static readonly GooglePlayManager Instance = new GooglePlayManager();
    public void ShowLeaderBoardsUI() => Debug.Log("[play games] leaderboards");
    public void ShowLeaderBoardById(string id) => Debug.Log("[play games] leaderboard " + id);
    public void ShowAchievementsUI() => Debug.Log("[play games] achievements");
    public void SubmitScore(string name, long score) => Debug.Log("[play games] score " + score + " to " + name);
    public void SubmitScoreById(string id, long score) => Debug.Log("[play games] score " + score + " to " + id);
    public void UnlockAchievementById(string id) => Debug.Log("[play games] achievement unlocked " + id);
    public void IncrementAchievementById(string id, int steps) => Debug.Log("[play games] achievement " + id + " +" + steps);
    public void ResetAllAchievements() => Debug.Log("[play games] achievements reset");
}

public class GooglePlusAPI
{
    public static readonly GooglePlusAPI Instance = new GooglePlusAPI();
    public void ClearDefaultAccount() => Debug.Log("[play games] default account cleared");
}
