/*
 * Checks how unlocked relics, found items and cheat buttons change the level controller, the
 * database manager and the saved preferences. A relic is unlocked by writing "UnlockRelics" plus
 * its index before the level controller is built, and its effects appear after one host step.
 * Found items are AddItems components whose objects are activated only after their fields are set.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    [Fact]
    public void RelicsRaiseTheGirlsAndArmysStatsOnceEach()
    {
        // Eight relic indexes are unlocked; together they give a heal of 25 and a girl max MP of
        // 104, which is also written to GirlMaxMp.
        foreach (int relic in new[] { 0, 10, 25, 35, 148, 149, 150, 151 }) PlayerPrefs.SetInt("UnlockRelics" + relic, 1);
        LevelControl();
        UnityHost.Step();
        Assert.Equal((25, 104, 104), (level.girlHeal, level.girlMaxMP, PlayerPrefs.GetInt("GirlMaxMp")));
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("PoAtt"), PlayerPrefs.GetInt("GirlSkillOn")));
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("GMcritical"), 4);
        // Calling GirlStatus again leaves heal, MP and PoAtt unchanged, so the relic bonuses are
        // not added a second time.
        level.GirlStatus();
        Assert.Equal((25, 104, 1), (level.girlHeal, level.girlMaxMP, PlayerPrefs.GetInt("PoAtt")));
        Assert.Equal(1, level.girlsTreasure[148]);
    }

    [Fact]
    public void KnightsRelicsAreTheirOwnAndNotTheHeroesOrTheSkillOnes()
    {
        // Relics 90, 99 and 127 together give SoDf 1, PoAtt 1 and SoAtt 2, and leave GirlSkillAtt
        // at 0.
        PlayerPrefs.SetInt("UnlockRelics90", 1);
        PlayerPrefs.SetInt("UnlockRelics99", 1);
        PlayerPrefs.SetInt("UnlockRelics127", 1);
        LevelControl();
        UnityHost.Step();
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("SoDf"), PlayerPrefs.GetInt("PoAtt")));
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("SoAtt"), PlayerPrefs.GetInt("GirlSkillAtt")));
    }

    [Fact]
    public void FoundItemsAddGoodsAndRelicsAndAreSaved()
    {
        LevelControl();
        Database(ingame: true);
        Registered("ari");
        GameObject go = Make("KeyItem", null, false);
        AddItems key = go.AddComponent<AddItems>();
        (key.key, key.itemNum) = (true, 2);
        go.SetActive(true);
        go = Make("RelicItem", null, false);
        AddItems relic = go.AddComponent<AddItems>();
        (relic.treasureItem, relic.itemNum, relic.newItem) = (true, 20, Prefab("NewItem"));
        go.SetActive(true);
        UnityHost.Step();
        Assert.Equal(2, db.treasureKey);
        Assert.Equal((1, 1, 25), (PlayerPrefs.GetInt("UnlockRelics20"), level.girlsTreasure[20], level.girlHeal));
        Assert.Equal("NewItem(Clone)", relic.transform.GetChild(0).name);
        UnityHost.Run(0.25f);
        Assert.Equal("Saved", db.set_result.text);

        // Relic 20 is already unlocked, so with can set this pickup spawns no new-item marker, and
        // db.catCanLive reads 20.
        go = Make("RelicAgain", null, false);
        AddItems again = go.AddComponent<AddItems>();
        (again.treasureItem, again.can, again.itemNum, again.newItem) = (true, true, 20, Prefab("NewItem"));
        go.SetActive(true);
        UnityHost.Step();
        Assert.Equal(0, again.transform.childCount);
        Assert.Equal(20, db.catCanLive);
    }

    [Fact]
    public void CheatButtonsRaiseLevelsAndUnlockRelicsAndTheCanPanelCloses()
    {
        PlayerPrefs.SetInt("CharLevel_3", 4);
        LevelControl();
        // cheat raises CharLevel_3 from 4 to 5 and sets CharLevel_8 and CharLevel_0 to 1, but
        // CharLevel_9 stays 0.
        level.cheat();
        Assert.Equal((5, 1, 1), (PlayerPrefs.GetInt("CharLevel_3"), PlayerPrefs.GetInt("CharLevel_8"), PlayerPrefs.GetInt("CharLevel_0")));
        Assert.Equal(0, PlayerPrefs.GetInt("CharLevel_9"));
        level.CheatSo();
        Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("SoldierLevelAt"), PlayerPrefs.GetInt("SoldierLevelDf"), PlayerPrefs.GetInt("SoldierLevelHp")));
        // CheatItem unlocks relics 0, 107 and 151 but not 108.
        level.CheatItem();
        Assert.Equal((1, 1, 0, 1), (PlayerPrefs.GetInt("UnlockRelics107"), PlayerPrefs.GetInt("UnlockRelics0"), PlayerPrefs.GetInt("UnlockRelics108"), PlayerPrefs.GetInt("UnlockRelics151")));
        level.UnlockMilk();
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockMilk"));
        level.CloseGetCan();
        Assert.False(level.GetCan.activeSelf);
    }
}
