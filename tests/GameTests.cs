using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

// A game (waves, shooting, damage), weapons in a game (slots, automatic fire, pebbles, the flare) and
// supply crates, played through the player's scene and commands. Each launch starts after a completed
// tutorial, on the store menu; a saved game's progress is written with the keys the game itself saves.
public class GameTests
{
    // The scene's drags: from the right, "drag 400 400 100 300" hits a zombie walking in at x 5.5 to 10.5; from the
    // left, mirrored. A gun's flat drag ("drag 400 540 100 540") shoots straight along Jorg's hands (y 1: the heads).
    const string SlingRight = "drag 400 400 100 300", SlingLeft = "drag 1520 400 1820 300";
    const string FlatRight = "drag 400 540 100 540", FlatLeft = "drag 1520 540 1820 540";
    // A long flat throw (half the screen wide) for a weapon whose power comes from the drag, such as the fire trap.
    const string ThrowRight = "drag 1500 540 500 540", ThrowLeft = "drag 420 540 1420 540";

    // Experience enough for level 41: every weapon unlocked (airzooka, the last, at level 40).
    const int Level41 = 1200000;

    static int Static(GameHost game, string member)
    {
        return (int)game.Static("GameManager", member);
    }

    static float Float(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    // A field of the game's GameManager.
    static int Field(GameHost game, string member)
    {
        object manager = game.Static("GameManager", "instance");
        return (int)manager.GetType().GetField(member).GetValue(manager);
    }

    // Runs the drag, then lets the game run until no bullet is left on the field (at most 2 s); answers what was printed.
    static string ShootAndWatch(GameHost game, string drag)
    {
        string printed = game.Run(drag);
        for (int i = 0; i < 20 && game.Run("world").Contains(" AmmoScript "); i++) { printed += game.Run("wait 0.1"); }
        return printed;
    }

    // A slingshot drag that sends a pebble at 16 units/s on the low arc through (x, y), where a thing falling at
    // `falling` units/s will be when the pebble arrives: the launcher turns against the drag at Jorg's hands (0, 1),
    // and the pebble's speed is 56 times the drag's length in screen fractions (Scene.World's numbers).
    static string DragAt(float x, float y, float falling)
    {
        const double g = 9.81, speed = 16;
        double dx = Math.Abs(x), t = 0.35, angle = 0;
        for (int i = 0; i < 3; i++)
        {
            double dy = y - falling * t - 1;
            angle = Math.Atan((speed * speed - Math.Sqrt(Math.Pow(speed, 4) - g * (g * dx * dx + 2 * dy * speed * speed))) / (g * dx));
            t = 0.35 + dx / (speed * Math.Cos(angle));
        }
        double cos = Math.Cos(angle) * Math.Sign(x), sin = Math.Sin(angle);
        double length = speed / 56 / Math.Sqrt(cos * cos / (1920.0 * 1920) + sin * sin / (1080.0 * 1080));
        int x1 = 960, y1 = 700;
        return "drag " + x1 + " " + y1 + " " + (int)Math.Round(x1 - cos * length) + " " + (int)Math.Round(y1 - sin * length);
    }

    // Each zombie on the field: its health and its own health bar's width (EnemyScript.healthBar's x scale, which
    // its Update sets to health / maxHealth), and the bar object itself.
    static List<(float health, float width, object bar)> HealthBars(GameHost game)
    {
        object manager = game.Static("GameManager", "instance");
        var enemies = (System.Collections.IEnumerable)manager.GetType().GetField("enemies").GetValue(manager);
        var bars = new List<(float, float, object)>();
        foreach (object zombie in enemies)
        {
            if (!(bool)Get(zombie, "activeInHierarchy")) { continue; }
            object script = zombie.GetType().GetMethod("GetComponent", Type.EmptyTypes).MakeGenericMethod(game.Type("EnemyScript")).Invoke(zombie, null);
            object bar = Get(script, "healthBar");
            object scale = Get(Get(bar, "transform"), "localScale");
            bars.Add(((float)Get(script, "health"), (float)Get(scale, "x"), bar));
        }
        return bars;
    }

    static object Get(object o, string member)
    {
        FieldInfo field = o.GetType().GetField(member);
        return field != null ? field.GetValue(o) : o.GetType().GetProperty(member).GetValue(o);
    }

    // A gun's drag aimed low at a zombie at x: along the line from Jorg's hands (0, 1) to (x, -1.5), so the bullet
    // meets the zombie below its head (headsShotAboveThisY 0.5).
    static string LowAt(float x)
    {
        double length = Math.Sqrt(x * x + 2.5 * 2.5), dx = 300 * x / length, dy = 300 * 2.5 / length;
        int x1 = x > 0 ? 400 : 1520;
        return "drag " + x1 + " 400 " + (int)Math.Round(x1 - dx) + " " + (int)Math.Round(400 + dy);
    }

    // Lets the zombies walk in until one side has two unhurt zombies within a flat shot's reach (x 3 to 12); the pencil
    // gun in slot 1 meanwhile shoots any zombie that comes nearer than 4. Answers that side (1 right, -1 left).
    static int WaitForTwoInLine(GameHost game)
    {
        for (int i = 0; i < 200; i++)
        {
            var zombies = GameHost.Zombies(game.Run("world"));
            foreach (int side in new[] { 1, -1 })
            {
                var line = zombies.Where(z => Math.Sign(z.x) == side && Math.Abs(z.x) >= 3 && Math.Abs(z.x) <= 12).ToList();
                if (line.Count == 2 && line.All(z => z.health == 6)) { return side; }
            }
            var near = zombies.Where(z => Math.Abs(z.x) < 4).ToList();
            if (near.Any()) { game.Run("press WeaponManager.SetArsenalWeapon1", near[0].x > 0 ? FlatRight : FlatLeft, "wait 0.2"); }
            else { game.Run("wait 0.25"); }
        }
        return 0;
    }

    // A game starts on wave 1, a zombie walks in, is shot dead by dragging at it, and gives its XP and coins.
    [Fact]
    public void AGameStartsAndAZombieShotDeadByDraggingGivesXpAndCoins()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            string start = game.Run("press GameManager.StartGame", "show");
            Assert.Contains("sound: waveSound", start);
            Assert.Contains("ingameHolder/waveTextHolderWithAnim/waveText: 1", start);
            Assert.Contains("ingameHolder/weapon1ammoText: 50", start);
            Assert.Contains("ingameHolder/ingameFlareHolder/flaresAmountText: 1", start);
            Assert.Contains("playerLevelHolder/experienceAmount: 0/50", start);

            string played = game.Play("sound: zombieHit");
            Assert.Contains("sound: hitmarkerSound", played);
            string after = game.Run("show", "world");
            Assert.Contains("playerLevelHolder/experienceAmount: 3/50", after);
            Assert.Contains("playerLevelHolder/currencyHolder/currencyText: 10", after);
            Assert.Matches(@"textHolder/\S+/text ""[24]"" at", after);
            Assert.Contains("remainsHolder/remains/regularRemains at", after);
            Assert.Equal(1, Static(game, "killsThisGame"));
            int ammo = int.Parse(Regex.Match(after, @"weapon1ammoText: (\d+)").Groups[1].Value);
            Assert.Equal(50 - ammo, Field(game, "shotsThisGame"));
        }
    }

    // Slot 2's weapon is taken in the game; an empty slot says "out of ammo"; when every slot is empty Jorg
    // throws pebbles from a rock pile; a flare freezes the zombies and flies at the falling crate, whose ammo (for
    // slot 2, here) turns him back to that weapon; with no flare left, the flare button says so. (The dice are set
    // so that wave 1 drops an ammo crate.)
    [Fact]
    public void SlotsSwitchInAGameAndTheLastBulletTurnsToPebblesUntilAmmoIsPickedUp()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = Level41, ["hasPurchasedSecondWeaponSlot"] = 1, ["W1"] = 8, ["W2"] = 7 }))
        {
            game.CallStatic("UnityEngine.Random", "InitState", 12);
            string start = game.Run("press GameManager.StartGame", "show");
            Assert.Contains("weapon1ammoText: 6", start);
            Assert.Contains("weapon2ammoText: 8", start);

            string up = "drag 960 300 960 100";
            string second = game.Run("press WeaponManager.SetArsenalWeapon2", up, "show");
            Assert.Contains("sound: mosasaurSound", second);
            Assert.Contains("weapon1ammoText: 6", second);
            Assert.Contains("weapon2ammoText: 7", second);
            for (int i = 0; i < 7; i++) { game.Run(up); }
            Assert.Contains("outOfAmmoHolder/outOfAmmoText: out of ammo", game.Run(up, "show"));

            game.Run("press WeaponManager.SetArsenalWeapon1");
            string emptied = "";
            for (int i = 0; i < 6; i++) { emptied += game.Run(up); }
            Assert.Contains("sound: airzookaSound", emptied);
            Assert.Contains("sound: rockPileAppearSound", emptied);
            Assert.Contains("rockPileWorld at", game.Run("world"));
            string pebble = game.Run(up, "show");
            Assert.Contains("sound: rockThrowSound", pebble);
            Assert.Contains("weapon1ammoText: 0", pebble);

            string world = "";
            for (int i = 0; i < 80 && !Regex.IsMatch(world, @"CrateScript at \(-?[\d.]+, [0-8]\."); i++) { world = game.Run("wait 0.25", "world"); }
            string frozen = game.Run("press GameManager.UseFlare 0", "world");
            Assert.Contains("sound: flareGunSound", frozen);
            string back = game.Run("wait 1.5", "show", "world");
            Assert.All(GameHost.Zombies(frozen), z => Assert.Contains(z, GameHost.Zombies(back)));
            Assert.Contains("pickedUpItemText: +4 ammo", back);
            Assert.Contains("sound: rockPileDestroySound", back);
            Assert.Contains("weapon2ammoText: 4", back);
            Assert.Contains("flaresAmountText: 0", back);
            Assert.DoesNotContain("rockPileWorld", back);
            Assert.Contains("weapon2ammoText: 3", game.Run("press WeaponManager.SetArsenalWeapon2", up, "show"));
            Assert.Contains("outOfAmmoText: out of flares", game.Run("wait 4", "press GameManager.UseFlare 0", "show"));
        }
    }

    // A crate parachutes in during wave 1 (the dice are set for it: one wave start in eight drops one) and a
    // pebble shot at it gives its reward.
    [Fact]
    public void ACrateShotOnItsWayDownGivesItsReward()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            game.CallStatic("UnityEngine.Random", "InitState", 3);
            game.Run("press GameManager.StartGame");
            Assert.Contains("sound: parachuteSound", game.Play("sound: parachuteSound"));
            Match crate = Match.Empty;
            for (int i = 0; i < 20 && !(crate.Success && Float(crate.Groups[2].Value) < 9); i++)
            {
                crate = Regex.Match(game.Run("wait 0.5", "world"), @"crateHolder/\S+ CrateScript at \((-?[\d.]+), (-?[\d.]+)\)");
            }
            int ammo = int.Parse(Regex.Match(game.Run("show"), @"weapon1ammoText: (\d+)").Groups[1].Value);
            string hit = game.Run(DragAt(Float(crate.Groups[1].Value), Float(crate.Groups[2].Value), 1), "wait 1", "show");
            Assert.Contains("sound: boxCrashSound", hit);
            Assert.Contains("pickedUpItemText: +20 ammo", hit);
            Assert.Contains("weapon1ammoText: " + (ammo - 1 + 20), hit);
            Assert.DoesNotContain("CrateScript", game.Run("wait 2", "world"));
        }
    }

    // The start is refused, and the arsenal reset to slingshots, while two open slots hold the same weapon; two
    // slingshots may go together, and a closed slot doesn't count.
    [Fact]
    public void TheStartIsRefusedWhileTwoOpenSlotsHoldTheSameWeapon()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = 1900, ["hasPurchasedSecondWeaponSlot"] = 1, ["W1"] = 2, ["W2"] = 2 }))
        {
            string refused = game.Run("press GameManager.StartGame", "show");
            Assert.DoesNotContain("ingameHolder/", refused);
            Assert.DoesNotContain("sound: waveSound", refused);
            Assert.Equal(0, game.Pref("W1"));
            Assert.Equal(0, game.Pref("W2"));

            string started = game.Run("press GameManager.StartGame", "show");
            Assert.Contains("ingameHolder/waveTextHolderWithAnim/waveText: 1", started);
            Assert.Contains("weapon1ammoText: 50", started);
            Assert.Contains("weapon2ammoText: 50", started);
        }

        using (GameHost game = new GameHost(saved: new() { ["C1"] = 1900, ["W1"] = 2, ["W2"] = 2 }))
        {
            string started = game.Run("press GameManager.StartGame", "show");
            Assert.Contains("weapon1ammoText: 100", started);
            Assert.DoesNotContain("weapon2ammoText", started);
        }
    }

    // A hit deals the weapon's power (the pencil gun's 3), doubled by a critical hit; a bullet above the zombie's
    // headsShotAboveThisY is a headshot (its crit chance doubles), one lower is not. The pencil gun's crit perk is at
    // level 10 (15%), so crits come often.
    [Fact]
    public void HitsDealThePowerDoubledByACritAndAboveTheNeckAreHeadshots()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = Level41, ["W1"] = 1, ["WeaponPerks3"] = "akaaaaaaaa" }))
        {
            game.Run("press GameManager.StartGame");
            var shots = new List<(bool low, bool head, bool crit, int damage)>();
            for (int i = 0; i < 300 && !(shots.Any(s => s.low) && shots.Any(s => s.crit) && shots.Any(s => !s.crit)); i++)
            {
                var target = GameHost.Zombies(game.Run("world")).Where(z => Math.Abs(z.x) >= 3 && Math.Abs(z.x) <= 10).OrderBy(z => Math.Abs(z.x));
                if (!target.Any()) { game.Run("wait 0.25"); continue; }
                bool low = !shots.Any(s => s.low);
                float x = target.First().x;
                int before = Static(game, "damageThisGame");
                string printed = ShootAndWatch(game, low ? LowAt(x) : x > 0 ? FlatRight : FlatLeft);
                if (!printed.Contains("sound: hitmarkerSound")) { continue; }
                shots.Add((low, printed.Contains("sound: headshotSound"), printed.Contains("sound: criticalHitSound"), Static(game, "damageThisGame") - before));
            }
            Assert.Contains(shots, s => s.low);
            Assert.Contains(shots, s => s.crit);
            Assert.Contains(shots, s => !s.crit);
            Assert.All(shots, s => Assert.Equal(s.crit ? 6 : 3, s.damage));
            Assert.All(shots, s => Assert.Equal(!s.low, s.head));
        }
    }

    // Bullets go on through the zombies in a line as far as their piercing lets them: the pencil gun's 1 stops at
    // the first, the crossbow's 2 hits both; the fire trap burns each zombie down by as much of its 10 as is left.
    [Fact]
    public void PiercingAndTrapBulletsGoOnThroughTheZombiesInALine()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = Level41, ["hasPurchasedSecondWeaponSlot"] = 1, ["hasPurchasedThirdWeaponSlot"] = 1,
            ["W1"] = 1, ["W2"] = 3, ["W3"] = 6 }))
        {
            game.Run("press GameManager.StartGame");
            int side = WaitForTwoInLine(game);
            string pencil = game.Run("press WeaponManager.SetArsenalWeapon1", side > 0 ? FlatRight : FlatLeft, "wait 0.5", "world");
            Assert.Equal(1, GameHost.Count(pencil, "sound: hitmarkerSound"));
            Assert.Contains(GameHost.Zombies(pencil), z => Math.Sign(z.x) == side && z.health == 6);

            side = WaitForTwoInLine(game);
            string crossbow = game.Run("press WeaponManager.SetArsenalWeapon2", side > 0 ? FlatRight : FlatLeft, "wait 0.5", "world");
            Assert.Equal(2, GameHost.Count(crossbow, "sound: hitmarkerSound"));
            Assert.DoesNotContain(GameHost.Zombies(crossbow), z => Math.Sign(z.x) == side && Math.Abs(z.x) <= 12 && z.health == 6);

            side = WaitForTwoInLine(game);
            int before = Static(game, "damageThisGame");
            string trap = game.Run("press WeaponManager.SetArsenalWeapon3", side > 0 ? ThrowRight : ThrowLeft, "wait 0.6", "world");
            Assert.Equal(2, GameHost.Count(trap, "sound: hitmarkerSound"));
            Assert.Equal(1, GameHost.Count(trap, "sound: zombieHit"));
            Assert.Contains(GameHost.Zombies(trap), z => Math.Sign(z.x) == side && z.health == 2);
            Assert.Equal(6 + 4, Static(game, "damageThisGame") - before);
        }
    }

    // A fire trap thrown in front of the first zombie walking in lies on the ground (y -1, the zombies' feet) and burns
    // the zombie that walks into it; its counter drops by the damage dealt (a regular zombie's 6 of its 10).
    [Fact]
    public void AFireTrapLiesOnTheGroundAndBurnsAZombieWalkingIntoIt()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = Level41, ["W1"] = 6 }))
        {
            var zombies = GameHost.Zombies(game.Run("press GameManager.StartGame", "world"));
            for (int i = 0; i < 40 && zombies.Count == 0; i++) { zombies = GameHost.Zombies(game.Run("wait 0.25", "world")); }
            string lying = game.Run(zombies[0].x > 0 ? "drag 400 400 100 350" : "drag 1520 400 1820 350", "wait 1.5", "world");
            Match trap = Regex.Match(lying, @"AmmoScript at \((-?[\d.]+), (-?[\d.]+)\)");
            Assert.InRange(Float(trap.Groups[2].Value), -0.85f, -0.75f);
            Assert.Contains("trapCounter \"10\"", lying);

            string burnt = "";
            for (int i = 0; i < 60 && !burnt.Contains("sound: hitmarkerSound"); i++) { burnt += game.Run("wait 0.25"); }
            string after = game.Run("world");
            Match still = Regex.Match(after, @"AmmoScript at \((-?[\d.]+), (-?[\d.]+)\)");
            Assert.InRange(Float(still.Groups[1].Value) - Float(trap.Groups[1].Value), -0.05f, 0.05f);
            Assert.Contains("trapCounter \"4\"", after);
            Assert.Equal(6, Static(game, "damageThisGame"));
            Assert.Equal(1, Static(game, "killsThisGame"));
        }
    }

    // An automatic weapon (the minigun) fires while the drag is held; a gun (the pencil gun) fires once, on release.
    [Fact]
    public void AnAutomaticWeaponFiresWhileHeldAndAGunOncePerRelease()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = Level41, ["hasPurchasedSecondWeaponSlot"] = 1, ["W1"] = 2, ["W2"] = 1 }))
        {
            string tip = game.Run("press GameManager.StartGame", "show");
            Assert.Contains("automaticWeaponTipDescText: swipe and hold to shoot", tip);
            string held = game.Run("drag 960 540 0 540 1.5", "show");
            int left = int.Parse(Regex.Match(held, @"weapon1ammoText: (\d+)").Groups[1].Value);
            Assert.InRange(100 - left, 5, 10);

            string gun = game.Run("press WeaponManager.SetArsenalWeapon2", "drag 960 540 0 540 1.5", "show");
            Assert.Equal(1, GameHost.Count(gun, "sound: pencilGunSound"));
            Assert.Contains("weapon2ammoText: 19", gun);
            Assert.Contains("weapon1ammoText: " + left, gun);
        }
    }

    // Killing the last zombie of wave 1 writes the wave into the save (WeaponManager.WriteWaveString), pays the
    // wave bonus and starts wave 2, whose zombies walk in.
    [Fact]
    public void KillingTheLastZombieOfAWaveWritesItAndStartsTheNext()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            game.Run("press GameManager.StartGame");
            string played = game.Play("analytics: TotalRounds {Round2=1}");
            Assert.Contains("analytics: TotalRounds {Round2=1}", played);
            Assert.DoesNotContain("sound: gameOverSound", played);
            Assert.Equal("a", game.PrefString("WaveSave"));
            Assert.Equal(10, Field(game, "coinsFromRoundBonusThisGame"));
            Assert.Equal(Static(game, "killsThisGame") * 10 + 10, Field(game, "coinsThisGame"));
            string next = game.Run("show");
            Assert.Contains("ingameHolder/waveTextHolderWithAnim/waveText: 2", next);
            Assert.Contains("ingameHolder/moonHolder/moonRoundText: 2", game.Run("wait 2", "show"));
            Assert.NotEmpty(GameHost.Zombies(game.Run("wait 4", "world")));
        }
    }

    // The pools that GameManager.Awake fills by cloning inside a foreach over the holder (which follows the growing
    // list): more zombies of a kind walk at once than the scene made; each clone kept its own health bar.
    [Fact]
    public void EachPooledZombieWalksWithItsOwnHealthBar()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            game.Run("press GameManager.StartGame");
            for (int i = 0; i < 60 && GameHost.Zombies(game.Run("world")).Count < 3; i++) { game.Run("wait 0.5"); }
            for (int i = 0; i < 30 && HealthBars(game).Count(b => b.health < 6) < 2; i++)
            {
                var unhurt = GameHost.Zombies(game.Run("world")).Where(z => z.health == 6 && Math.Abs(z.x) >= 5.5f && Math.Abs(z.x) <= 10.5f);
                if (unhurt.Any()) { ShootAndWatch(game, unhurt.First().x > 0 ? SlingRight : SlingLeft); } else { game.Run("wait 0.25"); }
            }
            var bars = HealthBars(game);
            Assert.True(bars.Count >= 3);
            Assert.True(bars.Count(b => b.health < 6) >= 2);
            Assert.All(bars, b => Assert.Equal(b.health / 6, b.width, 3));
            Assert.Equal(bars.Count, bars.Select(b => b.bar).Distinct().Count());
        }
    }
}
