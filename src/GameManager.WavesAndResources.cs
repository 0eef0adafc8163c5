/*
 * Runs the wave loop and the in-game resources of the GameManager partial class. StartWave fills
 * currentWaveEnemiesStrings with enemy tags up to a health budget, sets up weather and the moon
 * display, and starts SpawnRateWaiter. SpawnRateWaiter then calls SpawnEnemy on a timer and
 * restarts itself, and each call takes one tag and activates a matching inactive pooled object.
 * Ammo, currency, flares and experience are plain fields changed through ConsumeOrAdd-style
 * methods that refresh their texts, and currency and experience are also written to PlayerPrefs.
 * Crates, enemies, bosses and remains are reused pools of child objects. Several timers are
 * coroutines started by name so they can be stopped by name before they restart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameManager : MonoBehaviour
{
    public void UseRevive()
    {
        // Active enemies and bosses are gathered into one list first, and only then moved.
        List<GameObject> listerino = new List<GameObject>();
        gameOverScreen.SetActive(false);
        WeaponManager.instance.UpdateArsenalButtonAvailability(true, false);
        WeaponManager.instance.UpdateArsenalButtonColors("Brown");

        gameOn = true;
        // Restarts the spawn chain, which had stopped with the game; enemies already on screen are
        // kept and only pushed away below.
        UseFlare(1);

        StartCoroutine("SpawnRateWaiter");

        foreach (Transform child in enemiesHolder.transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                listerino.Add(child.gameObject);
            }
        }
        foreach (Transform child in bossesHolder.transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                listerino.Add(child.gameObject);
            }
        }

        // Each enemy is pushed 3 units away from the centre. Anything above y = 0 goes up.
        // Anything else goes right if x > 0, otherwise left. For example, an enemy at (1, -2) ends
        // at (4, -2), and one at (-1, -2) ends at (-4, -2).
        foreach (GameObject enemy in listerino)
        {
            if (enemy.transform.position.y > 0)
            {
                enemy.transform.position = new Vector2(enemy.transform.position.x, enemy.transform.position.y + 3);
            }
            else if (enemy.transform.position.x > 0)
            {
                enemy.transform.position = new Vector2(enemy.transform.position.x + 3, enemy.transform.position.y);
            }
            else
            {
                enemy.transform.position = new Vector2(enemy.transform.position.x - 3, enemy.transform.position.y);
            }
        }
    }

    /// <summary>
    /// Shows only the model for slot 1–4 and derives the fire type and fire rate for it. Under the
    /// first child of weaponsParent, child 0 is the pebble model, so weapon index n sits at child n
    /// + 1. Any other weaponNumber leaves every model hidden, keeps currentWeaponIndex as it was,
    /// and uses fire-rate level 0.
    /// </summary>
    public void SwitchWeapon( int weaponNumber)
    {
        //First disable all
        foreach (Transform child in weaponsParent.transform.GetChild(0).transform)
        {
            child.gameObject.SetActive(false);
        }

        int fireRateLevel = 0;

        //Choose in use
        if (weaponNumber == 1)
        {
            weaponsParent.transform.GetChild(0).GetChild(WeaponManager.selectedWeapon1 + 1).gameObject.SetActive(true);
            currentWeaponIndex = WeaponManager.selectedWeapon1;
            fireRateLevel = WeaponManager.selectedWeapon1FireRateBonus;
        }
        if (weaponNumber == 2)
        {
            weaponsParent.transform.GetChild(0).GetChild(WeaponManager.selectedWeapon2 + 1).gameObject.SetActive(true);
            currentWeaponIndex = WeaponManager.selectedWeapon2;
            fireRateLevel = WeaponManager.selectedWeapon2FireRateBonus;
        }
        if (weaponNumber == 3)
        {
            weaponsParent.transform.GetChild(0).GetChild(WeaponManager.selectedWeapon3 + 1).gameObject.SetActive(true);
            currentWeaponIndex = WeaponManager.selectedWeapon3;
            fireRateLevel = WeaponManager.selectedWeapon3FireRateBonus;
        }
        if (weaponNumber == 4)
        {
            weaponsParent.transform.GetChild(0).GetChild(WeaponManager.selectedWeapon4 + 1).gameObject.SetActive(true);
            currentWeaponIndex = WeaponManager.selectedWeapon4;
            fireRateLevel = WeaponManager.selectedWeapon4FireRateBonus;
        }

        // The fire type decides whether the automatic-weapon tip is shown. Type 2 shows it until
        // completedAutomaticWeaponTip is set.
        WeaponManager.currentFireType = WeaponManager.instance.weaponFireType[currentWeaponIndex];

        if (WeaponManager.currentFireType == 2 && !completedAutomaticWeaponTip)
        {
            automaticWeaponTip.SetActive(true);
        }
        else
        {
            automaticWeaponTip.SetActive(false);
        }

        // Fire rate is the base minus the per-level decrease times the slot's bonus level, both
        // read at WeaponManager.weaponIndexInUse. With base 1.0, decrease 0.05 and level 3, the
        // result is 0.85. Accessory 7 takes off 0.1 more, giving 0.75, and accessory 13 takes off
        // a further 0.15.
        WeaponManager.selectedFireRate = WeaponManager.instance.weaponFireRateBases[WeaponManager.weaponIndexInUse] - WeaponManager.instance.weaponFireRateDecreaseByLevel[WeaponManager.weaponIndexInUse] * fireRateLevel;
        fireRate = WeaponManager.selectedFireRate;

        if (WeaponManager.instance.accessoryEnabledList[7] == 1)
        {
            fireRate = fireRate - 0.1f;
        }
        if (WeaponManager.instance.accessoryEnabledList[13] == 1)
        {
            fireRate = fireRate - 0.15f;
        }

        UpdateAmmo();
    }

    public void SpawnRandomCrate()
    {
        // Random.Range with ints excludes the top, so this is 0–7, and the first crate has a 1 in
        // 8 chance. A second crate then has a 1 in 10 chance, and a third another 1 in 10. The
        // tutorial forces 999 so that no crate is spawned.
        int crateLotteryNumber = Random.Range(0, 8);
        if (GameManager.tutorialIsOn == true)
        {
            crateLotteryNumber = 999;
        }
        if (crateLotteryNumber == 1)
        {
            StartCoroutine("SpawnCrate");

            int secondCrateLotteryNumber = Random.Range(0, 10);
            if (secondCrateLotteryNumber == 1)
            {
                StartCoroutine("SpawnCrate");

                int thirdCrateLotteryNumber = Random.Range(0, 10);
                if (thirdCrateLotteryNumber == 1)
                {
                    StartCoroutine("SpawnCrate");
                }
            }
        }
    }
    IEnumerator SpawnCrate()
    {
        // The integer overload gives a whole-second delay from 0 to 14.
        float randomWait = Random.Range(0, 15);

        yield return new WaitForSeconds(randomWait);

        // Skips the spawn if the game ended during the wait. Otherwise it takes the first inactive
        // crate in the pool. If every crate is active, nothing spawns.
        if (gameOn)
        {
            foreach (Transform child in crateHolder.transform)
            {
                if (!child.gameObject.activeInHierarchy)
                {
                    child.gameObject.SetActive(true);
                    child.gameObject.GetComponent<CrateScript>().ResetThisCrate();
                    break;
                }
            }
        }
    }

    //THEATER THINGS
    IEnumerator DisableLaugh(int wave)
    {
        // laughIsOn is read in StartWave so a new laugh is never started while one is still
        // running.
        laughIsOn = true;
        // 0–15 from the integer overload.
        int randomLaughNum = Random.Range(0, 16);
        if (randomLaughNum > 15)
        {
            randomLaughNum = 15;
        }
        // StartWave only calls this for waves above 1, so this forces laugh 15 on waves 6, 11, 16
        // and so on. These are the waves right after each boss wave. Laugh 15 keeps the eyes on
        // for 6.5 seconds.
        if (((wave - 1) % 5) == 0)
        {
            randomLaughNum = 15;
        }
        SoundManager.instance.PlayRandomLaugh(randomLaughNum);

        //choose eye length based on laugh num
        {
            float wait = 2f;
            if (randomLaughNum >= 0 && randomLaughNum <= 4)
            {
                wait = 2f;
            }
            if (randomLaughNum >= 5 && randomLaughNum <= 9)
            {
                wait = 2f;
            }
            if (randomLaughNum >= 10 && randomLaughNum <= 14)
            {
                wait = 1f;
            }
            if (randomLaughNum == 15)
            {
                wait = 6.5f;
            }

            laughWhyIsntThisWorking.SetInteger("State", 1);
            characterLeftLeggedEye1.SetActive(true);
            characterLeftLeggedEye2.SetActive(true);
            characterRightLeggedEye1.SetActive(true);
            characterRightLeggedEye2.SetActive(true);

            yield return new WaitForSeconds(wait);

        }

        // Clears the animator state and puts both heads back at their local origin after the laugh
        // pose.
        laughWhyIsntThisWorking.SetInteger("State", 0);
        head1.transform.localPosition = new Vector2(0f, 0f);
        head2.transform.localPosition = new Vector2(0f, 0f);
        characterLeftLeggedEye1.SetActive(false);
        characterLeftLeggedEye2.SetActive(false);
        characterRightLeggedEye1.SetActive(false);
        characterRightLeggedEye2.SetActive(false);

        laughIsOn = false;
    }

    //FUNCTIONS
    public void StartWave()
    {
        // Saves the remaining double XP time each time a wave starts.
        PlayerPrefs.SetFloat(DataManager.instance.doubleXpDurationFunnyString, doubleXpDuration);
        DataManager.instance.AnalyticsTotalWaves();

        // NewMoonCycle is stopped and restarted, so only one 2-second moon timer runs. It reads
        // thisIsBossRound after its wait, and by then the assignment below in this same call has
        // already run.
        startNewMoonCycle = false;
        currentHealthKilled = 0;
        StopCoroutine("NewMoonCycle");
        StartCoroutine("NewMoonCycle");
        firstEnemyOfWave = true;

        SoundManager.instance.WaveSoundFunction();

        // Pays the bonus before currentWave is raised, so it is 10 times the wave just finished.
        // Starting wave 4 (currentWave was 3) pays 30, and starting wave 1 pays 0.
        ConsumeOrAddCurrency(currentWave * 10);
        coinsFromRoundBonusThisGame = coinsFromRoundBonusThisGame + currentWave * 10;

        // Only on the first wave of a game: applies the chosen background, and shows the hard hats
        // only for background 1.
        if (currentWave == 0)
        {
            WorldManager.Instance.ChangeBackground(WorldManager.selectedBackgroundNumber);

            if (WorldManager.selectedBackgroundNumber == 1)
            {
                hardHat1.SetActive(true);
                hardHat2.SetActive(true);
            }
            else
            {
                hardHat1.SetActive(false);
                hardHat2.SetActive(false);
            }
        }

        currentWave = currentWave + 1;

        if (currentWave > waveRecord)
        {
            DataManager.instance.AnalyticsReachedRound(currentWave);
        }

        if (currentWave > 1)
        {
            if (!laughIsOn)
            {
                StartCoroutine(DisableLaugh(currentWave));
            }
            DataManager.instance.AddData(DataManager.instance.totalWavesCompletedString, 1);
        }

        GooglePlayCrap.googlePlayInstance.CompleteWaveAchievements(currentWave);

        // The record marker on the moon path turns by -180 × wavePercentageRecord - 10 degrees. A
        // record of 0.5 gives -100°.
        if (currentWave >= waveRecord)
        {
            hiscoreMoonpathHolder.SetActive(true);
            hiscoreMoonpathHolder.transform.rotation = Quaternion.Euler(0, 0, -180 * wavePercentageRecord - 10);
        }
        else
        {
            hiscoreMoonpathHolder.SetActive(false);
        }

        if (currentWave == 2)
        {
            activateDoubleXpThing.SetInteger("State", 0);
        }

        // Leftover tags from the previous wave are dropped, so the new list holds only this wave's
        // enemies.
        if (currentWaveEnemiesStrings.Count > 0)
        {
            currentWaveEnemiesStrings.Clear();
        }

        //Spawns enemies
        List<string> enemiesToSpawn = new List<string>();

        //Official max is 50 * wave number
        int maxHealthInRound = 50 * currentWave;
        int healthInRoundCurrent = 0;

        //Collect boss strings only on boss wave
        thisIsBossRound = false;
        // Every fifth wave is a boss wave holding a single boss tag. Wave 10 asks for boss index
        // 1. If allbossStrings has fewer entries than that, the index is clamped to the last boss,
        // so later boss waves repeat it.
        int bossWave = 5;
        if ((currentWave % bossWave) == 0)
        {
            thisIsBossRound = true;

            int bossIndex = (currentWave / bossWave) - 1;
            if (allbossStrings.Count < bossIndex + 1)
            {
                bossIndex = allbossStrings.Count - 1;
            }
            enemiesToSpawn.Add(allbossStrings[bossIndex]);

            // The boss carries the whole round budget as its health. For example, wave 10 gives
            // 500.
            healthInRoundCurrent = healthInRoundCurrent + maxHealthInRound;
            currentBossHealth = healthInRoundCurrent;
            currentBossStartHealth = healthInRoundCurrent;
        }
        if (thisIsBossRound && !GameManager.tutorialIsOn)
        {
            SoundManager.instance.BossRoundSoundFunction();
            bossUiHolder.SetActive(true);
            UpdateBossUserInterface();
        }
        else
        {
            bossUiHolder.SetActive(false);
        }

        //Collect enemy strings until max health per round found
        if (!thisIsBossRound)
        {
            // The loop resets i every pass, so it only ends through the break once the summed
            // health reaches the budget. Draws for enemy types whose wave requirement is above
            // currentWave add nothing. For example, wave 3 has a budget of 150, and random
            // eligible types are added until their healths reach at least 150, possibly going
            // over.
            for (int i = 0; i < maxHealthInRound; i++)
            {
                int randomNum = Random.Range(0, allEnemyStrings.Count);

                if (currentWave >= allEnemyWaveRequirements[randomNum])
                {
                    enemiesToSpawn.Add(allEnemyStrings[randomNum]);
                    healthInRoundCurrent = healthInRoundCurrent + allEnemyHealths[randomNum];
                }

                i = 0;

                if (healthInRoundCurrent >= maxHealthInRound)
                {
                    break;
                }
            }
        }

        // amountOfHealthInTheRound keeps the actual total, which can be above 50 × wave.
        amountOfHealthInTheRound = healthInRoundCurrent;

        foreach (string enemyString in enemiesToSpawn)
        {
            currentWaveEnemiesStrings.Add(enemyString);
        }
        // Both counters start at the number of tags. SpawnEnemy lowers the spawn count, and the
        // kill count is left for the code that handles kills.
        enemiesLeftToSpawn = currentWaveEnemiesStrings.Count;
        enemiesLeftToKill = enemiesLeftToSpawn;

        //thunder setup
        itsRaining = false;
        // Rain and thunder from the last wave are stopped before this wave's weather is rolled.
        SoundManager.instance.StopRain();
        rainParticles.Stop();
        StopCoroutine("ThunderCycle");

        //about 5% chance to rain on normal round
        int rainLottery = Random.Range(1, 20);
        if (rainLottery == 1)
        {
            rainParticles.Play();
            itsRaining = true;
            SoundManager.instance.StartRain();
        }

        //rain and thunder forced on boss round
        if (thisIsBossRound)
        {
            rainParticles.Play();
            SoundManager.instance.StartRain();

            itsRaining = true;
            itsThunder = true;
            StartCoroutine("ThunderCycle");
        }

        // Starts the timed spawn chain that works through currentWaveEnemiesStrings.
        StartCoroutine("SpawnRateWaiter");

        waveTextHolderWithAnim.SetActive(true);
        waveText.text = currentWave + "";
        // Stopping first restarts the 3-second timer, so a quick second wave does not inherit an
        // older, shorter countdown.
        StopCoroutine("DisableWaveHolder");
        StartCoroutine("DisableWaveHolder");

        if (!GameManager.tutorialIsOn)
        {
            SpawnRandomCrate();
        }
    }

    IEnumerator ThunderCycle()
    {
        // Whole seconds from 3 to 9 between strikes.
        float randomWait = Random.Range(3, 10);

        yield return new WaitForSeconds(randomWait);

        SoundManager.instance.ThunderSoundFunction();

        yield return new WaitForSeconds(0.03f);

        // Each run schedules the next one, so thunder keeps going until StartWave stops
        // ThunderCycle by name. The flash runs as its own coroutine so it does not delay the
        // chain.
        StartCoroutine("ThunderCycle");
        StartCoroutine(ThunderFlash());
    }
    IEnumerator ThunderFlash()
    {
        // Restores the colour the camera had before the 0.03-second flash.
        Color oldColor = thunderCamera.backgroundColor;

        thunderCamera.backgroundColor = thunderFlashColor;
        yield return new WaitForSeconds(0.03f);
        thunderCamera.backgroundColor = oldColor;
    }

    IEnumerator NewMoonCycle()
    {
        // After 2 seconds, shows either the wave number or the boss image on the moon and resets
        // both rotations to zero. startNewMoonCycle tells other code the moon cycle may begin.
        yield return new WaitForSeconds(2);
        moonRoundText.text = currentWave + "";

        if (thisIsBossRound)
        {
            moonRoundText.gameObject.SetActive(false);
            moonBossRoundImage.enabled = true;
            moonNormalImage.enabled = false;
        }
        else
        {
            moonRoundText.gameObject.SetActive(true);
            moonBossRoundImage.enabled = false;
            moonNormalImage.enabled = true;
        }

        moonHolder.SetActive(true);
        startNewMoonCycle = true;
        moonTargetObject.transform.rotation = Quaternion.Euler(0, 0, 0);
        moonHolder.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
    IEnumerator DisableWaveHolder()
    {
        yield return new WaitForSeconds(3);
        waveTextHolderWithAnim.SetActive(false);
    }
    /// <summary>
    /// Takes a random remaining tag and activates the first inactive object in the matching pool
    /// (bosses on boss rounds, enemies otherwise) whose tag matches it. The tag is removed and
    /// enemiesLeftToSpawn lowered only on success. If every matching object is busy, the tag stays
    /// and the next tick of SpawnRateWaiter tries again.
    /// </summary>
    public void SpawnEnemy()
    {
        //Spawn the next enemy
        //Getting next enemy:
        bool hasEnemyToSpawn = false;

        if (currentWaveEnemiesStrings.Count > 0)
        {
            hasEnemyToSpawn = true;
        }

        bool foundAndActivatedEnemy = false;

        if (hasEnemyToSpawn)
        {
            int randomIndex = Random.Range(0, currentWaveEnemiesStrings.Count);
            string currentEnemyString = currentWaveEnemiesStrings[randomIndex];

            if (thisIsBossRound)
            {
                foreach (GameObject boss in bosses)
                {
                    if (boss.tag == currentEnemyString)
                    {
                        if (!boss.activeInHierarchy)
                        {
                            currentWaveEnemiesStrings.RemoveAt(randomIndex);
                            boss.SetActive(true);
                            boss.GetComponent<EnemyScript>().ResetEnemy();
                            foundAndActivatedEnemy = true;
                        }
                    }
                    if (foundAndActivatedEnemy)
                    {
                        enemiesLeftToSpawn--;
                        break;
                    }
                }
            }
            else
            {
                foreach (GameObject enemy in enemies)
                {
                    if (enemy.tag == currentEnemyString)
                    {
                        if (!enemy.activeInHierarchy)
                        {
                            currentWaveEnemiesStrings.RemoveAt(randomIndex);
                            enemy.SetActive(true);
                            enemy.GetComponent<EnemyScript>().ResetEnemy();
                            foundAndActivatedEnemy = true;
                        }
                    }
                    if (foundAndActivatedEnemy)
                    {
                        enemiesLeftToSpawn--;
                        break;
                    }
                }
            }
        }
        else
        {
            //no more enemies to spawn
        }
    }

    /// <summary>
    /// The spawn timer checks enemiesLeftToSpawn on entry, then waits, spawns one enemy and starts
    /// itself again. The chain therefore ends by itself once the count reaches 0.
    /// </summary>
    IEnumerator SpawnRateWaiter()
    {
        //only wait and spawn if there are still more enemies to spawn
        if (enemiesLeftToSpawn > 0)
        {
            //Another 2 sec extra in round 1
            float baseWait = 1.75f;
            if (currentWave == 1)
            {
                baseWait = baseWait + 2;
            }
            if (currentWave == 2)
            {
                baseWait = baseWait + 1;
            }
            if (currentWave == 3)
            {
                baseWait = baseWait + 0.5f;
            }

            // The time saver from WeaponManager is looked up with the previous wave number. The
            // first spawn of each wave uses 2 s minus the same saver instead of the base wait.
            float waiter = baseWait - WeaponManager.instance.CheckWaveTimeSaver(currentWave - 1);

            if (firstEnemyOfWave)
            {
                waiter = 2f - WeaponManager.instance.CheckWaveTimeSaver(currentWave - 1);
            }
            firstEnemyOfWave = false;

            //coat increase
            if (WeaponManager.instance.accessoryEnabledList[15] == 1)
            {
                waiter = waiter * 0.66f;
            }

            // The 0.2-second floor comes before the instant-spawn and spawnFixer steps, so those
            // two steps can still go below it, down to the later 0.05 floor.
            if (waiter < 0.2f)
            {
                waiter = 0.2f;
            }

            //chance to spawn zombie immediately grows with the wave, up to about 20%
            int instantSpawnLottery = Random.Range(0, 101);
            int instantSpawnLotteryWave = currentWave;
            if (instantSpawnLotteryWave > 20)
            {
                instantSpawnLotteryWave = 20;
            }
            if (instantSpawnLottery <= instantSpawnLotteryWave)
            {
                nextSpawnIsInstant = true;
            }

            if (nextSpawnIsInstant)
            {
                nextSpawnIsInstant = false;
                waiter = 0.1f;
            }

            // spawnFixer is used once and then cleared after the wait.
            if (fixSpawnRate)
            {
                fixSpawnRate = false;
                waiter = waiter - spawnFixer;
            }

            if (waiter < 0.05f)
            {
                waiter = 0.05f;
            }

            // Freeze time is added last, so it is not limited by either floor. For example, wave 2
            // with no saver, no accessory and no lottery hit waits 2.75 s plus zombiesFreezedTime.
            waiter = waiter + zombiesFreezedTime;

            yield return new WaitForSeconds(waiter);

            spawnFixer = 0;
            SpawnEnemy();
            StartCoroutine("SpawnRateWaiter");
        }
    }

    /// <summary>
    /// A negative amount spends ammo from the slot in use, and a positive one adds to it.
    /// </summary>
    public void ConsumeOrAddAmmo(int amount)
    {
        if (WeaponManager.weaponInUse == 1)
        {
            weapon1ammoAmount = weapon1ammoAmount + amount;
        }
        if (WeaponManager.weaponInUse == 2)
        {
            weapon2ammoAmount = weapon2ammoAmount + amount;
        }
        if (WeaponManager.weaponInUse == 3)
        {
            weapon3ammoAmount = weapon3ammoAmount + amount;
        }
        if (WeaponManager.weaponInUse == 4)
        {
            weapon4ammoAmount = weapon4ammoAmount + amount;
        }

        //Switch to pebbles when all ammo is gone
        if (!pebblesSelected && !tutorialIsOn)
        {
            // Only when all four slots are exactly zero does play fall back to pebbles: weapon
            // models hidden, hands spread, rock pile shown, fire type 1, and child 0 (the pebble
            // model) shown. pebblesSelected stops this from running again, and the tutorial never
            // switches.
            if (weapon1ammoAmount == 0 && weapon2ammoAmount == 0 && weapon3ammoAmount == 0 && weapon4ammoAmount == 0)
            {
                foreach (Transform child in weaponsParent.transform.GetChild(0).transform)
                {
                    child.gameObject.SetActive(false);
                }
                pebbleHandHolder.transform.localPosition = new Vector3(-0.2f, 0f, 0f);
                pebbleHand2Holder.transform.localPosition = new Vector3(0.2f, 0f, 0f);
                pebbleHandRock.SetActive(false);
                rockPileWorld.SetActive(true);
                SoundManager.instance.PlayRockAppear();
                pebblesSelected = true;
                WeaponManager.currentFireType = 1;
                weaponsParent.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            }
        }

        UpdateAmmo();
    }

    public void UpdateAmmo()
    {
        weapon1ammoText.text = weapon1ammoAmount + "";
        weapon2ammoText.text = weapon2ammoAmount + "";
        weapon3ammoText.text = weapon3ammoAmount + "";
        weapon4ammoText.text = weapon4ammoAmount + "";
    }

    public void UpdateArmor()
    {
        // Armor can go below zero, but the text never shows less than 0.
        int displayNumber = armor;
        if (displayNumber < 0)
        {
            displayNumber = 0;
        }
        armorText.text = displayNumber + "";
        StartCoroutine(ArmorFlash());
    }
    IEnumerator ArmorFlash()
    {
        armorFlashAnim.SetInteger("State", 1);
        // Keeping state 1 for two frame ends lets the animator pick up the flash before the state
        // goes back to 0.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        armorFlashAnim.SetInteger("State", 0);
    }

    //CURRENCY THINGS
    public void ConsumeOrAddCurrency(int amount)
    {
        // Gains play "Gain", spends show the amount and play "Spend", and zero plays no animation.
        if (amount > 0)
        {
            currencyAnimator.SetTrigger("Gain");
        }
        else if (amount < 0)
        {
            spentMoney.text = amount + "";
            currencyAnimator.SetTrigger("Spend");
        }

        // Only gains made while the game is on and not paused count toward coinsThisGame. currency
        // changes and is saved either way.
        if (amount > 0 && GameManager.gameOn && !pauseScreen.activeInHierarchy)
        {
            coinsThisGame = coinsThisGame + amount;
        }

        currency = currency + amount;
        PlayerPrefs.SetInt(DataManager.instance.currencyFunnyString, currency);
        UpdateCurrencyText();
    }

    IEnumerator CoinVisuals(int startEntry, int endEntry)
    {
        // The gap uses integer division. Going from 0 to 95 gives a gap of 9, so the text shows 0,
        // 9, 18 … 81, one value every 0.025 s, before the end amount.
        int gap = (endEntry - startEntry) / 10;
        int numToDisplay = startEntry;

        float time = 0.025f;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay += gap;
        currencyText.text = numToDisplay + "";
        yield return new WaitForSeconds(time);
        numToDisplay = endEntry; //the last step lands on the end amount, which the gaps may fall short of
        currencyText.text = numToDisplay + "";
    }

    //FLARE THINGS
    public void ConsumeOrAddFlares(int amount)
    {
        // A negative amount uses flares. Every flare counter text is refreshed.
        flares = flares + amount;
        UpdateOwnageTexts();
    }

    //EXPERIENCE THINGS
    public void ShowPickedUpItem(string itemId, int itemAmount, int weaponIndex)
    {
        SoundManager.instance.AlertSoundFunction();

        // The popup moves up 80 units while the out-of-ammo banner is visible so the two do not
        // overlap.
        if (outOfAmmoHolder.activeInHierarchy)
        {
            pickedUpItemHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 80f);
        }
        else
        {
            pickedUpItemHolder.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
        }

        // Every icon is hidden first, and only the one matching itemId is shown. An unknown id
        // shows the holder with its previous text.
        pickedUpItemHolder.SetActive(true);
        pickedUpItemFlare.SetActive(false);
        pickedUpItemArmor.SetActive(false);
        pickedUpItemCoins.SetActive(false);
        pickedUpItemAmmo.SetActive(false);
        pickedUpItemExperience.SetActive(false);

        if (itemId == "Flare")
        {
            pickedUpItemText.text = "+" + itemAmount + " " + Translator.instance.Flare();
            ingameFlaresFlash.SetTrigger("Flash");
            pickedUpItemFlare.SetActive(true);
        }
        if (itemId == "Armor")
        {
            pickedUpItemText.text = "+" + itemAmount + " " + Translator.instance.Armor();
            pickedUpItemArmor.SetActive(true);
            UpdateArmor();
        }
        if (itemId == "Coins")
        {
            pickedUpItemText.text = "+" + itemAmount + " " + Translator.instance.Coins();
            pickedUpItemCoins.SetActive(true);
        }
        if (itemId == "Experience")
        {
            pickedUpItemText.text = "+" + itemAmount + " XP";
            pickedUpItemExperience.SetActive(true);
        }
        if (itemId == "Ammo")
        {
            pickedUpItemText.text = "+" + itemAmount + " " + Translator.instance.Ammo();
            pickedUpItemAmmo.SetActive(true);

            Image img = pickedUpItemAmmo.GetComponent<Image>();
            img.sprite = WeaponManager.instance.weaponSprites[weaponIndex];
            // The ammo icon is sized to the pixel size of the weapon sprite's texture.
            img.rectTransform.sizeDelta = new Vector2(img.sprite.texture.width, img.sprite.texture.height);
        }
        StartCoroutine("DisablePickedUpItemHolder");
    }
    IEnumerator DisablePickedUpItemHolder()
    {
        yield return new WaitForSeconds(1.5f);
        pickedUpItemHolder.SetActive(false);
    }

    public void AddExperience(int amount)
    {
        // The bonus multiplier is applied and then cut to an int. For example, 15 × 1.5 = 22.5
        // gives 22.
        amount = (int)(amount * xpTreeBonusAmount);


        if (amount > 0 && gameOn)
        {
            experienceThisGame = experienceThisGame + amount;
        }

        experience = experience + amount;
        PlayerPrefs.SetInt(DataManager.instance.xpFunnyString, experience);
        UpdateExperienceBarsAndLevels();
    }

    public void UpdateExperienceBarsAndLevels()
    {
        //find current level
        int currentLevel = 0;
        string levelText = string.Empty;

        // Every threshold the experience reaches sets the level to that threshold's position + 1.
        // For ascending thresholds, this is the count reached. Because IndexOf returns the first
        // match, repeated threshold values all map to the first one's position.
        foreach (int level in levelRequirements)
        {
            if (experience >= level)
            {
                currentLevel = levelRequirements.IndexOf(level) + 1;
                playerLevel = currentLevel - 1;
            }
        }
        // Levels below 10 get a leading zero, so level 7 shows as "07".
        if (currentLevel < 10)
        {
            levelText = "0";
        }

        levelText = levelText + currentLevel;

        playerLevelText.text = levelText;





        int calculateRewardAmount = 0;
        // The ad reward is twice the currency record, rounded up to a multiple of 10 and capped at
        // 10000. A record of 203 gives 405, which rises to 410. A record of 160 gives exactly 320.
        // A record of 150 or less pays a flat 300.
        if (currencyRecord > 150)
        {
            calculateRewardAmount = currencyRecord * 2 - 1; //one short, as the loop below adds one before it looks for a round ten

            for (int i = 0; i < 100; i++)
            {
                calculateRewardAmount = calculateRewardAmount + 1;
                if (calculateRewardAmount % 10 == 0)
                {
                    i = 1000;
                }
                if (calculateRewardAmount > 10000)
                {
                    calculateRewardAmount = 10000;
                }
            }
        }
        else
        {
            calculateRewardAmount = 300;
        }

        foreach (Text rewardText in coinRewardFromAdTexts)
        {
            rewardText.text = "+" + calculateRewardAmount + "";
            // Font size shrinks as the text grows: "+300" stays at 60, "+4100" gets 55 and
            // "+10000" gets 45.
            rewardText.fontSize = 60;

            if (rewardText.text.Length > 4)
            {
                rewardText.fontSize = 55;
            }
            if (rewardText.text.Length > 5)
            {
                rewardText.fontSize = 45;
            }
            if (rewardText.text.Length > 6)
            {
                rewardText.fontSize = 40;
            }
        }

        coinRwardFromAdText.text = "" + calculateRewardAmount;

        // Fills the bar between the previous and next thresholds, capped at full. With thresholds
        // [0, 100, 250] and 180 XP, the level is 2 and the text is "180/250". The fill is (180 -
        // 100) / (250 - 100) ≈ 0.53.
        int nextLevel = Mathf.Min(currentLevel, levelRequirements.Count - 1); //the last level has no next one: its bar stays full
        experienceAmount.text = experience + "/" + levelRequirements[nextLevel];
        experienceBar.rectTransform.localScale = new Vector2(Mathf.Min(1f, ((float)experience - levelRequirements[nextLevel - 1]) / ((float)levelRequirements[nextLevel] - levelRequirements[nextLevel - 1])), 1);
    }

    public void UpdateCurrencyText()
    {
        currencyText.text = currency + "";
    }

    public void UpdateOwnageTexts()
    {
        foreach (Text text in flaresAmountTexts)
        {
            text.text = flares + "";
        }
    }

    public void UpdateWaveRecordBelowCurrencyText()
    {
        // Shows the record minus one, with zero shown as 0. For example, a record of 12 shows as
        // "11".
        if (waveRecord == 0)
        {
            waveRecordUnderCurrencyText.text = "0";
        }
        else
        {
            waveRecordUnderCurrencyText.text = (waveRecord - 1) + "";
        }
    }

    //Other things
    public void ZombieBreakParticles(Vector2 position, int enemyIdNum)
    {
        // Takes the first inactive remains object in the pool, shows only its part for enemyIdNum
        // and places it at the given position. It is hidden again after 1 second. If all remains
        // are in use, nothing is shown.
        foreach (Transform child in remainsHolder.transform)
        {
            if (!child.gameObject.activeInHierarchy)
            {
                foreach (Transform remainsPart in child.transform)
                {
                    remainsPart.gameObject.SetActive(false);
                }
                child.GetChild(enemyIdNum).gameObject.SetActive(true);

                child.gameObject.transform.position = position;
                child.gameObject.SetActive(true);

                StartCoroutine(disableRemains(child.gameObject));
                break;
            }
        }
    }
    IEnumerator disableRemains(GameObject remains)
    {
        yield return new WaitForSeconds(1f);
        remains.SetActive(false);
    }
}
