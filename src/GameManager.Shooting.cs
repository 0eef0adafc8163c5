/*
 * Reads mouse or touch input every frame to aim and fire the player's weapon, runs several
 * countdowns (double XP, fire cooldown, flare freeze), and animates the moon progress marker and
 * the character's pose and recoil. Update stores the press point, then on each held frame turns
 * the launcher and weapons toward the pull. It fires through Shoot either repeatedly while held
 * (fire type 2) or once on release (fire types 0 and 1). Shoot takes an inactive pooled
 * projectile, deducts ammo or flares, sets the projectile's stats, recoil and power, and applies
 * an impulse. The recoil values Shoot sets are decayed in Update and feed the pose angles.
 * CollectAmmoFromZombies refills a random unlocked slot and leaves the pebble fallback, and
 * UseFlare starts the freeze timer and fires a flare through Shoot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Advertisements;

public partial class GameManager : MonoBehaviour
{
    /// <summary>
    /// Runs once per frame, and the order matters: timers first, then press, hold and release
    /// handling (all three can happen in one frame), then the pose and recoil code, which reads
    /// values set by the input code and by Shoot.
    /// </summary>
    void Update()
    {
        //DETECT CANCEL BUTTON
        if (Input.GetKeyDown(KeyCode.Escape))
        {
                // GetKeyDown is true only on the frame the key goes down, so HitReturn runs once
                // per press, not on every frame the key is held.
                HitReturn();
        }

        //DOUBLE XP UPDATER
        if (doubleXpDuration > 0)
        {
            // Subtracting frame time makes this a countdown in seconds; at 60 fps a duration of 30
            // drops by about 0.0167 each frame.
            doubleXpDuration -= 1 * Time.deltaTime;
            // The doubleXpIsActive flag makes the indicator update and the text activation happen
            // only on the first frame the duration is positive.
            if(!doubleXpIsActive)
            {
                UpdateDoubleXpIndicator();
                doubleXpDurationText.gameObject.SetActive(true);
                doubleXpIsActive = true;
            }
            // The int cast truncates, so 4.7 seconds shows "4s" and the last partial second shows
            // "0s".
            doubleXpDurationText.text = ((int)doubleXpDuration) + "s";
        }
        // Fires once, on the frame the countdown reaches zero or below (possibly the same frame as
        // the decrement above); clearing the flag stops it repeating.
        if (doubleXpDuration <= 0 && doubleXpIsActive)
        {
            UpdateDoubleXpIndicator();
            doubleXpIsActive = false;
            doubleXpDurationText.gameObject.SetActive(false);
        }

        //MOON TARGETING
        if((float)currentHealthKilled / (float)amountOfHealthInTheRound < 1 && startNewMoonCycle)
        {
            // Progress is kills over round health, mapped to an angle: 30 of 120 gives 0.25, so
            // the target is -180 * 0.25 - 10 = -55 degrees. If round health were zero, the ratio
            // would be infinity or NaN, the comparison would be false, and the parked angle below
            // would be used.
            moonTargetObject.transform.rotation = Quaternion.Euler(0, 0, -180 * ((float)currentHealthKilled / (float)amountOfHealthInTheRound) - 10);

            //MOON HISCORE ANIMATION AND FUNCTIONS
            if (reachedHiscoreThisGame == false && currentWave >= waveRecord)
            {
                // The crown shows at most once per game, when the current wave is at or past the
                // recorded wave and progress reaches the recorded percentage;
                // reachedHiscoreThisGame blocks any repeat.
                float percentageDone = (float)currentHealthKilled / (float)amountOfHealthInTheRound;
                if (percentageDone >= wavePercentageRecord)
                {
                    reachedHiscoreThisGame = true;
                    moonHiscoreCrown.SetActive(true);
                    moonPathAnimator.SetInteger("State", 1);
                }
            }
        }
        else
        {
            // Parked angle, used when the round's health is fully killed (ratio of 1 or more) or
            // startNewMoonCycle is false.
            moonTargetObject.transform.rotation = Quaternion.Euler(0, 0, -220);
        }

        // Slerp with a factor of deltaTime covers a fraction of the remaining angle each frame
        // (about 1.7% at 60 fps). The moon therefore eases toward the target's first child rather
        // than snapping to it.
        moonHolder.transform.rotation = Quaternion.Slerp(moonHolder.transform.rotation, moonTargetObject.transform.GetChild(0).rotation, Time.deltaTime * 1.0f);

        //FIRE RATE UPDATER
        if (fireRate > 0)
        {
            // Cooldown in seconds; decrementing stops once it reaches zero, so it ends at most one
            // frame's time below zero.
            fireRate -= 1 * Time.deltaTime;
        }

        //FLARE ZOMBIES FREEZED UPDATER
        if (zombiesFreezedTime > 0)
        {
            // The freeze countdown also drives the on-screen number, truncated to whole seconds.
            zombiesFreezedTime -= 1 * Time.deltaTime;
            ingameFlareTimer.text = "" + ((int)zombiesFreezedTime);
        }
        else if (gameOn && tutorialPhaseNumber > 9)
        {
            // After the freeze ends, the circle animator is put back to state 0 on every frame
            // during play once the tutorial is past phase 9; UseFlare sets it to 1.
            ingameFlaresTimerCircleAnimator.SetInteger("State", 0);
        }

        //GAME ON
        if (gameOn)
        {
            //SPAWN FIXER
            spawnFixer += 1 * Time.deltaTime;
        }

        //INPUT TOUCH MANAGER
        //MOUSE DETECTOR BEING PRESSED
        if (Input.GetMouseButtonDown(0))
        {
            // Resets the per-gesture state on the press frame, so the stretch sound can play again
            // and the horizontal drag starts from zero.
            flipPreventer = 0;
            dragX = 0;
            ableToPlayStretch = true;
            // The world-space start point feeds the feedback line and the aim angle. The viewport
            // start point (0 to 1 on each axis) feeds the pull distances, which then do not depend
            // on screen resolution.
            startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            startPosViewport = Camera.main.ScreenToViewportPoint(Input.mousePosition);

            // Enabled on press and disabled again on release, further down.
            touchFeedbackLine.enabled = true;

            //RESET FIRERATE TIMER
            fireRate = WeaponManager.selectedFireRate;

            // Pressing restarts the cooldown from the selected fire rate minus the accessory
            // reductions. For example, 0.5 with accessory slots 7 and 13 enabled gives 0.5 - 0.1 -
            // 0.15 = 0.25 seconds before the first automatic shot.
            if (WeaponManager.instance.accessoryEnabledList[7] == 1)
            {
                fireRate -= 0.1f;
            }
            if (WeaponManager.instance.accessoryEnabledList[13] == 1)
            {
                fireRate -= 0.15f;
            }
        }

        //MOUSE DETECTOR IS HOLDING CLICK
        if (Input.GetMouseButton(0))
        {
            // dragY is the absolute vertical viewport offset, capped at 1; dragX is signed and
            // positive when the pointer has moved left of the press point.
            dragY = Mathf.Abs(startPosViewport.y - Camera.main.ScreenToViewportPoint(Input.mousePosition).y);
            dragX = startPosViewport.x - Camera.main.ScreenToViewportPoint(Input.mousePosition).x;
            if (dragY > 1)
            {
                dragY = 1;
            }

            midPosViewport = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            // dist is the viewport distance from the press point. Later it is compared with 0.02
            // (aiming and visuals) and 0.1 (firing).
            var dist = Vector3.Distance(midPosViewport, startPosViewport);
            Vector2 direction = startPosViewport - midPosViewport;
            // difference points from the current pointer back to the press point, opposite the
            // pull. Atan2 turns it into an angle between -180 and 180 degrees: pulling straight
            // down gives (0, +d) and rotZ = 90, so the launcher points up.
            Vector3 difference = startPos- Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float rotZ = Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg;
            launcherRotationMiddle.transform.rotation = Quaternion.Euler(0f, 0f, rotZ);
            // direction is reassigned to the vector from the launcher's middle to its rotator
            // child, which is the rotated aim in world space. This is the vector Shoot receives.
            direction = launcherRotationRotator.transform.position - launcherRotationMiddle.transform.position;

            //INKBERT PEBBLE HANDS
            bool thereAreNoWeaponsAvailablesAndIsInktober = false;
            // Outside the tutorial with all four ammo counts at zero, the pebble fallback applies:
            // the rock is shown in hand and slingshot-style aiming is used whatever
            // currentWeaponIndex is.
            if(tutorialIsOn == false && weapon1ammoAmount == 0 && weapon2ammoAmount == 0 && weapon3ammoAmount == 0 && weapon4ammoAmount == 0)
            {
                thereAreNoWeaponsAvailablesAndIsInktober = true;
                pebbleHandRock.SetActive(true);
            }

            if (currentWeaponIndex == 0 || thereAreNoWeaponsAvailablesAndIsInktober == true)
            {
                // A 0.02 viewport dead zone keeps a tap or small jitter from turning the weapons.
                if (dist > 0.02f)
                {
                    if (tutorialIsOn == true)
                    {
                        // The tutorial hand hints fade to 0.2 alpha once the player actually
                        // drags.
                        tutorialShootingHelpHandCanvasGrp.alpha = 0.2f;
                        tutorialShootingHelpHandFastCanvasGrp.alpha = 0.2f;
                    }

                    slingShotBandLine1.enabled = true;
                    slingShotBandLine2.enabled = true;

                    if (thereAreNoWeaponsAvailablesAndIsInktober == false)
                    {
                        // The sign of direction.x picks the facing, and a localScale x of -1
                        // mirrors the sprites. The rotation offset compensates: normal weapons use
                        // rotZ - 20 facing right and rotZ + 200 when mirrored, while the pebble
                        // below uses rotZ and rotZ + 180.
                        if (direction.x > 0)
                        {
                            weaponsParent.transform.localScale = new Vector2(1, 1);
                            weaponsParent.transform.rotation = Quaternion.Euler(0, 0, rotZ - 20f);
                        }
                        else
                        {
                            weaponsParent.transform.localScale = new Vector2(-1, 1);
                            weaponsParent.transform.rotation = Quaternion.Euler(0, 0, rotZ - 20f + 220);
                        }
                    }
                    else
                    {
                        if (direction.x > 0)
                        {
                            weaponsParent.transform.localScale = new Vector2(1, 1);
                            weaponsParent.transform.rotation = Quaternion.Euler(0, 0, rotZ);
                        }
                        else
                        {
                            weaponsParent.transform.localScale = new Vector2(-1, 1);
                            weaponsParent.transform.rotation = Quaternion.Euler(0, 0, rotZ + 180f);
                        }
                    }

                }
                //SLINGSHOT USE
                slingShotBandLine1.SetPosition(0, slingShotBandLine1StartPos.transform.position);
                // The band endpoints are refreshed on every held frame, even inside the dead zone,
                // so the bands follow their anchors as the holders move.
                slingShotBandLine1.SetPosition(1, slingShotBandLineEndPos.transform.position);
                slingShotBandLine2.SetPosition(0, slingShotBandLine2StartPos.transform.position);
                slingShotBandLine2.SetPosition(1, slingShotBandLineEndPos.transform.position);
            }
            else
            {
                if (dist > 0.02f)
                {
                    //TOWER GUNS USE
                    if (Mathf.Abs(dragY) > 0.02f || Mathf.Abs(dragX) > 0.02f)
                    {
                        if (direction.x > 0)
                        {
                            weaponsParent.transform.localScale = new Vector2(1, 1);
                            weaponsParent.transform.rotation = Quaternion.Euler(0, 0, rotZ);
                        }
                        else
                        {
                            weaponsParent.transform.localScale = new Vector2(-1, 1);
                            weaponsParent.transform.rotation = Quaternion.Euler(0, 0, rotZ + 180f);
                        }
                    }
                }
            }

            //FEEDBACK LINE
            Vector3 feedbackLineStart = new Vector3(startPos.x, startPos.y, 0);
            // ScreenToWorldPoint returns a z taken from the camera, so both ends are set to z = 0
            // to keep the line on the 2D plane.
            Vector3 feedbackLineEnd = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            feedbackLineEnd = new Vector3(feedbackLineEnd.x, feedbackLineEnd.y, 0);
            touchFeedbackLine.SetPosition(0, feedbackLineStart);
            touchFeedbackLine.SetPosition(1, feedbackLineEnd);
            
            //WEAPON SHOOT POWER
            float distance = Vector3.Distance(startPosViewport, Camera.main.ScreenToViewportPoint(Input.mousePosition));
            
            //PLAY STRETCH SOUND
            if(distance > 0.02f && ableToPlayStretch == true)
            {
                // ableToPlayStretch is reset only on press, so the stretch sound starts at most
                // once per press, on the first frame the pull passes 0.02.
                ableToPlayStretch = false;
                if (gameOn)
                {
                    SoundManager.instance.SlingshotStretchSound();
                }
            }

            // The holders slide with the pull: at distance 0.4 the slingshot sits at x 1.1, the
            // straw hand at -0.4, the pebble hand at 0.6 and the second pebble hand at -0.7.
            slingshotHolder.transform.localPosition = new Vector3(1.0f+distance/4, 0, 0);
            strawHandHolder.transform.localPosition = new Vector3(0f-distance / 1, 0, 0);
            pebbleHandHolder.transform.localPosition = new Vector3(0.5f + distance / 4, 0, 0);
            pebbleHand2Holder.transform.localPosition = new Vector3(-0.3f - distance / 1, 0, 0);

            // The pose target is 1 at rest and falls as the pull grows, for example 0.7 at
            // distance 0.3.
            characterPosePercentageTarget = 1f - Mathf.Abs(distance);

            // The facing changes only when the horizontal drag passes 0.02; inside that range the
            // previous facing is kept.
            if (Mathf.Abs(dragX) > 0.02f)
            {
                if (dragX > 0)
                {
                    characterLookingRight = true;
                }
                else {
                    characterLookingRight = false;
                }
            }

            // Looking up or down follows the sign of the rotated aim vector's y.
            if (direction.y > 0)
            {
                characterLookingUp = true;
            }
            else
            {
                characterLookingUp = false;
            }

            // Automatic fire (fire type 2): while held past 0.1, a shot fires whenever the
            // cooldown reaches zero, and the cooldown is reloaded the same way as on press. A 0.25
            // s cooldown gives about four shots per second, and never more than one per frame.
            if(fireRate <= 0 && dist > 0.1f && WeaponManager.currentFireType == 2)
            {
                fireRate = WeaponManager.selectedFireRate;
                if (WeaponManager.instance.accessoryEnabledList[7] == 1)
                {
                    fireRate -= 0.1f;
                }
                if (WeaponManager.instance.accessoryEnabledList[13] == 1)
                {
                    fireRate -= 0.15f;
                }
                // Passing automatic = true makes Shoot set power to 1 and play the automatic
                // weapon sounds.
                Shoot(direction, dist, true, false, false);
            }
        }
        //IF NOT BEING TOUCHED
        else
        {
            // With nothing held, the pose target returns to 1 and dragY is cleared; dragX keeps
            // its value until the next press.
            characterPosePercentageTarget = 1f;
            dragY = 0;
        }

        //MOUSE DETECTOR TO UP CLICK
        if (Input.GetMouseButtonUp(0))
        {
            // The release shot uses the final pointer position's viewport distance from the press
            // point as its power.
            Vector3 endPosViewport = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            var distance = Vector3.Distance(endPosViewport, startPosViewport);

            Vector2 direction = startPosViewport - endPosViewport;
            // As on held frames, the shot direction is the launcher's rotated aim vector, not the
            // raw drag vector.
            direction = launcherRotationRotator.transform.position - launcherRotationMiddle.transform.position;

            //STOP PLAYING STRETCH SOUND
            if (distance > 0.02f)
            {
                // Stops the stretch sound under the same 0.02 threshold that started it.
                SoundManager.instance.StopStretch();
            }

            //PRIMARY SHOOT
            if (distance > 0.1f && WeaponManager.currentFireType <= 1)
            {
                 // Fire types 0 and 1 shoot only on release and only past 0.1, so shorter pulls
                 // cancel. The pull distance is the power unless Shoot replaces it.
                 Shoot(direction, distance, false, false, false);
                if (gameOn)
                {
                    SoundManager.instance.SlingshotShootSound();
                }
            }

            //SLINGSHOT USE
            slingShotBandLine1.enabled = false;
            // Hides the bands and the feedback line on every release, whether or not a shot was
            // fired.
            slingShotBandLine2.enabled = false;

            //TOUCH FEEDBACK LINE
            touchFeedbackLine.enabled = false;
        }
        
        //CHARACTER POSE VELOCITY
        if (characterPosePercentageTarget == 1)
        {
            // The secondary pose value eases toward the target. Relaxed (target 1), it rises at 2
            // per second for fire type 1 and 5 per second otherwise, capped at 1; from 0.4 at 5
            // per second it reaches 1 in 0.12 s.
            if (WeaponManager.currentFireType == 1)
            {
                characterPosePercentageTargetSecondary += 2 * Time.deltaTime;
            }
            else
            {
                characterPosePercentageTargetSecondary += 5 * Time.deltaTime;
            }
            if (characterPosePercentageTargetSecondary > 1)
            {
                characterPosePercentageTargetSecondary = 1;
            }
        }
        else
        {
            // While pulling, it moves toward the target at 5 per second from either side and is
            // kept within 0 to 1.
            if (characterPosePercentageTarget < characterPosePercentageTargetSecondary)
            {
                characterPosePercentageTargetSecondary -= 5 * 1 * Time.deltaTime;
                if (characterPosePercentageTargetSecondary < 0)
                {
                    characterPosePercentageTargetSecondary = 0;
                }
            }
            if (characterPosePercentageTarget > characterPosePercentageTargetSecondary)
            {
                characterPosePercentageTargetSecondary += 5 * 1 * Time.deltaTime;
                if (characterPosePercentageTargetSecondary > 1)
                {
                    characterPosePercentageTargetSecondary = 1;
                }
            }
        }

        //KICK RECOIL
        float characterKickSpeed= 10;

        // Base pose angle in degrees. The right leg, lower body, left leg and head use 1x, 2x, 5x
        // and 2x of it, scaled by how far the pose is from rest.
        float characterPoseActualAmount = 10;

        // recoilAmount (degrees added to the pose) decays at 50 per second and weaponRecoilAmount
        // (kick distance) at 3 per second, both floored at 0. A recoil of 20 fades in 0.4 s and a
        // kick of 0.5 in about 0.17 s.
        recoilAmount -= 50 * Time.deltaTime;
        weaponRecoilAmount -= 3 * Time.deltaTime;
        if(recoilAmount < 0)
        {
            recoilAmount = 0;
        }
        if (weaponRecoilAmount < 0)
        {
            weaponRecoilAmount = 0;
        }

        // MoveTowards limits the kick movement to 5 units per second, so a large kick is reached
        // over several frames.
        kickParent.transform.localPosition = Vector3.MoveTowards(kickParent.transform.localPosition, new Vector2(-weaponRecoilAmount, 0), 5 * Time.deltaTime);

        // Only one of the two rigs is active at a time, chosen by the facing.
        if (characterLookingRight)
        {
            characterRightLegged.SetActive(true);
            characterLeftLegged.SetActive(false);

            // The Test transforms hold absolute target angles. At full pull (secondary 0) with no
            // recoil they are 10, 20, 50 and -20 degrees; at rest (secondary 1) they are 0 plus
            // the recoil.
            characterRightLeggedRightLegTest.transform.eulerAngles = new Vector3(0, 0, characterPoseActualAmount - characterPoseActualAmount * characterPosePercentageTargetSecondary + recoilAmount);
            characterRightLeggedLowerBodyTest.transform.eulerAngles = new Vector3(0, 0, characterPoseActualAmount * 2 - characterPoseActualAmount * 2 * characterPosePercentageTargetSecondary + recoilAmount);
            characterRightLeggedLeftLegTest.transform.eulerAngles = new Vector3(0, 0, characterPoseActualAmount*5 - characterPoseActualAmount*5 * characterPosePercentageTargetSecondary + recoilAmount);
            characterRightLeggedheadTest.transform.eulerAngles = new Vector3(0, 0, -(characterPoseActualAmount * 2 - characterPoseActualAmount * 2 * characterPosePercentageTargetSecondary + recoilAmount));

            // The visible bones slerp toward the Test targets at deltaTime * 10 per frame, which
            // smooths pose changes and recoil.
            characterRightLeggedRightLeg.transform.rotation = Quaternion.Slerp(characterRightLeggedRightLeg.transform.rotation, characterRightLeggedRightLegTest.transform.rotation, Time.deltaTime * characterKickSpeed);
            characterRightLeggedLowerBody.transform.rotation = Quaternion.Slerp(characterRightLeggedLowerBody.transform.rotation, characterRightLeggedLowerBodyTest.transform.rotation, Time.deltaTime * characterKickSpeed);
            characterRightLeggedLeftLeg.transform.rotation = Quaternion.Slerp(characterRightLeggedLeftLeg.transform.rotation, characterRightLeggedLeftLegTest.transform.rotation, Time.deltaTime * characterKickSpeed);
            characterRightLeggedhead.transform.rotation = Quaternion.Slerp(characterRightLeggedhead.transform.rotation, characterRightLeggedheadTest.transform.rotation, Time.deltaTime * characterKickSpeed);
        }
        else {
            characterRightLegged.SetActive(false);
            characterLeftLegged.SetActive(true);

            // The left-legged rig uses the same angles negated, mirroring the pose.
            characterLeftLeggedRightLegTest.transform.eulerAngles = new Vector3(0, 0, -(characterPoseActualAmount - characterPoseActualAmount * characterPosePercentageTargetSecondary + recoilAmount));
            characterLeftLeggedLowerBodyTest.transform.eulerAngles = new Vector3(0, 0, -(characterPoseActualAmount * 2 - characterPoseActualAmount * 2 * characterPosePercentageTargetSecondary + recoilAmount));
            characterLeftLeggedLeftLegTest.transform.eulerAngles = new Vector3(0, 0, -(characterPoseActualAmount * 5 - characterPoseActualAmount * 5 * characterPosePercentageTargetSecondary + recoilAmount));
            characterLeftLeggedheadTest.transform.eulerAngles = new Vector3(0, 0, characterPoseActualAmount * 2 - characterPoseActualAmount * 2 * characterPosePercentageTargetSecondary + recoilAmount);

            characterLeftLeggedRightLeg.transform.rotation = Quaternion.Slerp(characterLeftLeggedRightLeg.transform.rotation, characterLeftLeggedRightLegTest.transform.rotation, Time.deltaTime * characterKickSpeed);
            characterLeftLeggedLowerBody.transform.rotation = Quaternion.Slerp(characterLeftLeggedLowerBody.transform.rotation, characterLeftLeggedLowerBodyTest.transform.rotation, Time.deltaTime * characterKickSpeed);
            characterLeftLeggedLeftLeg.transform.rotation = Quaternion.Slerp(characterLeftLeggedLeftLeg.transform.rotation, characterLeftLeggedLeftLegTest.transform.rotation, Time.deltaTime * characterKickSpeed);
            characterLeftLeggedhead.transform.rotation = Quaternion.Slerp(characterLeftLeggedhead.transform.rotation, characterLeftLeggedheadTest.transform.rotation, Time.deltaTime * characterKickSpeed);
        }
    }

    /// <summary>
    /// Fires one projectile when the game is on and the relevant ammo count is positive. force is
    /// the aim vector and power a multiplier; both may be replaced depending on weapon, fire type,
    /// flare or pebble fallback. If the count is zero or shots are blocked, it shows a short
    /// message instead.
    /// </summary>
    public void Shoot(Vector2 force, float power, bool automatic, bool thisIsflare, bool thisIsFreeFlare)
    {
        if (gameOn)
        {
            bool thereAreNoWeaponsAvailablesAndIsInktober = false;
            bool ammoIsOn = true;
            // In tutorial phase 8 ordinary shots are blocked but flares are allowed; the blocked
            // case shows the "use the flare" message below.
            if (tutorialPhaseNumber == 8 && thisIsflare == false)
            {
                ammoIsOn = false;
            }

            bool byAccessoriesThisShouldntConsumeBullet = false;
            int thisWeaponAmmo = 0;
            // weaponInUse 1 to 4 picks a slot count; any other value leaves 0, which leads to the
            // out-of-ammo message unless an override below applies.
            if (WeaponManager.weaponInUse == 1)
            {
                thisWeaponAmmo = weapon1ammoAmount;
            }
            if (WeaponManager.weaponInUse == 2)
            {
                thisWeaponAmmo = weapon2ammoAmount;
            }
            if (WeaponManager.weaponInUse == 3)
            {
                thisWeaponAmmo = weapon3ammoAmount;
            }
            if (WeaponManager.weaponInUse == 4)
            {
                thisWeaponAmmo = weapon4ammoAmount;
            }
            //IF YOU HAVE NO WEAPONS
            if (tutorialIsOn == false && weapon1ammoAmount == 0 && weapon2ammoAmount == 0 && weapon3ammoAmount == 0 && weapon4ammoAmount == 0 && thisIsflare == false)
            {
                // The pebble fallback only applies when every slot is empty outside the tutorial;
                // flares never trigger it.
                thereAreNoWeaponsAvailablesAndIsInktober = true;
            }

            if (thereAreNoWeaponsAvailablesAndIsInktober)
            {
                // The overrides that follow run in order and the last one wins. A flare in the
                // tutorial uses the real flare count, so zero flares still shows the message,
                // while a free flare always proceeds.
                thisWeaponAmmo = 9999;
            }
            //IF TUTORIAL IS ON INFINITE STATS
            if (tutorialIsOn)
            {
                thisWeaponAmmo = 9999;
            }

            if (thisIsflare)
            {
                thisWeaponAmmo = flares;
            }
            //A FREE FLARE NEEDS NO FLARES
            if (thisIsFreeFlare)
            {
                thisWeaponAmmo = 9999;
            }
            if (thisWeaponAmmo > 0 && ammoIsOn == true)
            {
                // Scans every pooled child without stopping, so the last inactive one is used. If
                // all are active, currentAmmoRb stays null and nothing is fired or deducted.
                currentAmmoRb = null;
                foreach (Transform child in ammosHolder.transform)
                {
                    if (child.gameObject.activeInHierarchy == false)
                    {
                        currentAmmoRb = child.GetComponent<Rigidbody2D>();
                    }
                }

                if (currentAmmoRb != null)
                {
                    //BUFF - GOLD BULLETS
                    int randomInt = UnityEngine.Random.Range(0, 101);
                    int goldenBulletChance = 0;
                    int ammoChange = -1;
                    if (WeaponManager.instance.accessoryEnabledList[1] == 1)
                    {
                        goldenBulletChance += 5;
                    }
                    if (WeaponManager.instance.accessoryEnabledList[9] == 1)
                    {
                        goldenBulletChance += 7;
                    }
                    if (WeaponManager.instance.accessoryEnabledList[16] == 1)
                    {
                        goldenBulletChance += 10;
                    }
                    if (randomInt < goldenBulletChance)
                    {
                        ammoChange = 0;
                        byAccessoriesThisShouldntConsumeBullet = true;
                    }
                    if (thereAreNoWeaponsAvailablesAndIsInktober)
                    {
                        // The pebble fallback never deducts ammo.
                        ammoChange = 0;
                    }

                    //consume ammo
                    if (thisIsflare == true)
                    {
                        // Flares ignore the golden-bullet roll: a free flare deducts nothing, a
                        // normal flare deducts one, and the golden flag is cleared so the flare is
                        // not marked.
                        if(thisIsFreeFlare == false)
                        {
                            ammoChange = -1;
                        }
                        else
                        {
                            ammoChange = 0;
                        }

                        byAccessoriesThisShouldntConsumeBullet = false;
                        ConsumeOrAddFlares(ammoChange);
                    }
                    else
                    {
                        ConsumeOrAddAmmo(ammoChange);
                    }

                    // The projectile is activated before its stats are set and before it is moved
                    // and pushed.
                    currentAmmoRb.gameObject.SetActive(true);

                    int powerBonus = 0;
                    int critBonus = 0;
                    int pierceBonus = 0;
                    int trapBonus = 0;
                    if (WeaponManager.weaponInUse == 1)
                    {
                        // Bonus levels come from the slot in use; the pebble fallback replaces
                        // them with fixed values.
                        powerBonus = WeaponManager.selectedWeapon1PowerBonus;
                        critBonus = WeaponManager.selectedWeapon1CritBonus;
                        pierceBonus = WeaponManager.selectedWeapon1PiercingBonus;
                        trapBonus = WeaponManager.selectedWeapon1TrapDamageBonus;
                    }
                    if (WeaponManager.weaponInUse == 2)
                    {
                        powerBonus = WeaponManager.selectedWeapon2PowerBonus;
                        critBonus = WeaponManager.selectedWeapon2CritBonus;
                        pierceBonus = WeaponManager.selectedWeapon2PiercingBonus;
                        trapBonus = WeaponManager.selectedWeapon2TrapDamageBonus;
                    }
                    if (WeaponManager.weaponInUse == 3)
                    {
                        powerBonus = WeaponManager.selectedWeapon3PowerBonus;
                        critBonus = WeaponManager.selectedWeapon3CritBonus;
                        pierceBonus = WeaponManager.selectedWeapon3PiercingBonus;
                        trapBonus = WeaponManager.selectedWeapon3TrapDamageBonus;
                    }
                    if (WeaponManager.weaponInUse == 4)
                    {
                        powerBonus = WeaponManager.selectedWeapon4PowerBonus;
                        critBonus = WeaponManager.selectedWeapon4CritBonus;
                        pierceBonus = WeaponManager.selectedWeapon4PiercingBonus;
                        trapBonus = WeaponManager.selectedWeapon4TrapDamageBonus;
                    }
                    if (thereAreNoWeaponsAvailablesAndIsInktober == true)
                    {
                        powerBonus = 1;
                        critBonus = 5;
                        pierceBonus = 1;
                        trapBonus = 0;
                    }

                    //main shoot
                    if (!thisIsflare)
                    {
                        if (thereAreNoWeaponsAvailablesAndIsInktober == false)
                        {
                            // Stats are the weapon's base values plus bonus level times per-level
                            // increase, all indexed by weaponIndexInUse. For example, power bonus
                            // 3 with an increase of 2 adds 6. The launcher's z angle is passed as
                            // the projectile's angle.
                            currentAmmoRb.gameObject.GetComponent<AmmoScript>().ResetAndSetStats(WeaponManager.instance.weaponAmmoType[WeaponManager.weaponIndexInUse], WeaponManager.instance.weaponPowerBases[WeaponManager.weaponIndexInUse], WeaponManager.instance.weaponPiercingBases[WeaponManager.weaponIndexInUse], WeaponManager.instance.weaponCritBases[WeaponManager.weaponIndexInUse], powerBonus * WeaponManager.instance.weaponPowerIncreaseByLevel[WeaponManager.weaponIndexInUse], pierceBonus * WeaponManager.instance.weaponPiercingIncreaseByLevel[WeaponManager.weaponIndexInUse], critBonus * WeaponManager.instance.weaponCritIncreaseByLevel[WeaponManager.weaponIndexInUse], launcherRotationMiddle.transform.eulerAngles.z, WeaponManager.instance.weaponTrapDamageBases[WeaponManager.weaponIndexInUse], trapBonus * WeaponManager.instance.weaponTrapDamageIncreaseByLevel[WeaponManager.weaponIndexInUse], byAccessoriesThisShouldntConsumeBullet, false, false);
                        }
                        else
                        {
                            // The pebble uses fixed stats and passes true only in the last flag.
                            currentAmmoRb.gameObject.GetComponent<AmmoScript>().ResetAndSetStats(1, 1, 1, 5, 0, 0, 0, launcherRotationMiddle.transform.eulerAngles.z, 0, 0, false, false, true);
                        }
                    }
                    else
                    {
                        if (thisIsflare == true)
                        {
                            // The flare uses fixed stats with piercing 10000 and passes true only
                            // in the second-to-last flag.
                            currentAmmoRb.gameObject.GetComponent<AmmoScript>().ResetAndSetStats(1, 0, 10000, 0, 0, 0, 0, launcherRotationMiddle.transform.eulerAngles.z, 0, 0, false, true, false);
                        }
                    }
                    // Velocity is cleared and the projectile moved to the start point before the
                    // impulse, so motion left over from a previous use does not add to the new
                    // shot.
                    currentAmmoRb.isKinematic = false;
                    currentAmmoRb.velocity = new Vector2(0, 0);
                    currentAmmoRb.transform.position = ammoStartPos;

                    // Recoil values depend on the weapon index. Index 4 also sets power to 1.25
                    // here, which the automatic and fire-type-1 steps below may replace.
                    if (WeaponManager.weaponIndexInUse == 0)
                    {
                        recoilAmount = 0f;
                        weaponRecoilAmount = 0f;
                    }

                    if (WeaponManager.weaponIndexInUse == 1)
                    {
                        recoilAmount = 5f;
                        weaponRecoilAmount = 0.2f;
                    }
                    if (WeaponManager.weaponIndexInUse == 2)
                    {
                        recoilAmount = 10f;
                        weaponRecoilAmount = 0.3f;
                    }
                    if (WeaponManager.weaponIndexInUse == 3)
                    {
                        recoilAmount = 15f;
                        weaponRecoilAmount = 0.4f;
                    }
                    if (WeaponManager.weaponIndexInUse == 4)
                    {
                        power = 1.25f;
                        recoilAmount = 20f;
                        weaponRecoilAmount = 0.5f;
                    }
                    if (WeaponManager.weaponIndexInUse == 5)
                    {
                        recoilAmount = 25f;
                        weaponRecoilAmount = 0.6f;
                    }
                    if (WeaponManager.weaponIndexInUse == 6)
                    {
                        recoilAmount = 10f;
                        weaponRecoilAmount = 0.2f;
                    }
                    if (WeaponManager.weaponIndexInUse == 7)
                    {
                        recoilAmount = 30f;
                        weaponRecoilAmount = 0.7f;
                    }
                    if (WeaponManager.weaponIndexInUse == 8)
                    {
                        recoilAmount = 35f;
                        weaponRecoilAmount = 0.8f;
                    }
                    if (thereAreNoWeaponsAvailablesAndIsInktober)
                    {
                        recoilAmount = 0f;
                        weaponRecoilAmount = 0f;
                    }

                    // Automatic shots use a fixed power of 1, ignoring pull distance, and record
                    // the automatic-weapon tip as completed in PlayerPrefs the first time.
                    if (automatic && !thereAreNoWeaponsAvailablesAndIsInktober)
                    {
                        if (!completedAutomaticWeaponTip)
                        {
                            completedAutomaticWeaponTip = true;
                            PlayerPrefs.SetInt("completedAutomaticWeaponAction", 1);
                        }
                        power = 1f;
                        if (WeaponManager.weaponIndexInUse == 2)
                        {
                            SoundManager.instance.MinigunSound();
                        }
                        if(WeaponManager.weaponIndexInUse == 4)
                        {
                            SoundManager.instance.AutoCrossbowSound();
                        }
                    }

                    // Fire type 1 also uses a fixed power per weapon index instead of pull
                    // distance, for example 1.5 for index 5 and 1.6 for index 8. Indexes not
                    // listed keep 1.
                    if (WeaponManager.currentFireType == 1 && thisIsflare == false && !thereAreNoWeaponsAvailablesAndIsInktober)
                    {
                        power = 1f;
                        if (WeaponManager.weaponIndexInUse == 1)
                        {
                            power = 1f;
                            SoundManager.instance.PencilGunShoot();
                        }
                        else if (WeaponManager.weaponIndexInUse == 3)
                        {
                            power = 1.15f;
                            SoundManager.instance.CrossbowSound();
                        }
                        else if (WeaponManager.weaponIndexInUse == 4)
                        {
                            power = 1.25f;
                            SoundManager.instance.HardWeaponShootSound();
                        }
                        else if (WeaponManager.weaponIndexInUse == 5)
                        {
                            power = 1.5f;
                            SoundManager.instance.VerminatorShootSound();
                        }
                        else if (WeaponManager.weaponIndexInUse == 7)
                        {
                            power = 1.35f;
                            SoundManager.instance.MosasaurShootSound();
                        }
                        else if (WeaponManager.weaponIndexInUse == 8)
                        {
                            power = 1.6f;
                            SoundManager.instance.AirzookaShootSound();
                        }
                    }

                    if (thisIsflare)
                    {
                        power = 1f;

                        // A flare heads for the first active crate whose crateOnline is true. With
                        // no such crate, it is given a random mostly upward vector.
                        bool unkilledCrateFound = false;
                        GameObject unkilledCrate = null;
                        foreach (Transform crate in crateHolder.transform)
                        {
                            if (crate.gameObject.activeInHierarchy == true)
                            {
                                if (crate.gameObject.GetComponent<CrateScript>().crateOnline == true)
                                {
                                    unkilledCrateFound = true;
                                    unkilledCrate = crate.gameObject;
                                    break;
                                }
                            }
                        }

                        if (unkilledCrateFound == true)
                        {
                            Vector2 direction = launcherRotationMiddle.transform.position - unkilledCrate.transform.position;
                            // force is the offset from the launcher to the crate divided by 5: a
                            // crate 10 units to the right gives (2, 0), and an impulse of 2 * 7 *
                            // 2 = 28.
                            force = -direction / 5;
                        }
                        else
                        {
                            force = new Vector2(UnityEngine.Random.Range(-3f, 3f), UnityEngine.Random.Range(1.5f, 2.5f));
                        }
                    }
                    else
                    {
                        // shotsThisGame counts every non-flare shot, pebbles included.
                        shotsThisGame += 1;
                    }

                    if(thereAreNoWeaponsAvailablesAndIsInktober == true)
                    {
                        SoundManager.instance.PlayRockThrow();
                        // Pebble throws use half power, and the hands snap to their throw
                        // positions while the rock in hand is hidden.
                        power *= 0.5f;
                        pebbleHandHolder.transform.localPosition = new Vector3(-0.21f,0f,0f);
                        pebbleHand2Holder.transform.localPosition = new Vector3(0.21f, 0f, 0f);
                        pebbleHandRock.SetActive(false);
                    }

                    // Impulse is force * 7 * power * 2; a unit force at power 1.25 gives 17.5.
                    currentAmmoRb.AddForce(force * 7f * (power * 2), ForceMode2D.Impulse);
                }
            }
            else
            {
                // Shows a message only if neither popup is already visible. A blocked tutorial
                // shot or a free flare gets the "use the flare" text, and every other case gets
                // the out-of-ammo text.
                if (!outOfAmmoHolder.activeInHierarchy && !pickedUpItemHolder.activeInHierarchy)
                {
                    if (ammoIsOn == false || thisIsFreeFlare == true)
                    {
                        outOfAmmoHolder.SetActive(true);
                        outOfAmmoText.text = Translator.instance.UseTheFlare();
                        StartCoroutine(OutOfAmmoDisabler());
                    }
                    else
                    {
                        outOfAmmoHolder.SetActive(true);
                        outOfAmmoText.text = Translator.instance.OutOfAmmo();
                        StartCoroutine(OutOfAmmoDisabler());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides the message after 1.5 seconds; callers only start it after checking the holder is
    /// hidden.
    /// </summary>
    IEnumerator OutOfAmmoDisabler()
    {
        yield return new WaitForSeconds(1.5f);

        outOfAmmoHolder.SetActive(false);
    }

    /// <summary>
    /// Adds ammo to one randomly chosen unlocked slot, twice as much from a crate. A slot counts as
    /// unlocked when playerLevel + 1 meets its level requirement or its purchase flag is 1. The
    /// checks are nested, so slot 3 is considered only when slot 2 is unlocked.
    /// </summary>
    public void CollectAmmoFromZombies(bool crate)
    {
        int randomChosenWeapon = 1;
        int amountAdded = 1;
        if(crate)
        {
            amountAdded = 2;
        }

        if (playerLevel+1 >= WeaponManager.levelRequirementForWeaponSlot2 || PlayerPrefs.GetInt("hasPurchasedSecondWeaponSlot") == 1)
        {
            // The int Range excludes the maximum, so (1, 3) picks slot 1 or 2 with equal odds.
            randomChosenWeapon = UnityEngine.Random.Range(1, 3);

            if (playerLevel+1 >= WeaponManager.levelRequirementForWeaponSlot3 || PlayerPrefs.GetInt("hasPurchasedThirdWeaponSlot") == 1)
            {
                randomChosenWeapon = UnityEngine.Random.Range(1, 4);
                if (playerLevel+1 >= WeaponManager.levelRequirementForWeaponSlot4 || PlayerPrefs.GetInt("hasPurchasedFourthWeaponSlot") == 1)
                {
                    randomChosenWeapon = UnityEngine.Random.Range(1, 5);
                }
            }
        }

        if (randomChosenWeapon == 1)
        {
            // The amount is the selected weapon's per-level ammo increase times 1 or 2, and the
            // same number is shown in the pickup popup.
            weapon1ammoAmount += WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon1] * amountAdded;
            ShowPickedUpItem("Ammo", WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon1] * amountAdded, WeaponManager.selectedWeapon1);
        }
        if (randomChosenWeapon == 2)
        {
            weapon2ammoAmount += WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon2] * amountAdded;
            ShowPickedUpItem("Ammo", WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon2] * amountAdded, WeaponManager.selectedWeapon2);
        }
        if (randomChosenWeapon == 3)
        {
            weapon3ammoAmount += WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon3] * amountAdded;
            ShowPickedUpItem("Ammo", WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon3] * amountAdded, WeaponManager.selectedWeapon3);
        }
        if (randomChosenWeapon == 4)
        {
            weapon4ammoAmount += WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon4] * amountAdded;
            ShowPickedUpItem("Ammo", WeaponManager.instance.weaponAmmoIncreaseByLevel[WeaponManager.selectedWeapon4] * amountAdded, WeaponManager.selectedWeapon4);
        }

        // If the pebble fallback was active, it switches to the first slot with ammo, in order 1
        // to 4, and plays the rock pile's destroy effects.
        if (pebblesSelected == true)
        {
            if (weapon1ammoAmount > 0)
            {
                pebblesSelected = false;
                rockPileWorld.SetActive(false);
                rockPileParticlesWorld.Play();
                SoundManager.instance.PlayRockDestroy();
                SwitchWeapon(1);
            }
            else
            if (weapon2ammoAmount > 0)
            {
                pebblesSelected = false;
                rockPileWorld.SetActive(false);
                rockPileParticlesWorld.Play();
                SoundManager.instance.PlayRockDestroy();
                SwitchWeapon(2);
            }
            else
            if (weapon3ammoAmount > 0)
            {
                pebblesSelected = false;
                rockPileWorld.SetActive(false);
                rockPileParticlesWorld.Play();
                SoundManager.instance.PlayRockDestroy();
                SwitchWeapon(3);
            }
            else
            if (weapon4ammoAmount > 0)
            {
                pebblesSelected = false;
                rockPileWorld.SetActive(false);
                rockPileParticlesWorld.Play();
                SoundManager.instance.PlayRockDestroy();
                SwitchWeapon(4);
            }
        }
        // Refreshes the ammo display after any change above.
        UpdateAmmo();
    }

    /// <summary>
    /// free == 1 lowers the threshold to -1, so a free flare works even with zero flares; Shoot
    /// then treats it as having ammo and deducts nothing.
    /// </summary>
    public void UseFlare(int free)
    {
        int minimumNeededAmountOfFlares = 0;
        bool thisIsFreeFlareOnCrate = false;
        if(free == 1)
        {
            thisIsFreeFlareOnCrate = true;
            minimumNeededAmountOfFlares = -1;
        }

        if (flares > minimumNeededAmountOfFlares)
        {
            if(tutorialIsOn)
            {
                // The tutorial advances whenever a flare attempt passes the count check, even if a
                // freeze is already running.
                NextTutorialStep();
            }
            //FLARE ZOMBIES FREEZED
            //VERIFY IF HE CAN USE AND IF WAIT TIME HAS PASSED
            if (zombiesFreezedTime <= 0)
            {
                // A new freeze starts only when none is running. The duration is 5 seconds plus 3
                // for each of accessory slots 8 and 14, so at most 11.
                ingameFlaresTimerCircleAnimator.SetInteger("State", 1);
                int totalFlareDuration = 5;

                if (WeaponManager.instance.accessoryEnabledList[8] == 1)
                {
                    totalFlareDuration +=3;
                }
                if (WeaponManager.instance.accessoryEnabledList[14] == 1)
                {
                    totalFlareDuration += 3;
                }
                zombiesFreezedTime = totalFlareDuration;
                SoundManager.instance.FlareSoundFunction();
                // A zero force and power are passed because Shoot replaces both for flares.
                Shoot(new Vector2(0, 0), 0, false, true, thisIsFreeFlareOnCrate);
            }
        }
        else
        {
            // The out-of-flares message appears only when no freeze is running and no other popup
            // is showing.
            if (zombiesFreezedTime <= 0 && !outOfAmmoHolder.activeInHierarchy && !pickedUpItemHolder.activeInHierarchy)
            {
                outOfAmmoHolder.SetActive(true);
                outOfAmmoText.text = Translator.instance.OutOfFlares();
                StartCoroutine(OutOfAmmoDisabler());
            }
        }
    }
}
