/*
 * Exercises the lobby soldier screen. It covers paid training of attack, defence and hp, each with
 * its own level, price and countdown. It also covers rests paid with gold or a cat stone, which
 * place helper cats and save a three-battle buff, and adventures that spend cans and drop items
 * when their timer runs out, including time passed while the game was closed. LobbyWithPlayers
 * builds the lobby and runs one frame so the spawn component reads saved values before a test
 * acts. Currencies are read from db; stats, levels and timers are read from PlayerPrefs and UI
 * text.
 */
using System;
using UnityEngine;
using Xunit;

public class TrainingTests : GameTest
{
    SpawnPlayers LobbyWithPlayers()
    {
        Lobby();
        SpawnPlayers players = LobbyPlayers();
        UnityHost.Step();
        return players;
    }

    [Fact]
    public void SoldierTrainingIsPaidRaisesTheStatsAndTheLevelAndRunsItsTimer()
    {
        SpawnPlayers players = LobbyWithPlayers();
        // With nothing saved: attack 1, defence 1, hp 50, level 1, attack price 20, and next
        // values 2 for attack and 70 for hp.
        Assert.Equal(("1", "1", "50", "1"), (players.soldierAt_t.text, players.soldierDf_t.text, players.soldierHp_t.text, players.soldierLv_t.text));
        Assert.Equal(("20", "2", "70"), (players.priceAt.text, players.atUp.text, players.hpUp.text));

        db.maxGold = 100;
        // One attack training at 100 gold: 100 - 20 = 80 gold, SoldierAtt and SoldierLevelAt both
        // become 2, and the shown price becomes 40.
        players.TrainingAttack();
        Assert.Equal(80, db.maxGold);
        Assert.Equal((2, 2), (PlayerPrefs.GetInt("SoldierAtt"), PlayerPrefs.GetInt("SoldierLevelAt")));
        Assert.Equal("40", players.priceAt.text);
        Assert.True(!players.traingButton[0].activeSelf && players.traingButtonNow[0].activeSelf);
        // The training timer starts at 10 and counts down by elapsed seconds, so it shows 6 after
        // about 4 seconds.
        Assert.Equal("10", players.trainingTime[0].text);
        UnityHost.Run(4.05f);
        Assert.Equal("6", players.trainingTime[0].text);

        // Defence and hp cost 20 each, taking gold from 80 to 40. Hp training saves SoldiermaxHp
        // as 70, and the shared level bar shows level 2 with 1/40 filled.
        players.TrainingDefence();
        players.TrainingHp();
        Assert.Equal(40, db.maxGold);
        Assert.Equal((1, 70), (PlayerPrefs.GetInt("SoldierTotalLevel"), PlayerPrefs.GetInt("SoldiermaxHp")));
        Assert.Equal("2", players.levels.text);
        Assert.Equal(1f / 40, players.expGage.fillAmount);
        // After the 10-second timers every button returns, and one training effect is spawned per
        // stat, three in all.
        UnityHost.Run(10.05f);
        Assert.True(players.traingButton[0].activeSelf && !players.traingButtonNow[0].activeSelf && players.traingButton[2].activeSelf);
        Assert.Equal(3, players.traEffectPlace.transform.childCount);
        Assert.Equal(("2", "2", "70", "2"), (players.soldierAt_t.text, players.soldierDf_t.text, players.soldierHp_t.text, players.soldierLv_t.text));
    }

    [Fact]
    public void TrainingKeepsTheRelicBonusOutOfTheSavedStats()
    {
        // Bonus values saved under SoAtt, SoDf and SoHp. After training once in each stat, the
        // reloaded lobby is expected to show attack 3, defence 4 and hp 70.
        PlayerPrefs.SetInt("SoAtt", 2);
        PlayerPrefs.SetInt("SoDf", 3);
        PlayerPrefs.SetInt("SoHp", 10);
        SpawnPlayers players = LobbyWithPlayers();
        db.maxGold = 100;
        players.TrainingAttack();
        players.TrainingDefence();
        players.TrainingHp();
        // Reloading the scene makes the next lobby read its stats back from PlayerPrefs rather
        // than from the old objects.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
        UnityHost.Step();
        players = LobbyWithPlayers();
        Assert.Equal(("3", "4", "70"), (players.soldierAt_t.text, players.soldierDf_t.text, players.soldierHp_t.text));
    }

