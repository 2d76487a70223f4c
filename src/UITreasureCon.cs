/*
 * Shows the treasure dungeon panel that the TreasurePoint key names, 1 to 9 as the boss unlocks
 * store it.
 */
using UnityEngine;

public class UITreasureCon : MonoBehaviour
{
    public GameObject[] dungeon;

    public void OpenDungeon()
    {
        dungeon[PlayerPrefs.GetInt("TreasurePoint")].SetActive(true);
    }
}
