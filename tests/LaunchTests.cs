using System;
using System.IO;
using System.Linq;
using Xunit;

// Launch (job 1): a first launch greets with the welcome screen; a later one, after the tutorial, restores the saved
// progress (coins, XP and level, wave record, language, sound) and opens on the store menu.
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
        string prefs = Path.Combine(Path.GetTempPath(), "slingshot-" + Guid.NewGuid().ToString("N") + ".prefs");
        try
        {
            string progress;
            using (GameHost first = new GameHost(prefs))
            {
                string welcome = first.Run("show");
                Assert.Contains("welcomeScreen/welcomeScreenEnglishBubble [State 0]", welcome);
                Assert.DoesNotContain("storeHolder/", welcome);
                Assert.DoesNotContain("currencyText", welcome);

                first.Run("press GameManager.TurnEnglishOn", "press GameManager.StartTutorial");
                TutorialTests.PlayUntil(first, "tutorial completed");
                first.Run("press GameManager.ReturnToMenuFromEndScreen", "press GameManager.OpenSettings", "press GameManager.TurnFinnishOn",
                    "press GameManager.SwithcAudioOnOff", "press GameManager.StartGame");
                for (int i = 0; i < 1000 && !first.Run("show").Contains("gameOverScreen/"); i++)
                {
                    TutorialTests.ShootAtAZombie(first);
                    first.Run("wait 0.3");
                }
                progress = TopBar(first.Run("show"));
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
    }
}
