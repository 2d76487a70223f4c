/*
 * Exercises treasure boxes, the bonus board that follows them, and the album viewers.
 * TreasureScene builds the lobby, sets the key count, then adds a board with five Can, Nomal and
 * pressed panels and a treasure canvas with ten dungeon panels. Box adds a box costing a given
 * number of keys. Opening boxes spends db.treasureKey and raises UnLockBonus, which the board
 * mirrors by moving its pressed and Can markers along. Album tests check which images and stories
 * unlock from Ep1End or Ep2End, and how the viewers open and close.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TreasureTests : GameTest
{
    BonusBoardManager board;
    UITreasureCon treasure;

    /// <summary>
    /// key is the number of keys the box costs; GetBoss is the prefab a green box spawns.
    /// </summary>
    TreasureBox Box(int key, bool small = false)
    {
        GameObject go = Make("TreasureBox", null, false);
        TreasureBox box = go.AddComponent<TreasureBox>();
        box.key = key;
        box.small = small;
        box.GetBoss = Prefab("GetBoss");
        go.SetActive(true);
        return box;
    }

    void TreasureScene(int keys)
    {
        Lobby();
        db.treasureKey = keys;
        GameObject go = Make("BonusBoardManager", null, false);
        board = go.AddComponent<BonusBoardManager>();
        board.Can = Panels(5, false, "Can");
        board.Nomal = Panels(5, true, "Nomal");
        board.pressed = Panels(5, false, "Pressed");
        go.SetActive(true);
        go = Make("TreasureCanvas", null, false);
        treasure = go.AddComponent<UITreasureCon>();
        treasure.dungeon = Panels(10, false, "Dungeon");
        go.SetActive(true);
        // GreenPong places its GetBoss clone under this object, which the test later finds by
        // name.
        Make("BossGetPosition");
    }

    [Fact]
    public void TreasureBoxesSpendKeysMoveTheBonusBoardOnAndUnlockBossDungeons()
    {
        TreasureScene(5);
        // With 5 keys the first Can marker shows; with 1 key the board shows Nomal[0] instead.
        Assert.True(board.Can[0].activeSelf && !board.Nomal[0].activeSelf);
        TreasureBox box = Box(2, small: true);
        UnityHost.Step();
        // OpenBox on a 2-key box: 5 → 3 keys, 50 gold and UnLockBonus 1. The board presses step 0,
        // offers step 1 and shows step 2 as plain.
        box.OpenBox(1);
        Assert.Equal((50, 3, 1), (db.maxGold, db.treasureKey, PlayerPrefs.GetInt("UnLockBonus")));
        Assert.True(board.pressed[0].activeSelf && !board.Can[0].activeSelf && board.Can[1].activeSelf && board.Nomal[2].activeSelf);

        // GreenPong spends 2 more keys (3 → 1), saves GreenPong 1, TreasurePoint 2 and UnLockBonus
        // 2, opens dungeon 2 and spawns the boss clone.
        box.GreenPong(2);
        Assert.Equal((1, 1, 2, 2), (db.treasureKey, PlayerPrefs.GetInt("GreenPong"), PlayerPrefs.GetInt("TreasurePoint"), PlayerPrefs.GetInt("UnLockBonus")));
        Assert.True(treasure.dungeon[2].activeSelf && board.pressed[1].activeSelf && board.Can[2].activeSelf);
        Assert.Equal("GetBoss(Clone)", GameObject.Find("BossGetPosition").transform.GetChild(0).name);

        // With 1 key left the 2-key box refuses both WhiteDevil and Milk, showing Notkey and
        // changing nothing; a 1-key box grants the milk.
        box.WhiteDevil(3);
        Assert.True(lobby.Notkey.activeSelf);
        Assert.Equal((1, 2), (db.treasureKey, PlayerPrefs.GetInt("UnLockBonus")));
        box.Milk();
        Assert.Equal(0, level.Milk);
        TreasureBox milkBox = Box(1);
        UnityHost.Step();
        milkBox.Milk();
        Assert.Equal(1, level.Milk);
    }

    [Fact]
    public void MilkFromTheTreasureLightsItsGiftInTheNextLobby()
    {
        TreasureScene(1);
        TreasureBox box = Box(1);
        UnityHost.Step();
        box.Milk();
        // The lobby is reloaded and rebuilt, so the achievement screen reads the saved milk and
        // lights gift 26.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Lobby");
        UnityHost.Step();
        Lobby();
        UnityHost.Step();
        Assert.True(achievement.Select[26].activeSelf);
    }

    [Fact]
    public void BonusBoardWaitsForTwoKeysAndRemembersTheDungeonAndTheCamera()
    {
        TreasureScene(1);
        Assert.True(!board.Can[0].activeSelf && board.Nomal[0].activeSelf);
        // UnlockDungeon saves the chosen dungeon number. CameraMove moves the Milk-tagged object
        // under the target and onto its x of 3.
        board.UnlockDungeon(4);
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockDungeon"));
        GameObject milk = Make("Milk");
        milk.tag = "Milk";
        Transform target = Place("Target", 3);
        board.CameraMove(target.gameObject);
        Assert.Equal(target, milk.transform.parent);
        Assert.Equal(3f, milk.transform.position.x);
    }

    [Fact]
    public void AlbumOpensItsTabsUnlocksByEpisodeAndPlaysAStory()
    {
        // Only Ep1End is set: images unlock up to 41 and stories up to 20, and each album tab
        // hides the others when opened.
        PlayerPrefs.SetInt("Ep1End", 1);
        Lobby();
        GameObject go = Make("Album", null, false);
        UIAlbum album = go.AddComponent<UIAlbum>();
        (album.Images, album.Char, album.Musics, album.Stories) = (Make("Images"), Make("Char"), Make("Musics"), Make("Stories"));
        go.SetActive(true);
        album.OpenStories();
        Assert.True(album.Stories.activeSelf && !album.Images.activeSelf && !album.Char.activeSelf && !album.Musics.activeSelf);
        album.OpenChar();
        Assert.True(album.Char.activeSelf && !album.Stories.activeSelf);

        go = Make("ImageViewer", null, false);
        UIAlbumImageViewer viewer = go.AddComponent<UIAlbumImageViewer>();
        viewer.AllImages = new Image[50];
        viewer.AllImages[43] = Img("Image43");
        viewer.AllImages[43].overrideSprite = new Sprite { name = "Picture43" };
        viewer.Images = Panels(50, false, "Picture");
        viewer.AllButton = Btns(50);
        // All buttons start disabled, so the checks below show exactly which ones start-up
        // enables.
        foreach (Button b in viewer.AllButton) b.interactable = false;
        viewer.ViewBoard = Make("ViewBoard", null, false);
        viewer.ViewPlace = Img("ViewPlace");
        viewer.Stop = Btn("Stop");
        go.SetActive(true);

        go = Make("Story_Button_Off", null, false);
        UIAlbumStory stories = go.AddComponent<UIAlbumStory>();
        stories.storyButton = Btns(30);
        foreach (Button b in stories.storyButton) b.interactable = false;
        stories.storyBoard = Panels(30, false, "StoryBoard");
        stories.storyText = Panels(30, false, "StoryText");
        stories.titles = Panels(2, true, "Title");
        go.SetActive(true);
        UnityHost.Step();
        Assert.True(viewer.AllButton[41].interactable && viewer.Images[41].activeSelf && !viewer.AllButton[42].interactable);
        Assert.True(stories.storyButton[20].interactable && stories.storyText[20].activeSelf && !stories.storyButton[21].interactable);

        // ZoomImage copies the sprite of AllImages[43] into ViewPlace, opens the board and
        // disables Stop; OutImage reverses both.
        viewer.ZoomImage(43);
        Assert.True(viewer.ViewBoard.activeSelf && !viewer.Stop.interactable);
        Assert.Equal("Picture43", viewer.ViewPlace.overrideSprite.name);
        viewer.OutImage();
        Assert.True(!viewer.ViewBoard.activeSelf && viewer.Stop.interactable);

        // Opening story 22 hides titles[1]. The auto album dialogue turns a line after about a
        // second, and at its end closes the board and restores the title without leaving the Start
        // scene.
        stories.StoryBoardOpen(22);
        Assert.True(stories.storyBoard[22].activeSelf && !stories.titles[1].activeSelf);
        GameObject dialogue = Make("StoryDialogue", stories.storyBoard[22], false);
        for (int i = 0; i < 3; i++) Make("Line" + i, dialogue);
        DialogueSystem story = dialogue.AddComponent<DialogueSystem>();
        (story.Auto, story.album, story.maxText, story.textWaitTime) = (true, true, 2, 1);
        story.BackImage = Panels(3, false, "Back");
        story.musics = dialogue.AddComponent<AudioSource>();
        story.AudioClips = new[] { new AudioClip() };
        dialogue.SetActive(true);
        UnityHost.Run(1.05f);
        Assert.True(dialogue.transform.GetChild(1).gameObject.activeSelf);
        UnityHost.Run(1f);
        Assert.True(!stories.storyBoard[22].activeSelf && stories.titles[1].activeSelf);
        Assert.Equal("Start", ActiveScene);
    }

    [Fact]
    public void AlbumOpensEverythingAfterTheSecondEpisodeAndShowsCharactersOnRequest()
    {
        // With Ep2End every image, up to index 49, is shown at start.
        PlayerPrefs.SetInt("Ep2End", 1);
        GameObject go = Make("ImageViewer", null, false);
        UIAlbumImageViewer viewer = go.AddComponent<UIAlbumImageViewer>();
        viewer.Images = Panels(50, false, "Picture");
        viewer.AllButton = Btns(50);
        go.SetActive(true);
        UnityHost.Step();
        Assert.True(viewer.Images[49].activeSelf);

        go = Make("CharViewer", null, false);
        UIAlbumImageViewer chars = go.AddComponent<UIAlbumImageViewer>();
        // A character viewer keeps every picture hidden until ViewChar shows one; ClosedChar hides
        // it again.
        chars.charImage = true;
        chars.Images = Panels(5, false, "CharPicture");
        go.SetActive(true);
        UnityHost.Step();
        Assert.DoesNotContain(chars.Images, i => i.activeSelf);
        chars.ViewChar(3);
        Assert.True(chars.Images[3].activeSelf);
        chars.ClosedChar();
        Assert.False(chars.Images[3].activeSelf);

        GameObject music = Make("MusicPlaying");
        Transform free = Place("FreeSpace", 7);
        ObjectoHere here = Make("Track3").AddComponent<ObjectoHere>();
        here.transform.position = new Vector3(2, 1, 0);
        here.MusicPlaying = music;
        // PlayMusicIcon moves the playing marker under the icon at its position (x 2).
        // BackToFreePlace returns it to FreeSpace at x 7.
        here.PlayMusicIcon();
        Assert.Equal((here.transform, 2f), (music.transform.parent, music.transform.position.x));
        here.BackToFreePlace();
        Assert.Equal((free, 7f), (music.transform.parent, music.transform.position.x));
    }
}
