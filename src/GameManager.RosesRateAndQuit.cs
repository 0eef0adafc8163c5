/*
 * Handles several GameManager features: pooled rose sprites, a hidden unlock sequence for extra
 * roses, a one-time rating prompt, and back-button and quit handling. ActivateRosesSwitches counts
 * alternating language taps and calls ActivateRoses once the count passes nine. ActivateRoses
 * fills the roses list that SpawnRose draws from. HitReturn closes the first open overlay in a
 * fixed priority order. If no overlay is open and no game is running, it opens the quit prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public partial class GameManager : MonoBehaviour {

    /// <summary>
    /// Reuses the first inactive rose in the pool rather than creating one. If every rose is
    /// active, nothing spawns and no sound plays.
    /// </summary>
    public void SpawnRose(Vector2 position)
    {
        foreach (GameObject rose in roses)
        {
            if (rose.activeInHierarchy == false)
            {
                rose.SetActive(true);
                SoundManager.instance.PlayRoseSound();

                float roseSize = Random.Range(0.3f, 1.5f);

                // A negative x scale mirrors the sprite, so roses face either way with equal odds.
                int roseDirection = Random.Range(0, 2);
                if (roseDirection == 0)
                {
                    rose.transform.localScale = new Vector2(roseSize, roseSize);
                }
                else
                {
                    rose.transform.localScale = new Vector2(-roseSize, roseSize);
                }

                rose.transform.position = position;
                // Stops after one rose so each call spawns at most one.
                break;
            }
        }
    }

    /// <summary>
    /// Advances rosesNumber only when languages alternate. "fi" moves an even count up by one and
    /// resets an odd count to 0. "en" does the reverse, and leaves 0 at 0.
    /// </summary>
    public void ActivateRosesSwitches(string language)
    {
        // At 0, "en" is lifted to 1 so the en branch below can take it to 2. A sequence may start
        // with either language.
        if (rosesNumber == 0)
        {
            if (language == "fi")
            {
                rosesNumber = 0;
            }

            if (language == "en")
            {
                rosesNumber = 1;
            }
        }

        if (language == "fi")
        {
            if (rosesNumber == 0)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 1)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 2)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 3)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 4)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 5)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 6)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 7)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 8)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 9)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 10)
            {
                rosesNumber += 1;
            }
        }

        // Worked trace: en 0→2, fi 2→3, en 3→4, and so on, until fi 8→9, en 9→10. A tap of the
        // wrong language resets the count to 0.
        if (language == "en")
        {
            if (rosesNumber == 0)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 1)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 2)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 3)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 4)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 5)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 6)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 7)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 8)
            {
                rosesNumber = 0;
            }
            else
            if (rosesNumber == 9)
            {
                rosesNumber += 1;
            }
            else
            if (rosesNumber == 10)
            {
                rosesNumber = 0;
            }
        }
        // At 10, a further "fi" gives 11 and calls again. The rosesOn guard in ActivateRoses
        // prevents a second unlock.
        if (rosesNumber > 9)
        {
            ActivateRoses();
        }
    }

    public void ActivateRoses()
    {
        // Runs once, because rosesOn stays true after this call.
        if (rosesOn == false)
        {
            ShowPopUpMessage("roses", true);
            rosesOn = true;

            int amount = 0;
            int goalForRosesSpawning = rosesHolder.transform.childCount;

            foreach (Transform vakio in rosesHolder.transform)
            {
                amount += 1;
                Instantiate(vakio.gameObject, rosesHolder.transform);

                // Limits the loop to at most childCount*50+1 copies. For example, 2 children allow
                // at most 101 copies. An empty holder creates none.
                if (amount > goalForRosesSpawning * 50)
                {
                    break;
                }
            }

            // Registers the originals and all copies in roses, the pool SpawnRose searches.
            foreach (Transform vakio in rosesHolder.transform)
            {
                roses.Add(vakio.gameObject);
            }
        }
    }

    public void ShowAskForRate()
    {
        if (testVersion == false)
        {
            // Saving the key before showing the screen means the prompt appears at most once per
            // device, even if the player dismisses it.
            if (PlayerPrefs.HasKey("AskedRate") == false)
            {
                PlayerPrefs.SetInt("AskedRate", 1);
                askForRateScreen.SetActive(true);        
            }
        }
    }

    public void RateTheGame()
    {
        Application.OpenURL("market://details?id=fi.VellemexEntertainment.slingshot"); //has to be the package path: "market://details?id=" + Application.bundleIdentifier
        askForRateScreen.SetActive(false);
        ShowPopUpMessage("thanks", true);
        DataManager.instance.AnalyticsRatedGame(true);
    }

    public void CloseAskForRate()
    {
        askForRateScreen.SetActive(false);
        DataManager.instance.AnalyticsRatedGame(false);
    }

    /// <summary>
    /// Back-button handler that closes only the first open screen per press, checked in this order.
    /// </summary>
    public void HitReturn()
    {
        SoundManager.instance.ClickSoundFunction();

        // After a game, the reward screen closes through CloseRewardScreen. Otherwise it is simply
        // hidden.
        if (rewardScreen.activeInHierarchy == true)
        {
            if (afterGameRewardScreen == true)
            {
                CloseRewardScreen();
            }
            else
            {
                rewardScreen.SetActive(false);
            }
        }
        else
        if (openFacebookHolder.activeInHierarchy == true)
        {
            openFacebookHolder.SetActive(false);
        }
        else
        if (cantGetAdsInfo.activeInHierarchy == true)
        {
            cantGetAdsInfo.SetActive(false);
        }
        else
        if (adConfirmationScreen.activeInHierarchy == true)
        {
            adConfirmationScreen.SetActive(false);
        }
        else
        if (purchaseScreen.activeInHierarchy == true)
        {
            purchaseScreen.SetActive(false);
        }
        else
        if (upgradeConfirmationHolder.activeInHierarchy == true)
        {
            upgradeConfirmationHolder.SetActive(false);
        }
        else
        if (GooglePlayCrap.googlePlayInstance.googlePlayLogInHolder.activeInHierarchy == true)
        {
            GooglePlayCrap.googlePlayInstance.CloseLogin();
        }
        else
        if (gameOverScreen.activeInHierarchy == true)
        {
            ReturnToMenuFromEndScreen();
        }
        else
        if (pauseScreen.activeInHierarchy == true)
        {
            ContinueGameFromPause();
        }
        else
        if (askForRateScreen.activeInHierarchy == true)
        {
            CloseAskForRate();
        }
        else
        if (wannaQuitScreen.activeInHierarchy == true)
        {
            wannaQuitScreen.SetActive(false);
        }
        else
        if(gameOn == false)
        {
            OpenWannaQuit();
        }
    }

    public void OpenWannaQuit()
    {
        wannaQuitScreen.SetActive(true);
        SoundManager.instance.PlayThxAndBb();
    }

    public void CloseWannaQuit()
    {
        wannaQuitScreen.SetActive(false);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
