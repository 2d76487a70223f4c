/*
 * Builds a whole battle scene in code for the tests that derive from it. Battle stores the
 * preferences first and makes the shared markers, gauges and buttons. It then creates the UI, game
 * manager, player spawner and pet spawner inactive, wires each one field by field with prefabs
 * from the helpers, and activates all four at the end. Character, EnemyPrefab and Shot give each
 * prefab the components its script reads, and Hit sends a target a trigger message from a fresh
 * tagged object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// A battle scene as the Inspector sets it: GameManager, UIControl, SpawnPlayers and SpawnPets in
// game, with prefabs for the cats, the girl, the soldier, pets, enemies and bosses.
public abstract class BattleTest : GameTest
{
    protected GameManager gman;
    protected UIControl ui;
    protected SpawnPlayers players;
    protected SpawnPets pets;
    /// <summary>
    /// The one enemy prefab that Battle puts in every town's enemy array, kept so tests can refer
    /// to it.
    /// </summary>
    protected GameObject enemy;
    protected GameObject[] bosses;

    protected static GameObject Child(GameObject parent, string name, bool active = true)
    {
        return Make(name, parent, active);
    }

    /// <summary>
    /// Two inactive bubbles named name0 and name1 under the parent, each with a Renderer and a
    /// child Text that has its own Renderer.
    /// </summary>
    protected static GameObject[] Bubbles(GameObject parent, string name)
    {
        return Enumerable.Range(0, 2).Select(i =>
        {
            GameObject bubble = Child(parent, name + i, false);
            bubble.AddComponent<Renderer>();
            Child(bubble, "Text").AddComponent<Renderer>();
            return bubble;
        }).ToArray();
    }

    /// <summary>
    /// A prefab with a Renderer, Rigidbody2D and Collider2D under the given tag, used for a
    /// character's regular or skill shot.
    /// </summary>
    protected static GameObject Shot(string name, string tag)
    {
        GameObject shot = Prefab(name, tag);
        shot.AddComponent<Renderer>();
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<Collider2D>();
        return shot;
    }

    /// <summary>
    /// A girl is tagged Girl and fires shots tagged GirlBullet, and any other character is tagged
    /// Player and fires Bullet; soldier only sets the flag. Character("Girl1", girl: true, id: 1)
    /// thus gives charID 1 and a GirlBullet shot. Attack rate and skill time are 1 for all.
    /// </summary>
    protected static GameObject Character(string name, bool soldier = false, bool girl = false, int id = 0)
    {
        GameObject c = Prefab(name, girl ? "Girl" : "Player");
        c.AddComponent<Animator>();
        c.AddComponent<Renderer>();
        c.AddComponent<Collider2D>();
        Controller2D cat = c.AddComponent<Controller2D>();
        (cat.charID, cat.soldier, cat.girl, cat.attakRate, cat.SkillTime) = (id, soldier, girl, 1, 1);
        cat.att = c.AddComponent<AudioSource>();
        cat.Wea = c.AddComponent<AudioSource>();
        cat.attackSound = new[] { new AudioClip() };
        cat.damageSound = new[] { new AudioClip() };
        cat.bullet = Shot("Bullet", girl ? "GirlBullet" : "Bullet");
        cat.skillBullet = Shot("SkillBullet", "SkillBullet");
        cat.atPoint = Child(c, "AtPoint").transform;
        cat.damageNum = Prefab("DamageNum");
        cat.damageNum.AddComponent<Renderer>();
        cat.damageMeta = Child(c, "DamageMeta").AddComponent<TextMesh>();
        cat.damagePosition = Child(c, "DamagePosition").transform;
        cat.texTex = Bubbles(c, "Bubble");
        cat.texTex_En = Bubbles(c, "BubbleEn");
        cat.texTex_Jp = Bubbles(c, "BubbleJp");
        return c;
    }

    /// <summary>
    /// health fills both current and maximum health, so the enemy starts at full health, and exp 5
    /// and gold 10 are the same for every call.
    /// </summary>
    protected static GameObject EnemyPrefab(float health)
    {
        GameObject e = Prefab("Enemy", "Enemy");
        e.AddComponent<Animator>();
        e.AddComponent<Renderer>();
        e.AddComponent<Collider2D>();
        Enemy foe = e.AddComponent<Enemy>();
        (foe.enemyHealth, foe.enemyMaxHealth, foe.enemyExp, foe.enemyGold, foe.nomalEnemy) = (health, health, 5, 10, true);
        foe.hpBar = Child(e, "HpBar").AddComponent<Image>();
        foe.damageNum = Prefab("EnemyDamageNum");
        foe.damageNum.AddComponent<Renderer>();
        foe.critcaldamage = Child(e, "Critical", false);
        foe.critcaldamage.AddComponent<Renderer>();
        foe.critcaldamage.AddComponent<Animator>();
        foe.damageMeta = Child(e, "DamageMeta").AddComponent<TextMesh>();
        foe.damagePosition = Child(e, "DamagePosition").transform;
        foe.coinDrop = Prefab("Coin");
        foe.Explosion = Prefab("Explosion");
        foe.texTex = Bubbles(e, "Bubble");
        foe.enemyBullet = Child(e, "EnemyBullet", false);
        return e;
    }

    /// <summary>
    /// Sets the eleven public fields whose names format gives for 01 to 11, calling make once for
    /// each so no two fields share an array; "enemy_town_{0}" covers enemy_town_01 to
    /// enemy_town_11. A name with no such field makes GetField return null and SetValue throw.
    /// </summary>
    static void SetArrays(object target, string format, System.Func<GameObject[]> make)
    {
        for (int i = 1; i <= 11; i++)
            target.GetType().GetField(string.Format(format, i.ToString("00"))).SetValue(target, make());
    }

    static GameObject[] LifeButtons(string name)
    {
        GameObject[] lifes = Panels(10, false, name);
        foreach (GameObject life in lifes) life.AddComponent<Button>();
        return lifes;
    }

    // Leaders, girl, pets and the language (Korean unless another is chosen) are read from
    // PlayerPrefs as the lobby and the title stored them.
    protected void Battle(int town = 2, int stage = 1, bool ep1 = true, float enemyHealth = 20)
    {
        // Korean is stored only when neither English nor Japanese is set, so a test that picks one
        // of those before calling Battle keeps it.
        if (PlayerPrefs.GetInt("SeletedEnglish") + PlayerPrefs.GetInt("SeletedJapanese") == 0) PlayerPrefs.SetInt("SeletedKorean", 1);
        PlayerPrefs.SetInt("TownBattleID", town);
        // The stage goes under the episode's key for this town, so the defaults store 1 under
        // Battle_StageEp1_Num_2.
        PlayerPrefs.SetInt((ep1 ? "Battle_StageEp1_Num_" : "Battle_StageEp2_Num_") + town, stage);
        LevelControl();
        Database(ingame: true);
        Make("EnemyList").transform.position = new Vector3(0.6f, 0, 0);
        Make("EffectPoint").tag = "EffectPoint";
        Make("ComboPoint").tag = "ComboPoint";
        Make("BossSpwanPoint").transform.position = new Vector3(0.8f, 0, 0);
        Img("Girl_Skill_Gage");
        Img("Soldier_Skill_Gage");
        Btn("Soldier_Skill_Button").interactable = false;
        for (int i = 1; i <= 3; i++)
        {
            Img("Army0" + i + "_Skill_Gage");
            Btn("Army0" + i + "_Skill_Button").interactable = false;
        }

        // AddComponent wakes a component only when its object is live, so each battle object is
        // created inactive to keep its script from waking before its fields below are set.
        GameObject uiObject = Make("UI", null, false);
        ui = uiObject.AddComponent<UIControl>();
        (ui.exitButton, ui.pause, ui.reTry, ui.scoreBoard, ui.ep1, ui.ep2) = (Btn("Exit"), Make("Pause"), Panels(3, false, "Retry"), Panels(3, false, "ScoreBoard"), ep1, !ep1);
        ui.exitButton.interactable = false;

        GameObject manager = Make("GameManager", null, false);
        manager.tag = "GameManager";
        gman = manager.AddComponent<GameManager>();
        (gman.ep1, gman.ep2, gman.mainCa) = (ep1, !ep1, Camera.main);
        (gman.warning, gman.white, gman.succesBoard, gman.clear_Stage) = (Make("Warning"), Make("White"), Make("SuccesBoard", null, false), Make("ClearStage", null, false));
        enemy = EnemyPrefab(enemyHealth);
        // Each town gets its own one-element array, and all of them hold the same enemy prefab.
        SetArrays(gman, "enemy_town_{0}", () => new[] { enemy });
        SetArrays(gman, "town_{0}_Name", () => Panels(4, false, "TownName"));
        SetArrays(gman, "town_{0}_Name_En", () => Panels(4, false, "TownNameEn"));
        SetArrays(gman, "town_{0}_Name_Jp", () => Panels(4, false, "TownNameJp"));
        gman.spawnPoint = Places(4);
        gman.bossSpawnPoint = Place("BossSpawnPoint", 0.8f);
        bosses = Prefabs(10, "Boss");
        gman.boss = bosses;
        (gman.bossName, gman.bossName_En, gman.bossName_Jp) = (Panels(10, false, "BossName"), Panels(10, false, "BossNameEn"), Panels(10, false, "BossNameJp"));
        (gman.hazardCount, gman.startWait, gman.spawnWait, gman.waveWait, gman.stopSummonTime) = (1, 1, 0.5f, 2, 100);
        gman.moralGage = Img("MoralGage");
        (gman.playArmy01_Skills, gman.playArmy02_Skills, gman.playArmy03_Skills) = (Panels(10, false, "Skill1_"), Panels(10, false, "Skill2_"), Panels(10, false, "Skill3_"));
        (gman.playArmy01_Lifes, gman.playArmy02_Lifes, gman.playArmy03_Lifes) = (LifeButtons("Life1_"), LifeButtons("Life2_"), LifeButtons("Life3_"));
        (gman.soldier_Skill, gman.soldier_Life, gman.girl_Skill) = (Make("SoldierSkill"), Make("SoldierLife", null, false), Make("GirlSkill"));
        gman.soldier_Life.AddComponent<Button>();
        gman.girl_Skill_Button = Btn("Girl_Skill_Button");
        gman.girl_Skill_Button.interactable = false;
        (gman.army01_Hp_Gage, gman.army02_Hp_Gage, gman.army03_Hp_Gage, gman.soldier_Hp_Gage, gman.girl_Mp_Gage) = (Img("Hp1"), Img("Hp2"), Img("Hp3"), Img("HpS"), Img("MpGirl"));
        (gman.army01_Lv, gman.army02_Lv, gman.army03_Lv, gman.soldier_Lv) = (Label("Lv1"), Label("Lv2"), Label("Lv3"), Label("LvS"));
        (gman.bossHP, gman.bossHPObj) = (Img("BossHP"), Make("BossHPObj", null, false));
        (gman.lf, gman.buffText) = (Label("Life"), Label("Buff"));
        gman.backGround = Panels(12, false, "Background");
        (gman.cutInPoint, gman.cutIn) = (Place("CutInPoint"), Prefabs(10, "CutIn"));
        gman.ComboText = Prefab("ComboText");

        GameObject spawner = Make("SpawnPlayers", null, false);
        players = spawner.AddComponent<SpawnPlayers>();
        players.inGame = true;
        // Ten cats, Cat0 to Cat9, whose charID equals their index.
        players.character = Enumerable.Range(0, 10).Select(i => Character("Cat" + i, id: i)).ToArray();
        players.playerSpawnPlace = Places(3);
        // Two girls with ids 0 and 1, and one soldier with id 9.
        players.girls = new[] { Character("Girl0", girl: true), Character("Girl1", girl: true, id: 1) };
        players.girlSpawnPlace = Place("GirlPlace", -0.5f);
        players.soldier = new[] { Character("Soldier", soldier: true, id: 9) };
        players.soldierSpawnPlace = Places(2);
        (players.priceAt, players.priceDf, players.priceHp) = (Label("PriceAt"), Label("PriceDf"), Label("PriceHp"));

        GameObject petObject = Make("spawnPets", null, false);
        pets = petObject.AddComponent<SpawnPets>();
        pets.inGame = true;
        pets.pet = Prefabs(4, "Pet");
        pets.spwanPetPlace = Places(3);

        // Switched on only after every field is set, in the order UI, manager, players, pets.
        uiObject.SetActive(true);
        manager.SetActive(true);
        spawner.SetActive(true);
        petObject.SetActive(true);
    }

    /// <summary>
    /// Finds a live object by its exact name, and with no live match Find gives null and the call
    /// throws NullReferenceException.
    /// </summary>
    protected static Controller2D Army(string name) { return GameObject.Find(name).GetComponent<Controller2D>(); }

    // A hit delivered as Unity's physics would: the other object's collider.
    protected static void Hit(Component target, string tag, string name = "Shot")
    {
        GameObject shot = Make(name);
        // The tag goes on before the message is sent, so a handler that reads the shot's tag sees
        // it.
        shot.tag = tag;
        target.SendMessage("OnTriggerEnter2D", shot.AddComponent<Collider2D>());
    }
}
