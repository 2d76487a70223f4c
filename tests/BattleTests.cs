using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : BattleTest
{
    [Fact]
    public void BattleStartsTheTownsWavesWithTheChosenArmy()
    {
        PlayerPrefs.SetInt("SeletedKorean", 1);
        PlayerPrefs.SetInt("ArmyLeader01", 3);
        PlayerPrefs.SetInt("ArmyLeader03", 5);
        PlayerPrefs.SetInt("GirlSelect", 1);
        PlayerPrefs.SetInt("ArmyPet01", 2);
        PlayerPrefs.SetInt("BuffAll", 2);
        PlayerPrefs.SetFloat("MapMorale02_TID_2", 10);
        Battle(town: 2, stage: 1);
        UnityHost.Step();
        Assert.True(gman.backGround[2].activeSelf && gman.town_02_Name[1].activeSelf && !gman.town_02_Name_En[1].activeSelf);
        Assert.Equal((40f, 0.25f, "2"), (gman.Maxmoral, gman.moralGage.fillAmount, gman.buffText.text));
        Assert.True(gman.playArmy01_Skills[3].activeSelf && gman.playArmy03_Skills[5].activeSelf && !gman.playArmy02_Skills[0].activeSelf);
        Assert.False(gman.warning.activeSelf || gman.white.activeSelf);

        Controller2D p1 = Army("P01");
        Assert.Equal((0, 3, 1, 60f), (p1.battleId, p1.charID, p1.lv_st, p1.hp_St));
        Assert.Null(GameObject.Find("P02"));
        Assert.Equal(2, Army("P03").battleId);
        Assert.Equal(3, Army("S01").battleId);
        Assert.Equal("Girl1(Clone)", GameObject.FindGameObjectWithTag("Girl").name);
        Assert.Equal("Pet2(Clone)", pets.spwanPetPlace[0].GetChild(0).name);
        Assert.Equal("Pet0(Clone)", pets.spwanPetPlace[1].GetChild(0).name);
        Assert.Equal(1f, gman.army01_Hp_Gage.fillAmount);

        UnityHost.Run(1.05f);
        Assert.Equal(3, gman.heroNum);
        Assert.Equal("enemy01", gman.spawnPoint[0].GetChild(0).name);
        Assert.Equal("enemy03", gman.spawnPoint[2].GetChild(0).name);
        Assert.Equal("enemyS", gman.spawnPoint[3].GetChild(0).name);
        Assert.Equal(0, gman.spawnPoint[1].childCount);
        Assert.Equal(30f, gman.spawnPoint[0].GetChild(0).GetComponent<Enemy>().enemyHealth);
        Assert.Equal(1f, gman.spawnPoint[0].GetChild(0).GetComponent<Enemy>().hpBar.fillAmount);
    }
}
