using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;  // To use the unity ad service
using UnityEngine.Purchasing;      // To use the unity iap service
using UnityEngine.Analytics;       // To use the unity analytics service

public partial class GameManager : MonoBehaviour
{
    public void ShowRewardScreen(string rewardType) // Used to open reward screen in several ways
    {
        rewardScreen.SetActive(true);

        rewardScreenLevelHolder.SetActive(false);       // Default positions of rewards UI elements when no rewards are shown
        rewardScreenCoinHolder.SetActive(false);
        rewardScreenWeaponUnlock.SetActive(false);
        rewardScreenGemsHolder.SetActive(false);

        int playerLevelTemp = playerLevel + 1; // Increases shown level by 1 because playerLevel counter starts at 0

        rewardScreenLevelText.text = playerLevelTemp + string.Empty; // Shows player level after level up in reward screen

        if(rewardType == "LevelUp")
        {
            afterGameRewardScreen = true;
            rewardScreenLevelHolder.SetActive(true);
            rewardScreenCoinHolder.SetActive(true);
            rewardScreenLevelHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(-200, 0);  // Changes position of level object
            rewardScreenCoinHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(200, 0);  // Changes position of currency object

            rewardScreenCoinText.text = (playerLevelTemp * 25) + string.Empty; // Give prize to player for level up
            ConsumeOrAddCurrency(playerLevelTemp * 25);

            if (playerLevelTemp % 5 == 0 && playerLevelTemp <= 40)  // Check if player has reached a new weapon-unlocking level
            {
                SoundManager.instance.RewardScreenSoundOrder(3, "empty"); //levelUp sound + weaponUnlock

                weaponsNotification.SetActive(true);
                rewardScreenWeaponUnlock.SetActive(true);
                rewardScreenWeaponImage.sprite = WeaponManager.instance.weaponSprites[playerLevelTemp / 5]; // Finds appropriate weapon in array (in WeaponManager)

                WeaponManager.instance.weaponUiHolder.transform.GetChild(playerLevelTemp / 5).GetChild(3).gameObject.SetActive(true); // Show a red mark to know weapon hasn't been unlocked yet
                
                rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta = new Vector2(rewardScreenWeaponImage.sprite.texture.width, rewardScreenWeaponImage.sprite.texture.height); // Changes sprite size based on its size
                
                if (rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.y > 160) // Limits png dimensions to fit in holder
                {
                    var height = rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.y; // Height
                    var width = rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.x; // Width
                    var newHeight = 160f; // Limits height to 160
                    var newWidth = width * (newHeight / height); // Reduces width based on new amount of y
                    rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, newHeight); // Finally puts together new x and y dimensions
                }

                rewardScreenLevelHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(-400, 0);  // Changes position of level object
                rewardScreenCoinHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);     // Changes position of currency object
                rewardScreenWeaponUnlock.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 0);  // Changes position of weapon object
            }
            else if (unlockedAccessoryThisGame > -1) // If set (in WeaponManager.cs in ProcessLeftOver...)
            {
                SoundManager.instance.RewardScreenSoundOrder(3, "empty"); //levelUp sound + weaponUnlock

                rewardScreenWeaponUnlock.SetActive(true);
                rewardScreenWeaponImage.sprite = WeaponManager.instance.accessorySprites[unlockedAccessoryThisGame + 1]; // Finds appropriate accessory in array (in WeaponManager)
                
                rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta = new Vector2(rewardScreenWeaponImage.sprite.texture.width, rewardScreenWeaponImage.sprite.texture.height); // Changes sprite size based on its size
                if (rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.y > 160) // Limits png dimensions to fit in holder
                {
                    var height = rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.y; // Height
                    var width = rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.x; // Width
                    var newHeight = 160f; // Limits height to 160
                    var newWidth = width * (newHeight / height); // Reduces width based on new amount of y
                    rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, newHeight); // Finally puts together new x and y dimensions
                }

                rewardScreenLevelHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(-400, 0);  // Changes position of level object
                rewardScreenCoinHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);     // Changes position of currency object
                rewardScreenWeaponUnlock.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 0);  // Changes position of weapon object
            }
            else // What happens when player has NOT reached a new weapon-unlocking level
            {
                SoundManager.instance.RewardScreenSoundOrder(2, "empty"); //Only levelUp sound
            }

            DataManager.instance.AnalyticPlayerLevelReaches(playerLevelTemp); // Sends player level to analytics
        }

        if(rewardType == "AccessoryUnlock") // This is processed for accessories played in practice mode
        {
            afterGameRewardScreen = true;
            rewardScreenWeaponUnlock.SetActive(true);
            rewardScreenWeaponImage.sprite = WeaponManager.instance.accessorySprites[unlockedAccessoryThisGame + 1]; // Finds appropriate accessory in array (in WeaponManager)
            
            rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta = new Vector2(rewardScreenWeaponImage.sprite.texture.width, rewardScreenWeaponImage.sprite.texture.height); // Changes sprite size based on its size
            if (rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.y > 160) // Limits png dimensions to fit in holder
            {
                var height = rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.y; // Height
                var width = rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta.x; // Width
                var newHeight = 160f; // Limits height to 160
                var newWidth = width * (newHeight / height); // Reduces width based on new amount of y
                rewardScreenWeaponImage.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, newHeight); // Finally puts together new x and y dimensions
            }

            rewardScreenWeaponUnlock.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);  // Changes position of weapon object

            SoundManager.instance.RewardScreenSoundOrder(1, "onlyItem"); //Only the unlocked item is shown
        }

        if (rewardType == "AdReward") // For rewards based on watching an ad (2x of the money earnt previously or 300, whichever is highest)
        {
            afterGameRewardScreen = false;
            int coinsGained = 0;
            
            if(currencyRecord > 150) // Gives the amount of coins gained in the level x2
            {
                coinsGained = currencyRecord * 2 - 1; // One short, as the loop below adds one before it looks for a round ten

                for(int i = 0; i < 100; i++)
                {
                    coinsGained += 1;
                    if (coinsGained % 10 == 0)
                        i = 1000;
                }

                if (coinsGained > 10000)
                    coinsGained = 10000;
            }
            else // If coins gained is less than 150 (first levels) player gets 300. This is to avoid yielding too little to the player as a reward
            {
                coinsGained = 300;
            }

            rewardScreenCoinHolder.SetActive(true);
            rewardScreenCoinText.text = coinsGained + string.Empty; // Give prize to player for ad
            ConsumeOrAddCurrency(coinsGained);
            rewardScreenCoinHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);     // Changes position of currency object

            SoundManager.instance.RewardScreenSoundOrder(1, "onlyCoins"); //Show coins gained
        }
    }

    public void CloseRewardScreen() // Called when pressing the button to close the reward screen
    {
        rewardScreen.SetActive(false);

        if (afterGameRewardScreen == true) // If reward screen was shown after finishing mission, show main menu after closing reward screen
        {
            StuffToDoWhenEnteringMainMenu();
        }
    }

    private IEnumerator checkAdAvailabilityAfterSeconds() // Controls how periodically it can be checked
    {
        yield return new WaitForSeconds(3.0f);

        if(Advertisement.IsReady("rewardedVideo"))  // Checks if ad is ready
        {
            ShowPopUpMessage("adReady",true);
            cantGetAdsQuestion.SetActive(false);
            cantGetAdsInfo.SetActive(false);
        }
    }

    public void OpenAdConfirmation(string item)
    {
        cantGetAdsQuestion.SetActive(false);
        cantGetAdsInfo.SetActive(false);
        adConfirmationCoinsHolder.SetActive(false);
        adConfirmationDoubleXpHolder.SetActive(false);

        if(gameOn == true && item != "DoubleXpIngame") // Does not work when playing a game
            item = "Empty";

        if (item == "CoinsTop") // If clicked on icon above game screen
        {
            SoundManager.instance.ClickSoundFunction();
            item = "Coins";
        }
        if (item == "DoubleXpTop") // If clicked on icon above game screen
        {
            SoundManager.instance.ClickSoundFunction();
            item = "DoubleXp";
        }

        if(item == "Coins")
        {
            adConfirmationCoinsHolder.SetActive(true);

            adConfirmationScreen.SetActive(true);
        }
        if (item == "DoubleXp")
        {
            adConfirmationScreen.SetActive(true);
            adConfirmationDoubleXpHolder.SetActive(true);
        }

        if(item == "DoubleXpIngame")
        {
            PauseScreen();
            adConfirmationScreen.SetActive(true);
            adConfirmationDoubleXpHolder.SetActive(true);
        }
    }

    public void CloseAdConfirmation()
    {
        adConfirmationScreen.SetActive(false);
    }

    public void ShowRewardedVideoForCoins()
    {
        if (secondaryAdAvailable == true && Advertisement.IsReady("rewardedVideo")) // Needed to avoid player watching several ads when pressing button several times
        {
            secondaryAdAvailable = false;
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultCoins; // Function that's called when ad finishes        
            Advertisement.Show("rewardedVideo", options); // Call to show ad
        }
        else
        {
            if (!Advertisement.IsReady("rewardedVideo"))
            {
                ShowPopUpMessage("adCooldown", true);
                StopCoroutine("checkAdAvailabilityAfterSeconds");                        // Resets any eventual cooldown to wait for ad to be available,
                StartCoroutine("checkAdAvailabilityAfterSeconds");                       // and starts it again, to be triggered in x amount seconds
                cantGetAdsQuestion.SetActive(true);
            }
        }
    }

    private void HandleShowResultCoins(ShowResult result) // Called when player is finished watching ad
    {
        CloseAdConfirmation();

        secondaryAdAvailable = true;

        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            ShowRewardScreen("AdReward");
            DataManager.instance.WatchedAnAdFromSource("Coins");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    public void ShowRewardedVideoForContinueGame()
    {
        if (secondaryAdAvailable == true && Advertisement.IsReady("rewardedVideo")) // Needed to avoid player watching several ads when pressing button several times
        {
            secondaryAdAvailable = false;
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultContinueGame; // Function that's called when ad finishes        
            Advertisement.Show("rewardedVideo", options); // Call to show ad
        }
        else
        {
            if (!Advertisement.IsReady("rewardedVideo"))
            {
                ShowPopUpMessage("adCooldown", true);
                StopCoroutine("checkAdAvailabilityAfterSeconds");                        // Resets any eventual cooldown to wait for ad to be available,
                StartCoroutine("checkAdAvailabilityAfterSeconds");                       // and starts it again, to be triggered in x amount seconds
                cantGetAdsQuestion.SetActive(true);
            }
        }
    }

    private void HandleShowResultContinueGame(ShowResult result) // Called when player is finished watching ad to continue game
    {
        CloseAdConfirmation();

        secondaryAdAvailable = true;

        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            UseRevive();
            DataManager.instance.WatchedAnAdFromSource("Continue");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

    public void ShowRewardedVideoForDoubleXp()
    {
        if (secondaryAdAvailable == true && Advertisement.IsReady("rewardedVideo")) // Needed to avoid player watching several ads when pressing button several times
        {
            secondaryAdAvailable = false;
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResultDoubleXp; // Function that's called when ad finishes        
            Advertisement.Show("rewardedVideo", options); // Call to show ad
        }
        else
        {
            if (!Advertisement.IsReady("rewardedVideo"))
            {
                ShowPopUpMessage("adCooldown", true);
                StopCoroutine("checkAdAvailabilityAfterSeconds");                        // Resets any eventual cooldown to wait for ad to be available,
                StartCoroutine("checkAdAvailabilityAfterSeconds");                       // and starts it again, to be triggered in x amount seconds
                cantGetAdsQuestion.SetActive(true);
            }
        }
    }

    private void HandleShowResultDoubleXp(ShowResult result) // Called when player is finished watching ad for double xp
    {
        CloseAdConfirmation();

        secondaryAdAvailable = true;

        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            doubleXpDuration += 5*60f; // Increases time player has double earnings available
            activateDoubleXpThing.SetInteger("State", 0); // Sets animation to check if double xp is activated
            PlayerPrefs.SetFloat(DataManager.instance.doubleXpDurationFunnyString, doubleXpDuration); // Saves updated value into storage
            DataManager.instance.WatchedAnAdFromSource("DoubleXp");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }

        UpdateDoubleXpIndicator();
    }

    public void OpenPurchaseScreen(string id) // Function to open purchase screen. Most complicated part is to set all numbers to right value (based on what player has purchased)
    {
        purchaseScreen.SetActive(true);
        purchaseScreenLevelRequirementHolder.SetActive(true);
        purchaseScreenLevelRequirementHolder2.SetActive(true);

        purchaseScreenPiggyBankImage.SetActive(false);
        purchaseScreenFitJorgImage.SetActive(false);
        purchaseScreenSafetyShirtImage.SetActive(false);
        purchaseScreenXpTreeImageObject.SetActive(false);

        if (id == "XpTree") // When buying Xp Trees
        {
            purchaseScreenXpTreeImageObject.SetActive(true);
            purchaseScreenLevelRequirementHolder.SetActive(false); // This is to hide level requirement object
            purchaseScreenLevelRequirementHolder2.SetActive(false); // Needed for level requirement text color

            if (xpTreePriceFloat > 0.1f)
                purchaseScreenPrice.text = xpTreePriceFloat + string.Empty;
            else
                purchaseScreenPrice.text = "N/A" + string.Empty;

            purchaseScreenTitle.text = Translator.instance.XpTreeName();

            if (PlayerPrefs.GetInt("hasPurchasedXpTree1") == 1)
            {
                purchaseScreenInfo.text = Translator.instance.XpTreeDesc(2);
                currentItemIdentifierSelectedForPurchase = "XpTree2";
                purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[1];
                if (PlayerPrefs.GetInt("hasPurchasedXpTree2") == 1)
                {
                    purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[2];
                    purchaseScreenInfo.text = Translator.instance.XpTreeDesc(3);
                    currentItemIdentifierSelectedForPurchase = "XpTree3";
                    if (PlayerPrefs.GetInt("hasPurchasedXpTree3") == 1)
                    {
                        purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[3];
                        purchaseScreenInfo.text = Translator.instance.XpTreeDesc(4);
                        currentItemIdentifierSelectedForPurchase = "XpTree4";
                        if (PlayerPrefs.GetInt("hasPurchasedXpTree4") == 1)
                        {
                            purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[4];
                            purchaseScreenInfo.text = Translator.instance.XpTreeDesc(5);
                            currentItemIdentifierSelectedForPurchase = "XpTree5";
                            if (PlayerPrefs.GetInt("hasPurchasedXpTree5") == 1)
                            {
                                purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[5];
                                purchaseScreenInfo.text = Translator.instance.XpTreeDesc(6);
                                currentItemIdentifierSelectedForPurchase = "XpTree6";
                                if (PlayerPrefs.GetInt("hasPurchasedXpTree6") == 1)
                                {
                                    purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[6];
                                    purchaseScreenInfo.text = Translator.instance.XpTreeDesc(7);
                                    currentItemIdentifierSelectedForPurchase = "XpTree7";
                                    if (PlayerPrefs.GetInt("hasPurchasedXpTree7") == 1)
                                    {
                                        purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[7];
                                        purchaseScreenInfo.text = Translator.instance.XpTreeDesc(8);
                                        currentItemIdentifierSelectedForPurchase = "XpTree8";
                                        if (PlayerPrefs.GetInt("hasPurchasedXpTree8") == 1)
                                        {
                                            purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[8];
                                            purchaseScreenInfo.text = Translator.instance.XpTreeDesc(9);
                                            currentItemIdentifierSelectedForPurchase = "XpTree9";
                                            if (PlayerPrefs.GetInt("hasPurchasedXpTree9") == 1)
                                            {
                                                purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[9];
                                                purchaseScreenInfo.text = Translator.instance.XpTreeDesc(10);
                                                currentItemIdentifierSelectedForPurchase = "XpTree10";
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
                purchaseScreenInfo.text = Translator.instance.XpTreeDesc(1);
                currentItemIdentifierSelectedForPurchase = "XpTree1";
                purchaseScreenXpTreeImage.sprite = WeaponManager.instance.xpTreeSprites[0];
            }

            purchaseScreenLevelRequirement.text = string.Empty; // Shows a black square instead of player level requirement (they don't exist for this item)

            if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
            else // If ads are not on anymore, don't show remove ads text
                purchaseScreenRemoveAdsText.text = string.Empty;
            
            purchaseScreenXpTreeImage.GetComponent<RectTransform>().sizeDelta = new Vector2(purchaseScreenXpTreeImage.sprite.texture.width, purchaseScreenXpTreeImage.sprite.texture.height); // Changes sprite size based on its size
            if (purchaseScreenXpTreeImage.GetComponent<RectTransform>().sizeDelta.y > 180) // Limits png dimensions to fit in holder
            {
                var height = purchaseScreenXpTreeImage.GetComponent<RectTransform>().sizeDelta.y; // Height
                var width = purchaseScreenXpTreeImage.GetComponent<RectTransform>().sizeDelta.x; // Width
                var newHeight = 180f; // Limits height to 180
                var newWidth = width * (newHeight / height); // Reduces width based on new amount of y
                purchaseScreenXpTreeImage.GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, newHeight); // Finally puts together new x and y dimensions
            }
        }

        if (id == "WeaponSlot") // When buying slots. Requires longer code because there are 4 slots
        {
            if (playerLevel+1 >= WeaponManager.levelRequirementForWeaponSlot2 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1) // If player has requirements met or has purchased slot, proceed
            {
                if (playerLevel+1 >= WeaponManager.levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1)
                {
                    if (playerLevel+1 >= WeaponManager.levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1)
                    {
                        // Player has unlocked all weapon slots already
                    }
                    else
                    {
                        if (fourthWeaponSlotPriceFloat > 0.1f)
                            purchaseScreenPrice.text = fourthWeaponSlotPriceFloat + string.Empty;
                        else
                            purchaseScreenPrice.text = "N/A" + string.Empty;

                        purchaseScreenTitle.text = Translator.instance.FourthWeaponSlot();
                        purchaseScreenInfo.text = Translator.instance.FourthWeaponSlotDesc();
                        purchaseScreenLevelRequirement.text = WeaponManager.levelRequirementForWeaponSlot4 + string.Empty;
                        currentItemIdentifierSelectedForPurchase = "FourthWeaponSlot";

                        if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                            purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
                        else // If ads are not on anymore, don't show remove ads text
                            purchaseScreenRemoveAdsText.text = string.Empty;
                    }
                }
                else
                {
                    if (thirdWeaponSlotPriceFloat > 0.1f)
                        purchaseScreenPrice.text = thirdWeaponSlotPriceFloat + string.Empty;
                    else
                        purchaseScreenPrice.text = "N/A" + string.Empty;

                    purchaseScreenTitle.text = Translator.instance.ThirdWeaponSlot();
                    purchaseScreenInfo.text = Translator.instance.ThirdWeaponSlotDesc();
                    purchaseScreenLevelRequirement.text = WeaponManager.levelRequirementForWeaponSlot3 + string.Empty;
                    currentItemIdentifierSelectedForPurchase = "ThirdWeaponSlot";

                    if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                        purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
                    else // If ads are not on anymore, don't show remove ads text
                        purchaseScreenRemoveAdsText.text = string.Empty;
                }
            }
            else
            {
                if (secondWeaponSlotPriceFloat > 0.1f)
                    purchaseScreenPrice.text = secondWeaponSlotPriceFloat + string.Empty;
                else
                    purchaseScreenPrice.text = "N/A" + string.Empty;

                purchaseScreenTitle.text = Translator.instance.SecondWeaponSlot();
                purchaseScreenInfo.text = Translator.instance.SecondWeaponSlotDesc();
                purchaseScreenLevelRequirement.text = WeaponManager.levelRequirementForWeaponSlot2 + string.Empty;
                currentItemIdentifierSelectedForPurchase = "SecondWeaponSlot";

                if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                    purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
                else // If ads are not on anymore, don't show remove ads text
                    purchaseScreenRemoveAdsText.text = string.Empty;
            }
        }

        if (id == "AccessorySlot") // When buying Accessory slots. Requires longer code because there are 4 slots
        {
            if (playerLevel + 1 >= WeaponManager.levelRequirementForSecondAccessory || PlayerPrefs.GetInt("hasPurchasedSecondAccessorySlot") == 1) // If player has requirements met or has purchased slot, proceed
            {
                if (playerLevel + 1 >= WeaponManager.levelRequirementForThirdAccessory || PlayerPrefs.GetInt("hasPurchasedThirdAccessorySlot") == 1)
                {
                    if (playerLevel + 1 >= WeaponManager.levelRequirementForFourthAccessory || PlayerPrefs.GetInt("hasPurchasedFourthAccessorySlot") == 1)
                    {
                        // Player has unlocked all accessory slots already
                    }
                    else
                    {
                        if (fourthAccessorySlotPriceFloat > 0.1f)
                            purchaseScreenPrice.text = fourthAccessorySlotPriceFloat + string.Empty;
                        else
                            purchaseScreenPrice.text = "N/A" + string.Empty;

                        purchaseScreenTitle.text = Translator.instance.FourthAccessorySlot();
                        purchaseScreenInfo.text = Translator.instance.FourthAccessorySlotDesc();
                        purchaseScreenLevelRequirement.text = WeaponManager.levelRequirementForFourthAccessory + string.Empty;
                        currentItemIdentifierSelectedForPurchase = "FourthAccessorySlot";

                        if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                            purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
                        else // If ads are not on anymore, don't show remove ads text
                            purchaseScreenRemoveAdsText.text = string.Empty;
                    }
                }
                else
                {
                    if (thirdAccessorySlotPriceFloat > 0.1f)
                        purchaseScreenPrice.text = thirdAccessorySlotPriceFloat + string.Empty;
                    else
                        purchaseScreenPrice.text = "N/A" + string.Empty;

                    purchaseScreenTitle.text = Translator.instance.ThirdAccessorySlot();
                    purchaseScreenInfo.text = Translator.instance.ThirdAccessorySlotDesc();
                    purchaseScreenLevelRequirement.text = WeaponManager.levelRequirementForThirdAccessory + string.Empty;
                    currentItemIdentifierSelectedForPurchase = "ThirdAccessorySlot";

                    if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                        purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
                    else // If ads are not on anymore, don't show remove ads text
                        purchaseScreenRemoveAdsText.text = string.Empty;
                }
            }
            else
            {
                if (secondAccessorySlotPriceFloat > 0.1f)
                    purchaseScreenPrice.text = secondAccessorySlotPriceFloat + string.Empty;
                else
                    purchaseScreenPrice.text = "N/A" + string.Empty;

                purchaseScreenTitle.text = Translator.instance.SecondAccessorySlot();
                purchaseScreenInfo.text = Translator.instance.SecondAccessorySlotDesc();
                purchaseScreenLevelRequirement.text = WeaponManager.levelRequirementForSecondAccessory + string.Empty;
                currentItemIdentifierSelectedForPurchase = "SecondAccessorySlot";

                if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                    purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
                else // If ads are not on anymore, don't show remove ads text
                    purchaseScreenRemoveAdsText.text = string.Empty;
            }
        }

        if (id == "PiggyBank") // When buying the Piggy Bank
        {
            purchaseScreenLevelRequirementHolder.SetActive(false); // This is to hide level requirement object
            purchaseScreenLevelRequirementHolder2.SetActive(false); // Needed for level requirement text color
            purchaseScreenPiggyBankImage.SetActive(true);

            if (piggyBankPriceFloat > 0.1f)
                purchaseScreenPrice.text = piggyBankPriceFloat + string.Empty;
            else
                purchaseScreenPrice.text = "N/A" + string.Empty;

            purchaseScreenTitle.text = Translator.instance.PiggyBank();
            purchaseScreenInfo.text = Translator.instance.PiggyBankDesc();
            purchaseScreenLevelRequirement.text = "0" + string.Empty; // Level requirement doesn't exist for this item
            currentItemIdentifierSelectedForPurchase = "PiggyBank";

            if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
            else // If ads are not on anymore, don't show remove ads text
                purchaseScreenRemoveAdsText.text = string.Empty;
        }

        if (id == "FitJorg") // When buying FitJorg
        {
            purchaseScreenLevelRequirementHolder.SetActive(false); // This is to hide level requirement object
            purchaseScreenLevelRequirementHolder2.SetActive(false); // Needed for level requirement text color
            purchaseScreenFitJorgImage.SetActive(true);

            if (fitJorgPriceFloat > 0.1f)
                purchaseScreenPrice.text = fitJorgPriceFloat + string.Empty;
            else
                purchaseScreenPrice.text = "N/A" + string.Empty;

            purchaseScreenTitle.text = Translator.instance.FitJorg();
            purchaseScreenInfo.text = Translator.instance.FitJorgDesc();
            purchaseScreenLevelRequirement.text = "0" + string.Empty; // Level requirement doesn't exist for this item
            currentItemIdentifierSelectedForPurchase = "FitJorg";

            if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
            else // If ads are not on anymore, don't show remove ads text
                purchaseScreenRemoveAdsText.text = string.Empty;
        }

        if (id == "SafetyShirt") // When buying SafetyShirt
        {
            purchaseScreenLevelRequirementHolder.SetActive(false); // This is to hide level requirement object
            purchaseScreenLevelRequirementHolder2.SetActive(false); // Needed for level requirement text color
            purchaseScreenSafetyShirtImage.SetActive(true);

            if (safetyShirtPriceFloat > 0.1f)
                purchaseScreenPrice.text = safetyShirtPriceFloat + string.Empty;
            else
                purchaseScreenPrice.text = "N/A" + string.Empty;

            purchaseScreenTitle.text = Translator.instance.SafetyShirt();
            purchaseScreenInfo.text = Translator.instance.SafetyShirtDesc();
            purchaseScreenLevelRequirement.text = "0" + string.Empty; // Level requirement doesn't exist for this item
            currentItemIdentifierSelectedForPurchase = "SafetyShirt";

            if (PlayerPrefs.GetInt("AdsOn") == 1 || !PlayerPrefs.HasKey("AdsOn")) // If ads are still on, list that they will also be removed
                purchaseScreenRemoveAdsText.text = Translator.instance.RemoveAds();
            else // If ads are not on anymore, don't show remove ads text
                purchaseScreenRemoveAdsText.text = string.Empty;
        }
    }

    public void ClosePurchaseScreen() // One-line close screen function, counterpart of "OpenPurchaseScreen" function
    {
        purchaseScreen.SetActive(false);
    }

    public void OpenWeaponsOrAccessories() // Called when pressing headphones
    {
        if (storeHolder.activeInHierarchy) // If store was previously open
        {
            OpenAccessories();              // Stays within same store block
        }
        else // If some other tab was previously open
        {
            OpenWeapons();                  // Opens weapons store
        }
    }

    public void OpenBackgrounds() // Called when pressing custom backgrounds
    {
        backgroundsNotification.SetActive(false);

        backgroundsSelected.SetActive(true);
        acceSelected.SetActive(false);
        weaponsSelected.SetActive(false);
        settingsSelected.SetActive(false);
        iapStoreSelected.SetActive(false);

        storeBackgrounds.SetActive(true);
        storeWeapons.SetActive(false);
        storeAccessories.SetActive(false);

        settingsHolder.SetActive(false);
        iapStoreHolder.SetActive(false);

        backgroundsArsenal.SetActive(true);
        iapArsenal.SetActive(false);
        settingsArsenal.SetActive(false);

        CanvasGroup cgWeapons = weaponArsenal.GetComponent<CanvasGroup>(); // This is to hide arsenal screen
        CanvasGroup cgAccessories = accessoryArsenal.GetComponent<CanvasGroup>(); // This is to hide arsenal screen
        cgWeapons.alpha = 0f; //this makes everything transparent
        cgWeapons.interactable = false; //this prevents the user from interacting
        cgWeapons.blocksRaycasts = false; //this prevents the UI element to receive events
        cgAccessories.alpha = 0f; //this makes everything transparent
        cgAccessories.interactable = false; //this prevents the user from interacting
        cgAccessories.blocksRaycasts = false; //this prevents the UI element to receive events

        WeaponManager.instance.backgroundStoreUiHolder.transform.GetChild(WeaponManager.highlightedBackgroundItemInStore).GetComponent<WeaponElementScript>().playAnim = true; // This is to play placeholder item button animation (idle move)
        WeaponManager.instance.UpdateBackgroundsUi(); // Clears then shows listed items again
    }
}
