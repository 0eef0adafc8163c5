/*
 * Drives a hosted game with text commands ("press", "scroll", "show", "world", "wait") and checks
 * the text each returns, the saved preferences and the world objects it lists. Each test builds
 * one GameHost, either just after the tutorial or seeded with saved keys, and disposes it at the
 * end of its using block. Commands within a test run in order on that one host, so each assertion
 * sees everything pressed before it.
 */
using Xunit;

// The store menu: weapon perk upgrades, the weapon and accessory slots, the themes. Each
// launch starts after a completed tutorial, on the store menu; a saved game's progress is written with the keys the
// game itself saves.
public class StoreTests
{
    [Fact]
    public void CoinsFromAnAdUpgradeTheSlingshotsDamage()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            // The ad is confirmed, watched and closed in that order. The upgrade below costs 100
            // and leaves 200 coins, so these three presses leave 300.
            game.Run("press GameManager.OpenAdConfirmation Coins", "press GameManager.ShowRewardedVideoForCoins", "press GameManager.CloseRewardScreen");
            string list = game.Run("press GameManager.OpenWeapons", "show");
            Assert.Contains("weapon0/unlocked/name: slingshot", list);
            Assert.Contains("weapon0/unlocked/perk1Button/value/text: 2", list);
            Assert.Contains("weapon0/unlocked/perk1Button/cost: 100", list);
            Assert.Contains("weapon1/locked/requirement/amount: 5", list);

