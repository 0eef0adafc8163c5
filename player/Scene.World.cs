// The scene's world: the camera, Jorg with his launcher and weapons, the pools the scripts draw from (zombies,
// bosses, bullets, crates, remains, roses, damage texts), the tutorial's dummies, weather, theme worlds and items.
// World units: the camera (orthographic size 5) shows x -8.89..8.89, y -5..5; Jorg stands at (0, 0); zombies
// come in from x = +-17 along y = 0 (EnemyScript.ResetEnemy), their feet on the ground at y = -1; crates fall
// from the sky level.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
    // Where the launcher turns and bullets start (GameManager.ammoStartPos), and how far out its aim point is:
    // a drag's release gives a bullet the impulse (aim point - launcher) * 7 * 2 * power (power = the drag's
    // length in screen fractions for the slingshot, 1 to 1.6 for guns), so a slingshot drag of a sixth of the
    // screen sends a 1-kg pebble about 10 units/s and a gun shoots about 56 units/s.
    // Slingshot drags that hit a zombie walking in on the right at x 1.5..7.5: drag 400 400 100 350, at x 5.5..10.5:
    // drag 400 400 100 300 (mostly headshots on the nearer half); on the left: drag 1520 400 1820 350 / 1820 300.
    public const float LauncherX = 0f, LauncherY = 1f, AimPointDistance = 4f;
    public const float ZombieRadius = 1f, BossRadius = 1.5f, BulletRadius = 0.2f, CrateRadius = 1f, PlayerRadius = 0.6f;
    public const float HeadshotAboveY = 0.5f, BossHeadshotAboveY = 1f;
    public const float GroundY = -ZombieRadius, GroundRadius = 1000f;
    public const float DummyHealth = 12f;

    static readonly string[] RewardIds = { "xp", "coins", "ammo", "flare", "armor", "bigXp", "bigCoins", "bigAmmo", "flares", "bigArmor" };

    static void BuildWorld()
    {
        BuildCameras();
        BuildJorg();
        BuildPools();
        BuildTutorialDummies();
        BuildScenery();
    }

    static void BuildCameras()
    {
        GameObject main = Make("Main Camera", world);
        main.tag = "MainCamera";
        main.transform.localPosition = new Vector3(0, 0, -10);
        main.AddComponent<Camera>().orthographicSize = 5;
        gameManager.mainCameraAnimator = main.AddComponent<Animator>();
        gameManager.thunderCamera = Make<Camera>("thunderCamera", world);
        gameManager.touchFeedbackLine = Make<LineRenderer>("touchFeedbackLine", world);
    }

    // Jorg (tag Player, a trigger the zombies walk into), his two poses, the launcher and the weapons.
    static void BuildJorg()
    {
        GameManager g = gameManager;
        GameObject jorg = Bound(g, "playerCharacter", world, 0, 0, false);
        jorg.tag = "Player";
        CircleCollider2D body = jorg.AddComponent<CircleCollider2D>();
        body.radius = PlayerRadius;
        body.isTrigger = true;
        jorg.AddComponent<PlayerDeath>();
        g.laughWhyIsntThisWorking = jorg.AddComponent<Animator>();

        GameObject[] right = Pose(jorg, "Right"), left = Pose(jorg, "Left");
        g.jorgLegRenderer = right[0].AddComponent<SpriteRenderer>();
        g.jorgLegRenderer2 = right[1].AddComponent<SpriteRenderer>();
        g.jorgLegRenderer3 = left[0].AddComponent<SpriteRenderer>();
        g.jorgLegRenderer4 = left[1].AddComponent<SpriteRenderer>();
        g.lowerBody = right[2].AddComponent<SpriteRenderer>();
        g.lowerBody2 = left[2].AddComponent<SpriteRenderer>();
        g.jorgShirtObject = right[3];
        g.jorgShirtObject2 = left[3];
        g.jorgShirtRenderer = right[3].AddComponent<SpriteRenderer>();
        g.jorgShirtRenderer2 = left[3].AddComponent<SpriteRenderer>();
        g.head1 = right[4];
        g.head2 = left[4];
        g.hardHat1 = Make("hardHat1", right[4], 0, 0.3f, false);
        g.hardHat2 = Make("hardHat2", left[4], 0, 0.3f, false);

        // The launcher: GameManager.Update turns the middle towards the drag; the rotator, its child out on the
        // local x axis, gives the aim (its world position minus the middle's).
        GameObject middle = Bound(g, "launcherRotationMiddle", jorg, LauncherX, LauncherY);
        Bound(g, "launcherRotationRotator", middle, AimPointDistance, 0);

        // The hands: kickParent (recoil) holds weaponsParent: child 0 the weapons (0 pebbles, then the nine), then the hands.
        GameObject hands = Make("hands", jorg, LauncherX, LauncherY);
        GameObject kick = Bound(g, "kickParent", hands);
        GameObject weaponsParent = Bound(g, "weaponsParent", kick);
        GameObject weapons = Make("weapons", weaponsParent);
        Make("pebbles", weapons, 0, 0, false);
        foreach (string weapon in WeaponIds) { Make(weapon, weapons, 0, 0, false); }
        GameObject slingshot = Bound(g, "slingshotHolder", weaponsParent, 1f, 0);
        Bound(g, "slingShotBandLine1StartPos", slingshot, 0, 0.2f);
        Bound(g, "slingShotBandLine2StartPos", slingshot, 0, -0.2f);
        Bound(g, "slingShotBandLineEndPos", slingshot, -0.3f, 0);
        Bound(g, "strawHandHolder", weaponsParent);
        Bound(g, "pebbleHandRock", Bound(g, "pebbleHandHolder", weaponsParent, 0.5f, 0), 0, 0, false);
        Bound(g, "pebbleHand2Holder", weaponsParent, -0.3f, 0);
        g.slingShotBandLine1 = Make<LineRenderer>("slingShotBandLine1", jorg);
        g.slingShotBandLine2 = Make<LineRenderer>("slingShotBandLine2", jorg);
        g.slingShotBandLine1.enabled = false;
        g.slingShotBandLine2.enabled = false;
    }

    // The pools: GameManager.Awake clones the children of the enemy, remains, bullet and crate holders (about six
    // of each zombie kind, fifty bullets); DamageTexts.Awake its texts; ActivateRoses the roses.
    static void BuildPools()
    {
        GameManager g = gameManager;
        GameObject enemies = Bound(g, "enemiesHolder", world);
        for (int i = 0; i < EnemyKinds.Length; i++)
        {
            EnemyScript e = Zombie(EnemyKinds[i].ToLower() + "Zombie", enemies, EnemyKinds[i], i, EnemyHealths[i], EnemySpeeds[i]);
            e.ableToHeadshotThisZombie = EnemyKinds[i] != "Bat" && EnemyKinds[i] != "Helmet";
            e.ableToDoExtraReward = true;
        }

        // A boss per boss wave; its health is the wave * 50 (EnemyScript.ResetEnemy).
        GameObject bosses = Bound(g, "bossesHolder", world);
        for (int i = 0; i < BossKinds.Length; i++)
        {
            EnemyScript boss = Zombie(BossKinds[i].Substring(4).ToLower() + "Boss", bosses, BossKinds[i], EnemyKinds.Length + i, 50 * 5 * (i + 1), 0.5f);
            boss.isBoss = true;
            boss.GetComponent<CircleCollider2D>().radius = BossRadius;
            boss.headsShotAboveThisY = BossHeadshotAboveY;
        }

        // Remains: one child per enemyIdNumber (the kinds, then the bosses).
        GameObject remains = Make("remains", Bound(g, "remainsHolder", world), 0, 0, false);
        foreach (string kind in EnemyKinds.Concat(BossKinds)) { Make(kind.ToLower() + "Remains", remains, 0, 0, false); }

        // A bullet: tag Bullet, AmmoScript, a 1-kg body under gravity, a small collider, a trail.
        GameObject bullet = Make("bullet", Bound(g, "ammosHolder", world), 0, 0, false);
        bullet.tag = "Bullet";
        AmmoScript ammo = bullet.AddComponent<AmmoScript>();
        ammo.thisRb = bullet.AddComponent<Rigidbody2D>();
        ammo.thisRb.gravityScale = 1f; // and the default mass of 1 kg
        CircleCollider2D bulletCollider = bullet.AddComponent<CircleCollider2D>();
        bulletCollider.radius = BulletRadius;
        ammo.collideri = bulletCollider;
        bullet.AddComponent<TrailRenderer>();
        ammo.rotationTest = Make("rotationTest", bullet);
        ammo.ammoImage = Make<SpriteRenderer>("ammoImage", bullet);
        ammo.hitParticles = Make<ParticleSystem>("hitParticles", bullet);
        ammo.luckyParticles = Make<ParticleSystem>("luckyParticles", bullet);
        ammo.flareParticles = Make<ParticleSystem>("flareParticles", bullet);
        ammo.trapCounter = Make<TextMesh>("trapCounter", bullet, 0, 0.4f, false);
        ammo.normalColor = new Color(1f, 1f, 1f);
        ammo.luckyColor = new Color(1f, 0.85f, 0.1f);

        // A supply crate on its parachute (CrateScript moves it down 1 unit/s until it lands at y 1.1).
        GameObject crate = Make("crate", Bound(g, "crateHolder", world), 0, 12, false);
        CrateScript c = crate.AddComponent<CrateScript>();
        c.sr = crate.AddComponent<SpriteRenderer>();
        c.paraSr = Make<SpriteRenderer>("paraSr", crate, 0, 1.2f);
        c.colli = crate.AddComponent<CircleCollider2D>();
        c.colli.radius = CrateRadius;
        c.colli.isTrigger = true;
        c.ammoPackSprite = new Sprite("ammoPack");
        c.flarePackSprite = new Sprite("flarePack");
        c.ammoParticles = Make<ParticleSystem>("ammoParticles", crate);
        c.coinsParticles = Make<ParticleSystem>("coinsParticles", crate);
        c.xpParticles = Make<ParticleSystem>("xpParticles", crate);
        c.armorParticles = Make<ParticleSystem>("armorParticles", crate);
        c.flareParticles = Make<ParticleSystem>("flareParticles", crate);

        Make("rose", Bound(g, "rosesHolder", world), 0, 0, false);

        // Damage numbers: each child of the holder has its TextMesh at child 0.
        GameObject texts = Bound(damageTexts, "textHolder", world);
        Make<TextMesh>("text", Make("damageText", texts, 0, 0, false));
    }

    // A zombie: tagged with its kind, EnemyScript, a trigger collider, its animator, health bar, head, loot and hand.
    static EnemyScript Zombie(string name, GameObject parent, string kind, int id, float health, float speed)
    {
        GameObject z = Make(name, parent, 17, 0, false);
        z.tag = kind;
        EnemyScript e = z.AddComponent<EnemyScript>();
        CircleCollider2D trigger = z.AddComponent<CircleCollider2D>();
        trigger.radius = ZombieRadius;
        trigger.isTrigger = true;
        e.enemyIdentifier = kind;
        e.enemyIdNumber = id;
        e.maxHealth = health;
        e.health = health;
        e.startMovementSpeed = speed;
        e.headsShotAboveThisY = HeadshotAboveY;
        e.ableToHeadshotThisZombie = true;
        e.ableToTakeDamage = true;
        e.player = gameManager.playerCharacter;
        e.enemyMotionsAnimator = z.AddComponent<Animator>();
        e.healthBarHolder = Make("healthBarHolder", z, 0, 1.4f);
        e.healthBar = Make("healthBar", e.healthBarHolder);
        e.healthBarSpriteRenderer = e.healthBar.AddComponent<SpriteRenderer>();
        e.headKnock = Make<Animation>("headKnock", z, 0, 0.7f);
        e.rewardVisualItemsParent = Make("rewardVisualItemsParent", z, 0, 0.3f);
        foreach (string reward in RewardIds) { Make(reward, e.rewardVisualItemsParent, 0, 0, false); }
        e.tutorialHand = Make("tutorialHand", z, 0, 2f, false);
        return e;
    }

    // The tutorial's dummies, shown one step after another by GameManager.NextTutorialStep: 12 health, so the
    // slingshot's 2 per hit counts the first one down "5, 4, 3, 2, 1 more times".
    static void BuildTutorialDummies()
    {
        GameObject dummies = Make("tutorialZombies", world);
        foreach (string field in new[] { "tutorialRegularZombieLeft", "tutorialRegularZombieRight", "tutorialCritZombieRight",
            "tutorialCritZombieLeft", "tutorialRunningZombieRight", "tutorialRunningZombieLeft", "tutorialRegularZombieLoot" })
        {
            EnemyScript e = Zombie(field, dummies, "Regular", 0, DummyHealth, 1.25f);
            e.isTutorialDummy = true;
            e.ableToDoExtraReward = field == "tutorialRegularZombieLoot";
            Bind(gameManager, field, e.gameObject);
        }
    }

    // Weather, the theme worlds, the worn accessories, the XP trees, the piggy bank and the pebble pile.
    static void BuildScenery()
    {
        GameManager g = gameManager;
        GameObject sky = Make("sky", world, 0, 6);
        g.rainParticles = Make<ParticleSystem>("rainParticles", sky);
        Bound(g, "blizzardHolder", sky).AddComponent<ParticleSystem>();

        // The ground at the zombies' feet: a static collider, a circle so big that its top is flat (within 0.2 out to
        // x +-20) at y GroundY; a fire trap comes to rest on it, a pebble that misses slides along it.
        Make("ground", world, 0, GroundY - GroundRadius).AddComponent<CircleCollider2D>().radius = GroundRadius;

        GameObject themes = Make("worlds", world);
        worldManager.worlds = ThemeIds.Select(id => Make(id, themes)).ToList();

        GameObject worn = Bound(weaponManager, "accessoryWorldItems", world, 0, 0.5f);
        foreach (string item in new[] { "noAccessory" }.Concat(AccessoryIds)) { Make(item, worn, 0, 0, false); }

        GameObject trees = Bound(g, "xpTreesHolder", world, -6, 0);
        for (int i = 1; i <= 10; i++) { Make("xpTree" + i, trees, 0, 0, false); }

        Bound(g, "piggyBankWorld", world, -2, -0.5f, false);
        Bound(g, "rockPileWorld", world, 0.8f, -0.6f, false);
        g.rockPileParticlesWorld = Make<ParticleSystem>("rockPileParticlesWorld", world, 0.8f, -0.6f);
        g.itemsToShowOnlyOnMenu = new List<GameObject> { Make("menuScenery", world, 3, -0.5f) };
    }

    // One of Jorg's two poses (characterRightLegged / characterLeftLegged) with the parts GameManager.Update turns:
    // answers its right leg, left leg, lower body, shirt and head.
    static GameObject[] Pose(GameObject jorg, string side)
    {
        GameManager g = gameManager;
        string pose = "character" + side + "Legged";
        GameObject legged = Bound(g, pose, jorg);
        GameObject rightLeg = Bound(g, pose + "RightLeg", legged, -0.2f, -0.5f);
        GameObject leftLeg = Bound(g, pose + "LeftLeg", legged, 0.2f, -0.5f);
        GameObject lowerBody = Bound(g, pose + "LowerBody", legged);
        GameObject head = Bound(g, pose + "head", legged, 0, 0.8f);
        foreach (string part in new[] { "RightLegTest", "LowerBodyTest", "LeftLegTest", "headTest" }) { Bound(g, pose + part, legged); }
        Bound(g, pose + "Eye1", head, -0.1f, 0.1f, false);
        Bound(g, pose + "Eye2", head, 0.1f, 0.1f, false);
        string shirt = side == "Right" ? "jorgShirtObject" : "jorgShirtObject2";
        return new[] { rightLeg, leftLeg, lowerBody, Make(shirt, lowerBody, 0, 0.3f), head };
    }
}
