/*
 * Holds the game's shared state and drives the passage from the menu into a round. Awake runs once
 * at scene load: it builds the experience table, restores saved progress and settings from
 * PlayerPrefs, and pre-clones pooled enemy, remains, ammo and crate objects. It then publishes the
 * singleton and static colours and sets up the store and camera sizes. StartGame runs when the
 * player starts a round: it rejects a loadout with duplicate weapons, applies purchased bonuses
 * and accessory effects, and resets the per-game counters. Other managers reach this state through
 * the static fields and `instance`.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour {
    /// <summary>
    /// Singleton reference, assigned near the end of Awake, after the pooled objects are cloned.
    /// Code that runs earlier in the same Awake cannot read it.
    /// </summary>
    public static GameManager instance;
    /// <summary>
    /// Experience table with 100 entries (indices 0 to 99), rebuilt from scratch in every Awake.
    /// Each entry is a multiple of 5, and the gaps between entries grow.
    /// </summary>
    public List<int> levelRequirements = new List<int>();
    /// <summary>
    /// Set to 0 on a first run and to 999 once the tutorial is done. StartGame treats any value
    /// above 900 as "tutorial finished".
    /// </summary>
    public static int tutorialPhaseNumber;
    public GameObject welcomeScreen;
    public GameObject playerLevelHolder;
    public GameObject storeHolder;
    public GameObject welcomeScreenStartButton;
    public static bool tutorialIsOn;
    /// <summary>
    /// When true, Awake writes the "PlayedB" pref. That pref shows the beta background store item
    /// on this run and on later runs.
    /// </summary>
    public bool testVersion;
    public GameObject betaBackgroundStoreItem;
    public bool completedAutomaticWeaponTip;
    public static bool completedEquipWeaponAction;
    public static bool completedEquipItemAction;
    public bool completedPlayAction;
    public static bool completedUpgradeAction;
    public static bool piggyBankIsActivated;
    public GameObject doubleCoinsIndicator;
    public bool safetyShirtIsActivated;
    public bool fitJorgIsActivated;
    /// <summary>
    /// Loaded from the "GamesSinceAd" pref in Awake, defaulting to 0 when the key is absent.
    /// </summary>
    public int gamesSinceAd;
    /// <summary>
    /// Remaining double-XP time. Awake loads it from prefs and takes 10 off it. StartGame only
    /// offers the double-XP activation when this is 0 or less.
    /// </summary>
    public static float doubleXpDuration;
    public int experience;
    /// <summary>
    /// Coins, static so other code can change them without a reference to the instance. Loaded in
    /// Awake from the pref whose key DataManager supplies.
    /// </summary>
    public static int currency;
    public int currencyRecord;
    /// <summary>
    /// Best wave reached. A value above 1 shows the crown and record text under the currency, and
    /// lets StartGame offer double XP.
    /// </summary>
    public static int waveRecord;
    public GameObject waveRecordCurrencyCrown;
    public Text waveRecordUnderCurrencyText;
    public float wavePercentageRecord;
    public GameObject enemiesHolder;
    public GameObject remainsHolder;
    public GameObject ammosHolder;
    public GameObject crateHolder;
    /// <summary>
    /// The four static health colours are copied from their inspector-set "Temp" twins in Awake.
    /// Static readers therefore see default colours until that Awake has run.
    /// </summary>
    public static Color greenHealth;
    public Color greenHealthTemp;
    public static Color orangeHealth;
    public Color orangeHealthTemp;
    public static Color yellowHealth;
    public Color yellowHealthTemp;
    public static Color redHealth;
    public Color redHealthTemp;
    /// <summary>
    /// Filled in Awake after cloning, so it holds every child of enemiesHolder, both the originals
    /// and the pooled copies.
    /// </summary>
    public List<GameObject> enemies = new List<GameObject>();
    public GameObject bossesHolder;
    public List<GameObject> bosses = new List<GameObject>();
    public GameObject playerCharacter;
    public LineRenderer slingShotBandLine1;
    public LineRenderer slingShotBandLine2;
    public LineRenderer touchFeedbackLine;
    public GameObject weaponArsenal;
    public GameObject accessoryArsenal;
    public GameObject storeWeapons;
    public GameObject storeAccessories;
    public Camera thunderCamera;
    /// <summary>
    /// Height used as the sky limit, derived in Awake from the screen's aspect ratio.
    /// </summary>
    public static float skyLevel;
    public GameObject playTipObject;
    public static int playerLevel;
    /// <summary>
    /// XP multiplier from owned XP trees, between 1 and 3 in steps of 0.2. Recomputed at each
    /// StartGame.
    /// </summary>
    public float xpTreeBonusAmount;
    public GameObject xpTreesHolder;
    public bool afterGameRewardScreen;
    public bool pebblesSelected;
    public GameObject rockPileWorld;
    public GameObject equipWeaponTipObject;
    public GameObject equipItemTipObject;
    public GameObject upgradeTipObject;
    public List<GameObject> itemsToShowOnlyOnMenu = new List<GameObject>();
    public GameObject piggyBankWorld;
    public SpriteRenderer jorgLegRenderer;
    public Sprite safetyLeg;
    public SpriteRenderer jorgLegRenderer2;
    public SpriteRenderer jorgLegRenderer3;
    public SpriteRenderer jorgLegRenderer4;
    public SpriteRenderer lowerBody;
    public Sprite safetyLowerBody;
    public SpriteRenderer lowerBody2;
    public SpriteRenderer jorgShirtRenderer;
    public Sprite safetyShirt;
    public SpriteRenderer jorgShirtRenderer2;
    public Sprite normalLeg;
    public Sprite normalLowerBody;
    public Sprite whiteShirt;
    public GameObject jorgShirtObject;
    public GameObject jorgShirtObject2;
    public Animator mainCameraAnimator;
    public Animator activateDoubleXpThing;
    public bool nextSpawnIsInstant;
    public int oldPlayerLevel;
    public GameObject moonHiscoreCrown;
    public static bool gameOn;
    public float spawnFixer;
    public static float zombiesFreezedTime;
    /// <summary>
    /// Flares available this round: 1 plus up to 6 from accessories, so at most 7.
    /// </summary>
    public int flares;
    public int currentWave;
    /// <summary>
    /// Armor for the round. It is reset to 0, then raised by up to 275 from accessories after
    /// StartWave has been called.
    /// </summary>
    public static int armor;
    public GameObject ingameHolder;
    public bool reachedHiscoreThisGame;
    public int coinsThisGame;
    public int experienceThisGame;
    public static int killsThisGame;
    public static int rockKillsThisGame;
    public static int killsThisGameSecond;
    public int shotsThisGame;
    public static int damageThisGame;
    public int specialCurrencyThisGame;
    /// <summary>
    /// -1 means no accessory was unlocked during this game.
    /// </summary>
    public static int unlockedAccessoryThisGame;
    public static int experienceFromDamageThisGame;
    public static int experienceFromBossesThisGame;
    public static int experienceFromLootThisGame;
    public static int coinsFromKillsThisGame;
    public static int coinsFromLootThisGame;
    public int coinsFromRoundBonusThisGame;
    /// <summary>
    /// Per-slot ammo for the round. A slot that is neither unlocked by level nor purchased gets 0.
    /// </summary>
    public int weapon1ammoAmount;
    public int weapon2ammoAmount;
    public int weapon3ammoAmount;
    public int weapon4ammoAmount;
    public GameObject blizzardHolder;
    public GameObject iapArsenal;
    public GameObject settingsArsenal;
    public GameObject backgroundsArsenal;
    public GameObject menuTipObject;
    public GameObject gameOverNewWaveRecord;
    public GameObject gameOverScreenFacebookButton;
    public GameObject gameOverScreenFacebookTempatationFlash;
    public GameObject gameOverWaveCountObject;
    public GameObject gameOverSurvivedObject;
    public GameObject gameOverWavesObject;
    public GameObject gameOverTutorialCompletedObject;
    public GameObject iapStoreNotification;
    public GameObject ingamePauseHolder;
    public GameObject ingameArmorHolder;
    public GameObject gameOverScreen;
    public GameObject pauseScreen;
    public Text gameOverWaveCount;
    public Text gameOverExperience;
    public Text gameOverCoins;
    public Text gameOverKills;
    public Text gameOverSpecialCurrency;
    public Text gameOverExperienceFromBossesText;
    public Text gameOverExperienceFromDamageText;
    public Text gameOverExperienceFromLootText;
    public Text gameOverCoinsFromKillsText;
    public Text gameOverCoinsFromLootText;
    public Text gameOverCoinsFromRoundBonusText;
    public GameObject gameOverContinueWithAd;
    public GameObject gameOverPiggyBankAd;
    public GameObject gameOverSecondWeaponSlot;
    public GameObject gameOverThirdWeaponSlot;
    public GameObject gameOverSafetyShirt;
    public GameObject gameOverSecondAccessorySlot;
    public GameObject gameOverThirdAccessorySlot;
    public GameObject gameOverWatchAdForCoins;
    public GameObject gameOverWatchAdForDoubleXp;
    public GameObject waveTextHolderWithAnim;
    public Text pauseWaveCount;
    public bool fixSpawnRate;
    public Text doubleXpIndicatorText;
    public GameObject doubleXpIndicator;
    public bool showGooglePlayLoginAfterTutorial;
    public GameObject weaponsParent;
    public static int currentHealthKilled;
    public int amountOfHealthInTheRound;
    public GameObject hiscoreMoonpathHolder;
    public GameObject acceSelected;
    public GameObject weaponsSelected;
    public GameObject iapStoreSelected;
    public GameObject settingsSelected;
    public GameObject backgroundsSelected;
    public GameObject weaponsNotification;
    public GameObject accessoriesNotification;
    public GameObject storeBackgrounds;
    public GameObject backgroundsNotification;
    public GameObject settingsHolder;
    public GameObject iapStoreHolder;
    public static bool rosesOn;
    public GameObject rosesHolder;
    public GameObject moonHolder;
    public GameObject moonTargetObject;
    public static int currentBossHealth;
    public static int currentBossStartHealth;
    public Text bossUiHealthText;
    public Image bossUiHealthBar;
    public bool doubleXpIsActive;
    public Text doubleXpDurationText;
    public bool startNewMoonCycle;
    public Animator moonPathAnimator;
    public float fireRate;
    public Text ingameFlareTimer;
    public Animator ingameFlaresTimerCircleAnimator;
    public int flipPreventer;
    public float dragX;
    public bool ableToPlayStretch;
    public Vector3 startPos;
    public Vector3 startPosViewport;
    public float dragY;
    public Vector3 midPosViewport;
    public GameObject launcherRotationMiddle;
    public GameObject launcherRotationRotator;
    public GameObject pebbleHandRock;
    public int currentWeaponIndex;
    public CanvasGroup tutorialShootingHelpHandCanvasGrp;
    public CanvasGroup tutorialShootingHelpHandFastCanvasGrp;
    public GameObject slingShotBandLine1StartPos;
    public GameObject slingShotBandLineEndPos;
    public GameObject slingShotBandLine2StartPos;
    public GameObject slingshotHolder;
    public GameObject strawHandHolder;
    public GameObject pebbleHandHolder;
    public GameObject pebbleHand2Holder;
    public float characterPosePercentageTarget;
    public bool characterLookingRight;
    public bool characterLookingUp;
    public float characterPosePercentageTargetSecondary;
    public float recoilAmount;
    public float weaponRecoilAmount;
    public GameObject kickParent;
    public GameObject characterRightLegged;
    public GameObject characterLeftLegged;
    public GameObject characterRightLeggedRightLegTest;
    public GameObject characterRightLeggedLowerBodyTest;
    public GameObject characterRightLeggedLeftLegTest;
    public GameObject characterRightLeggedheadTest;
    public GameObject characterRightLeggedRightLeg;
    public GameObject characterRightLeggedLowerBody;
    public GameObject characterRightLeggedLeftLeg;
    public GameObject characterRightLeggedhead;
    public GameObject characterLeftLeggedRightLegTest;
    public GameObject characterLeftLeggedLowerBodyTest;
    public GameObject characterLeftLeggedLeftLegTest;
    public GameObject characterLeftLeggedheadTest;
    public GameObject characterLeftLeggedRightLeg;
    public GameObject characterLeftLeggedLowerBody;
    public GameObject characterLeftLeggedLeftLeg;
    public GameObject characterLeftLeggedhead;
    public Rigidbody2D currentAmmoRb;
    public Vector3 ammoStartPos;
    public GameObject outOfAmmoHolder;
    public GameObject pickedUpItemHolder;
    public Text outOfAmmoText;
    public ParticleSystem rockPileParticlesWorld;
    public GameObject automaticWeaponTip;
    public bool laughIsOn;
    public Animator laughWhyIsntThisWorking;
    public GameObject characterLeftLeggedEye1;
    public GameObject characterLeftLeggedEye2;
    public GameObject characterRightLeggedEye1;
    public GameObject characterRightLeggedEye2;
    public GameObject head1;
    public GameObject head2;
    public bool firstEnemyOfWave;
    public GameObject hardHat1;
    public GameObject hardHat2;
    public List<string> currentWaveEnemiesStrings = new List<string>();
    public bool thisIsBossRound;
    public List<string> allbossStrings = new List<string>();
    public GameObject bossUiHolder;
    public List<string> allEnemyStrings = new List<string>();
    public List<int> allEnemyWaveRequirements = new List<int>();
    public List<int> allEnemyHealths = new List<int>();
    public int enemiesLeftToSpawn;
    public static int enemiesLeftToKill;
    public bool itsRaining;
    public ParticleSystem rainParticles;
    public bool itsThunder;
    public Text waveText;
    public Color thunderFlashColor;
    public Text moonRoundText;
    public Image moonBossRoundImage;
    public Image moonNormalImage;
    public Text weapon1ammoText;
    public Text weapon2ammoText;
    public Text weapon3ammoText;
    public Text weapon4ammoText;
    public Text armorText;
    public Animator armorFlashAnim;
    public Animator currencyAnimator;
    public Text spentMoney;
    public Text currencyText;
    public GameObject pickedUpItemFlare;
    public GameObject pickedUpItemArmor;
    public GameObject pickedUpItemCoins;
    public GameObject pickedUpItemAmmo;
    public GameObject pickedUpItemExperience;
    public Text pickedUpItemText;
    public Animator ingameFlaresFlash;
    public Text playerLevelText;
    public List<Text> coinRewardFromAdTexts = new List<Text>();
    public Text coinRwardFromAdText;
    public Text experienceAmount;
    public Image experienceBar;
    public List<Text> flaresAmountTexts = new List<Text>();
    public Animator openMoreButtonAnimator;
    public GameObject settingsScreenFacebookTempatationFlash;
    public GameObject openFacebookHolder;
    public GameObject settingsSettings;
    public GameObject settingsSettingsButton;
    public GameObject settingsStatistics;
    public GameObject settingsStatisticsButton;
    public int rosesNumber;
    public GameObject englishSwitch;
    public GameObject germanSwitch;
    public GameObject finnishSwitch;
    public GameObject adsSwitch;
    public GameObject audioSwitch;
    public GameObject musicSwitch;
    public GameObject welcomeScreenEnglishBubble;
    public GameObject welcomeScreenGermanBubble;
    public GameObject welcomeScreenFinnishBubble;
    public GameObject tutorialScreen;
    public GameObject currencyHolder;
    public GameObject ingameFlareHolder;
    public Text tutorialHelpText;
    public Animator tutorialHelpAnimator;
    public GameObject tutorialRegularZombieLeft;
    public GameObject tutorialShootingHelpHand;
    public GameObject tutorialRegularZombieRight;
    public GameObject tutorialShootingHelpHandFast;
    public GameObject tutorialCritZombieRight;
    public GameObject tutorialCritZombieLeft;
    public GameObject tutorialRunningZombieRight;
    public GameObject ingameFlareHolderPointingHand;
    public GameObject tutorialRunningZombieLeft;
    public GameObject tutorialRegularZombieLoot;
    public Animator watchAdForCoinsFlashAnimator;
    public static int weaponChosenToUpgradeScreen;
    public GameObject upgradeConfirmationAmmoSymbol1;
    public GameObject upgradeConfirmationAmmoSymbol2;
    public GameObject upgradeConfirmationCritSymbol1;
    public GameObject upgradeConfirmationCritSymbol2;
    public GameObject upgradeConfirmationPiercingSymbol1;
    public GameObject upgradeConfirmationPiercingSymbol2;
    public GameObject upgradeConfirmationTrapDamageSymbol1;
    public GameObject upgradeConfirmationTrapDamageSymbol2;
    public GameObject upgradeConfirmationDamageSymbol1;
    public GameObject upgradeConfirmationDamageSymbol2;
    public GameObject upgradeConfirmationFirerateSymbol1;
    public GameObject upgradeConfirmationFirerateSymbol2;
    public Text upgradeConfirmationDesc;
    public GameObject upgradeConfirmationHolder;
    public static int perkNumberChosenToUpgradeScreen;
    public static string perkTypeChosenToUpgradeScreen;
    public Text upgradeConfirmationMessage;
    public static int perkLevelChosenToUpgradeScreen;
    public Text upgradeConfirmationWeaponName;
    public Text upgradeConfirmationCurrentAmount;
    public GameObject piggyBankSwitch;
    public GameObject safetyShirtSwitch;
    public GameObject fitJorgSwitch;
    public GameObject cantGetAdsInfo;
    public Animator popUpAnimator;
    public Text popUpText;
    public List<GameObject> roses = new List<GameObject>();
    public GameObject askForRateScreen;
    public GameObject rewardScreen;
    public GameObject adConfirmationScreen;
    public GameObject purchaseScreen;
    public GameObject wannaQuitScreen;
    public GameObject rewardScreenLevelHolder;
    public GameObject rewardScreenCoinHolder;
    public GameObject rewardScreenWeaponUnlock;
    public GameObject rewardScreenGemsHolder;
    public Text rewardScreenLevelText;
    public Text rewardScreenCoinText;
    public Image rewardScreenWeaponImage;
    public GameObject cantGetAdsQuestion;
    public GameObject adConfirmationCoinsHolder;
    public GameObject adConfirmationDoubleXpHolder;
    public bool secondaryAdAvailable;
    public GameObject purchaseScreenLevelRequirementHolder;
    public GameObject purchaseScreenLevelRequirementHolder2;
    public GameObject purchaseScreenPiggyBankImage;
    public GameObject purchaseScreenFitJorgImage;
    public GameObject purchaseScreenSafetyShirtImage;
    public GameObject purchaseScreenXpTreeImageObject;
    public static float xpTreePriceFloat;
    public Text purchaseScreenPrice;
    public Text purchaseScreenTitle;
    public Text purchaseScreenInfo;
    public static string currentItemIdentifierSelectedForPurchase;
    public Image purchaseScreenXpTreeImage;
    public Text purchaseScreenLevelRequirement;
    public Text purchaseScreenRemoveAdsText;
    public static float fourthWeaponSlotPriceFloat;
    public static float thirdWeaponSlotPriceFloat;
    public static float secondWeaponSlotPriceFloat;
    public static float fourthAccessorySlotPriceFloat;
    public static float thirdAccessorySlotPriceFloat;
    public static float secondAccessorySlotPriceFloat;
    public static float piggyBankPriceFloat;
    public static float fitJorgPriceFloat;
    public static float safetyShirtPriceFloat;
    public Text debugText1;

    /// <summary>
    /// Runs once when the scene loads. It expects DataManager, Translator, SoundManager and
    /// WorldManager to expose their instances already, because several steps read from them
    /// directly.
    /// </summary>
    void Awake() {
        // Cleared first so that the loop below always produces exactly 100 entries, even if values
        // were set in the inspector.
        levelRequirements.Clear();
        for (int i = 0; i < 100; i++) {

            // Growth factor starts at 1.33 and drops by 0.005 per level. It reaches the 1.1 floor
            // from about level 46 (1.33 − 46 × 0.005 = 1.10), so later gaps grow by a steady 10
            // percent.
            float growthFactor = 1.33f;
            growthFactor -= 0.005f * i;
            if (growthFactor < 1.1f) {
                growthFactor = 1.1f;
            }

            // Levels 0 and 1 are fixed at 0 and 50 because the recurrence needs two earlier
            // entries. For i = 2 the factor is about 1.32, so the raw value is near 50 + 50 × 1.32
            // = 116.
            if (i == 0) { levelRequirements.Add(0); } else if (i == 1) { levelRequirements.Add(50); } else {
                // Each new requirement is the previous one plus the previous gap times the growth
                // factor, truncated to an int. The gap therefore compounds, rather than the total.
                int requirement = (int)(levelRequirements[i - 1] + ((float)levelRequirements[i - 1] - (float)levelRequirements[i - 2]) * growthFactor);
                // Up to four single increments round the value up to the next multiple of 5, which
                // covers every remainder from 1 to 4. A raw 117 becomes 120, and 120 is left
                // unchanged.
                if (requirement % 5 != 0) { requirement++; } if (requirement % 5 != 0) { requirement++; } if (requirement % 5 != 0) { requirement++; } if (requirement % 5 != 0) { requirement++; }
                levelRequirements.Add(requirement);
            }
        }

        // The absence of "CompletedTutorial" is treated as a first run. Every saved pref is wiped,
        // and the welcome screen is shown without the player level or store.
        if (!PlayerPrefs.HasKey("CompletedTutorial")) {
            PlayerPrefs.DeleteAll();
            tutorialPhaseNumber = 0;
            welcomeScreen.SetActive(true);
            playerLevelHolder.SetActive(false);
            storeHolder.SetActive(false);
            welcomeScreenStartButton.SetActive(false);
        } else {
            // 999 marks the tutorial as done. Checks elsewhere compare against 900, so any value
            // in that range counts as complete.
            tutorialPhaseNumber = 999;
            tutorialIsOn = false;
            welcomeScreen.SetActive(false);
            welcomeScreenStartButton.SetActive(false);
        }

        // The flag persists. Once a test build has set "PlayedB", later builds also show the beta
        // background item.
        if (testVersion) { PlayerPrefs.SetInt("PlayedB", 1); }
        if (PlayerPrefs.GetInt("PlayedB") == 1) { betaBackgroundStoreItem.SetActive(true); } else { betaBackgroundStoreItem.SetActive(false); }

        // Each tip flag is true only if its key exists; the stored value does not matter. The
        // first-run wipe above therefore clears all of them.
        if (PlayerPrefs.HasKey("completedAutomaticWeaponAction")) { completedAutomaticWeaponTip = true; } else { completedAutomaticWeaponTip = false; }
        if (PlayerPrefs.HasKey("completedEquipWeaponAction")) { completedEquipWeaponAction = true; } else { completedEquipWeaponAction = false; }
        if (PlayerPrefs.HasKey("completedEquipItemAction")) { completedEquipItemAction = true; } else { completedEquipItemAction = false; }
        if (PlayerPrefs.HasKey("completedPlayAction")) { completedPlayAction = true; } else { completedPlayAction = false; }
        if (PlayerPrefs.HasKey("completedUpgradeAction")) { completedUpgradeAction = true; } else { completedUpgradeAction = false; }

        // Falls back to background 0 when nothing is saved, and applies the background
        // immediately.
        if (PlayerPrefs.HasKey("selectedBackground")) { WorldManager.selectedBackgroundNumber = PlayerPrefs.GetInt("selectedBackground"); } else { WorldManager.selectedBackgroundNumber = 0; }
        WorldManager.Instance.ChangeBackground(WorldManager.selectedBackgroundNumber);
        // Missing or non-1 values both leave the piggy bank off. The double-coins indicator is
        // kept in step with the flag.
        if (PlayerPrefs.HasKey("PiggyBankOn")) {
            if (PlayerPrefs.GetInt("PiggyBankOn") == 1) { piggyBankIsActivated = true; doubleCoinsIndicator.SetActive(true); } else { piggyBankIsActivated = false; doubleCoinsIndicator.SetActive(false); }
        } else { piggyBankIsActivated = false; doubleCoinsIndicator.SetActive(false); }
        if (PlayerPrefs.HasKey("SafetyShirtOn")) {
            if (PlayerPrefs.GetInt("SafetyShirtOn") == 1) { safetyShirtIsActivated = true; } else { safetyShirtIsActivated = false; }
        } else { safetyShirtIsActivated = false; }

        if (PlayerPrefs.HasKey("FitJorgOn")) {
            if (PlayerPrefs.GetInt("FitJorgOn") == 1) { fitJorgIsActivated = true; } else { fitJorgIsActivated = false; }
        } else { fitJorgIsActivated = false; }

        if (!PlayerPrefs.HasKey("GamesSinceAd")) { gamesSinceAd = 0; } else { gamesSinceAd = PlayerPrefs.GetInt("GamesSinceAd"); }

        // The stored value loses 10 on every Awake and is clamped at 0. For example, 25 stored
        // becomes 15, and 6 stored becomes 0. The reduced value is not written back here.
        doubleXpDuration = PlayerPrefs.GetFloat(DataManager.instance.doubleXpDurationFunnyString);
        doubleXpDuration -= 10f;
        if (doubleXpDuration < 0f) { doubleXpDuration = 0f; }
        UpdateDoubleXpIndicator();

        // 0 is what GetInt returns for a missing key, so 0 is treated as "not chosen". It is
        // replaced by language 1 and saved before the static texts are refreshed.
        Translator.languageNumber = PlayerPrefs.GetInt("LanguageNumber");
        if (Translator.languageNumber == 0) {
            Translator.languageNumber = 1;
            PlayerPrefs.SetInt("LanguageNumber", Translator.languageNumber);
        }
        Translator.instance.UpdateStaticTexts();

        // Audio and ads default to on when their keys are missing. Audio is then muted or unmuted
        // to match the stored value.
        if (!PlayerPrefs.HasKey("AudioOn")) { PlayerPrefs.SetInt("AudioOn", 1); SoundManager.instance.UnmuteAudio(); } else { if(PlayerPrefs.GetInt("AudioOn") == 1) { SoundManager.instance.UnmuteAudio(); } else { SoundManager.instance.MuteAudio(); } }
        if (!PlayerPrefs.HasKey("AdsOn")) { PlayerPrefs.SetInt("AdsOn", 1); }

        // Experience, coins and records are read with key strings held by DataManager. Missing
        // keys read as 0.
        experience = PlayerPrefs.GetInt(DataManager.instance.xpFunnyString);
        currency = PlayerPrefs.GetInt(DataManager.instance.currencyFunnyString);
        currencyRecord = PlayerPrefs.GetInt(DataManager.instance.currencyRecordString);
        waveRecord = PlayerPrefs.GetInt(DataManager.instance.waveRecordFunnyString);

        UpdateWaveRecordBelowCurrencyText();
        // The crown and the record text are shown together, and only once the record is past wave
        // 1.
        if (waveRecord > 1 && !waveRecordCurrencyCrown.activeInHierarchy) { waveRecordCurrencyCrown.SetActive(true); waveRecordUnderCurrencyText.gameObject.SetActive(true); }

        wavePercentageRecord = PlayerPrefs.GetFloat(DataManager.instance.wavePercentageFloatFunnyString);

        // Pool warm-up. Instantiate puts each copy under the same parent that is being enumerated,
        // so the loop can reach the new copies too. The break caps the work at originals × 5 + 1
        // copies. For example, 2 originals give at most 11 copies and 13 children. An empty holder
        // clones nothing.
        int enemyClones = 0;
        int enemyOriginals = enemiesHolder.transform.childCount;
        foreach (Transform child in enemiesHolder.transform) {
            enemyClones++;
            Instantiate(child.gameObject, enemiesHolder.transform);
            if (enemyClones > enemyOriginals * 5) { break; }
        }

        int remainsClones = 0;
        int remainsOriginals = remainsHolder.transform.childCount;
        foreach (Transform child in remainsHolder.transform) {
            remainsClones++;
            Instantiate(child.gameObject, remainsHolder.transform);
            if (remainsClones > remainsOriginals * 5) { break; }
        }

        // Ammo uses a cap of 50 times the originals instead of 5, so this pool can end up about
        // ten times larger than the others.
        int ammoClones = 0;
        int ammoOriginals = ammosHolder.transform.childCount;
        foreach (Transform child in ammosHolder.transform) {
            ammoClones++;
            Instantiate(child.gameObject, ammosHolder.transform);
            if (ammoClones > ammoOriginals * 50) { break; }
        }

        int crateClones = 0;
        int crateOriginals = crateHolder.transform.childCount;
        foreach (Transform child in crateHolder.transform) {
            crateClones++;
            Instantiate(child.gameObject, crateHolder.transform);
            if (crateClones > crateOriginals * 5) { break; }
        }

        // Static copies let other scripts read the colours without a reference to this component.
        greenHealth = greenHealthTemp;
        orangeHealth = orangeHealthTemp;
        yellowHealth = yellowHealthTemp;
        redHealth = redHealthTemp;

        // Published only after the pools are filled, so `instance` never points at an object whose
        // pools are still being built.
        instance = this;

        // Runs after cloning, so the list includes the pooled copies. The bosses list takes only
        // what bossesHolder contains, because bosses are not cloned.
        foreach (Transform child in enemiesHolder.transform) { enemies.Add(child.gameObject); }
        foreach (Transform child in bossesHolder.transform) { bosses.Add(child.gameObject); }

        playerCharacter.SetActive(false);

        // The two band lines and the touch line are drawn on separate sorting layers. These named
        // layers must exist in the project.
        slingShotBandLine1.sortingLayerName = "Rubber";
        slingShotBandLine2.sortingLayerName = "Rubber2";
        touchFeedbackLine.sortingLayerName = "TouchFeedback";

        UpdateCurrencyText();
        UpdateExperienceBarsAndLevels();
        UpdateOwnageTexts();

        // The store opens on the weapons tab. Accessories are hidden by alpha, and their
        // interactable and blocksRaycasts settings are turned off, so the invisible tab cannot
        // take touches.
        CanvasGroup storeWeaponCanvasG = weaponArsenal.GetComponent<CanvasGroup>();
        CanvasGroup storeAccessoryCanvasG = accessoryArsenal.GetComponent<CanvasGroup>();
        storeWeaponCanvasG.alpha = 1;
        storeWeaponCanvasG.interactable = true;
        storeWeaponCanvasG.blocksRaycasts = true;
        storeAccessoryCanvasG.alpha = 0;
        storeAccessoryCanvasG.interactable = false;
        storeAccessoryCanvasG.blocksRaycasts = false;
        storeWeapons.SetActive(true);
        storeAccessories.SetActive(false);

        // Sizes are scaled by height over width. On a 1920 × 1080 portrait screen the ratio is
        // about 1.78, which gives an orthographic size of about 25.4 and a sky level of about
        // 37.3.
        float screenRatio = (float)Screen.height / (float)Screen.width;
        thunderCamera.orthographicSize = 14.3f * screenRatio;
        skyLevel = 21f * screenRatio;
    }

    /// <summary>
    /// Entry point for a round. When the chosen weapons contain a duplicate, the round does not
    /// start; instead all four slots are cleared and saved. Otherwise it sets up bonuses,
    /// accessories, ammo, counters and UI, and starts the first wave unless the tutorial is
    /// running.
    /// </summary>
    public void StartGame() {
        bool canStartGame = true;

        // The play tip counts as completed only after the tutorial (phase above 900), and it is
        // saved so the tip stays dismissed.
        if (!completedPlayAction && tutorialPhaseNumber > 900) { completedPlayAction = true; PlayerPrefs.SetInt("completedPlayAction", 1); }

        // The play-guide coroutine is stopped by name, and its tip is hidden, so it cannot appear
        // during the round.
        StopCoroutine("ShowPlayGuideAfterSeconds");
        playTipObject.SetActive(false);

        // A slot counts as open when playerLevel + 1 reaches its level requirement, or when it was
        // bought. Each open slot is compared with the slots before it. Weapon 0 may repeat. For
        // example, slot 1 = 3 and an open slot 3 = 3 blocks the start, but 0 in both slots does
        // not.
        if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot2 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1) {
            if (WeaponManager.selectedWeapon1 == WeaponManager.selectedWeapon2 && WeaponManager.selectedWeapon1 != 0) { canStartGame = false; }
        }
        if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1) {
            if (WeaponManager.selectedWeapon1 == WeaponManager.selectedWeapon3 && WeaponManager.selectedWeapon1 != 0) { canStartGame = false; }
        }
        if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1) {
            if (WeaponManager.selectedWeapon1 == WeaponManager.selectedWeapon4 && WeaponManager.selectedWeapon1 != 0) { canStartGame = false; }
        }
        if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1) {
            if (WeaponManager.selectedWeapon2 == WeaponManager.selectedWeapon3 && WeaponManager.selectedWeapon2 != 0) { canStartGame = false; }
        }
        if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1) {
            if (WeaponManager.selectedWeapon2 == WeaponManager.selectedWeapon4 && WeaponManager.selectedWeapon2 != 0) { canStartGame = false; }
        }
        if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1) {
            if (WeaponManager.selectedWeapon3 == WeaponManager.selectedWeapon4 && WeaponManager.selectedWeapon3 != 0) { canStartGame = false; }
        }

        if (canStartGame) {

            // Trees count only as an unbroken run starting from tree 1, with each adding 0.2.
            // Owning trees 1, 2 and 4 gives 1.4, because tree 3 is missing and tree 4 is therefore
            // never checked.
            xpTreeBonusAmount = 1f;
            if (PlayerPrefs.GetInt("hasPurchasedXpTree1") == 1) {
                xpTreeBonusAmount = 1.2f;
                if (PlayerPrefs.GetInt("hasPurchasedXpTree2") == 1) {
                    xpTreeBonusAmount = 1.4f;
                    if (PlayerPrefs.GetInt("hasPurchasedXpTree3") == 1) {
                        xpTreeBonusAmount = 1.6f;
                        if (PlayerPrefs.GetInt("hasPurchasedXpTree4") == 1) {
                            xpTreeBonusAmount = 1.8f;
                            if (PlayerPrefs.GetInt("hasPurchasedXpTree5") == 1) {
                                xpTreeBonusAmount = 2f;
                                if (PlayerPrefs.GetInt("hasPurchasedXpTree6") == 1) {
                                    xpTreeBonusAmount = 2.2f;
                                    if (PlayerPrefs.GetInt("hasPurchasedXpTree7") == 1) {
                                        xpTreeBonusAmount = 2.4f;
                                        if (PlayerPrefs.GetInt("hasPurchasedXpTree8") == 1) {
                                            xpTreeBonusAmount = 2.6f;
                                            if (PlayerPrefs.GetInt("hasPurchasedXpTree9") == 1) {
                                                xpTreeBonusAmount = 2.8f;
                                                if (PlayerPrefs.GetInt("hasPurchasedXpTree10") == 1) {
                                                    xpTreeBonusAmount = 3f;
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
            // All tree visuals are hidden, then at most one is shown. Child index = number of
            // trees − 1, so a bonus of 1.4 shows child 1, and a bonus of 1 shows none. The
            // equality checks compare against the same literals assigned above.
            foreach (Transform child in xpTreesHolder.transform) {
                child.gameObject.SetActive(false);
            }
            if (xpTreeBonusAmount == 1.2f) { xpTreesHolder.transform.GetChild(0).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 1.4f) { xpTreesHolder.transform.GetChild(1).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 1.6f) { xpTreesHolder.transform.GetChild(2).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 1.8f) { xpTreesHolder.transform.GetChild(3).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 2f) { xpTreesHolder.transform.GetChild(4).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 2.2f) { xpTreesHolder.transform.GetChild(5).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 2.4f) { xpTreesHolder.transform.GetChild(6).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 2.6f) { xpTreesHolder.transform.GetChild(7).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 2.8f) { xpTreesHolder.transform.GetChild(8).gameObject.SetActive(true); }
            if (xpTreeBonusAmount == 3f) { xpTreesHolder.transform.GetChild(9).gameObject.SetActive(true); }

            // Returns the menu world to its play state. Menu-only objects and equip tips are
            // hidden, the player character is shown, and a game is recorded both in analytics and
            // in DataManager's total-games counter.
            afterGameRewardScreen = false;
            pebblesSelected = false;
            rockPileWorld.SetActive(false);
            DataManager.instance.AnalyticsTotalGames();
            DataManager.instance.AddData(DataManager.instance.totalGamesString, 1);
            equipWeaponTipObject.SetActive(false);
            equipItemTipObject.SetActive(false);
            playerCharacter.SetActive(true);
            foreach (GameObject itemToShowOnlyOnMenu in itemsToShowOnlyOnMenu) { itemToShowOnlyOnMenu.SetActive(false); }

            // Piggy bank in the menu gizmo
            if (PlayerPrefs.GetInt("PiggyBankOn") == 1) {
                piggyBankIsActivated = true; doubleCoinsIndicator.SetActive(true); piggyBankWorld.SetActive(true);
            } else { piggyBankIsActivated = false; doubleCoinsIndicator.SetActive(false); piggyBankWorld.SetActive(false); }

            // Safety shirt appearance
            if (PlayerPrefs.GetInt("SafetyShirtOn") == 1) {
                safetyShirtIsActivated = true;
                jorgLegRenderer.sprite = safetyLeg;
                jorgLegRenderer2.sprite = safetyLeg;
                jorgLegRenderer3.sprite = safetyLeg;
                jorgLegRenderer4.sprite = safetyLeg;
                lowerBody.sprite = safetyLowerBody;
                lowerBody2.sprite = safetyLowerBody;
                jorgShirtRenderer.sprite = safetyShirt; jorgShirtRenderer2.sprite = safetyShirt;
            } else {
                jorgLegRenderer.sprite = normalLeg;
                jorgLegRenderer2.sprite = normalLeg;
                jorgLegRenderer3.sprite = normalLeg;
                jorgLegRenderer4.sprite = normalLeg;
                lowerBody.sprite = normalLowerBody;
                lowerBody2.sprite = normalLowerBody;
                jorgShirtRenderer.sprite = whiteShirt; jorgShirtRenderer2.sprite = whiteShirt;
                safetyShirtIsActivated = false;
            }

            // The fit variant sets both shirt objects to a positive Y scale and hides the
            // lower-body renderers. The normal variant mirrors the shirts with Y = −1 and shows
            // the lower bodies again.
            if (PlayerPrefs.GetInt("FitJorgOn") == 1) {
                fitJorgIsActivated = true;
                jorgShirtObject.transform.localScale = new Vector2(1f, 1f);
                jorgShirtObject2.transform.localScale = new Vector2(1f, 1f);
                lowerBody.enabled = false;
                lowerBody2.enabled = false;
            } else {
                jorgShirtObject.transform.localScale = new Vector2(1f, -1f);
                jorgShirtObject2.transform.localScale = new Vector2(1f, -1f);
                lowerBody.enabled = true;
                lowerBody2.enabled = true;
                fitJorgIsActivated = false;
            }

            // Zoom camera / Doxp / Enable button holders
            mainCameraAnimator.SetInteger("State", 1);
            // The double-XP activation is offered only to players past wave 1 who have no
            // double-XP time left.
            if (waveRecord > 1 && doubleXpDuration <= 0f) { activateDoubleXpThing.SetInteger("State", 1); }
            nextSpawnIsInstant = false;
            oldPlayerLevel = playerLevel;
            moonHiscoreCrown.SetActive(false);

            // Bonuses are refreshed before any ammo is computed below. The ammo sums read the
            // selectedWeaponNAmmoBonus values.
            WeaponManager.instance.UpdateArsenalBonuses();
            WeaponManager.instance.UpdateArsenalButtonAvailability(true, false);

            // Weapon 1 is active at the start, and the spawn and freeze timers are reset.
            gameOn = true;
            WeaponManager.weaponInUse = 1;
            spawnFixer = 0f;
            zombiesFreezedTime = 0f;
            // Base of 1 flare. Accessories 5, 11 and 17 add 1, 2 and 3, so all three together give
            // 7.
            flares = 1;
            if (WeaponManager.instance.accessoryEnabledList[5] == 1) { flares++; }
            if (WeaponManager.instance.accessoryEnabledList[11] == 1) { flares += 2; }
            if (WeaponManager.instance.accessoryEnabledList[17] == 1) { flares += 3; }

            currentWave = 0;

            armor = 0;
            // The first wave starts here unless the tutorial is running. Armor is 0 at this
            // moment; accessory armor is added further down.
            if (!tutorialIsOn) { StartWave(); }
            // Set score UI active
            storeHolder.SetActive(false);
            ingameHolder.SetActive(true);
            WeaponManager.instance.UpdateArsenalButtonColors("Brown");

            // Reset ingame tracker values
            gameOn = true;
            // Per-game counters start from zero so the game-over screen reports only this round.
            reachedHiscoreThisGame = false;
            coinsThisGame = 0;
            experienceThisGame = 0;
            killsThisGame = 0;
            rockKillsThisGame = 0;
            killsThisGameSecond = 0;
            shotsThisGame = 0;
            damageThisGame = 0;
            specialCurrencyThisGame = 0;
            unlockedAccessoryThisGame = -1;
            experienceFromDamageThisGame = 0;
            experienceFromBossesThisGame = 0;
            experienceFromLootThisGame = 0;
            coinsFromKillsThisGame = 0;
            coinsFromLootThisGame = 0;
            coinsFromRoundBonusThisGame = 0;

            // Set ammo amounts
            weapon1ammoAmount = WeaponManager.instance.weaponAmmoBases[WeaponManager.selectedWeapon1];
            weapon1ammoAmount += WeaponManager.selectedWeapon1AmmoBonus * WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon1];
            // Uses the same slot-open test as the duplicate check. A closed slot gets 0 ammo,
            // whatever weapon index it holds.
            if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot2 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1) {
                weapon2ammoAmount = WeaponManager.instance.weaponAmmoBases[WeaponManager.selectedWeapon2];
                weapon2ammoAmount += WeaponManager.selectedWeapon2AmmoBonus * WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon2];
            } else { weapon2ammoAmount = 0; }
            if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1) {
                weapon3ammoAmount = WeaponManager.instance.weaponAmmoBases[WeaponManager.selectedWeapon3];
                weapon3ammoAmount += WeaponManager.selectedWeapon3AmmoBonus * WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon3];
            } else { weapon3ammoAmount = 0; }
            if (playerLevel + 1 >= WeaponManager.levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1) {
                weapon4ammoAmount = WeaponManager.instance.weaponAmmoBases[WeaponManager.selectedWeapon4];
                weapon4ammoAmount += WeaponManager.selectedWeapon4AmmoBonus * WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon4];
            } else { weapon4ammoAmount = 0; }

            // Weapon 1 is equipped before accessories and the ammo and armor displays are
            // refreshed.
            WeaponManager.instance.SetArsenalWeapon1();

            // Armor boosts and mini indicators
            WeaponManager.instance.UpdateAccessoryEnables();
            if (WeaponManager.instance.accessoryEnabledList[2] == 1) { armor += 25; }
            if (WeaponManager.instance.accessoryEnabledList[6] == 1) { armor += 50; }
            if (WeaponManager.instance.accessoryEnabledList[10] == 1) { armor += 200; }
            if (WeaponManager.instance.accessoryEnabledList[4] == 1) { blizzardHolder.GetComponent<ParticleSystem>().Play(); }

            // The on-screen ammo, armor and ownership texts are redrawn after all the round values
            // above have been set.
            UpdateAmmo();
            UpdateArmor();
            UpdateOwnageTexts();

            // Closes the other store tabs and resets the weapon and accessory tabs to match Awake,
            // so the store reopens on weapons after the round.
            iapArsenal.SetActive(false);
            settingsArsenal.SetActive(false);
            backgroundsArsenal.SetActive(false);
            CanvasGroup storeWeaponCanvasG = weaponArsenal.GetComponent<CanvasGroup>();
            CanvasGroup storeAccessoryCanvasG = accessoryArsenal.GetComponent<CanvasGroup>();
            storeWeaponCanvasG.alpha = 1;
            storeWeaponCanvasG.interactable = true;
            storeWeaponCanvasG.blocksRaycasts = true;
            storeAccessoryCanvasG.alpha = 0;
            storeAccessoryCanvasG.interactable = false;
            storeAccessoryCanvasG.blocksRaycasts = false;

        } else {
            // Reached only when a duplicate was found. All slots are cleared to weapon 0, the
            // visuals are redrawn and the cleared selection is saved, and the round does not
            // start.
            WeaponManager.selectedWeapon1 = 0;
            WeaponManager.selectedWeapon2 = 0;
            WeaponManager.selectedWeapon3 = 0;
            WeaponManager.selectedWeapon4 = 0;
            WeaponManager.instance.UpdateArsenalVisuals();
            WeaponManager.instance.SaveArsenals(true, false);
        }
    }

    /// <summary>
    /// Coroutine that waits 5 seconds, then shows the menu tip.
    /// </summary>
    IEnumerator ActivateMenuTipAfter5seconds() {
        yield return new WaitForSeconds(5f);
        menuTipObject.SetActive(true);
    }
}