    [Fact]
    public void TrainingPricesRiseByLevelAndAreNeededInFull()
    {
        PlayerPrefs.SetInt("SoldierLevelAt", 21);
        PlayerPrefs.SetInt("SoldierLevelDf", 31);
        PlayerPrefs.SetInt("SoldierLevelHp", 20);
        SpawnPlayers players = LobbyWithPlayers();
        // Prices by level: attack at 21 costs 630, defence at 31 costs 1550, and hp at 20 costs
        // 400.
        Assert.Equal(("630", "1550", "400"), (players.priceAt.text, players.priceDf.text, players.priceHp.text));
        db.maxGold = 1000;
        // 1000 gold is short of 1550, so Notgold shows and neither gold nor the defence level
        // changes. Hp then takes 400 (1000 → 600), rises to level 21 and is priced 630.
        players.TrainingDefence();
        Assert.True(lobby.Notgold.activeSelf);
        Assert.Equal((1000, 31), (db.maxGold, players.soldierLevelDf));
        players.TrainingHp();
        Assert.Equal((600, 21), (db.maxGold, players.soldierLevelHp));
        Assert.Equal("630", players.priceHp.text);
    }

    [Fact]
    public void TrainingLocksAtLevelForty()
    {
        // Slot 2 is hp and slot 0 is attack. Level 40 disables a stat's button and shows its
        // closed overlay; attack at 39 trains once and locks immediately.
        PlayerPrefs.SetInt("SoldierLevelHp", 40);
        PlayerPrefs.SetInt("SoldierLevelAt", 39);
        SpawnPlayers players = LobbyWithPlayers();
        Assert.True(!players.soldierUpButton[2].interactable && players.closedTraining[2].activeSelf);
        Assert.True(players.soldierUpButton[0].interactable && !players.closedTraining[0].activeSelf);
        db.maxGold = 5000;
        players.TrainingAttack();
        Assert.True(!players.soldierUpButton[0].interactable && players.closedTraining[0].activeSelf);
    }

    [Fact]
    public void RestWithGoldBringsHelpersAndBuffsTheArmyForThreeBattles()
    {
        // GirlSelect 1 is expected to swap girls[1] for its buff version once a rest is bought.
        PlayerPrefs.SetInt("ArmyLeader01", 2);
        PlayerPrefs.SetInt("ArmyLeader02", 5);
        PlayerPrefs.SetInt("GirlSelect", 1);
        SpawnPlayers players = LobbyWithPlayers();
        Assert.True(players.girls[1].activeSelf && !players.girlsBuff[1].activeSelf);
        db.maxGold = 300;
        // The gold rest costs 200 (300 → 100), saves BuffAll 3 and BuffOn 1, and places helper
        // cats 2, 5 and 9 on the three rest spots.
        players.SetRestNum(1);
        Assert.Equal(100, db.maxGold);
        Assert.Equal((3, 1), (PlayerPrefs.GetInt("BuffAll"), PlayerPrefs.GetInt("BuffOn")));
        Assert.Equal(players.playerSpawnPlaceRestAds[0], players.helpCat[2].transform.parent);
        Assert.Equal(players.playerSpawnPlaceRestAds[1], players.helpCat[5].transform.parent);
        Assert.Equal(players.playerSpawnPlaceRestAds[2], players.helpCat[9].transform.parent);
        Assert.True(players.girlsBuff[1].activeSelf && !players.girls[1].activeSelf);
        Assert.True(players.traingButtonNow[4].activeSelf);
        // The rest's timer on slot 4 runs about five seconds and then leaves one army effect.
        UnityHost.Run(5.05f);
        Assert.True(players.traingButton[4].activeSelf && !players.traingButtonNow[4].activeSelf);
        Assert.Equal(1, players.armyEffectPlace.transform.childCount);

        // A battle map built afterwards shows the buff with 3 battles left.
        BattleManager battle = WorldMapTests.Battle(2);
        Assert.True(battle.battleBuff.activeSelf);
        Assert.Equal("3", battle.buffPoint.text);
    }

