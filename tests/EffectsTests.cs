/*
 * Tests scene scripts outside battle. Map dragging is clamped to limits, and three map kinds save
 * and restore positions under separate PlayerPrefs keys. Scrollers wrap back to a start, and
 * screen effects fade, hide or destroy themselves on timers. Objects are built inactive with their
 * fields filled before activation, and UnityHost.Touch feeds touches that each Step consumes.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest
{
    [Fact]
    public void MapDragMovesTheMapWithinItsLimitsAndThePositionIsKept()
    {
        // The drag target is built inactive so Speed, Mo and the x and y limits are set before it
        // wakes.
        GameObject map = Make("TheRoot", null, false);
        TestMove drag = map.AddComponent<TestMove>();
        drag.Speed = 0.01f;
        drag.Mo = map;
        drag.minx = -0.5f;
        drag.maxx = 0.5f;
        drag.miny = -1;
        drag.maxy = 1;
        map.AddComponent<PlayerPosition>();
        map.SetActive(true);

        UnityHost.Touch(new Touch { position = new Vector2(500, 500), phase = TouchPhase.Began });
        UnityHost.Step();
        UnityHost.Touch(new Touch { position = new Vector2(470, 500), deltaPosition = new Vector2(-30, 0), phase = TouchPhase.Moved });
        UnityHost.Step();
        UnityHost.Touch(new Touch { position = new Vector2(440, 520), deltaPosition = new Vector2(-30, 20), phase = TouchPhase.Moved });
        UnityHost.Step();
        // After the two moves x must read 0.3, which is 30 pixels times Speed 0.01 in the opposite
        // direction to the finger.
        Assert.Equal(0.3f, map.transform.position.x, 3);
        UnityHost.Touch(new Touch { position = new Vector2(340, 520), deltaPosition = new Vector2(-100, 0), phase = TouchPhase.Moved });
        UnityHost.Step();
        // The next -100 pixels, 1.0 unit, is clamped at maxx 0.5. The 20 pixel upward move shows
        // as y -0.2.
        Assert.Equal(0.5f, map.transform.position.x, 3);
        Assert.Equal(-0.2f, map.transform.position.y, 3);
        // One more frame must store x under "x". A new PlayerPosition object then restores 0.5 on
        // its first frame.
        UnityHost.Step();
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("x"), 3);

        Object.Destroy(map);
        Transform again = Make("Map").AddComponent<PlayerPosition>().transform;
        UnityHost.Step();
        Assert.Equal(0.5f, again.position.x, 3);
    }

    [Fact]
    public void SelectAndTreasureMapsKeepTheirOwnPositions()
    {
        // Select and Treasure positions are stored under xS/yS and xT/yT and leave "x" at its
        // default 0, so each map restores only its own place.
        Transform select = Make("Select").AddComponent<SelectPosition>().transform;
        Transform treasure = Make("Treasure").AddComponent<PlayerPositionTreasure>().transform;
        UnityHost.Step();
        select.position = new Vector3(1, 2, 0);
        treasure.position = new Vector3(3, 4, 0);
        UnityHost.Step();
        Assert.Equal((1f, 2f, 3f, 4f), (PlayerPrefs.GetFloat("xS"), PlayerPrefs.GetFloat("yS"), PlayerPrefs.GetFloat("xT"), PlayerPrefs.GetFloat("yT")));
        Assert.Equal(0f, PlayerPrefs.GetFloat("x"));

        Transform again = Make("Treasure").AddComponent<PlayerPositionTreasure>().transform;
        UnityHost.Step();
        Assert.Equal(new Vector3(3, 4, 0), again.position);
    }

    [Fact]
    public void ScrollersWrapBackToTheirStart()
    {
        GameObject cloud = Make("Cloud", null, false);
        OffsetScroller world = cloud.AddComponent<OffsetScroller>();
        world.speed = -0.5f;
        // The assertions trace the cloud moving -0.5 per step: two steps reach maxMove -1, and the
        // third puts it back at movePosition 2.
        world.maxMove = -1;
        world.movePosition = 2;
        cloud.SetActive(true);
        GameObject banner = Make("Banner", null, false);
        banner.AddComponent<RectTransform>();
        OffsetScroller ui = banner.AddComponent<OffsetScroller>();
        // With ui set, the banner moves its localPosition instead. It starts at movePositionz 5,
        // and at -10 per step it is at -15 after two steps. The third step reaches maxMove -25 and
        // returns it to movePosition 30.
        ui.ui = true;
        ui.speed = -10;
        ui.maxMove = -25;
        ui.movePosition = 30;
        ui.movePositionz = 5;
        banner.SetActive(true);
        // The start x of 5 is applied on activation, before any Step.
        Assert.Equal(5f, banner.transform.localPosition.x);

        UnityHost.Step();
        UnityHost.Step();
        Assert.Equal((-1f, -15f), (cloud.transform.position.x, banner.transform.localPosition.x));
        UnityHost.Step();
        Assert.Equal((2f, 30f), (cloud.transform.position.x, banner.transform.localPosition.x));
    }

    [Fact]
    public void ScreenEffectsFadeHideAndRemoveThemselves()
    {
        GameObject girl = Make("LobbyGirl");
        // The lobby girl stays active until some object is tagged Girl, and within 1.5 seconds
        // after that it is hidden.
        Make("GirlChange").AddComponent<GirlChangeLobby>().Girl = girl;
        GameObject texts = Make("Texts", null, false);
        // Four tips start active, and exactly one is left active after activation, picked with the
        // generator seeded in GameTest.
        texts.AddComponent<RandomText>().randomTxt = Panels(4, true, "Tip");
        texts.SetActive(true);
        Assert.Single(texts.GetComponent<RandomText>().randomTxt, t => t.activeSelf);

        GameObject fader = Make("Fader", null, false);
        ScreenFader screenFader = fader.AddComponent<ScreenFader>();
        CanvasGroup group = fader.AddComponent<CanvasGroup>();
        // canvasGroup is a private instance field, so it is set by reflection before the fader
        // wakes.
        typeof(ScreenFader).GetField("canvasGroup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(screenFader, group);
        fader.SetActive(true);
        GameObject title = Make("AlbumTitle", null, false);
        Effect_Destroy albumEffect = title.AddComponent<Effect_Destroy>();
        // With album set, the title is hidden after 0.5 seconds but kept. Without it, the Hit
        // object is destroyed.
        albumEffect.album = true;
        albumEffect.destroy = 0.5f;
        title.SetActive(true);
        Effect_Destroy hit = Make("Hit").AddComponent<Effect_Destroy>();
        hit.destroy = 0.5f;

        UnityHost.Run(0.6f);
        Assert.True(girl.activeSelf);
        // At 0.6 seconds alpha is between 0.35 and 0.45. By 2.1 seconds it is at or below 0 and
        // the fader object has removed itself.
        Assert.InRange(group.alpha, 0.35f, 0.45f);
        Assert.False(title.activeSelf || (bool)hit);
        Make("Girl").tag = "Girl";
        UnityHost.Run(1.5f);
        Assert.False(girl.activeSelf);
        Assert.True(group.alpha <= 0);
        Assert.False(fader);
        Assert.True(title);
    }
}
