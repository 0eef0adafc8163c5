/*
 * Each test drives the game through GameHost with text commands such as press, wait and show, then
 * checks the printed screen lines, the player prefs and GameManager statics. A purchase through
 * StoreStandIn is declined at first, and only a later Approve call, seen after a wait, grants the
 * item. Rewarded ads are steered by the Ads helper, which sets the ready flag and the show result
 * before an ad is asked for. Each test owns its GameHost in a using block, so no state is carried
 * between tests.
 */
using System;
using Xunit;

// The in-app store through the store stand-in and the rewarded ads through the ads stand-in, each
// from a launch after the tutorial, which opens on the store menu.
public class IapAndAdsTests
{
    // The ads stand-in's test hooks: whether an ad is ready and what a shown ad reports.
    static void Ads(GameHost game, bool ready, string result)
    {
        // The type is found by name inside the game, and both properties are set by reflection
        // with a null target, as static properties are.
        Type ads = game.Type("UnityEngine.Advertisements.Advertisement");
        ads.GetProperty("TestReady").SetValue(null, ready);
        // Enum.Parse turns a name such as "Skipped" into the ShowResult value; a name that is not
        // a member throws ArgumentException.
        ads.GetProperty("TestResult").SetValue(null, Enum.Parse(game.Type("UnityEngine.Advertisements.ShowResult"), result));
    }

    [Fact]
    public void APurchaseRefusedUnpaidGrantsNothingWhileAnApprovedOneGrantsTheItem()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            string store = game.Run("press GameManager.OpenIapStore", "show");
            Assert.Contains("piggyBankItem/piggyBankNameText: piggy bank", store);
            Assert.Contains("piggyBankPurchaseButton/piggyBankPriceText: N/A", store);

            // The declined purchase leaves the purchase screen open and shows no owned switch, and
            // the prefs keep hasPurchasedPiggyBank at 0 and AdsOn at 1.
            string refused = game.Run("press GameManager.OpenPurchaseScreen PiggyBank", "press Purchases.PurchaseItem", "show");
            Assert.Contains("store: purchase slingshotpiggybank -> not paid (PaymentDeclined)", refused);
            Assert.Contains("purchaseScreen/purchaseScreenTitle: piggy bank", refused);
            Assert.DoesNotContain("piggyBankOwnedButton", refused);
            Assert.Equal(0, game.Pref("hasPurchasedPiggyBank"));
            Assert.Equal(1, game.Pref("AdsOn"));

            // Approve is called on the store type directly, outside the command script. The grant
            // only shows after the next wait 0.1 lets the game run: the purchase screen closes and
            // the thank-you pop-up appears.
            game.CallStatic("UnityEngine.Purchasing.StoreStandIn", "Approve", "slingshotpiggybank");
            string granted = game.Run("wait 0.1", "show");
            Assert.Contains("popUpText: thank you!", granted);
            Assert.DoesNotContain("purchaseScreen/", granted);
            Assert.Contains("piggyBankOwnedButton/piggyBankSwitch [State 1]", granted);
            Assert.Contains("doubleCoinsIndicator", granted);
            Assert.Equal(1, game.Pref("hasPurchasedPiggyBank"));
            Assert.Equal(0, game.Pref("AdsOn"));

            // Once the item is owned its switch does toggle, from State 1 to State -1, and
            // PiggyBankOn is saved as 0.
            Assert.Contains("piggyBankSwitch [State -1]", game.Run("press GameManager.PiggyBankOnOff", "show"));
            Assert.Equal(0, game.Pref("PiggyBankOn"));
        }
    }

    [Fact]
    public void AnAdForCoinsPaysThemOnTheRewardScreen()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            // The 300 coins named on the confirmation screen must appear again on the reward
            // screen, in currencyText and in GameManager.currency.
            Assert.Contains("adConfirmationCoinsHolder/coinRwardFromAdText: 300", game.Run("press GameManager.OpenAdConfirmation Coins", "show"));
            string paid = game.Run("press GameManager.ShowRewardedVideoForCoins", "show");
            Assert.Contains("rewardScreenCoinText: 300", paid);
            Assert.Contains("currencyText: 300", paid);
            Assert.DoesNotContain("adConfirmationScreen", paid);
            Assert.Equal(300, game.Static("GameManager", "currency"));
        }
    }

    [Fact]
    public void SwitchesOfWhatIsNotOwnedAreRefused()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            // None of the three items is owned, so each press is ignored without writing its key.
            // The ads switch below likewise keeps State 1 and AdsOn 1.
            game.Run("press GameManager.PiggyBankOnOff", "press GameManager.SafetyShirtOnOff", "press GameManager.FitJorgOnOff");
            Assert.False((bool)game.CallStatic("UnityEngine.PlayerPrefs", "HasKey", "PiggyBankOn"));
            Assert.False((bool)game.CallStatic("UnityEngine.PlayerPrefs", "HasKey", "SafetyShirtOn"));
            Assert.False((bool)game.CallStatic("UnityEngine.PlayerPrefs", "HasKey", "FitJorgOn"));
            Assert.DoesNotContain("doubleCoinsIndicator", game.Run("show"));

            Assert.Contains("adsSwitch [State 1]", game.Run("press GameManager.OpenSettings", "press GameManager.AdsOnOff", "show"));
            Assert.Equal(1, game.Pref("AdsOn"));
        }
    }

    [Fact]
    public void SkippedAndFailedAdsPayNothing()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            // The ad is ready and shown, but the Skipped result only logs its line and opens no
            // reward screen.
            Ads(game, true, "Skipped");
            string skipped = game.Run("press GameManager.OpenAdConfirmation Coins", "press GameManager.ShowRewardedVideoForCoins", "show");
            Assert.Contains("Video was skipped - Do NOT reward the player", skipped);
            Assert.DoesNotContain("rewardScreen", skipped);

            Ads(game, true, "Failed");
            // A Failed result on the double XP ad leaves no duration text. Together, the two
            // attempts leave currency and doubleXpDuration at 0.
            string failed = game.Run("press GameManager.OpenAdConfirmation DoubleXp", "press GameManager.ShowRewardedVideoForDoubleXp", "show");
            Assert.Contains("Video failed to show", failed);
            Assert.DoesNotContain("doubleXpDurationText", failed);

            Assert.Equal(0, game.Static("GameManager", "currency"));
            Assert.Equal(0f, game.Static("GameManager", "doubleXpDuration"));
        }
    }

    [Fact]
    public void AnAdNotReadyShowsTheCooldownAndTriesAgain()
    {
        using (GameHost game = new GameHost(afterTutorial: true))
        {
            // While the ad is not ready, pressing for it shows the cooldown pop-up and
            // cantGetAdsQuestion, and no "ad: shown" line is printed.
            Ads(game, false, "Finished");
            string cooldown = game.Run("press GameManager.OpenAdConfirmation Coins", "press GameManager.ShowRewardedVideoForCoins", "show");
            Assert.Contains("popUpText: ad is on cooldown", cooldown);
            Assert.Contains("cantGetAdsQuestion", cooldown);
            Assert.DoesNotContain("ad: shown", cooldown);

            // After the flag turns ready, within 3 seconds and without any press the game
            // announces the ad and closes the question, yet currency stays 0.
            Ads(game, true, "Finished");
            string ready = game.Run("wait 3", "show");
            Assert.Contains("popUpText: advert is ready", ready);
            Assert.DoesNotContain("cantGetAdsQuestion", ready);
            Assert.Equal(0, game.Static("GameManager", "currency"));
        }
    }
}
