/*
 * Supplies the game's on-screen text in one of three languages, chosen by the shared static
 * languageNumber. Each lookup method reads languageNumber at the moment it is called. It returns
 * either a fixed literal for that language or, for backgrounds, weapons and items, the entry at
 * the given index in an inspector-filled list. Awake publishes the component through the static
 * instance field, and UpdateStaticTexts pushes the current language into the assigned UI Text
 * labels. Nothing is cached, so after languageNumber changes, those labels show the new language
 * only once UpdateStaticTexts runs again, while callers that build text on demand get it on their
 * next call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// A scene component whose lists and Text references are filled in the inspector; its methods only
/// read languageNumber and those lists, and only UpdateStaticTexts writes anything, namely the
/// .text of the referenced labels.
/// </summary>
public class Translator : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the component that is waking up; if more than one Translator wakes, the one
    /// that woke last is the one kept here.
    /// </summary>
    public static Translator instance;
    /// <summary>
    /// Static, so it is shared by every Translator and keeps its value when instance is replaced;
    /// it starts at 1. A value other than 1, 2 or 3 matches no branch anywhere, so every lookup
    /// method then returns an empty string, the list getters included.
    /// </summary>
    public static int languageNumber = 1;
    // 1 == english
    // 2 == german
    // 3 == finnish

    public List<string> backgroundNamesEnglish;
    /// <summary>
    /// Parallel to backgroundNamesEnglish: GetBackgroundName indexes whichever of the three lists
    /// the language selects with the same id, so each list needs an entry at every id in use, in
    /// the same order.
    /// </summary>
    public List<string> backgroundNamesGerman;
    public List<string> backgroundNamesFinnish;

    /// <summary>
    /// Weapon names indexed by weapon number; GetWeaponName reads only the list of the current
    /// language, so the three lists must line up index by index.
    /// </summary>
    public List<string> weaponNamesEnglish;
    public List<string> weaponNamesGerman;
    public List<string> weaponNamesFinnish;

    /// <summary>
    /// Item names and, from acceDescsEnglish on, item descriptions, all indexed by the same item
    /// number in GetAcceName and GetAcceDesc; the six lists need matching lengths and order.
    /// </summary>
    public List<string> acceNamesEnglish;
    public List<string> acceNamesGerman;
    public List<string> acceNamesFinnish;
    public List<string> acceDescsEnglish;
    public List<string> acceDescsGerman;
    public List<string> acceDescsFinnish;

    /// <summary>
    /// Labels written by UpdateStaticTexts; each one it writes must be assigned, because the writes
    /// run one after another and an unassigned label stops the method with an exception there,
    /// leaving every later label in the old language.
    /// </summary>
    public Text levelText;
    public Text purchaseScreenUnlockNow;
    public Text purchaseScreenUnlockAt;
    public Text gameOverScreenSurvived;
    public Text gameOverScreenWaves;
    public Text gameOverScreenTutorialCompeleted;
    public Text gameOverScreenWatchAdToContinue;
    /// <summary>
    /// Receives the piggy bank description text, PiggyBankDesc, not the PiggyBank name.
    /// </summary>
    public Text gameOverScreenPiggyBank;
    public Text gameOverScreenSecondWeapon;
    public Text gameOverScreenThirdWeapon;
    public Text gameOverScreenSecondAcce;
    public Text gameOverScreenThirdAcce;
    public Text gameOverScreenDoubleXp;
    public Text pauseScreenWave;
    public Text pauseScreenPaused;
    public Text pauseScreenEndGame;
    public Text welcomeScreenStartText;
    public Text comingSoonWeaponsText;
    public Text comingSoonAccessoriesText;
    public Text thankYouIapStoreText;
    public Text rewardScreenLevelUp;
    public Text rewardScreenReward;
    public Text rewardScreenUnlock;
    public Text settingsArsenalText;
    public Text iapStoreArsenalText;
    public Text upgradeScreenUpgradeText;
    public Text adConfirmationInfo;
    public Text doubleXpButtonText;
    public Text playTipText;
    public Text equipWeaponTipText;
    public Text equipItemTipText;
    public Text upgradeTipText;
    public Text menuTipText;
    public Text automaticWeaponTipText;
    public Text automaticWeaponTipDescText;
    public Text googlePlaySignInText;
    public Text googlePlayMessageText;
    public Text askForRateMessageText;
    public Text askForRateRateText;
    public Text quitGameText;
    public Text settingsRestorePurchasesText;
    public Text cantGetAdsQuestionText;
    public Text cantGetAdsInfoText;
    public Text cantGetAdsTryAgainLaterText;
    public Text completeHiddenChallengesText;
    public Text moreThemesComingSoon;
    public Text thisGameIsDevelopedText;
    public Text likeOnFacebookText;
    public Text joinTheDiscussionText;

    void Awake()
    {
        // Publishing in Awake rather than Start lets other components reach instance from their
        // own Start; code that runs before this Awake sees whatever instance held before, possibly
        // null.
        instance = this;
    }

    /// <summary>
    /// Picks the list for the current language, then indexes it with backgroundId; for example
    /// languageNumber 3 with id 2 returns backgroundNamesFinnish[2]. An id below zero or not below
    /// that list's Count throws ArgumentOutOfRangeException, and only the chosen list is indexed,
    /// so a shorter list for another language is not noticed until that language is selected.
    /// </summary>
    public string GetBackgroundName(int backgroundId)
    {
        // Stays empty when languageNumber matches none of the branches, in which case no list is
        // touched and any id, even an out-of-range one, returns an empty string without error.
        string returnString = string.Empty;

        if (languageNumber == 1)
            returnString = backgroundNamesEnglish[backgroundId];
        else if (languageNumber == 2)
            returnString = backgroundNamesGerman[backgroundId];
        else if (languageNumber == 3)
            returnString = backgroundNamesFinnish[backgroundId];

        return returnString;
    }

    /// <summary>
    /// Same scheme as GetBackgroundName over the weapon lists: languageNumber 2 with weaponNum 0
    /// returns weaponNamesGerman[0], and an index outside the chosen list throws.
    /// </summary>
    public string GetWeaponName(int weaponNum)
    {
        string returnString = string.Empty;

        if (languageNumber == 1)
            returnString = weaponNamesEnglish[weaponNum];
        else if (languageNumber == 2)
            returnString = weaponNamesGerman[weaponNum];
        else if (languageNumber == 3)
            returnString = weaponNamesFinnish[weaponNum];

        return returnString;
    }

    /// <summary>
    /// Same scheme over acceNamesEnglish, acceNamesGerman and acceNamesFinnish, keyed by acceNum.
    /// </summary>
    public string GetAcceName(int acceNum)
    {
        string returnString = string.Empty;

        if (languageNumber == 1)
            returnString = acceNamesEnglish[acceNum];
        else if (languageNumber == 2)
            returnString = acceNamesGerman[acceNum];
        else if (languageNumber == 3)
            returnString = acceNamesFinnish[acceNum];

        return returnString;
    }

    /// <summary>
    /// Description counterpart of GetAcceName; the same acceNum is expected to give the matching
    /// name and description, which holds only while the name and description lists keep the same
    /// order.
    /// </summary>
    public string GetAcceDesc(int acceNum)
    {
        string returnString = string.Empty;

        if (languageNumber == 1)
            returnString = acceDescsEnglish[acceNum];
        else if (languageNumber == 2)
            returnString = acceDescsGerman[acceNum];
        else if (languageNumber == 3)
            returnString = acceDescsFinnish[acceNum];

        return returnString;
    }

    /// <summary>
    /// Lower-case word for level; English and German share one text. UpdateStaticTexts puts this
    /// form, not LevelCaps, on levelText.
    /// </summary>
    public string Level()
    {
        string returnThis = string.Empty;

        // Separate if statements rather than an else-if chain: languageNumber holds a single
        // value, so at most one assigns, and their order does not change the result. The same
        // pattern runs through the fixed-text methods below.
        if (languageNumber == 1) returnThis = "level";
        if (languageNumber == 2) returnThis = "level";
        if (languageNumber == 3) returnThis = "taso";

        return returnThis;
    }

    /// <summary>
    /// Upper-case form of Level, returned from its own literals rather than by upper-casing Level()
    /// at run time.
    /// </summary>
    public string LevelCaps()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "LEVEL";
        if (languageNumber == 2) returnThis = "LEVEL";
        if (languageNumber == 3) returnThis = "TASO";

        return returnThis;
    }

    /// <summary>
    /// Text for the purchase screen's unlock-now label, set by UpdateStaticTexts on
    /// purchaseScreenUnlockNow.
    /// </summary>
    public string UnlockNow()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1)
            returnThis = "unlock now";
        if (languageNumber == 2)
            returnThis = "jetzt freischalten";
        if (languageNumber == 3)
            returnThis = "avaa heti";

        return returnThis;
    }

    /// <summary>
    /// Ends at the word for level with no number or trailing space, so any level number shown with
    /// it has to be joined on by whoever displays it; UpdateStaticTexts sets it on
    /// purchaseScreenUnlockAt.
    /// </summary>
    public string UnlockAt()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1)
            returnThis = "unlock at level";
        if (languageNumber == 2)
            returnThis = "frei ab Level";
        if (languageNumber == 3)
            returnThis = "avautuu tasolla";

        return returnThis;
    }

    /// <summary>
    /// Slot titles for the second to fourth weapon slot; the English texts spell out ordinals,
    /// while the German and Finnish texts use a number with a dot.
    /// </summary>
    public string SecondWeaponSlot()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "2nd weapon slot";
        if (languageNumber == 2) returnThis = "2. waffe";
        if (languageNumber == 3) returnThis = "2. ase";

        return returnThis;
    }

    public string ThirdWeaponSlot()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "3rd weapon slot";
        if (languageNumber == 2) returnThis = "3. waffe";
        if (languageNumber == 3) returnThis = "3. ase";

        return returnThis;
    }

    public string FourthWeaponSlot()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "4th weapon slot";
        if (languageNumber == 2) returnThis = "4. waffe";
        if (languageNumber == 3) returnThis = "4. ase";

        return returnThis;
    }

    /// <summary>
    /// Slot descriptions; UpdateStaticTexts puts the second and third weapon slot descriptions on
    /// the game over screen's labels.
    /// </summary>
    public string SecondWeaponSlotDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip two weapons";
        if (languageNumber == 2) returnThis = "führe zwei waffen";
        if (languageNumber == 3) returnThis = "kanna kahta asetta";

        return returnThis;
    }

    public string ThirdWeaponSlotDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip three weapons";
        if (languageNumber == 2) returnThis = "führe drei waffen";
        if (languageNumber == 3) returnThis = "kanna kolmea asetta";

        return returnThis;
    }

    public string FourthWeaponSlotDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip four weapons";
        if (languageNumber == 2) returnThis = "führe vier waffen";
        if (languageNumber == 3) returnThis = "kanna neljää asetta";

        return returnThis;
    }

    /// <summary>
    /// Item slot titles, numbered the same way as the weapon slot titles above.
    /// </summary>
    public string SecondAccessorySlot()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "2nd item slot";
        if (languageNumber == 2) returnThis = "2. objekt";
        if (languageNumber == 3) returnThis = "2. tavara";

        return returnThis;
    }

    public string ThirdAccessorySlot()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "3rd item slot";
        if (languageNumber == 2) returnThis = "3. objekt";
        if (languageNumber == 3) returnThis = "3. tavara";

        return returnThis;
    }

    public string FourthAccessorySlot()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "4th item slot";
        if (languageNumber == 2) returnThis = "4. objekt";
        if (languageNumber == 3) returnThis = "4. tavara";

        return returnThis;
    }

    /// <summary>
    /// Item slot descriptions; the second and third go to the game over screen's item labels in
    /// UpdateStaticTexts.
    /// </summary>
    public string SecondAccessorySlotDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip two items";
        if (languageNumber == 2) returnThis = "führe zwei objekte";
        if (languageNumber == 3) returnThis = "kanna kahta tavaraa";

        return returnThis;
    }

    public string ThirdAccessorySlotDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip three items";
        if (languageNumber == 2) returnThis = "führe drei objekte";
        if (languageNumber == 3) returnThis = "kanna kolmea tavaraa";

        return returnThis;
    }

    public string FourthAccessorySlotDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip four items";
        if (languageNumber == 2) returnThis = "führe vier objekte";
        if (languageNumber == 3) returnThis = "kanna neljää tavaraa";

        return returnThis;
    }

    /// <summary>
    /// Shown on the in-app store label iapStoreArsenalText by UpdateStaticTexts.
    /// </summary>
    public string AnyPurchaseRemovesAds()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "any purchase removes ads";
        if (languageNumber == 2) returnThis = "jeder kauf entfernt werbung";
        if (languageNumber == 3) returnThis = "osto poistaa myös mainokset";

        return returnThis;
    }

    /// <summary>
    /// Each text starts with a plus and a space, so it reads as an addition when placed after
    /// another line.
    /// </summary>
    public string RemoveAds()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "+ removes ads";
        if (languageNumber == 2) returnThis = "+ entfernt werbung";
        if (languageNumber == 3) returnThis = "+ poistaa mainokset";

        return returnThis;
    }

    /// <summary>
    /// Returned in upper case in every language, unlike most labels here.
    /// </summary>
    public string Locked()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "LOCKED";
        if (languageNumber == 2) returnThis = "GESPERRT";
        if (languageNumber == 3) returnThis = "LUKITTU";

        return returnThis;
    }

    /// <summary>
    /// Out-of-ammo and out-of-flares notices share the same shape: an item word followed by the
    /// word for used up.
    /// </summary>
    public string OutOfAmmo()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "out of ammo";
        if (languageNumber == 2) returnThis = "munition verbraucht";
        if (languageNumber == 3) returnThis = "ammukset loppu";

        return returnThis;
    }

    public string OutOfFlares()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "out of flares";
        if (languageNumber == 2) returnThis = "leuchtkugeln verbraucht";
        if (languageNumber == 3) returnThis = "hätäraketit loppu";

        return returnThis;
    }

    /// <summary>
    /// Singular item word; OutOfFlares uses the plural form in its own literal rather than building
    /// on this one.
    /// </summary>
    public string Flare()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "flare";
        if (languageNumber == 2) returnThis = "leuchtrakete";
        if (languageNumber == 3) returnThis = "hätäraketti";

        return returnThis;
    }

    /// <summary>
    /// Reward unit words Armor, Coins and Ammo; the Finnish forms are the ones used after a number.
    /// </summary>
    public string Armor()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "armor";
        if (languageNumber == 2) returnThis = "panzer";
        if (languageNumber == 3) returnThis = "suojaa";

        return returnThis;
    }

    public string Coins()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "coins";
        if (languageNumber == 2) returnThis = "münzen";
        if (languageNumber == 3) returnThis = "kolikkoa";

        return returnThis;
    }

    public string Ammo()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "ammo";
        if (languageNumber == 2) returnThis = "schuss";
        if (languageNumber == 3) returnThis = "ammusta";

        return returnThis;
    }

    /// <summary>
    /// Short goal text for finishing a wave.
    /// </summary>
    public string CompleteWave()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "complete wave";
        if (languageNumber == 2) returnThis = "beende welle";
        if (languageNumber == 3) returnThis = "suorita kierros";

        return returnThis;
    }

    /// <summary>
    /// Past-tense counterpart of UnlockAt; the Finnish text is the same in both.
    /// </summary>
    public string UnlockedAtLevel()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "unlocked at level";
        if (languageNumber == 2) returnThis = "frei ab level";
        if (languageNumber == 3) returnThis = "avautuu tasolla";

        return returnThis;
    }

    /// <summary>
    /// Together with GameOverScreenWaves this fills the two game over labels on either side of the
    /// wave count.
    /// </summary>
    public string GameOverScreenSurvived()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "survived";
        if (languageNumber == 2) returnThis = "überlebt";
        if (languageNumber == 3) returnThis = "selvisit";

        return returnThis;
    }

    public string GameOverScreenWaves()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "waves";
        if (languageNumber == 2) returnThis = "wellen";
        if (languageNumber == 3) returnThis = "kierrosta";

        return returnThis;
    }

    /// <summary>
    /// Singular wave word for the pause screen, where GameOverScreenWaves gives the plural.
    /// </summary>
    public string PauseScreenWave()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "wave";
        if (languageNumber == 2) returnThis = "welle";
        if (languageNumber == 3) returnThis = "kierros";

        return returnThis;
    }

    public string PauseScreenPaused()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "paused";
        if (languageNumber == 2) returnThis = "pausiert";
        if (languageNumber == 3) returnThis = "pysäytetty";

        return returnThis;
    }

    /// <summary>
    /// Label for the pause screen's end button, written to pauseScreenEndGame.
    /// </summary>
    public string PauseScreenEndGame()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "end wave";
        if (languageNumber == 2) returnThis = "abbrechen";
        if (languageNumber == 3) returnThis = "lopeta kierros";

        return returnThis;
    }

    /// <summary>
    /// XP breakdown labels BossXp, LootXp and DamageXp all end in the abbreviation XP, left
    /// untranslated.
    /// </summary>
    public string BossXp()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "boss XP";
        if (languageNumber == 2) returnThis = "boss XP";
        if (languageNumber == 3) returnThis = "pomo XP";

        return returnThis;
    }

    public string LootXp()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "loot XP";
        if (languageNumber == 2) returnThis = "beute XP";
        if (languageNumber == 3) returnThis = "saalis XP";

        return returnThis;
    }

    public string DamageXp()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "damage XP";
        if (languageNumber == 2) returnThis = "treffer XP";
        if (languageNumber == 3) returnThis = "osuma XP";

        return returnThis;
    }

    /// <summary>
    /// Coin breakdown labels for wave bonus, kills and loot, each a prefix followed by the word for
    /// coins.
    /// </summary>
    public string RoundBonusCoins()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "wave bonus coins";
        if (languageNumber == 2) returnThis = "welle bonus münzen";
        if (languageNumber == 3) returnThis = "kierros bonus kolikot";

        return returnThis;
    }

    public string KillCoins()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "kill coins";
        if (languageNumber == 2) returnThis = "kill münzen";
        if (languageNumber == 3) returnThis = "tappo kolikot";

        return returnThis;
    }

    public string LootCoins()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "loot coins";
        if (languageNumber == 2) returnThis = "beute münzen";
        if (languageNumber == 3) returnThis = "saalis kolikot";

        return returnThis;
    }

    /// <summary>
    /// Returns the same three texts as Play; UpdateStaticTexts uses this one for the welcome
    /// screen's start label and Play for the play tip label.
    /// </summary>
    public string Startt()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "play";
        if (languageNumber == 2) returnThis = "spielen";
        if (languageNumber == 3) returnThis = "pelaa";

        return returnThis;
    }

    /// <summary>
    /// The same three texts are returned by GenerateChallengeText for the default requirement.
    /// </summary>
    public string TutorialCompleted()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "tutorial completed";
        if (languageNumber == 2) returnThis = "übung beendet";
        if (languageNumber == 3) returnThis = "harjoitus suoritettu";

        return returnThis;
    }

    /// <summary>
    /// Looks up the hint for a tutorial phase number. Only phases 1, 2, 3, 6, 7, 9 and 11 have
    /// text, so any other phase, such as 4 or 5, returns an empty string, as does a language
    /// outside 1 to 3. Each language block repeats the same set of phases, so a new phase needs an
    /// entry in all three blocks.
    /// </summary>
    public string TutorialHints(int phaseNum)
    {
        string returnThis = string.Empty;

        if (languageNumber == 1)
        {
            if (phaseNum == 1) returnThis = "swipe and release to shoot!";
            if (phaseNum == 2) returnThis = "you can shoot as fast as you can!";
            if (phaseNum == 3) returnThis = "sometimes your hits are critical!";
            if (phaseNum == 6) returnThis = "headshots are more likely to be critical!";
            if (phaseNum == 7) returnThis = "uh-oh! use a flare to confuse the zombies!"; // flare
            if (phaseNum == 9) returnThis = "nice! finish them off!"; // finish off the three zombies
            if (phaseNum == 11) returnThis = "some zombies carry extra loot!";
        }

        if (languageNumber == 2)
        {
            if (phaseNum == 1) returnThis = "wischen und lösen zum schießen!";
            if (phaseNum == 2) returnThis = "du kannst so schnell wie du willst!";
            if (phaseNum == 3) returnThis = "manchmal sind deine treffer kritisch!";
            if (phaseNum == 6) returnThis = "kopfschüsse sind häufiger kritisch!";
            if (phaseNum == 7) returnThis = "o-o! nimm die leuchtrakete um die zombies zu verwirren!";
            if (phaseNum == 9) returnThis = "super! jetzt erledige sie!";
            if (phaseNum == 11) returnThis = "manche zombies tragen zusatzbeute!";
        }

        if (languageNumber == 3)
        {
            if (phaseNum == 1) returnThis = "ammu pyyhkäisemällä!";
            if (phaseNum == 2) returnThis = "voit ampua niin nopeasti kuin pystyt!";
            if (phaseNum == 3) returnThis = "joskus osumat ovat kriittisiä!";
            if (phaseNum == 6) returnThis = "päähän osuminen lisää kriittisen osuman mahdollisuutta!";
            if (phaseNum == 7) returnThis = "oivoi! hämää zombeja hätäraketilla!";
            if (phaseNum == 9) returnThis = "hienoa! viimeistele ne!";
            if (phaseNum == 11) returnThis = "joskus zombit kantavat saaliita!";
        }

        return returnThis;
    }

    /// <summary>
    /// Shown on the game over screen's watch-ad-to-continue label.
    /// </summary>
    public string ContinueGame()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "continue game";
        if (languageNumber == 2) returnThis = "weiterspielen";
        if (languageNumber == 3) returnThis = "jatka peliä";

        return returnThis;
    }

    /// <summary>
    /// Written to two labels by UpdateStaticTexts, gameOverScreenDoubleXp and doubleXpButtonText.
    /// </summary>
    public string DoubleXp()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "double XP";
        if (languageNumber == 2) returnThis = "doppelte XP";
        if (languageNumber == 3) returnThis = "tupla  XP";

        return returnThis;
    }

    /// <summary>
    /// Coming-soon notices for the weapon and item lists, written to comingSoonWeaponsText and
    /// comingSoonAccessoriesText.
    /// </summary>
    public string ComingSoonWeapons()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "more weapons coming soon";
        if (languageNumber == 2) returnThis = "mehr waffen in kürze";
        if (languageNumber == 3) returnThis = "lisää aseita tulossa";

        return returnThis;
    }

    public string ComingSoonAccessories()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "more items coming soon";
        if (languageNumber == 2) returnThis = "mehr objekte in kürze";
        if (languageNumber == 3) returnThis = "lisää tavaroita tulossa";

        return returnThis;
    }

    /// <summary>
    /// Set on thankYouIapStoreText for the in-app store.
    /// </summary>
    public string ThankYou()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "thank you!";
        if (languageNumber == 2) returnThis = "danke!";
        if (languageNumber == 3) returnThis = "kiitos!";
        return returnThis;
    }

    /// <summary>
    /// Reward screen labels Unlocked, Reward and LevelUp, each written to its rewardScreen label by
    /// UpdateStaticTexts.
    /// </summary>
    public string Unlocked()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "unlocked";
        if (languageNumber == 2) returnThis = "freigegeben";
        if (languageNumber == 3) returnThis = "avattu";
        return returnThis;
    }

    public string Reward()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "reward";
        if (languageNumber == 2) returnThis = "belohnung";
        if (languageNumber == 3) returnThis = "palkinto";
        return returnThis;
    }

    public string LevelUp()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "level up";
        if (languageNumber == 2) returnThis = "level rauf";
        if (languageNumber == 3) returnThis = "kehityit tasolle";
        return returnThis;
    }

    /// <summary>
    /// Text that ends where the new level or value would follow; it carries no number itself.
    /// </summary>
    public string UpgradedTo()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "upgraded to";
        if (languageNumber == 2) returnThis = "upgraded nach";
        if (languageNumber == 3) returnThis = "kehitetty";
        return returnThis;
    }

    /// <summary>
    /// Used for upgradeTipText; English and German share the same word.
    /// </summary>
    public string Upgrade()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "upgrade";
        if (languageNumber == 2) returnThis = "upgrade";
        if (languageNumber == 3) returnThis = "kehitä";
        return returnThis;
    }

    /// <summary>
    /// Same texts as Startt, used for the play tip label.
    /// </summary>
    public string Play()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "play";
        if (languageNumber == 2) returnThis = "spielen";
        if (languageNumber == 3) returnThis = "pelaa";
        return returnThis;
    }

    /// <summary>
    /// Tip labels for equipping a weapon or an item, written to equipWeaponTipText and
    /// equipItemTipText.
    /// </summary>
    public string EquipWeapon()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip weapon";
        if (languageNumber == 2) returnThis = "waffe verbessern";
        if (languageNumber == 3) returnThis = "ota ase käyttöön";
        return returnThis;
    }

    public string EquipItem()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "equip item";
        if (languageNumber == 2) returnThis = "objekt verbessern";
        if (languageNumber == 3) returnThis = "ota tavara käyttöön";
        return returnThis;
    }

    /// <summary>
    /// Written to settingsArsenalText; English and German share one text.
    /// </summary>
    public string Settings()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "settings";
        if (languageNumber == 2) returnThis = "settings";
        if (languageNumber == 3) returnThis = "asetukset";
        return returnThis;
    }

    /// <summary>
    /// Differs from Ammo only in its Finnish text; English and German match Ammo.
    /// </summary>
    public string Ammo2()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "ammo";
        if (languageNumber == 2) returnThis = "schuss";
        if (languageNumber == 3) returnThis = "ammukset";

        return returnThis;
    }

    /// <summary>
    /// Upgrade stat name; DamageDealt has the same English and German texts but a different Finnish
    /// word.
    /// </summary>
    public string Damage()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "damage";
        if (languageNumber == 2) returnThis = "schaden";
        if (languageNumber == 3) returnThis = "tehokkuus";

        return returnThis;
    }

    /// <summary>
    /// Stat names for the upgrade screen; PiercingDesc and CritDesc give the matching explanations.
    /// </summary>
    public string Piercing()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "piercing";
        if (languageNumber == 2) returnThis = "durchschlag";
        if (languageNumber == 3) returnThis = "lävistäminen";

        return returnThis;
    }

    public string TrapDamage()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "trap damage";
        if (languageNumber == 2) returnThis = "fallenschaden";
        if (languageNumber == 3) returnThis = "ansan tehokkuus";

        return returnThis;
    }

    public string FireRate()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "fire rate";
        if (languageNumber == 2) returnThis = "feuerrate";
        if (languageNumber == 3) returnThis = "tulinopeus";

        return returnThis;
    }

    public string Crit()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "critical hit chance";
        if (languageNumber == 2) returnThis = "chance kritischer treffer";
        if (languageNumber == 3) returnThis = "kriittisen osuman mahd.";

        return returnThis;
    }

    public string AmmoDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = string.Empty;
        if (languageNumber == 2) returnThis = string.Empty;
        if (languageNumber == 3) returnThis = string.Empty;

        return returnThis;
    }

    public string DamageDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = string.Empty;
        if (languageNumber == 2) returnThis = string.Empty;
        if (languageNumber == 3) returnThis = string.Empty;

        return returnThis;
    }

    /// <summary>
    /// Wrapped in parentheses in every language, so it can be shown directly after the stat name.
    /// </summary>
    public string PiercingDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "(amount of zombies an ammo penetrates)";
        if (languageNumber == 2) returnThis = "(anzahl der zombiedurchschüsse)";
        if (languageNumber == 3) returnThis = "(kuinka monta zombia ammus lävistää)";

        return returnThis;
    }

    public string TrapDamageDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = string.Empty;
        if (languageNumber == 2) returnThis = string.Empty;
        if (languageNumber == 3) returnThis = string.Empty;

        return returnThis;
    }

    public string FireRateDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = string.Empty;
        if (languageNumber == 2) returnThis = string.Empty;
        if (languageNumber == 3) returnThis = string.Empty;

        return returnThis;
    }

    /// <summary>
    /// Parenthesised like PiercingDesc; it states in text that a critical hit deals double damage.
    /// </summary>
    public string CritDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "(critical hit = double damage)";
        if (languageNumber == 2) returnThis = "(kritischer treffer = doppelter schaden)";
        if (languageNumber == 3) returnThis = "(kriittinen osuma = tupla vahinko)";

        return returnThis;
    }

    /// <summary>
    /// Written to upgradeScreenUpgradeText as the upgrade screen's confirm label.
    /// </summary>
    public string GotIt()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "got it!";
        if (languageNumber == 2) returnThis = "hab’s!";
        if (languageNumber == 3) returnThis = "selvä!";

        return returnThis;
    }

    /// <summary>
    /// Shown on adConfirmationInfo ahead of whatever the ad grants.
    /// </summary>
    public string YouWillBeShownAnAd()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "you will be shown an ad for";
        if (languageNumber == 2) returnThis = "du siehst eine werbung für:";
        if (languageNumber == 3) returnThis = "sinulle näytetään mainos ja saat:";

        return returnThis;
    }

    /// <summary>
    /// Ad availability states; AdIsOnCooldown and AdIsReady are the two alternatives for one status
    /// line.
    /// </summary>
    public string AdIsOnCooldown()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "ad is on cooldown";
        if (languageNumber == 2) returnThis = "ad is on cooldown";
        if (languageNumber == 3) returnThis = "ei saatavilla";

        return returnThis;
    }

    public string AdIsReady()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "advert is ready";
        if (languageNumber == 2) returnThis = "ad is ready";
        if (languageNumber == 3) returnThis = "mainos saatavilla";

        return returnThis;
    }

    /// <summary>
    /// The three parts of the can't-get-ads panel, CantGetAdsQuestion,
    /// YouHaveWatchedMultipleAdsRecently and TryAgainLater, are all set by UpdateStaticTexts.
    /// </summary>
    public string YouHaveWatchedMultipleAdsRecently()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "you have watched multiple ads recently";
        if (languageNumber == 2) returnThis = "du hast kürzlich etliches an werbung gesehen";
        if (languageNumber == 3) returnThis = "olet katsonut paljon mainoksia pienessä ajassa";

        return returnThis;
    }

    public string TryAgainLater()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "try again later!";
        if (languageNumber == 2) returnThis = "versuch's später nochmal!";
        if (languageNumber == 3) returnThis = "yritä myöhemmin uudelleen!";

        return returnThis;
    }

    public string CantGetAdsQuestion()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "can't get ads?";
        if (languageNumber == 2) returnThis = "keine werbung abspielbar?";
        if (languageNumber == 3) returnThis = "etkö saa mainoksia?";

        return returnThis;
    }

    /// <summary>
    /// Store item title; PiggyBankDesc gives its description and is also shown on the game over
    /// screen.
    /// </summary>
    public string PiggyBank()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "piggy bank";
        if (languageNumber == 2) returnThis = "sparschwein";
        if (languageNumber == 3) returnThis = "säästöpossu";

        return returnThis;
    }

    public string PiggyBankDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "earn double coins!";
        if (languageNumber == 2) returnThis = "verdiene doppelte münzen!";
        if (languageNumber == 3) returnThis = "saa kolikot tuplana!";

        return returnThis;
    }

    /// <summary>
    /// Store item title; its description comes from FitJorgDesc.
    /// </summary>
    public string FitJorg()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "fitness Cyderel";
        if (languageNumber == 2) returnThis = "Fitness Cyderel";
        if (languageNumber == 3) returnThis = "keho Cyderel";

        return returnThis;
    }

    public string FitJorgDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "pure contribution to Cyderel's work";
        if (languageNumber == 2) returnThis = "freundliche spende für Jörgs arbeit";
        if (languageNumber == 3) returnThis = "ostos tukee Jörgin työtä";

        return returnThis;
    }

    /// <summary>
    /// Store item title; SafetyShirtDesc returns the same three texts as FitJorgDesc.
    /// </summary>
    public string SafetyShirt()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "safety t-shirt";
        if (languageNumber == 2) returnThis = "safety t-shirt";
        if (languageNumber == 3) returnThis = "turvallisuuspaita";

        return returnThis;
    }

    public string SafetyShirtDesc()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "pure contribution to Cyderel's work";
        if (languageNumber == 2) returnThis = "freundliche spende für Jörgs arbeit";
        if (languageNumber == 3) returnThis = "ostos tukee Jörgin työtä";

        return returnThis;
    }

    /// <summary>
    /// Statistics labels Shots, Kills, BossKills, DamageDealt, GamesPlayed and Waves, each a short
    /// noun without a count.
    /// </summary>
    public string Shots()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "shots";
        if (languageNumber == 2) returnThis = "schüsse";
        if (languageNumber == 3) returnThis = "laukaukset";
        return returnThis;
    }

    public string Kills()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "kills";
        if (languageNumber == 2) returnThis = "abschüsse";
        if (languageNumber == 3) returnThis = "tapot";
        return returnThis;
    }

    public string BossKills()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "boss kills";
        if (languageNumber == 2) returnThis = "boss abschüsse";
        if (languageNumber == 3) returnThis = "pomo tapot";
        return returnThis;
    }

    public string DamageDealt()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "damage";
        if (languageNumber == 2) returnThis = "schaden";
        if (languageNumber == 3) returnThis = "vahinko";
        return returnThis;
    }

    public string GamesPlayed()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "games";
        if (languageNumber == 2) returnThis = "spiele";
        if (languageNumber == 3) returnThis = "pelit";
        return returnThis;
    }

    /// <summary>
    /// Plural used on the statistics screen; GameOverScreenWaves has the same English and German
    /// texts but a different Finnish form.
    /// </summary>
    public string Waves()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "waves";
        if (languageNumber == 2) returnThis = "wellen";
        if (languageNumber == 3) returnThis = "kierrokset";
        return returnThis;
    }

    /// <summary>
    /// Written to menuTipText.
    /// </summary>
    public string Menu() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "menu";
        if (languageNumber == 2) returnThis = "menü";
        if (languageNumber == 3) returnThis = "valikko";
        return returnThis;
    }

    /// <summary>
    /// One method per remaining hit count from 5 down to 1, each with its number written into the
    /// literal rather than passed in.
    /// </summary>
    public string Hit5moreTimes() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "hit 5 more times";
        if (languageNumber == 2) returnThis = "triff noch 5 mal!";
        if (languageNumber == 3) returnThis = "osu vielä 5 kertaa";
        return returnThis;
    }

    public string Hit4moreTimes() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "hit 4 more times";
        if (languageNumber == 2) returnThis = "triff noch 4 mal!";
        if (languageNumber == 3) returnThis = "osu vielä 4 kertaa";
        return returnThis;
    }

    public string Hit3moreTimes() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "hit 3 more times";
        if (languageNumber == 2) returnThis = "triff noch 3 mal!";
        if (languageNumber == 3) returnThis = "osu vielä 3 kertaa";
        return returnThis;
    }

    public string Hit2moreTimes() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "hit 2 more times";
        if (languageNumber == 2) returnThis = "triff noch 2 mal!";
        if (languageNumber == 3) returnThis = "osu vielä 2 kertaa";
        return returnThis;
    }

    /// <summary>
    /// Singular form for a count of one; the German text drops the number.
    /// </summary>
    public string Hit1moreTimes() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "hit 1 more time";
        if (languageNumber == 2) returnThis = "triff nochmal!";
        if (languageNumber == 3) returnThis = "osu vielä kerran";
        return returnThis;
    }

    /// <summary>
    /// Tutorial prompt for the flare; English and German share one text.
    /// </summary>
    public string UseTheFlare() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "use the flare";
        if (languageNumber == 2) returnThis = "use the flare";
        if (languageNumber == 3) returnThis = "käytä hätärakettia";
        return returnThis;
    }

    /// <summary>
    /// The English and Finnish texts end with a dash so that AutoWeaponDescTip reads as its
    /// continuation on the next label.
    /// </summary>
    public string AutoWeaponTip() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "automatic weapon -";
        if (languageNumber == 2) returnThis = "automatische waffe";
        if (languageNumber == 3) returnThis = "automaattinen ase -";
        return returnThis;
    }

    public string AutoWeaponDescTip() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "swipe and hold to shoot";
        if (languageNumber == 2) returnThis = "wischen und halten zum schuss";
        if (languageNumber == 3) returnThis = "pyyhkäise ja pidä ampuaksesi";
        return returnThis;
    }

    /// <summary>
    /// Sign-in prompt and button text, written to googlePlayMessageText and googlePlaySignInText.
    /// </summary>
    public string GooglePlayMessage() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "sign-in with Google Play";
        if (languageNumber == 2) returnThis = "einloggen mit Google Play";
        if (languageNumber == 3) returnThis = "kirjaudu Google Play:hin";
        return returnThis;
    }

    public string LogInnn() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "log-in";
        if (languageNumber == 2) returnThis = "einloggen";
        if (languageNumber == 3) returnThis = "kirjaudu";
        return returnThis;
    }

    /// <summary>
    /// Generic close-button text.
    /// </summary>
    public string Close() {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "close";
        if (languageNumber == 2) returnThis = "schließen";
        if (languageNumber == 3) returnThis = "sulje";
        return returnThis;
    }

    /// <summary>
    /// Full-sentence rating prompt, capitalised and punctuated, unlike most short labels here; Rate
    /// gives its button text.
    /// </summary>
    public string AskForRateMessage()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "Would you like to rate the game on Google Play store?";
        if (languageNumber == 2) returnThis = "Möchtest Du das Spiel im Google Play Store bewerten?";
        if (languageNumber == 3) returnThis = "Haluaisitko arvioida pelin Google Play -kaupassa?";
        return returnThis;
    }

    public string Rate()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "rate";
        if (languageNumber == 2) returnThis = "bewerten";
        if (languageNumber == 3) returnThis = "arvioi";
        return returnThis;
    }

    /// <summary>
    /// Written to quitGameText.
    /// </summary>
    public string WannaQuit()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "quit game";
        if (languageNumber == 2) returnThis = "spiel verlassen";
        if (languageNumber == 3) returnThis = "sulje peli";
        return returnThis;
    }

    /// <summary>
    /// Written to settingsRestorePurchasesText in the settings screen.
    /// </summary>
    public string RestorePurchases()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "restore purchases";
        if (languageNumber == 2) returnThis = "käufe wiederherstellen";
        if (languageNumber == 3) returnThis = "palauta ostot";
        return returnThis;
    }

    /// <summary>
    /// Title paired with XpTreeDesc.
    /// </summary>
    public string XpTreeName()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "experience tree";
        if (languageNumber == 2) returnThis = "erfahrungsbaum";
        if (languageNumber == 3) returnThis = "kokemuspuu";
        return returnThis;
    }

    /// <summary>
    /// Builds a bonus line from the tree level at a rate of 20 percent per level; for level 3 in
    /// English it yields "gain +60% XP", and in Finnish "saa +60% XP:tä". Level 0 gives +0%, and a
    /// negative level gives text such as "+-20%", because the plus sign is added unconditionally.
    /// </summary>
    public string XpTreeDesc(int level)
    {
        string returnThis = string.Empty;

        if (languageNumber == 1)
        {
            returnThis = "gain ";
            // The multiplication is plain int arithmetic, so the percentage is a whole number;
            // only the language decides the words around it.
            returnThis += "+" + (20 * level).ToString() + "% ";
            returnThis += "XP";
        }

        if (languageNumber == 2)
        {
            returnThis = "gewinn ";
            returnThis += "+" + (20 * level).ToString() + "% ";
            returnThis += "XP";
        }

        if (languageNumber == 3)
        {
            returnThis = "saa ";
            returnThis += "+" + (20 * level).ToString() + "% ";
            returnThis += "XP:tä";
        }

        return returnThis;
    }

    /// <summary>
    /// Upper-case heading in every language.
    /// </summary>
    public string Hint()
    {
        string returnThis = string.Empty;
        if (languageNumber == 1) returnThis = "HINT";
        if (languageNumber == 2) returnThis = "TIPPS";
        if (languageNumber == 3) returnThis = "VINKKI";
        return returnThis;
    }

    /// <summary>
    /// Credits line for the about screen.
    /// </summary>
    public string ThisGameIsDeveloped()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "this game is made by one-man studio Vellemex Entertainment";
        if (languageNumber == 2) returnThis = "dieses spiel stammt vom ein-mann-studio Vellemex Entertainment";
        if (languageNumber == 3) returnThis = "tämän pelin on luonut one-man studio Vellemex Entertainment";

        return returnThis;
    }

    /// <summary>
    /// Prompt shown for a theme whose unlock condition is not revealed.
    /// </summary>
    public string AskTheCommunity()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "ask the community how to unlock this theme";
        if (languageNumber == 2) returnThis = "die community fragen wie man das motiv aktiviert";
        if (languageNumber == 3) returnThis = "kysy yhteisöltä miten tämä teema avataan";

        return returnThis;
    }

    /// <summary>
    /// Social links, LikeOnFacebook and JoinTheDiscussion, each written to its label by
    /// UpdateStaticTexts.
    /// </summary>
    public string LikeOnFacebook()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "like on Facebook";
        if (languageNumber == 2) returnThis = "like auf Facebook";
        if (languageNumber == 3) returnThis = "tykkää Facebookissa";

        return returnThis;
    }

    public string JoinTheDiscussion()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "join the discussion on Facebook";
        if (languageNumber == 2) returnThis = "diskutiere auf Facebook mit";
        if (languageNumber == 3) returnThis = "liity keskusteluun Facebookissa";

        return returnThis;
    }

    /// <summary>
    /// Theme texts MoreThemesComing, ThemeUnlocked and CompleteHiddenChallenges; UpdateStaticTexts
    /// sets the first and last on their labels.
    /// </summary>
    public string MoreThemesComing()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "more themes coming soon";
        if (languageNumber == 2) returnThis = "mehr motive in kürze";
        if (languageNumber == 3) returnThis = "lisää teemoja tulossa pian";

        return returnThis;
    }

    public string ThemeUnlocked()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "theme unlocked!";
        if (languageNumber == 2) returnThis = "motiv freigeschaltet!";
        if (languageNumber == 3) returnThis = "teema avattu!";

        return returnThis;
    }

    public string CompleteHiddenChallenges()
    {
        string returnThis = string.Empty;

        if (languageNumber == 1) returnThis = "complete hidden challenges to unlock themes";
        if (languageNumber == 2) returnThis = "beende versteckte aufgaben zur freigabe von motiven";
        if (languageNumber == 3) returnThis = "avaa teemoja suorittamalla piilotettuja haasteita";

        return returnThis;
    }

    /// <summary>
    /// Turns a challenge's requirement key and amount into a sentence. Keys other than default,
    /// beta, playerlevel, totalkills and rockchallenge produce an empty string, and reqAmount is
    /// ignored for default and beta. The number's position varies by language, so each branch
    /// builds its own sentence instead of sharing one template.
    /// </summary>
    public string GenerateChallengeText(string reqString, int reqAmount)
    {
        string returnThis = string.Empty;

        // String equality here is exact and case-sensitive: "PlayerLevel" matches no branch, and a
        // null reqString compares false everywhere without throwing, so both return an empty
        // string.
        if (reqString == "default")
        {
            if (languageNumber == 1) returnThis = "tutorial completed";
            if (languageNumber == 2) returnThis = "übung beendet";
            if (languageNumber == 3) returnThis = "harjoitus suoritettu";
        }
        else if (reqString == "beta")
        {
            if (languageNumber == 1) returnThis = "joined the beta test";
            if (languageNumber == 2) returnThis = "joined the beta test";
            if (languageNumber == 3) returnThis = "osallistui beta-testaukseen";
        }
        else if (reqString == "playerlevel")
        {
            // With reqAmount 10 this gives "reach level 10" in English, "level 10 erreicht" in
            // German with the number in the middle, and "saavuta taso 10" in Finnish.
            if (languageNumber == 1)
            {
                returnThis = "reach level ";
                returnThis += reqAmount.ToString();
            }
            if (languageNumber == 2)
            {
                returnThis = "level ";
                returnThis += reqAmount.ToString();
                returnThis += " erreicht";
            }
            if (languageNumber == 3)
            {
                returnThis = "saavuta taso ";
                returnThis += reqAmount.ToString();
            }
        }
        else if (reqString == "totalkills")
        {
            // With reqAmount 500: "kill 500 zombies" in English, while German and Finnish lead
            // with the number, as in "500 zombies erledigt".
            if (languageNumber == 1)
            {
                returnThis = "kill ";
                returnThis += reqAmount.ToString();
                returnThis += " zombies";
            }
            if (languageNumber == 2)
            {
                returnThis = reqAmount.ToString();
                returnThis += " zombies erledigt";
            }
            if (languageNumber == 3)
            {
                returnThis = reqAmount.ToString();
                returnThis += " zombia tapettu";
            }
        }
        else if (reqString == "rockchallenge")
        {
            // Same-game challenge: with reqAmount 5 the English text is "stone 5 zombies in a
            // single game", and German again puts the number first.
            if (languageNumber == 1)
            {
                returnThis = "stone ";
                returnThis += reqAmount.ToString();
                returnThis += " zombies in a single game";
            }
            if (languageNumber == 2)
            {
                returnThis = reqAmount.ToString();
                returnThis += " zombies in einem spiel gesteinigt";
            }
            if (languageNumber == 3)
            {
                returnThis = "kivitä ";
                returnThis += reqAmount.ToString();
                returnThis += " zombia yhden pelin aikana";
            }
        }

        // Empty when either the key or the language matched no branch.
        return returnThis;
    }

    /// <summary>
    /// Copies the current language's texts onto the referenced labels in one pass; it has to be
    /// called again after languageNumber changes, since nothing else updates these labels. Labels
    /// not listed here keep whatever text they already had.
    /// </summary>
    public void UpdateStaticTexts()
    {
        // Uses the lower-case Level(), not LevelCaps().
        levelText.text = Level();
        purchaseScreenUnlockAt.text = UnlockAt();
        purchaseScreenUnlockNow.text = UnlockNow();
        gameOverScreenSurvived.text = GameOverScreenSurvived();
        gameOverScreenWaves.text = GameOverScreenWaves();
        pauseScreenWave.text = PauseScreenWave();
        pauseScreenPaused.text = PauseScreenPaused();
        pauseScreenEndGame.text = PauseScreenEndGame();
        // Startt and Play return the same texts but are set on different labels.
        welcomeScreenStartText.text = Startt();
        gameOverScreenTutorialCompeleted.text = TutorialCompleted();
        gameOverScreenWatchAdToContinue.text = ContinueGame();
        // The piggy bank label gets the description text, not the PiggyBank title.
        gameOverScreenPiggyBank.text = PiggyBankDesc();
        gameOverScreenSecondWeapon.text = SecondWeaponSlotDesc();
        gameOverScreenThirdWeapon.text = ThirdWeaponSlotDesc();
        gameOverScreenSecondAcce.text = SecondAccessorySlotDesc();
        gameOverScreenThirdAcce.text = ThirdAccessorySlotDesc();
        // The same double XP text goes to both the game over label and the button.
        gameOverScreenDoubleXp.text = DoubleXp();
        doubleXpButtonText.text = DoubleXp();
        comingSoonWeaponsText.text = ComingSoonWeapons();
        comingSoonAccessoriesText.text = ComingSoonAccessories();
        thankYouIapStoreText.text = ThankYou();
        rewardScreenLevelUp.text = LevelUp();
        rewardScreenReward.text = Reward();
        rewardScreenUnlock.text = Unlocked();
        settingsArsenalText.text = Settings();
        iapStoreArsenalText.text = AnyPurchaseRemovesAds();
        // The upgrade screen's label shows the confirm text from GotIt.
        upgradeScreenUpgradeText.text = GotIt();
        adConfirmationInfo.text = YouWillBeShownAnAd();
        upgradeTipText.text = Upgrade();
        equipItemTipText.text = EquipItem();
        equipWeaponTipText.text = EquipWeapon();
        playTipText.text = Play();
        menuTipText.text = Menu();
        automaticWeaponTipText.text = AutoWeaponTip();
        automaticWeaponTipDescText.text = AutoWeaponDescTip();
        googlePlaySignInText.text = LogInnn();
        googlePlayMessageText.text = GooglePlayMessage();
        askForRateMessageText.text = AskForRateMessage();
        askForRateRateText.text = Rate();
        quitGameText.text = WannaQuit();
        settingsRestorePurchasesText.text = RestorePurchases();
        cantGetAdsQuestionText.text = CantGetAdsQuestion();
        // The can't-get-ads panel is filled from three separate methods, question, explanation and
        // retry hint.
        cantGetAdsInfoText.text = YouHaveWatchedMultipleAdsRecently();
        cantGetAdsTryAgainLaterText.text = TryAgainLater();
        completeHiddenChallengesText.text = CompleteHiddenChallenges();
        moreThemesComingSoon.text = MoreThemesComing();
        likeOnFacebookText.text = LikeOnFacebook();
        joinTheDiscussionText.text = JoinTheDiscussion();
    }
}
