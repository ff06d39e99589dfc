/*
 * Persistent singleton around Google Play Games services. Start enables debug logging, activates
 * the platform so the generic Social API routes to Play Games, then tries to sign in. The public
 * methods show the leaderboard and achievement UIs and report achievement progress and scores,
 * each passing a callback that receives the success flag.
 */
using UnityEngine;


using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;


using EvraTix.Common.Singleton;

public class GPGSManager : SingletonPersistant<GPGSManager>
{
	void Start ()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        SignIn();
    }
    #region Signing In/Out
    public void SignIn()
    {
		// If authentication does not exist, try to authenticate the local user
        if (PlayGamesPlatform.Instance.localUser.authenticated == false)
        {
            // Uses the Social API, which reaches Play Games only after Activate in Start has run.
            Social.localUser.Authenticate((bool success) => { SignInCallback(success); } );
        }
    }
    void SignInCallback(bool success)
    {
        if(success == true)
        {

        }
        else
        {

        }
    }
    public void SignOut()
    {
        if(PlayGamesPlatform.Instance.localUser.authenticated)
        {
            // Only an authenticated user is signed out; otherwise the call is skipped.
            PlayGamesPlatform.Instance.SignOut();
        }
    }
    #endregion

    #region Leaderboards
    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

    // Display specific leaderboard
    public void ShowLeaderboard(string leaderboardID)
    {
        // Opens the UI for one leaderboard ID instead of the list of all leaderboards.
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardID);
    }
    #endregion
    #region Achievements
    public void ShowAchievements()
    {
        Social.ShowAchievementsUI();
    }
    // Report Achievement variables if played
    // onlyReveal - Show achievement as 0% progress
    public void UpdateAchievement(string id, bool onlyReveal = false)
    {
        // If we would like to only show achievement, progress is 0 (incremental)
        // If we would like to complete achievement, progress is 100 (also incremental, but still 100%)
        float progress = onlyReveal ? 0 : 100;
        Social.ReportProgress(id, progress, (bool success) => { ProgressResponse(success); });
    }

    public void UpdateAchievement(string id, double progress)
    {
        // Sends a double percentage straight to the Play Games platform, which allows partial
        // progress such as 50.
        PlayGamesPlatform.Instance.ReportProgress(id, progress, (bool success) => { ProgressResponse(success); });
    }

    void ProgressResponse(bool success)
    {
        if(success == true)
        {

        }
    }
    #endregion

    #region Score Reporting
    public void ReportScore(int score, string boardId)
    {
        Social.ReportScore(score, boardId, (bool success) => { ScoreResponse(success); } );
    }
    public void ReportScore(int score, string boardId, string tag)
    {
        // The tag overload needs the Play Games platform instance, since the generic Social call
        // takes no tag.
        PlayGamesPlatform.Instance.ReportScore(score, boardId, tag, (bool success) => { ScoreResponse(success); });
    }

    void ScoreResponse(bool success)
    {
        if(success == true)
        {

        }
    }
    #endregion
}
