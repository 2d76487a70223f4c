/*
 * Covers the Mugen bonus round: opening it from the lobby for gold or through the ad path, the
 * MugenDun menu with its high scores and gold entry, and the round that Round builds. Catches are
 * simulated by sending OnTriggerEnter2D with the player's collider. Each item is a Prefab carrying
 * a Mugen_Move whose flags choose what a catch pays, with num 2 as the amount.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BonusRoundTests : GameTest
{
    [Fact]
    public void BonusRoundOpensForGoldOrAnAdAndTheAdPaysACan()
    {
        Lobby();
        Registered("ari");
        db.maxGold = 500;
        // With 500 gold the 1000 cost is refused and Notgold shows. With 1500 the round opens and
        // 500 is left.
        lobby.OpenMugen();
        Assert.True(lobby.Notgold.activeSelf && !lobby.Canvases[6].activeSelf);
        db.maxGold = 1500;
        lobby.OpenMugen();
        Assert.Equal(500, db.maxGold);
        Assert.True(lobby.Canvases[6].activeSelf && !lobby.mainMenu.activeSelf);
        lobby.CloseMugen();
        Assert.True(!lobby.Canvases[6].activeSelf && lobby.mainMenu.activeSelf);
        Assert.Equal(0, db.catCanLive);

        // The ad path opens the round without gold, and closing it afterwards pays one can, which
        // shows in myCan.
        lobby.OpenMugenAds();
        Assert.True(lobby.Canvases[6].activeSelf);
        lobby.CloseMugen();
        Assert.Equal(1, db.catCanLive);
        Assert.Equal("1", db.myCan.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Gamecenter"));
        Assert.True(!lobby.Canvases[6].activeSelf && lobby.mainMenu.activeSelf);
    }

    [Fact]
    public void BonusRoundMenuShowsTheHighScoresAndCostsGold()
    {
        PlayerPrefs.SetInt("HighScore02", 340);
        Lobby();
        GameObject go = Make("MugenDun", null, false);
        MugenDun dungeon = go.AddComponent<MugenDun>();
        dungeon.mugenMenu = Make("MugenMenu", null, false);
        // Score01 has no saved high score and shows 0, while Score02 shows the saved 340.
        dungeon.Score01 = Label();
        dungeon.Score02 = Label();
        dungeon.Score03 = Label();
        go.SetActive(true);
        UnityHost.Step();
        Assert.Equal(("0", "340"), (dungeon.Score01.text, dungeon.Score02.text));
        dungeon.Open();
        Assert.True(dungeon.mugenMenu.activeSelf);
        dungeon.Close();

        db.maxGold = 200;
        // ToMugenGold(300) fails with 200 gold. With 500 it loads the MugenDun scene, clears
        // LastScore and leaves 200.
        dungeon.ToMugenGold(300);
        UnityHost.Step();
        Assert.True(lobby.Notgold.activeSelf);
        db.maxGold = 500;
        PlayerPrefs.SetInt("LastScore", 80);
        dungeon.ToMugenGold(300);
        UnityHost.Step();
        Assert.Equal(("MugenDun", 0), (ActiveScene, PlayerPrefs.GetInt("LastScore")));
        Assert.Equal(200, db.maxGold);
    }

    static GameObject Item(string name, bool key = false, bool can = false, bool gold = false, bool none = false)
    {
        GameObject item = Prefab(name);
        Mugen_Move move = item.AddComponent<Mugen_Move>();
        (move.key, move.can, move.gold, move.NULL, move.num, move.speed) = (key, can, gold, none, 2, 0.5f);
        return item;
    }

    MusicPlay music;
    Collider2D catcher;

    /// <summary>
    /// Builds a round with an ingame database and a registered user so catches are saved. It also
    /// places a DestroyZone at x -5 and a Player-tagged object whose collider is kept in catcher.
    /// The manager is activated only after its five spawn places, five life panels and counters are
    /// set.
    /// </summary>
    Mugen_MANAGER Round(params GameObject[] items)
    {
        Database(ingame: true);
        Registered("ari");
        music = MusicBank();
        Make("DestroyZone").transform.position = new Vector3(-5, 0, 0);
        GameObject player = Make("Cat");
        player.tag = "Player";
        catcher = player.AddComponent<Collider2D>();

        GameObject go = Make("Mugen_MANAGER", null, false);
        Mugen_MANAGER round = go.AddComponent<Mugen_MANAGER>();
        round.Items = items;
        round.gameStart = Prefab("GameStart");
        round.gameOver = Prefab("GameOver");
        round.spwanplace = Place("SpawnPlace", 5);
        round.life = Panels(5, true, "Life");
        round.keyCount = Label("KeyCount");
        round.canCount = Label("CanCount");
        round.goldCount = Label("GoldCount");
        round.catHand = Make("CatHand");
        round.catHand.AddComponent<Animator>();
        round.notEnough = Make("NotEnough", null, false);
        go.SetActive(true);
        return round;
    }

    [Fact]
    public void BonusRoundDropsAnItemEveryFourSecondsAndCaughtItemsAreSaved()
    {
        Mugen_MANAGER round = Round(Item("Key", key: true));
        Assert.Equal("GameStart(Clone)", round.spwanplace.GetChild(0).name);

        // The GameStart prefab is spawned first, and at about 3 s the first item joins it. By
        // about 7 s the caught key is gone and the next item has arrived, so childCount is 2
        // again.
        UnityHost.Run(3.05f);
        Assert.Equal(2, round.spwanplace.childCount);
        Mugen_Move key = round.spwanplace.GetChild(1).GetComponent<Mugen_Move>();
        UnityHost.Run(1f);
        // One more second puts the key between x -0.5 and 0, short of the DestroyZone at -5, so it
        // is still there to be caught.
        Assert.InRange(key.transform.position.x, -0.5f, 0f);
        key.SendMessage("OnTriggerEnter2D", catcher);
        UnityHost.Step();
        Assert.False(key);
        // A key item with num 2 adds 2 to treasureKey, keyCount and keyNum, plays Ui11 and saves.
        Assert.Equal((2, "2", 2), (db.treasureKey, round.keyCount.text, round.keyNum));
        Assert.Equal("Ui11", music.Uisound.clip.name);
        Assert.Equal("Saved", db.set_result.text);
        UnityHost.Run(3f);
        Assert.Equal(2, round.spwanplace.childCount);

        // Five shots use up all five lives and play Cat_Hand. A sixth shot shows notEnough, and
        // the round ends with a GameOver prefab within about four seconds.
        for (int i = 0; i < 5; i++) round.Shoot();
        Assert.DoesNotContain(round.life, l => l.activeSelf);
        Assert.Equal("Cat_Hand", round.catHand.GetComponent<Animator>().state);
        round.Shoot();
        Assert.True(round.notEnough.activeSelf);
        UnityHost.Run(4.1f);
        Assert.Contains(Enumerable.Range(0, round.spwanplace.childCount), i => round.spwanplace.GetChild(i).name == "GameOver(Clone)");
    }

    [Fact]
    public void EmptyItemsOnlyPlayASoundAndItemsLeaveAtTheEdge()
    {
        Mugen_MANAGER round = Round(Item("Can", can: true));
        GameObject edge = Make("Edge");
        edge.tag = "DestroyArea";
        // These items are instantiated directly rather than dropped by the round, so only their
        // own trigger handling is checked.
        Mugen_Move empty = Object.Instantiate(Item("Empty", none: true)).GetComponent<Mugen_Move>();
        Mugen_Move gold = Object.Instantiate(Item("Gold", gold: true)).GetComponent<Mugen_Move>();
        UnityHost.Step();
        // An empty item caught by the player stays, plays Ui12 and pays nothing; touching a
        // DestroyArea-tagged collider removes it. A caught gold item with num 2 is removed and
        // adds 2 gold.
        empty.SendMessage("OnTriggerEnter2D", catcher);
        UnityHost.Step();
        Assert.True(empty);
        Assert.Equal("Ui12", music.Uisound.clip.name);
        Assert.Equal(0, db.maxGold);
        empty.SendMessage("OnTriggerEnter2D", edge.AddComponent<Collider2D>());
        gold.SendMessage("OnTriggerEnter2D", catcher);
        UnityHost.Step();
        Assert.False(empty || gold);
        Assert.Equal((2, "2"), (db.maxGold, round.goldCount.text));
    }
}
