/*
 * Runs the database manager against the test server for registration, goods, scores and ranks,
 * coupons, reset and scene moves. Server replies arrive only after a host step, so each request is
 * followed by UnityHost.Step before its result is checked. Saved goods return only through a new
 * DatabaseManager's own load. The ranking lists are built as child rows whose children hold the
 * name, town and world texts.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests : GameTest
{
    [Fact]
    public void NewNameRegistersAndUnlocksTheStartersAndTheSameNameIsADuplicate()
    {
        Database(ingame: true);
        Registered("ari");
        // A new name shows the registration message, swaps the first tutorial button for the
        // second, and unlocks the starting pet, cat, girl and army slots.
        Assert.Equal("등록 되었습니다.", db.set_result.text);
        Assert.True(db.successName.activeSelf && !db.failName.activeSelf);
        Assert.True(!db.tutoButton[0].activeSelf && db.tutoButton[1].activeSelf);
        Assert.Equal((1, 1, 1, 1, 1, 1), (PlayerPrefs.GetInt("UnlockPet1"), PlayerPrefs.GetInt("UnlockCat1"), PlayerPrefs.GetInt("UnlockGirl0"),
            PlayerPrefs.GetInt("SavedName"), PlayerPrefs.GetInt("ArmyLeader02"), PlayerPrefs.GetInt("ArmyPet03")));

        // Prefs are wiped, but the server still has the name, so registering it again reports a
        // duplicate and SavedName stays 0.
        PlayerPrefs.DeleteAll();
        db.User_Register();
        UnityHost.Step();
        Assert.Equal("중복입니다", db.set_result.text);
        Assert.True(db.failName.activeSelf && !db.successName.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("SavedName"));
    }

    [Fact]
    public void TutorialRegistrationSaysWhenTheServerCannotBeReached()
    {
        Database(ingame: true);
        db.tutorial = true;
        db.serverAddress = Server.Address;
        // With the server disposed, the tutorial registration shows the lost-connection message
        // and stores no user name.
        Server.Dispose();
        db.set_username.text = "ari";
        db.User_Register();
        UnityHost.Step();
        Assert.Equal("인터넷 연결이 끊어졌습니다.", db.set_result.text);
        Assert.Equal("", PlayerPrefs.GetString("UserName"));
    }

    [Fact]
    public void SavedGoodsAreLoadedByTheNextDatabaseManagerIntoItsLabels()
    {
        Database(ingame: true);
        Registered("ari");
        PlayerPrefs.SetInt("Ep2End", 1);
        db.maxGold = 1500;
        db.catStone = 12;
        db.catCanLive = 4;
        db.treasureKey = 3;
        // User_SaveGoods refreshes the gold label at once, but the Saved result only arrives after
        // the step.
        db.User_SaveGoods();
        Assert.Equal("1500", db.myGold.text);
        UnityHost.Step();
        Assert.Equal("Saved", db.set_result.text);

        Object.Destroy(db.gameObject);
        UnityHost.Step();
        // The new manager starts at 0 gold and fills its goods and labels one step later; Ep2End
        // gives specialpoint 2.
        DatabaseManager loaded = Database(ingame: true);
        Assert.Equal(0, loaded.maxGold);
        UnityHost.Step();
        Assert.Equal((1500, 12, 4, 3, 2), (loaded.maxGold, loaded.catStone, loaded.catCanLive, loaded.treasureKey, loaded.specialpoint));
        Assert.Equal(("1500", "12", "4", "3"), (loaded.myGold.text, loaded.myCatStone.text, loaded.myCan.text, loaded.myKey.text));
    }

    [Fact]
    public void SpecialPointsFollowTheEpisodeEnd()
    {
        Database(ingame: true);
        Registered("ari");
        db.User_SaveGoods();
        // Without an episode end specialpoint is 0; Ep1End raises it to 1.
        Assert.Equal(0, db.specialpoint);
        PlayerPrefs.SetInt("Ep1End", 1);
        db.User_SaveGoods();
        Assert.Equal(1, db.specialpoint);
    }

    void SaveScore(string name, string town, string world)
    {
        Registered(name);
        PlayerPrefs.SetString("Userscore_town", town);
        PlayerPrefs.SetString("Userscore_World", world);
        db.User_SaveScore();
        UnityHost.Step();
    }

    static string Row(Transform list, int row, int field) { return list.GetChild(row).GetChild(field).GetComponent<Text>().text; }

    [Fact]
    public void ScoresOfTwoPlayersMakeTheRankingAndEachPlayersRank()
    {
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        Database(ingame: true);
        SaveScore("ari", "3", "120");
        SaveScore("bom", "5", "300");

        db.LoadScore();
        UnityHost.Step();
        // Rows 1 and 2 list bom with 300 ahead of ari with 120, and bom also heads the top list.
        Assert.Equal(3, db.userAll.childCount);
        Assert.Equal(("bom", "5", "300"), (Row(db.userAll, 1, 0), Row(db.userAll, 1, 1), Row(db.userAll, 1, 2)));
        Assert.Equal(("ari", "120"), (Row(db.userAll, 2, 0), Row(db.userAll, 2, 2)));
        Assert.Equal(("bom", "300"), (Row(db.userTop, 1, 0), Row(db.userTop, 1, 2)));

        db.User_Info_Reload();
        UnityHost.Step();
        // The rank label reads 1 at first and 2 once UserName is set to ari; with the Korean flag
        // in place of English it reads 1.
        Assert.Equal("1", db.reLoad.text);
        PlayerPrefs.SetString("UserName", "ari");
        db.User_Info_Reload();
        UnityHost.Step();
        Assert.Equal("2", db.reLoad.text);

        PlayerPrefs.SetInt("SeletedEnglish", 0);
        PlayerPrefs.SetInt("SeletedKorean", 1);
        db.User_Info_Reload();
        UnityHost.Step();
        Assert.Equal("1", db.reLoad.text);
    }

    [Fact]
    public void CouponsPayOnceEachTheBuiltInCodeAndTheServersCodes()
    {
        Lobby();
        Registered("ari");
        UnityHost.Step();
        // The built-in code pays 6000 gold, sets CouponUse, opens small canvas 0, closes the
        // coupon window and disables its button; a second try pays nothing.
        db.set_userCoupon.text = "YOUR_COUPON_CODE";
        db.User_CouponRegister();
        Assert.Equal((6000, 1), (db.maxGold, PlayerPrefs.GetInt("CouponUse")));
        Assert.True(lobby.SmallCanvases[0].activeSelf && !db.couponWindow.activeSelf && !db.couponbutton.interactable);
        db.User_CouponRegister();
        Assert.Equal(6000, db.maxGold);

        // With CouponUse cleared, the server code GIFT pays another 6000; redeeming it again pays
        // nothing, opens small canvas 1 and leaves CouponUse at 0.
        PlayerPrefs.SetInt("CouponUse", 0);
        lobby.SmallCanvases[0].SetActive(false);
        db.set_userCoupon.text = "GIFT";
        db.User_CouponRegister();
        UnityHost.Step();
        Assert.Equal(12000, db.maxGold);
        Assert.True(lobby.SmallCanvases[0].activeSelf);

        PlayerPrefs.SetInt("CouponUse", 0);
        db.User_CouponRegister();
        UnityHost.Step();
        Assert.Equal(12000, db.maxGold);
        Assert.True(lobby.SmallCanvases[1].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("CouponUse"));
    }

    [Fact]
    public void ResetClearsTheSavesAndTheMovesOpenTheirScenes()
    {
        Database(ingame: true);
        PlayerPrefs.SetInt("Lang", 1);
        // Dell clears the saves, so Lang reads 0.
        db.Dell();
        Assert.Equal(0, PlayerPrefs.GetInt("Lang"));
        db.World();
        UnityHost.Step();
        Assert.Equal("WorldMap_Ep1", ActiveScene);
        Database(ingame: true).ToMain();
        UnityHost.Step();
        Assert.Equal("Main", ActiveScene);
    }
}
