// The scene's store menu: the tabs, the weapon, accessory, theme and in-app lists with the children the scripts
// index (WeaponManager, WeaponElementScript), and the settings with their switches and statistics.
// List items stand 600 px apart from the middle of the screen (x = 960), so the first one is highlighted.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    const int StoreWeaponItems = 9, StoreAccessoryItems = 18;
    const float ItemSpacing = 600;

    // The themes in store order, each with its challenge (WeaponElementScript.backgroundRequirement...).
    public static readonly string[] ThemeChallenges = { "default", "beta", "playerlevel", "totalkills", "rockchallenge" };
    public static readonly int[] ThemeAmounts = { 0, 0, 10, 500, 25 };

    // The in-app items in store order; each names its WeaponManager fields (piggyBankNameText, ...).
    public static readonly string[] IapItems = { "piggyBank", "xpTree", "weaponSlot", "accessorySlot", "safetyShirt", "fitJorg" };

    static void BuildStore()
    {
        GameObject store = Gm("storeHolder", canvas);
        GameObject tabs = Make("tabs", store);
        Gm("weaponsSelected", tabs);
        foreach (string tab in new[] { "acceSelected", "backgroundsSelected", "settingsSelected", "iapStoreSelected" }) { Gm(tab, tabs, false); }
        foreach (string tab in new[] { "weapons", "accessories", "iapStore" }) { Label("mark", Gm(tab + "Notification", tabs, false), "!"); }
        Make<Text>("count", Gm("backgroundsNotification", tabs, false));
        Gm("openMoreButtonAnimator", store);
        Tr("playTipText", Gm("playTipObject", store, false));

        GameObject weapons = Gm("storeWeapons", store);
        GameObject weaponList = Wm("weaponUiHolder", weapons);
        for (int i = 0; i < StoreWeaponItems; i++) { WeaponItem(weaponList, i); }
        Tr("upgradeTipText", Gm("upgradeTipObject", weapons, false));
        Tr("equipWeaponTipText", Gm("equipWeaponTipObject", weapons, false));
        Tr("comingSoonWeaponsText", weapons);

        GameObject accessories = Gm("storeAccessories", store, false);
        GameObject accessoryList = Wm("accessoryUiHolder", accessories);
        for (int i = 0; i < StoreAccessoryItems; i++) { AccessoryItem(accessoryList, i); }
        Tr("equipItemTipText", Gm("equipItemTipObject", accessories, false));
        Tr("comingSoonAccessoriesText", accessories);

        GameObject themes = Gm("storeBackgrounds", store, false);
        GameObject themeList = Wm("backgroundStoreUiHolder", themes);
        for (int i = 0; i < ThemeChallenges.Length; i++) { ThemeItem(themeList, i); }
        gameManager.betaBackgroundStoreItem = themeList.transform.GetChild(1).gameObject;
        Tr("completeHiddenChallengesText", themes);
        Tr("moreThemesComingSoon", themes);

        BuildSettings(Gm("settingsHolder", store, false));

        GameObject iap = Gm("iapStoreHolder", store, false);
        GameObject iapList = Wm("iapStoreUiHolder", iap);
        for (int i = 0; i < IapItems.Length; i++) { IapItem(iapList, i); }
    }

    // A list item: WeaponElementScript (it reads its place against the middle of the screen) and its Animator.
    static GameObject ListItem(string name, GameObject list, int index, out WeaponElementScript element)
    {
        GameObject item = Make(name, list, 960 + ItemSpacing * index, 540);
        item.AddComponent<Animator>();
        element = item.AddComponent<WeaponElementScript>();
        return item;
    }

    // weaponUiHolder/i: 0 image, 1 unlocked (1 level, 3 name, 4-6 perk buttons: 0/0 value, 2 cost),
    // 2 locked (2 "locked", 3/0 "unlocked at level", 3/1 the level), 3 the new-weapon mark.
    static void WeaponItem(GameObject list, int index)
    {
        WeaponElementScript element;
        GameObject item = ListItem("weapon" + index, list, index, out element);
        element.thisElementHasWeapon = true;
        Make("image", item);
        GameObject open = Make("unlocked", item);
        Make("image", open);
        Make<Text>("level", open);
        Make("videoButton", open);
        Make<Text>("name", open);
        for (int perk = 1; perk <= 3; perk++)
        {
            GameObject button = Make("perk" + perk + "Button", open);
            Make<Text>("text", Make("value", button));
            Make("icon", button);
            Make<Text>("cost", button);
        }
        LockedPart(item, "lock", "lockedText");
        Make("newMark", item, 0, 0, false);
    }

    // accessoryUiHolder/i: 0 image, 1 unlocked (2 name, 3/0 description), 2 locked (1 "locked",
    // 3/0 "complete wave", 3/1 the wave), 3 the new-accessory mark.
    static void AccessoryItem(GameObject list, int index)
    {
        WeaponElementScript element;
        GameObject item = ListItem("accessory" + index, list, index, out element);
        element.thisElementHasAccessory = true;
        Make("image", item);
        GameObject open = Make("unlocked", item);
        Make("image", open);
        Make("frame", open);
        Make<Text>("name", open);
        Make<Text>("text", Make("description", open));
        LockedPart(item, "lockedText", "lock");
        Make("newMark", item, 0, 0, false);
    }

    // The locked part of a weapon or accessory: 0 image, 1 and 2 (the "locked" text is 2 for weapons, 1 for
    // accessories), 3 the requirement (0 its text, 1 the level or wave).
    static void LockedPart(GameObject item, string name1, string name2)
    {
        GameObject locked = Make("locked", item, 0, 0, false);
        Make("image", locked);
        Make<Text>(name1, locked);
        Make<Text>(name2, locked);
        GameObject requirement = Make("requirement", locked);
        Make<Text>("text", requirement);
        Make<Text>("amount", requirement);
    }

    // backgroundStoreUiHolder/i: 0 background, 1 info (0 frame, 1 name, 2/0 challenge, 3/0 hidden (1/0 hint),
    // 3/1 open (0 the selected mark's Animator), 4 "locked"), 2 the new-theme mark.
    static void ThemeItem(GameObject list, int index)
    {
        WeaponElementScript element;
        GameObject item = ListItem("theme" + index, list, index, out element);
        element.thisElementHasBackground = true;
        element.backgroundRequirementString = ThemeChallenges[index];
        element.backgroundRequirementAmount = ThemeAmounts[index];
        Make<Image>("background", item);
        GameObject info = Make("info", item);
        Make<Image>("frame", info);
        Make<Text>("name", info);
        Make<Text>("text", Make("challenge", info));
        GameObject state = Make("state", info);
        GameObject hidden = Make("hidden", state);
        Make("icon", hidden);
        Make<Text>("text", Make("hint", hidden));
        Make<Animator>("selected", Make("open", state, 0, 0, false));
        Make<Text>("locked", info);
        Make("newMark", item, 0, 0, false);
    }

    // iapStoreUiHolder/i: name, description, the image the scripts change (XP tree, slots), the purchase button with
    // the price, the owned button (with the on/off switch of the piggy bank, safety shirt and Fit Jorg).
    static void IapItem(GameObject list, int index)
    {
        string id = IapItems[index];
        WeaponElementScript element;
        GameObject item = ListItem(id + "Item", list, index, out element);
        element.thisElementHasIapStoreItem = true;
        Wm(id + "NameText", item);
        Wm(id + "DescText", item);
        if (id == "xpTree") { Wm("xpTreeImage", item); }
        else if (id == "weaponSlot" || id == "accessorySlot") { Wm(id + "IapStoreImage", item); }
        Wm(id + "PriceText", Wm(id + "PurchaseButton", item));
        GameObject owned = Wm(id + "OwnedButton", item, false);
        if (id == "piggyBank" || id == "safetyShirt" || id == "fitJorg") { Animated(Gm(id + "Switch", owned)); }
        else if (id == "xpTree") { Tr("thankYouIapStoreText", owned); }
        else { Label("mark", owned, "✓"); }
    }

    // Settings: the switches (sound, music, ads, languages, Google Play), links, restore; the statistics.
    static void BuildSettings(GameObject settings)
    {
        GameObject page = Gm("settingsSettings", settings);
        foreach (string name in new[] { "audioSwitch", "musicSwitch", "adsSwitch", "englishSwitch", "germanSwitch", "finnishSwitch" })
        {
            Animated(Gm(name, page));
        }
        Gp("settingsGooglePlaySwitch", page);
        Tr("settingsRestorePurchasesText", page);
        Label("mark", Gm("settingsScreenFacebookTempatationFlash", page, false), "!");

        GameObject statistics = Gm("settingsStatistics", settings, false);
        foreach (string name in new[] { "totalKillsText", "totalBossKillsText", "totalDamageText", "totalShotsText", "totalGamesText", "totalWavesCompletedText" })
        {
            Bound(dataManager, name, statistics);
        }
        Bind(googlePlayCrap, "settingsSettingsButton", Gm("settingsSettingsButton", settings, false));
        Bind(googlePlayCrap, "settingsStatisticsButton", Gm("settingsStatisticsButton", settings));
    }
}

