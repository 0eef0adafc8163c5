/*
 * Plays whole games through GameHost's text commands, reading the printed screen ("show") and the
 * zombie positions ("world"), and checks pause, the Back key, the end of a game, its rewards and
 * the continue by an ad. Shoot and WaitForTheEnd advance the game in short steps and collect
 * everything printed, so the assertions search the whole of that text. Each of them stops on its
 * own condition or after a fixed number of steps. Number reads values back out of that text. Some
 * tests start from saved values such as C1 and D1 rather than from a played tutorial.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Pause, resume and Back and the game's end: a zombie reaching Jorg, armor, the end screen, the continue by
// an ad and the way back to the menu with its reward screens. Each launch starts after a completed tutorial,
// on the store menu; a saved game's progress is written with the keys the game itself saves.
public class PauseAndGameOverTests
{
    // The number after "<label>: " in what was printed.
    static int Number(string printed, string label)
    {
        // Regex.Match returns the first match, so in collected output the earliest printed value
        // is read. For "gameOverKills: 4" and the label "gameOverKills", it answers 4. If the
        // label is absent, the group is empty and int.Parse throws FormatException.
        return int.Parse(Regex.Match(printed, Regex.Escape(label) + @": (\d+)").Groups[1].Value);
    }

    /// <summary>
    /// Compares positions within 0.02. GetHashCode answers 0 for every value, so equality always
    /// falls to Equals; a tolerance can give no hash that agrees with it.
    /// </summary>
    sealed class Near : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) { return Math.Abs(a - b) < 0.02f; }
        public int GetHashCode(float a) { return 0; }
    }

    // Plays as a player watching the screen: shoots at a zombie that walks in within the slingshot's reach (x 6 to
    // 10, where the scene's drags hit it, on either side), else waits a moment; until `kills` zombies have died or
    // the game ended. Answers what was printed.
    static string Shoot(GameHost game, int kills)
    {
        string printed = "";
        // The loop allows at most 300 rounds of about 0.55 s of game time each. Zombie hits are
        // counted in all the text collected so far, and the loop stops early once the game over
        // sound has been printed.
        for (int i = 0; i < 300 && GameHost.Count(printed, "sound: zombieHit") < kills && !printed.Contains("sound: gameOverSound"); i++)
        {
            string command = "wait 0.25";
            foreach (var z in GameHost.Zombies(game.Run("world")))
            {
                // Only one drag is made per round. If zombies stand in reach on both sides, the
                // last one listed decides the side.
                if (z.x >= 6 && z.x <= 10) { command = "drag 400 400 100 300"; }
                if (z.x <= -6 && z.x >= -10) { command = "drag 1520 400 1820 300"; }
            }
            printed += game.Run(command, "wait 0.3");
        }
        return printed;
    }

    // Lets the zombies walk in until the end screen shows; answers what was printed.
    static string WaitForTheEnd(GameHost game)
    {
        string printed = "";
        // The loop allows at most 600 half-second waits. Because every round's show output is
        // kept, the returned text also holds the screens printed before the end.
        for (int i = 0; i < 600 && !printed.Contains("gameOverScreen/"); i++) { printed += game.Run("wait 0.5", "show"); }
        return printed;
    }

    [Fact]
    public void PauseStopsTheZombiesAndContinueOrBackResumesThem()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            game.Run("press GameManager.StartGame", "wait 4");
            string paused = game.Run("press GameManager.PauseScreen", "show", "world");
            Assert.Contains("pauseScreen/pauseWaveCount: 1", paused);
            Assert.NotEmpty(GameHost.Zombies(paused));
            // Ten seconds of waiting while paused must leave the zombie list unchanged, position
            // by position.
            Assert.Equal(GameHost.Zombies(paused), GameHost.Zombies(game.Run("wait 10", "world")));

            string resumed = game.Run("press GameManager.ContinueGameFromPause", "wait 6", "show", "world");
            Assert.DoesNotContain("pauseScreen", resumed);
            Assert.True(GameHost.Zombies(resumed).Count > GameHost.Zombies(paused).Count);

            string back = game.Run("press GameManager.PauseScreen", "key Escape", "show", "world");
            Assert.DoesNotContain("pauseScreen", back);
            // Escape on the pause screen resumes the game as Continue does: within one second the
            // zombies have moved.
            Assert.NotEqual(GameHost.Zombies(back), GameHost.Zombies(game.Run("wait 1", "world")));
        }
    }

    [Fact]
    public void BackClosesTheTopScreenFirstAndInTheMenuAsksWhetherToQuit()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            // The in-game ad confirmation opens over the pause screen, so the first Escape closes
            // only the confirmation, and a second one closes the pause screen.
            string both = game.Run("press GameManager.StartGame", "wait 2", "press GameManager.OpenAdConfirmation DoubleXpIngame", "show");
            Assert.Contains("adConfirmationScreen/", both);
            Assert.Contains("pauseScreen/", both);
            string pauseLeft = game.Run("key Escape", "show");
            Assert.DoesNotContain("adConfirmationScreen/", pauseLeft);
            Assert.Contains("pauseScreen/", pauseLeft);
            Assert.DoesNotContain("pauseScreen/", game.Run("key Escape", "show"));
            // During play, with no screen open, Escape does not ask whether to quit.
            Assert.DoesNotContain("wannaQuitScreen", game.Run("key Escape", "show"));

            WaitForTheEnd(game);
            // This game gained no level and no accessory, so Escape on the end screen leads
            // straight to the menu. There, each Escape opens or closes the quit screen in turn.
            string menu = game.Run("key Escape", "show");
            Assert.DoesNotContain("gameOverScreen/", menu);
            Assert.Contains("storeHolder/", menu);
            Assert.Contains("wannaQuitScreen/quitGameText: quit game", game.Run("key Escape", "show"));
            Assert.DoesNotContain("wannaQuitScreen", game.Run("key Escape", "show"));
            Assert.Contains("wannaQuitScreen", game.Run("key Escape", "show"));
            Assert.DoesNotContain("wannaQuitScreen", game.Run("press GameManager.CloseWannaQuit", "show"));

            game.Run("key Escape", "press GameManager.QuitGame");
            // After QuitGame, the test expects Commands.Run to answer false.
            Assert.False((bool)game.CallStatic("Commands", "Run", "wait 1"));
        }
    }

    [Fact]
    public void AZombieLeftToWalkInEndsTheGameWithWhatWasKilledAndEarned()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            game.Run("press GameManager.StartGame");
            // Shoot may see more than two hits before it stops, so the actual count is used in
            // what follows. With 2 kills, the end screen must read "damage XP 6" and "20 kill
            // coins".
            int kills = GameHost.Count(Shoot(game, 2), "sound: zombieHit");
            Assert.True(kills >= 2);
            string end = WaitForTheEnd(game);
            Assert.Contains("sound: gameOverSound", end);
            Assert.Contains("gameOverWaveCount: 0", end);
            Assert.Contains("gameOverKills: " + kills, end);
            Assert.Contains("damage XP " + 3 * kills, end);
            Assert.Contains(10 * kills + " kill coins", end);
            Assert.Contains("0 wave bonus coins", end);
            // The end screen's experience and coins must match the top bar. The test expects X1 to
            // equal the kills, D1 to be 1 and B4 to equal the end screen's coins.
            Assert.Equal(Number(end, "experienceAmount"), Number(end, "gameOverExperience"));
            Assert.Equal(Number(end, "currencyText"), Number(end, "gameOverCoins"));
            Assert.Contains("gameOverContinueWithAd/gameOverScreenWatchAdToContinue: continue game", end);

            Assert.Equal(kills, game.Pref("X1"));
            Assert.Equal(1, game.Pref("D1"));
            Assert.Equal(Number(end, "gameOverCoins"), game.Pref("B4"));
        }
    }

    [Fact]
    public void ArmorTakesTheZombiesThatReachJorgUntilItRunsOut()
    {
        using (GameHost game = new GameHost(saved: new() { ["D1"] = 4 }))
        {
            game.Run("press GameManager.OpenAccessories", "scroll accessoryUiHolder 1", "press WeaponManager.SetAccessoryArsenal1");
            Assert.Contains("armorText: 25", game.Run("press GameManager.StartGame", "show"));

            string first = "";
            for (int i = 0; i < 100 && !first.Contains("sound: zombieHit"); i++) { first += game.Run("wait 0.2"); }
            string armor = game.Run("show");
            // The first zombie to reach Jorg costs six armor, from 25 to 19, and the game goes on.
            Assert.Contains("armorText: 19", armor);
            Assert.DoesNotContain("gameOverScreen/", armor);

            string end = WaitForTheEnd(game);
            Assert.Contains("armorText: 0", end);
            Assert.Contains("gameOverKills: 4", end);
        }
    }

    [Fact]
    public void TheMenuIsReachedThroughARewardScreenOnlyAfterALevelOrAnAccessoryWasGained()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = 48 }))
        {
            game.Run("press GameManager.StartGame");
            Shoot(game, 1);
            WaitForTheEnd(game);
            int coins = game.Pref("B4");
            string levelUp = game.Run("press GameManager.ReturnToMenuFromEndScreen", "show");
            // C1 at 48 plus one kill's XP gives level 2 on the reward screen, with 50 coins added
            // to B4 and no weapon unlock.
            Assert.Contains("rewardScreenLevelHolder/rewardScreenLevelText: 2", levelUp);
            Assert.Contains("rewardScreenCoinHolder/rewardScreenCoinText: 50", levelUp);
            Assert.DoesNotContain("rewardScreenWeaponUnlock", levelUp);
            Assert.Equal(coins + 50, game.Pref("B4"));
            string menu = game.Run("press GameManager.CloseRewardScreen", "show");
            Assert.DoesNotContain("rewardScreen", menu);
            Assert.Contains("storeHolder/", menu);

            game.Run("press GameManager.StartGame");
            WaitForTheEnd(game);
            // The second game has no kill, so nothing is gained and the end screen leads straight
            // to the menu.
            string plain = game.Run("press GameManager.ReturnToMenuFromEndScreen", "show");
            Assert.DoesNotContain("rewardScreen", plain);
            Assert.Contains("storeHolder/", plain);
        }

        using (GameHost game = new GameHost(saved: new() { ["C1"] = 338 }))
        {
            game.Run("press GameManager.StartGame");
            Shoot(game, 1);
            WaitForTheEnd(game);
            // From C1 at 338, one kill reaches level 5 with 125 coins and a weapon unlock. Escape
            // works on the reward screen too.
            string weapon = game.Run("key Escape", "show");
            Assert.Contains("rewardScreenLevelText: 5", weapon);
            Assert.Contains("rewardScreenCoinText: 125", weapon);
            Assert.Contains("rewardScreenWeaponUnlock/rewardScreenUnlock", weapon);
            Assert.DoesNotContain("rewardScreen", game.Run("key Escape", "show"));
        }

        // Wave 2 completed for the first time unlocks the first accessory; the knight armor (wave record 13) lasts it.
        using (GameHost game = new GameHost(saved: new() { ["D1"] = 13, ["C1"] = 1000 }))
        {
            game.Run("press GameManager.OpenAccessories", "scroll accessoryUiHolder 9", "press WeaponManager.SetAccessoryArsenal1");
            game.Run("press GameManager.StartGame");
            Assert.Contains("gameOverWaveCount: 2", WaitForTheEnd(game));
            string unlock = game.Run("press GameManager.ReturnToMenuFromEndScreen", "show");
            Assert.Contains("rewardScreenWeaponUnlock/rewardScreenUnlock: unlocked", unlock);
            Assert.DoesNotContain("rewardScreenLevelHolder", unlock);
            Assert.Contains("accessoriesNotification", unlock);
            Assert.DoesNotContain("rewardScreen", game.Run("press GameManager.CloseRewardScreen", "show"));
        }
    }

    [Fact]
    public void ContinuingByAnAdPushesTheZombiesBackAndPlaysOn()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            game.Run("press GameManager.StartGame");
            WaitForTheEnd(game);
            List<float> atJorg = GameHost.Zombies(game.Run("world")).Select(z => z.x).ToList();
            Assert.Contains(atJorg, x => Math.Abs(x) < 2);
            string revived = game.Run("press GameManager.ShowRewardedVideoForContinueGame", "show", "world");
            Assert.Contains("ad: shown rewardedVideo -> Finished", revived);
            Assert.DoesNotContain("gameOverScreen/", revived);
            Assert.Contains("ingameFlareTimer", revived);
            Assert.Contains("flaresAmountText: 1", revived);
            // Each zombie must be 3 units farther from Jorg than before the ad, within Near's
            // 0.02, in the same order. Only distances are compared, so the side of each zombie
            // does not matter.
            Assert.Equal(atJorg.Select(x => Math.Abs(x) + 3), GameHost.Zombies(revived).Select(z => Math.Abs(z.x)), new Near());
            Assert.Contains("sound: gameOverSound", WaitForTheEnd(game));
        }

        // With the game's flare spent, the continue still launches its free flare.
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            // UseFlare 0 spends the game's only flare before the end. After the continue, the
            // count shows 0, yet an AmmoScript object is in the world and no out-of-ammo text
            // shows.
            game.Run("press GameManager.StartGame", "press GameManager.UseFlare 0");
            WaitForTheEnd(game);
            string revived = game.Run("press GameManager.ShowRewardedVideoForContinueGame", "show", "world");
            Assert.Contains("flaresAmountText: 0", revived);
            Assert.Contains(" AmmoScript at", revived);
            Assert.DoesNotContain("outOfAmmoText", revived);
        }
    }
}
