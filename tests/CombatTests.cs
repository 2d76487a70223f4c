/*
 * Tests battle scenes. Enemies approach, take hits and drop rewards when beaten. Critical hits and
 * combos are counted. Cats take damage and die, and bullets move and expire. Each test writes its
 * PlayerPrefs before calling Battle, then moves time only through UnityHost.Run and
 * UnityHost.Step, so every assertion reads state at a known moment. Hit is given a target and a
 * tag name and stands in for the collisions the game reacts to.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CombatTests : BattleTest
{
    /// <summary>
    /// Runs 1.05 seconds and then one extra frame before taking the first child of spawn point 0,
    /// so callers get the enemy spawned by then.
    /// </summary>
    Enemy FirstEnemy()
    {
        UnityHost.Run(1.05f);
        UnityHost.Step();
        return gman.spawnPoint[0].GetChild(0).GetComponent<Enemy>();
    }

    [Fact]
    public void EnemiesApproachTakeHitsAndDropGoldExpAndMoraleWhenBeaten()
    {
        // ArmyLeader01 is set to 3 before Battle, so the town 2 battle is built with that value,
        // as in the other town 2 tests.
        PlayerPrefs.SetInt("ArmyLeader01", 3);
        Battle(town: 2, stage: 0);
        UnityHost.Run(0.9f);
        Army("S01").transform.position = new Vector3(-3, 0, 0);
        Enemy foe = FirstEnemy();
        Assert.Equal(20f, foe.enemyHealth);
        float start = foe.transform.position.x;
        UnityHost.Run(0.5f);
        // A changed x after 0.5 seconds shows the enemy moves on its own, before any hit.
        Assert.NotEqual(start, foe.transform.position.x);
        Assert.True(gman.spawnPoint[3].GetChild(0).position.x < 0);

        Hit(foe, "Bullet");
        Assert.True(foe.enemyHealth < 20);
        // The bar fill must equal the remaining health over the starting 20. For example, 14
        // health left gives a fill of 0.7.
        Assert.Equal(foe.enemyHealth / 20, foe.hpBar.fillAmount);
        // After the hit the enemy is expected at x 0.6, to one decimal place.
        Assert.Equal(0.6f, foe.transform.position.x, 1);
        Assert.Equal("Edamage", foe.GetComponent<Animator>().state);
        Assert.Equal(1, foe.damagePosition.childCount);
        Assert.True(gman.comboPoint >= 1);
        // After a second hit 2.6 seconds later and a further 0.7 seconds, exactly one coroutine of
        // the enemy must still be running, as Running reads it from the engine's list.
        UnityHost.Run(2.6f);
        Hit(foe, "Bullet");
        UnityHost.Run(0.7f);
        Assert.Equal(1, Running(foe));
        while (foe.enemyHealth > 0) Hit(foe, "Bullet");
        // Unity destroys objects at the end of a frame, so one Step is needed before the enemy
        // compares as false.
        UnityHost.Step();
        Assert.False(foe);
        // One beaten enemy in this battle gives 10 gold, shown as "10" in the gold label, and 5
        // experience. It also gives morale 0.3, held both in gman and in PlayerPrefs.
        Assert.Equal((10, 10, 5), (db.maxGold, gman.getGolds, gman.totalExp));
        Assert.Equal("10", db.myGold.text);
        Assert.Equal(0.3f, gman.moral, 3);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("MapMorale01_TID_2"), 3);
        // Instantiated copies carry the "(Clone)" suffix, which is how the coin and explosion are
        // found.
        Assert.NotNull(GameObject.Find("Coin(Clone)"));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void CriticalHitsShowTheirLabelAndAddToTheDamage()
    {
        PlayerPrefs.SetInt("ArmyLeader01", 3);
        // With GMcritical at 1, the GirlBullet hit is expected to be critical. Health 100 keeps
        // the enemy alive through several hits.
        PlayerPrefs.SetFloat("GMcritical", 1);
        Battle(town: 2, stage: 0, enemyHealth: 100);
        Enemy foe = FirstEnemy();
        Hit(foe, "GirlBullet");
        Assert.True(foe.critcaldamage.activeSelf);
        // The critical hit must remove 11 to 14 points, leaving 86 to 89 of 100.
        Assert.InRange(foe.enemyHealth, 100 - 10 - 4, 100 - 11);
        int combo = gman.comboPoint;
        Hit(foe, "Bullet");
        // A plain Bullet hit adds exactly one combo point.
        Assert.Equal(combo + 1, gman.comboPoint);
        UnityHost.Run(0.7f);
        // The critical label is hidden again within 0.7 seconds.
        Assert.False(foe.critcaldamage.activeSelf);
        float before = foe.enemyHealth;
        // PetBoomb takes exactly 1 health. DestroyArea then kills the enemy, and that kill leaves
        // maxGold at 0.
        Hit(foe, "PetBoomb");
        Assert.Equal(before - 1, foe.enemyHealth);
        Hit(foe, "DestroyArea");
        UnityHost.Step();
        Assert.False(foe);
        Assert.Equal(0, db.maxGold);

        (gman.FeverEnemy, gman.asd) = (new[] { enemy }, 1);
        gman.StartCoroutine(gman.SpawnFeverEnemy());
        Assert.Equal((0.3f, 1f), (GameObject.Find("Enemy(Clone)").transform.localScale.x, enemy.transform.localScale.x));
        // Running 1.2 seconds more lets the fever coroutine go on, so any exception it logs fails
        // the test in Dispose.
        UnityHost.Run(1.2f);
    }

    [Fact]
    public void CatsAdvanceTakeDamageAndFallBackToALifeButtonWhenBeaten()
    {
        PlayerPrefs.SetInt("ArmyLeader01", 3);
        Battle(town: 2, stage: 0);
        // Spawn point 0 is moved to x 3 before the frame that reads P01. After 2.5 seconds the cat
        // must stand between x 0 and 2.8, at least 0.2 short of that point.
        gman.spawnPoint[0].position = new Vector3(3, 0, 0);
        UnityHost.Step();
        Controller2D p1 = Army("P01");
        UnityHost.Run(2.5f);
        Assert.InRange(p1.transform.position.x, 0f, 3 - 0.2f);

        // Two Enemy contacts and one DamageZone together cost exactly half of hp_St, and the gauge
        // shows 0.5.
        Hit(p1, "Enemy");
        Hit(p1, "Enemy");
        Hit(p1, "DamageZone");
        Assert.Equal(p1.hp_St / 2, p1.current_HP);
        Assert.Equal(0.5f, gman.army01_Hp_Gage.fillAmount);
        Assert.Equal("Damage", p1.GetComponent<Animator>().state);
        Assert.Equal(1, p1.damagePosition.childCount);
        UnityHost.Run(1.1f);
        Assert.Equal(1, Running(p1));
        while (p1.current_HP > 0) Hit(p1, "DamagePoint");
        // At zero health the cat plays Die and heroNum drops to 1. Its collider is disabled, so
        // later contacts no longer reach it, and the gauge is emptied.
        Assert.Equal(("Die", 1), (p1.GetComponent<Animator>().state, gman.heroNum));
        Assert.False(p1.GetComponent<Collider2D>().enabled);
        Assert.Equal(0, gman.army01_Hp_Gage.fillAmount);
        UnityHost.Step();
        // Spawn point 0 is already empty one frame after the death, while the cat object is only
        // expected to be gone after 3.6 seconds.
        Assert.Equal(0, gman.spawnPoint[0].childCount);
        UnityHost.Run(3.6f);
        Assert.False(p1);
        // With one hero left, slot 3 shows its life button instead of the skill button, and retry
        // panel 2 stays hidden.
        Assert.True(!gman.playArmy01_Skills[3].activeSelf && gman.playArmy01_Lifes[3].activeSelf);
        Assert.False(ui.reTry[2].activeSelf);
    }

    [Fact]
    public void LosingTheLastCatOpensTheRetryInTheChosenLanguage()
    {
        // With SeletedJapanese set, losing must open retry panel 1 and not panel 2.
        PlayerPrefs.SetInt("SeletedJapanese", 1);
        Battle(town: 1, stage: 0);
        UnityHost.Run(1.1f);
        Controller2D soldier = Army("S01");
        while (soldier.current_HP > 0) Hit(soldier, "DamagePoint");
        // S01 is the only fighter counted in town 1 here, so its death brings heroNum to 0.
        Assert.Equal(0, gman.heroNum);
        UnityHost.Run(3.6f);
        // 3.6 seconds after the last loss, the Girl-tagged object plays Die, and the girl skill,
        // soldier life and soldier skill buttons are all hidden.
        Assert.Equal("Die", GameObject.FindGameObjectWithTag("Girl").GetComponent<Animator>().state);
        Assert.False(gman.girl_Skill.activeSelf || gman.soldier_Life.activeSelf || gman.soldier_Skill.activeSelf);
        UnityHost.Run(2f);
        Assert.True(ui.reTry[1].activeSelf && !ui.reTry[2].activeSelf);
        // Two seconds later the retry opens and Time.timeScale is 0, which stops all scaled game
        // time.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ShotsHitAndExpireAndCombosAreCounted()
    {
        Battle(town: 1, stage: 0);
        Transform effectPoint = GameObject.Find("EffectPoint").transform;
        // EffectPoint is placed at (0.4, 0.1), and the hit effect is expected there at x 0.4 with
        // scale 0.3.
        effectPoint.position = new Vector3(0.4f, 0.1f, 0);
        // Each object is built inactive, so its fields are set before Awake and OnEnable run on
        // SetActive(true).
        GameObject shot = Make("Shot", null, false);
        shot.AddComponent<Rigidbody2D>();
        BulletScript bullet = shot.AddComponent<BulletScript>();
        (bullet.DestroyTime, bullet.atEffect) = (0.5f, Prefab("AtEffect"));
        Destroy mover = shot.AddComponent<Destroy>();
        (mover.moveSpeed, mover.DestroyTime) = (2, 1);
        shot.SetActive(true);
        GameObject returned = Make("Returned", null, false);
        returned.AddComponent<Rigidbody2D>();
        BossBulletReturn back = returned.AddComponent<BossBulletReturn>();
        (back.returnSpeed, back.Explosion) = (1, Prefab("ReturnExplosion"));
        returned.SetActive(true);
        GameObject label = Make("Combo", null, false);
        label.AddComponent<ComboSystem>().combo = Label("ComboText");
        label.SetActive(true);

        Hit(bullet, "Enemy");
        GameObject effect = GameObject.Find("AtEffect(Clone)");
        Assert.Equal((0.4f, 0.3f), (effect.transform.position.x, effect.transform.localScale.x));
        UnityHost.Run(0.25f);
        // Both objects start at the origin. After 0.25 seconds the shot has moved 2 × 0.25 = 0.5,
        // and the returned bullet 1 × 0.25 = 0.25.
        Assert.Equal(0.5f, shot.transform.position.x, 1);
        Assert.Equal(0.25f, returned.transform.position.x, 1);
        // A Boss contact removes the returned bullet after one frame and leaves a ReturnExplosion
        // copy.
        Hit(back, "Boss");
        UnityHost.Step();
        Assert.False(returned);
        Assert.NotNull(GameObject.Find("ReturnExplosion(Clone)"));
        UnityHost.Run(0.3f);
        // After 0.3 seconds more the shot is 0.55 seconds old, past BulletScript's 0.5 limit and
        // short of the mover's 1 second, and it must be gone.
        Assert.False(shot);

        // MaxCombo keeps the largest count seen, so 4 followed by 2 leaves maxCombo at 4.
        gman.comboPoint = 4;
        gman.MaxCombo();
        gman.comboPoint = 2;
        gman.MaxCombo();
        Assert.Equal(4, gman.maxCombo);
        gman.Combo();
        UnityHost.Step();
        // After one frame the label shows the current count 2, not the maximum.
        Assert.Equal("2", label.GetComponent<ComboSystem>().combo.text);
        Assert.Equal(ui.transform, GameObject.Find("ComboText(Clone)").transform.parent);
    }
}
