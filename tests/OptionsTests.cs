/*
 * Exercises the option menu, the music bank and the free-reward timers. The option menu reads
 * AudioOption on start and pauses AudioListener when it is 1, and it keeps the two sound buttons'
 * interactable states opposite. Choosing a language rewrites the three language flags and Lang,
 * then loads that language's title. Free rewards count claims in FreeCan and FreeGold and reopen
 * once a ten-hour timer runs out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : GameTest
{
    [Fact]
    public void OptionsKeepTheSoundChoiceAndChangeTheLanguage()
    {
        PlayerPrefs.SetInt("AudioOption", 1);
        // CouponUse 1 disables the coupon button when the menu starts.
        PlayerPrefs.SetInt("CouponUse", 1);
        MusicPlay music = MusicBank();
        GameObject go = Make("Option", null, false);
        UIOptionMenu options = go.AddComponent<UIOptionMenu>();
        options.lobbby = true;
        options.soundPanel = Make("SoundPanel", null, false);
        options.credit = Make("Credit", null, false);
        options.code = Make("Code", null, false);
        options.madeBy = Make("MadeBy", null, false);
        options.lansel = Make("Lansel", null, false);
        options.coupon = Btn("Coupon");
        options.soundOn = Btn("SoundOn");
        options.soundOff = Btn("SoundOff");
        go.SetActive(true);
        UnityHost.Step();
        Assert.True(AudioListener.pause && options.soundOn.interactable && !options.soundOff.interactable);
        Assert.False(options.coupon.interactable);

        // SoundOn stores 0, unpauses audio and starts Track1 on the music bank.
        options.SoundOn();
        Assert.False(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("AudioOption"));
        Assert.True(!options.soundOn.interactable && options.soundOff.interactable);
        Assert.Equal("Track1", music.musics.clip.name);
        options.SoundOff();
        Assert.True(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("AudioOption"));

        options.OpenSound();
        options.OpenCode();
        Assert.True(options.soundPanel.activeSelf && options.code.activeSelf);
        options.CloseSound();
        options.CloseCode();
        Assert.False(options.soundPanel.activeSelf || options.code.activeSelf);
        options.MoveFacebook();
        Assert.Equal("https://www.facebook.com/examplestudio/", UnityHost.OpenedURL);

        options.SelectJapan();
        UnityHost.Step();
        Assert.Equal("Title_Jp", ActiveScene);
        Assert.Equal((0, 0, 1, 1), (PlayerPrefs.GetInt("SeletedKorean"), PlayerPrefs.GetInt("SeletedEnglish"),
            PlayerPrefs.GetInt("SeletedJapanese"), PlayerPrefs.GetInt("Lang")));
    }

    [Fact]
    public void MusicBankPlaysTheScenesTrackAndTheUiSounds()
    {
        PlayerPrefs.SetInt("Scenario_Ep21", 1);
        // With the episode 2 bank and Scenario_Ep21 set, Track13 plays from the start.
        MusicPlay music = MusicBank(ep2: true);
        UnityHost.Step();
        Assert.Equal("Track13", music.musics.clip.name);
        Assert.True(music.musics.isPlaying);
        Assert.False(AudioListener.pause);

        music.PlayUIMusic(3);
        Assert.Equal("Ui3", music.Uisound.clip.name);
        Assert.True(music.Uisound.isPlaying);
        // PlayMusic loops its track; StopMusic stops playback and clears the loop flag by the next
        // step.
        music.PlayMusic(5);
        Assert.Equal("Track5", music.musics.clip.name);
        Assert.True(music.musics.loop);

        music.StopMusic();
        UnityHost.Step();
        Assert.False(music.musics.isPlaying);
        Assert.False(music.musics.loop);
    }

    [Fact]
    public void FreeRewardsGiveFiveEachThenWaitTenHours()
    {
        // FreeGold already stands at its limit of 5, so its button starts disabled while the can
        // button stays on.
        PlayerPrefs.SetInt("FreeGold", 5);
        LevelControl();
        GameObject go = Make("FreeSystem", null, false);
        FreeSystem free = go.AddComponent<FreeSystem>();
        free.freeCan = Btn("FreeCan");
        free.freeGold = Btn("FreeGold");
        go.SetActive(true);
        UnityHost.Step();
        Assert.False(free.freeGold.interactable);
        Assert.True(free.freeCan.interactable);

        // Four claims keep the can button on; the fifth brings FreeCan to 5 and disables it.
        for (int i = 0; i < 4; i++) free.FreeCan();
        Assert.True(free.freeCan.interactable);
        free.FreeCan();
        Assert.False(free.freeCan.interactable);
        Assert.Equal(5, PlayerPrefs.GetInt("FreeCan"));

        UnityHost.Run(10);
        Assert.InRange(PlayerPrefs.GetFloat("FreeCanTimer"), 9.9f, 10.1f);
        // Both timers are set half a second short of 36000 s, ten hours; one more second crosses
        // that mark, which re-enables both buttons and resets both counts to 0.
        PlayerPrefs.SetFloat("FreeCanTimer", 35999.5f);
        PlayerPrefs.SetFloat("FreeGoldTimer", 35999.5f);
        UnityHost.Run(1);
        Assert.True(free.freeCan.interactable && free.freeGold.interactable);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("FreeCan"), PlayerPrefs.GetInt("FreeGold")));
    }
}
