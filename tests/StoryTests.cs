/*
 * Exercises the story flow: a scenario canvas of five story panels, dialogues placed under those
 * panels, and the scene loads, saved flags and music that each kind of dialogue ending leaves
 * behind. Each object is made inactive and only activated after its fields are set, so Unity runs
 * its start-up code with those fields in place. Tests move time with UnityHost.Step and
 * UnityHost.Run and read results from PlayerPrefs, ActiveScene and activeSelf.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    Scenario_Script scenario;
    AdMobManager ads;
    MusicPlay music;

    /// <summary>
    /// Builds the music bank, an ad manager with its popup and the scenario canvas; ep2 sets Ep2
    /// and clears Ep1, and tuto sets Tuto. The five panels are indexed 0 to 4, and the tests use
    /// those indexes as stage numbers.
    /// </summary>
    void StoryScene(bool ep2 = false, bool tuto = false)
    {
        music = MusicBank();
        GameObject go = Make("AdMobManager", null, false);
        ads = go.AddComponent<AdMobManager>();
        ads.popcon = Make("Popcon");
        go.SetActive(true);
        go = Make("Scenario_Canvas", null, false);
        scenario = go.AddComponent<Scenario_Script>();
        scenario.Ep1 = !ep2;
        scenario.Ep2 = ep2;
        scenario.Tuto = tuto;
        scenario.scenarios = Panels(5, false, "Scenario");
        go.SetActive(true);
    }

    // A dialogue of maxText + 1 lines under the given panel, shown when the panel is.
    static DialogueSystem Dialogue(GameObject panel, bool auto = false)
    {
        GameObject go = Make("Dialogue", panel, false);
        DialogueSystem dialogue = go.AddComponent<DialogueSystem>();
        dialogue.Auto = auto;
        dialogue.maxText = 2;
        dialogue.textWaitTime = 1;
        dialogue.AudioClips = new[] { new AudioClip { name = "Cue" } };
        dialogue.audioNum = new[] { 1 };
        dialogue.musics = go.AddComponent<AudioSource>();
        dialogue.BackImage = Panels(3, false, "Back");
        dialogue.blackFader = Make("BlackFader", null, false);
        for (int i = 0; i < 3; i++) Make("Line" + i, go).tag = "Right";
        go.SetActive(true);
        return dialogue;
    }

    /// <summary>
    /// Children are created in order by Dialogue, so child i is line i.
    /// </summary>
    static GameObject Line(DialogueSystem dialogue, int i) { return dialogue.transform.GetChild(i).gameObject; }

    [Fact]
    public void StoryPanelOfTheUnlockedStagePlaysItsDialogueAndClosesForGood()
    {
        PlayerPrefs.SetInt("UnlockStageEp1", 3);
        StoryScene();
        DialogueSystem dialogue = Dialogue(scenario.scenarios[3]);
        dialogue.ep1 = true;
        dialogue.scenarioNumer = 3;
        UnityHost.Step();
        Assert.True(scenario.scenarios[3].activeSelf);
        UnityHost.Step();
        Assert.True(Line(dialogue, 0).activeSelf && !Line(dialogue, 1).activeSelf);

        dialogue.ShowImage();
        Assert.True(Line(dialogue, 1).activeSelf && !Line(dialogue, 0).activeSelf);
        Assert.True(dialogue.BackImage[1].activeSelf);
        Assert.Equal("Cue", dialogue.musics.clip.name);
        dialogue.ShowImage();
        Assert.True(Line(dialogue, 2).activeSelf && !Line(dialogue, 1).activeSelf);

        // Going past the last line saves Scenario_Ep13 as 1, closes the panel and switches the
        // music bank to a looping Track12.
        dialogue.ShowImage();
        Assert.Equal(1, PlayerPrefs.GetInt("Scenario_Ep13"));
        Assert.False(scenario.scenarios[3].activeSelf);
        Assert.Equal("Track12", music.musics.clip.name);
        Assert.True(music.musics.loop);
    }

    [Fact]
    public void StoryPanelsFollowTheSeenFlagOfEachStage()
    {
        PlayerPrefs.SetInt("UnlockStageEp2", 2);
        // Stage 2 is already marked as seen, so even a panel opened by hand is closed on the first
        // frame.
        PlayerPrefs.SetInt("Scenario_Ep22", 1);
        StoryScene(ep2: true);
        scenario.scenarios[2].SetActive(true);
        UnityHost.Step();
        Assert.False(scenario.scenarios[2].activeSelf);

        // CloseScenariosEp2 saves Scenario_Ep2 plus the stage number and hides every panel, after
        // which OpenScenarioEp2(4) keeps the panel shut. The Ep1 calls use their own Scenario_Ep1
        // key, so panel 4 opens again through them.
        scenario.OpenScenarioEp2(4);
        Assert.True(scenario.scenarios[4].activeSelf);
        scenario.CloseScenariosEp2(4);
        Assert.Equal(1, PlayerPrefs.GetInt("Scenario_Ep24"));
        Assert.DoesNotContain(scenario.scenarios, s => s.activeSelf);
        scenario.OpenScenarioEp2(4);
        Assert.False(scenario.scenarios[4].activeSelf);
        scenario.OpenScenario(4);
        Assert.True(scenario.scenarios[4].activeSelf);
        scenario.CloseScenarios(4);
        Assert.Equal(1, PlayerPrefs.GetInt("Scenario_Ep14"));
    }

    [Fact]
    public void TutorialShowsItsOnePanelAndGoesOnToTheTutorialLobby()
    {
        PlayerPrefs.SetInt("UnlockStageEp1", 3);
        // SeletedEnglish selects the _En suffix expected in the tutorial lobby scene name.
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        StoryScene(tuto: true);
        DialogueSystem dialogue = Dialogue(scenario.scenarios[1]);
        UnityHost.Step();
        Assert.True(scenario.scenarios[1].activeSelf);
        // In tutorial mode only panel 1 opens, even though UnlockStageEp1 of 3 would otherwise
        // open panel 3.
        Assert.False(scenario.scenarios[3].activeSelf);
        dialogue.Lobby();
        UnityHost.Step();
        Assert.Equal("Tuto_Lobby_En", ActiveScene);
    }

    /// <summary>
    /// One Step starts the dialogue, three ShowImage calls read past its three lines, and a final
    /// Step lets the requested scene load take effect.
    /// </summary>
    void ReadToTheEnd(DialogueSystem dialogue)
    {
        UnityHost.Step();
        for (int i = 0; i < 3; i++) dialogue.ShowImage();
        UnityHost.Step();
    }

    [Fact]
    public void DialogueEndsEachModeInItsOwnWay()
    {
        // StoryScene is rebuilt for each case, so scenario and ads always refer to the current
        // case. Expected results: ep1End loads Loading_Ep2_Jp and sets Ep1End and UnlockStageEp2;
        // epil loads Epilogue_Jp and sets Ep2End and Milk.
        PlayerPrefs.SetInt("SeletedJapanese", 1);
        StoryScene();
        DialogueSystem dialogue = Dialogue(Make("Panel"));
        dialogue.ep1End = true;
        ReadToTheEnd(dialogue);
        Assert.Equal(("Loading_Ep2_Jp", 1, 1), (ActiveScene, PlayerPrefs.GetInt("Ep1End"), PlayerPrefs.GetInt("UnlockStageEp2")));

        StoryScene();
        dialogue = Dialogue(Make("Panel"));
        dialogue.epil = true;
        ReadToTheEnd(dialogue);
        Assert.Equal(("Epilogue_Jp", 1, 1), (ActiveScene, PlayerPrefs.GetInt("Ep2End"), PlayerPrefs.GetInt("Milk")));

        // DeleteAll drops the Japanese choice and the flags saved above, so the ending case runs
        // with only Korean and lobby ads set.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("SeletedKorean", 1);
        PlayerPrefs.SetInt("LobbyAdsTrue", 1);
        StoryScene();
        dialogue = Dialogue(Make("Panel"));
        dialogue.ending = true;
        ReadToTheEnd(dialogue);
        // The ending first shows the black fader and the ad popup. The Ending scene, with no
        // language suffix, loads only after two more seconds.
        Assert.True(dialogue.blackFader.activeSelf);
        Assert.True(ads.popcon.activeSelf);
        UnityHost.Run(2f);
        Assert.Equal(("Ending", 1), (ActiveScene, PlayerPrefs.GetInt("Ep2End")));
    }

    [Fact]
    public void EpilogueHidesThePopupAdUnlessLobbyAdsAreOn()
    {
        PlayerPrefs.SetInt("SeletedKorean", 1);
        StoryScene();
        DialogueSystem dialogue = Dialogue(Make("Panel"));
        dialogue.epil = true;
        UnityHost.Step();
        for (int i = 0; i < 3; i++) dialogue.ShowImage();
        // Without LobbyAdsTrue the popup stays hidden when the epilogue ends.
        Assert.False(ads.popcon.activeSelf);
    }

    [Fact]
    public void AutoDialogueTurnsItsLinesAndEndsInTheTutorialLobbyOrAfterTheEnding()
    {
        PlayerPrefs.SetInt("SeletedEnglish", 1);
        DialogueSystem dialogue = Dialogue(Make("Panel"), auto: true);
        UnityHost.Run(1.05f);
        Assert.True(Line(dialogue, 1).activeSelf && !Line(dialogue, 0).activeSelf && dialogue.BackImage[1].activeSelf);
        Assert.Equal("Start", ActiveScene);
        UnityHost.Run(1f);
        Assert.Equal("Tuto_Lobby_En", ActiveScene);

        dialogue = Dialogue(Make("Panel"), auto: true);
        // With ending set, the auto dialogue instead loads Loading_Lobby_En and saves
        // Scenario_Ep216 as 1.
        dialogue.ending = true;
        UnityHost.Run(2.05f);
        Assert.Equal(("Loading_Lobby_En", 1), (ActiveScene, PlayerPrefs.GetInt("Scenario_Ep216")));
    }
}
