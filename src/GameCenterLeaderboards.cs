/*
 * Opens the platform's leaderboard screen through Unity's Social API.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterLeaderboards : MonoBehaviour {

    bool isFromStart = false;

    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
