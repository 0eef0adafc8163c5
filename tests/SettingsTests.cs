/*
 * Checks the settings and Google Play features through GameHost's text commands. Where a setting
 * must survive a restart, the test shares one prefs file between successive GameHost launches and
 * deletes it in a finally block. The roses test presses the language switches in set sequences and
 * reads GameManager.rosesOn after each. Social results are read from the printed "social:" lines.
 */
using System.IO;
using Xunit;

// The settings (sound, language, the roses secret) and Google Play through its stand-in, each from a
// launch after the tutorial, which opens on the store menu.
public class SettingsTests
{
    [Fact]
    public void MuteAndLanguageAreKeptForTheNextLaunch()
    {
        string prefs = GameHost.NewPrefsFile();
        try
        {
            using (GameHost game = new GameHost(prefs, afterTutorial: true))
            {
                Assert.Contains("settingsSettings/audioSwitch [State 1]", game.Run("press GameManager.OpenSettings", "show"));
                // The statistics button gives an alert sound while audio is on. HidePopUpNow
                // clears the pop-up, so the next press, after muting, can be checked for silence
                // alone.
                Assert.Contains("sound: alertSound", game.Run("press GameManager.PressButtonsInStatistics kills", "press GameManager.HidePopUpNow"));
                game.Run("press GameManager.SwithcAudioOnOff");
                Assert.DoesNotContain("sound:", game.Run("press GameManager.PressButtonsInStatistics kills"));

                string german = game.Run("press GameManager.TurnGermanOn", "press GameManager.OpenWeapons", "show");
                Assert.Contains("weapon0/unlocked/name: schleuder", german);
                Assert.Contains("comingSoonWeaponsText: mehr waffen in kürze", german);
            }
            // The second launch reads the same prefs file. Audio stays off (State -2), German
            // stays on and translates the settings text, and the statistics button stays silent.
            using (GameHost again = new GameHost(prefs))
            {
                string settings = again.Run("press GameManager.OpenSettings", "show");
                Assert.Contains("audioSwitch [State -2]", settings);
                Assert.Contains("germanSwitch [State 1]", settings);
                Assert.Contains("settingsRestorePurchasesText: käufe wiederherstellen", settings);
                Assert.DoesNotContain("sound:", again.Run("press GameManager.PressButtonsInStatistics kills"));
            }
        }
        finally { File.Delete(prefs); }
    }

    [Fact]
    public void SignedInGameReportsToTheLeaderboardAndSignsInAgainNextLaunch()
    {
        string prefs = GameHost.NewPrefsFile();
        try
        {
            using (GameHost game = new GameHost(prefs, afterTutorial: true))
            {
                Assert.Contains("googlePlayLogInHolder/googlePlaySignInText", game.Run("press GameManager.OpenSettings", "press GooglePlayCrap.SettingsGooglePlaySwitch", "show"));
                string signIn = game.Run("press GooglePlayCrap.LogIn", "show");
                Assert.Contains("social: signed in as Local player", signIn);
                Assert.DoesNotContain("googlePlayLogInHolder", signIn);

                // One minute of play is enough for the game to report level 1 to the level
                // leaderboard and to award two achievements while signed in.
                string played = game.Run("press GameManager.StartGame", "wait 60");
                Assert.Contains("social: score 1 reported to LEADERBOARD_PLAYER_LEVEL_ID", played);
                Assert.Contains("social: achievement ACHIEVEMENT_HUNTER_BEGINNER_ID", played);
                Assert.Contains("social: achievement ACHIEVEMENT_HUNTER_SURVIVOR_ID", played);

                string board = game.Run("press GameManager.ReturnToMenuFromEndScreen", "press GooglePlayCrap.ToLeaderboard");
                // The listing counts three leaderboards. The total kills entry is checked only by
                // its name, since its value depends on the play.
                Assert.Contains("social: leaderboards of Local player (3)", board);
                Assert.Contains("social:   LEADERBOARD_PLAYER_LEVEL_ID = 1", board);
                Assert.Contains("social:   LEADERBOARD_TOTAL_KILLS_ID = ", board);
            }
            using (GameHost again = new GameHost(prefs))
            {
                // The new launch signs in by itself within its first 0.1 s, with no press.
                Assert.Contains("social: signed in as Local player", again.Run("wait 0.1"));
            }
        }
        finally { File.Delete(prefs); }
    }

