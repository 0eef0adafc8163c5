/*
 * Runs one enemy from spawn to death. ResetEnemy, called from Start and again each time the enemy
 * is reused, restores health and speed and may roll a hidden loot reward. It also places the enemy
 * on one side of the field (tutorial phases can fix the side) and flips it to face the centre.
 * Each frame, Update scales the health bar and walks the enemy toward the player unless zombies
 * are frozen or the game is off; a tutorial dummy follows a scripted approach-and-retreat path
 * instead. OnTriggerEnter2D turns bullet or player contact into damage, with critical and headshot
 * doubling, and on death pays out experience, coins and the rolled reward before deactivating the
 * object. Health, armor, tutorial phase and wave counters are shared through static GameManager
 * fields.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour {

	public string enemyIdentifier;
	public int enemyIdNumber; //used for spawning break particles
	public float maxHealth;
	public float health;
	public float startMovementSpeed;
	/// <summary>
	/// World y of the colliding object above which a hit counts as a headshot; it only applies when
	/// ableToHeadshotThisZombie and ableToTakeDamage are both true.
	/// </summary>
	public float headsShotAboveThisY;
	public bool ableToHeadshotThisZombie;
	private float movementSpeed; //current speed, changed when zombies freezes and similar
	public GameObject healthBar;
	public SpriteRenderer healthBarSpriteRenderer;
	public GameObject healthBarHolder;
	public GameObject player; //references the player
	/// <summary>
	/// Set true by ResetEnemy and false on death; Update only moves the enemy while this and
	/// ableToAttack are both true.
	/// </summary>
	private bool alive;
	/// <summary>
	/// When false, Update stops movement and hides the health bar every frame; Diggers start with
	/// it false.
	/// </summary>
	public bool ableToAttack; //plants use this
	/// <summary>
	/// Gates headshots and every health change in OnTriggerEnter2D.
	/// </summary>
	public bool ableToTakeDamage; // for flames
	public bool isBoss;
	public bool isTutorialDummy;
	public GameObject tutorialHand;

	public GameObject rewardVisualItemsParent;
	/// <summary>
	/// -1 means no reward; 0 to 9 picks both the visible child under rewardVisualItemsParent and
	/// the payout given on death.
	/// </summary>
	private int extraRewardIdentifier;//normal attack
	public bool ableToDoExtraReward;

	public Animator enemyMotionsAnimator;
	public Animation headKnock;
	void Start ()
	{
		ResetEnemy();
	}
	//activated in the enenmyspawner script
	public void ResetEnemy()
	{
		if(isBoss)
		{
			// Boss health scales with the wave, so wave 4 gives 200; it is set before health
			// copies it, so a boss always starts at the scaled value.
			maxHealth = GameManager.instance.currentWave * 50;
		}
		if(headKnock)
		{
			// Puts the head back in place, because a headshot plays headKnock and may leave it
			// displaced.
			headKnock.gameObject.transform.localPosition = new Vector2(0,0);
			headKnock.gameObject.transform.localEulerAngles = new Vector2(0,0);
		}

		health = maxHealth;
		movementSpeed = startMovementSpeed;

		extraRewardIdentifier = -1;
		if(ableToDoExtraReward)
		{
			// Hides every reward visual first so a reused enemy does not keep showing the previous
			// reward.
			foreach(Transform child in rewardVisualItemsParent.transform)
			{
				child.gameObject.SetActive(false);
			}
			int itemChance = 25;
			// The integer Range excludes its upper bound, giving 0 to 24, so only a roll of 1
			// grants a reward: 1 chance in 25.
			int extraRewardChance = Random.Range(0, itemChance);

			// The tutorial forces 2 (no reward), except in phase 11, which forces 1 so a reward is
			// guaranteed.
			if(GameManager.tutorialIsOn == true)
			{
				extraRewardChance = 2;
				if(GameManager.tutorialPhaseNumber == 11)
				{
					extraRewardChance = 1;
				}
			}
			if(extraRewardChance == 1) //this means we give a power boost
			{
				extraRewardIdentifier = Random.Range(0, rewardVisualItemsParent.transform.childCount);
				//ablity to choose what the reward is separately
				int xpCoinsSpread = Random.Range(0, 101);
				if(GameManager.tutorialPhaseNumber == 11)
				{
					// A fixed 30 falls in the second bucket, so tutorial phase 11 always gives
					// reward 1 (coins).
					xpCoinsSpread = 30;
				}
				if(xpCoinsSpread < 25)
				{
					extraRewardIdentifier = 0;
				}

				else if(xpCoinsSpread < 45)
				{
					extraRewardIdentifier = 1;
				}

				else if(xpCoinsSpread < 61)
				{
					extraRewardIdentifier = 2;
				}

				else if(xpCoinsSpread < 72)
				{
					extraRewardIdentifier = 3;
				}

				else if(xpCoinsSpread < 80)
				{
					extraRewardIdentifier = 4;
				}

				else if(xpCoinsSpread < 86)
				{
					extraRewardIdentifier = 5;
				}

				else if(xpCoinsSpread < 91)
				{
					extraRewardIdentifier = 6;
				}

				else if(xpCoinsSpread < 95)
				{
					extraRewardIdentifier = 7;
				}

				else if(xpCoinsSpread < 98)
				{
					extraRewardIdentifier = 8;
				}

				else if(xpCoinsSpread < 101)
				{
					extraRewardIdentifier = 9;
				}


			}
			if(extraRewardIdentifier >= 0)
			{
				// The reward parent needs a child for every index the ladder can produce, 0 to 9,
				// or GetChild fails.
				rewardVisualItemsParent.transform.GetChild(extraRewardIdentifier).gameObject.SetActive(true);
			}
		}
		alive = true;
		ableToAttack = true;

	
		// Diggers start with no health bar and no movement, since Update only walks the enemy
		// while ableToAttack is true.
		if(enemyIdentifier == "Digger")
		{
			healthBarHolder.SetActive(false);
			ableToAttack = false;

		}

		//random value to determine what side we should spawn on
		int whatSide = Random.Range(0,2);
		// Tutorial phases 1 to 8 alternate sides, with odd phases on side 1 and even ones on side
		// 0; other phases keep the random side.
		if(GameManager.tutorialIsOn == true)
		{
			if(GameManager.tutorialPhaseNumber == 1)
			{
				whatSide = 1;
			}
			if(GameManager.tutorialPhaseNumber == 2)
			{
				whatSide = 0;
			}
			if(GameManager.tutorialPhaseNumber == 3)
			{
				whatSide = 1;
			}
			if(GameManager.tutorialPhaseNumber == 4)
			{
				whatSide = 0;
			}
			if(GameManager.tutorialPhaseNumber == 5)
			{
				whatSide = 1;
			}
			if(GameManager.tutorialPhaseNumber == 6)
			{
				whatSide = 0;
			}
			if(GameManager.tutorialPhaseNumber == 7)
			{
				whatSide = 1;
			}
			if(GameManager.tutorialPhaseNumber == 8)
			{
				whatSide = 0;
			}
		}
		//normal zombie spawning
		if(whatSide == 0)
		{
			// Side 0 is the right edge on the ground. Diggers instead appear closer in, between x
			// 6 and 10, and bats appear in the air at y 15.
			gameObject.transform.position = new Vector2(17f, 0f);

			//this is used to spawn below the earth. 
			if(enemyIdentifier == "Digger")
			{
				gameObject.transform.position = new Vector2(Random.Range(6f, 10f), 0f);
			}
			if(enemyIdentifier == "Bat")
			{
				gameObject.transform.position = new Vector2(Random.Range(0f, 15f), 15f);
			}
		}
		if(whatSide == 1)
		{
			// Side 1 mirrors side 0 on the left.
			gameObject.transform.position = new Vector2(-17f, 0f);
			if(enemyIdentifier == "Digger")
			{
				gameObject.transform.position = new Vector2(Random.Range(-6f, -10f), 0f);
			}
			if(enemyIdentifier == "Bat")
			{
				gameObject.transform.position = new Vector2(Random.Range(0f, -15f), 15f);
			}
		}

		// In phase 7 the tutorial advances as soon as an enemy is reset, not when it is hit.
		if(GameManager.tutorialPhaseNumber == 7)
		{
			GameManager.instance.NextTutorialStep();
		}

		// The sign of the x scale flips the sprite and its health bar toward the centre; x of
		// exactly 0 counts as the left side.
		if(gameObject.transform.position.x > 0)
		{
			gameObject.transform.localScale = new Vector2(1,1);
			healthBarHolder.transform.localScale = new Vector2(1,1);
		}

		else
		{
			gameObject.transform.localScale = new Vector2(-1,1);
			healthBarHolder.transform.localScale = new Vector2(-1,1);
		}
		if(!isBoss)
		{
			// With accessory slot 4 enabled, the random speed boost narrows from 0–1 to -0.1–0.5.
			// For example, a start speed of 1.5 becomes 1.4–2.0 instead of 1.5–2.5. Bosses get no
			// random boost, only the fixed -0.1 when that accessory is on.
			if(WeaponManager.instance.accessoryEnabledList[4] == 1)
			{
				movementSpeed += Random.Range(-0.1f, 0.5f);

				//lower amount of boost
			}
			else
			{
				movementSpeed += Random.Range(0f, 1f);
			}
		}
		else
		{
			//lower amount of boost
			if(WeaponManager.instance.accessoryEnabledList[4] == 1)
			{
				movementSpeed += -0.1f;
			}
		}

		// The tutorial discards the speed computed above and uses fixed values: 1.25, or 2 in
		// phases 7 and 8.
		if(GameManager.tutorialIsOn == true)
		{
			movementSpeed = 1.25f;
			if(GameManager.tutorialPhaseNumber == 7)
			{
				movementSpeed = 2f;
			}
			if(GameManager.tutorialPhaseNumber == 8)
			{
				movementSpeed = 2f;
			}
		}

		// Resets the colour that OnTriggerEnter2D changes as health drops.
		healthBarSpriteRenderer.color = GameManager.greenHealth;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The bar width is the health fraction, so 30 of 120 health gives a quarter-width bar.
		healthBar.transform.localScale = new Vector3((health/maxHealth), 1f, 1f);
		// Speed is in units per second; multiplied by the frame time, it becomes the most distance
		// MoveTowards may cover this frame.
		float currentSpeed = movementSpeed * Time.deltaTime;

		// Freezing or a stopped game halts movement and sets animator State 1; otherwise State is
		// 0, except that a tutorial dummy uses 1 while its hand is shown.
		if(GameManager.zombiesFreezedTime > 0 || GameManager.gameOn == false)
		{
			currentSpeed = 0;
			enemyMotionsAnimator.SetInteger("State", 1);
		}
		else
		{
			enemyMotionsAnimator.SetInteger("State", 0);
			if(isTutorialDummy)
			{
				if(tutorialHand.activeInHierarchy)
				{
					enemyMotionsAnimator.SetInteger("State", 1);
				}
				else
				{
					enemyMotionsAnimator.SetInteger("State", 0);
				}
			}
		}


		if(alive && ableToAttack) //if they are alive and able to attack. also tracks the player
		{
			if(!isTutorialDummy)
			{
				// MoveTowards never overshoots, so the enemy stops exactly on the player's
				// position.
				transform.position = Vector3.MoveTowards(transform.position, player.transform.position, currentSpeed);
			}
			else
			{
				// The dummy's path runs in stages. It walks toward the player only while its y is
				// exactly 0 and |x| is over 3. Within 3 it shows the hand and slides at 5 per
				// second to (±3, 0.1), which lifts y. Once y is at least 0.1 and |x| is under 10,
				// it retreats at 8 per second toward (±10, 2). At |x| of 10 or more it hides the
				// hand and drops to (±10, 0), where walking resumes. These are separate ifs, so
				// more than one stage can run in the same frame.
				if(Mathf.Abs(transform.position.x) > 3)
				{
					if(transform.position.y == 0)
					{
						transform.position = Vector3.MoveTowards(transform.position, player.transform.position, currentSpeed);
					}
				}
				if(Mathf.Abs(transform.position.x) <= 3)
				{
					currentSpeed = 5 * Time.deltaTime;
					tutorialHand.SetActive(true);
					if(transform.position.x > 0)
					{
						transform.position = Vector3.MoveTowards(transform.position, new Vector2(3, 0.1f), currentSpeed);
					}

					else
					{
						transform.position = Vector3.MoveTowards(transform.position, new Vector2(-3, 0.1f), currentSpeed);
					}

				}
				if(Mathf.Abs(transform.position.y) >= 0.1f)
				{
					if(Mathf.Abs(transform.position.x) < 10)
					{
						currentSpeed = 8 * Time.deltaTime;

						if(transform.position.x > 0)
						{
							transform.position = Vector3.MoveTowards(transform.position, new Vector2(10, 2), currentSpeed);
						}

						else
						{
							transform.position = Vector3.MoveTowards(transform.position, new Vector2(-10, 2), currentSpeed);
						}
					}
				}
				if(Mathf.Abs(transform.position.x) >= 10)
				{
					if(transform.position.y > 0)
					{
						currentSpeed = 5 * Time.deltaTime ;
						tutorialHand.SetActive(false);
						if(transform.position.x > 0)
						{
							transform.position = Vector3.MoveTowards(transform.position, new Vector2(10, 0), currentSpeed);
						}

						else
						{
							transform.position = Vector3.MoveTowards(transform.position, new Vector2(-10, 0), currentSpeed);
						}
					}
				}
			}
		}
		// Visibility follows ableToAttack every frame, so changes made elsewhere show on the next
		// frame.
		if(ableToAttack == false)
		{
			healthBarHolder.SetActive(false);
		}
		else
		{
			healthBarHolder.SetActive(true);
		}
	}

	/// <summary>
	/// Only contacts while the game is on and the tag contains "Bullet" or "Player" count; a tag
	/// containing both sets both flags.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		float damage = 0;
		string colTag = col.gameObject.tag;
		bool didHitEnemy = false;
		bool didHitPlayer = false;
		if(GameManager.gameOn == true)
		{
			if(colTag.Contains("Bullet") || colTag.Contains("Player")) //ifs this is a bullet or a player
			{
				//sets indentifyers for callers
				if(colTag.Contains("Bullet"))
				{
					didHitEnemy = true;
				}
				if(colTag.Contains("Player"))
				{
					didHitPlayer = true;
				}
				//uppdates damage and calculates stats
				int currentCritic = 0;
				int currentBulletPower = 0;
				int currentBulletMaxTrapDurability = 0;

				// Without an AmmoScript, power and trap damage stay 0, so player contact starts at
				// zero damage and relies on the armor branch below.
				if(col.gameObject.GetComponent<AmmoScript>() != null)
				{
					currentCritic = col.gameObject.GetComponent<AmmoScript>().ammoCritical;
					currentBulletPower = col.gameObject.GetComponent<AmmoScript>().ammoPower;
					currentBulletMaxTrapDurability = col.gameObject.GetComponent<AmmoScript>().ammoTrapDamage;
				}
				damage += currentBulletPower;

				// The roll is 1 to 100 and a critical needs currentCritic at least as large, so
				// currentCritic acts as a percent. For example, a base of 10 plus both accessories
				// gives 25, and a headshot doubles it to 50.
				int randomCriticalChance = Random.Range(1,101); //This is used to calculate critical hit or not
				bool wasCriticalHit = false; //If it was, then we do some game effects
				bool wasHeadShot = false;

				if(WeaponManager.instance.accessoryEnabledList[3] == 1)
				{
					currentCritic += 5;
				}
				if(WeaponManager.instance.accessoryEnabledList[12] == 1)
				{
					currentCritic += 10;
				}

				//defines what the headshot is
				if(col.gameObject.transform.position.y > headsShotAboveThisY && ableToHeadshotThisZombie && ableToTakeDamage)
				{
					currentCritic *= 2;
					SoundManager.instance.PlayHeadshotSound();
					if(headKnock != null) //some enemies have no head knock
					{
						if(headKnock.isPlaying)
						{
							headKnock.Stop();
						}
						headKnock.Play();
					}
					wasHeadShot = true;
				}


				// During the tutorial, crit outcomes are scripted per phase instead of rolled,
				// since the roll below only applies with the tutorial off. Phases 3 and 4 also
				// advance the tutorial on any hit.
				if(GameManager.tutorialPhaseNumber == 3) //defines the tutorial at this point
				{
					damage *= 2;
					wasCriticalHit = true;
					GameManager.instance.NextTutorialStep();
				}
				else if(GameManager.tutorialPhaseNumber == 4)
				{
					wasCriticalHit = false;
					GameManager.instance.NextTutorialStep();
				}
				else if(GameManager.tutorialPhaseNumber == 5) //critical hit, dealing extra damage
				{
					damage *= 2;
					wasCriticalHit = true;
				}
				else if(GameManager.tutorialPhaseNumber == 6) // headshot
				{
					if(wasHeadShot)
					{
						damage *= 2;
						wasCriticalHit = true;
					}
				}
				else if(GameManager.tutorialPhaseNumber == 9)
				{
					// This is a 1 in 4 chance of a doubled hit, or 1 in 2 on a headshot; phases 10
					// and 11 repeat the same rule.
					int chance = Random.Range(0,4); //decides which number it is
					if(wasHeadShot)
					{
						chance = Random.Range(0,2);
					}					
					if(chance == 0)
					{
						damage *= 2;
						wasCriticalHit = true;
					}
				}
				else if(GameManager.tutorialPhaseNumber == 10)
				{
					int chance = Random.Range(0,4); //decides which number it is
					if(wasHeadShot)
					{
						chance = Random.Range(0,2);
					}					
					if(chance == 0)
					{
						damage *= 2;
						wasCriticalHit = true;
					}
				}
				else if(GameManager.tutorialPhaseNumber == 11)
				{
					int chance = Random.Range(0,4); //decides which number it is
					if(wasHeadShot)
					{
						chance = Random.Range(0,2);
					}					
					if(chance == 0)
					{
						damage *= 2;
						wasCriticalHit = true;
					}
				}
				if(currentCritic >= randomCriticalChance && GameManager.tutorialIsOn == false)
				{
					damage *= 2; //critical chance deals *2 damage, if tutorials are off
					wasCriticalHit = true; //damage popup number also changes color.
				}

				bool hitCountsInTutorial = true;
				// In phase 6 only headshots change health, and phase 8 blocks all damage.
				if(!wasHeadShot && GameManager.tutorialPhaseNumber == 6)
				{
					hitCountsInTutorial = false;
				}

				if(ableToTakeDamage && GameManager.tutorialPhaseNumber != 8 && hitCountsInTutorial) //if zombies are able to take damage and can be damaged
				{	if(currentBulletMaxTrapDurability > 0 || didHitPlayer) //for flame trap
					{
						int currentBulletMaxTrapDurabilityPassed = 0;
						if(col.gameObject.GetComponent<AmmoScript>() != null)
						{
							currentBulletMaxTrapDurabilityPassed = col.gameObject.GetComponent<AmmoScript>().ammoTrapDamage;
						}
						if(didHitPlayer) //if the player hit the zombie, we want to get max damage the player can deal
						{
							currentBulletMaxTrapDurabilityPassed = GameManager.armor;
						}
						damage = health;
						//this makes the damage exactly as the hp the zombie has left
						if(damage > currentBulletMaxTrapDurabilityPassed)
						{
							damage = currentBulletMaxTrapDurabilityPassed;
						}
						//flame trap only. Substracts the current hp on the flame, as they work untill they deal this much damage
						if(didHitEnemy)
						{
							// Because the trap spends its durability, it keeps burning enemies
							// only until that durability reaches 0.
							col.gameObject.GetComponent<AmmoScript>().ammoTrapDamage -= (int) damage;
						}

						//makes the shield as valnerable as the amount you had been hit by enemy
						if(didHitPlayer)
						{
							GameManager.armor -= (int) damage;
							GameManager.instance.UpdateArmor();
						}
					}

					DamageTexts.instance.InsertDamageTextToHitLocation(col.gameObject.transform.position, (int) damage, wasCriticalHit, wasHeadShot, didHitPlayer); //Creates text num
					if(didHitEnemy)
					{
						col.gameObject.GetComponent<AmmoScript>().Hit(); //tells the bullet that it has hit something. This is for seeing number of objects hit as well -1
					}


					//if enemy enemy hit the player they deal normal damage.
					damage = (int) damage;

					GameManager.damageThisGame += (int) damage;
					health -= damage;

					if(GameManager.tutorialPhaseNumber == 1)
					{
						// Phase 1 displays the remaining health as the count of shots still
						// needed.
						GameManager.instance.UpdateTutorialTextShotCount((int) health);
					}


					//updates bosses health to the user
					if(isBoss)
					{
						// Bosses add their damage to currentHealthKilled on each hit; other
						// enemies add their full maxHealth once, on death.
						GameManager.currentBossHealth = (int)health; //curret boss shows in the bar
						GameManager.currentBossStartHealth = (int)maxHealth; //max health is indication of level of the boss
						GameManager.currentHealthKilled += (int)damage; // shows for the whole level what we have dealt damage
						GameManager.instance.UpdateBossUserInterface();
					}
					SoundManager.instance.HitMarkerSound();
					if(wasCriticalHit)
					{
						SoundManager.instance.CriticalHitSound();
					}

				}

				if(health <= 0) //if enemy die
				{
					SoundManager.instance.HitSound();
					// A killing blow of exactly 1 with pebbles selected counts as a rock kill.
					if(damage == 1 && GameManager.instance.pebblesSelected)
					{
						GameManager.rockKillsThisGame ++;
					}

					// Bosses give maxHealth as experience, doubled under double XP; others give
					// half of maxHealth, or all of it under double XP. For example, a 30-health
					// enemy gives 15, or 30.
					if(isBoss)
					{
						DataManager.instance.AddData(DataManager.instance.totalBossKillsString,1);
						if(GameManager.doubleXpDuration > 0)
						{
							GameManager.instance.AddExperience((int) maxHealth *2);
							GameManager.experienceFromBossesThisGame += (int) maxHealth *2;
							GameManager.instance.ShowPickedUpItem("Experience", (int) maxHealth*2,0);
						}
							
						else
						{
							GameManager.instance.AddExperience((int) maxHealth);
							GameManager.experienceFromBossesThisGame += (int) maxHealth;
							GameManager.instance.ShowPickedUpItem("Experience", (int) maxHealth,0);

						}
							
						
					}

					else
					{
						if(GameManager.doubleXpDuration > 0)
						{
							GameManager.instance.AddExperience((int) maxHealth); //tier1 enemy killed
							GameManager.experienceFromDamageThisGame += (int) maxHealth;

						}
						else
						{
							GameManager.instance.AddExperience((int) maxHealth /2); //tier1 enemy killed
							GameManager.experienceFromDamageThisGame += (int) (maxHealth /2);
						}


					}
					// Each kill pays 10 coins, or 20 with the piggy bank.
					int moneyToAdd = 10;
					if(GameManager.piggyBankIsActivated)
					{
						moneyToAdd *=2;
						GameManager.instance.ConsumeOrAddCurrency(moneyToAdd);
						GameManager.coinsFromKillsThisGame += moneyToAdd;
					}
					else
					{
						GameManager.instance.ConsumeOrAddCurrency(moneyToAdd);
						GameManager.coinsFromKillsThisGame += moneyToAdd;
					}


					//now the zombie rewards, and sepcific amount
					if(extraRewardIdentifier == 0)
					{
						if(GameManager.doubleXpDuration > 0)
						{
							GameManager.instance.AddExperience((int) maxHealth*4*2);
							GameManager.instance.ShowPickedUpItem("Experience", (int) maxHealth*4*2,0);
							GameManager.experienceFromLootThisGame += (int) maxHealth*4*2;
						}
						else
						{
							GameManager.instance.AddExperience((int) maxHealth*4);
							GameManager.instance.ShowPickedUpItem("Experience", (int) maxHealth*4,0);
							GameManager.experienceFromLootThisGame += (int) maxHealth*4;
						}

					}
					if(extraRewardIdentifier == 1)
					{
						if(GameManager.piggyBankIsActivated)
						{
							GameManager.instance.ConsumeOrAddCurrency(100);
							GameManager.instance.ShowPickedUpItem("Coins", 100,0);
							GameManager.coinsFromLootThisGame += 100;
						}
						else
						{
							GameManager.instance.ConsumeOrAddCurrency(50);
							GameManager.instance.ShowPickedUpItem("Coins", 50,0);
							GameManager.coinsFromLootThisGame += 50;
						}


					}
					if(extraRewardIdentifier == 2)
					{
						GameManager.instance.CollectAmmoFromZombies(false);
					}
					if(extraRewardIdentifier == 3)
					{
						GameManager.instance.ConsumeOrAddFlares(1);
						GameManager.instance.ShowPickedUpItem("Flare", 1,0);
					}
					if(extraRewardIdentifier == 4)
					{
						GameManager.armor += 20;
						GameManager.instance.UpdateArmor();
						GameManager.instance.ShowPickedUpItem("Armor", 20,0);
					}
					if(extraRewardIdentifier == 5)
					{
						if(GameManager.doubleXpDuration > 0)
						{
							GameManager.instance.AddExperience((int) maxHealth*8*2);
							GameManager.instance.ShowPickedUpItem("Experience", (int) maxHealth*8*2,0);
							GameManager.experienceFromLootThisGame += (int) maxHealth*8*2;

						}
						else
						{
							GameManager.instance.AddExperience((int) maxHealth*8);
							GameManager.instance.ShowPickedUpItem("Experience", (int) maxHealth*8,0);
							GameManager.experienceFromLootThisGame += (int) maxHealth*8;
						}

					}
					if(extraRewardIdentifier == 6)
					{
						if(GameManager.piggyBankIsActivated)
						{
							GameManager.instance.ConsumeOrAddCurrency(200);
							GameManager.instance.ShowPickedUpItem("Coins", 200,0);
							GameManager.coinsFromLootThisGame += 200;
						}
						else
						{
							GameManager.instance.ConsumeOrAddCurrency(100);
							GameManager.instance.ShowPickedUpItem("Coins", 100,0);
							GameManager.coinsFromLootThisGame += 100;
						}

					}
					if(extraRewardIdentifier == 7)
					{
						GameManager.instance.CollectAmmoFromZombies(true);
					}
					if(extraRewardIdentifier == 8)
					{
						GameManager.instance.ConsumeOrAddFlares(2);
						GameManager.instance.ShowPickedUpItem("Flare", 2,0);
					}
					if(extraRewardIdentifier == 9)
					{
						GameManager.armor += 50;
						GameManager.instance.UpdateArmor();
						GameManager.instance.ShowPickedUpItem("Armor", 50,0);
					}

					if(!isBoss)
					{
						GameManager.currentHealthKilled += (int)maxHealth;
					}

					GameManager.enemiesLeftToKill --; //updates number of enemies left in the level

					// With the tutorial off, the wave ends when the counter reaches zero; the
					// score string is written with the finished wave before StartWave runs.
					if(GameManager.enemiesLeftToKill <= 0 && GameManager.tutorialIsOn == false) //if there is no more enemies
					{
						WeaponManager.instance.WriteWaveString(GameManager.instance.currentWave); //used for score
						GameManager.instance.StartWave(); //starts next wave
					}
					// In the tutorial, every kill advances one step.
					if(GameManager.tutorialIsOn)
					{
						GameManager.instance.NextTutorialStep();
					}
					GameManager.instance.ZombieBreakParticles(col.gameObject.transform.position, enemyIdNumber); //spawns a particle effect of the zombie
					if(GameManager.rosesOn)
					{
						GameManager.instance.SpawnRose(gameObject.transform.position);
					}
					// The object is deactivated, not destroyed. Start runs only once, so a reused
					// enemy needs ResetEnemy called again to restore health, reward and position.
					alive = false;
					gameObject.SetActive(false);

					GameManager.killsThisGame ++;
					GameManager.killsThisGameSecond ++;
				}

				// If player contact leaves the enemy alive, the game is lost. For example, 5 armor
				// against 20 health leaves 15, so EndGame runs.
				if(health > 0 && didHitPlayer) //after deing not possible to hit player
				{
					GameManager.instance.EndGame(false); //ends game
				}

				// Colour thresholds are 75%, 50% and 25% of maxHealth; for example, 40 of 120
				// (33%) shows orange.
				if(health >= maxHealth * 0.75f)
				{
					healthBarSpriteRenderer.color = GameManager.greenHealth;
				}
				else if(health >= maxHealth * 0.50f)
				{
					healthBarSpriteRenderer.color = GameManager.yellowHealth;
				}
				else if(health >= maxHealth * 0.25f)
				{
					healthBarSpriteRenderer.color = GameManager.orangeHealth;
				}
				else
				{
					healthBarSpriteRenderer.color = GameManager.redHealth;
				}
			}
		}

	}
}
