/*
 * Reports the achievement whose id is set in the Inspector as complete to the game service.
 */
using UnityEngine;

public class GoogleLeaderBoard : MonoBehaviour
{
    public string achievementId;

    public void UnlockAchievement()
    {
        Social.ReportProgress(achievementId, 100.0, (bool success) =>
        {
            Debug.Log("UnlockAchievement " + achievementId + " : " + success);
        });
    }
}
