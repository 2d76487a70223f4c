using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LanguageChoiceOpensItsTitleAndTheNextStartGoesStraightThere()
    {
        UnityHost.SceneLoaded = name => { if (name == "SelectLan") Make("SelectLan").AddComponent<SelectLan>(); };
        SelectLan selectLan = Make("SelectLan").AddComponent<SelectLan>();
        UnityHost.Step();
        Assert.Equal("Start", ActiveScene);

        selectLan.SelectEnglish();
        UnityHost.Step();
        Assert.Equal("Title_En", ActiveScene);
        Assert.Equal((0, 1, 0, 1), (PlayerPrefs.GetInt("SeletedKorean"), PlayerPrefs.GetInt("SeletedEnglish"),
            PlayerPrefs.GetInt("SeletedJapanese"), PlayerPrefs.GetInt("Lang")));

        SceneManager.LoadScene("SelectLan");
        UnityHost.Step();
        UnityHost.Step();
        Assert.Equal("Title_En", ActiveScene);
    }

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
        Assert.Equal(1f, canvas.matchWidthOrHeight);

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
        UnityHost.Run(3.3f);
        Assert.Equal("Opening", ActiveScene);
    }
}
