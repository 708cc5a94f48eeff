/*
 * Keeps one persistent leaderboard component across scenes, signs the local user in to Unity's
 * Social API on Start, and reports game statistics to six leaderboards. Start fills in the
 * leaderboard IDs before calling LogIn, so they are set before any report runs. A successful
 * sign-in submits the best score and sets the static checkSignIn flag to 1, or to 0 on failure.
 * Each report method does nothing unless the user is authenticated, and ShowLeaderBoard submits
 * all six values before opening the leaderboard UI.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.UI;

public class LeaderboardController : MonoBehaviour{

    /// <summary>
    /// Becomes 1 after a successful sign-in and 0 after a failed one; it stays at its default of 0
    /// until the authentication callback runs.
    /// </summary>
    public static int checkSignIn;

    private static LeaderboardController instance;

    public string leaderboardMission;
    public string leaderboardMaps;
    public string leaderboardVehicle;
    public string leaderboardDoubleCoins;
    public string leaderboardBestScore;
    public string leaderboardTotalCoins;

    public static LeaderboardController Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
            Destroy(gameObject);
    }

	// Use this for initialization
	void Start () {
        // These assignments overwrite any Inspector values and must come before LogIn, because its
        // success callback reports to leaderboardBestScore.
        leaderboardMission = "YOUR_LEADERBOARD_MISSION_ID";
        leaderboardMaps = "YOUR_LEADERBOARD_MAPS_ID";
        leaderboardVehicle = "YOUR_LEADERBOARD_VEHICLE_ID";
        leaderboardDoubleCoins = "YOUR_LEADERBOARD_DOUBLE_COINS_ID";
        leaderboardBestScore = "YOUR_LEADERBOARD_BEST_SCORE_ID";
        leaderboardTotalCoins = "YOUR_LEADERBOARD_TOTAL_COINS_ID";
        LogIn();
    }

    public void LogIn()
    {
        
    // The callback runs when the platform answers, which may be after LogIn has returned, so
    // checkSignIn is not yet set at that point.
    UnityEngine.Social.localUser.Authenticate((bool success) =>
    {
        if (success)
        {
            OnAddScoreToLeaderBorad();
            checkSignIn = 1;
        }
        else
        {
            checkSignIn = 0;
        }
    });
}

    /// <summary>
    /// When the user is not signed in, every report is skipped, but ShowLeaderboardUI is still
    /// called.
    /// </summary>
    public void ShowLeaderBoard_Android()
    {
        OnAddMissionToLeaderBorad();
        OnAddMapToLeaderBorad();
        OnAddVehicleToLeaderBorad();
        OnAddDoubleCoinsToLeaderBorad();
        OnAddScoreToLeaderBorad();
        OnAddTotalCoinsToLeaderBorad();
        UnityEngine.Social.ShowLeaderboardUI();
        Debug.Log("ShowLB_Android");
    }

    public void OnAddMissionToLeaderBorad()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ReportScore(DataManager.Instance.Missions, leaderboardMission, (bool success) =>
            {
                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void OnAddMapToLeaderBorad()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ReportScore(DataManager.Instance.Maps, leaderboardMaps, (bool success) =>
            {
                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void OnAddVehicleToLeaderBorad()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ReportScore(DataManager.Instance.Vehicle, leaderboardVehicle, (bool success) =>
            {
                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void OnAddDoubleCoinsToLeaderBorad()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            UnityEngine.Social.ReportScore(DataManager.Instance.X2Coins, leaderboardDoubleCoins, (bool success) =>
            {
                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void OnAddScoreToLeaderBorad()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            // The key is the current BadLogic.nameMap followed by "BESTSCORE", so a nameMap of
            // "City" reads "CityBESTSCORE". GetInt returns 0 for a missing key, and 0 is then
            // reported.
            UnityEngine.Social.ReportScore(PlayerPrefs.GetInt(BadLogic.nameMap + "BESTSCORE"), leaderboardBestScore, (bool success) =>
            {
                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void OnAddTotalCoinsToLeaderBorad()
    {
        if (UnityEngine.Social.localUser.authenticated)
        {
            // Reports the stored coin total, which reads as 0 when "COIN" has never been saved.
            UnityEngine.Social.ReportScore(PlayerPrefs.GetInt("COIN"), leaderboardTotalCoins, (bool success) =>
            {
                if (success)
                {

                }
                else
                {

                }
            });
        }
    }

    public void OnLogOut()
    {
    }
    
    public void ShowLeaderBoard()
    {
        // An active SoundMusicManager must exist in the loaded scenes, because its tap sound plays
        // before the leaderboards are updated and shown.
        FindObjectOfType<SoundMusicManager>().TapIAP();
        ShowLeaderBoard_Android();
    }
}
