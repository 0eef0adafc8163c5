/*
 * Plays the game's sounds for other scripts through the static instance that Awake sets. Most
 * methods fire a one-shot clip on the shared audio source, some at a reduced volume scale or
 * picked at random from a list. Rain and slingshot stretches use their own sources so Stop can end
 * them alone. Game-over and reward-screen sequences run as coroutines started by name, and the
 * reward one reads two fields that its starter fills first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
    public AudioSource audio;
    /// <summary>
    /// Holds the last SoundManager to run Awake; callers that run before that find it null.
    /// </summary>
    public static SoundManager instance;
    public AudioSource rainSource;

    //audioclips
    public AudioClip tickSound;
    public AudioClip hitmarkerSound;
    public AudioClip criticalHitSound;
    public List<AudioClip> hitSounds;
    public List<AudioClip> shieldHits;

    public List<AudioClip> slingshotStretches;
    public List<AudioClip> slingshotSlashes;

    public AudioClip hardWeaponHit;
    public AudioClip verminatorSound;
    public AudioClip airzookaSound;
    public AudioClip airzookaSound2;
    public ParticleSystem airzookaParticles;
    public AudioClip mosasaurSound;
    public AudioClip minigunSound;
    public AudioClip minigunSound2;
    public AudioClip pencilGunSound;
    public AudioClip autoCrossbowSound;
    public AudioClip autoCrossbowSound2;

    public AudioClip clickSound;
    public AudioClip alertSound;

    public AudioSource stretchSource;



    public AudioClip waveSound;
    public AudioClip gameOverSound;
    public AudioClip upgradeSound;
    public AudioClip bossRoundSound;
    public AudioClip levelUpSound;
    public AudioClip flareGunSound;
    public List<AudioClip> thunderSounds;

    public AudioClip flipSound;
    public AudioClip rewardFlipSound;
    public AudioClip rewardUnlockSound;
    public AudioClip roseRound;
    public AudioClip parachuteSound;
    public AudioClip boxCrashSound;
    public AudioClip headshotSound;


    public List<AudioClip> laughSounds;


    public AudioClip thanksAndByeByeSound;
    public AudioClip headShotShoutSound;

    public List<AudioClip> featureSounds;

    public AudioClip rockThrowSound;
    public AudioClip rockPileAppearSound;
    public AudioClip rockPileDestroySound;

    void Awake()
    {
        instance = this;
    }

    public void PlayRockDestroy()
    {
        // The volume scale multiplies the source's own volume, and one-shots overlap instead of
        // cutting each other off.
        audio.PlayOneShot(rockPileDestroySound, 0.5f);
    }

    public void PlayRockAppear()
    {
        audio.PlayOneShot(rockPileAppearSound, 0.5f);
    }

    public void PlayRockThrow()
    {
        audio.PlayOneShot(rockThrowSound, 0.5f);
    }

    public void PlayThxAndBb()
    {
        audio.PlayOneShot(thanksAndByeByeSound);
    }



    public void PlayRandomFeatures()
    {
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Count-1; an
        // empty list gives index 0 and throws.
        audio.PlayOneShot(featureSounds[UnityEngine.Random.Range(0, featureSounds.Count)]);
    }

    public void PlayRandomLaugh(int laugh)
    {
        // The caller chooses the clip: laugh must lie between 0 and laughSounds.Count - 1.
        audio.PlayOneShot(laughSounds[laugh]);
    }

    public void PlayHeadshotSound()
    {
        audio.PlayOneShot(headshotSound, 0.35f);
    }

    public void PlayParachute()
    {
        audio.PlayOneShot(parachuteSound);
    }

    public void PlayBoxCrashSound()
    {
        audio.PlayOneShot(boxCrashSound);
    }

    public void PlayRoseSound()
    {
        audio.PlayOneShot(roseRound, 1f);
    }

    public void MuteAudio()
    {
        // AudioListener.volume is global, so this silences every source, rain included, until
        // UnmuteAudio sets it back to full.
        AudioListener.volume = 0;
    }

    public void UnmuteAudio()
    {
        AudioListener.volume = 1;
    }

    public void StartRain()
    {
        rainSource.Play();
    }

    public void StopRain()
    {
        rainSource.Stop();
    }

    public void ThunderSoundFunction()
    {
        audio.PlayOneShot(thunderSounds[UnityEngine.Random.Range(0, thunderSounds.Count)]);
    }
    public void FlareSoundFunction()
    {
        audio.PlayOneShot(flareGunSound);
    }

    public void LevelUpSoundFunction()
    {
        audio.PlayOneShot(levelUpSound);

    }

    public void BossRoundSoundFunction()
    {
        audio.PlayOneShot(bossRoundSound);

    }

    public void UpgradeSound()
    {
        audio.PlayOneShot(upgradeSound);
    }

    public void GameOverSound()
    {
        audio.PlayOneShot(gameOverSound);
    }

    public void WaveSoundFunction()
    {
        audio.PlayOneShot(waveSound);
    }

    public void ClickSoundFunction()
    {
        audio.PlayOneShot(clickSound);
    }


    public void AlertSoundFunction()
    {
        audio.PlayOneShot(alertSound);
    }
    public void SlingshotStretchSound()
    {
        stretchSource.PlayOneShot(slingshotStretches[UnityEngine.Random.Range(0, slingshotStretches.Count)]);
    }

    public void StopStretch()
    {
        // Restarting by name resets the 0.15 s delay, so the stretch stops 0.15 s after the latest
        // call, not the first.
        StopCoroutine("Lol");
        StartCoroutine("Lol");
    }

    IEnumerator Lol()
    {
        yield return new WaitForSeconds(0.15f);
        // Stop halts whatever is on stretchSource, including a stretch begun after StopStretch was
        // called.
        stretchSource.Stop();
    }

    public void HardWeaponShootSound()
    {
        audio.PlayOneShot(hardWeaponHit, 0.5f);

    }

    public void PencilGunShoot()
    {
		audio.PlayOneShot(pencilGunSound);
    }

    public void VerminatorShootSound()
    {
        audio.PlayOneShot(verminatorSound, 0.7f);
    }

    public void MosasaurShootSound()
    {
        audio.PlayOneShot(mosasaurSound, 0.9f);
    }

    public void MinigunSound()
    {
        audio.PlayOneShot(minigunSound, 0.3f);
        audio.PlayOneShot(minigunSound2);

    }


    public void CrossbowSound()
    {
        // Plays only autoCrossbowSound; AutoCrossbowSound below layers autoCrossbowSound2 on top.
        audio.PlayOneShot(autoCrossbowSound);
    }

    public void AutoCrossbowSound()
    {
        audio.PlayOneShot(autoCrossbowSound);
        audio.PlayOneShot(autoCrossbowSound2);
    }

    public void AirzookaShootSound()
    {
        audio.PlayOneShot(airzookaSound, .7f);
        audio.PlayOneShot(airzookaSound2, .5f);
        // Also plays airzookaParticles, so callers need not start them.
        airzookaParticles.Play();
    }

    public void SlingshotShootSound()
    {
        audio.PlayOneShot(slingshotSlashes[UnityEngine.Random.Range(0, slingshotSlashes.Count)]);
    }

    public void HitSound()
    {
        audio.PlayOneShot(hitSounds[UnityEngine.Random.Range(0, hitSounds.Count)]);
    }

    public void HitMarkerSound()
    {
        audio.PlayOneShot(hitmarkerSound);
    }

    public void CriticalHitSound()
    {
        audio.PlayOneShot(criticalHitSound);

    }

    public void ShieldHitSound()
    {
        // Reached from ShieldScript on each bullet collision; shieldHits must hold at least one
        // clip.
        audio.PlayOneShot(shieldHits[UnityEngine.Random.Range(0, shieldHits.Count)]);
    }

    public void ScrollTickSound()
    {
        audio.PlayOneShot(tickSound);
    }

    public void GameOverSoundOrder()
    {
        // Nothing is stopped first, so calling twice runs two overlapping sequences until
        // StopGameOverSounds.
        StartCoroutine("GameOverOrder");

    }

    public void StopGameOverSounds()
    {
        // Stopping by name ends every running GameOverOrder on this component; flips already
        // played keep sounding.
        StopCoroutine("GameOverOrder");
    }

    IEnumerator GameOverOrder()
    {

        // Flips sound at 0.66, 0.76 and 0.86 s, then, after a 0.35 s pause, at 1.21, 1.31 and 1.41
        // s from the start.
        yield return new WaitForSeconds(0.66f);
        audio.PlayOneShot(flipSound);
        yield return new WaitForSeconds(0.1f);
        audio.PlayOneShot(flipSound);
        yield return new WaitForSeconds(0.1f);
        audio.PlayOneShot(flipSound);
        yield return new WaitForSeconds(0.35f);
        audio.PlayOneShot(flipSound);
        yield return new WaitForSeconds(0.1f);
        audio.PlayOneShot(flipSound);
        yield return new WaitForSeconds(0.1f);
        audio.PlayOneShot(flipSound);
        yield return new WaitForSeconds(0.1f);



    }

    /// <summary>
    /// Read by RewardScreenorder only after its first 0.333 s wait, so a second call in that time
    /// also changes what an earlier sequence plays.
    /// </summary>
    int rewardScreenAmountInt;
    string rewardScreenString = string.Empty;
    /// <summary>
    /// With amount 1, id chooses between "onlyCoins" and "onlyItem", and any other id plays
    /// nothing; id is ignored otherwise.
    /// </summary>
    public void RewardScreenSoundOrder(int amount, string id)
    {
        rewardScreenAmountInt = amount;
        rewardScreenString = id;
        StartCoroutine("RewardScreenorder");
    }

    IEnumerator RewardScreenorder()
    {
        yield return new WaitForSeconds(0.333f);
        // Single reward: "onlyCoins" plays one flip and the level-up sound at 0.666 s; "onlyItem"
        // plays one flip at 1 s and a random feature clip at 1.65 s.
        if (rewardScreenAmountInt == 1)
        {
            if (rewardScreenString == "onlyCoins")
            {
                yield return new WaitForSeconds(0.333f);
                audio.PlayOneShot(rewardFlipSound, 0.4f);
                instance.LevelUpSoundFunction();
            }
            if (rewardScreenString == "onlyItem")
            {
                yield return new WaitForSeconds(0.333f * 2);
                audio.PlayOneShot(rewardFlipSound, 0.4f);

                yield return new WaitForSeconds(0.65f);

                PlayRandomFeatures();
            }

        }
        else
        {
            // Example, amount 3: flip at 0.333 s, flip and level-up at 0.666 s, flip at 1 s,
            // feature clip at 1.65 s; amount 2 stops after the level-up, and 0 or less plays
            // nothing.
            if (rewardScreenAmountInt > 0)
            {
                audio.PlayOneShot(rewardFlipSound, 0.4f);
            }
            if (rewardScreenAmountInt > 1)
            {
                yield return new WaitForSeconds(0.333f);
                audio.PlayOneShot(rewardFlipSound, 0.4f);
                instance.LevelUpSoundFunction();
            }
            if (rewardScreenAmountInt > 2)
            {
                yield return new WaitForSeconds(0.333f);
                audio.PlayOneShot(rewardFlipSound, 0.4f);

                yield return new WaitForSeconds(0.65f);

                PlayRandomFeatures();
            }

        }
    }
}
