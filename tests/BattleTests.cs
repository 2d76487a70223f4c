/*
 * Drives battle scenes by writing PlayerPrefs keys, calling Battle(town, stage), and then
 * advancing the host frame by frame with UnityHost.Step or by seconds with UnityHost.Run. After
 * each advance it checks what gman, ui, pets, players and db show. The scenarios cover the start
 * of a battle, morale against each town's cap, the pause and retry menus with their scene changes,
 * the score board's rewards, and ordering the army back to its spawn places.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleTests : BattleTest
{
    [Fact]
    public void BattleStartsTheTownsWavesWithTheChosenArmy()
    {
        // Only leader slots 01 and 03 are filled, so there is no P02 below and spawn point 1 stays
        // empty later. BuffAll 2 is what buffText shows, and the saved morale 10 against a cap of
        // 40 gives a fill of 10 / 40 = 0.25.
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
        // Battle ids keep their slot positions even though slot 02 is empty, so P03 gets 2, not 1.
        Assert.Equal(2, Army("P03").battleId);
        Assert.Equal(3, Army("S01").battleId);
        Assert.Equal("Girl1(Clone)", GameObject.FindGameObjectWithTag("Girl").name);
        // Pet slot 0 holds pet 2 from ArmyPet01; slot 1 has no saved pet and gets Pet0.
        Assert.Equal("Pet2(Clone)", pets.spwanPetPlace[0].GetChild(0).name);
        Assert.Equal("Pet0(Clone)", pets.spwanPetPlace[1].GetChild(0).name);
        Assert.Equal(1f, gman.army01_Hp_Gage.fillAmount);

        // After just over a second the waves start. There is one enemy per filled army slot, at
        // spawn points 0, 2 and 3, each with 30 health and a full bar.
        UnityHost.Run(1.05f);
        Assert.Equal(3, gman.heroNum);
        Assert.Equal("enemy01", gman.spawnPoint[0].GetChild(0).name);
        Assert.Equal("enemy03", gman.spawnPoint[2].GetChild(0).name);
        Assert.Equal("enemyS", gman.spawnPoint[3].GetChild(0).name);
        Assert.Equal(0, gman.spawnPoint[1].childCount);
        Assert.Equal(30f, gman.spawnPoint[0].GetChild(0).GetComponent<Enemy>().enemyHealth);
        Assert.Equal(1f, gman.spawnPoint[0].GetChild(0).GetComponent<Enemy>().hpBar.fillAmount);
    }

    [Fact]
    public void MoraleRisesToTheTownsCapAndTheEndOfTheWavesShowsTheBoards()
    {
        // A saved 29.8 against this town's cap of 30 leaves the gage just short of full.
        // clear_Stage stays hidden until MoralUp runs with 0.3 more.
        PlayerPrefs.SetFloat("MapMorale03_TID_1", 29.8f);
        Battle(town: 1, stage: 2);
        gman.stopSummonTime = 2;
        UnityHost.Step();
        Assert.Equal(29.8f / 30, gman.moralGage.fillAmount, 3);
        Assert.False(gman.clear_Stage.activeSelf);
        gman.moral += 0.3f;
        gman.MoralUp();
        Assert.Equal(1f, gman.moralGage.fillAmount);
        Assert.True(gman.clear_Stage.activeSelf);
        Assert.Equal(31f, PlayerPrefs.GetFloat("MapMorale03_TID_1"));

        // After 9.6 s no hazards are left and succesBoard shows. The score board at index 2
        // follows 4 s later, and the exit button is then disabled.
        UnityHost.Run(9.6f);
        Assert.Equal(0, gman.hazardCount);
        Assert.True(gman.succesBoard.activeSelf);
        Assert.False(ui.scoreBoard[2].activeSelf);
        UnityHost.Run(4f);
        Assert.True(ui.scoreBoard[2].activeSelf && !ui.scoreBoard[0].activeSelf);
        Assert.False(ui.exitButton.interactable);
    }

    [Fact]
    public void FullMoraleIsShownFullFromTheStart()
    {
        // Both the Ep1 value 90 and the Ep2 value 75 stored for town 5 are above the asserted
        // morale of 70. The morale is held at 70, the gage starts full and clear_Stage shows.
        PlayerPrefs.SetFloat("MapMorale01_TID_5", 90);
        Battle(town: 5, stage: 0, ep1: false);
        PlayerPrefs.SetFloat("MapMorale01_TID_Ep2_5", 75);
        UnityHost.Step();
        Assert.Equal(70f, gman.moral);
        Assert.True(gman.clear_Stage.activeSelf);
        Assert.Equal(1f, gman.moralGage.fillAmount);
    }

    [Fact]
    public void BattleMenuPausesAndTheArmyGoesBackToTheBattleMap()
    {
        // SeletedEnglish selects the English loading scene. StageNum 5 is what both PlayerPlace
        // keys receive on the way to the world map, and BuffCount drops BuffAll from 2 to 1.
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        PlayerPrefs.SetInt("StageNum", 5);
        PlayerPrefs.SetInt("BuffAll", 2);
        Battle(town: 1, stage: 0);
        UnityHost.Step();
        ui.Pause();
        Assert.True(ui.pause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        ui.Continue();
        Assert.False(ui.pause.activeSelf);
        // The exit button is usable after about two seconds of battle, and ScoreBoardOn makes it
        // unusable again.
        UnityHost.Run(2.05f);
        Assert.True(ui.exitButton.interactable);
        gman.BuffCount();
        Assert.Equal(1, PlayerPrefs.GetInt("BuffAll"));

        ui.ScoreBoardOn();
        Assert.True(ui.scoreBoard[0].activeSelf && !ui.exitButton.interactable);
        // This route passes through the Start scene for about 0.6 s before the loading scene, and
        // it sets BattleMapOpen to 1; ToWorldMap in the next scenario leaves it at 0.
        ui.ToWorldMapwithBattle();
        UnityHost.Run(0.6f);
        Assert.Equal("Start", ActiveScene);
        UnityHost.Run(0.15f);
        Assert.Equal(("Loading_Ep1_En", 1, 5, 5), (ActiveScene, PlayerPrefs.GetInt("BattleMapOpen"), PlayerPrefs.GetInt("PlayerPlaceEp1"), PlayerPrefs.GetInt("PlayerPlaceEp2")));
    }

    [Fact]
    public void BattleMenuRestartsGoesToTheLobbyOrTheWorldMap()
    {
        // With StageNum 9, ToWorldMap below stores 8 in PlayerPlaceEp2, and ep1 false leads to the
        // Ep2 scenes.
        PlayerPrefs.SetInt("StageNum", 9);
        Battle(town: 1, stage: 0, ep1: false);
        UnityHost.Step();
        // Retry shows its third panel after about two seconds with time stopped. RestartSceneSave
        // then loads Start, the scene at build index 0.
        ui.Retry();
        UnityHost.Run(2.05f);
        Assert.True(ui.reTry[2].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        ui.RestartSceneSave();
        UnityHost.Run(0.55f);
        Assert.Equal(("Start", 0), (ActiveScene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex));

        Battle(town: 1, stage: 0, ep1: false);
        UnityHost.Step();
        ui.ToWorldMap();
        UnityHost.Run(0.75f);
        Assert.Equal(("Loading_Ep2", 8), (ActiveScene, PlayerPrefs.GetInt("PlayerPlaceEp2")));
        Assert.Equal(0, PlayerPrefs.GetInt("BattleMapOpen"));

        Battle(town: 1, stage: 0, ep1: false);
        UnityHost.Step();
        // ToLobbyNoSave and ToLobby both reach Loading_Lobby. ToLobby, run with a registered user,
        // also sets db.set_result to Saved.
        ui.ToLobbyNoSave();
        UnityHost.Step();
        Assert.Equal("Loading_Lobby", ActiveScene);
        Battle(town: 1, stage: 0, ep1: false);
        Registered("ari");
        ui.ToLobby();
        UnityHost.Step();
        Assert.Equal(("Loading_Lobby", "Saved"), (ActiveScene, db.set_result.text));
        Battle(town: 1, stage: 0, ep1: false);
        UnityHost.Step();
        // gman.ToWorldMap goes straight to WorldMap rather than to a loading scene.
        gman.ToWorldMap();
        UnityHost.Step();
        Assert.Equal("WorldMap", ActiveScene);
    }

    /// <summary>
    /// Builds an IngameScore with ten panels per army, reward labels, a bonus prefab for normal and
    /// for boss battles, and an item place. It is created with false and activated only after every
    /// field is assigned.
    /// </summary>
    IngameScore Score(bool boss)
    {
        GameObject go = Make("IngameScore", null, false);
        IngameScore score = go.AddComponent<IngameScore>();
        (score.army01, score.army02, score.army03) = (Panels(10), Panels(10), Panels(10));
        (score.gGold, score.gCan, score.gKey) = (Label("GetGold"), Label("GetCan"), Label("GetKey"));
        score.extraBonus = new[] { Prefab("Bonus") };
        score.extraBonusBoss = new[] { Prefab("BossBonus") };
        score.ItemPlace = Place("ItemPlace");
        go.SetActive(true);
        return score;
    }

    [Fact]
    public void ScoreBoardPaysTheBattlesRewardsAndTheBossKey()
    {
        PlayerPrefs.SetInt("ArmyLeader02", 4);
        Battle(town: 1, stage: 0);
        UnityHost.Step();
        (gman.getGolds, gman.petAddGolds) = (40, 60);
        // The gold label shows the sum 40 + 60 = 100 and one can. This battle pays no key and
        // drops the plain Bonus item.
        IngameScore score = Score(false);
        UnityHost.Step();
        Assert.True(score.army02[4].activeSelf && !score.army01[0].activeSelf);
        Assert.Equal(("100", "1", "0"), (score.gGold.text, score.gCan.text, score.gKey.text));
        Assert.Equal((60, 1), (db.maxGold, db.catCanLive));
        Assert.Equal("Bonus(Clone)", score.ItemPlace.GetChild(0).name);

        // The Ep2 battle scene is loaded before the stage 3 boss battle, which pays 80 gold, one
        // can and one treasure key, all added to db.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Battle_Stage_Ep2");
        UnityHost.Step();
        Battle(town: 3, stage: 3, ep1: false);
        UnityHost.Step();
        score = Score(true);
        UnityHost.Step();
        Assert.Equal(("80", "1", "1"), (score.gGold.text, score.gCan.text, score.gKey.text));
        Assert.Equal((80, 1, 1), (db.maxGold, db.catCanLive, db.treasureKey));
    }

    [Fact]
    public void ScoreBoardComesAfterItsTimeAndTheArmyCanBeOrderedBack()
    {
        PlayerPrefs.SetInt("ArmyLeader01", 2);
        Battle(town: 1, stage: 0);
        gman.startWait = 10;
        UnityHost.Run(2.5f);
        Controller2D p1 = Army("P01");
        // OrderSpPoint stops attacks at once. P01 walks back to its spawn x within about 1.8 s
        // with its collider off, and both attacks and the collider return about two seconds later.
        gman.OrderSpPoint();
        Assert.False(gman.canAttack);
        UnityHost.Run(1.8f);
        Assert.Equal(players.playerSpawnPlace[0].position.x, p1.transform.position.x, 1);
        Assert.False(p1.GetComponent<Collider2D>().enabled);
        UnityHost.Run(2.05f);
        Assert.True(gman.canAttack && p1.GetComponent<Collider2D>().enabled);

        // A ScoreBoardOn with Stime 1 opens the score board about a second later. By then P01 has
        // been destroyed, and a destroyed Unity object compares false.
        Make("ScoreBoardOn").AddComponent<ScoreBoardOn>().Stime = 1;
        UnityHost.Run(1.05f);
        Assert.True(ui.scoreBoard[2].activeSelf);
        Assert.False(p1);
    }
}
