/*
 * Shows the stary panel only on the first run, tracked by the AlphaStart PlayerPrefs key; csd
 * grants gold and hides the panel.
 */
using UnityEngine;

public class ForAlphaTest : MonoBehaviour
{
    public GameObject stary;
    DatabaseManager dbM;
    // Start is called before the first frame update
    void Start()
    {
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();

        if (PlayerPrefs.GetInt("AlphaStart") == 0) 
        {
            stary.SetActive(true);
            PlayerPrefs.SetInt("AlphaStart", 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Adds 12000 to maxGold, refreshes the goods display and saves before hiding the panel.
    /// </summary>
    public void csd()
    {
        dbM.maxGold += 12000;
        dbM.GoodsText();
        dbM.User_SaveGoods();
        stary.SetActive(false);
    }
}
