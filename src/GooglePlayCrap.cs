/*
 * Connects the game to Google Play Games: it signs the player in, sends scores to three
 * leaderboards, and unlocks or advances achievements, while showing or hiding the login panel and
 * setting the settings-screen switch. Start must run first, because it activates the Play Games
 * platform that every later Social call goes through. The PlayerPrefs key "AutoLogin" holds the
 * shared sign-in choice: 1 means sign in automatically at Start, and 0 or a missing key means wait
 * for the player. IsConnectedToGoogleServices caches the result of the last authentication
 * callback, while most checks read Social.localUser.authenticated directly.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;

public class GooglePlayCrap : MonoBehaviour
{

    /// <summary>
    /// Set in Awake so other scripts can reach the last instance that woke without looking it up.
    /// </summary>
    public static GooglePlayCrap googlePlayInstance;

    public GameObject googlePlayLogInHolder;
    public GameObject leaderBoardButton;
    public GameObject achievementButton;

    public GameObject leaderBoardButtonEndScreen;
    public GameObject achievementButtonEndScreen;
    public GameObject settingsGooglePlayLoginButton;
    public GameObject settingsRestorePurchasesButton;
    public GameObject vellemexButtonEndScreen;
    public GameObject vellemexButtonSettings;
    public GameObject settingsStatisticsButton;
    public GameObject settingsSettingsButton;
    public Animator settingsGooglePlaySwitch;

    private string leaderboardTotalKills = "LEADERBOARD_TOTAL_KILLS_ID";
    private string leaderboardHighestWave = "LEADERBOARD_HIGHEST_WAVE_ID";
    private string leaderboardPlayerLevel = "LEADERBOARD_PLAYER_LEVEL_ID";

    private string stagedAchiHunterBeginner = "ACHIEVEMENT_HUNTER_BEGINNER_ID";
    private string stagedAchiHunterAmateur = "ACHIEVEMENT_HUNTER_AMATEUR_ID";
    private string stagedAchiHunterHobbyist = "ACHIEVEMENT_HUNTER_HOBBYIST_ID";
    private string stagedAchiHunterSurvivor = "ACHIEVEMENT_HUNTER_SURVIVOR_ID";
    private string stagedAchiHunterPro = "ACHIEVEMENT_HUNTER_PRO_ID";
    private string stagedAchiHunterMaster = "ACHIEVEMENT_HUNTER_MASTER_ID";
    private string stagedAchiHunterJorg = "ACHIEVEMENT_HUNTER_JORG_ID";

    private string achiSurvivorBeginner = "ACHIEVEMENT_SURVIVOR_BEGINNER_ID";
    private string achiSurvivorAmateur = "ACHIEVEMENT_SURVIVOR_AMATEUR_ID";
    private string achiSurvivorHobbyist = "ACHIEVEMENT_SURVIVOR_HOBBYIST_ID";
    private string achiSurvivorSurvivor = "ACHIEVEMENT_SURVIVOR_SURVIVOR_ID";
    private string achiSurvivorPro = "ACHIEVEMENT_SURVIVOR_PRO_ID";
    private string achiSurvivorMaster = "ACHIEVEMENT_SURVIVOR_MASTER_ID";
    private string achiSurvivorJorg = "ACHIEVEMENT_SURVIVOR_JORG_ID";

    public bool IsConnectedToGoogleServices
    {
        get;
        set;
    }

    void Awake()
    {
        googlePlayInstance = this;
    }

    public void ShowLoginScreen(bool firstTime)
    {
        googlePlayLogInHolder.SetActive(true);
    }

    /// <summary>
    /// Writes 0 only when the key is missing, so a choice the player already made is kept. A
    /// missing key becomes an explicit "no auto sign-in".
    /// </summary>
    public void CloseLogin()
    {
        if (PlayerPrefs.HasKey("AutoLogin") == false)
        {
            PlayerPrefs.SetInt("AutoLogin", 0);
        }
        googlePlayLogInHolder.SetActive(false);
    }

    /// <summary>
    /// Leaderboards receive stored lifetime values: the saved total kills, the wave record, and the
    /// player level plus one (stored level 4 is reported as 5). Achievements receive only this
    /// run's kills.
    /// </summary>
    public void UpdateStuffOnEndscreen(int kills, int wave)
    {
        AddHiscoreToLeaderboard(PlayerPrefs.GetInt(DataManager.instance.totalKillsString), leaderboardTotalKills);
        AddHiscoreToLeaderboard(GameManager.waveRecord, leaderboardHighestWave);
        AddHiscoreToLeaderboard(GameManager.playerLevel + 1, leaderboardPlayerLevel);
        AddToAllKillAchis(kills);
    }

    public void AddHiscoreToLeaderboard(int scoreToSubmit, string leaderboardId)
    {
        Social.ReportScore(scoreToSubmit, leaderboardId, (bool success) =>
        {
        });
    }

    public void AddToAchievement(string achiString, int amount)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(achiString, amount, (bool success) =>
        {

        });
    }

    /// <summary>
    /// Adds the same amount to all seven staged achievements, so they advance together. For
    /// example, 12 kills adds 12 to each of them.
    /// </summary>
    public void AddToAllKillAchis(int amountti)
    {
        AddToAchievement(stagedAchiHunterBeginner, amountti);
        AddToAchievement(stagedAchiHunterAmateur, amountti);
        AddToAchievement(stagedAchiHunterHobbyist, amountti);
        AddToAchievement(stagedAchiHunterSurvivor, amountti);
        AddToAchievement(stagedAchiHunterPro, amountti);
        AddToAchievement(stagedAchiHunterMaster, amountti);
        AddToAchievement(stagedAchiHunterJorg, amountti);
    }

    /// <summary>
    /// The thresholds build on each other, so every tier at or below the reached wave is reported
    /// again each time. For wave 9, the checks 9&gt;1, 9&gt;3, 9&gt;5 and 9&gt;8 pass, so Beginner,
    /// Amateur, Hobbyist and Survivor are reported, and Pro (needs more than 10) is not.
    /// </summary>
    public void CompleteWaveAchievements(int wave)
    {
        GameManager.instance.debugText1.text = "lol3";

        if (wave > 1)
        {
            GameManager.instance.debugText1.text = "lol4";
            CompleteAchievement(achiSurvivorBeginner); //survive for some time
        }
        if (wave > 3)
        {
            CompleteAchievement(achiSurvivorAmateur); //survive for some time
        }
        if (wave > 5)
        {
            CompleteAchievement(achiSurvivorHobbyist); //survive for some time
        }
        if (wave > 8)
        {
            CompleteAchievement(achiSurvivorSurvivor); //survive for some time
        }
        if (wave > 10)
        {
            CompleteAchievement(achiSurvivorPro); //survive for some time
        }
        if (wave > 15)
        {
            CompleteAchievement(achiSurvivorMaster); //survive for some time
        }
        if (wave > 20)
        {
            CompleteAchievement(achiSurvivorJorg); //survive for some time
        }
    }

    /// <summary>
    /// A progress of 100.0 through the Social API unlocks a standard achievement outright.
    /// Incremental ones go through AddToAchievement instead.
    /// </summary>
    public void CompleteAchievement(string achievementString)
    {
        Social.ReportProgress(achievementString, 100.0f, (bool success) => {
            // handle success or failure
            if (success == true)
            {
                GameManager.instance.debugText1.text = "reported progress";
            }
            else
            {
                GameManager.instance.debugText1.text = "reported fail";
            }
        });
    }

    void Start()
    {
        // Activate installs Play Games as Social.Active. Without it, the Social calls in this
        // class would not reach Google Play Games.
        GooglePlayGames.PlayGamesPlatform.Activate();
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

        // A missing key and a value of 0 both skip automatic sign-in, so a first-time player is
        // never signed in without a button press.
        if (PlayerPrefs.HasKey("AutoLogin") == true)
        {
            if (PlayerPrefs.GetInt("AutoLogin") == 1)
            {
                AutoLogIn();
            }
        }
    }

    public void AutoLogIn()
    {
        ConnectToGoogleServices(false);
    }

    public void LogIn()
    {
        ConnectToGoogleServices(true);
    }

    /// <summary>
    /// State 1 shows the switch as on only when the player is signed in and auto sign-in is
    /// enabled. Every other case shows -2.
    /// </summary>
    public void UpdateSettingsSwitch(bool spawn)
    {
        if (spawn == true)
        {
            if (Social.localUser.authenticated == true)
            {
                if (PlayerPrefs.GetInt("AutoLogin") == 1)
                {
                    settingsGooglePlaySwitch.SetInteger("State", 1);
                }
                else
                {
                    settingsGooglePlaySwitch.SetInteger("State", -2);
                }
            }
            else
            {
                settingsGooglePlaySwitch.SetInteger("State", -2);
            }
        }
    }

    public bool CheckIfConnected()
    {
        bool isConnected = false;

        if (Social.localUser.authenticated == true)
        {
            isConnected = true;
        }

        return isConnected;
    }

    /// <summary>
    /// When the player is signed in, the switch only flips the stored auto sign-in value between 1
    /// and 0 and does not sign out. When not signed in, it opens the login panel instead.
    /// </summary>
    public void SettingsGooglePlaySwitch()
    {
        if (Social.localUser.authenticated == true)
        {
            GameManager.instance.debugText1.text = "Authenticated, changing autolog from: " + PlayerPrefs.GetInt("AutoLogin");

            if (PlayerPrefs.GetInt("AutoLogin") == 1)
            {
                PlayerPrefs.SetInt("AutoLogin", 0);
            }
            else
            {
                PlayerPrefs.SetInt("AutoLogin", 1);
            }
            UpdateSettingsSwitch(false);
        }
        else
        {
            GameManager.instance.debugText1.text = "Not authenticated, trying to log-in";

            ShowLoginScreen(false);
        }
    }

    public bool ConnectToGoogleServices(bool loginWithButton)
    {
        // On failure, an existing key is forced to 0, so the next Start will not retry; a missing
        // key stays missing. On success, a missing key becomes 1, and a button login sets 1 even
        // over a stored 0.
        System.Action<bool> onAuthenticated = delegate (bool success)
            {
                IsConnectedToGoogleServices = success;
        
                if (success == false)
                {
                    if (PlayerPrefs.HasKey("AutoLogin") == true)
                    {
                        PlayerPrefs.SetInt("AutoLogin", 0);
                    }
                }
                else
                {
                    if (PlayerPrefs.HasKey("AutoLogin") == false)
                    {
                        PlayerPrefs.SetInt("AutoLogin", 1);
                    }

                    if (loginWithButton == true)
                    {
                        PlayerPrefs.SetInt("AutoLogin", 1);
                    }
                }
            };
        
        // Authenticate is started only when no user is signed in, so repeated calls do not start a
        // new attempt.
        if (Social.localUser.authenticated == false)
        {
            Social.localUser.Authenticate(onAuthenticated);
        }

        // Either way, an open login panel is closed. IsConnectedToGoogleServices here still holds
        // whatever the callback last set, which may be before this attempt finishes.
        if (IsConnectedToGoogleServices == true)
        {
            if (googlePlayLogInHolder.activeInHierarchy == true)
            {
                CloseLogin();
            }
        }
        else
        {
            if (googlePlayLogInHolder.activeInHierarchy == true)
            {
                CloseLogin();
            }
        }

        UpdateSettingsSwitch(false);

        return IsConnectedToGoogleServices;
    }

    /// <summary>
    /// The cached flag is cleared when the platform reports no signed-in user, which brings up the
    /// login panel. The achievements screen opens only for a signed-in user.
    /// </summary>
    public void ToAchievement()
    {
        if (Social.localUser.authenticated == false)
        {
            IsConnectedToGoogleServices = false;
        }

        if (IsConnectedToGoogleServices == false)
        {
            ShowLoginScreen(false);
        }

        if (Social.localUser.authenticated == true)
        {
            Social.ShowAchievementsUI();
        }
    }

    public void LoadScoresTest()
    {

    }

    /// <summary>
    /// This follows the same steps as ToAchievement, but opens the leaderboard screen.
    /// </summary>
    public void ToLeaderboard()
    {
        if (Social.localUser.authenticated == false)
        {
            IsConnectedToGoogleServices = false;
        }

        if (IsConnectedToGoogleServices == false)
        {
            ShowLoginScreen(false);
        }

        if (Social.localUser.authenticated == true)
        {
            Social.ShowLeaderboardUI();
        }
    }
}
