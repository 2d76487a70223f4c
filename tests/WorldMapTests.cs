/*
 * Exercises the world map battle screen of one town. Battle reads three saved morale values for
 * the town and episode, then fills gauges, marks stages, gates the boss, shows the rest buff and
 * the first-town tip. Opening a stage loads its scene and saves the stage, the town and a time
 * stamp. Battle is internal static so TrainingTests can reuse it, and it runs a frame before
 * returning so start-up has already read PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldMapTests : GameTest
{
    internal static BattleManager Battle(int town, bool ep2 = false)
    {
        GameObject go = Make("BattleManager", null, false);
        BattleManager battle = go.AddComponent<BattleManager>();
        battle.townBattleID = town;
        battle.Ep2 = ep2;
        battle.army01MoraleGage = Img("Gage1");
        battle.army02MoraleGage = Img("Gage2");
        battle.army03MoraleGage = Img("Gage3");
        // boss[0] is the locked image and boss[1] the open one; the boss button starts disabled so
        // the tests see whether start-up enables it.
        battle.boss = new[] { Make("BossLocked"), Make("Boss", null, false) };
        battle.clearStages = Panels(3);
        battle.battleStart = Make("BattleStart");
        battle.battleStart.AddComponent<Animator>();
        battle.bossButton = Btn("BossButton");
        battle.bossButton.interactable = false;
        battle.battleBuff = Make("BattleBuff", null, false);
        battle.buffPoint = Label("BuffPoint");
        battle.battleTip = Make("BattleTip", null, false);
        go.SetActive(true);
        UnityHost.Step();
        return battle;
    }

    [Fact]
    public void BattleMapFillsTheMoraleGaugesOfItsTownAndOpensAStage()
    {
        // Saved morale 60, 25 and 50 are read as 50, 25 and 50, so the first value is capped at
        // 50. The gauges fill by morale / 50: 1, 0.5 and 1.
        PlayerPrefs.SetFloat("MapMorale01_TID_3", 60);
        PlayerPrefs.SetFloat("MapMorale02_TID_3", 25);
        PlayerPrefs.SetFloat("MapMorale03_TID_3", 50);
        PlayerPrefs.SetInt("BuffAll", 2);
        BattleManager battle = Battle(3);

        Assert.Equal("Battle_Start", battle.battleStart.GetComponent<Animator>().state);
        Assert.True(battle.battleBuff.activeSelf);
        Assert.Equal("2", battle.buffPoint.text);
        Assert.Equal((50f, 25f, 50f), (battle.army01Morale, battle.army02Morale, battle.army03Morale));
        Assert.Equal((1f, 0.5f, 1f), (battle.army01MoraleGage.fillAmount, battle.army02MoraleGage.fillAmount, battle.army03MoraleGage.fillAmount));
        // Stages 0 and 2, whose armies are full, show as cleared and stage 1 does not; the boss
        // stays locked while army 2 is short.
        Assert.True(battle.clearStages[0].activeSelf && !battle.clearStages[1].activeSelf && battle.clearStages[2].activeSelf);
        Assert.True(battle.boss[0].activeSelf && !battle.boss[1].activeSelf && !battle.bossButton.interactable);

        // Each SkillMoraleUp raises army 2 by 10: 25 → 35, filling 0.7. Two more bring it to at
        // least 50 and open the boss.
        battle.SkillMoraleUp();
        Assert.Equal(0.7f, battle.army02MoraleGage.fillAmount);
        Assert.Equal(35f, battle.army02Morale);
        battle.SkillMoraleUp();
        battle.SkillMoraleUp();
        Assert.True(battle.boss[1].activeSelf && !battle.boss[0].activeSelf && battle.bossButton.interactable);

        // Opening sea stage 1 loads Battle_Stage_Ep1_Sea and saves Battle_StageEp1_Num_3 as 1,
        // TownBattleID as 3 and a parseable SaveAttTime.
        battle.BattleOpenEp1_Sea(1);
        UnityHost.Step();
        Assert.Equal("Battle_Stage_Ep1_Sea", ActiveScene);
        Assert.Equal((1, 3), (PlayerPrefs.GetInt("Battle_StageEp1_Num_3"), PlayerPrefs.GetInt("TownBattleID")));
        Assert.True(System.DateTime.TryParse(PlayerPrefs.GetString("SaveAttTime"), out _));
    }

    [Fact]
    public void BossOpensOnlyWhenTheEpisodesThreeArmiesAreFull()
    {
        // These Ep1 keys are ignored by an Ep2 map, whose gauges read 0 without keys of the form
        // MapMorale0N_TID_Ep2_ plus the town.
        PlayerPrefs.SetFloat("MapMorale01_TID_1", 30);
        PlayerPrefs.SetFloat("MapMorale02_TID_1", 30);
        PlayerPrefs.SetFloat("MapMorale03_TID_1", 30);
        BattleManager ep2 = Battle(1, true);
        Assert.Equal(0f, ep2.army01MoraleGage.fillAmount);
        Assert.True(ep2.boss[0].activeSelf && !ep2.bossButton.interactable);
        Object.Destroy(ep2.gameObject);

        PlayerPrefs.SetFloat("MapMorale01_TID_Ep2_1", 30);
        PlayerPrefs.SetFloat("MapMorale02_TID_Ep2_1", 31);
        // The Ep2 boss needs every army at 30; one army at 29.5 keeps it locked even with another
        // at 31.
        PlayerPrefs.SetFloat("MapMorale03_TID_Ep2_1", 29.5f);
        ep2 = Battle(1, true);
        Assert.False(ep2.bossButton.interactable);
        Object.Destroy(ep2.gameObject);

        PlayerPrefs.SetFloat("MapMorale03_TID_Ep2_1", 30);
        ep2 = Battle(1, true);
        Assert.True(!ep2.boss[0].activeSelf && ep2.boss[1].activeSelf && ep2.bossButton.interactable);
        ep2.BattleOpenEp2(3);
        UnityHost.Step();
        Assert.Equal(("Battle_Stage_Ep2", 3), (ActiveScene, PlayerPrefs.GetInt("Battle_StageEp2_Num_1")));
    }

    [Fact]
    public void BattleTipShowsOnTheFirstTownUntilItIsClosed()
    {
        // Town 1 shows the tip at first. CloseTip is remembered, so a rebuilt map keeps it hidden,
        // while OpenTip shows it again; town 2 never shows it.
        BattleManager battle = Battle(1);
        Assert.True(battle.battleTip.activeSelf);
        battle.CloseTip();
        Assert.False(battle.battleTip.activeSelf);
        Object.Destroy(battle.gameObject);

        battle = Battle(1);
        Assert.False(battle.battleTip.activeSelf);
        battle.OpenTip();
        Assert.True(battle.battleTip.activeSelf);
        Assert.False(Battle(2).battleTip.activeSelf);
    }
}