// Stands in for the arsenal bar's animation clips that open the weapon slots: State 10/11 shows one slot, 20/21 two,
// 30/31 three, 40/41 four (WeaponManager.UpdateArsenalButtonAvailability); the others, and their in-game ammo
// counts, are slid off the screen.
public class SlotsShownByAnimatorState : MonoBehaviour
{
    public Animator animator;
    public List<GameObject> slots;

    void Awake()
    {
        Update();
    }

    void Update()
    {
        int open = animator.GetInteger("State") / 10;
        for (int i = 0; i < slots.Count; i++)
        {
            if (slots[i].activeSelf != i < open) { slots[i].SetActive(i < open); }
        }
    }
}

// Stands in for an animation clip started by a trigger: the trigger's transition takes it and the clip shows a part
// for a while (the watch-an-ad-for-coins button's "Flash").
public class ShownByTrigger : MonoBehaviour
{
    public Animator animator;
    public string trigger;
    public GameObject shown;
    public float seconds = 1f;
    float left;

    void Update()
    {
        if (animator.GetBool(trigger))
        {
            animator.ResetTrigger(trigger);
            left = seconds;
            shown.SetActive(true);
        }
        else if (left > 0f)
        {
            left -= Time.deltaTime;
            if (left <= 0f) { shown.SetActive(false); }
        }
    }
}
