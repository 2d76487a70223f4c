/*
 * Steps the ad sample one frame and clicks six screen points, one frame each. It then presses
 * Escape, loads another scene and destroys the sample, checking the log for the banner and
 * interstitial failures, the ending-ad failure and OnDisable.
 */
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void AdSampleCreatesTheAdsShowsThemFromItsButtonsAndTheEndingAdOnTheBackKey()
    {
        GameObject go = Make("IgawDASampleScene");
        go.AddComponent<IgawDASampleScene>();
        UnityHost.Step();
        Assert.Contains("Start", UnityHost.Logs);

        foreach (var (x, y) in new[] { (150, 50), (450, 50), (150, 350), (450, 350), (150, 650), (450, 650) })
        {
            UnityHost.Click(x, y);
            UnityHost.Step();
        }
        Assert.Contains(UnityHost.Logs, l => l.StartsWith("OnBannerAdReceiveFailed event received."));
        Assert.Contains(UnityHost.Logs, l => l.StartsWith("OnInterstitialReceiveFailed event received."));

        UnityHost.PressKey(KeyCode.Escape);
        UnityHost.Step();
        Assert.Contains("mOnEndingAdFailedToShow", UnityHost.Logs);

        // The sample must outlive the scene load, and OnDisable is expected only after Destroy.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Next");
        UnityHost.Step();
        Assert.True(go);
        Object.Destroy(go);
        UnityHost.Step();
        Assert.Contains("OnDisable", UnityHost.Logs);
    }
}
