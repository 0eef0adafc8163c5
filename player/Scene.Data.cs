// The scene's data: every list, number, colour, name and placeholder asset the scripts read from the scene
// (what Unity's inspector holds): weapons and accessories, enemy kinds and bosses, names in three languages,
// sound clips and sources, theme colours. Sprites and clips are blank placeholders named for what they stand for;
// one named after its own field is the blank that FillUnsetFields gives every unset field.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scene
{
    // The enemy kinds a wave picks from (tag = EnemyScript.enemyIdentifier), with health, first wave and speed.
    public static readonly string[] EnemyKinds = { "Regular", "Runner", "Fatty", "Bat", "Helmet" };
    public static readonly int[] EnemyHealths = { 6, 4, 20, 4, 12 };
    public static readonly int[] EnemyFirstWaves = { 1, 2, 3, 4, 6 };
    public static readonly float[] EnemySpeeds = { 0.8f, 1.8f, 0.5f, 1.2f, 0.8f };
    // The bosses of waves 5, 10, 15 (later boss waves take the last one again).
    public static readonly string[] BossKinds = { "BossBrute", "BossGiant", "BossKing" };

    public static readonly string[] WeaponIds = { "slingshot", "pencilGun", "minigun", "crossbow", "autoCrossbow", "verminator", "fireTrap", "mosasaur", "airzooka" };
    public static readonly string[] AccessoryIds = { "luckyCoin", "leatherJacket", "sharpEye", "snowGlobe", "spareFlare", "chainmail",
        "coffee", "brightFlare", "goldenHorseshoe", "knightArmor", "flarePack", "eagleEye", "energyDrink", "magnesiumFlare",
        "zombieCoat", "fourLeafClover", "flareCrate", "partyHat" };
    public static readonly string[] ThemeIds = { "nightForest", "constructionSite", "city", "zombieFarm", "stoneQuarry" };

    static void BuildData()
    {
        WeaponData();
        GameData();
        TranslatorData();
        SoundData();
        WorldManagerData();
        DamageTextColours();
    }

    static List<Sprite> Sprites(string suffix, IEnumerable<string> names)
    {
        return names.Select(n => new Sprite(n + suffix)).ToList();
    }

    static void WeaponData()
    {
        WeaponManager w = weaponManager;
        // Index: 0 slingshot, 1 pencil gun, 2 minigun, 3 crossbow, 4 auto crossbow, 5 verminator, 6 fire trap, 7 mosasaur, 8 airzooka.
        w.perk1s = new List<string> { "Damage", "Damage", "Damage", "Damage", "Piercing", "Damage", "TrapDamage", "Damage", "Damage" };
        w.perk2s = new List<string> { "Critical", "Ammo", "Ammo", "Piercing", "Ammo", "Critical", "Ammo", "Piercing", "Critical" };
        w.perk3s = new List<string> { "Ammo", "Critical", "FireRate", "Critical", "FireRate", "Ammo", "Piercing", "Ammo", "Piercing" };
        // A new weapon every fifth level (GameManager.ShowRewardScreen shows weaponSprites[level / 5]).
        w.weaponLevelRequirements = new List<int> { 1, 5, 10, 15, 20, 25, 30, 35, 40 };
        w.weaponAmmoBases = new List<int> { 50, 20, 100, 15, 40, 10, 8, 8, 6 };
        w.weaponAmmoIncreaseByLevel = new List<int> { 10, 4, 20, 3, 8, 2, 2, 2, 1 };
        w.weaponFireRateBases = new List<float> { 0.5f, 0.5f, 0.15f, 0.5f, 0.3f, 0.5f, 0.5f, 0.5f, 0.5f };
        w.weaponFireRateDecreaseByLevel = new List<float> { 0.02f, 0.02f, 0.01f, 0.02f, 0.02f, 0.02f, 0.02f, 0.02f, 0.02f };
        w.weaponPowerBases = new List<int> { 2, 3, 1, 5, 3, 10, 1, 12, 15 };
        w.weaponPowerIncreaseByLevel = new List<int> { 1, 1, 1, 2, 1, 3, 1, 3, 4 };
        w.weaponCritBases = new List<int> { 5, 5, 2, 10, 5, 10, 0, 10, 15 };
        w.weaponCritIncreaseByLevel = new List<int> { 2, 1, 1, 2, 1, 2, 1, 2, 2 };
        w.weaponPiercingBases = new List<int> { 1, 1, 1, 2, 2, 1, 5, 3, 1 };
        w.weaponPiercingIncreaseByLevel = new List<int> { 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        w.weaponTrapDamageBases = new List<int> { 0, 0, 0, 0, 0, 0, 10, 0, 0 };
        w.weaponTrapDamageIncreaseByLevel = new List<int> { 0, 0, 0, 0, 0, 0, 3, 0, 0 };
        // 1: rifle-type ammo (stops at the first thing it collides with), 0: thrown or shot ammo.
        w.weaponAmmoType = new List<int> { 0, 1, 1, 0, 0, 1, 0, 1, 1 };
        // 0: power from the drag (slingshot-like), 1: fixed power on release, 2: automatic while held.
        w.weaponFireType = new List<int> { 0, 1, 2, 1, 2, 1, 0, 1, 1 };

        // Accessory i unlocks with wave record i's requirement; accessoryEnabledList and accessorySprites have
        // one more item at 0 for the empty slot (selectedAccessoryN = accessory + 1).
        w.accessoryWaveRequirements = new List<int> { 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 14, 16, 18, 20, 23, 26, 29, 32 };
        w.accessoryEnabledList = Enumerable.Repeat(0, AccessoryIds.Length + 1).ToList();

        w.weaponSprites = Sprites("", WeaponIds);
        w.ammoSprites = Sprites("Ammo", WeaponIds);
        w.accessorySprites = Sprites("", new[] { "emptyAccessorySlot" }.Concat(AccessoryIds));
        w.xpTreeSprites = Enumerable.Range(1, 10).Select(i => new Sprite("xpTree" + i)).ToList();
        w.rockSprite = new Sprite("rock");
        w.flareAmmoSprite = new Sprite("flareAmmo");

        w.arsenalButtonBlack = new Color(0.1f, 0.1f, 0.1f);
        w.arsenalButtonBrown = new Color(0.45f, 0.3f, 0.15f);
        w.arsenalButtonGrey = new Color(0.5f, 0.5f, 0.5f);
        w.arsenalButtonEndScreen = new Color(0.3f, 0.3f, 0.3f);
        w.openedBackgroundColor = new Color(1f, 1f, 1f);
        w.hiddenBackgroundColor = new Color(0.2f, 0.2f, 0.2f);
        w.storeBackgroundGrey = new Color(0.6f, 0.6f, 0.6f);
        w.storeBackgroundDarkGrey = new Color(0.4f, 0.4f, 0.4f);
    }

    static void GameData()
    {
        GameManager g = gameManager;
        g.allEnemyStrings = EnemyKinds.ToList();
        g.allEnemyHealths = EnemyHealths.ToList();
        g.allEnemyWaveRequirements = EnemyFirstWaves.ToList();
        g.allbossStrings = BossKinds.ToList();

        g.greenHealthTemp = new Color(0.2f, 0.8f, 0.2f);
        g.yellowHealthTemp = new Color(0.95f, 0.85f, 0.2f);
        g.orangeHealthTemp = new Color(1f, 0.55f, 0.1f);
        g.redHealthTemp = new Color(0.9f, 0.15f, 0.1f);
        g.thunderFlashColor = new Color(1f, 1f, 1f);

        // Bullets start at Jorg's hands, where the launcher turns (BuildWorld: launcherRotationMiddle).
        g.ammoStartPos = new Vector3(LauncherX, LauncherY, 0);
        g.secondaryAdAvailable = true;
    }

    static void TranslatorData()
    {
        Translator t = translator;
        t.backgroundNamesEnglish = new List<string> { "night forest", "construction site", "city", "zombie farm", "stone quarry" };
        t.backgroundNamesGerman = new List<string> { "nachtwald", "baustelle", "stadt", "zombiefarm", "steinbruch" };
        t.backgroundNamesFinnish = new List<string> { "yömetsä", "rakennustyömaa", "kaupunki", "zombifarmi", "kivilouhos" };

        t.weaponNamesEnglish = new List<string> { "slingshot", "pencil gun", "minigun", "crossbow", "auto crossbow", "verminator", "fire trap", "mosasaur", "airzooka" };
        t.weaponNamesGerman = new List<string> { "schleuder", "bleistiftpistole", "minigun", "armbrust", "auto-armbrust", "verminator", "feuerfalle", "mosasaurus", "airzooka" };
        t.weaponNamesFinnish = new List<string> { "ritsa", "lyijykynäase", "minigun", "varsijousi", "automaattivarsijousi", "verminaattori", "tuliansa", "mosasaurus", "ilmasinko" };

        t.acceNamesEnglish = new List<string> { "lucky coin", "leather jacket", "sharp eye", "snow globe", "spare flare", "chainmail",
            "coffee", "bright flare", "golden horseshoe", "knight armor", "flare pack", "eagle eye", "energy drink", "magnesium flare",
            "zombie coat", "four-leaf clover", "flare crate", "party hat" };
        t.acceNamesGerman = new List<string> { "glücksmünze", "lederjacke", "scharfes auge", "schneekugel", "ersatzrakete", "kettenhemd",
            "kaffee", "helle rakete", "goldenes hufeisen", "ritterrüstung", "raketenpack", "adlerauge", "energydrink", "magnesiumrakete",
            "zombiemantel", "vierblättriges kleeblatt", "raketenkiste", "partyhut" };
        t.acceNamesFinnish = new List<string> { "onnenkolikko", "nahkatakki", "tarkka silmä", "lumisadepallo", "vararaketti", "rengaspaita",
            "kahvi", "kirkas raketti", "kultainen hevosenkenkä", "ritarihaarniska", "rakettipakkaus", "kotkansilmä", "energiajuoma", "magnesiumraketti",
            "zombitakki", "neliapila", "rakettilaatikko", "juhlahattu" };

        t.acceDescsEnglish = new List<string> { "5% golden bullets: no ammo used", "+25 armor", "+5% critical chance", "a blizzard slows the zombies",
            "+1 flare", "+50 armor", "faster fire rate", "flares freeze 3 s longer", "7% golden bullets", "+200 armor", "+2 flares",
            "+10% critical chance", "much faster fire rate", "flares freeze 3 s longer", "zombies come faster", "10% golden bullets", "+3 flares",
            "looks great" };
        t.acceDescsGerman = new List<string> { "5% goldene kugeln: keine munition verbraucht", "+25 panzer", "+5% kritische chance", "ein schneesturm bremst die zombies",
            "+1 leuchtrakete", "+50 panzer", "schnellere feuerrate", "raketen frieren 3 s länger", "7% goldene kugeln", "+200 panzer", "+2 leuchtraketen",
            "+10% kritische chance", "viel schnellere feuerrate", "raketen frieren 3 s länger", "zombies kommen schneller", "10% goldene kugeln", "+3 leuchtraketen",
            "sieht toll aus" };
        t.acceDescsFinnish = new List<string> { "5% kultaisia luoteja: ei kuluta ammuksia", "+25 suojaa", "+5% kriittinen mahdollisuus", "lumimyrsky hidastaa zombeja",
            "+1 hätäraketti", "+50 suojaa", "nopeampi tulinopeus", "raketit jäädyttävät 3 s pidempään", "7% kultaisia luoteja", "+200 suojaa", "+2 hätärakettia",
            "+10% kriittinen mahdollisuus", "paljon nopeampi tulinopeus", "raketit jäädyttävät 3 s pidempään", "zombit tulevat nopeammin", "10% kultaisia luoteja", "+3 hätärakettia",
            "näyttää hienolta" };
    }

    static List<AudioClip> Clips(string name, int count)
    {
        return Enumerable.Range(1, count).Select(i => new AudioClip(name + i)).ToList();
    }

    // The clip lists (a single clip is the blank named after its field); the sources sit on the SoundManager's object
    // (active, so they play).
    static void SoundData()
    {
        SoundManager s = soundManager;
        s.audio = Make<AudioSource>("audio", s.gameObject);
        s.rainSource = Make<AudioSource>("rainSource", s.gameObject);
        s.rainSource.clip = new AudioClip("rain");
        s.stretchSource = Make<AudioSource>("stretchSource", s.gameObject);
        s.airzookaParticles = Make<ParticleSystem>("airzookaParticles", s.gameObject);

        s.hitSounds = Clips("zombieHit", 3);
        s.shieldHits = Clips("shieldHit", 2);
        s.slingshotStretches = Clips("slingshotStretch", 3);
        s.slingshotSlashes = Clips("slingshotShot", 3);
        s.thunderSounds = Clips("thunder", 3);
        s.laughSounds = Clips("zombieLaugh", 16); // PlayRandomLaugh takes 0..15; 15 is the boss wave's
        s.featureSounds = Clips("newFeature", 3);
    }

    // The theme worlds themselves are made in BuildWorld; here the arsenal buttons' colour in each theme.
    static void WorldManagerData()
    {
        worldManager.uiButtonColorsToWorlds = new List<Color>
        {
            new Color(0.45f, 0.3f, 0.15f), new Color(0.95f, 0.6f, 0.1f), new Color(0.35f, 0.4f, 0.5f),
            new Color(0.4f, 0.55f, 0.2f), new Color(0.55f, 0.5f, 0.45f)
        };
    }

    static void DamageTextColours()
    {
        damageTexts.normalHitColor = new Color(1f, 1f, 1f);
        damageTexts.headShotHitColor = new Color(1f, 0.9f, 0.3f);
        damageTexts.criticalHitColor = new Color(1f, 0.3f, 0.2f);
        damageTexts.headShotCritColor = new Color(1f, 0.1f, 0.6f);
        damageTexts.selfDamageColor = new Color(0.6f, 0f, 0f);
    }
}
