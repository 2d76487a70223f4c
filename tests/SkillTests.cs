/*
 * Runs stage 0 of town 1 and checks the skill buttons, their gauges, the cut-in pause, mana, and
 * the pet and life-point bonuses. A gauge's fill amount counts down and reaches 0 when its skill
 * is ready. Firing a skill pauses Time.timeScale for the cut-in, and the matching restart call
 * refills its gauge. The army 01 skill becomes ready between 10 and 15 s, the girl's by 10 s.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillTests : BattleTest
{
    static Button Button(string name) { return GameObject.Find(name).GetComponent<Button>(); }
    static Image Gage(string name) { return GameObject.Find(name).GetComponent<Image>(); }

    [Fact]
    public void SkillsCoolDownThenFireWithCutInManaAndHealing()
    {
        PlayerPrefs.SetInt("ArmyLeader01", 3);
        Battle(town: 1, stage: 0);
        UnityHost.Step();
        Controller2D p1 = Army("P01");
        Hit(Army("S01"), "Enemy");
        // After the hit the girl gauge already reads 0.9.
        Assert.Equal(0.9f, Gage("Girl_Skill_Gage").fillAmount, 3);
        UnityHost.Run(10.05f);
        Assert.True(gman.girl_Skill_Button.interactable);
        Assert.False(Button("Army01_Skill_Button").interactable);
        UnityHost.Run(5f);
        Assert.True(Button("Army01_Skill_Button").interactable && Button("Soldier_Skill_Button").interactable);
        Assert.Equal(0f, Gage("Army01_Skill_Gage").fillAmount, 3);

        players.Army01Skill();
        gman.ReStartArmy01SkillTime();
        Assert.True(Time.timeScale < 0.001f);
        Assert.Equal("Skill01", p1.GetComponent<Animator>().state);
        Assert.Equal("CutIn3(Clone)", gman.cutInPoint.GetChild(0).name);
        Assert.NotNull(GameObject.Find("SkillBullet(Clone)"));
        Assert.False(p1.attack || Button("Army01_Skill_Button").interactable);
        // A gauge of 14/15 right after restart matches the army 01 button opening only after 15 s.
        Assert.Equal(14f / 15, Gage("Army01_Skill_Gage").fillAmount, 3);
        // The cut-in pause is over by 0.65 s of host time, and p1 attacks again within another 1.2
        // s.
        UnityHost.Run(0.65f);
        Assert.Equal(1f, Time.timeScale);
        UnityHost.Run(1.2f);
        Assert.True(p1.attack);

        Hit(p1, "DamageZone");
        float hurt = p1.current_HP;
        int shots = GameObject.FindGameObjectsWithTag("SkillBullet").Length;
        players.GirlSkill();
        Assert.Equal(shots + 1, GameObject.FindGameObjectsWithTag("SkillBullet").Length);
        gman.ReStartgirlSkillTime();
        // The girl skill costs 20 mana, leaving 80 and a 0.8 gauge, so her maximum is 100; it also
        // heals p1 by 20.
        Assert.Equal((80f, 0.8f), (gman.girl_Mp, gman.girl_Mp_Gage.fillAmount));
        Assert.Equal(hurt + 20, p1.current_HP);
        Assert.False(gman.girl_Skill_Button.interactable);
        players.SoldierSkill();
        Assert.Equal("Skill01", Army("S01").GetComponent<Animator>().state);
    }

    [Fact]
    public void GirlWithoutManaCannotCastAndHerSkillButtonStaysOff()
    {
        Battle(town: 1, stage: 0);
        UnityHost.Step();
        Controller2D girl = GameObject.FindGameObjectWithTag("Girl").GetComponent<Controller2D>();
        // With 10 mana the cast is refused: no mana is spent, no cut-in spawns, time is not
        // paused, and the button stays off even after the cooldown.
        girl.girlMp = 10;
        gman.HpBarFound();
        girl.Skill();
        Assert.Equal(10, girl.girlMp);
        Assert.Equal((1f, 0), (Time.timeScale, gman.cutInPoint.childCount));
        Assert.False(gman.girl_Skill_Button.interactable);
        gman.ReStartgirlSkillTime();
        Assert.Equal(1f, Gage("Girl_Skill_Gage").fillAmount);
        UnityHost.Run(10.5f);
        Assert.False(gman.girl_Skill_Button.interactable);
    }

    [Fact]
    public void LifePointsReviveABeatenCatOnceEach()
    {
        PlayerPrefs.SetInt("ArmyLeader02", 4);
        Battle(town: 1, stage: 0);
        pets.pet[0].AddComponent<Animator>();
        BlattlePet pet = pets.pet[0].AddComponent<BlattlePet>();
        (pet.lifeAdd, pet.goldAdd, pet.boombAdd) = (true, true, true);
        UnityHost.Step();
        UnityHost.Step();
        // lifeAdd gives 3 life points, and petAddGolds lands between 150 and 207, three times 50
        // to 69.
        Assert.Equal((3, "3"), (gman.lifePoint, gman.lf.text));
        Assert.InRange(gman.petAddGolds, 3 * 50, 3 * 69);
        UnityHost.Run(3.05f);
        Assert.Equal("Pet_Battle_Attack", pets.spwanPetPlace[0].GetChild(0).GetComponent<Animator>().state);

        Controller2D p2 = Army("P02");
        while (p2.current_HP > 0) Hit(p2, "DamagePoint");
        UnityHost.Run(3.6f);
        // With ArmyLeader02 at 4, life button 4 appears once P02 is beaten.
        Assert.True(gman.playArmy02_Lifes[4].activeSelf);
        int heroes = gman.heroNum;
        gman.lifePoint = 1;
        // One life point revives P02 with battleId 1 at full HP and raises heroNum by one; with no
        // points left the button is disabled.
        gman.Army02SkillBack();
        Assert.Equal((0, "0", heroes + 1), (gman.lifePoint, gman.lf.text, gman.heroNum));
        Assert.True(gman.playArmy02_Skills[4].activeSelf && !gman.playArmy02_Lifes[4].activeSelf);
        Controller2D revived = Army("P02");
        Assert.Equal((1, revived.hp_St), (revived.battleId, revived.current_HP));

        gman.playArmy02_Lifes[4].SetActive(true);
        gman.Army02SkillBack();
        Assert.False(gman.playArmy02_Lifes[4].GetComponent<Button>().interactable);
        Assert.Equal(0, gman.lifePoint);
    }
}
