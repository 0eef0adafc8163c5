/*
 * Runs the end of a game round and the trip back to the main menu. EndGame saves records and
 * totals, may show an interstitial ad, fills in the game-over screen, and then shows either a
 * continue-with-ad button or one upsell or reward offer. ReturnToMenuFromEndScreen clears the
 * playfield and then either shows a reward screen or calls StuffToDoWhenEnteringMainMenu directly,
 * which restores whichever store tab was open. PauseScreen and ContinueGameFromPause toggle gameOn
 * and stop or restart the "SpawnRateWaiter" coroutine by its string name. The two UI helpers
 * rebuild the XP multiplier badge and the boss health bar from the current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// forcedEnding set to true suppresses the continue-with-ad button even when ammo remains, so
    /// the round always goes to an offer.
    /// </summary>
    public void EndGame(bool forcedEnding)
	{
        activateDoubleXpThing.SetInteger("State", 0); //Because doublexp ends when you die.

		// Uses >=, so tying the stored rock-kill challenge value rewrites the same number.
		if(rockKillsThisGame >= PlayerPrefs.GetInt(DataManager.instance.rockChallengeString))
		{
			PlayerPrefs.SetInt(DataManager.instance.rockChallengeString, rockKillsThisGame);
		}

        DataManager.instance.AddData(DataManager.instance.totalKillsString, killsThisGameSecond);
        DataManager.instance.AnalyticsTotalKills(killsThisGameSecond);
		GooglePlayCrap.googlePlayInstance.UpdateStuffOnEndscreen(killsThisGameSecond, currentWave - 1);

        // Cleared only after it has been added to the totals, analytics and end-screen stats, so a
        // later call does not add the same kills again.
        killsThisGameSecond = 0;
		SoundManager.instance.GameOverSoundOrder();
        gamesSinceAd++;
        PlayerPrefs.SetInt("GamesSinceAd", gamesSinceAd);

        // Random.Range with ints excludes the upper bound, so this is 0..12: a 1-in-13 chance of
        // hitting 1. From wave 2 onward it becomes 0..10, a 1-in-11 chance.
        int coinFlipForAd = UnityEngine.Random.Range(0, 13);
        if(currentWave > 1)
        {
            coinFlipForAd = UnityEngine.Random.Range(0, 11);
        }
		bool justCompletedTutorial = false;
        // An interstitial needs all of these: the ad setting on, not in the tutorial, the roll
        // equal to 1, more than three games since the last ad, and a ready "video" placement. The
        // counter resets to 0 and is saved before showing.
        if(PlayerPrefs.GetInt("AdsOn") == 1 && !tutorialIsOn && coinFlipForAd == 1 && gamesSinceAd > 3 && UnityEngine.Advertisements.Advertisement.IsReady("video")) // Coin flip
        {
            gamesSinceAd = 0;
            PlayerPrefs.SetInt("GamesSinceAd", gamesSinceAd);
				if(UnityEngine.Advertisements.Advertisement.IsReady("video"))
				{
					DataManager.instance.WatchedRegularAd();
				}
            UnityEngine.Advertisements.Advertisement.Show();
        }
        // Covers players who never stored an "AdsOn" value, so a missing key acts like ads
        // enabled. When the block above has just run, gamesSinceAd is 0 and this block cannot also
        // fire.
        if(!PlayerPrefs.HasKey("AdsOn") && !tutorialIsOn && coinFlipForAd == 1 && gamesSinceAd > 3 && UnityEngine.Advertisements.Advertisement.IsReady("video")) // Coin flip
        {
            gamesSinceAd = 0;
            PlayerPrefs.SetInt("GamesSinceAd", gamesSinceAd);
            if (UnityEngine.Advertisements.Advertisement.IsReady("video"))
            {
                DataManager.instance.WatchedRegularAd();
            }
            UnityEngine.Advertisements.Advertisement.Show();
        }

        // Hidden first, then shown again below only after a tutorial or a new high score.
        gameOverNewWaveRecord.SetActive(false);
        // A normal round shows the wave stats and social buttons. The tutorial branch instead
        // marks the tutorial done, moves tutorialPhaseNumber out to 999, re-enables the in-game
        // pause and armor holders, and shows a "completed" label in place of the wave counts.
        if(!tutorialIsOn)
        {
			gameOverScreenFacebookButton.SetActive(true);
			if(PlayerPrefs.HasKey("FbTemptate"))
			{
				gameOverScreenFacebookTempatationFlash.SetActive(false);
			}
			GooglePlayCrap.googlePlayInstance.leaderBoardButtonEndScreen.SetActive(true);
            menuTipObject.SetActive(false);
			gameOverWaveCountObject.SetActive(true);
			gameOverSurvivedObject.SetActive(true);
			gameOverWavesObject.SetActive(true);
			gameOverTutorialCompletedObject.SetActive(false);
        }
        else
        {
			gameOverScreenFacebookButton.SetActive(false);
			GooglePlayCrap.googlePlayInstance.achievementButtonEndScreen.SetActive(false);
			GooglePlayCrap.googlePlayInstance.leaderBoardButtonEndScreen.SetActive(false);
            StartCoroutine("ActivateMenuTipAfter5seconds");
            // Used further down to skip the continue offer and to force offer 1.
            justCompletedTutorial = true;
            iapStoreNotification.SetActive(true);
            PlayerPrefs.SetInt("CompletedTutorial", 1);
            tutorialIsOn = false;
            tutorialPhaseNumber = 999;
			gameOverWaveCountObject.SetActive(false);
			gameOverSurvivedObject.SetActive(false);
			gameOverWavesObject.SetActive(false);
			gameOverTutorialCompletedObject.SetActive(true);

            ingamePauseHolder.SetActive(true);
            ingameArmorHolder.SetActive(true);
            gameOverNewWaveRecord.SetActive(true);
        }
		if(reachedHiscoreThisGame)
		{
			gameOverNewWaveRecord.SetActive(true);
		}

        SoundManager.instance.GameOverSound();
		WeaponManager.instance.UpdateArsenalButtonAvailability(false, true);

        // Both spawners are stopped by the string name they were started with, so no more enemies
        // or crates appear behind the game-over screen.
        StopCoroutine("SpawnRateWaiter");
        StopCoroutine("SpawnCrate");
        mainCameraAnimator.SetInteger("State", 0);

        gameOn = false;
        gameOverScreen.SetActive(true);
        pauseScreen.SetActive(false);
        WeaponManager.instance.UpdateArsenalButtonColors("End");
        // Shows completed waves: dying during wave 5 displays 4.
        gameOverWaveCount.text = "" + (currentWave - 1);
        gameOverExperience.text = "" + experienceThisGame;
        gameOverCoins.text = "" + coinsThisGame;
        gameOverKills.text = "" + killsThisGame;


        gameOverSpecialCurrency.text = "" + specialCurrencyThisGame;

        gameOverExperienceFromBossesText.text = Translator.instance.BossXp() + " " + experienceFromBossesThisGame;
        gameOverExperienceFromDamageText.text = Translator.instance.DamageXp() + " " + experienceFromDamageThisGame;
        gameOverExperienceFromLootText.text = Translator.instance.LootXp() + " " + experienceFromLootThisGame;

        gameOverCoinsFromKillsText.text = coinsFromKillsThisGame + " " + Translator.instance.KillCoins();
        gameOverCoinsFromLootText.text = coinsFromLootThisGame + " " + Translator.instance.LootCoins();
        gameOverCoinsFromRoundBonusText.text = coinsFromRoundBonusThisGame + " " + Translator.instance.RoundBonusCoins();

        // The stored record is currentWave itself, not the currentWave - 1 shown on screen. The
        // crown and the text under the currency are only revealed once the record passes 1.
        if (currentWave > waveRecord)
        {
            waveRecord = currentWave;
            PlayerPrefs.SetInt(DataManager.instance.waveRecordFunnyString, waveRecord);
            UpdateWaveRecordBelowCurrencyText();
            if (waveRecord > 1)
            {
                if (!waveRecordCurrencyCrown.activeInHierarchy)
                {
                    waveRecordCurrencyCrown.SetActive(true);
                    waveRecordUnderCurrencyText.gameObject.SetActive(true);
                }
            }
        }

        if (coinsThisGame > currencyRecord)
        {
            currencyRecord = coinsThisGame;
            PlayerPrefs.SetInt(DataManager.instance.currencyRecordString, currencyRecord);
        }

        UpdateExperienceBarsAndLevels();

        // Every offer panel is hidden first, so at most one of the panels activated below stays
        // visible.
        gameOverContinueWithAd.SetActive(false);
        gameOverPiggyBankAd.SetActive(false);
        gameOverSecondWeaponSlot.SetActive(false);
        gameOverThirdWeaponSlot.SetActive(false);
        gameOverSafetyShirt.SetActive(false);
        gameOverSecondAccessorySlot.SetActive(false);
        gameOverThirdAccessorySlot.SetActive(false);
        gameOverWatchAdForCoins.SetActive(false);
        gameOverWatchAdForDoubleXp.SetActive(false);
		// If any of the four weapons still has ammo after a normal death, only the
		// continue-with-ad button is offered and the method returns before any upsell is chosen.
		if (weapon1ammoAmount > 0 || weapon2ammoAmount > 0 || weapon3ammoAmount > 0 || weapon4ammoAmount > 0) 
        { 
            if(justCompletedTutorial == false && forcedEnding == false)
            {
                gameOverContinueWithAd.SetActive(true);
                return;
            }
        }

        // Picks 1..5 (upper bound excluded). The offers then cascade: each number shows its panel,
        // or passes to the next number when that item is already owned or unlocked.
        int offerNumber = UnityEngine.Random.Range(1, 6);
        if (justCompletedTutorial)
        {
            offerNumber = 1;
        }
        // Ad-based offers fall back to the piggy bank when no "rewardedVideo" is ready. This check
        // runs before the cascade below.
        if (offerNumber == 4 || offerNumber == 5)
        {
            if (!UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo")) // hvis ad ikke er klar
            {
                offerNumber = 1;
            }
        }

        // Piggy bank offer, skipped to 2 once it has been purchased.
        if (offerNumber == 1)
        {
            if (!PlayerPrefs.HasKey("hasPurchasedPiggyBank"))
            {
                gameOverPiggyBankAd.SetActive(true);
            }
            else
            {
                offerNumber = 2;
            }
        }
        if (offerNumber == 2)
        {
            // A slot counts as available when its level requirement is at most playerLevel + 1, or
            // when it was bought. For example, a requirement of 5 is met at playerLevel 4. The
            // second slot is offered before the third, and when both are available the offer moves
            // on to accessories.
            if (WeaponManager.levelRequirementForWeaponSlot2 <= playerLevel + 1 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1)
            {
                if (WeaponManager.levelRequirementForWeaponSlot3 <= playerLevel + 1 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1)
                {
                    offerNumber = 3;
                }
                else
                {
                    gameOverThirdWeaponSlot.SetActive(true);
                }
            }
            else
            {
                gameOverSecondWeaponSlot.SetActive(true);
            }
        }
        if (offerNumber == 3)
        {
            // Same test as the weapon slots, applied to the accessory slots. When both accessory
            // slots are available the cascade ends at the double XP ad.
            if (WeaponManager.levelRequirementForSecondAccessory <= playerLevel + 1 || PlayerPrefs.GetInt("hasPurchasedSecondAccessorySlot") == 1)
            {
                if (WeaponManager.levelRequirementForThirdAccessory <= playerLevel + 1 || PlayerPrefs.GetInt("hasPurchasedThirdAccessorySlot") == 1)
                {
                    offerNumber = 4;
                }
                else
                {
                    gameOverThirdAccessorySlot.SetActive(true);
                }
            }
            else
            {
                gameOverSecondAccessorySlot.SetActive(true);
            }

        }
        if (offerNumber == 4)
        {
            gameOverWatchAdForDoubleXp.SetActive(true);
        }
        if (offerNumber == 5)
        {
            gameOverWatchAdForCoins.SetActive(true);
        }
        
	}

    /// <summary>
    /// Only the spawn-rate coroutine is stopped here. gameOn = false is what halts the rest of the
    /// play loop during the pause.
    /// </summary>
    public void PauseScreen()
    {
        waveTextHolderWithAnim.SetActive(false);
        pauseScreen.SetActive(true);
        gameOn = false;
        StopCoroutine("SpawnRateWaiter");
        WeaponManager.instance.UpdateArsenalButtonColors("Grey");
        // Shows currentWave as it stands, unlike the end screen, which shows currentWave - 1.
        pauseWaveCount.text = "" + currentWave;
    }

    public void ContinueGameFromPause()
    {
        gameOn = true;
        pauseScreen.SetActive(false);

        // Set before the spawner restarts so that SpawnRateWaiter sees it on its next run.
        fixSpawnRate = true;

        // Stopping before starting keeps only one name-started instance of SpawnRateWaiter running
        // after repeated pause and resume.
        StopCoroutine("SpawnRateWaiter");
        StartCoroutine("SpawnRateWaiter");
        WeaponManager.instance.UpdateArsenalButtonColors("Brown");
    }

    /// <summary>
    /// The tiers must be owned in order: each adds 0.2 only if every earlier tier is owned. Tiers
    /// 1-3 give 1.6, and owning tier 2 without tier 1 gives 1.0. All ten give 3.0.
    /// </summary>
    public void UpdateDoubleXpIndicator()
    {
        float boost = 1f;
        if (PlayerPrefs.GetInt("hasPurchasedXpTree1") == 1)
        {
            boost = 1.2f;
            if (PlayerPrefs.GetInt("hasPurchasedXpTree2") == 1)
            {
                boost = 1.4f;
                if (PlayerPrefs.GetInt("hasPurchasedXpTree3") == 1)
                {
                    boost = 1.6f;
                    if (PlayerPrefs.GetInt("hasPurchasedXpTree4") == 1)
                    {
                        boost = 1.8f;
                        if (PlayerPrefs.GetInt("hasPurchasedXpTree5") == 1)
                        {
                            boost = 2f;
                            if (PlayerPrefs.GetInt("hasPurchasedXpTree6") == 1)
                            {
                                boost = 2.2f;
                                if (PlayerPrefs.GetInt("hasPurchasedXpTree7") == 1)
                                {
                                    boost = 2.4f;
                                    if (PlayerPrefs.GetInt("hasPurchasedXpTree8") == 1)
                                    {
                                        boost = 2.6f;
                                        if (PlayerPrefs.GetInt("hasPurchasedXpTree9") == 1)
                                        {
                                            boost = 2.8f;
                                            if (PlayerPrefs.GetInt("hasPurchasedXpTree10") == 1)
                                            {
                                                boost = 3f;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // An active double XP timer doubles the tree bonus. Tiers 1-3 plus double XP give 1.6 * 2
        // = 3.2, shown as "3.2X". With no tiers and no timer, the value stays 1 and the badge is
        // hidden.
        if (doubleXpDuration > 0)
        {
            boost = boost * 2;
        }

        if (boost > 1)
        {
            doubleXpIndicatorText.text = boost + "X";
            doubleXpIndicator.SetActive(true);
        }
        else
        {
            doubleXpIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Started from the menu entry while completedPlayAction is false, and shows the play hint
    /// after ten seconds in the menu.
    /// </summary>
    IEnumerator ShowPlayGuideAfterSeconds()
    {
        yield return new WaitForSeconds(10);
        playTipObject.SetActive(true);
    }

    public void StuffToDoWhenEnteringMainMenu()
    {
        WeaponManager.instance.HandleUnlockedBackgrounds(false);

        afterGameRewardScreen = false;
        // The rating prompt is only asked for after a run that reached past wave 2.
        if (currentWave > 2)
        {
            ShowAskForRate();
        }

        // Damage and shot totals are saved here on menu entry, unlike kills, which EndGame saves.
        DataManager.instance.AddData(DataManager.instance.totalDamageString, damageThisGame);
        DataManager.instance.AddData(DataManager.instance.totalShotsString, shotsThisGame);

        if (showGooglePlayLoginAfterTutorial == true)
        {
            showGooglePlayLoginAfterTutorial = false;
            GooglePlayCrap.googlePlayInstance.ShowLoginScreen(true);
        }
        foreach (var item in itemsToShowOnlyOnMenu)
        {
            item.SetActive(true);
        }
        // Hides every weapon model under the first child of weaponsParent before the menu is
        // shown.
        foreach (Transform child in weaponsParent.transform.GetChild(0).transform)
        {
            child.gameObject.SetActive(false);
        }

        playerCharacter.SetActive(false);
        if (!completedPlayAction)
        {
            StartCoroutine("ShowPlayGuideAfterSeconds");
        }
        instance.CoinAdFlash(true);



        if (reachedHiscoreThisGame)
        {
            gameOverNewWaveRecord.SetActive(true);

            // Cast to float so the fraction does not truncate to 0. For example, 300 of 400 health
            // killed saves 0.75.
            wavePercentageRecord = (float)currentHealthKilled / (float)amountOfHealthInTheRound;
            PlayerPrefs.SetFloat(DataManager.instance.wavePercentageFloatFunnyString, wavePercentageRecord);
        }
        hiscoreMoonpathHolder.SetActive(false);

        blizzardHolder.GetComponent<ParticleSystem>().Stop();

        // All tab highlights and the panels for settings, IAP and backgrounds are turned off
        // first. The blocks below then switch back on only the tab whose store section is still
        // active.
        acceSelected.SetActive(false);
        weaponsSelected.SetActive(false);
        iapStoreSelected.SetActive(false);
        settingsSelected.SetActive(false);
        backgroundsSelected.SetActive(false);
        settingsArsenal.SetActive(false);
		iapArsenal.SetActive(false);
        backgroundsArsenal.SetActive(false);

        // The weapon and accessory panels are hidden through their CanvasGroups rather than
        // deactivated. Alpha 0 plus no interaction and no raycast blocking makes them invisible
        // and click-through while the objects stay active.
        CanvasGroup weaponCanvasGroup = weaponArsenal.GetComponent<CanvasGroup>();
        CanvasGroup accessoryCanvasGroup = accessoryArsenal.GetComponent<CanvasGroup>();
        weaponCanvasGroup.alpha = 0;
        weaponCanvasGroup.interactable = false;
        weaponCanvasGroup.blocksRaycasts = false;

        accessoryCanvasGroup.alpha = 0;
        accessoryCanvasGroup.interactable = false;
        accessoryCanvasGroup.blocksRaycasts = false;

        // Sets the animation flag on the highlighted entry in each of the four store lists. The
        // entries are found by child index, so each highlighted index must be within its holder's
        // child count.
        WeaponManager.instance.weaponUiHolder.transform.GetChild(WeaponManager.highlightedWeaponInStore).GetComponent<WeaponElementScript>().playAnim = true;
        WeaponManager.instance.accessoryUiHolder.transform.GetChild(WeaponManager.highlightedAccessoryInStore).GetComponent<WeaponElementScript>().playAnim = true;
        WeaponManager.instance.iapStoreUiHolder.transform.GetChild(WeaponManager.highlightedIapStoreItemInStore).GetComponent<WeaponElementScript>().playAnim = true;
        WeaponManager.instance.backgroundStoreUiHolder.transform.GetChild(WeaponManager.highlightedBackgroundItemInStore).GetComponent<WeaponElementScript>().playAnim = true;

        if(storeWeapons.activeSelf)
        {
            weaponsSelected.SetActive(true);
            weaponCanvasGroup.alpha = 1;
            weaponCanvasGroup.interactable = true;
            weaponCanvasGroup.blocksRaycasts = true;
            weaponsNotification.SetActive(false);
        }
        if(storeAccessories.activeSelf)
        {
            acceSelected.SetActive(true);
            WeaponManager.instance.UpdateAccessoryUi();
            accessoryCanvasGroup.alpha = 1;
            accessoryCanvasGroup.interactable = true;
            accessoryCanvasGroup.blocksRaycasts = true;
            accessoriesNotification.SetActive(false);
        }
        if(storeBackgrounds.activeSelf)
        {
            backgroundsSelected.SetActive(true);
            WeaponManager.instance.UpdateBackgroundsUi();
            backgroundsNotification.SetActive(false);
            backgroundsArsenal.SetActive(true);
        }
        if(settingsHolder.activeSelf)
        {
            OpenSettings();
        }
		if(iapStoreHolder.activeSelf)
		{
			iapStoreSelected.SetActive(true);
			iapArsenal.SetActive(true);
		}
    }

    /// <summary>
    /// Clears the playfield by deactivating every child of the rose, enemy, crate, boss and ammo
    /// holders, and resets the moon's rotations to zero before showing the store.
    /// </summary>
    public void ReturnToMenuFromEndScreen()
    {
        SoundManager.instance.StopGameOverSounds();


        if (rosesOn)
        {
            foreach (Transform child in rosesHolder.transform)
            {
                child.gameObject.SetActive(false);
            }
        }
        

        foreach(Transform child in enemiesHolder.transform)
        {
            child.gameObject.SetActive(false);
        }

        foreach (Transform child in crateHolder.transform)
        {
            child.gameObject.SetActive(false);
        }

        foreach(Transform child in bossesHolder.transform)
        {
            child.gameObject.SetActive(false);
        }

        foreach(Transform child in ammosHolder.transform)
        {
            child.gameObject.SetActive(false);
        }

        moonHolder.SetActive(false);
        moonTargetObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        moonHolder.transform.rotation = Quaternion.Euler(0, 0, 0);

		WeaponManager.instance.UpdateArsenalButtonColors("Black");


        WeaponManager.instance.BuildWeaponUserInterfaceList();

        gameOverScreen.SetActive(false);
        storeHolder.SetActive(true);

        // Equivalent to playerLevel > oldPlayerLevel, meaning the player levelled up this round. A
        // level-up takes priority over an accessory unlock. unlockedAccessoryThisGame at -1 means
        // nothing was unlocked.
        if (playerLevel+1 > oldPlayerLevel+1)
        {
            ShowRewardScreen("LevelUp");
        }
        else if (unlockedAccessoryThisGame > -1)
        {
            ShowRewardScreen("AccessoryUnlock");
        }
        else
        {
            // Only this path enters the menu directly and refreshes the arsenal and accessory
            // buttons. The other two paths hand control to ShowRewardScreen.
            StuffToDoWhenEnteringMainMenu();
            WeaponManager.instance.UpdateArsenalButtonAvailability(false, false);
            WeaponManager.instance.UpdateAccessoryArsenalButtons();
        }

    }

    public void OpenStore()
    {
        storeHolder.SetActive(true);
    }

    public void UpdateBossUserInterface()
    {
        // Both values are cast to float so a partial bar is possible. The bar is scaled
        // horizontally by this fraction, so full health is scale 1.
        float percentage = (float)currentBossHealth / (float)currentBossStartHealth;
        bossUiHealthText.text = currentBossHealth + "/" + currentBossStartHealth;
        bossUiHealthBar.rectTransform.localScale = new Vector2(percentage, 1);

        // The colour bands use strict greater-than. For example, 60/100 = 0.6 is yellow, exactly
        // 0.75 is also yellow, and 0.25 or less is red.
        if(percentage > .75f)
        {
            bossUiHealthBar.color = greenHealth;
        }
        else if(percentage > .5f)
        {
            bossUiHealthBar.color = yellowHealth;
        }
        else if(percentage > .25f)
        {
            bossUiHealthBar.color = orangeHealth;
        }
        else
        {
            bossUiHealthBar.color = redHealth;
        }
    }
}
