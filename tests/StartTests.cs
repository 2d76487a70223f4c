/*
 * Drives the start-up components (language choice, title, logo, loading screen, old main menu,
 * Android exit and episode moves) and checks the scene each one opens and what it stores. Many
 * scene names follow the stored language flags: English adds _En, Japanese adds _Jp, and Korean
 * adds no suffix. Moves that wait are checked just before and just after their delay with
 * UnityHost.Run.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LanguageChoiceOpensItsTitleAndTheNextStartGoesStraightThere()
    {
        // Each later load of SelectLan rebuilds the component through this hook, so a reload acts
        // like a fresh start with the stored choice.
        UnityHost.SceneLoaded = name => { if (name == "SelectLan") Make("SelectLan").AddComponent<SelectLan>(); };
        SelectLan selectLan = Make("SelectLan").AddComponent<SelectLan>();
        // With no choice stored the scene stays Start.
        UnityHost.Step();
        Assert.Equal("Start", ActiveScene);

        selectLan.SelectEnglish();
        UnityHost.Step();
        Assert.Equal("Title_En", ActiveScene);
        Assert.Equal((0, 1, 0, 1), (PlayerPrefs.GetInt("SeletedKorean"), PlayerPrefs.GetInt("SeletedEnglish"),
            PlayerPrefs.GetInt("SeletedJapanese"), PlayerPrefs.GetInt("Lang")));

        SceneManager.LoadScene("SelectLan");
        // Two steps let the reload and the rebuilt component run; the stored English choice leads
        // straight to Title_En.
        UnityHost.Step();
        UnityHost.Step();
        Assert.Equal("Title_En", ActiveScene);
    }

    /// <summary>
    /// Builds an inactive title with a transparent white fade and one canvas scaler, then activates
    /// it after its fields are set.
    /// </summary>
    TItle Title(out CanvasScaler canvas)
    {
        MainCamera();
        GameObject go = Make("Title", null, false);
        TItle title = go.AddComponent<TItle>();
        title.WhiteCanvas = Make("WhiteCanvas").AddComponent<CanvasGroup>();
        title.WhiteCanvas.alpha = 0;
        canvas = Make("Canvas").AddComponent<CanvasScaler>();
        title.allCanvas = new[] { canvas };
        go.SetActive(true);
        return title;
    }

    [Fact]
    public void TitleFitsANarrowScreenAndSendsARegisteredPlayerToTheLobby()
    {
        UnityHost.SetScreen(600, 1000);
        PlayerPrefs.SetInt("SeletedJapanese", 1);
        PlayerPrefs.SetInt("SavedName", 1);
        TItle title = Title(out CanvasScaler canvas);
        // A 600x1000 screen, taller than wide, makes the scaler match height (1); the next test's
        // screen keeps it at 0.
        Assert.Equal(1f, canvas.matchWidthOrHeight);

        // With SavedName set, the fade is full by 1.2 s while the scene is still Start, and
        // Loading_Lobby_Jp has loaded by 3.3 s.
        title.Lobby();
        UnityHost.Run(1.2f);
        Assert.True(title.WhiteCanvas.alpha >= 1);
        Assert.Equal("Start", ActiveScene);
        UnityHost.Run(2.1f);
        Assert.Equal("Loading_Lobby_Jp", ActiveScene);
    }

    [Fact]
    public void TitleKeepsAWideScreenAndSendsAFirstRunToTheOpening()
    {
        PlayerPrefs.SetInt("SeletedKorean", 1);
        TItle title = Title(out CanvasScaler canvas);
        Assert.Equal(0f, canvas.matchWidthOrHeight);

        title.Lobby();
        // Without SavedName the same wait leads to Opening.
        UnityHost.Run(3.3f);
        Assert.Equal("Opening", ActiveScene);
    }

    [Fact]
    public void LogoOpensTheStoredLanguagesOpeningAfterFourSecondsOrAtOnce()
    {
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        Make("Logo").AddComponent<Logo>();
        // The logo waits about four seconds: still Start at 3.9 s, Opening_En by 4.1 s; ToTitle
        // skips the wait.
        UnityHost.Run(3.9f);
        Assert.Equal("Start", ActiveScene);
        UnityHost.Run(0.2f);
        Assert.Equal("Opening_En", ActiveScene);

        PlayerPrefs.SetInt("SeletedEnglish", 0);
        PlayerPrefs.SetInt("SeletedKorean", 1);
        Make("Logo").AddComponent<Logo>().ToTitle();
        UnityHost.Step();
        Assert.Equal("Opening", ActiveScene);
    }

    [Fact]
    public void LoadingMovesTheSliderAndLetsTheLobbyInAfterTheLoadingTime()
    {
        PlayerPrefs.SetInt("SeletedJapanese", 1);
        // Time.timeScale starts at 0, and the loader sets it back to 1.
        Time.timeScale = 0;
        GameObject go = Make("Loading", null, false);
        Loading loading = go.AddComponent<Loading>();
        loading.lobby = true;
        loading.lodingTime = 3;
        loading.slider = Make("Slider").AddComponent<Slider>();
        go.SetActive(true);

        UnityHost.Run(2f);
        Assert.Equal(1f, Time.timeScale);
        // With lodingTime 3, the slider is near 0.2 at 2 s, and Lobby_Jp has loaded by 3.1 s.
        Assert.InRange(loading.slider.value, 0.19f, 0.21f);
        Assert.Equal("Start", ActiveScene);
        UnityHost.Run(1.1f);
        Assert.Equal("Lobby_Jp", ActiveScene);
    }

    [Fact]
    public void OldMainMenuDeletesTheSavesAndOpensTheGameAndTheStages()
    {
        PlayerPrefs.SetInt("Lang", 1);
        GameObject go = Make("MainMenu", null, false);
        MainMenu menu = go.AddComponent<MainMenu>();
        menu.guiPlacementX1 = 0.1f;
        menu.guiPlacementX2 = 0.1f;
        menu.guiPlacementY1 = 0.1f;
        menu.guiPlacementY2 = 0.3f;
        menu.guiPlacementY3 = 0.5f;
        menu.guiPlacementY4 = 0.7f;
        go.SetActive(true);

        // The first click deletes the saves and stays on Start; the second loads Scene01.
        UnityHost.Click(100, 900);
        UnityHost.Step();
        Assert.Equal(0, PlayerPrefs.GetInt("Lang"));
        Assert.Equal("Start", ActiveScene);
        UnityHost.Click(100, 130);
        UnityHost.Step();
        Assert.Equal("Scene01", ActiveScene);

        Make("Stages").AddComponent<SelectStage>().SelectStage02();
        UnityHost.Step();
        Assert.Equal("StagePlay01", ActiveScene);
    }

    [Fact]
    public void AndroidBackKeyPausesWithTheExitPanelAndQuitStoresTheTime()
    {
        GameObject go = Make("AndroidExit", null, false);
        AndroidExit exit = go.AddComponent<AndroidExit>();
        exit.Exit = Make("Exit", null, false);
        go.SetActive(true);
        // Escape does nothing off Android; on Android it shows the exit panel and sets timescale
        // to 0, and cancel undoes both.
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step();
        Assert.False(exit.Exit.activeSelf);

        UnityHost.SetPlatform(RuntimePlatform.Android);
        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step();
        Assert.True(exit.Exit.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        exit.ApplicationQuitCancle();
        Assert.False(exit.Exit.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        // Quit calls the application quit and stores SaveLastTime as a parsable date.
        exit.ApplicationQuit();
        Assert.True(UnityHost.QuitCalled);
        Assert.True(System.DateTime.TryParse(PlayerPrefs.GetString("SaveLastTime"), out _));
    }

    [Fact]
    public void EpisodeMovesStoreTheirProgressAndOpenTheNextScene()
    {
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        // ToNomalMap loads Loading_Nomal and stores WorldLevel 1 and PlayerPlaceEp2 1.
        Make("ToEp2").AddComponent<ToEp2>().ToNomalMap();
        UnityHost.Step();
        Assert.Equal(("Loading_Nomal", 1, 1), (ActiveScene, PlayerPrefs.GetInt("WorldLevel"), PlayerPrefs.GetInt("PlayerPlaceEp2")));

        // UIEp2End writes 40 under UnlockStageEp240 and 39 under UnlockStageEp239.
        Make("Ep2End").AddComponent<UIEp2End>();
        UnityHost.Step();
        Assert.Equal((40, 39), (PlayerPrefs.GetInt("UnlockStageEp240"), PlayerPrefs.GetInt("UnlockStageEp239")));

        GameObject story = Make("Scenario", null, false);
        Scenario_Script scenario = story.AddComponent<Scenario_Script>();
        scenario.scenarios = Panels(8);
        story.SetActive(true);
        // EndEp1 sets Ep1End and loads WorldMap_Ep2_En.
        scenario.EndEp1();
        UnityHost.Step();
        Assert.Equal(("WorldMap_Ep2_En", 1), (ActiveScene, PlayerPrefs.GetInt("Ep1End")));

        PlayerPrefs.SetInt("Scenario_Ep16", 1);
        // Snum turns the Scenario_Ep16 flag into UnlockStageEp1 6 and clears the flag.
        Make("Scenario").AddComponent<Scenario_Script>().Snum();
        Assert.Equal((6, 0), (PlayerPrefs.GetInt("UnlockStageEp1"), PlayerPrefs.GetInt("Scenario_Ep16")));

        LevelControl().Ending();
        UnityHost.Step();
        Assert.Equal("Epilogue", ActiveScene);
    }
}
