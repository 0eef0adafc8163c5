// The scene's user interface: every screen and UI part the scripts' fields name, under the Canvas (screen pixels,
// 1920 x 1080). Screens hold their parts; those the game shows later start hidden. The store lists are in Scene.Store.cs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Every part goes under the canvas that Build creates before calling this. FillUnsetFields
    /// runs only after it, so any field these builders leave unset still gets a blank object named
    /// after the field.
    /// </summary>
    static void BuildUi()
    {
        BuildTopBar();
        BuildStore();
        BuildArsenals();
        // This must come after BuildArsenals, because BuildIngame reads
        // weaponManager.arsenalsAnimator, and that field is set only when Wm("arsenalsAnimator")
        // binds it.
        BuildIngame();
        BuildTutorialAndWelcome();
        BuildEndScreens();
        BuildDialogs();
    }

    // UI parts bound to a field of GameManager, WeaponManager, Translator or GooglePlayCrap.
    static GameObject Gm(string field, GameObject parent, bool active = true) { return Bound(gameManager, field, parent, 0, 0, active); }
    /// <summary>
    /// Like Gm, each of these places the part at its parent's origin. If the owner has no such
    /// field, Bind only logs it, and the object is still made and returned unbound.
    /// </summary>
    static GameObject Wm(string field, GameObject parent, bool active = true) { return Bound(weaponManager, field, parent, 0, 0, active); }
    static GameObject Tr(string field, GameObject parent, bool active = true) { return Bound(translator, field, parent, 0, 0, active); }
    static GameObject Gp(string field, GameObject parent, bool active = true) { return Bound(googlePlayCrap, field, parent, 0, 0, active); }

    // A GameObject field's object that carries an Animator (switches, bubbles).
    static GameObject Animated(GameObject o)
    {
        // It returns the object and not the Animator, so the call can wrap a Gm(...) inline, as
        // the welcome bubbles do.
        o.AddComponent<Animator>();
        return o;
    }

    // What an animation clip of the scene did: the object shows while the animator's State ends in 1.
    static void ShownBy(GameObject animated, GameObject shown)
    {
        // GetComponent finds the Animator only if the object already carries one, so this must run
        // after that Animator is added. The component stores it once and does not look it up
        // again.
        ShownByAnimatorState clip = animated.AddComponent<ShownByAnimatorState>();
        clip.animator = animated.GetComponent<Animator>();
        clip.shown = shown;
    }

    // A fixed label of the scene (a mark with no script text of its own).
    static Text Label(string name, GameObject parent, string text)
    {
        // The label sits at its parent's origin, and its text never changes after this.
        Text t = Make<Text>(name, parent);
        t.text = text;
        return t;
    }

    // Level, experience, coins and wave record: hidden on the welcome screen, shown in the menu and in games.
    static void BuildTopBar()
    {
        // The coin holder is nested under this level holder, so this CanvasGroup covers the coins
        // as well as the level parts.
        GameObject level = Gm("playerLevelHolder", canvas);
        level.AddComponent<CanvasGroup>();
        Tr("levelText", level);
        Gm("playerLevelText", level);
        Gm("experienceAmount", level);
        Gm("experienceBar", level);
        // The indicator text is the indicator's child, so hiding the indicator also hides it. The
        // duration text is a sibling of the indicator and is shown or hidden on its own.
        GameObject doubleXp = Gm("doubleXpIndicator", level, false);
        Gm("doubleXpIndicatorText", doubleXp);
        Gm("doubleXpDurationText", level, false);

        GameObject coins = Gm("currencyHolder", level);
        coins.AddComponent<CanvasGroup>();
        Gm("currencyAnimator", coins);
        Gm("currencyText", coins);
        // This reads gameManager.currencyAnimator, which only the Gm call two lines up sets.
        // spentMoney starts hidden and shows only while the "Spend" trigger's clip runs.
        ShownWhile(gameManager.currencyAnimator, "Spend", Gm("spentMoney", coins, false));
        Gm("waveRecordCurrencyCrown", coins, false).AddComponent<Image>().sprite = new Sprite("crown");
        Gm("waveRecordUnderCurrencyText", coins, false);
        Label("mark", Gm("doubleCoinsIndicator", coins, false), "2X");
        GameObject adForCoins = Gm("watchAdForCoinsFlashAnimator", coins);
        // Add needs the list to exist already, since FillUnsetFields, which fills unset lists,
        // runs after BuildUi. This is entry 0; the game over screen adds entry 1.
        gameManager.coinRewardFromAdTexts.Add(Make<Text>("coinRewardFromAdText", adForCoins));
        GameObject flash = Label("flash", adForCoins, "flash").gameObject;
        // The flash starts hidden; after this, the ShownWhile on the next line switches it with
        // the "Flash" trigger.
        flash.SetActive(false);
        ShownWhile(gameManager.watchAdForCoinsFlashAnimator, "Flash", flash);
    }

    // What a clip started by an animator's trigger did: it showed a part for a while.
    static void ShownWhile(Animator animator, string trigger, GameObject shown)
    {
        // The component is added to the animator's own object, not to the part it shows.
        ShownByTrigger clip = animator.gameObject.AddComponent<ShownByTrigger>();
        clip.animator = animator;
        clip.trigger = trigger;
        clip.shown = shown;
    }

    // The arsenal bar: weapon slots (also the in-game weapon buttons), accessory slots, and the tabs' own bars.
    static void BuildArsenals()
    {
        GameObject bar = Wm("arsenalsAnimator", canvas);
        GameObject weapons = Gm("weaponArsenal", bar);
        weapons.AddComponent<CanvasGroup>();
        GameObject accessories = Gm("accessoryArsenal", bar);
        accessories.AddComponent<CanvasGroup>();
        // A fresh list is made, so after the loop entries 0 to 3 belong to slots 1 to 4 in order.
        weaponManager.arsenalButtonImages = new List<Image>();
        SlotsShownByAnimatorState slots = bar.AddComponent<SlotsShownByAnimatorState>();
        slots.animator = weaponManager.arsenalsAnimator;
        slots.slots = new List<GameObject>();
        // Each pass n builds two things. One is weapon button n, with its Image, its weapon image
        // and a hidden "selected" marker. The other is accessory slot n, with its image and its
        // plus. For n = 2 the fields are arsenalWeapon2image, arsenal2selected and
        // accessoryArsenal2.
        for (int n = 1; n <= 4; n++)
        {
            GameObject button = Make("arsenalButton" + n, weapons);
            slots.slots.Add(button);
            weaponManager.arsenalButtonImages.Add(button.AddComponent<Image>());
            Wm("arsenalWeapon" + n + "image", button);
            Wm("arsenal" + n + "selected", button, false);

            GameObject slot = Wm("accessoryArsenal" + n, accessories);
            Wm("accessoryArsenal" + n + "image", slot);
            Wm("accessoryArsenal" + n + "plus", slot);
        }
        // The store, settings and backgrounds bars start hidden under the arsenal bar.
        Tr("iapStoreArsenalText", Gm("iapArsenal", bar, false));
        Tr("settingsArsenalText", Gm("settingsArsenal", bar, false));
        Gm("backgroundsArsenal", bar, false);
    }

    // What a game shows: ammo, flares, armor, pause, wave, moon, boss health, picked-up loot, tips.
    static void BuildIngame()
    {
        GameObject ingame = Gm("ingameHolder", canvas, false);
        // The four ammo texts follow the same animator as the arsenal bar's slots, in slot order 1
        // to 4.
        SlotsShownByAnimatorState ammoTexts = ingame.AddComponent<SlotsShownByAnimatorState>();
        ammoTexts.animator = weaponManager.arsenalsAnimator;
        ammoTexts.slots = new List<GameObject>();
        for (int n = 1; n <= 4; n++) { ammoTexts.slots.Add(Gm("weapon" + n + "ammoText", ingame)); }

        GameObject flare = Gm("ingameFlareHolder", ingame);
        Wm("flareButtonIngameImage", flare);
        Wm("flareSelected", flare, false);
        // Like coinRewardFromAdTexts, this list must already exist, because FillUnsetFields comes
        // later.
        gameManager.flaresAmountTexts.Add(Make<Text>("flaresAmountText", flare));
        GameObject flareTimer = Gm("ingameFlareTimer", flare, false);
        // The flare timer starts hidden and shows only while the circle animator's State ends in
        // 1.
        ShownBy(Gm("ingameFlaresTimerCircleAnimator", flare), flareTimer);
        Gm("ingameFlaresFlash", flare);
        Gm("ingameFlareHolderPointingHand", flare, false);

        GameObject armor = Gm("ingameArmorHolder", ingame);
        Gm("armorText", armor);
        Gm("armorFlashAnim", armor);
        Wm("pauseButtonIngameImage", Gm("ingamePauseHolder", ingame));

        Gm("waveText", Gm("waveTextHolderWithAnim", ingame, false));
        GameObject boss = Gm("bossUiHolder", ingame, false);
        Gm("bossUiHealthText", boss);
        Gm("bossUiHealthBar", boss);

        GameObject moon = Gm("moonHolder", ingame, false);
        Gm("moonRoundText", moon);
        Gm("moonBossRoundImage", moon);
        Gm("moonNormalImage", moon);
        // This crown gets its own Sprite named "crown", separate from the one the coin holder
        // uses.
        Gm("moonHiscoreCrown", moon, false).AddComponent<Image>().sprite = new Sprite("crown");
        Gm("moonPathAnimator", Gm("hiscoreMoonpathHolder", ingame, false));
        Make("target", Gm("moonTargetObject", ingame));

        Gm("outOfAmmoText", Gm("outOfAmmoHolder", ingame, false));
        GameObject loot = Gm("pickedUpItemHolder", ingame, false);
        Gm("pickedUpItemText", loot);
        // This loop binds five hidden loot objects: pickedUpItemFlare, pickedUpItemArmor,
        // pickedUpItemCoins, pickedUpItemAmmo and pickedUpItemExperience.
        foreach (string item in new[] { "Flare", "Armor", "Coins", "Ammo", "Experience" }) { Gm("pickedUpItem" + item, loot, false); }
        // It relies on the loop above having just bound pickedUpItemAmmo. Only the ammo item gets
        // an Image here.
        gameManager.pickedUpItemAmmo.AddComponent<Image>();

        GameObject autoTip = Gm("automaticWeaponTip", ingame, false);
        Tr("automaticWeaponTipText", autoTip);
        Tr("automaticWeaponTipDescText", autoTip);
        GameObject doubleXp = Gm("activateDoubleXpThing", ingame);
        ShownBy(doubleXp, Tr("doubleXpButtonText", doubleXp, false));
        // The component goes on the arsenal bar, which starts active, and not on the holder it
        // hides, so hiding the holder does not stop its own check. For example, State 31 gives 31
        // % 10 = 1 and shows the holder, while 30 gives 0 and hides it.
        ShownBy(weaponManager.arsenalsAnimator.gameObject, ingame);
    }

    static void BuildTutorialAndWelcome()
    {
        GameObject tutorial = Gm("tutorialScreen", canvas, false);
        Gm("tutorialHelpText", Gm("tutorialHelpAnimator", tutorial));
        // Gm binds the hand's own field to the object, and the same object's new CanvasGroup is
        // stored in a second field.
        gameManager.tutorialShootingHelpHandCanvasGrp = Gm("tutorialShootingHelpHand", tutorial, false).AddComponent<CanvasGroup>();
        gameManager.tutorialShootingHelpHandFastCanvasGrp = Gm("tutorialShootingHelpHandFast", tutorial, false).AddComponent<CanvasGroup>();

        GameObject welcome = Gm("welcomeScreen", canvas, false);
        // Each of the three language bubbles gets an Animator on top of whatever its Gm binding
        // added.
        foreach (string language in new[] { "English", "German", "Finnish" }) { Animated(Gm("welcomeScreen" + language + "Bubble", welcome)); }
        Tr("welcomeScreenStartText", Gm("welcomeScreenStartButton", welcome, false));
    }

    // Game over, pause and reward screens.
    static void BuildEndScreens()
    {
        GameObject over = Gm("gameOverScreen", canvas, false);
        Gm("gameOverWaveCount", Gm("gameOverWaveCountObject", over));
        Tr("gameOverScreenSurvived", Gm("gameOverSurvivedObject", over));
        Tr("gameOverScreenWaves", Gm("gameOverWavesObject", over));
        Tr("gameOverScreenTutorialCompeleted", Gm("gameOverTutorialCompletedObject", over, false));
        Label("mark", Gm("gameOverNewWaveRecord", over, false), "new record");
        // These ten result texts start active, so they show whenever the game over screen does.
        foreach (string text in new[] { "gameOverExperience", "gameOverExperienceFromDamageText", "gameOverExperienceFromBossesText",
            "gameOverExperienceFromLootText", "gameOverCoins", "gameOverCoinsFromKillsText", "gameOverCoinsFromLootText",
            "gameOverCoinsFromRoundBonusText", "gameOverKills", "gameOverSpecialCurrency" }) { Gm(text, over); }

        // The offers: one at a time.
        Tr("gameOverScreenWatchAdToContinue", Gm("gameOverContinueWithAd", over, false));
        Tr("gameOverScreenPiggyBank", Gm("gameOverPiggyBankAd", over, false));
        Tr("gameOverScreenSecondWeapon", Gm("gameOverSecondWeaponSlot", over, false));
        Tr("gameOverScreenThirdWeapon", Gm("gameOverThirdWeaponSlot", over, false));
        Gm("gameOverSafetyShirt", over, false);
        Tr("gameOverScreenSecondAcce", Gm("gameOverSecondAccessorySlot", over, false));
        Tr("gameOverScreenThirdAcce", Gm("gameOverThirdAccessorySlot", over, false));
        // This is the second entry of coinRewardFromAdTexts, after the top bar's entry.
        gameManager.coinRewardFromAdTexts.Add(Make<Text>("coinRewardFromAdText", Gm("gameOverWatchAdForCoins", over, false)));
        Tr("gameOverScreenDoubleXp", Gm("gameOverWatchAdForDoubleXp", over, false));

        // The "!" mark sits inside the flash, which sits inside the Facebook button; only the
        // button starts hidden.
        Label("mark", Gm("gameOverScreenFacebookTempatationFlash", Gm("gameOverScreenFacebookButton", over, false)), "!");
        // This is bound on googlePlayCrap, not on gameManager, as is the achievement button below.
        Gp("leaderBoardButtonEndScreen", over, false);
        Gp("achievementButtonEndScreen", over, false);
        Tr("menuTipText", Gm("menuTipObject", over, false));

        GameObject pause = Gm("pauseScreen", canvas, false);
        Gm("pauseWaveCount", pause);
        Tr("pauseScreenWave", pause);
        Tr("pauseScreenPaused", pause);
        Tr("pauseScreenEndGame", pause);

        GameObject reward = Gm("rewardScreen", canvas, false);
        // Each reward part starts hidden, so the screen shows only the holders the game turns on.
        GameObject levelUp = Gm("rewardScreenLevelHolder", reward, false);
        Tr("rewardScreenLevelUp", levelUp);
        Gm("rewardScreenLevelText", levelUp);
        GameObject coins = Gm("rewardScreenCoinHolder", reward, false);
        Tr("rewardScreenReward", coins);
        Gm("rewardScreenCoinText", coins);
        GameObject unlock = Gm("rewardScreenWeaponUnlock", reward, false);
        Tr("rewardScreenUnlock", unlock);
        Gm("rewardScreenWeaponImage", unlock);
        Gm("rewardScreenGemsHolder", reward, false);
    }

    // The dialogs over the menu or a game, the pop-up message and the hidden debug text.
    static void BuildDialogs()
    {
        GameObject purchase = Gm("purchaseScreen", canvas, false);
        Gm("purchaseScreenTitle", purchase);
        Gm("purchaseScreenInfo", purchase);
        Gm("purchaseScreenPrice", purchase);
        Gm("purchaseScreenRemoveAdsText", purchase);
        GameObject requirement = Gm("purchaseScreenLevelRequirementHolder", purchase);
        Tr("purchaseScreenUnlockAt", requirement);
        Gm("purchaseScreenLevelRequirement", requirement);
        // Holder2 is a sibling of the first requirement holder, not its child.
        Gm("purchaseScreenLevelRequirementHolder2", purchase);
        Gm("purchaseScreenPiggyBankImage", purchase, false);
        Gm("purchaseScreenFitJorgImage", purchase, false);
        Gm("purchaseScreenSafetyShirtImage", purchase, false);
        // The tree image stays active inside its holder object, which starts hidden.
        Gm("purchaseScreenXpTreeImage", Gm("purchaseScreenXpTreeImageObject", purchase, false));
        Tr("purchaseScreenUnlockNow", purchase);

        GameObject upgrade = Gm("upgradeConfirmationHolder", canvas, false);
        // There are six perks with two symbols each, so this makes twelve hidden symbols.
        foreach (string perk in new[] { "Ammo", "Crit", "Piercing", "TrapDamage", "Damage", "Firerate" })
        {
            Gm("upgradeConfirmation" + perk + "Symbol1", upgrade, false);
            Gm("upgradeConfirmation" + perk + "Symbol2", upgrade, false);
        }
        Gm("upgradeConfirmationWeaponName", upgrade);
        Gm("upgradeConfirmationMessage", upgrade);
        Gm("upgradeConfirmationCurrentAmount", upgrade);
        Gm("upgradeConfirmationDesc", upgrade);
        Tr("upgradeScreenUpgradeText", upgrade);

        GameObject ad = Gm("adConfirmationScreen", canvas, false);
        // This coin text is its own Gm field and is not added to coinRewardFromAdTexts.
        Gm("coinRwardFromAdText", Gm("adConfirmationCoinsHolder", ad, false));
        Label("mark", Gm("adConfirmationDoubleXpHolder", ad, false), "2X XP");
        Tr("adConfirmationInfo", ad);
        // The can't-get-ads question and info sit directly under the canvas, not under the ad
        // confirmation screen.
        Tr("cantGetAdsQuestionText", Gm("cantGetAdsQuestion", canvas, false));
        GameObject cantGetAds = Gm("cantGetAdsInfo", canvas, false);
        Tr("cantGetAdsInfoText", cantGetAds);
        Tr("cantGetAdsTryAgainLaterText", cantGetAds);

        GameObject facebook = Gm("openFacebookHolder", canvas, false);
        Tr("thisGameIsDevelopedText", facebook);
        Tr("likeOnFacebookText", facebook);
        Tr("joinTheDiscussionText", facebook);
        GameObject rate = Gm("askForRateScreen", canvas, false);
        Tr("askForRateMessageText", rate);
        Tr("askForRateRateText", rate);
        Tr("quitGameText", Gm("wannaQuitScreen", canvas, false));
        // The login holder is bound on googlePlayCrap, and its two texts are bound on translator.
        GameObject login = Gp("googlePlayLogInHolder", canvas, false);
        Tr("googlePlaySignInText", login);
        Tr("googlePlayMessageText", login);

        // The pop-up's animator object stays active, while its text starts hidden and follows the
        // animator's State.
        GameObject popUp = Gm("popUpAnimator", canvas);
        ShownBy(popUp, Gm("popUpText", popUp, false));
        // The debug text starts hidden directly under the canvas.
        Gm("debugText1", canvas, false);
    }
}

// Stands in for the scene's animation clips that show and hide a part: the arsenal bar's animator slides the in-game
// display in (State 11, 21, 31, 41: a game or its end screen) and out (10, 20, ...: the menu); the double-XP button
// and the pop-up message show at State 1 and hide at 0.
public class ShownByAnimatorState : MonoBehaviour
{
    /// <summary>
    /// This is read each frame, so it must be set before the first Update.
    /// </summary>
    public Animator animator;
    public GameObject shown;

    void Update()
    {
        // C#'s % keeps the sign of the State. For example, 21 % 10 = 1 shows the part, 20 % 10 = 0
        // hides it, and -9 % 10 = -9 also hides it.
        bool on = animator.GetInteger("State") % 10 == 1;
        // SetActive is called only when the state changes. While this component runs, the State
        // decides the part's visibility, so a SetActive made elsewhere is undone on the next
        // frame.
        if (shown.activeSelf != on) { shown.SetActive(on); }
    }
}