    [Fact]
    public void FreeAndStoneRestsUseTheirOwnPlacesAndPrices()
    {
        SpawnPlayers players = LobbyWithPlayers();
        // The stone rest needs one cat stone. With none it shows Notstone and saves no buff; with
        // one it spends it, saves BuffAll 5 and places restCat[9] on stone spot 1.
        players.SetRestNum(2);
        Assert.True(lobby.Notstone.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("BuffAll"));
        db.catStone = 1;
        players.SetRestNum(2);
        Assert.Equal((0, 5), (db.catStone, PlayerPrefs.GetInt("BuffAll")));
        Assert.Equal(players.playerSpawnPlaceRestStone[1], players.restCat[9].transform.parent);

        PlayerPrefs.SetInt("BuffAll", 0);
        // Rest 0 places restCat[9] on gold spot 1 but saves no buff by itself; RestAllCat03 then
        // saves BuffAll 5.
        players.SetRestNum(0);
        Assert.Equal(players.playerSpawnRestGold[1], players.restCat[9].transform.parent);
        Assert.Equal(0, PlayerPrefs.GetInt("BuffAll"));
        players.RestAllCat03();
        Assert.Equal(5, PlayerPrefs.GetInt("BuffAll"));
    }

    [Fact]
    public void AdventureCostsCansAndBringsItemsAndExpWhenItsTimeIsUp()
    {
        SpawnPlayers players = LobbyWithPlayers();
        // With no cans, Adventure02 only shows Notcan.
        players.Adventure02();
        Assert.True(lobby.Notcan.activeSelf);
        db.catCanLive = 5;
        // Adventure01 costs 3 cans (5 → 2), saves StartAv01, disables its button, swaps start
        // panel 0 for panel 4 and shows a timer of 10.
        players.Adventure01();
        Assert.Equal((2, 1), (db.catCanLive, PlayerPrefs.GetInt("StartAv01")));
        Assert.False(players.av01_Button.interactable);
        Assert.True(!players.adventureStart[0].activeSelf && players.adventureStart[4].activeSelf);
        Assert.Equal("10", players.adventureTime[0].text);
        // Items are still absent at 8.9 seconds and present at 9.1. Three drop into item places 0
        // to 2, exp shows 1 of 2 at level 1, the result panel opens and StartAv01 returns to 0.
        UnityHost.Run(8.9f);
        Assert.Equal(0, players.itemPlace[0].childCount);
        UnityHost.Run(0.2f);
        Assert.Equal((1, 1, 1), (players.itemPlace[0].childCount, players.itemPlace[1].childCount, players.itemPlace[2].childCount));
        Assert.Equal(("1", "1", "2"), (players.adventureLevelTx.text, players.avExpTx.text, players.avMaxExpTx.text));
        Assert.True(players.adventure_Result.activeSelf && players.adventure_Result_set[0].activeSelf && players.adventureStart[0].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("StartAv01"));

        // Closing the result clears the items after a frame, re-enables the button and shows
        // adventure_Result_G, which ClosedADG then hides along with the result.
        players.ClosedResult(0);
        UnityHost.Step();
        Assert.Equal(0, players.itemPlace[0].childCount);
        Assert.True(players.av01_Button.interactable && players.adventure_Result_G.activeSelf);
        players.ClosedADG();
        Assert.False(players.adventure_Result.activeSelf || players.adventure_Result_G.activeSelf);
    }

