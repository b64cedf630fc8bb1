using UnityEngine;
using UnityEngine.SocialPlatforms;//Used for implementing any type of social plateform
using GooglePlayGames;

public class CheckScript : MonoBehaviour {

    public string leaderboard;

    // Use this for initialization
    void Start () {
        PlayGamesPlatform.DebugLogEnabled = true; // If we set this to true then the debug file will be dumped otherwise we can use this to make false in the final game build
        // Makes Play Games the active Social platform, which the Social calls below and the cast
        // in OnLogOut depend on.
        PlayGamesPlatform.Activate();   //Used to enable play games plateform 
        DontDestroyOnLoad(gameObject); // When new scene loads loginscrpit after it gets initialized in start is not destroyed 
    }
    //Share login between all scenes and does not need to call multiple times    
   
    public void LogIn()    // This method is only responsibe for authenticating users 
    {
        Social.localUser.Authenticate(success => 
            {
                if (success) 
                {
                    Debug.Log("Login Sucess");
                } 
                else
                {
                    Debug.Log("Login failed");
                }
            }
        );
    }

    public void OnShowLeaderBoard()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboard);
    }

    public void OnAddScoreToLeaderBorad(int score)
    {
        // Scores reported while not signed in are dropped without a message.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboard, success =>
                {
                    if (success) {
                        Debug.Log("Update Score Success");
                    } else
                    {
                        Debug.Log("Update Score Fail");
                    }
                }
            );
        }
    }
    /// <summary>
    /// The cast holds only after Activate has run in Start.
    /// </summary>
    public void OnLogOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
    }
    
}
