/*
 * Manages a parachute supply crate. ResetThisCrate places it at sky level on a random side and
 * rolls its reward, and Update lowers it one unit per second while the game is on. A bullet can
 * open it and grant the reward; if it reaches the ground instead, only the matching particles play
 * and nothing is granted. Both endings clear crateOnline, hide the crate and start
 * DisableCrateAfter, which plays the crash sound and switches the object off two seconds later.
 */
using UnityEngine;

public class CrateScript : MonoBehaviour
{
    public SpriteRenderer sr, paraSr;
    public Sprite ammoPackSprite, flarePackSprite, xpPack, armorPack, coinPack;
    /// <summary>
    /// 0 is experience, 1 coins, 2 ammo, 3 flares and 4 armor; it selects the sprite, the particles
    /// and the reward granted on opening.
    /// </summary>
    int crateRewardIdentifier;
    public CircleCollider2D colli;
    public ParticleSystem ammoParticles, coinsParticles, xpParticles, armorParticles, flareParticles;
    /// <summary>
    /// True while the crate is falling and unopened; it guards the ground check so a crate already
    /// shot does not land again.
    /// </summary>
    public bool crateOnline;

    void Update()
    {
        if (GameManager.gameOn)
        {
            gameObject.transform.Translate(Vector2.down * Time.deltaTime);

            if (gameObject.transform.position.y < 1.1f && crateOnline)
            {
                CrateHitTheGround();
            }
        }
    }

    public void ResetThisCrate()
    {
        crateOnline = true;
        // Stops a disable still pending from an earlier drop, so it cannot switch off the crate
        // that was just reset.
        StopCoroutine("DisableCrateAfter");

        SoundManager.instance.PlayParachute();

        paraSr.enabled = true;
        sr.enabled = true;

        int sider = Random.Range(0, 2); // 0 = left / below 0

        float locX = 3f;

        // Float Range picks x between 2 and 10 on one side, or between -10 and -2 on the other,
        // keeping the drop out of the middle strip.
        if (sider == 0)
        {
            locX = Random.Range(2f, 10f);
        }
        else
        {
            locX = Random.Range(-2f, -10f);
        }

        float locY = GameManager.skyLevel;

        gameObject.transform.position = new Vector2(locX, locY);
        colli.enabled = true;

        // Rolls 0 to 100 inclusive, so the weights are 20 xp, 20 coins, 40 ammo, 10 flares and 11
        // armor out of 101; a roll of 85, for example, gives flares.
        int rewardType = Random.Range(0, 101);
        if (rewardType < 20) // xp pack
        {
            crateRewardIdentifier = 0;
            sr.sprite = xpPack;
        }
        else if (rewardType < 40) // coins
        {
            crateRewardIdentifier = 1;
            sr.sprite = coinPack;
        }
        else if (rewardType < 80) // ammo
        {
            crateRewardIdentifier = 2;
            sr.sprite = ammoPackSprite;
        }
        else if (rewardType < 90) // flares
        {
            crateRewardIdentifier = 3;
            sr.sprite = flarePackSprite;
        }
        else if (rewardType < 101) // armor
        {
            crateRewardIdentifier = 4;
            sr.sprite = armorPack;
        }
    }

    public void CrateHitTheGround()
    {
        crateOnline = false;

        colli.enabled = false;
        sr.enabled = false;
        paraSr.enabled = false;

        if (crateRewardIdentifier == 0)
        {
            xpParticles.Play();
        }
        if (crateRewardIdentifier == 1)
        {
            coinsParticles.Play();
        }
        if (crateRewardIdentifier == 2)
        {
            ammoParticles.Play();
        }
        if (crateRewardIdentifier == 3)
        {
            flareParticles.Play();
        }
        if (crateRewardIdentifier == 4)
        {
            armorParticles.Play();
        }

        StartCoroutine("DisableCrateAfter");
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        string tagi = col.gameObject.tag;

        // Counts only while the game is on, and the bullet is charged one hit whatever the reward.
        if (tagi.Contains("Bullet") && GameManager.gameOn)
        {
            crateOnline = false;
            col.gameObject.GetComponent<AmmoScript>().Hit();
            colli.enabled = false;
            sr.enabled = false;
            paraSr.enabled = false;

            if (crateRewardIdentifier == 0)
            {
                // Experience is the current wave times 20, doubled while double XP time remains,
                // so wave 3 gives 60 or 120.
                if(GameManager.doubleXpDuration > 0f)
                {
                    GameManager.instance.AddExperience(GameManager.instance.currentWave * 20 * 2);
                    GameManager.instance.ShowPickedUpItem("Experience", GameManager.instance.currentWave * 20 * 2, 0);
                    GameManager.experienceFromLootThisGame += (GameManager.instance.currentWave * 20 * 2);
                }
                else
                {
                    GameManager.instance.AddExperience(GameManager.instance.currentWave * 20);
                    GameManager.instance.ShowPickedUpItem("Experience", GameManager.instance.currentWave * 20, 0);
                    GameManager.experienceFromLootThisGame += (GameManager.instance.currentWave * 20);
                }
                xpParticles.Play();
            }
            if (crateRewardIdentifier == 1)
            {
                // The piggy bank doubles the coin reward from 100 to 200.
                if(GameManager.piggyBankIsActivated)
                {
                    GameManager.instance.ConsumeOrAddCurrency(200);
                    GameManager.instance.ShowPickedUpItem("Coins", 200, 0);
                    GameManager.coinsFromLootThisGame += (200);
                }
                else
                {
                    GameManager.instance.ConsumeOrAddCurrency(100);
                    GameManager.instance.ShowPickedUpItem("Coins", 100, 0);
                    GameManager.coinsFromLootThisGame += (100);
                }
              
                coinsParticles.Play();
            }
            if (crateRewardIdentifier == 2)
            {
                GameManager.instance.CollectAmmoFromZombies(true);
                ammoParticles.Play();
            }
            if (crateRewardIdentifier == 3)
            {
                GameManager.instance.ConsumeOrAddFlares(2);
                GameManager.instance.ShowPickedUpItem("Flare", 2, 0);
                flareParticles.Play();
            }
            if (crateRewardIdentifier == 4)
            {
                // Armor is raised directly on the static field, and UpdateArmor is then called to
                // refresh it.
                GameManager.armor += 50;
                GameManager.instance.UpdateArmor();
                GameManager.instance.ShowPickedUpItem("Armor", 50, 0);
                armorParticles.Play();
            }

            StartCoroutine("DisableCrateAfter");
        }
    }
    System.Collections.IEnumerator DisableCrateAfter()
    {
        SoundManager.instance.PlayBoxCrashSound();
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}
