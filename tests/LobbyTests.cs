/*
 * Drives the lobby, the shop and the tester gift through their buttons, then checks which panels
 * are active, what is saved and which scene loads. Canvases and small canvases exclude each other:
 * opening one kind closes every panel of the other kind. A shop purchase changes db.catStone and
 * db.maxGold, refreshes the gold label and spawns one effect under the matching effect anchor.
 * Scene loads are checked with ActiveScene once the host has run past the load's delay.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LobbyTests : GameTest
{
    [Fact]
    public void LobbyPanelsOpenAndCloseAndTheWorldMapLoadsAfterTheFade()
    {
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        PlayerPrefs.SetInt("Ep1End", 1);
        Lobby();
        UnityHost.Step();
        lobby.OpenSmallCanvas(3);
        lobby.OpenCanvas(2);
        // OpenSmallCanvas(3) was called first, yet after OpenCanvas(2) only canvas 2 is open and
        // no small canvas is.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 7).Where(i => lobby.Canvases[i].activeSelf));
        Assert.DoesNotContain(lobby.SmallCanvases, c => c.activeSelf);
        lobby.OpenSmallCanvas(5);
        Assert.Equal(new[] { 5 }, Enumerable.Range(0, 10).Where(i => lobby.SmallCanvases[i].activeSelf));
        Assert.DoesNotContain(lobby.Canvases, c => c.activeSelf);
        lobby.CloseSmallCanvasNum(5);
        lobby.OpenTown(3);
        Assert.True(lobby.town[3].activeSelf);
        lobby.ClosedTown();
        Assert.False(lobby.town[3].activeSelf);

        lobby.Notgold.SetActive(true);
        // ToShopPlus(1) opens canvas 0 on the gold tab and hides the not-enough-gold notice.
        lobby.ToShopPlus(1);
        Assert.True(lobby.Canvases[0].activeSelf && shop.Gold.activeSelf && !shop.CatStone.activeSelf && !lobby.Notgold.activeSelf);
        lobby.CloseCanvas();
        lobby.CloseTalk();
        Assert.False(lobby.Talk.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("talkPoint"));
        lobby.TalkTo();
        Assert.Equal("http://onesto.re/APP_ID", UnityHost.OpenedURL);
        lobby.StartMap();
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerPlaceEp1"));
        lobby.Notkey.SetActive(true);
        lobby.ClosedKey();
        Assert.False(lobby.Notkey.activeSelf);

        // At 2.4 s the lobby is animating and fading to black, but the scene is still Start;
        // Loading_Ep2_En, chosen by Ep1End and the English flag, has loaded by 2.6 s.
        lobby.ToWorldMapWithLoading();
        UnityHost.Run(2.4f);
        Assert.Equal("Lobby_Move", lobby.LobbyObject.GetComponent<Animator>().state);
        Assert.True(lobby.menuCanvas.alpha <= 0 && lobby.blackCanvas.alpha > 0);
        Assert.Equal("Start", ActiveScene);
        UnityHost.Run(0.2f);
        Assert.Equal("Loading_Ep2_En", ActiveScene);
        Assert.True(System.DateTime.TryParse(PlayerPrefs.GetString("SaveAttTime"), out _));
    }

    [Fact]
    public void LobbyReopensTheBattleMapOfTheLastBattleAndGoesBackToItself()
    {
        // BattleMapOpen with TownBattleID 4 makes the lobby start with town 4 and small canvas 9
        // open and the main menu hidden; the flag is consumed and reads 0 afterwards.
        PlayerPrefs.SetInt("BattleMapOpen", 1);
        PlayerPrefs.SetInt("TownBattleID", 4);
        PlayerPrefs.SetInt("SeletedKorean", 1);
        Lobby();
        UnityHost.Step();
        Assert.True(lobby.town[4].activeSelf && lobby.SmallCanvases[9].activeSelf && !lobby.mainMenu.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("BattleMapOpen"));
        lobby.OpenMenu();
        Assert.True(lobby.mainMenu.activeSelf);
        lobby.ToLobby();
        UnityHost.Step();
        Assert.Equal("Loading_Lobby", ActiveScene);
    }

    [Fact]
    public void TesterGiftsAreGivenOnce()
    {
        Lobby();
        GameObject go = Make("ForAlphaTest", null, false);
        ForAlphaTest alpha = go.AddComponent<ForAlphaTest>();
        alpha.stary = Make("Stary", null, false);
        go.SetActive(true);
        lobby.Canvases[6].SetActive(true);
        UnityHost.Step();
        Assert.True(alpha.stary.activeSelf);
        // Starting from 4 stones, Betatata and csd together leave 21000 gold and 10 stones and
        // hide canvas 6 and stary.
        db.catStone = 4;
        lobby.Betatata();
        alpha.csd();
        Assert.Equal((21000, 10), (db.maxGold, db.catStone));
        Assert.Equal("21000", db.myGold.text);
        Assert.False(lobby.Canvases[6].activeSelf || alpha.stary.activeSelf);
        // A second Betatata with 30 stones changes nothing, and a newly built lobby also hides
        // canvas 6 and stary, so the gift is given once.
        db.catStone = 30;
        lobby.Betatata();
        Assert.Equal(30, db.catStone);

        Object.Destroy(lobby.gameObject);
        Object.Destroy(go);
        UnityHost.Step();
        Lobby();
        lobby.Canvases[6].SetActive(true);
        go = Make("ForAlphaTest", null, false);
        alpha = go.AddComponent<ForAlphaTest>();
        alpha.stary = Make("Stary", null, false);
        go.SetActive(true);
        UnityHost.Step();
        Assert.False(lobby.Canvases[6].activeSelf || alpha.stary.activeSelf);
    }

    [Fact]
    public void ShopExchangesStonesForGoldAndCreditsBoughtGoods()
    {
        Lobby();
        UnityHost.Step();
        shop.OpenGold();
        Assert.True(shop.Gold.activeSelf && !shop.CatStone.activeSelf);
        shop.OpenPerchase(1);
        Assert.True(shop.Purchase[1].activeSelf && !shop.Purchase[0].activeSelf);
        shop.AddCatStone(100);
        Assert.Equal(100, db.catStone);
        Assert.Equal(1, shop.stoneFxPlace.childCount);
        shop.ClosePerchase();
        Assert.False(shop.Purchase[1].activeSelf);

        // Pack 2 takes 30 of the 100 stones and pays 9000 gold; it also sets GoldBuy and logs the
        // achievement call.
        shop.OpenBuyGold(2);
        Assert.True(shop.BuyGoldPan[2].activeSelf);
        shop.BuyGold(2);
        Assert.Equal((70, 9000), (db.catStone, db.maxGold));
        Assert.True(shop.Succes.activeSelf && !shop.BuyGoldPan[2].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("GoldBuy"));
        Assert.Contains("UnlockAchievement achievement : False", UnityHost.Logs);
        shop.AddCatGold(500);
        Assert.Equal(9500, db.maxGold);
        Assert.Equal(1, shop.goldFxPlace.childCount);
        Assert.Equal("9500", db.myGold.text);
    }

    [Fact]
    public void GoldPacksNeedTheirFullStonePrice()
    {
        Lobby();
        UnityHost.Step();
        // Pack 5 is refused with 299 stones and shows the not-enough-stones notice; pack 4 then
        // takes 200 stones for 75000 gold, packs 0 and 3 together take 60 for 18000, and index 9
        // changes nothing.
        db.catStone = 299;
        shop.OpenBuyGold(5);
        shop.BuyGold(5);
        Assert.Equal((299, 0), (db.catStone, db.maxGold));
        Assert.True(lobby.Notstone.activeSelf && !shop.Succes.activeSelf && !shop.BuyGoldPan[5].activeSelf);
        shop.BuyGold(4);
        Assert.Equal((99, 75000), (db.catStone, db.maxGold));
        shop.BuyGold(0);
        shop.BuyGold(3);
        Assert.Equal((39, 93000), (db.catStone, db.maxGold));
        shop.BuyGold(9);
        Assert.Equal((39, 93000), (db.catStone, db.maxGold));
    }
}
