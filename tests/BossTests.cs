/*
 * Checks boss battles. BossPrefab builds a Boss-tagged prefab with an EnemyBoss fully wired and
 * stores it in gman.boss at the index the stage will spawn, and Boss() finds the spawned copy by
 * its tag. Damage is dealt with Hit, using the tag and name of the hitting object. The scenarios
 * follow the warning and white flash, health and misses, the death slowdown and explosion, saved
 * unlock and morale keys, and BossBullet flight.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : BattleTest
{
    /// <summary>
    /// Health and max health start equal, so the HP gage starts full. Two attack points and six
    /// BossWeapon-tagged shots give the attacks their spawn places and projectiles, and the English
    /// and Japanese bubbles are set alongside the default one.
    /// </summary>
    static GameObject BossPrefab(int number, float health, bool guard = false)
    {
        GameObject b = Prefab("Boss" + number, "Boss");
        b.AddComponent<Animator>();
        b.AddComponent<Collider2D>();
        EnemyBoss boss = b.AddComponent<EnemyBoss>();
        (boss.bossNum, boss.bossHealth, boss.bossMaxHealth, boss.bossScore, boss.guardManEp1) = (number, health, health, 4, guard);
        (boss.longAttack, boss.MaxhazardCount, boss.BossStartWait, boss.waitAttackTime, boss.attakRate) = (true, 3, 1, 0.5f, 1);
        boss.atPoint = new[] { Child(b, "AtPoint0"), Child(b, "AtPoint1") };
        boss.BossWeapon = Enumerable.Range(0, 6).Select(i => Shot("Weapon" + i, "BossWeapon")).ToArray();
        (boss.bossExplosion, boss.bossWhite) = (Prefab("BossExplosion"), Prefab("BossWhite", "BossWhite"));
        boss.attackSound = new[] { new AudioClip() };
        boss.damageSound = new[] { new AudioClip() };
        boss.attackPlay = b.AddComponent<AudioSource>();
        boss.damagePlay = b.AddComponent<AudioSource>();
        boss.damageNum = Prefab("BossDamageNum");
        boss.damageNum.AddComponent<Renderer>();
        boss.damageMeta = Child(b, "DamageMeta").AddComponent<TextMesh>();
        boss.critcaldamage = Child(b, "Critical", false);
        boss.critcaldamage.AddComponent<Renderer>();
        boss.critcaldamage.AddComponent<Animator>();
        boss.miss = Child(b, "Miss", false);
        boss.damagePosition = Child(b, "DamagePosition").transform;
        (boss.texTex, boss.texTex_En, boss.texTex_Jp) = (Bubbles(b, "Bubble"), Bubbles(b, "BubbleEn"), Bubbles(b, "BubbleJp"));
        boss.mainCa = Camera.main;
        return b;
    }

    EnemyBoss Boss()
    {
        return GameObject.FindGameObjectWithTag("Boss").GetComponent<EnemyBoss>();
    }

    [Fact]
    public void BossAppearsAfterTheWarningAndItsDefeatUnlocksTheStage()
    {
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        PlayerPrefs.SetInt("ArmyLeader01", 3);
        PlayerPrefs.SetInt("UnlockStageEp1", 2);
        PlayerPrefs.SetFloat("GMcritical", 1);
        PlayerPrefs.SetInt("CharLevel_3", 20);
        // Town 3 stage 3 is a boss stage. Two steps show the warning with an empty morale gage,
        // and the white flash and English boss name follow 0.3 s later, with no regular enemy
        // spawned.
        Battle(town: 3, stage: 3);
        gman.boss[3] = BossPrefab(3, 100);
        UnityHost.Step();
        UnityHost.Step();
        Assert.True(gman.warning.activeSelf && !gman.white.activeSelf);
        Assert.Equal(0f, gman.moralGage.fillAmount);
        UnityHost.Run(0.3f);
        Assert.True(gman.white.activeSelf && gman.bossName_En[3].activeSelf && !gman.bossName[3].activeSelf);
        EnemyBoss boss = Boss();
        Assert.True(gman.bossHPObj.activeSelf);
        Assert.Equal((4, 0), (gman.bossPlusDamage, gman.spawnPoint[0].childCount));

        // A PetBoomb hit removes 3 of the 100 health, giving a 0.97 gage.
        Hit(boss, "PetBoomb");
        Assert.Equal((97f, 0.97f), (boss.bossHealth, gman.bossHP.fillAmount));
        Assert.Equal("BossDamage", boss.GetComponent<Animator>().state);
        // P01 bullets are repeated until the boss dies. Each hit takes 0 to 24 health, that is 20
        // plus the bossPlusDamage of 4, and at least one hit must show miss.
        bool missed = false;
        while (boss.bossHealth > 0)
        {
            float before = boss.bossHealth;
            Hit(boss, "Bullet", "P01_B");
            missed |= boss.miss.activeSelf;
            Assert.InRange(before - boss.bossHealth, 0, 20 + 4);
        }
        Assert.True(missed);
        Assert.True(gman.comboPoint > 0);
        // Death records BossDead and the boss number, raises UnlockStageEp1 from 2 to 3, and slows
        // time to 0.2.
        Assert.Equal((1, 3, 3), (PlayerPrefs.GetInt("BossDead"), PlayerPrefs.GetInt("BossDeadNum"), PlayerPrefs.GetInt("UnlockStageEp1")));
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Equal("BossDeaTh", boss.GetComponent<Animator>().state);
        // Further hits on the dying boss add no second white flash.
        Hit(boss, "PetBoomb");
        Hit(boss, "Bullet", "P01_B");
        Assert.Single(GameObject.FindGameObjectsWithTag("BossWhite"));
        // After 2.6 s the boss is gone, time runs at 1 again and an explosion remains.
        UnityHost.Run(2.6f);
        Assert.False(boss);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotNull(GameObject.Find("BossExplosion(Clone)"));
    }

    [Fact]
    public void BossAttacksInWavesFromItsAttackPoints()
    {
        // After 1.5 s to spawn and 8 s more, the boss is in an attack state and a BossWeapon is in
        // the scene.
        Battle(town: 2, stage: 3);
        gman.boss[2] = BossPrefab(2, 40);
        UnityHost.Run(1.5f);
        EnemyBoss boss = Boss();
        UnityHost.Run(8f);
        Assert.StartsWith("BossAttack0", boss.GetComponent<Animator>().state);
        Assert.NotNull(GameObject.FindGameObjectWithTag("BossWeapon"));
    }

    [Fact]
    public void GirlShotsNeverMissAndAnEarlierUnlockIsKept()
    {
        // An unlock of 7, already above the defeated boss number 4, stays at 7 after the defeat.
        PlayerPrefs.SetInt("UnlockStageEp2", 7);
        PlayerPrefs.SetInt("GirlSkillAtt", 5);
        PlayerPrefs.SetFloat("GMcritical", 1);
        Battle(town: 4, stage: 3, ep1: false);
        gman.boss[4] = BossPrefab(4, 30);
        UnityHost.Run(0.35f);
        EnemyBoss boss = Boss();
        // A girl shot takes 15 to 19 of the 30 health, and the health ends at exactly 0 rather
        // than below it.
        Hit(boss, "GirlBullet");
        Assert.InRange(boss.bossHealth, 30 - 15 - 4, 15);
        Assert.Equal("Edamage", boss.GetComponent<Animator>().state);
        while (boss.bossHealth > 0) Hit(boss, "GirlBullet");
        Assert.Equal((1, 4, 7), (PlayerPrefs.GetInt("BossDead"), PlayerPrefs.GetInt("BossDeadNum"), PlayerPrefs.GetInt("UnlockStageEp2")));
        Assert.Equal(0f, boss.bossHealth);
    }

    [Fact]
    public void GuardStageOfTheLastTownCallsTheGuardBossAndItsDefeatFillsTheMorale()
    {
        // Town 8 stage 2 sets townNum to 9 and spawns boss 9 as the guard boss. Its defeat stores
        // 250 in MapMorale03_TID_8.
        Battle(town: 8, stage: 2);
        gman.boss[9] = BossPrefab(9, 10, guard: true);
        UnityHost.Run(0.35f);
        Assert.Equal(9, gman.townNum);
        Assert.True(gman.bossName[9].activeSelf);
        EnemyBoss boss = Boss();
        while (boss.bossHealth > 0) Hit(boss, "PetBoomb");
        Assert.Equal(250f, PlayerPrefs.GetFloat("MapMorale03_TID_8"));
    }

    [Fact]
    public void BossBulletsFlyToTheEdgeAndExplodeOnTheArmyUnlessTheyAreSmoke()
    {
        // The DestroyZone sits at x -2. A bullet starting at x 1 and moving 3 × 0.6 = 1.8 units
        // per second is still in flight after one second, at x -0.8.
        GameObject zone = Make("DestroyZone");
        zone.tag = "DestroyZone";
        zone.transform.position = new Vector3(-2, 0, 0);
        GameObject cat = Make("Cat");
        cat.tag = "Player";
        Collider2D catCollider = cat.AddComponent<Collider2D>();
        BossBullet Bullet(bool smog)
        {
            GameObject go = Make("BossBullet", null, false);
            BossBullet b = go.AddComponent<BossBullet>();
            (b.Explosion, b.smog) = (Prefab("BulletExplosion"), smog);
            go.transform.position = new Vector3(1, 0.5f, 0);
            go.SetActive(true);
            return b;
        }
        BossBullet shot = Bullet(false), smoke = Bullet(true);
        UnityHost.Run(1f);
        Assert.Equal((1 - 3 * 0.6f, 0.5f), (shot.transform.position.x, shot.transform.position.y), new FloatTupleComparer());
        // Touching the player destroys a normal shot and leaves an explosion scaled 0.3. A smog
        // bullet passes on and is removed by the DestroyZone collider.
        smoke.SendMessage("OnTriggerEnter2D", catCollider);
        shot.SendMessage("OnTriggerEnter2D", catCollider);
        UnityHost.Step();
        Assert.True(smoke && !shot);
        Assert.Equal(0.3f, GameObject.Find("BulletExplosion(Clone)").transform.localScale.x);
        smoke.SendMessage("OnTriggerEnter2D", zone.AddComponent<Collider2D>());
        UnityHost.Step();
        Assert.False(smoke);
    }

    /// <summary>
    /// Compares both floats within 0.05. GetHashCode returns a constant, so Equals alone decides.
    /// </summary>
    class FloatTupleComparer : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) { return System.Math.Abs(a.Item1 - b.Item1) < 0.05f && System.Math.Abs(a.Item2 - b.Item2) < 0.05f; }
        public int GetHashCode((float, float) v) { return 0; }
    }
}
