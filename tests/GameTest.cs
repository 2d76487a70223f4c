/*
 * Forms the base for every test. The constructor resets the engine host and seeds Random, and
 * Dispose stops the server if one was started and fails on any error the engine recorded. The
 * helpers build objects inactive, fill the fields the game scripts read, and then activate them,
 * so Awake and OnEnable see complete objects. Server starts on first read, and Database reads it,
 * so database tests always have a loopback server. Lobby builds on LevelControl and Database and
 * keeps the created components in protected fields for the tests.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty scene with no saves and builds the objects its job looks up, as the
// Inspector would set them. A test fails if the engine reported an exception.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Created only when Server is first read, and disposed in Dispose.
    /// </summary>
    GameServer server;
    protected LevelControl level;
    protected DatabaseManager db;
    protected LobbyControl lobby;
    protected Achievement achievement;
    protected UIShop shop;

    protected GameTest()
    {
        UnityHost.Reset();
        // Seed 7 makes random rolls, such as tip choice and critical hit damage, repeat on every
        // run.
        UnityEngine.Random.InitState(7);
    }

    public virtual void Dispose()
    {
        server?.Dispose();
        // The failure message lists every recorded error, one per line.
        Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors.Select(e => e.ToString())));
    }

    // The game server's stand-in on a free loopback port; it takes the coupon GIFT.
    protected GameServer Server
    {
        get
        {
            if (server != null) return server;
            // Binding to port 0 lets the system pick a free loopback port. It is read and
            // released, then handed to GameServer together with the coupon code "GIFT".
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return server = new GameServer(port, "GIFT").Start();
        }
    }

    protected static string ActiveScene { get { return SceneManager.GetActiveScene().name; } }

    // The coroutines still running on a behaviour, read from the engine stand-in's list.
    protected static int Running(MonoBehaviour owner)
    {
        const BindingFlags inside = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        // The static non-public "coroutines" field of UnityEngine.Engine is read through
        // reflection. A coroutine is counted when its private owner is this behaviour and its done
        // flag is false.
        var all = (System.Collections.IEnumerable)typeof(GameObject).Assembly.GetType("UnityEngine.Engine").GetField("coroutines", inside).GetValue(null);
        return all.Cast<Coroutine>().Count(co => typeof(Coroutine).GetField("owner", inside).GetValue(co) == owner && !(bool)typeof(Coroutine).GetField("done", inside).GetValue(co));
    }

    protected static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        // The object starts at the origin. Passing active false lets callers add components and
        // set fields before Awake and OnEnable run.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    protected static Text Label(string name = "Text", GameObject parent = null) { return Make(name, parent).AddComponent<Text>(); }
    protected static Button Btn(string name = "Button") { return Make(name).AddComponent<Button>(); }
    protected static Image Img(string name = "Image") { return Make(name).AddComponent<Image>(); }
    protected static Transform Place(string name = "Place", float x = 0) { var t = Make(name).transform; t.position = new Vector3(x, 0, 0); return t; }
    /// <summary>
    /// Names carry the index, so Panels(2, true, "Tip") makes Tip0 and Tip1.
    /// </summary>
    protected static GameObject[] Panels(int count, bool active = false, string name = "Panel") { return Enumerable.Range(0, count).Select(i => Make(name + i, null, active)).ToArray(); }
    protected static Button[] Btns(int count) { return Enumerable.Range(0, count).Select(i => Btn("Button" + i)).ToArray(); }
    protected static Text[] Labels(int count) { return Enumerable.Range(0, count).Select(i => Label("Text" + i)).ToArray(); }
    /// <summary>
    /// The i-th place is put at x = i, so Places(3) gives x 0, 1 and 2.
    /// </summary>
    protected static Transform[] Places(int count) { return Enumerable.Range(0, count).Select(i => Place("Place" + i, i)).ToArray(); }

    protected static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject prefab = UnityHost.Prefab(name);
        // The tag defaults to "Untagged" unless given.
        prefab.tag = tag;
        return prefab;
    }

    protected static GameObject[] Prefabs(int count, string name = "Prefab") { return Enumerable.Range(0, count).Select(i => Prefab(name + i)).ToArray(); }

    protected static Camera MainCamera()
    {
        GameObject go = Make("Main Camera");
        // The MainCamera tag is what Camera.main looks up.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    protected LevelControl LevelControl()
    {
        // A main camera is made first. girlsTreasure gets 160 slots and allCanvas is empty, and
        // activation comes after these are set.
        MainCamera();
        GameObject go = Make("LevelControl", null, false);
        level = go.AddComponent<LevelControl>();
        level.girlsTreasure = new int[160];
        level.allCanvas = new CanvasScaler[0];
        level.GetCan = Make("GetCan");
        go.SetActive(true);
        return level;
    }

    // The scene's music and UI sounds, tracks named Track0 to Track13 and Ui0 to Ui12.
    protected static MusicPlay MusicBank(bool ep2 = false, bool lobby = false)
    {
        GameObject bank = Make("MusicBank", null, false);
        MusicPlay music = bank.AddComponent<MusicPlay>();
        music.ep2 = ep2;
        music.lobby = lobby;
        music.musics = Make("Music").AddComponent<AudioSource>();
        music.Uisound = Make("UiSound").AddComponent<AudioSource>();
        // These counts give valid clip indexes 0 to 13 and 0 to 12.
        music.AudioClips = Enumerable.Range(0, 14).Select(i => new AudioClip { name = "Track" + i }).ToArray();
        music.UiAudioClips = Enumerable.Range(0, 13).Select(i => new AudioClip { name = "Ui" + i }).ToArray();
        bank.SetActive(true);
        return music;
    }

    // A list whose hidden first child is the row that the game clones for each line of an answer.
    protected static Transform Lister(string name, int fields)
    {
        GameObject list = Make(name);
        list.AddComponent<RectTransform>();
        // The inactive row has `fields` Text children named Field0 onward.
        GameObject row = Make("Row", list, false);
        for (int i = 0; i < fields; i++) Label("Field" + i, row);
        return list.transform;
    }

    protected DatabaseManager Database(bool ingame = false)
    {
        GameObject go = Make("DatabaseManager", null, false);
        db = go.AddComponent<DatabaseManager>();
        // Reading Server here starts the loopback server if it isn't running yet.
        db.serverAddress = Server.Address;
        db.ingame = ingame;
        db.myGold = Label("Gold");
        db.myCatStone = Label("Stone");
        db.myKey = Label("Key");
        db.myCan = Label("Can");
        db.set_result = Label("Result");
        db.set_username = Make("UserName").AddComponent<InputField>();
        db.successName = Make("SuccessName", null, false);
        db.failName = Make("FailName", null, false);
        db.tutoButton = Panels(2, true, "TutoButton");
        // The user list rows hold 7 text fields, and the all-users and top lists hold 3 each.
        db.userLister = Lister("UserLister", 7);
        db.userAll = Lister("UserAll", 3);
        db.userTop = Lister("UserTop", 3);
        db.reLoad = Label("Rank");
        db.set_userCoupon = Make("Coupon").AddComponent<InputField>();
        db.couponbutton = Btn("CouponButton");
        db.couponWindow = Make("CouponWindow");
        go.SetActive(true);
        return db;
    }

    // The lobby's shared objects: LevelControl, DatabaseManager, the ad and game-service helpers,
    // the shop, and LobbyControl with its Achievement.
    protected LobbyControl Lobby()
    {
        // LevelControl and Database come first, so level and db are set and the server is running
        // before the shop and lobby objects wake.
        LevelControl();
        Database();
        Make("GoogleLeaderBoard").AddComponent<GoogleLeaderBoard>().achievementId = "achievement";
        Make("UnityAdsHelper").AddComponent<UnityAdsHelper>();

        GameObject shopObject = Make("UIShop", null, false);
        shop = shopObject.AddComponent<UIShop>();
        shop.CatStone = Make("CatStoneTab");
        shop.Gold = Make("GoldTab", null, false);
        shop.Purchase = Panels(3, false, "Purchase");
        shop.BuyGoldPan = Panels(6, false, "BuyGold");
        shop.Succes = Make("Succes", null, false);
        shop.goldFx = Prefab("GoldFx");
        shop.stoneFx = Prefab("StoneFx");
        shop.goldFxPlace = Place("GoldFxPlace");
        shop.stoneFxPlace = Place("StoneFxPlace");
        shopObject.SetActive(true);

        GameObject control = Make("LobbyControl", null, false);
        lobby = control.AddComponent<LobbyControl>();
        lobby.Canvases = Panels(7, false, "Canvas");
        lobby.town = Panels(12, false, "Town");
        lobby.SmallCanvases = Panels(10, false, "SmallCanvas");
        lobby.menuCanvas = Make("MenuCanvas").AddComponent<CanvasGroup>();
        lobby.blackCanvas = Make("BlackCanvas").AddComponent<CanvasGroup>();
        // The black overlay starts fully transparent.
        lobby.blackCanvas.alpha = 0;
        lobby.LobbyObject = Make("LobbyObject");
        lobby.LobbyObject.AddComponent<Animator>();
        lobby.Notkey = Make("Notkey", null, false);
        lobby.Notstone = Make("Notstone", null, false);
        lobby.Notgold = Make("Notgold", null, false);
        lobby.Notcan = Make("Notcan", null, false);
        lobby.NotItem = Make("NotItem", null, false);
        lobby.Talk = Make("Talk");
        lobby.mainMenu = Make("MainMenu");
        // Achievement sits on the still-inactive LobbyControl object, so both wake together on
        // SetActive(true). Each of its three panel sets holds 27 entries.
        achievement = control.AddComponent<Achievement>();
        achievement.Nomal = Panels(27, false, "Nomal");
        achievement.Select = Panels(27, false, "Select");
        achievement.Closed = Panels(27, false, "Closed");
        achievement.giftButton = Make("GiftButton");
        achievement.giftButton.AddComponent<Animator>();
        control.SetActive(true);
        return lobby;
    }

    // The player registered on the server stand-in and stored as the game stores it.
    protected void Registered(string name)
    {
        db.set_username.text = name;
        // A single Step must be enough for registration to store the name under UserName.
        db.User_Register();
        UnityHost.Step();
        Assert.Equal(name, PlayerPrefs.GetString("UserName"));
    }

    // SpawnPlayers as the lobby holds it: the cats and girls placed in the scene, training,
    // rest and adventure panels.
    protected SpawnPlayers LobbyPlayers()
    {
        GameObject go = Make("SpawnPlayers", null, false);
        SpawnPlayers players = go.AddComponent<SpawnPlayers>();
        // Ten cats, ten map cats, four girls and three spawn places per group fill the scene's
        // slots.
        players.character = Panels(10, true, "Cat");
        players.battlMapChar = Panels(10, true, "MapCat");
        players.playerSpawnPlace = Places(3);
        players.playerSpPositon = Places(3);
        players.battlMapSpawnPlace = Places(3);
        players.girls = Panels(4, true, "Girl");
        players.girlsBuff = Panels(4, true, "BuffGirl");
        players.girlSpawnPlace = Place("GirlPlace");
        players.restCat = Panels(10, false, "RestCat");
        players.helpCat = Panels(10, false, "HelpCat");
        players.playerSpawnRestGold = Places(3);
        players.playerSpawnPlaceRestAds = Places(3);
        players.playerSpawnPlaceRestStone = Places(3);
        players.soldier = new[] { Prefab("Soldier") };
        players.soldierSpawnPlace = Places(2);
        players.traingButton = Panels(6, true, "Training");
        players.traingButtonNow = Panels(6, false, "TrainingNow");
        players.trainingTime = Labels(4);
        players.soldierUpButton = Btns(3);
        players.closedTraining = Panels(3, false, "ClosedTraining");
        players.soldierLv_t = Label("SoldierLv");
        players.soldierHp_t = Label("SoldierHp");
        players.soldierAt_t = Label("SoldierAt");
        players.soldierDf_t = Label("SoldierDf");
        players.atNow = Label("AtNow");
        players.atUp = Label("AtUp");
        players.dfNow = Label("DfNow");
        players.dfUp = Label("DfUp");
        players.hpNow = Label("HpNow");
        players.hpUp = Label("HpUp");
        players.priceAt = Label("PriceAt");
        players.priceDf = Label("PriceDf");
        players.priceHp = Label("PriceHp");
        players.levels = Label("Levels");
        players.expGage = Img("ExpGage");
        players.av01_Button = Btn("Adventure1");
        players.av02_Button = Btn("Adventure2");
        players.av03_Button = Btn("Adventure3");
        players.av04_Button = Btn("Adventure4");
        players.adventureStart = Panels(8, false, "AdventureStart");
        players.adventureLevelTx = Label("AdventureLevel");
        players.avExpTx = Label("AdventureExp");
        players.avMaxExpTx = Label("AdventureMaxExp");
        players.adventureTime = Labels(4);
        players.adventureItemA = Prefabs(3, "ItemA");
        players.adventureItemB = Prefabs(3, "ItemB");
        players.adventureItemC = Prefabs(3, "ItemC");
        players.adventureItemD = Prefabs(3, "ItemD");
        players.avItemLock = Panels(3, true, "ItemLock");
        players.itemPlace = Places(12);
        players.traEffect = Prefab("TrainingEffect");
        players.resEffect = Prefab("RestEffect");
        players.levelupEff = Prefab("LevelUpEffect");
        players.openPlaceAd = Prefab("OpenPlaceEffect");
        players.traEffectPlace = Make("TrainingEffectPlace");
        players.armyEffectPlace = Make("ArmyEffectPlace");
        players.levelupPlace = Make("LevelUpPlace");
        players.openPlaceAdPlace = Make("OpenPlaceEffectPlace");
        players.adventure_Result = Make("AdventureResult", null, false);
        players.adventure_Result_set = Panels(4, false, "AdventureResultSet");
        players.adventure_Result_G = Make("AdventureResultG", null, false);
        // Activated last, so SpawnPlayers wakes with every field filled.
        go.SetActive(true);
        return players;
    }
}
