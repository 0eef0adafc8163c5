/*
 * Drives the menu side of the game manager: switching between the weapons, accessories, paid-store
 * and settings tabs, the language, sound, ad and purchased-item switches stored in PlayerPrefs, a
 * scripted tutorial, an upgrade-confirmation panel and a timed pop-up. Each tab opener turns on
 * its own tab marker and panels and turns off the others. It also hides the weapon and accessory
 * arsenals through their CanvasGroups rather than deactivating them. Switch states are read from
 * PlayerPrefs when a screen opens and written back when the player flips a switch, with each
 * switch Animator's "State" integer mirroring the stored value. The tutorial advances one phase
 * per NextTutorialStep call and ends through a delayed coroutine that calls EndGame, while pop-ups
 * stay up for two seconds after the latest message because each message restarts the hide timer.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;
using System;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shows the weapons tab: its marker, store panel and arsenal become visible while the other
    /// tabs' markers, store panels, holders and arsenals are switched off. CoinAdFlash(true) gives
    /// the coin-ad button a one-in-four chance to flash on each opening. The weapon arsenal is
    /// shown by setting its CanvasGroup to alpha 1, interactable and raycast-blocking, and the
    /// accessory arsenal is hidden the opposite way, so both objects stay active throughout.
    /// </summary>
    public void OpenWeapons() {
		instance.CoinAdFlash (true);
        weaponsNotification.SetActive(false);
        backgroundsSelected.SetActive(false);
        acceSelected.SetActive(false);
        weaponsSelected.SetActive(true);
        settingsSelected.SetActive(false);
        iapStoreSelected.SetActive(false);
        storeBackgrounds.SetActive(false);
        storeWeapons.SetActive(true);
        storeAccessories.SetActive(false);
        settingsHolder.SetActive(false);
        iapStoreHolder.SetActive(false);
        backgroundsArsenal.SetActive(false);
        iapArsenal.SetActive (false);
        settingsArsenal.SetActive(false);
        CanvasGroup weaponCanvasGroup = weaponArsenal.GetComponent<CanvasGroup>();
        CanvasGroup accaCanvasGroup = accessoryArsenal.GetComponent<CanvasGroup>();
        weaponCanvasGroup.alpha = 1;
        weaponCanvasGroup.interactable = true;
        weaponCanvasGroup.blocksRaycasts = true;
        accaCanvasGroup.alpha = 0;
        accaCanvasGroup.interactable = false;
        accaCanvasGroup.blocksRaycasts = false;
        // Starts the highlight animation on the store entry at index
        // WeaponManager.highlightedWeaponInStore; the index must be below the holder's child
        // count, since Transform.GetChild throws for an out-of-range index.
        WeaponManager.instance.weaponUiHolder.transform.GetChild(WeaponManager.highlightedWeaponInStore).GetComponent<WeaponElementScript>().playAnim = true;
    }
    /// <summary>
    /// Mirror of OpenWeapons for the accessories tab, with the CanvasGroup values swapped so the
    /// accessory arsenal is visible and the weapon arsenal is transparent and ignores input; no
    /// coin-ad flash is tried here.
    /// </summary>
    public void OpenAccessories() {
        accessoriesNotification.SetActive(false);
        backgroundsSelected.SetActive(false);
        acceSelected.SetActive(true);
        weaponsSelected.SetActive(false);
        settingsSelected.SetActive(false);
        iapStoreSelected.SetActive(false);
        storeBackgrounds.SetActive(false);
        storeWeapons.SetActive(false);
        storeAccessories.SetActive(true);
        settingsHolder.SetActive(false);
        iapStoreHolder.SetActive(false);
        backgroundsArsenal.SetActive(false);
        iapArsenal.SetActive (false);
        settingsArsenal.SetActive(false);

        CanvasGroup weaponCanvasGroup = weaponArsenal.GetComponent<CanvasGroup>();
        CanvasGroup accaCanvasGroup = accessoryArsenal.GetComponent<CanvasGroup>();
        weaponCanvasGroup.alpha = 0;
        weaponCanvasGroup.interactable = false;
        weaponCanvasGroup.blocksRaycasts = false;
        accaCanvasGroup.alpha = 1;
        accaCanvasGroup.interactable = true;
        accaCanvasGroup.blocksRaycasts = true;
        WeaponManager.instance.accessoryUiHolder.transform.GetChild(WeaponManager.highlightedAccessoryInStore).GetComponent<WeaponElementScript>().playAnim = true;
        // Refreshes the accessory list on every opening of the tab, after the highlighted entry's
        // playAnim flag has been set.
        WeaponManager.instance.UpdateAccessoryUi();
    }
    /// <summary>
    /// Opens the paid-item store tab. UpdateIapStore runs first, before the store holder is shown
    /// and before its highlighted child is fetched by index. Both arsenals are hidden through their
    /// CanvasGroups, and the method ends by syncing the purchased-item switches from PlayerPrefs.
    /// </summary>
    public void OpenIapStore() {
        WeaponManager.instance.UpdateIapStore();
        iapStoreNotification.SetActive(false);
        acceSelected.SetActive(false);
        weaponsSelected.SetActive(false);
        settingsSelected.SetActive(false);
        iapStoreSelected.SetActive(true);
        backgroundsSelected.SetActive(false);

        storeBackgrounds.SetActive(false);
        storeWeapons.SetActive(false);
        storeAccessories.SetActive(false);
        settingsHolder.SetActive(false);
        iapStoreHolder.SetActive(true);

        backgroundsArsenal.SetActive(false);
        iapArsenal.SetActive (true);
        settingsArsenal.SetActive(false);

        CanvasGroup weaponCanvasGroup = weaponArsenal.GetComponent<CanvasGroup>();
        CanvasGroup accaCanvasGroup = accessoryArsenal.GetComponent<CanvasGroup>();
        weaponCanvasGroup.alpha = 0;
        weaponCanvasGroup.interactable = false;
        weaponCanvasGroup.blocksRaycasts = false;
        accaCanvasGroup.alpha = 0;
        accaCanvasGroup.interactable = false;
        accaCanvasGroup.blocksRaycasts = false;
        WeaponManager.instance.iapStoreUiHolder.transform.GetChild(WeaponManager.highlightedIapStoreItemInStore).GetComponent<WeaponElementScript>().playAnim = true;
        UpdateIapSwitchsOnSpawn();
    }
    // Vaihtaja nappulan cascade
    public void ClickOpenMoreButton() {
        // Flips the animator's State between 1 and 0; any value other than 1 leads to 1.
        if (openMoreButtonAnimator.GetInteger("State") == 1) {
            openMoreButtonAnimator.SetInteger("State", 0);
        }
        else {
            openMoreButtonAnimator.SetInteger("State", 1);
        }
    }

    /// <summary>
    /// Fills the panel's text from the source string: only the exact value "hint" selects the
    /// ask-the-community text, and every other value, including null, selects the default text. It
    /// then records the visit and clears both attention flashes before showing the panel.
    /// </summary>
    public void OpenOpenFacebookScreen(string source) {
        if (source == "hint") {
            Translator.instance.thisGameIsDevelopedText.text = Translator.instance.AskTheCommunity();
        }
        else {
            Translator.instance.thisGameIsDevelopedText.text = Translator.instance.ThisGameIsDeveloped();
        }
        // Only the existence of this key matters to OpenSettings, which shows the settings-screen
        // flash until the key is present, so after the first opening that flash stays off unless
        // PlayerPrefs are cleared.
        PlayerPrefs.SetInt("FbTemptate", 1);
        gameOverScreenFacebookTempatationFlash.SetActive(false);
        settingsScreenFacebookTempatationFlash.SetActive(false);
        openFacebookHolder.SetActive(true);
    }

    public void CloseFacebookScreen() {
        openFacebookHolder.SetActive(false);
    }
    /// <summary>
    /// Both link openers close the panel before handing the address to Application.OpenURL.
    /// </summary>
    public void OpenVellemex() {
        openFacebookHolder.SetActive(false);
        Application.OpenURL("https://studio.example/page/");
    }
    public void OpenFbGroup() {
        openFacebookHolder.SetActive(false);
        Application.OpenURL("https://community.example/group/");
    }
    /// <summary>
    /// Each checked weapon number that has an address opens its own video link; a number with no
    /// matching address branch opens nothing. The checks are independent ifs, so at most one
    /// matches.
    /// </summary>
    public void OpenYoutube(int weaponNumber) {
        if (weaponNumber == 1) {
            Application.OpenURL("https://video.example/watch?v=weapon1");
        }
        if (weaponNumber == 2) {
            Application.OpenURL("https://video.example/watch?v=weapon2");
        }
        if (weaponNumber == 3) {
            Application.OpenURL("https://video.example/watch?v=weapon3");
        }
        if (weaponNumber == 4) {
            Application.OpenURL("https://video.example/watch?v=weapon4");
        }
        if (weaponNumber == 5) {
            Application.OpenURL("https://video.example/watch?v=weapon5");
        }
        if (weaponNumber == 6) {
        }
        if (weaponNumber == 7) {
            Application.OpenURL("https://video.example/watch?v=weapon7");
        }
        if (weaponNumber == 8) {
            Application.OpenURL("https://video.example/watch?v=weapon8");
        }
    }

    /// <summary>
    /// The settings button always lands on the settings page rather than statistics, since
    /// OpenSettings turns the statistics page off.
    /// </summary>
    public void OpenSettingsSettings() {
        OpenSettings();
    }
    /// <summary>
    /// Swaps to the statistics page inside the open settings screen. Each page's button is shown
    /// only while the other page is up, and DataManager refreshes the figures on every switch.
    /// </summary>
    public void OpenSettingsStatistics() {
        settingsSettings.SetActive(false);
        settingsSettingsButton.SetActive(true);
        settingsStatistics.SetActive(true);
        settingsStatisticsButton.SetActive(false);
        DataManager.instance.UpdateStatistics();
    }

    /// <summary>
    /// Builds the settings tab: it shows the settings page, hides the other tabs and both arsenals,
    /// then sets every switch animator from stored state. Open-time syncing writes -2 for off while
    /// the toggle methods write -1, so keep those values apart when editing either side.
    /// PlayerPrefs.GetInt returns 0 for a missing key, so any setting never saved appears off.
    /// </summary>
    public void OpenSettings()
    {
        if (!PlayerPrefs.HasKey("FbTemptate")) {
            settingsScreenFacebookTempatationFlash.SetActive(true);
        }

        settingsSettings.SetActive(true);
        settingsSettingsButton.SetActive(false);
        settingsStatistics.SetActive(false);
        settingsStatisticsButton.SetActive(true);
        rosesNumber = 0;
        settingsHolder.SetActive(true);
		storeWeapons.SetActive (false);
		storeAccessories.SetActive (false);
        iapStoreHolder.SetActive(false);
        storeBackgrounds.SetActive(false);
        acceSelected.SetActive(false);
        weaponsSelected.SetActive(false);
        settingsSelected.SetActive(true);
        iapStoreSelected.SetActive(false);
        backgroundsSelected.SetActive(false);
        iapArsenal.SetActive(false);
        settingsArsenal.SetActive(true);
        backgroundsArsenal.SetActive(false);
        CanvasGroup weaponCanvasGroup = weaponArsenal.GetComponent<CanvasGroup>();
        CanvasGroup accaCanvasGroup = accessoryArsenal.GetComponent<CanvasGroup>();
        weaponCanvasGroup.alpha = 0;
        weaponCanvasGroup.interactable = false;
        weaponCanvasGroup.blocksRaycasts = false;
        accaCanvasGroup.alpha = 0;
        accaCanvasGroup.interactable = false;
        accaCanvasGroup.blocksRaycasts = false;
        // Exactly one language switch is raised for languageNumber 1, 2 or 3; any other value
        // leaves all three animators where they were.
        if (Translator.languageNumber == 1) {
            Translator.languageNumber = 1;
            englishSwitch.GetComponent<Animator>().SetInteger("State", 1);
            germanSwitch.GetComponent<Animator>().SetInteger("State", -2);
            finnishSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        if (Translator.languageNumber == 2) {
            englishSwitch.GetComponent<Animator>().SetInteger("State", -2);
            germanSwitch.GetComponent<Animator>().SetInteger("State", 1);
            finnishSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        if (Translator.languageNumber == 3) {
            englishSwitch.GetComponent<Animator>().SetInteger("State", -2);
            germanSwitch.GetComponent<Animator>().SetInteger("State", -2);
            finnishSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        if (PlayerPrefs.GetInt("AdsOn") == 1) {
            adsSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else {
            adsSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        if (PlayerPrefs.GetInt("AudioOn") == 1) {
            audioSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else {
            audioSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        if (PlayerPrefs.GetInt("MusicOn") == 1) {
            musicSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else {
            musicSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        // Runs last, after the local switches are synced, so GooglePlayCrap updates its own switch
        // after the others.
        GooglePlayCrap.googlePlayInstance.UpdateSettingsSwitch(true);
    }

    /// <summary>
    /// Flips AudioOn between 1 and 0 and mutes or unmutes SoundManager to match. A missing key
    /// reads as 0, so the first press on a fresh install turns audio on. For example, AudioOn 1
    /// becomes 0, MuteAudio runs and the switch State goes to -1.
    /// </summary>
    public void SwithcAudioOnOff () {
        if (PlayerPrefs.GetInt ("AudioOn") == 1) {
			PlayerPrefs.SetInt ("AudioOn", 0);
			SoundManager.instance.MuteAudio();
			audioSwitch.GetComponent<Animator>().SetInteger("State", -1);
		} else {
			PlayerPrefs.SetInt ("AudioOn", 1);
			SoundManager.instance.UnmuteAudio();
			audioSwitch.GetComponent<Animator>().SetInteger("State", 1);
		}

    }

    /// <summary>
    /// Only stores the MusicOn flag and moves the switch; this method makes no sound call, so the
    /// stored flag is its only effect besides the animation.
    /// </summary>
    public void SwitchMusicOnoff()
    {
        if (PlayerPrefs.GetInt("MusicOn") == 1)
        {
            PlayerPrefs.SetInt("MusicOn", 0);
            musicSwitch.GetComponent<Animator>().SetInteger("State", -1);
        }
        else
        {
            PlayerPrefs.SetInt("MusicOn", 1);
            musicSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
    }

    /// <summary>
    /// Lets the ad setting change only when the PurchasedSomething key exists; without it the press
    /// does nothing and the switch keeps its state.
    /// </summary>
    public void AdsOnOff () {
		if (PlayerPrefs.HasKey ("PurchasedSomething")) {
			if (PlayerPrefs.GetInt ("AdsOn") == 1) {
				PlayerPrefs.SetInt ("AdsOn", 0);
				adsSwitch.GetComponent<Animator>().SetInteger("State", -1);
			} else {
				PlayerPrefs.SetInt ("AdsOn", 1);
				adsSwitch.GetComponent<Animator>().SetInteger("State", 1);
			}
		} else {
		}
    }

    /// <summary>
    /// Sets English as language 1, moves the three switches and persists the choice under
    /// LanguageNumber. It then rebuilds the weapon list, accessory UI and static texts. The
    /// language number is set before those rebuilds, so they run after the change. TurnGermanOn (2)
    /// and TurnFinnishOn (3) follow the same order.
    /// </summary>
    public void TurnEnglishOn () {
        Translator.languageNumber = 1;
        englishSwitch.GetComponent<Animator>().SetInteger("State", 1);
        germanSwitch.GetComponent<Animator>().SetInteger("State", -1);
        finnishSwitch.GetComponent<Animator>().SetInteger("State", -1);
        PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        WeaponManager.instance.BuildWeaponUserInterfaceList();
		WeaponManager.instance.UpdateAccessoryUi ();
        Translator.instance.UpdateStaticTexts();
        // On the welcome screen, picking any language reveals the start button and raises only the
        // chosen language's bubble to State 1, while the other two go to 0.
        if (welcomeScreen.activeInHierarchy) {
            welcomeScreenStartButton.SetActive(true);
            welcomeScreenEnglishBubble.GetComponent<Animator>().SetInteger("State", 1);
            welcomeScreenGermanBubble.GetComponent<Animator>().SetInteger("State", 0);
            welcomeScreenFinnishBubble.GetComponent<Animator>().SetInteger("State", 0);
        }
    }
    public void TurnGermanOn () {
        Translator.languageNumber = 2;
        englishSwitch.GetComponent<Animator>().SetInteger("State", -1);
        germanSwitch.GetComponent<Animator>().SetInteger("State", 1);
        finnishSwitch.GetComponent<Animator>().SetInteger("State", -1);
        PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        WeaponManager.instance.BuildWeaponUserInterfaceList();
		WeaponManager.instance.UpdateAccessoryUi ();
        Translator.instance.UpdateStaticTexts();
        if (welcomeScreen.activeInHierarchy) {
            welcomeScreenStartButton.SetActive(true);
            welcomeScreenEnglishBubble.GetComponent<Animator>().SetInteger("State", 0);
            welcomeScreenGermanBubble.GetComponent<Animator>().SetInteger("State", 1);
            welcomeScreenFinnishBubble.GetComponent<Animator>().SetInteger("State", 0);
        }
    }

    public void TurnFinnishOn () {
        Translator.languageNumber = 3;
        englishSwitch.GetComponent<Animator>().SetInteger("State", -1);
        germanSwitch.GetComponent<Animator>().SetInteger("State", -1);
        finnishSwitch.GetComponent<Animator>().SetInteger("State", 1);
        PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        WeaponManager.instance.BuildWeaponUserInterfaceList();
		WeaponManager.instance.UpdateAccessoryUi ();
		Translator.instance.UpdateStaticTexts ();
        if (welcomeScreen.activeInHierarchy) {
            welcomeScreenStartButton.SetActive(true);
            welcomeScreenEnglishBubble.GetComponent<Animator>().SetInteger("State", 0);
            welcomeScreenGermanBubble.GetComponent<Animator>().SetInteger("State", 0);
            welcomeScreenFinnishBubble.GetComponent<Animator>().SetInteger("State", 1);
        }
    }
    /// <summary>
    /// Enters the tutorial as a running game. It sets the flags, hides the store and welcome
    /// screen, shows currency and level at full alpha, and hides the flare, armor and pause
    /// controls; phase 7 later reveals the flare holder. StartGame runs before the first
    /// NextTutorialStep, and the arsenals are hidden through their CanvasGroups only after both
    /// calls.
    /// </summary>
    public void StartTutorial()
    {
		showGooglePlayLoginAfterTutorial = true;
        tutorialIsOn = true;
        gameOn = true;
        storeHolder.SetActive(false);
        tutorialScreen.SetActive(true);
        welcomeScreen.SetActive(false);
        currencyHolder.SetActive(true);
        playerLevelHolder.SetActive(true);
        currencyHolder.GetComponent<CanvasGroup>().alpha = 1;
        playerLevelHolder.GetComponent<CanvasGroup>().alpha = 1;
        ingameFlareHolder.SetActive(false);
        ingameArmorHolder.SetActive(false);
        ingamePauseHolder.SetActive(false);
        StartGame();
        NextTutorialStep();
        CanvasGroup weaponCanvasGroup = weaponArsenal.GetComponent<CanvasGroup>();
        CanvasGroup accaCanvasGroup = accessoryArsenal.GetComponent<CanvasGroup>();
        weaponCanvasGroup.alpha = 0;
        weaponCanvasGroup.interactable = false;
        weaponCanvasGroup.blocksRaycasts = false;
        accaCanvasGroup.alpha = 0;
        accaCanvasGroup.interactable = false;
        accaCanvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Maps the remaining health to a hit-count hint: 10 gives five more, 8 four, 6 three, 4 two
    /// and 2 one. Only 10 and 8 also bounce the hint and play the alert. Odd or other values leave
    /// the text unchanged.
    /// </summary>
    public void UpdateTutorialTextShotCount(int health) {
        if (health == 10) {
            tutorialHelpText.text = Translator.instance.Hit5moreTimes();
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
        }
        if (health == 8) {
            tutorialHelpText.text = Translator.instance.Hit4moreTimes();
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();

        }
        if (health == 6) {
            tutorialHelpText.text = Translator.instance.Hit3moreTimes();
        }
        if (health == 4) {
            tutorialHelpText.text = Translator.instance.Hit2moreTimes();
        }
        if (health == 2) {
            tutorialHelpText.text = Translator.instance.Hit1moreTimes();
        }

    }
    /// <summary>
    /// Advances the tutorial one phase per call. The counter is incremented before the checks, so a
    /// counter at 0 moves to phase 1 on the first call. Phases 4 and 5 have no branch, so those
    /// calls only count, and calls after 12 only raise the counter. Callers must call once per
    /// completed tutorial event, because a missed or extra call shifts every later phase.
    /// </summary>
    public void NextTutorialStep() {
        tutorialPhaseNumber++;
        if (tutorialPhaseNumber == 1) {
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
            tutorialHelpText.text = Translator.instance.TutorialHints(tutorialPhaseNumber);
            tutorialRegularZombieLeft.SetActive(true);
            tutorialShootingHelpHand.SetActive(true);
        }
        if (tutorialPhaseNumber == 2) {
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
            currencyHolder.GetComponent<CanvasGroup>().alpha =  1;
            playerLevelHolder.GetComponent<CanvasGroup>().alpha =  1;
            tutorialShootingHelpHandCanvasGrp.alpha = 1;
            tutorialShootingHelpHandFastCanvasGrp.alpha = 1;
            tutorialShootingHelpHand.SetActive(false);
            tutorialHelpText.text = Translator.instance.TutorialHints(tutorialPhaseNumber);
            tutorialRegularZombieRight.SetActive(true);
            tutorialShootingHelpHandFast.SetActive(true);
        }
        if (tutorialPhaseNumber == 3) {
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
            tutorialShootingHelpHandFast.SetActive(false);
            tutorialCritZombieRight.SetActive(true);
            tutorialHelpText.text = Translator.instance.TutorialHints(tutorialPhaseNumber);
        }
        if (tutorialPhaseNumber == 6) {
            tutorialCritZombieLeft.SetActive(true);
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
            tutorialHelpText.text = Translator.instance.TutorialHints(tutorialPhaseNumber);
        }
        if (tutorialPhaseNumber == 7) {
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
            tutorialHelpText.text = Translator.instance.TutorialHints(tutorialPhaseNumber);
            tutorialRunningZombieRight.SetActive(true);
            ingameFlareHolder.SetActive(true);
            ingameFlareHolderPointingHand.SetActive(true);
        }
        if (tutorialPhaseNumber == 8) {
            tutorialRunningZombieLeft.SetActive(true);
        }
        if (tutorialPhaseNumber == 9) {
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
            tutorialHelpText.text = Translator.instance.TutorialHints(tutorialPhaseNumber);
            ingameFlareHolderPointingHand.SetActive(false);
        }
        if (tutorialPhaseNumber == 10) {
        }
        if (tutorialPhaseNumber == 11) {
            tutorialHelpAnimator.SetTrigger("Bounce");
            SoundManager.instance.AlertSoundFunction();
            tutorialHelpText.text = Translator.instance.TutorialHints(tutorialPhaseNumber);
            tutorialRegularZombieLoot.SetActive(true);
        }
        // Completion is deferred through the coroutine, so the final phase's screen stays visible
        // for 1.3 seconds before EndGame runs.
        if (tutorialPhaseNumber == 12)
        {
            StartCoroutine(CompleteTutorialWithDelay());
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the wait does not finish.
    /// EndGame(false) runs before the tutorial screen is hidden.
    /// </summary>
    IEnumerator CompleteTutorialWithDelay()
    {
        yield return new WaitForSeconds(1.3f);
        EndGame(false);
        tutorialScreen.SetActive(false);
    }

    /// <summary>
    /// Random.Range(0, 4) with ints returns 0 to 3, so with random true the flash fires only on 1,
    /// a one-in-four chance. With random false the number is forced to 1 and the flash always
    /// fires.
    /// </summary>
    public void CoinAdFlash(bool random) {
        int randomNumber = UnityEngine.Random.Range(0, 4);
        if (!random) {
            randomNumber = 1;
        }
        if (randomNumber == 1) {
            watchAdForCoinsFlashAnimator.SetTrigger("Flash");
        }
    }

    // Upgrade confirmation
    public void OpenUpgradeTips()
    {
        // Builds the confirmation text as weapon name, perk name and the upgraded-to phrase, each
        // followed by a space. It starts with every symbol hidden and the description empty, so
        // only the chosen perk's symbols and text show.
        string textContents = string.Empty;
        textContents += Translator.instance.GetWeaponName(weaponChosenToUpgradeScreen) + " ";
        upgradeConfirmationAmmoSymbol1.SetActive(false);
        upgradeConfirmationAmmoSymbol2.SetActive(false);
        upgradeConfirmationCritSymbol1.SetActive(false);
        upgradeConfirmationCritSymbol2.SetActive(false);
        upgradeConfirmationPiercingSymbol1.SetActive(false);
        upgradeConfirmationPiercingSymbol2.SetActive(false);
        upgradeConfirmationTrapDamageSymbol1.SetActive(false);
        upgradeConfirmationTrapDamageSymbol2.SetActive(false);
        upgradeConfirmationDamageSymbol1.SetActive(false);
        upgradeConfirmationDamageSymbol2.SetActive(false);
        upgradeConfirmationFirerateSymbol1.SetActive(false);
        upgradeConfirmationFirerateSymbol2.SetActive(false);
        upgradeConfirmationDesc.text = string.Empty;
		upgradeConfirmationHolder.SetActive (true);
        string perkType = string.Empty;
		// Picks the perk name from the list for slot 1, 2 or 3 at the weapon's index. For any
		// other slot perkType stays empty and no branch below matches, so the amount stays 0 and
		// the message holds only the weapon name and the upgraded-to phrase.
		if (perkNumberChosenToUpgradeScreen == 1) {
			perkType = WeaponManager.instance.perk1s [weaponChosenToUpgradeScreen];
		} 
		if (perkNumberChosenToUpgradeScreen == 2) {
			perkType = WeaponManager.instance.perk2s [weaponChosenToUpgradeScreen];
		}
		if (perkNumberChosenToUpgradeScreen == 3) {
			perkType = WeaponManager.instance.perk3s [weaponChosenToUpgradeScreen];
		}
        // The shown value is the level after this upgrade: base plus per-level step times (current
        // level + 1). For example, ammo base 30, step 5 and current level 2 give 30 + 5 × 3 = 45.
        float shownAmount = 0;
        string unit = string.Empty;
		if (perkType == "Ammo") {
            upgradeConfirmationMessage.text = Translator.instance.Ammo2();
			textContents += Translator.instance.Ammo2() + " ";
            shownAmount = WeaponManager.instance.weaponAmmoBases [weaponChosenToUpgradeScreen] + WeaponManager.instance.weaponAmmoIncreaseByLevel [weaponChosenToUpgradeScreen] * (perkLevelChosenToUpgradeScreen+1);
            upgradeConfirmationAmmoSymbol1.SetActive(true);
            upgradeConfirmationAmmoSymbol2.SetActive(true);
        }
		if (perkType == "Damage") {
            upgradeConfirmationMessage.text = Translator.instance.Damage();
			textContents += Translator.instance.Damage() + " ";
            shownAmount = WeaponManager.instance.weaponPowerBases [weaponChosenToUpgradeScreen] + WeaponManager.instance.weaponPowerIncreaseByLevel [weaponChosenToUpgradeScreen] * (perkLevelChosenToUpgradeScreen+1);
            upgradeConfirmationDamageSymbol1.SetActive(true);
            upgradeConfirmationDamageSymbol2.SetActive(true);
        }
		if (perkType == "Critical") {
			textContents += Translator.instance.Crit () + " ";
            upgradeConfirmationMessage.text = Translator.instance.Crit();
            upgradeConfirmationDesc.text = Translator.instance.CritDesc();
            shownAmount = WeaponManager.instance.weaponCritBases [weaponChosenToUpgradeScreen] + WeaponManager.instance.weaponCritIncreaseByLevel [weaponChosenToUpgradeScreen] * (perkLevelChosenToUpgradeScreen+1);
            // Critical shows a percent sign and fire rate a seconds suffix; the other perks show
            // no unit.
            unit = "%";
            upgradeConfirmationCritSymbol1.SetActive(true);
            upgradeConfirmationCritSymbol2.SetActive(true);
        }
		if (perkType == "Piercing") {
			textContents += Translator.instance.Piercing () + " ";
            upgradeConfirmationMessage.text = Translator.instance.Piercing();
            upgradeConfirmationDesc.text = Translator.instance.PiercingDesc();
            shownAmount = WeaponManager.instance.weaponPiercingBases [weaponChosenToUpgradeScreen] + WeaponManager.instance.weaponPiercingIncreaseByLevel [weaponChosenToUpgradeScreen] * (perkLevelChosenToUpgradeScreen+1);
            upgradeConfirmationPiercingSymbol1.SetActive(true);
            upgradeConfirmationPiercingSymbol2.SetActive(true);
        }
		if (perkType == "TrapDamage") {
			textContents += Translator.instance.TrapDamage () + " ";
            upgradeConfirmationMessage.text = Translator.instance.TrapDamage();
            shownAmount = WeaponManager.instance.weaponTrapDamageBases [weaponChosenToUpgradeScreen] + WeaponManager.instance.weaponTrapDamageIncreaseByLevel [weaponChosenToUpgradeScreen] * (perkLevelChosenToUpgradeScreen+1);
            upgradeConfirmationTrapDamageSymbol1.SetActive(true);
            upgradeConfirmationTrapDamageSymbol2.SetActive(true);
        }
		if (perkType == "FireRate") {
			textContents += Translator.instance.FireRate () + " ";
            unit  = "s";
            upgradeConfirmationMessage.text = Translator.instance.FireRate();
            // Fire rate falls with level, so the step is subtracted. For example, base 1.0, step
            // 0.1 and level 1 give 1.0 − 0.1 × 2 = 0.8, shown as "0.8s".
            shownAmount = WeaponManager.instance.weaponFireRateBases [weaponChosenToUpgradeScreen] - WeaponManager.instance.weaponFireRateDecreaseByLevel [weaponChosenToUpgradeScreen] * (perkLevelChosenToUpgradeScreen+1);
            upgradeConfirmationFirerateSymbol1.SetActive(true);
            upgradeConfirmationFirerateSymbol2.SetActive(true);
        }
		textContents += Translator.instance.UpgradedTo() + " ";
        // Replaces the single perk name each branch wrote into the message, so the message ends up
        // as the full built sentence.
        upgradeConfirmationMessage.text = textContents;
        upgradeConfirmationWeaponName.text =  Translator.instance.GetWeaponName(weaponChosenToUpgradeScreen);
        // Concatenating the float with strings uses its default ToString, so the label shows
        // values such as "45" or "12.5%" without fixed decimals.
        upgradeConfirmationCurrentAmount.text = shownAmount + ""  + unit;
	}
    public void CloseUpgradeConfirmation()
    {
     upgradeConfirmationHolder.SetActive(false);
	}

    /// <summary>
    /// Syncs the three purchased-item switches with their stored flags; a missing key reads 0 and
    /// shows the off value -2, the same value OpenSettings uses.
    /// </summary>
    public void UpdateIapSwitchsOnSpawn() {
        if (PlayerPrefs.GetInt("PiggyBankOn") == 1) {
            piggyBankSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else {
            piggyBankSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        if (PlayerPrefs.GetInt("SafetyShirtOn") == 1) {
            safetyShirtSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else {
            safetyShirtSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
        if (PlayerPrefs.GetInt("FitJorgOn") == 1) {
            fitJorgSwitch.GetComponent<Animator>().SetInteger("State", 1);
        }
        else {
            fitJorgSwitch.GetComponent<Animator>().SetInteger("State", -2);
        }
    }
    /// <summary>
    /// Toggles the piggy bank only when hasPurchasedPiggyBank is 1, and also shows or hides the
    /// double-coins indicator to match. SafetyShirtOnOff and FitJorgOnOff follow the same
    /// guard-and-flip pattern on their own keys, without an indicator.
    /// </summary>
    public void PiggyBankOnOff() {
        if (PlayerPrefs.GetInt("hasPurchasedPiggyBank") == 1) {
            if (PlayerPrefs.GetInt("PiggyBankOn") == 1) {
                PlayerPrefs.SetInt("PiggyBankOn", 0);
                doubleCoinsIndicator.SetActive(false);
                piggyBankSwitch.GetComponent<Animator>().SetInteger("State", -1);
            }
            else {
                PlayerPrefs.SetInt("PiggyBankOn", 1);
                doubleCoinsIndicator.SetActive(true);
                piggyBankSwitch.GetComponent<Animator>().SetInteger("State", 1);
            }
        }
    }
    public void SafetyShirtOnOff() {
        if (PlayerPrefs.GetInt("hasPurchasedSafetyShirt") == 1) {
            if (PlayerPrefs.GetInt("SafetyShirtOn") == 1) {
                PlayerPrefs.SetInt("SafetyShirtOn", 0);
                safetyShirtSwitch.GetComponent<Animator>().SetInteger("State", -1);
            }
            else {
                PlayerPrefs.SetInt("SafetyShirtOn", 1);
                safetyShirtSwitch.GetComponent<Animator>().SetInteger("State", 1);
            }
        }
    }
    public void FitJorgOnOff() {
        if (PlayerPrefs.GetInt("hasPurchasedFitJorg") == 1) {
            if (PlayerPrefs.GetInt("FitJorgOn") == 1) {
                PlayerPrefs.SetInt("FitJorgOn", 0);
                fitJorgSwitch.GetComponent<Animator>().SetInteger("State", -1);
            }
            else {
                PlayerPrefs.SetInt("FitJorgOn", 1);
                fitJorgSwitch.GetComponent<Animator>().SetInteger("State", 1);
            }
        }
    }
    public void OpenCantGetAdsInfo () {
		cantGetAdsInfo.SetActive (true);
    }
    public void CloseCantGetAdsInfo () {
		cantGetAdsInfo.SetActive (false);
	}
    /// <summary>
    /// Shows a pop-up for a message id and restarts its two-second hide timer. An unknown id still
    /// shows the pop-up but leaves the previous text in place.
    /// </summary>
    public void ShowPopUpMessage(string id, bool playSound) {
        // The alert sounds only when the pop-up is hidden (State 0), so a message that replaces
        // one already on screen stays silent.
        if (popUpAnimator.GetInteger("State") == 0 && playSound) {
            SoundManager.instance.AlertSoundFunction();
        }
        // Stopping and then starting by name restarts the timer, so the pop-up stays up two
        // seconds after the latest message. The string form matters because StopCoroutine(string)
        // only stops coroutines started with the same string.
        StopCoroutine("HidePopupAfter");
        StartCoroutine("HidePopupAfter");
        popUpAnimator.SetInteger("State", 1);
        if (id == "thanks") {
            popUpText.text = Translator.instance.ThankYou();
        }
        if (id == "shots") {
            popUpText.text = Translator.instance.Shots();
        }
        if (id == "kills") {
            popUpText.text = Translator.instance.Kills();
        }
        if (id == "boss") {
            popUpText.text = Translator.instance.BossKills();
        }
        if (id == "damage") {
            popUpText.text = Translator.instance.DamageDealt();
        }
        if (id == "games") {
            popUpText.text = Translator.instance.GamesPlayed();
        }
        if (id == "waves") {
            popUpText.text = Translator.instance.Waves();
        }
        if (id == "roses") {
            popUpText.text = "long roses";
        }
        if (id == "adReady") {
            popUpText.text = Translator.instance.AdIsReady();
        }
        if (id == "adCooldown") {
            popUpText.text = Translator.instance.AdIsOnCooldown();
        }
        if (id == "theme") {
            popUpText.text = Translator.instance.ThemeUnlocked();
        }
    }


    
    /// <summary>
    /// Resets State to 0 two scaled seconds after it starts, unless a newer message or HidePopUpNow
    /// stops it first.
    /// </summary>
    IEnumerator HidePopupAfter() {
        yield return new WaitForSeconds(2);
        popUpAnimator.SetInteger("State", 0);
    }
    /// <summary>
    /// Hides the pop-up at once and cancels the pending timer.
    /// </summary>
    public void HidePopUpNow() {
        StopCoroutine("HidePopupAfter");
        popUpAnimator.SetInteger("State", 0);
    }
    /// <summary>
    /// Statistics buttons reuse the pop-up with sound on and pass their id straight through, so an
    /// id must match one of ShowPopUpMessage's branches to change the text.
    /// </summary>
    public void PressButtonsInStatistics (string id) {
        ShowPopUpMessage(id, true);
    }
}
