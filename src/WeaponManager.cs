/*
 * Keeps the player's weapon and accessory loadouts, perk upgrade levels, wave clear counts and
 * unlock states in PlayerPrefs, and redraws the weapon store, accessory store, background store,
 * arsenal buttons and in-app store from them. Progress is stored as letter strings, one character
 * per weapon, accessory or wave, converted through DataManager's IntFromAlphabet and
 * AlphabetFromNumbre. The four weapon and four accessory slot choices are static fields that other
 * scripts read directly. Awake runs ReadSaves before anything reads those strings. After that,
 * inspector buttons call the Set, Upgrade and Switch methods, which change the statics, save them
 * and refresh the affected UI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Most loadout state is static, so other scripts read fields such as WeaponManager.selectedWeapon1
/// without a reference. The static instance field, set in Awake, gives access to the instance
/// methods and the inspector-filled lists.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake. If several WeaponManager objects wake, the last one to run is the one
    /// kept here.
    /// </summary>
    public static WeaponManager instance;
    /// <summary>
    /// Its children are the weapon store rows. A row's sibling index is the weapon index used for
    /// every per-weapon list below and for the character positions in the WeaponPerks strings.
    /// </summary>
    public GameObject weaponUiHolder;
    /// <summary>
    /// Its children are the accessory store rows. Their count sets the minimum length of the
    /// AccessorySave string, and each row's sibling index is the accessory index into
    /// accessoryWaveRequirements.
    /// </summary>
    public GameObject accessoryUiHolder;
    public GameObject iapStoreUiHolder;
    /// <summary>
    /// Each child carries a WeaponElementScript whose requirement string and amount DataManager
    /// checks for availability. A child's sibling index is the background number stored in
    /// WorldManager.selectedBackgroundNumber.
    /// </summary>
    public GameObject backgroundStoreUiHolder;
    /// <summary>
    /// Indexed by weapon index, as stored in selectedWeapon1 to selectedWeapon4. Any index that can
    /// be saved must be inside this list, or UpdateArsenalVisuals throws.
    /// </summary>
    public List<Sprite> weaponSprites;
    public List<Sprite> ammoSprites;
    public Sprite rockSprite;
    public Sprite flareAmmoSprite;
    public Image arsenalWeapon1image;
    public Image arsenalWeapon2image;
    public Image arsenalWeapon3image;
    public Image arsenalWeapon4image;
    /// <summary>
    /// Index of the store weapon that the SetArsenalWeapon methods place into a slot. It is set
    /// outside this class.
    /// </summary>
    public static int highlightedWeaponInStore;
    /// <summary>
    /// Zero-based store index of the accessory the SetAccessoryArsenal methods act on. The slots
    /// store this index plus one.
    /// </summary>
    public static int highlightedAccessoryInStore;
    public static int highlightedIapStoreItemInStore;
    /// <summary>
    /// Index of the background row that SwitchBackground selects and whose animator
    /// UpdateBackgroundsUi drives.
    /// </summary>
    public static int highlightedBackgroundItemInStore;
    /// <summary>
    /// Each list names one perk type per weapon: perk1s for perk 1, perk2s for perk 2 and perk3s
    /// for perk 3. The names recognized here are "Ammo", "Critical", "Damage", "FireRate",
    /// "Piercing" and "TrapDamage". Any other name gives no bonus and an empty stat text. The name
    /// is also part of the "hasUpgraded" PlayerPrefs key in UpgradePerk.
    /// </summary>
    public List<string> perk1s;
    public List<string> perk2s;
    public List<string> perk3s;
    public List<int> weaponPurchasePrices;
    /// <summary>
    /// Compared with playerLevel + 1, so a requirement of 15 is met once playerLevel reaches 14.
    /// </summary>
    public List<int> weaponLevelRequirements;
    /// <summary>
    /// The wave that unlocks each accessory, by accessory index. WriteWaveString looks up waves
    /// with IndexOf, so if two accessories share a wave, only the first is announced there.
    /// </summary>
    public List<int> accessoryWaveRequirements;
    /// <summary>
    /// One flag per accessory slot value. A flag is 1 when that value sits in any slot. Position j
    /// matches child j of accessoryWorldItems, and UpdateAccessoryEnables rewrites the whole list.
    /// </summary>
    public List<int> accessoryEnabledList;
    /// <summary>
    /// The stat shown for a perk is base + level * increase, taken from the pair of lists that
    /// matches the perk's type.
    /// </summary>
    public List<int> weaponAmmoBases;
    public List<int> weaponAmmoIncreaseByLevel;
    /// <summary>
    /// Fire rate works the other way: the shown value is base - level * decrease, so upgrades lower
    /// it.
    /// </summary>
    public List<float> weaponFireRateBases;
    public List<float> weaponFireRateDecreaseByLevel;
    public static float selectedFireRate;
    public List<int> weaponPowerBases;
    public List<int> weaponPowerIncreaseByLevel;
    public List<int> weaponCritBases;
    public List<int> weaponCritIncreaseByLevel;
    public List<int> weaponPiercingBases;
    public List<int> weaponPiercingIncreaseByLevel;
    public List<int> weaponTrapDamageBases;
    public List<int> weaponTrapDamageIncreaseByLevel;
    public List<int> weaponAmmoType;
    public List<int> weaponFireType;
    public static int currentFireType;
    /// <summary>
    /// Slot number 1 to 4 of the weapon picked during a run, or 999 when the flare gun is picked.
    /// weaponIndexInUse holds the weapon index in that slot, and also 999 for the flare gun.
    /// </summary>
    public static int weaponInUse;
    public static int weaponIndexInUse;
    /// <summary>
    /// Slot thresholds are compared with playerLevel + 1. A matching purchase flag in PlayerPrefs
    /// opens the slot regardless of level.
    /// </summary>
    public static int levelRequirementForWeaponSlot2 = 15;
    public static int levelRequirementForWeaponSlot3 = 45;
    public static int levelRequirementForWeaponSlot4 = 75;
    /// <summary>
    /// Weapon indices held by each slot. The SetArsenalWeapon methods swap entries, so a weapon
    /// moves between slots instead of being listed twice.
    /// </summary>
    public static int selectedWeapon1;
    public static int selectedWeapon2;
    public static int selectedWeapon3;
    public static int selectedWeapon4;
    /// <summary>
    /// Filled by UpdateArsenalBonuses with raw perk levels, not with the stat values from the base
    /// and increase lists.
    /// </summary>
    public static int selectedWeapon1AmmoBonus;
    public static int selectedWeapon1FireRateBonus;
    public static int selectedWeapon1PowerBonus;
    public static int selectedWeapon1PiercingBonus;
    public static int selectedWeapon1CritBonus;
    public static int selectedWeapon1TrapDamageBonus;
    public static int selectedWeapon2AmmoBonus;
    public static int selectedWeapon2FireRateBonus;
    public static int selectedWeapon2PowerBonus;
    public static int selectedWeapon2PiercingBonus;
    public static int selectedWeapon2CritBonus;
    public static int selectedWeapon2TrapDamageBonus;
    public static int selectedWeapon3AmmoBonus;
    public static int selectedWeapon3FireRateBonus;
    public static int selectedWeapon3PowerBonus;
    public static int selectedWeapon3PiercingBonus;
    public static int selectedWeapon3CritBonus;
    public static int selectedWeapon3TrapDamageBonus;
    public static int selectedWeapon4AmmoBonus;
    public static int selectedWeapon4FireRateBonus;
    public static int selectedWeapon4PowerBonus;
    public static int selectedWeapon4PiercingBonus;
    public static int selectedWeapon4CritBonus;
    public static int selectedWeapon4TrapDamageBonus;
    public Text debugText;
    /// <summary>
    /// During a run, the selection methods show exactly one of these four markers or flareSelected.
    /// </summary>
    public GameObject arsenal1selected;
    public GameObject arsenal2selected;
    public GameObject arsenal3selected;
    public GameObject arsenal4selected;
    public GameObject flareSelected;
    /// <summary>
    /// Its integer State encodes how many weapon slots are open and whether the run or end screen
    /// is showing; see UpdateArsenalButtonAvailability.
    /// </summary>
    public Animator arsenalsAnimator;
    public List<Image> arsenalButtonImages;
    public Color arsenalButtonBlack;
    public Color arsenalButtonBrown;
    public Color arsenalButtonGrey;
    public Color arsenalButtonEndScreen;
    public Image flareButtonIngameImage;
    public Image pauseButtonIngameImage;
    /// <summary>
    /// Accessory slot buttons. UpdateAccessoryArsenalButtons decides which are active and where
    /// they sit.
    /// </summary>
    public GameObject accessoryArsenal1;
    public GameObject accessoryArsenal2;
    public GameObject accessoryArsenal3;
    public GameObject accessoryArsenal4;
    public Image accessoryArsenal1image;
    public Image accessoryArsenal2image;
    public Image accessoryArsenal3image;
    public Image accessoryArsenal4image;
    /// <summary>
    /// Shown on slots that are not yet open; hidden on open slots.
    /// </summary>
    public GameObject accessoryArsenal1plus;
    public GameObject accessoryArsenal2plus;
    public GameObject accessoryArsenal3plus;
    public GameObject accessoryArsenal4plus;
    /// <summary>
    /// Slot values are store index + 1. A value of 0 appears only when LoadArsenals finds no saved
    /// value.
    /// </summary>
    public static int selectedAccessory1;
    public static int selectedAccessory2;
    public static int selectedAccessory3;
    public static int selectedAccessory4;
    /// <summary>
    /// Indexed by slot value, so store entry i shows sprite i + 1. Entry 0 is used only for slots
    /// holding 0.
    /// </summary>
    public List<Sprite> accessorySprites;
    /// <summary>
    /// Accessory slot thresholds. Like the weapon ones, they are compared with playerLevel + 1 and
    /// can be bypassed by purchase flags.
    /// </summary>
    public static int levelRequirementForSecondAccessory = 30;
    public static int levelRequirementForThirdAccessory = 60;
    public static int levelRequirementForFourthAccessory = 90;
    /// <summary>
    /// Child j is shown only when accessoryEnabledList[j] is 1.
    /// </summary>
    public GameObject accessoryWorldItems;
    public Color openedBackgroundColor;
    public Color hiddenBackgroundColor;
    public Color storeBackgroundGrey;
    public Color storeBackgroundDarkGrey;
    /// <summary>
    /// Counts active rows while UpdateBackgroundsUi runs, to alternate the row shading. It is reset
    /// at the start of each call.
    /// </summary>
    private int backgroundStoreColorHandler;
    /// <summary>
    /// Owned/purchase button pairs for the in-app store. After UpdateIapStore, exactly one button
    /// of each pair is active.
    /// </summary>
    public GameObject piggyBankPurchaseButton;
    public GameObject piggyBankOwnedButton;
    public GameObject xpTreePurchaseButton;
    public GameObject xpTreeOwnedButton;
    public GameObject weaponSlotPurchaseButton;
    public GameObject weaponSlotOwnedButton;
    public GameObject accessorySlotPurchaseButton;
    public GameObject accessorySlotOwnedButton;
    public GameObject safetyShirtPurchaseButton;
    public GameObject safetyShirtOwnedButton;
    public GameObject fitJorgPurchaseButton;
    public GameObject fitJorgOwnedButton;
    public Text piggyBankNameText;
    public Text piggyBankDescText;
    public Text piggyBankPriceText;
    public Text xpTreeNameText;
    public Text xpTreeDescText;
    public Text xpTreePriceText;
    /// <summary>
    /// Indexed by the number of consecutively bought xp tree tiers, from 0 up to 9.
    /// </summary>
    public List<Sprite> xpTreeSprites;
    public Image xpTreeImage;
    public Text weaponSlotNameText;
    public Text weaponSlotDescText;
    public Text weaponSlotPriceText;
    public Image weaponSlotIapStoreImage;
    /// <summary>
    /// Sprites for the weapon slot offer in the in-app store. The accessory slot offer uses the
    /// shield sprites the same way.
    /// </summary>
    public Sprite twoSwords;
    public Sprite threeSwords;
    public Sprite fourSwords;
    public Text accessorySlotNameText;
    public Text accessorySlotDescText;
    public Text accessorySlotPriceText;
    public Image accessorySlotIapStoreImage;
    public Sprite twoShields;
    public Sprite threeShields;
    public Sprite fourShields;
    public Text safetyShirtNameText;
    public Text safetyShirtDescText;
    public Text safetyShirtPriceText;
    public Text fitJorgNameText;
    public Text fitJorgDescText;
    public Text fitJorgPriceText;
    /// <summary>
    /// One character per background: '1' once that background has been seen as available, '0'
    /// otherwise. It is built by HandleUnlockedBackgrounds(true) and is not saved.
    /// </summary>
    private string backgroundsState = string.Empty;
    
    private void Awake ()
    {
        // Assigned before the save reads, so the instance is published even if a later step fails.
        WeaponManager.instance = this;
        // Creates or pads every save string before anything indexes into them.
        ReadSaves();
        // Indexes the WeaponPerks strings. If the key were absent, PlayerPrefs would return an
        // empty string and indexing it would throw, which is why ReadSaves must run first.
        BuildWeaponUserInterfaceList();
        // Takes the snapshot of available backgrounds that later calls with false compare against.
        HandleUnlockedBackgrounds(true);
    }

    /// <summary>
    /// Runs once from Awake. Each write below uses padding-only mode, so existing progress is kept
    /// and only missing keys or missing characters are filled in.
    /// </summary>
    private void ReadSaves ()
    {
        // Initialize WeaponOwnage SAVE
        WriteSaveString(true, "a", 0, "WeaponOwnage");

        // Initialize WeaponLevelUp save
        WriteSaveString(true, "a", 0, "WeaponPerks1");
        // Perk strings 2 and 3 are created the same way as perk string 1, one character per
        // weapon.
        WriteSaveString(true, "a", 0, "WeaponPerks2");
        WriteSaveString(true, "a", 0, "WeaponPerks3");

        // Initialize AccessorySave save
        WriteAccessorySaveString(true, "a", 0, "AccessorySave");

        // Runs before UpdateAccessoryEnables, which marks world items from the accessory slot
        // values that LoadArsenals just read.
        LoadArsenals();
        UpdateAccessoryEnables();
    }

    // Called by Upgrade Buttons Through Inspector
    public void UpgradePerk (int perkNumber)
    {
        // The clicked button's grandparent is the weapon row, so its sibling index is the weapon
        // index. This only works while the button sits exactly two levels below a child of
        // weaponUiHolder.
        int weaponIndex = EventSystem.current.currentSelectedGameObject.transform.parent.parent.GetSiblingIndex();
        int currentLevel = RequestWeaponPerkLevel(weaponIndex, perkNumber);
        string saveString = "WeaponPerks" + perkNumber;
        // The price grows with both perk level and weapon position. For weapon index 2 at level 3,
        // the cost is (3 + 1) * (100 * 3) = 1200. BuildWeaponUserInterfaceList shows the same
        // formula, so the two must change together.
        int cost = ((currentLevel + 1) * (100 * (weaponIndex + 1)));
        // These upgrade-screen values are set before any check. They therefore reflect the last
        // pressed button even when the perk is maxed or unaffordable.
        GameManager.weaponChosenToUpgradeScreen = weaponIndex;
        GameManager.perkNumberChosenToUpgradeScreen = perkNumber;
        GameManager.perkLevelChosenToUpgradeScreen = currentLevel;

        // The cap is 10. At level 10 the method does nothing more, which matches the "max" label
        // that BuildWeaponUserInterfaceList shows once a level exceeds 9.
        if (currentLevel < 10)
        {
            string currentPerkName = string.Empty;

            // perkNumber 1, 2 or 3 selects the list that names this perk. Any other number leaves
            // the name empty.
            if (perkNumber == 1)
            {
                currentPerkName = perk1s[weaponIndex];
            }

            if (perkNumber == 2)
            {
                currentPerkName = perk2s[weaponIndex];
            }

            if (perkNumber == 3)
            {
                currentPerkName = perk3s[weaponIndex];
            }



            GameManager.perkTypeChosenToUpgradeScreen = currentPerkName;
            // The flag key is the perk name with a prefix. For example, a "Damage" perk gives
            // "hasUpgradedDamage". Every weapon with a perk of that type shares this one flag.
            string hasUpgradedPerkString = "hasUpgraded";
            hasUpgradedPerkString += currentPerkName;
            // Affordability is checked against the full cost. If the player cannot pay, only the
            // coin flash with false runs and nothing is saved or charged.
            if (GameManager.currency >= cost)
            {
                // The first successful upgrade also completes the upgrade tutorial step. The step
                // is stored in PlayerPrefs so it stays complete on later launches.
                if (GameManager.completedUpgradeAction == false)
                {
                    GameManager.instance.upgradeTipObject.SetActive(false);
                    GameManager.completedUpgradeAction = true;
                    PlayerPrefs.SetInt("completedUpgradeAction", 1);
                }

                GameManager.instance.CoinAdFlash(true);
                SoundManager.instance.UpgradeSound();
                // Currency is removed by passing a negative amount, before the new level is
                // written.
                GameManager.instance.ConsumeOrAddCurrency(-cost);
                // Writes level + 1 as a letter at this weapon's position. WriteSaveString keeps
                // the stored letter when it already maps to an equal or higher number, so this
                // path never lowers a level.
                WriteSaveString(false, DataManager.instance.AlphabetFromNumbre(currentLevel + 1), weaponIndex, saveString);
                // Rebuilds every row, so the new stat value, next price and total level appear at
                // once.
                BuildWeaponUserInterfaceList();

                // The tips screen opens only the first time a perk of this type is upgraded on any
                // weapon.
                if (PlayerPrefs.HasKey(hasUpgradedPerkString) == false)
                {
                    PlayerPrefs.SetInt(hasUpgradedPerkString, 1);
                    GameManager.instance.OpenUpgradeTips();
                }
            }
            else
            {
                GameManager.instance.CoinAdFlash(false);
            }
        }
    }

    /// <summary>
    /// Reads the character at the weapon's position in WeaponPerks1, 2 or 3 and converts it through
    /// DataManager. The string must be at least weaponIndex + 1 long. ReadSaves pads it to the
    /// child count of the first child of weaponsParent.
    /// </summary>
    public int RequestWeaponPerkLevel (int weaponIndex, int perkNumber)
    {
        string levelUpString = "WeaponPerks" + perkNumber;
        return DataManager.instance.IntFromAlphabet("" + PlayerPrefs.GetString(levelUpString)[weaponIndex]);
    }

    // Called By Weapon/Ammo Button Through Inspector
    public void SelectFlareGun()
    {
        // Hides all four slot markers and shows only the flare marker. The value 999 in both
        // static fields, also passed to SwitchWeapon, is the flare gun's value in this class.
        arsenal1selected.SetActive(false);
        arsenal2selected.SetActive(false);
        arsenal3selected.SetActive(false);
        arsenal4selected.SetActive(false);
        flareSelected.SetActive(true);
        WeaponManager.weaponInUse = 999;
        WeaponManager.weaponIndexInUse = 999;
        GameManager.instance.SwitchWeapon(999);
    }

    /// <summary>
    /// Each flag selects one group of four PlayerPrefs ints, keyed by names taken from DataManager
    /// fields. The set methods save only the group they changed.
    /// </summary>
    public void SaveArsenals (bool weapon, bool acce)
    {
        if (weapon == true)
        {
            PlayerPrefs.SetInt(DataManager.instance.weaponArsenal1funnyString, selectedWeapon1);
            PlayerPrefs.SetInt(DataManager.instance.weaponArsenal2funnyString, selectedWeapon2);
            PlayerPrefs.SetInt(DataManager.instance.weaponArsenal3funnyString, selectedWeapon3);
            PlayerPrefs.SetInt(DataManager.instance.weaponArsenal4funnyString, selectedWeapon4);
        }

        if (acce == true)
        {
            PlayerPrefs.SetInt(DataManager.instance.accessoryArsenal1funnyString, selectedAccessory1);
            PlayerPrefs.SetInt(DataManager.instance.accessoryArsenal2funnyString, selectedAccessory2);
            PlayerPrefs.SetInt(DataManager.instance.accessoryArsenal3funnyString, selectedAccessory3);
            PlayerPrefs.SetInt(DataManager.instance.accessoryArsenal4funnyString, selectedAccessory4);
        }
    }

    /// <summary>
    /// Reverses SaveArsenals. PlayerPrefs.GetInt returns 0 for a missing key, so on a first launch
    /// every weapon slot holds weapon 0 and every accessory slot holds value 0.
    /// </summary>
    public void LoadArsenals ()
    {
        selectedWeapon1 = PlayerPrefs.GetInt(DataManager.instance.weaponArsenal1funnyString);
        selectedWeapon2 = PlayerPrefs.GetInt(DataManager.instance.weaponArsenal2funnyString);
        selectedWeapon3 = PlayerPrefs.GetInt(DataManager.instance.weaponArsenal3funnyString);
        selectedWeapon4 = PlayerPrefs.GetInt(DataManager.instance.weaponArsenal4funnyString);
        selectedAccessory1 = PlayerPrefs.GetInt(DataManager.instance.accessoryArsenal1funnyString);
        selectedAccessory2 = PlayerPrefs.GetInt(DataManager.instance.accessoryArsenal2funnyString);
        selectedAccessory3 = PlayerPrefs.GetInt(DataManager.instance.accessoryArsenal3funnyString);
        selectedAccessory4 = PlayerPrefs.GetInt(DataManager.instance.accessoryArsenal4funnyString);
        // Must come after the loads, because it indexes the sprite lists with the slot values just
        // read.
        UpdateArsenalVisuals();
    }

    /// <summary>
    /// For each of the eight slot images, this sets the sprite, sizes the rect to the texture's
    /// pixel size, then shrinks it to fit. The texture size is applied first because both Fix
    /// methods scale from the current sizeDelta.
    /// </summary>
    public void UpdateArsenalVisuals ()
    {
        // A saved weapon index outside weaponSprites throws here.
        arsenalWeapon1image.sprite = weaponSprites[selectedWeapon1];
        arsenalWeapon1image.rectTransform.sizeDelta = new Vector2(arsenalWeapon1image.sprite.texture.width, arsenalWeapon1image.sprite.texture.height);
        FixArsenalWeaponImages(arsenalWeapon1image);
        arsenalWeapon2image.sprite = weaponSprites[selectedWeapon2];
        arsenalWeapon2image.rectTransform.sizeDelta = new Vector2(arsenalWeapon2image.sprite.texture.width, arsenalWeapon2image.sprite.texture.height);
        FixArsenalWeaponImages(arsenalWeapon2image);
        arsenalWeapon3image.sprite = weaponSprites[selectedWeapon3];
        arsenalWeapon3image.rectTransform.sizeDelta = new Vector2(arsenalWeapon3image.sprite.texture.width, arsenalWeapon3image.sprite.texture.height);
        FixArsenalWeaponImages(arsenalWeapon3image);
        arsenalWeapon4image.sprite = weaponSprites[selectedWeapon4];
        arsenalWeapon4image.rectTransform.sizeDelta = new Vector2(arsenalWeapon4image.sprite.texture.width, arsenalWeapon4image.sprite.texture.height);
        FixArsenalWeaponImages(arsenalWeapon4image);
        // Accessory images go through FixArsenalButtonImages, which also normalizes height. Weapon
        // images only have their width capped.
        accessoryArsenal1image.sprite = accessorySprites[selectedAccessory1];
        accessoryArsenal1image.rectTransform.sizeDelta = new Vector2(accessoryArsenal1image.sprite.texture.width, accessoryArsenal1image.sprite.texture.height);
        FixArsenalButtonImages(accessoryArsenal1image);
        accessoryArsenal2image.sprite = accessorySprites[selectedAccessory2];
        accessoryArsenal2image.rectTransform.sizeDelta = new Vector2(accessoryArsenal2image.sprite.texture.width, accessoryArsenal2image.sprite.texture.height);
        FixArsenalButtonImages(accessoryArsenal2image);
        accessoryArsenal3image.sprite = accessorySprites[selectedAccessory3];
        accessoryArsenal3image.rectTransform.sizeDelta = new Vector2(accessoryArsenal3image.sprite.texture.width, accessoryArsenal3image.sprite.texture.height);
        FixArsenalButtonImages(accessoryArsenal3image);
        accessoryArsenal4image.sprite = accessorySprites[selectedAccessory4];
        accessoryArsenal4image.rectTransform.sizeDelta = new Vector2(accessoryArsenal4image.sprite.texture.width, accessoryArsenal4image.sprite.texture.height);
        FixArsenalButtonImages(accessoryArsenal4image);
    }

    // Called By Weapon/Ammo Button Through Inspector
    public void SetArsenalWeapon1()
    {
        // Nothing happens while the game over screen is active. Otherwise the same button edits
        // the loadout outside a run, or switches the weapon being fired during a run.
        if (GameManager.instance.gameOverScreen.activeInHierarchy == false)
        {
            if (!GameManager.gameOn)
            {
                // This is the same unlock rule as BuildWeaponUserInterfaceList, written as
                // playerLevel >= requirement - 1. Slot 1 itself has no level or purchase gate.
                if (GameManager.playerLevel >= weaponLevelRequirements[highlightedWeaponInStore] - 1)
                {
                    // Equipping store weapon 1 completes the equip-weapon tutorial step once and
                    // hides its tip.
                    if (highlightedWeaponInStore == 1)
                    {
                        if (GameManager.completedEquipWeaponAction == false)
                        {
                            GameManager.completedEquipWeaponAction = true;
                            PlayerPrefs.SetInt("completedEquipWeaponAction", 1);
                            GameManager.instance.equipWeaponTipObject.SetActive(false);
                        }
                    }

                    // If the highlighted weapon already sits in another slot, that slot takes slot
                    // 1's old weapon, so the two swap. For example, slots 0, 3, 5, 2 with weapon 5
                    // highlighted become 5, 3, 0, 2.
                    if (selectedWeapon2 == highlightedWeaponInStore)
                    {
                        selectedWeapon2 = selectedWeapon1;
                    }

                    if (selectedWeapon3 == highlightedWeaponInStore)
                    {
                        selectedWeapon3 = selectedWeapon1;
                    }

                    if (selectedWeapon4 == highlightedWeaponInStore)
                    {
                        selectedWeapon4 = selectedWeapon1;
                    }

                    // All four images are redrawn, because the swap may have changed any of the
                    // other slots.
                    selectedWeapon1 = highlightedWeaponInStore;
                    arsenalWeapon1image.sprite = weaponSprites[selectedWeapon1];
                    arsenalWeapon1image.rectTransform.sizeDelta = new Vector2(arsenalWeapon1image.sprite.texture.width, arsenalWeapon1image.sprite.texture.height);
                    FixArsenalWeaponImages(arsenalWeapon1image);
                    arsenalWeapon2image.sprite = weaponSprites[selectedWeapon2];
                    arsenalWeapon2image.rectTransform.sizeDelta = new Vector2(arsenalWeapon2image.sprite.texture.width, arsenalWeapon2image.sprite.texture.height);
                    FixArsenalWeaponImages(arsenalWeapon2image);
                    arsenalWeapon3image.sprite = weaponSprites[selectedWeapon3];
                    arsenalWeapon3image.rectTransform.sizeDelta = new Vector2(arsenalWeapon3image.sprite.texture.width, arsenalWeapon3image.sprite.texture.height);
                    FixArsenalWeaponImages(arsenalWeapon3image);
                    arsenalWeapon4image.sprite = weaponSprites[selectedWeapon4];
                    arsenalWeapon4image.rectTransform.sizeDelta = new Vector2(arsenalWeapon4image.sprite.texture.width, arsenalWeapon4image.sprite.texture.height);
                    FixArsenalWeaponImages(arsenalWeapon4image);
                    // Only the weapon group is saved; the accessory keys are left untouched.
                    SaveArsenals(true, false);
                }
            }
            else
            {
                // During a run a slot can be picked only while at least one of the four slots
                // still has ammo. If all four are at zero, the tap is ignored.
                if (GameManager.instance.weapon1ammoAmount != 0 || GameManager.instance.weapon2ammoAmount != 0 || GameManager.instance.weapon3ammoAmount != 0 || GameManager.instance.weapon4ammoAmount != 0)
                {
                    arsenal1selected.SetActive(true);
                    arsenal2selected.SetActive(false);
                    arsenal3selected.SetActive(false);
                    arsenal4selected.SetActive(false);
                    flareSelected.SetActive(false);
                    // weaponInUse gets the slot number and weaponIndexInUse the weapon in it.
                    // SwitchWeapon receives the slot number.
                    WeaponManager.weaponInUse = 1;
                    WeaponManager.weaponIndexInUse = selectedWeapon1;
                    GameManager.instance.SwitchWeapon(1);
                }
            }
        }
    }

    // Called By Weapon/Ammo Button Through Inspector
    public void SetArsenalWeapon2()
    {
        // Same flow as SetArsenalWeapon1, with a slot gate in front of the loadout edit.
        if (GameManager.instance.gameOverScreen.activeInHierarchy == false)
        {
            if (!GameManager.gameOn)
            {
                // Slot 2 opens when playerLevel + 1 reaches 15 or after it has been bought.
                // Otherwise the tap opens the weapon slot purchase screen.
                if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot2 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1)
                {
                    if (GameManager.playerLevel >= weaponLevelRequirements[highlightedWeaponInStore] - 1)
                    {
                        // Same swap rule as slot 1: whichever slot held the highlighted weapon
                        // receives slot 2's old weapon.
                        if (selectedWeapon1 == highlightedWeaponInStore)
                        {
                            selectedWeapon1 = selectedWeapon2;
                        }

                        if (selectedWeapon3 == highlightedWeaponInStore)
                        {
                            selectedWeapon3 = selectedWeapon2;
                        }

                        if (selectedWeapon4 == highlightedWeaponInStore)
                        {
                            selectedWeapon4 = selectedWeapon2;
                        }
                        
                        selectedWeapon2 = highlightedWeaponInStore;
                        arsenalWeapon1image.sprite = weaponSprites[selectedWeapon1];
                        arsenalWeapon1image.rectTransform.sizeDelta = new Vector2(arsenalWeapon1image.sprite.texture.width, arsenalWeapon1image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon1image);
                        arsenalWeapon2image.sprite = weaponSprites[selectedWeapon2];
                        arsenalWeapon2image.rectTransform.sizeDelta = new Vector2(arsenalWeapon2image.sprite.texture.width, arsenalWeapon2image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon2image);
                        arsenalWeapon3image.sprite = weaponSprites[selectedWeapon3];
                        arsenalWeapon3image.rectTransform.sizeDelta = new Vector2(arsenalWeapon3image.sprite.texture.width, arsenalWeapon3image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon3image);
                        arsenalWeapon4image.sprite = weaponSprites[selectedWeapon4];
                        arsenalWeapon4image.rectTransform.sizeDelta = new Vector2(arsenalWeapon4image.sprite.texture.width, arsenalWeapon4image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon4image);
                        SaveArsenals(true, false);
                    }
                }
                else
                {
                    // Reached only outside a run while the slot is closed. An open slot with an
                    // unmet weapon requirement does nothing instead.
                    GameManager.instance.OpenPurchaseScreen("WeaponSlot");
                }
            }


            else
            {
                // During a run the slot gate above is not checked, only the shared ammo condition.
                if (GameManager.instance.weapon1ammoAmount != 0 || GameManager.instance.weapon2ammoAmount != 0 || GameManager.instance.weapon3ammoAmount != 0 || GameManager.instance.weapon4ammoAmount != 0)
                {
                    arsenal1selected.SetActive(false);
                    arsenal2selected.SetActive(true);
                    arsenal3selected.SetActive(false);
                    arsenal4selected.SetActive(false);
                    flareSelected.SetActive(false);
                    WeaponManager.weaponInUse = 2;
                    WeaponManager.weaponIndexInUse = selectedWeapon2;
                    GameManager.instance.SwitchWeapon(2);
                }
            }
        }
    }

    // Called By Weapon/Ammo Button Through Inspector
    public void SetArsenalWeapon3()
    {
       // Mirrors SetArsenalWeapon2 for slot 3, gated by level 45 or the third-slot purchase.
       if (GameManager.instance.gameOverScreen.activeInHierarchy == false)
        {
            if (!GameManager.gameOn)
            {
                if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1)
                {
                    if (GameManager.playerLevel >= weaponLevelRequirements[highlightedWeaponInStore] - 1)
                    {
                        // Swap rule as in the other slots, with slot 3's old weapon moving out.
                        if (selectedWeapon1 == highlightedWeaponInStore)
                        {
                            selectedWeapon1 = selectedWeapon3;
                        }

                        if (selectedWeapon2 == highlightedWeaponInStore)
                        {
                            selectedWeapon2 = selectedWeapon3;
                        }

                        if (selectedWeapon4 == highlightedWeaponInStore)
                        {
                            selectedWeapon4 = selectedWeapon3;
                        }

                        selectedWeapon3 = highlightedWeaponInStore;
                        arsenalWeapon1image.sprite = weaponSprites[selectedWeapon1];
                        arsenalWeapon1image.rectTransform.sizeDelta = new Vector2(arsenalWeapon1image.sprite.texture.width, arsenalWeapon1image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon1image);
                        arsenalWeapon2image.sprite = weaponSprites[selectedWeapon2];
                        arsenalWeapon2image.rectTransform.sizeDelta = new Vector2(arsenalWeapon2image.sprite.texture.width, arsenalWeapon2image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon2image);
                        arsenalWeapon3image.sprite = weaponSprites[selectedWeapon3];
                        arsenalWeapon3image.rectTransform.sizeDelta = new Vector2(arsenalWeapon3image.sprite.texture.width, arsenalWeapon3image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon3image);
                        arsenalWeapon4image.sprite = weaponSprites[selectedWeapon4];
                        arsenalWeapon4image.rectTransform.sizeDelta = new Vector2(arsenalWeapon4image.sprite.texture.width, arsenalWeapon4image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon4image);
                        SaveArsenals(true, false);
                    }
                }
                else
                {
                    // A closed third slot sends the player to the same weapon slot purchase
                    // screen.
                    GameManager.instance.OpenPurchaseScreen("WeaponSlot");
                }
            }
            else
            {
                // Same ammo condition as the other slots, checked across all four ammo counts.
                if (GameManager.instance.weapon1ammoAmount != 0 || GameManager.instance.weapon2ammoAmount != 0 || GameManager.instance.weapon3ammoAmount != 0 || GameManager.instance.weapon4ammoAmount != 0)
                {
                    arsenal1selected.SetActive(false);
                    arsenal2selected.SetActive(false);
                    arsenal3selected.SetActive(true);
                    arsenal4selected.SetActive(false);
                    flareSelected.SetActive(false);
                    WeaponManager.weaponInUse = 3;
                    WeaponManager.weaponIndexInUse = selectedWeapon3;
                    GameManager.instance.SwitchWeapon(3);
                }
            }
        }
    }

    // Called By Weapon/Ammo Button Through Inspector
    public void SetArsenalWeapon4()
    {
        // Mirrors SetArsenalWeapon2 for slot 4, gated by level 75 or the fourth-slot purchase.
        if (GameManager.instance.gameOverScreen.activeInHierarchy == false)
        {
            if (!GameManager.gameOn)
            {
                if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1)
                {
                    if (GameManager.playerLevel >= weaponLevelRequirements[highlightedWeaponInStore] - 1)
                    {
                        // Swap rule as in the other slots, with slot 4's old weapon moving out.
                        if (selectedWeapon1 == highlightedWeaponInStore)
                        {
                            selectedWeapon1 = selectedWeapon4;
                        }

                        if (selectedWeapon2 == highlightedWeaponInStore)
                        {
                            selectedWeapon2 = selectedWeapon4;
                        }

                        if (selectedWeapon3 == highlightedWeaponInStore)
                        {
                            selectedWeapon3 = selectedWeapon4;
                        }

                        selectedWeapon4 = highlightedWeaponInStore;
                        arsenalWeapon1image.sprite = weaponSprites[selectedWeapon1];
                        arsenalWeapon1image.rectTransform.sizeDelta = new Vector2(arsenalWeapon1image.sprite.texture.width, arsenalWeapon1image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon1image);
                        arsenalWeapon2image.sprite = weaponSprites[selectedWeapon2];
                        arsenalWeapon2image.rectTransform.sizeDelta = new Vector2(arsenalWeapon2image.sprite.texture.width, arsenalWeapon2image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon2image);
                        arsenalWeapon3image.sprite = weaponSprites[selectedWeapon3];
                        arsenalWeapon3image.rectTransform.sizeDelta = new Vector2(arsenalWeapon3image.sprite.texture.width, arsenalWeapon3image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon3image);
                        arsenalWeapon4image.sprite = weaponSprites[selectedWeapon4];
                        arsenalWeapon4image.rectTransform.sizeDelta = new Vector2(arsenalWeapon4image.sprite.texture.width, arsenalWeapon4image.sprite.texture.height);
                        FixArsenalWeaponImages(arsenalWeapon4image);
                        SaveArsenals(true, false);
                    }
                }
                else
                {
                    // A closed fourth slot opens the weapon slot purchase screen.
                    GameManager.instance.OpenPurchaseScreen("WeaponSlot");
                }
            }
            else
            {
                // Same ammo condition as the other slots.
                if (GameManager.instance.weapon1ammoAmount != 0 || GameManager.instance.weapon2ammoAmount != 0 || GameManager.instance.weapon3ammoAmount != 0 || GameManager.instance.weapon4ammoAmount != 0)
                {
                    arsenal1selected.SetActive(false);
                    arsenal2selected.SetActive(false);
                    arsenal3selected.SetActive(false);
                    arsenal4selected.SetActive(true);
                    flareSelected.SetActive(false);
                    WeaponManager.weaponInUse = 4;
                    WeaponManager.weaponIndexInUse = selectedWeapon4;
                    GameManager.instance.SwitchWeapon(4);
                }
            }
        }
    }

    /// <summary>
    /// Recomputes the perk levels that apply to each equipped weapon. All 24 fields are cleared
    /// first, so a perk type a weapon lacks ends at zero instead of keeping an earlier weapon's
    /// value.
    /// </summary>
    public void UpdateArsenalBonuses ()
    {
        selectedWeapon1AmmoBonus = 0;
        selectedWeapon1CritBonus = 0;
        selectedWeapon1PowerBonus = 0;
        selectedWeapon1FireRateBonus = 0;
        selectedWeapon1PiercingBonus = 0;
        selectedWeapon1TrapDamageBonus = 0;
        selectedWeapon2AmmoBonus = 0;
        selectedWeapon2CritBonus = 0;
        selectedWeapon2PowerBonus = 0;
        selectedWeapon2FireRateBonus = 0;
        selectedWeapon2PiercingBonus = 0;
        selectedWeapon2TrapDamageBonus = 0;
        selectedWeapon3AmmoBonus = 0;
        selectedWeapon3CritBonus = 0;
        selectedWeapon3PowerBonus = 0;
        selectedWeapon3FireRateBonus = 0;
        selectedWeapon3PiercingBonus = 0;
        selectedWeapon3TrapDamageBonus = 0;
        selectedWeapon4AmmoBonus = 0;
        selectedWeapon4CritBonus = 0;
        selectedWeapon4PowerBonus = 0;
        selectedWeapon4FireRateBonus = 0;
        selectedWeapon4PiercingBonus = 0;
        selectedWeapon4TrapDamageBonus = 0;
        // The three perk levels of the weapon in slot 1 are read first, from its position in each
        // WeaponPerks string.
        int weapon1Perk1Level = RequestWeaponPerkLevel(selectedWeapon1, 1);
        int weapon1Perk2Level = RequestWeaponPerkLevel(selectedWeapon1, 2);
        int weapon1Perk3Level = RequestWeaponPerkLevel(selectedWeapon1, 3);

        // Each perk's type name picks which bonus field receives that perk's level. The bonus is
        // the raw level, not the stat built from the base and increase lists.
        if (perk1s[selectedWeapon1] == "Ammo")
        {
            selectedWeapon1AmmoBonus = weapon1Perk1Level;
        }

        if (perk1s[selectedWeapon1] == "Critical")
        {
            selectedWeapon1CritBonus = weapon1Perk1Level;
        }

        if (perk1s[selectedWeapon1] == "Damage")
        {
            selectedWeapon1PowerBonus = weapon1Perk1Level;
        }

        if (perk1s[selectedWeapon1] == "FireRate")
        {
            selectedWeapon1FireRateBonus = weapon1Perk1Level;
        }

        if (perk1s[selectedWeapon1] == "Piercing")
        {
            selectedWeapon1PiercingBonus = weapon1Perk1Level;
        }

        if (perk1s[selectedWeapon1] == "TrapDamage")
        {
            selectedWeapon1TrapDamageBonus = weapon1Perk1Level;
        }

        // Perk 2 is checked after perk 1, and perk 3 after perk 2. If two perks of one weapon
        // share a type, the higher perk number's level replaces the earlier one instead of adding
        // to it.
        if (perk2s[selectedWeapon1] == "Ammo")
        {
            selectedWeapon1AmmoBonus = weapon1Perk2Level;
        }

        if (perk2s[selectedWeapon1] == "Critical")
        {
            selectedWeapon1CritBonus = weapon1Perk2Level;
        }

        if (perk2s[selectedWeapon1] == "Damage")
        {
            selectedWeapon1PowerBonus = weapon1Perk2Level;
        }

        if (perk2s[selectedWeapon1] == "FireRate")
        {
            selectedWeapon1FireRateBonus = weapon1Perk2Level;
        }

        if (perk2s[selectedWeapon1] == "Piercing")
        {
            selectedWeapon1PiercingBonus = weapon1Perk2Level;
        }

        if (perk2s[selectedWeapon1] == "TrapDamage")
        {
            selectedWeapon1TrapDamageBonus = weapon1Perk2Level;
        }

        // Perk 3 is the last mapping for slot 1.
        if (perk3s[selectedWeapon1] == "Ammo")
        {
            selectedWeapon1AmmoBonus = weapon1Perk3Level;
        }

        if (perk3s[selectedWeapon1] == "Critical")
        {
            selectedWeapon1CritBonus = weapon1Perk3Level;
        }

        if (perk3s[selectedWeapon1] == "Damage")
        {
            selectedWeapon1PowerBonus = weapon1Perk3Level;
        }

        if (perk3s[selectedWeapon1] == "FireRate")
        {
            selectedWeapon1FireRateBonus = weapon1Perk3Level;
        }

        if (perk3s[selectedWeapon1] == "Piercing")
        {
            selectedWeapon1PiercingBonus = weapon1Perk3Level;
        }

        if (perk3s[selectedWeapon1] == "TrapDamage")
        {
            selectedWeapon1TrapDamageBonus = weapon1Perk3Level;
        }

        // Slot 2 repeats the same mapping from its own weapon's perk levels.
        int weapon2Perk1Level = RequestWeaponPerkLevel(selectedWeapon2, 1);
        int weapon2Perk2Level = RequestWeaponPerkLevel(selectedWeapon2, 2);
        int weapon2Perk3Level = RequestWeaponPerkLevel(selectedWeapon2, 3);

        if (perk1s[selectedWeapon2] == "Ammo")
        {
            selectedWeapon2AmmoBonus = weapon2Perk1Level;
        }

        if (perk1s[selectedWeapon2] == "Critical")
        {
            selectedWeapon2CritBonus = weapon2Perk1Level;
        }

        if (perk1s[selectedWeapon2] == "Damage")
        {
            selectedWeapon2PowerBonus = weapon2Perk1Level;
        }

        if (perk1s[selectedWeapon2] == "FireRate")
        {
            selectedWeapon2FireRateBonus = weapon2Perk1Level;
        }

        if (perk1s[selectedWeapon2] == "Piercing")
        {
            selectedWeapon2PiercingBonus = weapon2Perk1Level;
        }

        if (perk1s[selectedWeapon2] == "TrapDamage")
        {
            selectedWeapon2TrapDamageBonus = weapon2Perk1Level;
        }

        if (perk2s[selectedWeapon2] == "Ammo")
        {
            selectedWeapon2AmmoBonus = weapon2Perk2Level;
        }

        if (perk2s[selectedWeapon2] == "Critical")
        {
            selectedWeapon2CritBonus = weapon2Perk2Level;
        }

        if (perk2s[selectedWeapon2] == "Damage")
        {
            selectedWeapon2PowerBonus = weapon2Perk2Level;
        }

        if (perk2s[selectedWeapon2] == "FireRate")
        {
            selectedWeapon2FireRateBonus = weapon2Perk2Level;
        }

        if (perk2s[selectedWeapon2] == "Piercing")
        {
            selectedWeapon2PiercingBonus = weapon2Perk2Level;
        }

        if (perk2s[selectedWeapon2] == "TrapDamage")
        {
            selectedWeapon2TrapDamageBonus = weapon2Perk2Level;
        }

        if (perk3s[selectedWeapon2] == "Ammo")
        {
            selectedWeapon2AmmoBonus = weapon2Perk3Level;
        }

        if (perk3s[selectedWeapon2] == "Critical")
        {
            selectedWeapon2CritBonus = weapon2Perk3Level;
        }

        if (perk3s[selectedWeapon2] == "Damage")
        {
            selectedWeapon2PowerBonus = weapon2Perk3Level;
        }

        if (perk3s[selectedWeapon2] == "FireRate")
        {
            selectedWeapon2FireRateBonus = weapon2Perk3Level;
        }

        if (perk3s[selectedWeapon2] == "Piercing")
        {
            selectedWeapon2PiercingBonus = weapon2Perk3Level;
        }

        if (perk3s[selectedWeapon2] == "TrapDamage")
        {
            selectedWeapon2TrapDamageBonus = weapon2Perk3Level;
        }

        // Slot 3 repeats the same mapping.
        int weapon3Perk1Level = RequestWeaponPerkLevel(selectedWeapon3, 1);
        int weapon3Perk2Level = RequestWeaponPerkLevel(selectedWeapon3, 2);
        int weapon3Perk3Level = RequestWeaponPerkLevel(selectedWeapon3, 3);

        if (perk1s[selectedWeapon3] == "Ammo")
        {
            selectedWeapon3AmmoBonus = weapon3Perk1Level;
        }

        if (perk1s[selectedWeapon3] == "Critical")
        {
            selectedWeapon3CritBonus = weapon3Perk1Level;
        }

        if (perk1s[selectedWeapon3] == "Damage")
        {
            selectedWeapon3PowerBonus = weapon3Perk1Level;
        }

        if (perk1s[selectedWeapon3] == "FireRate")
        {
            selectedWeapon3FireRateBonus = weapon3Perk1Level;
        }

        if (perk1s[selectedWeapon3] == "Piercing")
        {
            selectedWeapon3PiercingBonus = weapon3Perk1Level;
        }

        if (perk1s[selectedWeapon3] == "TrapDamage")
        {
            selectedWeapon3TrapDamageBonus = weapon3Perk1Level;
        }

        if (perk2s[selectedWeapon3] == "Ammo")
        {
            selectedWeapon3AmmoBonus = weapon3Perk2Level;
        }

        if (perk2s[selectedWeapon3] == "Critical")
        {
            selectedWeapon3CritBonus = weapon3Perk2Level;
        }

        if (perk2s[selectedWeapon3] == "Damage")
        {
            selectedWeapon3PowerBonus = weapon3Perk2Level;
        }

        if (perk2s[selectedWeapon3] == "FireRate")
        {
            selectedWeapon3FireRateBonus = weapon3Perk2Level;
        }

        if (perk2s[selectedWeapon3] == "Piercing")
        {
            selectedWeapon3PiercingBonus = weapon3Perk2Level;
        }

        if (perk2s[selectedWeapon3] == "TrapDamage")
        {
            selectedWeapon3TrapDamageBonus = weapon3Perk2Level;
        }

        if (perk3s[selectedWeapon3] == "Ammo")
        {
            selectedWeapon3AmmoBonus = weapon3Perk3Level;
        }

        if (perk3s[selectedWeapon3] == "Critical")
        {
            selectedWeapon3CritBonus = weapon3Perk3Level;
        }

        if (perk3s[selectedWeapon3] == "Damage")
        {
            selectedWeapon3PowerBonus = weapon3Perk3Level;
        }

        if (perk3s[selectedWeapon3] == "FireRate")
        {
            selectedWeapon3FireRateBonus = weapon3Perk3Level;
        }

        if (perk3s[selectedWeapon3] == "Piercing")
        {
            selectedWeapon3PiercingBonus = weapon3Perk3Level;
        }

        if (perk3s[selectedWeapon3] == "TrapDamage")
        {
            selectedWeapon3TrapDamageBonus = weapon3Perk3Level;
        }

        // Slot 4 repeats the same mapping; with this step, all four slots have been processed.
        int weapon4Perk1Level = RequestWeaponPerkLevel(selectedWeapon4, 1);
        int weapon4Perk2Level = RequestWeaponPerkLevel(selectedWeapon4, 2);
        int weapon4Perk3Level = RequestWeaponPerkLevel(selectedWeapon4, 3);

        if (perk1s[selectedWeapon4] == "Ammo")
        {
            selectedWeapon4AmmoBonus = weapon4Perk1Level;
        }

        if (perk1s[selectedWeapon4] == "Critical")
        {
            selectedWeapon4CritBonus = weapon4Perk1Level;
        }

        if (perk1s[selectedWeapon4] == "Damage")
        {
            selectedWeapon4PowerBonus = weapon4Perk1Level;
        }

        if (perk1s[selectedWeapon4] == "FireRate")
        {
            selectedWeapon4FireRateBonus = weapon4Perk1Level;
        }

        if (perk1s[selectedWeapon4] == "Piercing")
        {
            selectedWeapon4PiercingBonus = weapon4Perk1Level;
        }

        if (perk1s[selectedWeapon4] == "TrapDamage")
        {
            selectedWeapon4TrapDamageBonus = weapon4Perk1Level;
        }

        if (perk2s[selectedWeapon4] == "Ammo")
        {
            selectedWeapon4AmmoBonus = weapon4Perk2Level;
        }

        if (perk2s[selectedWeapon4] == "Critical")
        {
            selectedWeapon4CritBonus = weapon4Perk2Level;
        }

        if (perk2s[selectedWeapon4] == "Damage")
        {
            selectedWeapon4PowerBonus = weapon4Perk2Level;
        }

        if (perk2s[selectedWeapon4] == "FireRate")
        {
            selectedWeapon4FireRateBonus = weapon4Perk2Level;
        }

        if (perk2s[selectedWeapon4] == "Piercing")
        {
            selectedWeapon4PiercingBonus = weapon4Perk2Level;
        }

        if (perk2s[selectedWeapon4] == "TrapDamage")
        {
            selectedWeapon4TrapDamageBonus = weapon4Perk2Level;
        }

        if (perk3s[selectedWeapon4] == "Ammo")
        {
            selectedWeapon4AmmoBonus = weapon4Perk3Level;
        }

        if (perk3s[selectedWeapon4] == "Critical")
        {
            selectedWeapon4CritBonus = weapon4Perk3Level;
        }

        if (perk3s[selectedWeapon4] == "Damage")
        {
            selectedWeapon4PowerBonus = weapon4Perk3Level;
        }

        if (perk3s[selectedWeapon4] == "FireRate")
        {
            selectedWeapon4FireRateBonus = weapon4Perk3Level;
        }

        if (perk3s[selectedWeapon4] == "Piercing")
        {
            selectedWeapon4PiercingBonus = weapon4Perk3Level;
        }

        if (perk3s[selectedWeapon4] == "TrapDamage")
        {
            selectedWeapon4TrapDamageBonus = weapon4Perk3Level;
        }
    }

    /// <summary>
    /// Returns a time amount built from how often the wave at this index was cleared, plus a part
    /// that grows with the wave number.
    /// </summary>
    public float CheckWaveTimeSaver (int wave)
    {
        float result = 0;

        // If there is no saved character at index wave, the clear-count part stays 0 and only the
        // wave part below counts.
        if (PlayerPrefs.HasKey("WaveSave") == true && PlayerPrefs.GetString("WaveSave").Length > wave)
        {
            int timesCleared = DataManager.instance.IntFromAlphabet("" + PlayerPrefs.GetString("WaveSave")[wave]);
            // The per-clear rate is 0.04, replaced by 0.1, 0.08 or 0.06 while GameManager's
            // current wave is 1, 2 or 3. For example, 3 clears during current wave 2 give 0.08 * 3
            // = 0.24.
            result = 0.04f * timesCleared;

            if (GameManager.instance.currentWave == 1)
            {
                result = 0.1f * timesCleared;
            }

            if (GameManager.instance.currentWave == 2)
            {
                result = 0.08f * timesCleared;
            }

            if (GameManager.instance.currentWave == 3)
            {
                result = 0.06f * timesCleared;
            }
        }
        
        // Adds 0.01 per wave number, capped at 0.2 from wave 20 onward. Continuing the example
        // with wave 5: 0.24 + 0.05 = 0.29.
        float timePassed = 0.01f * wave;

        if (timePassed > 0.2f)
        {
            timePassed = 0.2f;
        }

        result += timePassed;

        return result;
    }

    // Called By Wave Wise time saver system to increment string[wave] number
    public void WriteWaveString (int wave)
    {
        // GetString returns an empty string for a missing key, so the first call builds the string
        // from nothing.
        string currentstring = PlayerPrefs.GetString("WaveSave");
        string newString = currentstring;

        // When the string is shorter than wave, exactly one "a" is appended, however far short it
        // is. A later call for the same wave then finds the character and increments it. For
        // example, length 4 and wave 5 gives length 5, and the next call for wave 5 raises index
        // 4.
        if (currentstring.Length < wave)
        {
            newString += "a";

            // The first time a wave listed in accessoryWaveRequirements is reached, this shows the
            // accessories notification and child 3 of that accessory's store row, and records
            // which accessory it was for this game.
            if (accessoryWaveRequirements.Contains(wave))
            {
                GameManager.instance.accessoriesNotification.SetActive(true);
                accessoryUiHolder.transform.GetChild(accessoryWaveRequirements.IndexOf(wave)).transform.GetChild(3).gameObject.SetActive(true);
                GameManager.unlockedAccessoryThisGame = accessoryWaveRequirements.IndexOf(wave);
            }
        }
        else
        {
            // wave is one-based here, so wave 1 is index 0.
            string currentLetter = currentstring[wave - 1].ToString();
            int numberVersion = DataManager.instance.IntFromAlphabet(currentLetter);

            // The count stops at 20; further clears leave the character unchanged.
            if (numberVersion < 20)
            {
                int nextNumberVersion = numberVersion + 1;
                var sb = new System.Text.StringBuilder(newString);
                // AlphabetFromNumbre must return a one-character string, or Char.Parse throws.
                sb[wave - 1] = System.Char.Parse(DataManager.instance.AlphabetFromNumbre(nextNumberVersion));
                newString = sb.ToString();
            }
        }

        PlayerPrefs.SetString("WaveSave", newString);
    }

    // Called By Write Save Methods Through Itself
    public void WriteSaveString (bool addOnlyNewZeros, string newState, int weaponIndex, string saveType)
    {
        // Stays null when the key is missing, which is how the loaded and default paths are told
        // apart below.
        string savedString = null;
        string ownageString = string.Empty;

        if (PlayerPrefs.HasKey(saveType) == true) // WeaponOwnage - WeaponPerks var ise
        {
            savedString = PlayerPrefs.GetString(saveType);
        }
        else // ilklendirme = ilk acilis anlari icin
        {
             // First-time default: one character per child of the first child of weaponsParent. In
             // WeaponOwnage the weapon at sibling index 0 gets "b" and the rest get "a"; the perk
             // strings are all "a".
             foreach (Transform child in GameManager.instance.weaponsParent.transform.GetChild(0).transform)
             {
                if (child.transform.GetSiblingIndex() == 0 && saveType == "WeaponOwnage")
                {
                    ownageString += "b";
                }
                else
                {
                    ownageString += "a";
                }
            }
        }

        // A loaded string replaces the default.
        if (savedString != null)
        {
            ownageString = savedString;
        }

        // If more weapons exist than saved characters, the string is padded with "a". Existing
        // entries keep their values, and a longer string is never trimmed.
        if (GameManager.instance.weaponsParent.transform.GetChild(0).transform.childCount > ownageString.Length)
        {
            int differenceCount = GameManager.instance.weaponsParent.transform.GetChild(0).transform.childCount - ownageString.Length;

            for (int i = 0; i < differenceCount; i++)
            {
                ownageString += "a";
            }
        }

        // With addOnlyNewZeros true, the call only creates or pads the string; that is how
        // ReadSaves uses it.
        if (addOnlyNewZeros == false)
        {
            // weaponIndex must be below the padded length, or this indexing throws.
            string previousWeaponSave = ownageString[weaponIndex].ToString();

            // Keeps whichever of the stored and new letters maps to the larger number through
            // IntFromAlphabet. Writes can raise an entry but never lower it: a stored level 4
            // stays when level 2 is written.
            if (DataManager.instance.IntFromAlphabet(previousWeaponSave) >= DataManager.instance.IntFromAlphabet(newState))
            {
                newState = previousWeaponSave;
            }

            var sb = new System.Text.StringBuilder(ownageString);
            // newState must be exactly one character for Char.Parse.
            sb[weaponIndex] = System.Char.Parse(newState);
            ownageString = sb.ToString();
        }
        
        // Always written back, even in padding-only mode, so the key exists afterwards.
        PlayerPrefs.SetString(saveType, ownageString);
    }

    /// <summary>
    /// Same create, pad and raise-only write as WriteSaveString, but sized by the children of
    /// accessoryUiHolder. Every default character is "a", so no accessory starts unlocked.
    /// </summary>
    public void WriteAccessorySaveString (bool addOnlyNewZeros, string newState, int accessoryIndex, string saveType)
    {
        string savedString = null;
        string ownageString = string.Empty;

        if (PlayerPrefs.HasKey(saveType) == true)
        {
            savedString = PlayerPrefs.GetString(saveType);
        }
        else // ilklendirme = ilk acilis anlari icin
        {
             // One "a" per accessory row on first launch.
             foreach (Transform child in accessoryUiHolder.transform)
             {
                ownageString += "a";
            }
        }

        if (savedString != null)
        {
            ownageString = savedString;
        }

        // New accessory rows get "a" appended, while saved unlocks are kept.
        if (accessoryUiHolder.transform.childCount > ownageString.Length)
        {
            int differenceCount = accessoryUiHolder.transform.childCount - ownageString.Length;

            for (int i = 0; i < differenceCount; i++)
            {
                ownageString += "a";
            }
        }

        if (addOnlyNewZeros == false)
        {
            string previousAccessorySave = ownageString[accessoryIndex].ToString();

            // Raise-only, as with weapons. UpdateAccessoryUi writes "b" through this path when a
            // wave record is met.
            if (DataManager.instance.IntFromAlphabet(previousAccessorySave) >= DataManager.instance.IntFromAlphabet(newState))
            {
                newState = previousAccessorySave;
            }

            var sb = new System.Text.StringBuilder(ownageString);
            sb[accessoryIndex] = System.Char.Parse(newState);
            ownageString = sb.ToString();
        }
        
        PlayerPrefs.SetString(saveType, ownageString);
    }

    // Called By Run To Update Weapon Buttons Through ItSelf
    public void BuildWeaponUserInterfaceList ()
    {
        // Each row's sibling index is the weapon index for all per-weapon lists, so those lists
        // need at least as many entries as there are rows.
        foreach (Transform child in weaponUiHolder.transform)
        {
            int weaponIndex = child.transform.GetSiblingIndex();

            // Unlocked rows show child 1 and hide child 2; locked rows do the opposite.
            if (GameManager.playerLevel + 1 >= weaponLevelRequirements[weaponIndex]) // Bu silah Acik ise
            {
                child.transform.GetChild(1).gameObject.SetActive(true); // Silah Bilgilerini Acar
                child.transform.GetChild(2).gameObject.SetActive(false); // Silah Kilitli Bilgisini Kapatir

                int perk1Level = RequestWeaponPerkLevel(weaponIndex, 1);
                string perk1BonusText = string.Empty;

                // Stat text is base + level * increase for the perk's type, with "%" added for
                // critical. For example, a crit base of 5, an increase of 2 and level 3 show
                // "11%".
                if (perk1s[weaponIndex] == "Critical")
                {
                    perk1BonusText = ((weaponCritBases[weaponIndex] + (perk1Level * weaponCritIncreaseByLevel[weaponIndex])).ToString()) + "%";
                }

                if (perk1s[weaponIndex] == "Damage")
                {
                    perk1BonusText = (weaponPowerBases[weaponIndex] + (perk1Level * weaponPowerIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk1s[weaponIndex] == "Piercing")
                {
                    perk1BonusText = (weaponPiercingBases[weaponIndex] + (perk1Level * weaponPiercingIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk1s[weaponIndex] == "Ammo")
                {
                    perk1BonusText = (weaponAmmoBases[weaponIndex] + (perk1Level * weaponAmmoIncreaseByLevel[weaponIndex])).ToString();
                }

                // Fire rate counts down. A base of 1.0, a decrease of 0.05 and level 4 show 0.8,
                // formatted by float ToString and followed by "s".
                if (perk1s[weaponIndex] == "FireRate")
                {
                    perk1BonusText = ((weaponFireRateBases[weaponIndex] - (perk1Level * weaponFireRateDecreaseByLevel[weaponIndex])).ToString()) + "s";
                }

                if (perk1s[weaponIndex] == "TrapDamage")
                {
                    perk1BonusText = (weaponTrapDamageBases[weaponIndex] + (perk1Level * weaponTrapDamageIncreaseByLevel[weaponIndex])).ToString();
                }

                child.transform.GetChild(1).GetChild(4).GetChild(0).GetChild(0).GetComponent<Text>().text = perk1BonusText; // Silah Ozelligi olarak yaziyor
                // Same price formula as UpgradePerk, so the label matches what a tap charges.
                string perk1Cost = (((perk1Level + 1) * (100 * (weaponIndex + 1))) + string.Empty);

                // Level 10, the cap UpgradePerk enforces, shows "max" instead of a price.
                if (perk1Level > 9) // Silah Ozelligi 10dan buyuk ise Seviye atlatmayi engeller
                {
                    perk1Cost = "max";
                }

                child.transform.GetChild(1).GetChild(4).GetChild(2).GetComponent<Text>().text = perk1Cost + string.Empty; // Upgrade Fiyatini yaziyor

                // Perk 2 repeats the same steps and writes into child 5 of the stats panel.
                int perk2Level = RequestWeaponPerkLevel(weaponIndex, 2);
                string perk2BonusText = string.Empty;

                if (perk2s[weaponIndex] == "Critical")
                {
                    perk2BonusText = ((weaponCritBases[weaponIndex] + (perk2Level * weaponCritIncreaseByLevel[weaponIndex])).ToString()) + "%";
                }

                if (perk2s[weaponIndex] == "Damage")
                {
                    perk2BonusText = (weaponPowerBases[weaponIndex] + (perk2Level * weaponPowerIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk2s[weaponIndex] == "Piercing")
                {
                    perk2BonusText = (weaponPiercingBases[weaponIndex] + (perk2Level * weaponPiercingIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk2s[weaponIndex] == "Ammo")
                {
                    perk2BonusText = (weaponAmmoBases[weaponIndex] + (perk2Level * weaponAmmoIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk2s[weaponIndex] == "FireRate")
                {
                    perk2BonusText = ((weaponFireRateBases[weaponIndex] - (perk2Level * weaponFireRateDecreaseByLevel[weaponIndex])).ToString()) + "s";
                }

                if (perk2s[weaponIndex] == "TrapDamage")
                {
                    perk2BonusText = (weaponTrapDamageBases[weaponIndex] + (perk2Level * weaponTrapDamageIncreaseByLevel[weaponIndex])).ToString();
                }

                child.transform.GetChild(1).GetChild(5).GetChild(0).GetChild(0).GetComponent<Text>().text = perk2BonusText; // Silah Ozelligi olarak yaziyor
                string perk2Cost = (((perk2Level + 1) * (100 * (weaponIndex + 1))) + string.Empty);

                if (perk2Level > 9) // silah ozelligi 10dan buyuk ise seviye atlatmayi engeller
                {
                    perk2Cost = "max";
                }

                child.transform.GetChild(1).GetChild(5).GetChild(2).GetComponent<Text>().text = perk2Cost + string.Empty; // Upgrade Fiyatini yaziyor

                // Perk 3 repeats the same steps and writes into child 6.
                int perk3Level = RequestWeaponPerkLevel(weaponIndex, 3);
                string perk3BonusText = string.Empty;

                if (perk3s[weaponIndex] == "Critical")
                {
                    perk3BonusText = ((weaponCritBases[weaponIndex] + (perk3Level * weaponCritIncreaseByLevel[weaponIndex])).ToString()) + "%";
                }

                if (perk3s[weaponIndex] == "Damage")
                {
                    perk3BonusText = (weaponPowerBases[weaponIndex] + (perk3Level * weaponPowerIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk3s[weaponIndex] == "Piercing")
                {
                    perk3BonusText = (weaponPiercingBases[weaponIndex] + (perk3Level * weaponPiercingIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk3s[weaponIndex] == "Ammo")
                {
                    perk3BonusText = (weaponAmmoBases[weaponIndex] + (perk3Level * weaponAmmoIncreaseByLevel[weaponIndex])).ToString();
                }

                if (perk3s[weaponIndex] == "FireRate")
                {
                    perk3BonusText = ((weaponFireRateBases[weaponIndex] - (perk3Level * weaponFireRateDecreaseByLevel[weaponIndex])).ToString()) + "s";
                }

                if (perk3s[weaponIndex] == "TrapDamage")
                {
                    perk3BonusText = (weaponTrapDamageBases[weaponIndex] + (perk3Level * weaponTrapDamageIncreaseByLevel[weaponIndex])).ToString();
                }

                child.transform.GetChild(1).GetChild(6).GetChild(0).GetChild(0).GetComponent<Text>().text = perk3BonusText; // Silah Ozelligi olarak yaziyor
                string perk3Cost = (((perk3Level + 1) * (100 * (weaponIndex + 1))) + string.Empty);

                if (perk3Level > 9) // silah ozelligi 10dan buyuk ise seviye atlatmayi engeller
                {
                    perk3Cost = "max";
                }

                child.transform.GetChild(1).GetChild(6).GetChild(2).GetComponent<Text>().text = perk3Cost + string.Empty; // Upgrade Fiyatini yaziyor

                // The total level is the sum of the three perk levels, from 0 to 30 under the cap
                // of 10 each.
                child.transform.GetChild(1).GetChild(1).GetComponent<Text>().text = Translator.instance.LevelCaps() + " " + (perk1Level + perk2Level + perk3Level) + string.Empty; //level indicatoru yaziyor
                child.transform.GetChild(1).GetChild(3).GetComponent<Text>().text = Translator.instance.GetWeaponName(weaponIndex); // Silah Ismi
            }
            else
            {
                // Locked row: the stats panel is hidden, and the requirement and localized lock
                // texts are shown.
                child.transform.GetChild(1).gameObject.SetActive(false);
                child.transform.GetChild(2).gameObject.SetActive(true);
                // Shows the raw requirement number, which the check above compares against
                // playerLevel + 1.
                child.transform.GetChild(2).GetChild(3).GetChild(1).GetComponent<Text>().text = weaponLevelRequirements[weaponIndex] + string.Empty;
                child.transform.GetChild(2).GetChild(3).GetChild(0).GetComponent<Text>().text = Translator.instance.UnlockedAtLevel();
                child.transform.GetChild(2).GetChild(2).GetComponent<Text>().text = Translator.instance.Locked();
            }
        }

        // Every rebuild also refreshes the arsenal animator in menu mode.
        UpdateArsenalButtonAvailability(false, false);
    }

    /// <summary>
    /// Tints every arsenal button for the screen named by colorId. An unrecognized id changes
    /// nothing.
    /// </summary>
    public void UpdateArsenalButtonColors(string colorId)
    {
        // "End" also hides every selection marker, before the tint loop runs.
        if (colorId == "End")
        {
            arsenal1selected.SetActive(false);
            arsenal2selected.SetActive(false);
            arsenal3selected.SetActive(false);
            arsenal4selected.SetActive(false);
            flareSelected.SetActive(false);
        }

        foreach (Image entry in arsenalButtonImages)
        {
            if (colorId == "Black")
            {
                entry.color = arsenalButtonBlack;
            }

            // "Brown" first sets the inspector brown, then replaces it with the selected world's
            // color from WorldManager. It also tints the flare and pause buttons, once per loop
            // entry.
            if (colorId == "Brown")
            {
                entry.color = arsenalButtonBrown;
                entry.color = WorldManager.Instance.uiButtonColorsToWorlds[WorldManager.selectedBackgroundNumber];
                flareButtonIngameImage.color = WorldManager.Instance.uiButtonColorsToWorlds[WorldManager.selectedBackgroundNumber];
                pauseButtonIngameImage.color = WorldManager.Instance.uiButtonColorsToWorlds[WorldManager.selectedBackgroundNumber];
            }

            if (colorId == "Grey")
            {
                entry.color = arsenalButtonGrey;
            }

            if (colorId == "End")
            {
                entry.color = arsenalButtonEndScreen;
            }
        }
    }

    // Called By ItSelf
    public void UpdateArsenalButtonAvailability (bool ingame, bool endScreen)
    {
        // State is written several times and only the last write counts. The tens digit is the
        // number of open weapon slots; the units digit is 1 during a run or on the end screen, 0
        // otherwise. For example, playerLevel 49 in the menu opens slots 2 and 3 but not 4, so the
        // final state is 30.
        if (ingame == true)
        {
            arsenalsAnimator.SetInteger("State", 11);
        }
        else
        {
            arsenalsAnimator.SetInteger("State", 10);
        }

        // endScreen forces the units digit to 1 even when ingame is false.
        if (endScreen == true)
        {
            arsenalsAnimator.SetInteger("State", 11);
        }

        // Each slot uses the same level-or-purchase rule as the SetArsenalWeapon methods. Slots
        // are checked independently, so a bought fourth slot alone ends at 40 or 41.
        if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot2 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1)
        {
            if (ingame == true)
            {
                arsenalsAnimator.SetInteger("State", 21);
            }
            else
            {
                arsenalsAnimator.SetInteger("State", 20);
            }

            if (endScreen == true)
            {
                arsenalsAnimator.SetInteger("State", 21);
            }
        }

        if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1)
        {
            if (ingame == true)
            {
                arsenalsAnimator.SetInteger("State", 31);
            }
            else
            {
                arsenalsAnimator.SetInteger("State", 30);
            }

            if (endScreen == true)
            {
                arsenalsAnimator.SetInteger("State", 31);
            }
        }

        if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1)
        {
            if (ingame == true)
            {
                arsenalsAnimator.SetInteger("State", 41);
            }
            else
            {
                arsenalsAnimator.SetInteger("State", 40);
            }

            if (endScreen == true)
            {
                arsenalsAnimator.SetInteger("State", 41);
            }
        }
    }

    /// <summary>
    /// Selects the highlighted background only if DataManager reports its requirement as met;
    /// otherwise the tap does nothing.
    /// </summary>
    public void SwitchBackground ()
    {
        if (DataManager.instance.CheckBackgroundAvailability(backgroundStoreUiHolder.transform.GetChild(highlightedBackgroundItemInStore).GetComponent<WeaponElementScript>().backgroundRequirementString, backgroundStoreUiHolder.transform.GetChild(highlightedBackgroundItemInStore).GetComponent<WeaponElementScript>().backgroundRequirementAmount) == true)
        {
            WorldManager.selectedBackgroundNumber = highlightedBackgroundItemInStore;
            // Saved so the choice persists after the game closes.
            PlayerPrefs.SetInt("selectedBackground", WorldManager.selectedBackgroundNumber);
            // Sets State 1 on the animator nested inside the selected row.
            backgroundStoreUiHolder.transform.GetChild(highlightedBackgroundItemInStore).GetChild(1).GetChild(3).GetChild(1).GetChild(0).GetComponent<Animator>().SetInteger("State", 1);
        }
    }

    /// <summary>
    /// Two modes share backgroundsState. true records the current availability of each background;
    /// false finds backgrounds that became available since that record.
    /// </summary>
    public void HandleUnlockedBackgrounds(bool spawn)
    {
        // Spawn mode appends to backgroundsState without clearing it. Awake makes the one call.
        if (spawn == true)
        {
            foreach (Transform child in backgroundStoreUiHolder.transform)
            {
                if (DataManager.instance.CheckBackgroundAvailability(child.GetComponent<WeaponElementScript>().backgroundRequirementString, child.GetComponent<WeaponElementScript>().backgroundRequirementAmount) == true)
                {
                    backgroundsState += "1";
                }
                else
                {
                    backgroundsState += "0";
                }
            }
        }
        else
        {
            int unlockedCount = 0;

            foreach (Transform child in backgroundStoreUiHolder.transform)
            {
                // A background counts as new only when it is available now and still '0' in the
                // record. It is then set to '1', so each one is reported once until the next Awake
                // rebuilds the record.
                if (DataManager.instance.CheckBackgroundAvailability(child.GetComponent<WeaponElementScript>().backgroundRequirementString, child.GetComponent<WeaponElementScript>().backgroundRequirementAmount) == true && backgroundsState[child.GetSiblingIndex()] == '0')
                {
                    // Shows child 2 of each newly found background row.
                    child.GetChild(2).gameObject.SetActive(true);
                    unlockedCount += 1;
                    var sb = new System.Text.StringBuilder(backgroundsState);
                    sb[child.GetSiblingIndex()] = '1';
                    backgroundsState = sb.ToString();
                }
            }
        
            // The notification shows how many backgrounds were newly found. With none found, it is
            // left as it was.
            if (unlockedCount > 0)
            {
                GameManager.instance.backgroundsNotification.SetActive(true);
                GameManager.instance.backgroundsNotification.transform.GetChild(0).GetComponent<Text>().text = unlockedCount + string.Empty;
            }
        }

        
    }

    /// <summary>
    /// Redraws every background row with alternating shading, then either the open view with name
    /// and challenge text or the locked view with hint and "???".
    /// </summary>
    public void UpdateBackgroundsUi()
    {
        backgroundStoreColorHandler = 0;

        foreach (Transform background in backgroundStoreUiHolder.transform)
        {
            bool fullFill = false;

            // Shading follows a counter of active rows rather than sibling index, so hidden rows
            // do not break the alternation. With rows 0 and 2 active and row 1 hidden, row 0 gets
            // dark grey and rows 1 and 2 see counter 1 and get grey.
            if (backgroundStoreColorHandler % 2 == 0 || background.GetSiblingIndex() == 0)
            {
                background.GetChild(0).GetComponent<Image>().color = storeBackgroundDarkGrey;
            }
            else
            {
                background.GetChild(0).GetComponent<Image>().color = storeBackgroundGrey;
            }

            if (background.gameObject.activeInHierarchy == true)
            {
                backgroundStoreColorHandler += 1;
            }

            // Availability comes from the same DataManager check that SwitchBackground uses.
            if (DataManager.instance.CheckBackgroundAvailability(background.GetComponent<WeaponElementScript>().backgroundRequirementString, background.GetComponent<WeaponElementScript>().backgroundRequirementAmount) == true)
            {
                fullFill = true;
            }

            if (fullFill == true)
            {
                background.GetChild(1).GetChild(4).GetComponent<Text>().text = string.Empty;
                background.GetChild(1).GetChild(1).GetComponent<Text>().text = Translator.instance.GetBackgroundName(background.GetSiblingIndex());
                background.GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text = Translator.instance.GenerateChallengeText(background.GetComponent<WeaponElementScript>().backgroundRequirementString, background.GetComponent<WeaponElementScript>().backgroundRequirementAmount);
                background.GetChild(1).GetChild(0).GetComponent<Image>().color = openedBackgroundColor;
                // Open rows hide child 0 and show child 1 under child 3; locked rows do the
                // reverse.
                background.GetChild(1).GetChild(3).GetChild(0).gameObject.SetActive(false);
                background.GetChild(1).GetChild(3).GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                background.GetChild(1).GetChild(3).GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = Translator.instance.Hint();
                background.GetChild(1).GetChild(4).GetComponent<Text>().text = Translator.instance.Locked();
                background.GetChild(1).GetChild(1).GetComponent<Text>().text = string.Empty;
                background.GetChild(1).GetChild(2).GetChild(0).GetComponent<Text>().text = "???";
                background.GetChild(1).GetChild(0).GetComponent<Image>().color = hiddenBackgroundColor;
                background.GetChild(1).GetChild(3).GetChild(0).gameObject.SetActive(true);
                background.GetChild(1).GetChild(3).GetChild(1).gameObject.SetActive(false);
                // Sets State 1 on the highlighted row's animator, whichever locked row the loop is
                // on.
                backgroundStoreUiHolder.transform.GetChild(highlightedBackgroundItemInStore).GetChild(1).GetChild(3).GetChild(1).GetChild(0).GetComponent<Animator>().SetInteger("State", 1);
            }
        }
    }

    /// <summary>
    /// Redraws the accessory rows and saves unlocks reached through the wave record.
    /// </summary>
    public void UpdateAccessoryUi()
    {
        foreach (Transform accessory in accessoryUiHolder.transform)
        {
            bool fullFill = false;
            // "b" at the row's index in AccessorySave marks the accessory as unlocked.
            if (PlayerPrefs.GetString("AccessorySave")[accessory.GetSiblingIndex()].ToString() == "b")
            {
                fullFill = true;
            }
            else if (GameManager.waveRecord - 1 >= accessoryWaveRequirements[accessory.GetSiblingIndex()])
            {
                // A wave record past the requirement unlocks it and saves "b", so it stays
                // unlocked. With the record minus one compared, a requirement of 10 is met once
                // waveRecord is 11.
                WriteAccessorySaveString(false, "b", accessory.GetSiblingIndex(), "AccessorySave");
                fullFill = true;
            }

            if (fullFill == true)
            {
                accessory.GetChild(1).gameObject.SetActive(true);
                accessory.GetChild(2).gameObject.SetActive(false);
                accessory.GetChild(1).GetChild(2).GetComponent<Text>().text = Translator.instance.GetAcceName(accessory.GetSiblingIndex());
            }
            else
            {
                accessory.GetChild(1).gameObject.SetActive(false);
                accessory.GetChild(2).gameObject.SetActive(true);
                accessory.GetChild(2).GetChild(3).GetChild(1).GetComponent<Text>().text = accessoryWaveRequirements[accessory.GetSiblingIndex()] + string.Empty;
                accessory.GetChild(2).GetChild(3).GetChild(0).GetComponent<Text>().text = Translator.instance.CompleteWave();
                accessory.GetChild(2).GetChild(1).GetComponent<Text>().text = Translator.instance.Locked();
            }

            // The description text is set for every row, locked or not.
            accessory.GetChild(1).GetChild(3).GetChild(0).GetComponent<Text>().text = Translator.instance.GetAcceDesc(accessory.GetSiblingIndex());
        }

        // Slot buttons are refreshed last, after any unlocks written above.
        UpdateAccessoryArsenalButtons();
    }

    /// <summary>
    /// Lays out the accessory slot buttons by how many slots are open, using level 30, 60 and 90 or
    /// purchase flags. Images show only on open slots, and plus markers on slots not yet open.
    /// </summary>
    public void UpdateAccessoryArsenalButtons()
    {
        // The third and fourth slot checks are nested inside this one, so they count only once the
        // second slot is open.
        if (GameManager.playerLevel + 1 >= levelRequirementForSecondAccessory || PlayerPrefs.GetInt("hasPurchasedSecondAccessorySlot") == 1)
        {
            accessoryArsenal1.SetActive(true);
            accessoryArsenal2.SetActive(true);
            accessoryArsenal3.SetActive(true);
            accessoryArsenal4.SetActive(false);
            // Three buttons sit at x -150, 0 and 150, all at y 90.
            accessoryArsenal1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150f,90f);
            accessoryArsenal2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0,90f);
            accessoryArsenal3.GetComponent<RectTransform>().anchoredPosition = new Vector2(150f,90f);
            accessoryArsenal1plus.SetActive(false);
            accessoryArsenal2plus.SetActive(false);
            accessoryArsenal3plus.SetActive(true);
            accessoryArsenal4plus.SetActive(true);
            accessoryArsenal1image.gameObject.SetActive(true);
            accessoryArsenal2image.gameObject.SetActive(true);
            accessoryArsenal3image.gameObject.SetActive(false);
            accessoryArsenal4image.gameObject.SetActive(false);

            if (GameManager.playerLevel + 1 >= levelRequirementForThirdAccessory || PlayerPrefs.GetInt("hasPurchasedThirdAccessorySlot") == 1)
            {
                // All four open: four buttons at x -210, -70, 70 and 210, with every image shown
                // and no plus markers.
                if (GameManager.playerLevel + 1 >= levelRequirementForFourthAccessory || PlayerPrefs.GetInt("hasPurchasedFourthAccessorySlot") == 1)
                {
                    accessoryArsenal1.SetActive(true);
                    accessoryArsenal2.SetActive(true);
                    accessoryArsenal3.SetActive(true);
                    accessoryArsenal4.SetActive(true);
                    accessoryArsenal1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-210f,90f);
                    accessoryArsenal2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-70f,90f);
                    accessoryArsenal3.GetComponent<RectTransform>().anchoredPosition = new Vector2(70f,90f);
                    accessoryArsenal4.GetComponent<RectTransform>().anchoredPosition = new Vector2(210f,90f);
                    accessoryArsenal1plus.SetActive(false);
                    accessoryArsenal2plus.SetActive(false);
                    accessoryArsenal3plus.SetActive(false);
                    accessoryArsenal4plus.SetActive(false);
                    accessoryArsenal1image.gameObject.SetActive(true);
                    accessoryArsenal2image.gameObject.SetActive(true);
                    accessoryArsenal3image.gameObject.SetActive(true);
                    accessoryArsenal4image.gameObject.SetActive(true);
                }
                else
                {
                    // Third open but fourth not: all four buttons are still placed, the fourth
                    // showing a plus and no image.
                    accessoryArsenal1.SetActive(true);
                    accessoryArsenal2.SetActive(true);
                    accessoryArsenal3.SetActive(true);
                    accessoryArsenal4.SetActive(true);
                    accessoryArsenal1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-210f,90f);
                    accessoryArsenal2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-70f,90f);
                    accessoryArsenal3.GetComponent<RectTransform>().anchoredPosition = new Vector2(70f,90f);
                    accessoryArsenal4.GetComponent<RectTransform>().anchoredPosition = new Vector2(210f,90f);
                    accessoryArsenal1plus.SetActive(false);
                    accessoryArsenal2plus.SetActive(false);
                    accessoryArsenal3plus.SetActive(false);
                    accessoryArsenal4plus.SetActive(true);
                    accessoryArsenal1image.gameObject.SetActive(true);
                    accessoryArsenal2image.gameObject.SetActive(true);
                    accessoryArsenal3image.gameObject.SetActive(true);
                    accessoryArsenal4image.gameObject.SetActive(false);
                }
            }
            else
            {
                // Only the second slot open: three buttons, the third showing a plus.
                accessoryArsenal1.SetActive(true);
                accessoryArsenal2.SetActive(true);
                accessoryArsenal3.SetActive(true);
                accessoryArsenal4.SetActive(false);
                accessoryArsenal1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-150f,90f);
                accessoryArsenal2.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f,90f);
                accessoryArsenal3.GetComponent<RectTransform>().anchoredPosition = new Vector2(150f,90f);
                accessoryArsenal1plus.SetActive(false);
                accessoryArsenal2plus.SetActive(false);
                accessoryArsenal3plus.SetActive(true);
                accessoryArsenal4plus.SetActive(true);
                accessoryArsenal1image.gameObject.SetActive(true);
                accessoryArsenal2image.gameObject.SetActive(true);
                accessoryArsenal3image.gameObject.SetActive(false);
                accessoryArsenal4image.gameObject.SetActive(false);
            }
        }
        else
        {
            // No slot beyond the first: two buttons at x -90 and 90, the second showing a plus.
            accessoryArsenal1.SetActive(true);
            accessoryArsenal2.SetActive(true);
            accessoryArsenal3.SetActive(false);
            accessoryArsenal4.SetActive(false);
            accessoryArsenal1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-90f,90f);
            accessoryArsenal2.GetComponent<RectTransform>().anchoredPosition = new Vector2(90f,90f);
            accessoryArsenal1plus.SetActive(false);
            accessoryArsenal2plus.SetActive(true);
            accessoryArsenal3plus.SetActive(true);
            accessoryArsenal4plus.SetActive(true);
            accessoryArsenal1image.gameObject.SetActive(true);
            accessoryArsenal2image.gameObject.SetActive(false);
            accessoryArsenal3image.gameObject.SetActive(false);
            accessoryArsenal4image.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the highlighted store accessory into slot 1 outside a run, if it is unlocked. Slot 1
    /// has no level or purchase gate.
    /// </summary>
    public void SetAccessoryArsenal1()
    {
        if (!GameManager.gameOn)
        {
            // Unlocked means "b" at the store index in AccessorySave.
            if (PlayerPrefs.GetString("AccessorySave")[highlightedAccessoryInStore].ToString() == "b")
            {
                // Equipping store accessory 0 completes the equip-item tutorial step once and
                // hides its tip.
                if (highlightedAccessoryInStore == 0)
                {
                    if (GameManager.completedEquipItemAction == false)
                    {
                        GameManager.completedEquipItemAction = true;
                        PlayerPrefs.SetInt("completedEquipItemAction", 1);
                        GameManager.instance.equipItemTipObject.SetActive(false);
                    }
                }

                // Slot values are store index + 1, so the comparison adds 1. The swap works as for
                // weapons: slots 2, 0, 4, 0 with store entry 3 (value 4) highlighted become 4, 0,
                // 2, 0.
                if (selectedAccessory2 == highlightedAccessoryInStore + 1)
                {
                    selectedAccessory2 = selectedAccessory1;
                }

                if (selectedAccessory3 == highlightedAccessoryInStore + 1)
                {
                    selectedAccessory3 = selectedAccessory1;
                }

                if (selectedAccessory4 == highlightedAccessoryInStore + 1)
                {
                    selectedAccessory4 = selectedAccessory1;
                }

                selectedAccessory1 = highlightedAccessoryInStore + 1;
                accessoryArsenal1image.sprite = accessorySprites[selectedAccessory1];
                accessoryArsenal1image.rectTransform.sizeDelta = new Vector2(accessoryArsenal1image.sprite.texture.width, accessoryArsenal1image.sprite.texture.height);
                FixArsenalButtonImages(accessoryArsenal1image);
                accessoryArsenal2image.sprite = accessorySprites[selectedAccessory2];
                accessoryArsenal2image.rectTransform.sizeDelta = new Vector2(accessoryArsenal2image.sprite.texture.width, accessoryArsenal2image.sprite.texture.height);
                FixArsenalButtonImages(accessoryArsenal2image);
                accessoryArsenal3image.sprite = accessorySprites[selectedAccessory3];
                accessoryArsenal3image.rectTransform.sizeDelta = new Vector2(accessoryArsenal3image.sprite.texture.width, accessoryArsenal3image.sprite.texture.height);
                FixArsenalButtonImages(accessoryArsenal3image);
                accessoryArsenal4image.sprite = accessorySprites[selectedAccessory4];
                accessoryArsenal4image.rectTransform.sizeDelta = new Vector2(accessoryArsenal4image.sprite.texture.width, accessoryArsenal4image.sprite.texture.height);
                FixArsenalButtonImages(accessoryArsenal4image);
                // Only the accessory group is saved.
                SaveArsenals(false, true);
            }
        }

        // Runs on every tap, even during a run or when nothing changed, to re-sync the world items
        // with the current slots.
        UpdateAccessoryEnables();
    }

    /// <summary>
    /// Same as slot 1, behind the second-slot gate. A closed slot opens the accessory slot purchase
    /// screen.
    /// </summary>
    public void SetAccessoryArsenal2()
    {
        if (!GameManager.gameOn)
        {
            if (GameManager.playerLevel + 1 >= levelRequirementForSecondAccessory || PlayerPrefs.GetInt("hasPurchasedSecondAccessorySlot") == 1)
            {
                if (PlayerPrefs.GetString("AccessorySave")[highlightedAccessoryInStore].ToString() == "b")
                {
                    if (highlightedAccessoryInStore == 0)
                    {
                        if (GameManager.completedEquipItemAction == false)
                        {
                            GameManager.completedEquipItemAction = true;
                            PlayerPrefs.SetInt("completedEquipItemAction", 1);
                            GameManager.instance.equipItemTipObject.SetActive(false);
                        }
                    }

                    // Swap rule with slot 2's old value moving out.
                    if (selectedAccessory1 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory1 = selectedAccessory2;
                    }

                    if (selectedAccessory3 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory3 = selectedAccessory2;
                    }

                    if (selectedAccessory4 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory4 = selectedAccessory2;
                    }

                    selectedAccessory2 = highlightedAccessoryInStore + 1;
                    accessoryArsenal1image.sprite = accessorySprites[selectedAccessory1];
                    accessoryArsenal1image.rectTransform.sizeDelta = new Vector2(accessoryArsenal1image.sprite.texture.width, accessoryArsenal1image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal1image);
                    accessoryArsenal2image.sprite = accessorySprites[selectedAccessory2];
                    accessoryArsenal2image.rectTransform.sizeDelta = new Vector2(accessoryArsenal2image.sprite.texture.width, accessoryArsenal2image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal2image);
                    accessoryArsenal3image.sprite = accessorySprites[selectedAccessory3];
                    accessoryArsenal3image.rectTransform.sizeDelta = new Vector2(accessoryArsenal3image.sprite.texture.width, accessoryArsenal3image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal3image);
                    accessoryArsenal4image.sprite = accessorySprites[selectedAccessory4];
                    accessoryArsenal4image.rectTransform.sizeDelta = new Vector2(accessoryArsenal4image.sprite.texture.width, accessoryArsenal4image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal4image);
                    SaveArsenals(false, true);
                }
            }
            else
            {
                // Reached only outside a run while the second slot is closed.
                GameManager.instance.OpenPurchaseScreen("AccessorySlot");
            }
        }

        UpdateAccessoryEnables();
    }

    /// <summary>
    /// Same as slot 2, gated by level 60 or the third-slot purchase.
    /// </summary>
    public void SetAccessoryArsenal3()
    {
        if (!GameManager.gameOn)
        {
            if (GameManager.playerLevel + 1 >= levelRequirementForThirdAccessory || PlayerPrefs.GetInt("hasPurchasedThirdAccessorySlot") == 1)
            {
                if (PlayerPrefs.GetString("AccessorySave")[highlightedAccessoryInStore].ToString() == "b")
                {
                    if (highlightedAccessoryInStore == 0)
                    {
                        if (GameManager.completedEquipItemAction == false)
                        {
                            GameManager.completedEquipItemAction = true;
                            PlayerPrefs.SetInt("completedEquipItemAction", 1);
                            GameManager.instance.equipItemTipObject.SetActive(false);
                        }
                    }

                    // Swap rule with slot 3's old value moving out.
                    if (selectedAccessory1 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory1 = selectedAccessory3;
                    }

                    if (selectedAccessory2 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory2 = selectedAccessory3;
                    }

                    if (selectedAccessory4 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory4 = selectedAccessory3;
                    }

                    selectedAccessory3 = highlightedAccessoryInStore + 1;
                    accessoryArsenal1image.sprite = accessorySprites[selectedAccessory1];
                    accessoryArsenal1image.rectTransform.sizeDelta = new Vector2(accessoryArsenal1image.sprite.texture.width, accessoryArsenal1image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal1image);
                    accessoryArsenal2image.sprite = accessorySprites[selectedAccessory2];
                    accessoryArsenal2image.rectTransform.sizeDelta = new Vector2(accessoryArsenal2image.sprite.texture.width, accessoryArsenal2image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal2image);
                    accessoryArsenal3image.sprite = accessorySprites[selectedAccessory3];
                    accessoryArsenal3image.rectTransform.sizeDelta = new Vector2(accessoryArsenal3image.sprite.texture.width, accessoryArsenal3image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal3image);
                    accessoryArsenal4image.sprite = accessorySprites[selectedAccessory4];
                    accessoryArsenal4image.rectTransform.sizeDelta = new Vector2(accessoryArsenal4image.sprite.texture.width, accessoryArsenal4image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal4image);
                    SaveArsenals(false, true);
                }
            }
            else
            {
                // A closed third slot opens the accessory slot purchase screen.
                GameManager.instance.OpenPurchaseScreen("AccessorySlot");
            }
        }

        UpdateAccessoryEnables();
    }

    /// <summary>
    /// Same as slot 2, gated by level 90 or the fourth-slot purchase.
    /// </summary>
    public void SetAccessoryArsenal4()
    {
        if (!GameManager.gameOn)
        {
            if (GameManager.playerLevel + 1 >= levelRequirementForFourthAccessory || PlayerPrefs.GetInt("hasPurchasedFourthAccessorySlot") == 1)
            {
                if (PlayerPrefs.GetString("AccessorySave")[highlightedAccessoryInStore].ToString() == "b")
                {
                    if (highlightedAccessoryInStore == 0)
                    {
                        if (GameManager.completedEquipItemAction == false)
                        {
                            GameManager.completedEquipItemAction = true;
                            PlayerPrefs.SetInt("completedEquipItemAction", 1);
                            GameManager.instance.equipItemTipObject.SetActive(false);
                        }
                    }

                    // Swap rule with slot 4's old value moving out.
                    if (selectedAccessory1 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory1 = selectedAccessory4;
                    }

                    if (selectedAccessory2 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory2 = selectedAccessory4;
                    }

                    if (selectedAccessory3 == highlightedAccessoryInStore + 1)
                    {
                        selectedAccessory3 = selectedAccessory4;
                    }

                    selectedAccessory4 = highlightedAccessoryInStore + 1;
                    accessoryArsenal1image.sprite = accessorySprites[selectedAccessory1];
                    accessoryArsenal1image.rectTransform.sizeDelta = new Vector2(accessoryArsenal1image.sprite.texture.width, accessoryArsenal1image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal1image);
                    accessoryArsenal2image.sprite = accessorySprites[selectedAccessory2];
                    accessoryArsenal2image.rectTransform.sizeDelta = new Vector2(accessoryArsenal2image.sprite.texture.width, accessoryArsenal2image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal2image);
                    accessoryArsenal3image.sprite = accessorySprites[selectedAccessory3];
                    accessoryArsenal3image.rectTransform.sizeDelta = new Vector2(accessoryArsenal3image.sprite.texture.width, accessoryArsenal3image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal3image);
                    accessoryArsenal4image.sprite = accessorySprites[selectedAccessory4];
                    accessoryArsenal4image.rectTransform.sizeDelta = new Vector2(accessoryArsenal4image.sprite.texture.width, accessoryArsenal4image.sprite.texture.height);
                    FixArsenalButtonImages(accessoryArsenal4image);
                    SaveArsenals(false, true);
                }
            }
            else
            {
                // A closed fourth slot opens the accessory slot purchase screen.
                GameManager.instance.OpenPurchaseScreen("AccessorySlot");
            }
        }

        UpdateAccessoryEnables();
    }

    /// <summary>
    /// Caps the width at 250 while keeping the aspect ratio; narrower images keep their size. For
    /// example, 500 by 100 becomes 250 by 50.
    /// </summary>
    public void FixArsenalWeaponImages(Image entry)
    {
        if (entry.rectTransform.sizeDelta.x > 250f)
        {
            float currentHeight = entry.rectTransform.sizeDelta.y;
            float currentWidth = entry.rectTransform.sizeDelta.x;
            float focusedWidth = 250f;
            float scaledHeight = currentHeight * (focusedWidth / currentWidth);
            entry.rectTransform.sizeDelta = new Vector2(focusedWidth, scaledHeight);
        }
    }

    /// <summary>
    /// Scales any height above 1 to exactly 230, up or down, then caps the width at 200, keeping
    /// the aspect ratio both times. For example, 400 by 100 becomes 920 by 230, then 200 by 50.
    /// </summary>
    public void FixArsenalButtonImages (Image entry)
    {
        if (entry.rectTransform.sizeDelta.y > 1)
        {
            float currentHeight = entry.rectTransform.sizeDelta.y;
            float currentWidth = entry.rectTransform.sizeDelta.x;
            float focusedHeight = 230f;
            float scaledWidth = currentWidth * (focusedHeight / currentHeight);
            entry.rectTransform.sizeDelta = new Vector2(scaledWidth, focusedHeight);
        }

        if (entry.rectTransform.sizeDelta.x > 200f)
        {
            float currentHeight = entry.rectTransform.sizeDelta.y;
            float currentWidth = entry.rectTransform.sizeDelta.x;
            float focusedWidth = 200f;
            float scaledHeight = currentHeight * (focusedWidth / currentWidth);
            entry.rectTransform.sizeDelta = new Vector2(focusedWidth, scaledHeight);
        }
    }

    public void UpdateAccessoryEnables ()
    {
        // All flags are cleared first, so accessories removed from slots are switched off.
        for (int i = 0; i < accessoryEnabledList.Count; i++)
        {
            accessoryEnabledList[i] = 0;
        }

        // Slot values index the list directly. An unset slot's 0 therefore sets flag 0, duplicate
        // values set the same flag, and a value at or beyond the list count throws.
        accessoryEnabledList[selectedAccessory1] = 1;
        accessoryEnabledList[selectedAccessory2] = 1;
        accessoryEnabledList[selectedAccessory3] = 1;
        accessoryEnabledList[selectedAccessory4] = 1;

        // All world items are hidden, then only the flagged ones are shown. Child j must exist for
        // every flagged j, or GetChild throws.
        foreach (Transform child in accessoryWorldItems.transform)
        {
            child.gameObject.SetActive(false);
        }

        for (int j = 0; j < accessoryEnabledList.Count; j++)
        {
            if (accessoryEnabledList[j] == 1)
            {
                accessoryWorldItems.transform.GetChild(j).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Refreshes the in-app store: localized names and descriptions, owned or purchase buttons, and
    /// prices read from GameManager.
    /// </summary>
    public void UpdateIapStore ()
    {
        piggyBankNameText.text = Translator.instance.PiggyBank();
        piggyBankDescText.text = Translator.instance.PiggyBankDesc();

        // Once bought, the owned button replaces the purchase button and no price is written.
        if (PlayerPrefs.GetInt("hasPurchasedPiggyBank") == 1)
        {
            piggyBankOwnedButton.SetActive(true);
            piggyBankPurchaseButton.SetActive(false);
        }
        else
        {
            piggyBankOwnedButton.SetActive(false);
            piggyBankPurchaseButton.SetActive(true);

            // Prices of 0.1 or less show "N/A" instead of a number.
            if (GameManager.piggyBankPriceFloat > 0.1f)
            {
                piggyBankPriceText.text = GameManager.piggyBankPriceFloat + string.Empty;
            }
            else
            {
                piggyBankPriceText.text = "N/A";
            }
        }

        // The purchase button is shown by default; only owning all ten tiers swaps it for the
        // owned button.
        xpTreePurchaseButton.SetActive(true);
        xpTreeOwnedButton.SetActive(false);

        // The tiers are nested, so only consecutive purchases from tier 1 count. The sprite index
        // equals that count, up to 9, and the description names the next tier. With tiers 1 to 3
        // and 5 bought but not 4, the sprite is 3 and the description is 4.
        if (PlayerPrefs.GetInt("hasPurchasedXpTree1") == 1)
        {
            xpTreeImage.sprite = xpTreeSprites[1];
            xpTreeNameText.text = Translator.instance.XpTreeName();
            xpTreeDescText.text = Translator.instance.XpTreeDesc(2);

            if (PlayerPrefs.GetInt("hasPurchasedXpTree2") == 1)
            {
                xpTreeImage.sprite = xpTreeSprites[2];
                xpTreeDescText.text = Translator.instance.XpTreeDesc(3);

                if (PlayerPrefs.GetInt("hasPurchasedXpTree3") == 1)
                {
                    xpTreeImage.sprite = xpTreeSprites[3];
                    xpTreeDescText.text = Translator.instance.XpTreeDesc(4);

                    if (PlayerPrefs.GetInt("hasPurchasedXpTree4") == 1)
                    {
                        xpTreeImage.sprite = xpTreeSprites[4];
                        xpTreeDescText.text = Translator.instance.XpTreeDesc(5);

                        if (PlayerPrefs.GetInt("hasPurchasedXpTree5") == 1)
                        {
                            xpTreeImage.sprite = xpTreeSprites[5];
                            xpTreeDescText.text = Translator.instance.XpTreeDesc(6);

                            if (PlayerPrefs.GetInt("hasPurchasedXpTree6") == 1)
                            {
                                xpTreeImage.sprite = xpTreeSprites[6];
                                xpTreeDescText.text = Translator.instance.XpTreeDesc(7);

                                if (PlayerPrefs.GetInt("hasPurchasedXpTree7") == 1)
                                {
                                    xpTreeImage.sprite = xpTreeSprites[7];
                                    xpTreeDescText.text = Translator.instance.XpTreeDesc(8);

                                    if (PlayerPrefs.GetInt("hasPurchasedXpTree8") == 1)
                                    {
                                        xpTreeImage.sprite = xpTreeSprites[8];
                                        xpTreeDescText.text = Translator.instance.XpTreeDesc(9);

                                        if (PlayerPrefs.GetInt("hasPurchasedXpTree9") == 1)
                                        {
                                            xpTreeImage.sprite = xpTreeSprites[9];
                                            xpTreeDescText.text = Translator.instance.XpTreeDesc(10);

                                            // After tier 10 the description stays at 10 and the
                                            // owned button is shown.
                                            if (PlayerPrefs.GetInt("hasPurchasedXpTree10") == 1)
                                            {
                                                xpTreeDescText.text = Translator.instance.XpTreeDesc(10);
                                                xpTreeOwnedButton.SetActive(true);
                                                xpTreePurchaseButton.SetActive(false);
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
        else
        {
            // No tier bought: sprite 0 and the tier 1 description.
            xpTreeNameText.text = Translator.instance.XpTreeName();
            xpTreeDescText.text = Translator.instance.XpTreeDesc(1);
            xpTreeImage.sprite = xpTreeSprites[0];
        }

        // Sized to the texture, then the height is capped at 180 with the aspect ratio kept. For
        // example, 120 by 360 becomes 60 by 180.
        xpTreeImage.rectTransform.sizeDelta = new Vector2(xpTreeImage.sprite.texture.width, xpTreeImage.sprite.texture.height);

        if (xpTreeImage.rectTransform.sizeDelta.y > 180f)
        {
            float currentHeight = xpTreeImage.rectTransform.sizeDelta.y;
            float currentWidth = xpTreeImage.rectTransform.sizeDelta.x;
            float focusedHeight = 180f;
            float scaledWidth = currentWidth * (focusedHeight / currentHeight);
            xpTreeImage.rectTransform.sizeDelta = new Vector2(scaledWidth, focusedHeight);
        }

        // The xp tree price is written even when the owned button is shown.
        if (GameManager.xpTreePriceFloat > 0.1f)
        {
            xpTreePriceText.text = GameManager.xpTreePriceFloat + string.Empty;
        }
        else
        {
            xpTreePriceText.text = "N/A";
        }

        fitJorgNameText.text = Translator.instance.FitJorg();
        fitJorgDescText.text = Translator.instance.FitJorgDesc();

        // Same owned-or-price pattern as the piggy bank.
        if (PlayerPrefs.GetInt("hasPurchasedFitJorg") == 1)
        {
            fitJorgOwnedButton.SetActive(true);
            fitJorgPurchaseButton.SetActive(false);
        }
        else
        {
            fitJorgOwnedButton.SetActive(false);
            fitJorgPurchaseButton.SetActive(true);

            if (GameManager.fitJorgPriceFloat > 0.1f)
            {
                fitJorgPriceText.text = GameManager.fitJorgPriceFloat + string.Empty;
            }
            else
            {
                fitJorgPriceText.text = "N/A";
            }
        }

        safetyShirtNameText.text = Translator.instance.SafetyShirt();
        safetyShirtDescText.text = Translator.instance.SafetyShirtDesc();

        // Same owned-or-price pattern for the safety shirt.
        if (PlayerPrefs.GetInt("hasPurchasedSafetyShirt") == 1)
        {
            safetyShirtOwnedButton.SetActive(true);
            safetyShirtPurchaseButton.SetActive(false);
        }
        else
        {
            safetyShirtOwnedButton.SetActive(false);
            safetyShirtPurchaseButton.SetActive(true);

            if (GameManager.safetyShirtPriceFloat > 0.1f)
            {
                safetyShirtPriceText.text = GameManager.safetyShirtPriceFloat + string.Empty;
            }
            else
            {
                safetyShirtPriceText.text = "N/A";
            }
        }

        // The nesting finds the first closed weapon slot and offers it with its sprite, price,
        // name and description. When all slots are open, the owned button shows and the
        // fourth-slot texts remain.
        if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot2 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1)
        {
            weaponSlotIapStoreImage.sprite = threeSwords;

            if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1)
            {
                weaponSlotIapStoreImage.sprite = fourSwords;

                if (GameManager.playerLevel + 1 >= levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1)
                {
                    weaponSlotOwnedButton.SetActive(true);
                    weaponSlotPurchaseButton.SetActive(false);
                }
                else
                {
                    weaponSlotOwnedButton.SetActive(false);
                    weaponSlotPurchaseButton.SetActive(true);

                    if (GameManager.fourthWeaponSlotPriceFloat > 0.1f)
                    {
                        weaponSlotPriceText.text = GameManager.fourthWeaponSlotPriceFloat + string.Empty;
                    }
                    else
                    {
                        weaponSlotPriceText.text = "N/A";
                    }
                }

                weaponSlotNameText.text = Translator.instance.FourthWeaponSlot();
                weaponSlotDescText.text = Translator.instance.FourthWeaponSlotDesc();
            }
            else
            {
                weaponSlotOwnedButton.SetActive(false);
                weaponSlotPurchaseButton.SetActive(true);

                if (GameManager.thirdWeaponSlotPriceFloat > 0.1f)
                {
                    weaponSlotPriceText.text = GameManager.thirdWeaponSlotPriceFloat + string.Empty;
                }
                else
                {
                    weaponSlotPriceText.text = "N/A";
                }

                weaponSlotNameText.text = Translator.instance.ThirdWeaponSlot();
                weaponSlotDescText.text = Translator.instance.ThirdWeaponSlotDesc();
            }
        }
        else
        {
            weaponSlotIapStoreImage.sprite = twoSwords;
            weaponSlotOwnedButton.SetActive(false);
            weaponSlotPurchaseButton.SetActive(true);
            weaponSlotNameText.text = Translator.instance.SecondWeaponSlot();
            weaponSlotDescText.text = Translator.instance.SecondWeaponSlotDesc();

            if (GameManager.secondWeaponSlotPriceFloat > 0.1f)
            {
                weaponSlotPriceText.text = GameManager.secondWeaponSlotPriceFloat + string.Empty;
            }
            else
            {
                weaponSlotPriceText.text = "N/A";
            }
        }

        // Same pattern for accessory slots, with the level 30, 60 and 90 thresholds and the shield
        // sprites.
        if (GameManager.playerLevel + 1 >= levelRequirementForSecondAccessory || PlayerPrefs.GetInt("hasPurchasedSecondAccessorySlot") == 1)
        {
            accessorySlotIapStoreImage.sprite = threeShields;

            if (GameManager.playerLevel + 1 >= levelRequirementForThirdAccessory || PlayerPrefs.GetInt("hasPurchasedThirdAccessorySlot") == 1)
            {
                accessorySlotIapStoreImage.sprite = fourShields;

                if (GameManager.playerLevel + 1 >= levelRequirementForFourthAccessory || PlayerPrefs.GetInt("hasPurchasedFourthAccessorySlot") == 1)
                {
                    accessorySlotOwnedButton.SetActive(true);
                    accessorySlotPurchaseButton.SetActive(false);
                }
                else
                {
                    accessorySlotOwnedButton.SetActive(false);
                    accessorySlotPurchaseButton.SetActive(true);

                    if (GameManager.fourthAccessorySlotPriceFloat > 0.1f)
                    {
                        accessorySlotPriceText.text = GameManager.fourthAccessorySlotPriceFloat + string.Empty;
                    }
                    else
                    {
                        accessorySlotPriceText.text = "N/A";
                    }
                }

                accessorySlotNameText.text = Translator.instance.FourthAccessorySlot();
                accessorySlotDescText.text = Translator.instance.FourthAccessorySlotDesc();
            }
            else
            {
                accessorySlotOwnedButton.SetActive(false);
                accessorySlotPurchaseButton.SetActive(true);

                if (GameManager.thirdAccessorySlotPriceFloat > 0.1f)
                {
                    accessorySlotPriceText.text = GameManager.thirdAccessorySlotPriceFloat + string.Empty;
                }
                else
                {
                    accessorySlotPriceText.text = "N/A";
                }

                accessorySlotNameText.text = Translator.instance.ThirdAccessorySlot();
                accessorySlotDescText.text = Translator.instance.ThirdAccessorySlotDesc();
            }
        }
        else
        {
            accessorySlotIapStoreImage.sprite = twoShields;
            accessorySlotOwnedButton.SetActive(false);
            accessorySlotPurchaseButton.SetActive(true);
            accessorySlotNameText.text = Translator.instance.SecondAccessorySlot();
            accessorySlotDescText.text = Translator.instance.SecondAccessorySlotDesc();

            if (GameManager.secondAccessorySlotPriceFloat > 0.1f)
            {
                accessorySlotPriceText.text = GameManager.secondAccessorySlotPriceFloat + string.Empty;
            }
            else
            {
                accessorySlotPriceText.text = "N/A";
            }
        }

        // Afterwards GameManager refreshes its purchase switches and the double-xp indicator.
        GameManager.instance.UpdateIapSwitchsOnSpawn();
        GameManager.instance.UpdateDoubleXpIndicator();
    }
}
