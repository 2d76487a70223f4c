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
}
