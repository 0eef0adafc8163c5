using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The tutorial: from the welcome screen, dragging at the dummies as the hints ask, to "tutorial completed".
public class TutorialTests
{
    // A flatter, longer drag from the right that meets a zombie at x 4..6.5 low on the body.
    const string BodyDragRight = "drag 400 400 -100 500";

    static string Hint(string screen)
    {
        Match m = Regex.Match(screen, "tutorialHelpText: (.*)");
        return m.Success ? m.Groups[1].Value : null;
    }

    // Plays on (the flare when the hint asks for it) until the screen shows the text; answers the hints seen on the way.
    static List<string> PlayUntil(GameHost game, string text)
    {
        List<string> hints = new List<string>();
        for (int i = 0; i < 400; i++)
        {
            string screen = game.Run("show");
            string hint = Hint(screen);
            if (hint != null && (hints.Count == 0 || hints[hints.Count - 1] != hint)) { hints.Add(hint); }
            if (screen.Contains(text)) { return hints; }
            if (hint != null && hint.Contains("use a flare")) { game.Run("press GameManager.UseFlare 0"); }
            game.ShootAtAZombie();
            game.Run("wait 0.3");
        }
        throw new Exception("never shown: " + text + "; hints seen: " + string.Join(" | ", hints));
    }

    // Lets the game run until the dummy walks on the ground within x of Jorg.
    static void WaitUntilWithin(GameHost game, string dummy, float x)
    {
        for (int i = 0; i < 600; i++)
        {
            if (GameHost.Zombies(game.Run("world")).Any(z => z.path.EndsWith(dummy) && Math.Abs(z.y) < 0.05f && Math.Abs(z.x) <= x)) { return; }
            game.Run("wait 0.05");
        }
        throw new Exception(dummy + " never came within " + x);
    }

    static float Health(GameHost game, string dummy)
    {
        return GameHost.Zombies(game.Run("world")).First(z => z.path.EndsWith(dummy)).health;
    }

    [Fact]
    public void TheTutorialIsPlayedFromTheWelcomeScreenToItsEndAndSaved()
    {
        using (GameHost game = new GameHost())
        {
            Assert.Contains("welcomeScreen/welcomeScreenEnglishBubble [State 0]", game.Run("show"));
            string english = game.Run("press GameManager.TurnEnglishOn", "show");
            Assert.Contains("welcomeScreen/welcomeScreenEnglishBubble [State 1]", english);
            Assert.Contains("welcomeScreen/welcomeScreenStartButton/welcomeScreenStartText: play", english);

            game.Run("press GameManager.StartTutorial");
            List<string> hints = PlayUntil(game, "gameOverScreenTutorialCompeleted: tutorial completed");

            string[] steps = { "swipe and release to shoot!", "you can shoot as fast as you can!", "sometimes your hits are critical!",
                "headshots are more likely to be critical!", "uh-oh! use a flare to confuse the zombies!", "nice! finish them off!",
                "some zombies carry extra loot!" };
            Assert.Equal(steps, hints.Where(h => steps.Contains(h)));
            Assert.Equal(new[] { "hit 5 more times", "hit 4 more times", "hit 3 more times" }, hints.Where(h => h.StartsWith("hit ")).Take(3));
            Assert.Equal(1, game.CallStatic("UnityEngine.PlayerPrefs", "GetInt", "CompletedTutorial"));
            Assert.False((bool)game.Static("GameManager", "tutorialIsOn"));

            string menu = game.Run("press GameManager.ReturnToMenuFromEndScreen", "show");
            Assert.Contains("googlePlayLogInHolder/googlePlayMessageText: sign-in with Google Play", menu);
            Assert.Contains("storeHolder/storeWeapons/weaponUiHolder/weapon0/unlocked/name: slingshot", menu);
        }
    }

    [Fact]
    public void TheStepsTakeOnlyWhatTheyAskFor()
    {
        using (GameHost game = new GameHost())
        {
            game.Run("press GameManager.TurnEnglishOn", "press GameManager.StartTutorial");

            // A drag away from the dummy: only the ammo text changes.
            string before = game.Run("show");
            game.Run("drag 400 400 100 300", "wait 3");
            string after = game.Run("show");
            Assert.Contains("weapon1ammoText: 50", before);
            Assert.Contains("weapon1ammoText: 49", after);
            Assert.Equal(before.Replace("ammoText: 50", "ammoText: 49"), after);
            Assert.Equal(12f, Health(game, "tutorialRegularZombieLeft"));

            // The low drag hits the body: it counts on the second dummy, not on the headshot-only one.
            PlayUntil(game, "tutorialHelpText: you can shoot as fast as you can!");
            WaitUntilWithin(game, "tutorialRegularZombieRight", 6f);
            Assert.DoesNotContain("headshotSound", game.Run(BodyDragRight, "wait 1.5"));
            Assert.Equal(10f, Health(game, "tutorialRegularZombieRight"));

            PlayUntil(game, "tutorialHelpText: headshots are more likely to be critical!");
            WaitUntilWithin(game, "tutorialCritZombieLeft", 6f);
            game.Run(BodyDragRight, "wait 1.5");
            Assert.Equal(12f, Health(game, "tutorialCritZombieLeft"));
            WaitUntilWithin(game, "tutorialCritZombieLeft", 8f);
            Assert.Contains("sound: headshotSound", game.Run("drag 400 400 100 300", "wait 1.5"));
            Assert.Equal(8f, Health(game, "tutorialCritZombieLeft"));

            // The flare step: a drag shoots nothing and says to use the flare; the flare moves on.
            PlayUntil(game, "tutorialHelpText: uh-oh! use a flare to confuse the zombies!");
            WaitUntilWithin(game, "tutorialRunningZombieLeft", 10f);
            string ammo = Regex.Match(game.Run("show"), "weapon1ammoText: .*").Value;
            string refused = game.Run("drag 400 400 100 300", "show");
            Assert.Contains("outOfAmmoText: use the flare", refused);
            Assert.Contains(ammo, refused);
            game.Run("wait 1.5");
            Assert.All(GameHost.Zombies(game.Run("world")), z => Assert.Equal(12f, z.health));
            Assert.Contains("tutorialHelpText: nice! finish them off!", game.Run("press GameManager.UseFlare 0", "show"));
        }
    }
}