    // The switches must alternate, Finnish first or English first, ending in English; a repeat or reopening the
    // settings starts over. Once on, a pop-up says so and zombies leave roses where they die.
    [Fact]
    public void RosesComeOnlyInTheRightOrder()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            game.Run("press GameManager.OpenSettings");
            // This run holds a repeated "en" at the fifth press, which starts the count over.
            // Opening the settings again also starts it over, so the four-press run after it
            // begins from zero too.
            foreach (string language in new[] { "fi", "en", "fi", "en", "en", "fi", "en", "fi", "en", "fi" })
            {
                game.Run("press GameManager.ActivateRosesSwitches " + language);
            }
            game.Run("press GameManager.OpenSettings");
            foreach (string language in new[] { "en", "fi", "en", "fi" }) { game.Run("press GameManager.ActivateRosesSwitches " + language); }
            game.Run("press GameManager.OpenSettings");
            foreach (string language in new[] { "en", "fi", "en", "fi", "en" }) { game.Run("press GameManager.ActivateRosesSwitches " + language); }
            // Five alternating presses ending in English are not enough: rosesOn stays false and
            // no pop-up shows.
            Assert.False((bool)game.Static("GameManager", "rosesOn"));
            Assert.DoesNotContain("long roses", game.Run("show"));

            game.Run("press GameManager.OpenSettings");
            foreach (string language in new[] { "en", "fi", "en", "fi", "en", "fi", "en", "fi" }) { game.Run("press GameManager.ActivateRosesSwitches " + language); }
            Assert.False((bool)game.Static("GameManager", "rosesOn"));
            // Eight alternating presses ending in Finnish leave rosesOn false. A ninth press, on
            // English, turns it on and shows the pop-up.
            Assert.Contains("popUpText: long roses", game.Run("press GameManager.ActivateRosesSwitches en", "show"));
            Assert.True((bool)game.Static("GameManager", "rosesOn"));

            string played = game.Run("press GameManager.StartGame");
            // Each round shoots once to each side. Up to 40 rounds are allowed for a zombie to die
            // and print the rose sound.
            for (int i = 0; i < 40 && !played.Contains("sound: roseRound"); i++)
            {
                played += game.Run("drag 400 400 100 350", "drag 1520 400 1820 350");
            }
            Assert.Contains("sound: roseRound", played);
        }
    }

    // Leaderboard and achievements ask to sign in first; closing the sign-in screen keeps the player signed out,
    // also at the next launch; the settings switch opens the sign-in screen too.
    [Fact]
    public void LeaderboardWithoutSignInShowsTheSignInScreen()
    {
        string prefs = GameHost.NewPrefsFile();
        try
        {
            using (GameHost game = new GameHost(prefs, afterTutorial: true))
            {
                // Without a sign-in, the leaderboard opens the sign-in screen and no leaderboard
                // is listed. CloseLogin and, later, Escape both close that screen.
                string leaderboard = game.Run("press GooglePlayCrap.ToLeaderboard", "show");
                Assert.Contains("googlePlayLogInHolder/googlePlayMessageText: sign-in with Google Play", leaderboard);
                Assert.DoesNotContain("social: leaderboards", leaderboard);
                Assert.DoesNotContain("googlePlayLogInHolder", game.Run("press GooglePlayCrap.CloseLogin", "show"));

                string achievements = game.Run("press GooglePlayCrap.ToAchievement", "show");
                Assert.Contains("googlePlayLogInHolder/googlePlaySignInText", achievements);
                Assert.DoesNotContain("social: achievements", achievements);
                Assert.DoesNotContain("googlePlayLogInHolder", game.Run("key Escape", "show"));
                // Having closed the sign-in screen leaves the Google Play switch in the settings
                // at State -2.
                Assert.Contains("settingsGooglePlaySwitch [State -2]", game.Run("press GameManager.OpenSettings", "show"));
            }
            using (GameHost again = new GameHost(prefs))
            {
                // Because that screen was closed, the next launch does not sign in, and the
                // leaderboard asks again.
                string launch = again.Run("wait 0.1", "press GooglePlayCrap.ToLeaderboard", "show");
                Assert.DoesNotContain("signed in", launch);
                Assert.Contains("googlePlayLogInHolder/googlePlaySignInText", launch);
            }
            // Signing in from that screen after all turns the automatic sign-in on.
            using (GameHost again = new GameHost(prefs))
            {
                // Signing in from the leaderboard's sign-in screen is saved in the prefs file, so
                // the third launch signs in by itself.
                again.Run("press GooglePlayCrap.ToLeaderboard", "press GooglePlayCrap.LogIn");
            }
            using (GameHost third = new GameHost(prefs))
            {
                Assert.Contains("social: signed in as Local player", third.Run("wait 0.1"));
            }
        }
        finally { File.Delete(prefs); }
    }
}