            // The "on" path names the perk button the press comes from. Perk 1 goes from 2 to 3
            // and the level from 0 to 1, so the next cost is (1 + 1) * 100 * (0 + 1) = 200.
            string upgraded = game.Run("press WeaponManager.UpgradePerk 1 on weaponUiHolder/0/1/4", "show");
            Assert.Contains("currencyText: 200", upgraded);
            Assert.Contains("weapon0/unlocked/level: LEVEL 1", upgraded);
            Assert.Contains("weapon0/unlocked/perk1Button/value/text: 3", upgraded);
            Assert.Contains("weapon0/unlocked/perk1Button/cost: 200", upgraded);
            Assert.Contains("upgradeConfirmationMessage: slingshot damage upgraded to", upgraded);
            Assert.Contains("upgradeConfirmationCurrentAmount: 3", upgraded);
            // The first letter of WeaponPerks1 holds perk 1's level, counting from "a" = 0, so
            // level 1 is stored as "b".
            Assert.StartsWith("b", game.PrefString("WeaponPerks1"));
            // Once closed, the confirmation holder no longer appears anywhere in the show output.
            Assert.DoesNotContain("upgradeConfirmationHolder", game.Run("press GameManager.CloseUpgradeConfirmation", "show"));
        }
    }

    [Fact]
    public void AnEquippedWeaponAndAccessoryGoIntoTheNextGame()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = 2000, ["D1"] = 4 }))
        {
            // W1 stores the scrolled weapon index itself, so weapon 2 is saved as 2. The next game
            // shows it as the minigun with 100 ammo.
            game.Run("scroll weaponUiHolder 2", "press WeaponManager.SetArsenalWeapon1");
            // Pressed from the weapons list, OpenWeaponsOrAccessories switches to the accessories
            // list before that list is scrolled.
            string accessories = game.Run("press GameManager.OpenWeaponsOrAccessories", "scroll accessoryUiHolder 1", "press WeaponManager.SetAccessoryArsenal1", "show");
            Assert.Contains("accessory1/unlocked/name: leather jacket", accessories);
            Assert.Contains("accessoryArsenal1image [image leatherJacket]", accessories);
            Assert.Equal(2, game.Pref("W1"));
            // A1 stores the accessory index plus one: accessory 1 is saved as 2. The last test
            // shows that 0 means no accessory.
            Assert.Equal(2, game.Pref("A1"));

            // The show and world outputs come back joined in one string, so UI texts and world
            // objects are checked together. The armor of 25 comes with the leather jacket.
            string played = game.Run("press GameManager.StartGame", "wait 0.5", "show", "world");
            Assert.Contains("arsenalWeapon1image [image minigun]", played);
            Assert.Contains("weapon1ammoText: 100", played);
            Assert.Contains("armorText: 25", played);
            Assert.Contains("accessoryWorldItems/leatherJacket", played);
        }
    }

    [Fact]
    public void AnUnlockedThemeIsTheWorldOfTheNextGame()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = 2000 }))
        {
            string themes = game.Run("press GameManager.OpenBackgrounds", "show");
            Assert.Contains("theme2/info/name: city", themes);
            Assert.Contains("theme2/info/challenge/text: reach level 10", themes);

            game.Run("scroll backgroundStoreUiHolder 2", "press WeaponManager.SwitchBackground");
            // selectedBackground stores the theme index, and the next game builds the city world
            // from it.
            Assert.Equal(2, game.Pref("selectedBackground"));
            string played = game.Run("press GameManager.StartGame", "wait 0.5", "show", "world");
            Assert.Contains("worlds/city", played);
            Assert.DoesNotContain("worlds/nightForest", played);
            // The tint of the in-game pause button changes with the chosen theme.
            Assert.Contains("pauseButtonIngameImage [colour 0.35 0.40 0.50]", played);
        }
    }

    // Cost (level + 1) * 100 * (weapon + 1); none past level 10 ("max"); without the coins nothing is spent and the
    // watch-an-ad-for-coins button flashes.
    [Fact]
    public void UpgradesCostByLevelAndWeaponStopAtTenAndAreRefusedWithoutCoins()
    {
        // B4 holds the coins. Perk 1 of weapon 0 is at "j" = 9, so it costs (9 + 1) * 100 * 1 =
        // 1000. Perk 2 of weapon 1 is at 0, so it costs (0 + 1) * 100 * 2 = 200.
        using (GameHost game = new GameHost(saved: new() { ["C1"] = 340, ["B4"] = 1400, ["WeaponPerks1"] = "jaaaaaaaaa" }))
        {
            string list = game.Run("press GameManager.OpenWeapons", "show");
            Assert.Contains("weapon0/unlocked/perk1Button/cost: 1000", list);
            Assert.Contains("weapon1/unlocked/perk2Button/cost: 200", list);

            // The first press spends 1000 of 1400 and reaches level 10. The second finds the perk
            // maxed, spends nothing, and the balance stays at 400.
            string maxed = game.Run("press WeaponManager.UpgradePerk 1 on weaponUiHolder/0/1/4", "press GameManager.CloseUpgradeConfirmation",
                "press WeaponManager.UpgradePerk 1 on weaponUiHolder/0/1/4", "show");
            Assert.Contains("weapon0/unlocked/perk1Button/cost: max", maxed);
            Assert.Contains("currencyText: 400", maxed);
            Assert.StartsWith("k", game.PrefString("WeaponPerks1"));

            // This spends 200 of 400. Perk 2 reaches level 1, so its next cost is (1 + 1) * 100 *
            // 2 = 400.
            string second = game.Run("scroll weaponUiHolder 1", "press WeaponManager.UpgradePerk 2 on weaponUiHolder/1/1/5", "show");
            Assert.Contains("weapon1/unlocked/perk2Button/cost: 400", second);
            Assert.Contains("currencyText: 200", second);
            // The second letter of WeaponPerks2 is perk 2's level: "b" = 1.
            Assert.Equal("ab", game.PrefString("WeaponPerks2").Substring(0, 2));

            game.Run("press GameManager.CloseUpgradeConfirmation", "wait 1.5");
            // The next upgrade costs 400 against 200 coins. The coins and the perk letter are
            // checked both in the text and in the saved keys, and both stay unchanged.
            string refused = game.Run("press WeaponManager.UpgradePerk 2 on weaponUiHolder/1/1/5", "show");
            Assert.Contains("watchAdForCoinsFlashAnimator/flash", refused);
            Assert.Contains("currencyText: 200", refused);
            Assert.Equal(200, game.Pref("B4"));
            Assert.Equal("ab", game.PrefString("WeaponPerks2").Substring(0, 2));
        }
    }

    // Level 15: weapons 0 to 3 and two slots open. A weapon put into a slot leaves the other slot it was in to the
    // weapon it replaces; locked weapons and closed slots are refused (a closed slot offers itself for purchase).
    [Fact]
    public void SlotsSwapTheirWeaponsAndTakeOnlyUnlockedOnesInOpenSlots()
    {
        using (GameHost game = new GameHost(saved: new() { ["C1"] = 7025 }))
        {
            game.Run("scroll weaponUiHolder 1", "press WeaponManager.SetArsenalWeapon1", "scroll weaponUiHolder 3", "press WeaponManager.SetArsenalWeapon2");
            Assert.Equal(1, game.Pref("W1"));
            Assert.Equal(3, game.Pref("W2"));

            // Slot 2 held weapon 3 and slot 1 held weapon 1. Putting weapon 1 into slot 2 moves
            // weapon 3 into slot 1.
            string swapped = game.Run("scroll weaponUiHolder 1", "press WeaponManager.SetArsenalWeapon2", "show");
            Assert.Contains("arsenalWeapon1image [image crossbow]", swapped);
            Assert.Contains("arsenalWeapon2image [image pencilGun]", swapped);
            Assert.Equal(3, game.Pref("W1"));
            Assert.Equal(1, game.Pref("W2"));

            // Weapon 4 is locked, so slot 1 keeps weapon 3. Slot 3 is closed, so W3 stays at 0 and
            // its purchase screen opens.
            string refused = game.Run("scroll weaponUiHolder 4", "press WeaponManager.SetArsenalWeapon1", "press WeaponManager.SetArsenalWeapon3", "show");
            Assert.Equal(3, game.Pref("W1"));
            Assert.Equal(0, game.Pref("W3"));
            Assert.Contains("purchaseScreenTitle: 3rd weapon slot", refused);
        }
    }

    // Wave record 3: the accessory of wave 2 unlocks, the one of wave 3 stays locked and can't be equipped.
    [Fact]
    public void AnAccessoryUnlocksWhenTheWaveRecordPassesItsWave()
    {
        using (GameHost game = new GameHost(saved: new() { ["D1"] = 3 }))
        {
            string list = game.Run("press GameManager.OpenAccessories", "show");
            Assert.Contains("accessory0/unlocked/name: lucky coin", list);
            Assert.Contains("accessory0/unlocked/description/text: 5% golden bullets", list);
            Assert.Contains("accessory1/locked/requirement/text: complete wave", list);
            Assert.Contains("accessory1/locked/requirement/amount: 3", list);
            // AccessorySave holds one letter per accessory: "b" for the unlocked accessory 0 and
            // "a" for the locked accessory 1.
            Assert.StartsWith("ba", game.PrefString("AccessorySave"));

            // Trying to equip the locked accessory 1 leaves A1 at 0. Accessory 0 is then saved as
            // 1.
            game.Run("scroll accessoryUiHolder 1", "press WeaponManager.SetAccessoryArsenal1");
            Assert.Equal(0, game.Pref("A1"));
            game.Run("scroll accessoryUiHolder 0", "press WeaponManager.SetAccessoryArsenal1");
            Assert.Equal(1, game.Pref("A1"));
        }
    }

    [Fact]
    public void ALockedThemeIsRefused()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            string themes = game.Run("press GameManager.OpenBackgrounds", "show");
            Assert.Contains("theme2/info/challenge/text: ???", themes);
            Assert.Contains("theme2/info/state/hidden/hint/text: HINT", themes);
            Assert.Contains("theme2/info/locked: LOCKED", themes);

            game.Run("scroll backgroundStoreUiHolder 2", "press WeaponManager.SwitchBackground");
            // A locked theme writes no key at all, so the next game falls back to the night forest
            // world.
            Assert.False((bool)game.CallStatic("UnityEngine.PlayerPrefs", "HasKey", "selectedBackground"));
            string played = game.Run("press GameManager.StartGame", "wait 0.5", "world");
            Assert.Contains("worlds/nightForest", played);
            Assert.DoesNotContain("worlds/city", played);
        }
    }
}
