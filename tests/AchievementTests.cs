/*
 * Builds the lobby, adds a gift host with its gift, cat, effect and box, and steps one frame. It
 * then opens the gift, closes achievement 2 and closes the gift. After each step it checks which
 * objects are shown, which animator state played and the stored close count.
 */
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
    [Fact]
    public void GiftHostOpensTheGiftAndClosingItRefreshesTheAchievements()
    {
        // A gift point of 2 is expected to leave entries 1 and 2 selectable after the first frame,
        // entry 0 closed and entry 3 not selectable.
        PlayerPrefs.SetInt("TownGiftPoint", 2);
        Lobby();
        GameObject host = Make("DayControl", null, false);
        host.AddComponent<Animator>();
        DayControl day = host.AddComponent<DayControl>();
        day.gift = Make("Gift", null, false);
        day.Cat = Make("Cat");
        day.SupCatEffect = Make("SupCatEffect", null, false);
        day.giftBox = Make("GiftBox");
        host.SetActive(true);
        UnityHost.Step();
        Assert.True(achievement.Closed[0].activeSelf && !achievement.Select[0].activeSelf);
        Assert.True(achievement.Select[1].activeSelf && achievement.Select[2].activeSelf && !achievement.Select[3].activeSelf);
        Assert.Equal("Lobby_Gift_01", achievement.giftButton.GetComponent<Animator>().state);

        day.GiftOn();
        Assert.True(day.gift.activeSelf && day.SupCatEffect.activeSelf);
        Assert.False(day.giftBox.activeSelf || day.Cat.activeSelf);
        Assert.Equal("Lobby_host_02", host.GetComponent<Animator>().state);

        achievement.CloseAch(2);
        Assert.Equal(2, PlayerPrefs.GetInt("GiftClose2"));
        Assert.True(achievement.Closed[2].activeSelf && !achievement.Select[2].activeSelf);

        day.GiftOff();
        Assert.True(day.giftBox.activeSelf && day.Cat.activeSelf);
        Assert.False(day.gift.activeSelf || day.SupCatEffect.activeSelf);
        Assert.False(achievement.Select[2].activeSelf);
    }
}