    [Fact]
    public void AdventuresGoOnWhileAwayAndFinishAtTheNextLobbyStart()
    {
        // The last save is two minutes old. Adventure 2 had 10 seconds left, so it finishes at
        // lobby start: items land in places 3 to 5, and its exp raises the adventure to level 2
        // with 0 exp and one level-up effect.
        PlayerPrefs.SetInt("GameStart", 1);
        PlayerPrefs.SetString("SaveAttTime", DateTime.Now.AddMinutes(-2).ToString());
        PlayerPrefs.SetInt("StartAv02", 1);
        PlayerPrefs.SetFloat("timeSpanAv02", 10);
        PlayerPrefs.SetInt("StartAv04", 1);
        // Adventure 4 is still running. The object tagged Adventure_Cat04 is there for it, and its
        // saved timeSpanAv04 absorbs the roughly 120 seconds away.
        Make("AdventureCat04").tag = "Adventure_Cat04";
        SpawnPlayers players = LobbyWithPlayers();
        Assert.Equal((1, 1, 1), (players.itemPlace[3].childCount, players.itemPlace[4].childCount, players.itemPlace[5].childCount));
        Assert.True(players.adventure_Result_set[1].activeSelf && players.adventureStart[1].activeSelf);
        Assert.Equal((2, 0), (PlayerPrefs.GetInt("AdventureLevel"), PlayerPrefs.GetInt("AdventureLevelExp")));
        Assert.Equal(1, players.levelupPlace.transform.childCount);
        Assert.True(players.adventureStart[7].activeSelf && !players.adventureStart[3].activeSelf);
        Assert.InRange(PlayerPrefs.GetFloat("timeSpanAv04"), 119, 123);

        db.catStone = 1;
        // Finishing early costs one cat stone; this call ends adventure 4, dropping into item
        // place 9 and saving StartAv04 as 0.
        players.AdventureFinishAv(1);
        UnityHost.Step();
        Assert.Equal(0, db.catStone);
        Assert.Equal(1, players.itemPlace[9].childCount);
        Assert.True(players.adventure_Result_set[3].activeSelf && players.adventureStart[3].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("StartAv04"));

        // Adventure 3 gets a tagged cat with an Animator, 8 cans and 1 stone. After finishing
        // early, its item appears in place 6 about a second later.
        GameObject cat = Make("AdventureCat03");
        cat.tag = "Adventure_Cat03";
        cat.AddComponent<Animator>();
        (db.catCanLive, db.catStone) = (8, 1);
        players.Adventure03();
        players.AdventureFinishAv(0);
        UnityHost.Run(1.05f);
        Assert.Equal(1, players.itemPlace[6].childCount);
    }

    [Fact]
    public void AdventureLevelTenOpensTheFirstItemPlace()
    {
        // Level 9 at 9 of 10 exp: one adventure reaches level 10, saves OpenPlaceAd10, lifts the
        // first item lock, keeps the second and spawns one effect.
        PlayerPrefs.SetInt("AdventureLevel", 9);
        PlayerPrefs.SetInt("AdventureLevelExp", 9);
        SpawnPlayers players = LobbyWithPlayers();
        Assert.True(players.avItemLock[0].activeSelf);
        Assert.Equal("10", players.avMaxExpTx.text);
        db.catCanLive = 3;
        players.Adventure01();
        UnityHost.Run(10.05f);
        Assert.Equal((10, 1), (PlayerPrefs.GetInt("AdventureLevel"), PlayerPrefs.GetInt("OpenPlaceAd10")));
        Assert.False(players.avItemLock[0].activeSelf);
        Assert.True(players.avItemLock[1].activeSelf);
        Assert.Equal(1, players.openPlaceAdPlace.transform.childCount);
    }
}
