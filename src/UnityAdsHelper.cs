/*
 * Shows a rewarded Unity Ads video; when it was watched to the end, the player gets one can.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsHelper : MonoBehaviour
{
    public string rewardedPlacementId = "rewardedVideo";

    public void ShowRewardedAdCan()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResultCan;
        Advertisement.Show(rewardedPlacementId, options);
    }

    void HandleShowResultCan(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            DatabaseManager dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
            dbM.catCanLive += 1;
            dbM.User_SaveGoods();
        }
    }
}
