using System.IO;
using System.Linq;
using Xunit;

// Launch: a first launch greets with the welcome screen; a later one, after the tutorial and two games,
// restores the saved progress (coins, XP and level, wave record, language, sound) and opens on the store menu.
public class LaunchTests
{
    // The level, experience, coins and wave record texts that `show` prints.
    static string TopBar(string screen)
    {
        return string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("playerLevelHolder/") && l.Contains(": ")));
    }

    [Fact]
    public void AFirstLaunchWelcomesAndALaterOneRestoresTheProgressInTheMenu()
    {
        using (GameHost first = new GameHost())
        {
            string welcome = first.Run("show");
            Assert.Contains("welcomeScreen/welcomeScreenEnglishBubble [State 0]", welcome);
            Assert.DoesNotContain("storeHolder/", welcome);
            Assert.DoesNotContain("currencyText", welcome);
        }

        // After the tutorial (TutorialTests plays it to the key it saves), two games in Finnish and without sound, each
        // played to its end (which reports the kills), save the progress; one game's XP falls short of level 2.
        string prefs = GameHost.NewPrefsFile();
        try
        {
            string progress;
            using (GameHost game = new GameHost(prefs, afterTutorial: true))
            {
                game.Run("press GameManager.OpenSettings", "press GameManager.TurnFinnishOn", "press GameManager.SwithcAudioOnOff",
                    "press GameManager.StartGame");
                Assert.Contains("analytics: TotalKills", game.Play("analytics: TotalKills"));
                game.Run("press GameManager.ReturnToMenuFromEndScreen", "press GameManager.StartGame");
                Assert.Contains("analytics: TotalKills", game.Play("analytics: TotalKills"));
                progress = TopBar(game.Run("show"));
            }
            Assert.Contains("playerLevelText: 02", progress);
            Assert.Contains("waveRecordUnderCurrencyText: ", progress);

            using (GameHost later = new GameHost(prefs))
            {
                string menu = later.Run("show");
                Assert.Equal(progress, TopBar(menu));
                Assert.DoesNotContain("welcomeScreen", menu);
                Assert.Contains("playerLevelHolder/levelText: taso", menu);
                Assert.Contains("storeHolder/storeWeapons/weaponUiHolder/weapon0/unlocked/name: ritsa", menu);
                Assert.Equal(0f, later.Static("UnityEngine.AudioListener", "volume"));
                string quietly = later.Run("key Escape", "show");
                Assert.Contains("wannaQuitScreen/quitGameText", quietly);
                Assert.DoesNotContain("sound:", quietly);
            }
        }
        finally
        {
            File.Delete(prefs);
        }

        // Experience past the last level's requirement: the launch still restores the menu, the last level shown.
        using (GameHost top = new GameHost(saved: new() { ["C1"] = 500000000 }))
        {
            string menu = top.Run("show");
            Assert.DoesNotContain("Exception", menu);
            Assert.Contains("playerLevelText: 100", menu);
            Assert.Contains("experienceAmount: 500000000/", menu);
        }
    }
}
