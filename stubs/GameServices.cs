// Stand-in for the sign-in and leaderboard service, which is not rebuilt: signing in always
// succeeds, and each board keeps its best submitted score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameServices
{
    static GameServices instance;
    readonly Dictionary<LeaderboardNames, long> scores = new Dictionary<LeaderboardNames, long>();

    public static GameServices Instance
    {
        get
        {
            if (instance == null)
                instance = new GameServices();
            return instance;
        }
    }

    public void LogIn(Action<bool> completed)
    {
        Debug.Log("Signed in to the game service");
        completed(true);
    }

    public void SubmitScore(long score, LeaderboardNames board, Action<bool, GameServicesError> completed)
    {
        scores.TryGetValue(board, out var best);
        scores[board] = Math.Max(best, score);
        Debug.Log("Submitted " + score + " to " + board);
        completed(true, GameServicesError.Success);
    }

    public void ShowLeaderboadsUI()
    {
        foreach (var pair in scores)
            Debug.Log("Leaderboard " + pair.Key + ": " + pair.Value);
    }
}
