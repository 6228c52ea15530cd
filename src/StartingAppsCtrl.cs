/*
 * Keeps this object across scene loads. On Start it activates Google Play Games with debug logging
 * and tries to sign in the local user, only logging the result.
 */
using UnityEngine;
using GooglePlayGames;

public class StartingAppsCtrl : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        StartGooglePlayGames();
    }

    void StartGooglePlayGames()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            // handle success or failure
            if (success)
            {
                Debug.Log("User logged in");
            }
            else
            {
                Debug.Log("User failed to log in");
            }
        });
    }
}
