/*
 * Drives a fired projectile. ResetAndSetStats arms it before each flight with combined stats,
 * sprite, trail colour and trap mode. FixedUpdate culls it once it leaves the play area, bounces
 * it down from the sky ceiling and turns its sprite along its path. Collisions and Hit spend its
 * piercing, and when that runs out Hit freezes and hides it, plays impact particles and has
 * Deactivate switch the object off a second later.
 */
using UnityEngine;
using System.Collections;

public class AmmoScript : MonoBehaviour
{
    public GameObject rotationTest;
    public SpriteRenderer ammoImage;

    public ParticleSystem hitParticles;
    public ParticleSystem luckyParticles;
    public ParticleSystem flareParticles;

    public Collider2D collideri;

    public Rigidbody2D thisRb;
    public TextMesh trapCounter;

    public int ammoPower;
    public int ammoPiercing;
    public int ammoCritical;
    public int ammoTrapDamage;

    public Color normalColor;
    public Color luckyColor;

    /// <summary>
    /// Set from aType; only the value 1 is checked, in OnCollisionEnter2D.
    /// </summary>
    int ammoType;

    private Vector2 pos1 = new Vector2(0f, 0f);
    private Vector2 pos2 = new Vector2(0f, 0f);

    private float rotationSpeed = 5f;

    public bool isTrap;
    bool isFlare;

    /// <summary>
    /// Set when a trap round collides, after which FixedUpdate zeroes horizontal velocity every
    /// step so the trap only moves vertically; cleared again in ResetAndSetStats.
    /// </summary>
    bool freezeX;

    void Awake()
    {
        trapCounter.GetComponent<Renderer>().sortingLayerName = "TouchFeedback";
        gameObject.GetComponent<TrailRenderer>().sortingLayerName = "AmmoTrail";
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (isTrap)
        {
            thisRb.velocity = new Vector2(0f, 0f);
            freezeX = true;
        }

        // Zeroing piercing first makes the Hit call below take the end-of-flight branch on the
        // first collision, whatever piercing the round was given.
        if (ammoType == 1) // rifle type
        {
            ammoPiercing = 0;
            Hit();
        }
    }

    void FixedUpdate()
    {
        if (Mathf.Abs(gameObject.transform.position.x) > 20f || gameObject.transform.position.y < -2f)
        {
            gameObject.SetActive(false);
            gameObject.transform.SetAsFirstSibling();
        }

        // Upward motion above GameManager.skyLevel is reflected, so a velocity of (4, 3) becomes
        // (4, -3); flares are exempt and keep climbing.
        if (gameObject.transform.position.y > GameManager.skyLevel)
        {
            if (thisRb.velocity.y > 0 && !isFlare)
            {
                thisRb.velocity = new Vector2(thisRb.velocity.x, -thisRb.velocity.y);
            }
        }
        if (freezeX)
        {
            thisRb.velocity = new Vector2(0f, thisRb.velocity.y);
        }

        pos1 = transform.position;

        // pos2 holds the previous step's position; -99 is the marker ResetAndSetStats sets, so the
        // first step after a reset has no previous position and skips the rotation.
        if (pos2.x != -99f)
        {
            Vector2 diff = pos1 - pos2;
            // Heading in degrees from this step's displacement: a move of (1, 1) gives 45 and (-1,
            // 0) gives 180.
            float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
            rotationTest.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, rot_z);

            ammoImage.gameObject.transform.rotation = Quaternion.Slerp(ammoImage.gameObject.transform.rotation, rotationTest.transform.rotation, Time.deltaTime * 30f);
            // * 30f to make the lerp faster / better looking.
        }
        pos2 = transform.position;
    }

    public void ResetAndSetStats(int aType, int basePower, int basePiercing, int baseCritical, int power, int piercing, int critical, float launcherAngle, int baseTrapDamage, int trapDamage, bool lucky, bool flare, bool pebble)
    {
        freezeX = false;
        isFlare = flare;

        if (lucky)
        {
            luckyParticles.Play();
            gameObject.GetComponent<TrailRenderer>().startColor = luckyColor;
            gameObject.GetComponent<TrailRenderer>().endColor = luckyColor;
        }
        else
        {
            luckyParticles.Stop();
            gameObject.GetComponent<TrailRenderer>().startColor = normalColor;
            gameObject.GetComponent<TrailRenderer>().endColor = normalColor;
        }
        // Any positive combined trap damage makes this round a trap, which shows the counter and
        // keeps its physics rotation fixed.
        if (baseTrapDamage + trapDamage > 0)
        {
            isTrap = true;
            trapCounter.gameObject.SetActive(true);
            thisRb.freezeRotation = true;
        }
        else
        {
            isTrap = false;
            trapCounter.gameObject.SetActive(false);
            thisRb.freezeRotation = false;
        }

        // Sprite priority is flare first, then the pebble rock, then the sprite for the weapon
        // currently in use.
        if (!flare)
        {
            if (!pebble)
            {
                ammoImage.sprite = WeaponManager.instance.ammoSprites[WeaponManager.weaponIndexInUse];
            }
            else
            {
                ammoImage.sprite = WeaponManager.instance.rockSprite;
            }
            flareParticles.Stop();
        }
        else
        {
            flareParticles.Play();
            ammoImage.sprite = WeaponManager.instance.flareAmmoSprite;
        }

        // bullet sprite rotation FIX
        if (GameManager.instance.weaponsParent.transform.localScale.x == 1f)
        {
            // Matches the launcher's current angle; when the weapons parent is mirrored (scale x
            // not 1) the sprite turns a further 180 degrees, so 30 becomes -150.
            ammoImage.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, GameManager.instance.weaponsParent.transform.eulerAngles.z);
        }
        else
        {
            ammoImage.gameObject.transform.rotation = Quaternion.Euler(0f, 0f, GameManager.instance.weaponsParent.transform.eulerAngles.z - 180f);
        }

        pos2 = new Vector2(-99f, -99f);

        // Each stat is the upgrade value plus the base value, so power 3 with basePower 2 gives 5.
        ammoPower = power + basePower;
        ammoPiercing = piercing + basePiercing;
        ammoCritical = critical + baseCritical;
        ammoType = aType;

        ammoTrapDamage = trapDamage + baseTrapDamage;
        if (isTrap)
        {
            trapCounter.text = ammoTrapDamage.ToString();
        }

        ammoImage.enabled = true; // this is a visibility switch, not Enable/Disable
        collideri.enabled = true;
    }

    public void Hit()
    {
        // Each hit spends one piercing point, so a round starting at 2 survives its first hit and
        // ends on the second.
        ammoPiercing--;
        luckyParticles.Stop();
        trapCounter.text = ammoTrapDamage.ToString();

        if (ammoPiercing <= 0 || (isTrap && ammoTrapDamage == 0))
        {
            trapCounter.gameObject.SetActive(false);
            thisRb.isKinematic = true;
            thisRb.velocity = new Vector2(0f, 0f);
            collideri.enabled = false;
            ammoImage.enabled = false;
            hitParticles.Play();
            StartCoroutine("Deactivate");
        }
    }

    IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
        gameObject.transform.SetAsFirstSibling();
    }
}
