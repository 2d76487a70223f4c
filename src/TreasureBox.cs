/*
 * Spends treasure keys held by DatabaseManager to open chests and boss dungeons in the lobby. Each
 * open method compares dbM.treasureKey with this object's key cost. With too few keys it shows the
 * lobby's Notkey panel; with enough it deducts the cost, saves goods, writes PlayerPrefs flags and
 * refreshes the bonus board. Most boss methods also spawn the GetBoss prefab, set TreasurePoint
 * and open the dungeon view. Start must run first so that every manager reference is filled.
 */
using UnityEngine;

public class TreasureBox : MonoBehaviour {

    LevelControl levCon;
    LobbyControl lobbyControl;
    BonusBoardManager bonusBoardManager;
    UITreasureCon uITreasureCon;
    DatabaseManager dbM;

    public GameObject GetBoss;
    /// <summary>
    /// Key cost for this object; every open method checks it, and all except Milk also deduct it.
    /// </summary>
    public int key;

    /// <summary>
    /// Each set size flag adds its own gold (small 50, midi 100, big 150), so setting small and big
    /// together adds 200.
    /// </summary>
    public bool small;
    public bool midi;
    public bool big;
    // Use this for initialization
    void Start () {
        // Objects are looked up by name, and each one must exist when Start runs, or the
        // GetComponent call on a null result throws.
        levCon = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        bonusBoardManager = GameObject.Find("BonusBoardManager").GetComponent<BonusBoardManager>();
        lobbyControl = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();
        uITreasureCon = GameObject.Find("TreasureCanvas").GetComponent<UITreasureCon>();
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
    }

    void Update() {
        
    }

    public void OpenBox(int num)
    {
        // The two checks exclude each other, so a call either shows Notkey or grants the reward,
        // never both.
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        // With treasureKey 3 and key 2, the chest opens and treasureKey drops to 1.
        if (dbM.treasureKey >= key)
        {
            if (small)
            {
                dbM.maxGold += 50;
                dbM.User_SaveGoods();
            }

            if (midi)
            {
                dbM.maxGold += 100;
                dbM.User_SaveGoods();
            }

            if (big)
            {
                dbM.maxGold += 150;
                dbM.User_SaveGoods();
            }
            // num comes from the caller's button and is stored unchanged as UnLockBonus.
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            // Goods are saved again after the key deduction, so the lower key count persists along
            // with any gold added above.
            dbM.User_SaveGoods();

            bonusBoardManager.CheckBox();
        }
    }

    public void GetBossClose() {
       
    }
    
    /// <summary>
    /// Spawns GetBoss at BossGetPosition's position and rotation and parents it there;
    /// BossGetPosition must exist. Local scale is then set to 1, whatever the parent's scale.
    /// </summary>
    void GetBossOpen() {
        GameObject GetBossPlace = GameObject.Find("BossGetPosition");
        GameObject GetBossInstant = Instantiate(GetBoss, GetBossPlace.transform.position, GetBossPlace.transform.rotation);
        GetBossInstant.transform.SetParent(GetBossPlace.transform);
        GetBossInstant.transform.localScale = new Vector3(1, 1, 1);
    }
    // 각각의 던전 클리어 체크를 위한 Boolean
    public void WhiteDevil(int num) {
        // All boss methods follow this pattern: check keys, spawn the boss, set the boss flag to
        // 1, set TreasurePoint, store num, deduct keys, save, refresh the board and open the
        // dungeon view.
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen();
            PlayerPrefs.SetInt("WhiteDevil", 1);
            // TreasurePoint runs from 1 for WhiteDevil to 9 for Gumiho, and each call overwrites
            // it, so it holds only the latest boss opened.
            PlayerPrefs.SetInt("TreasurePoint", 1);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();

            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }
    public void GreenPong(int num) {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen();
            PlayerPrefs.SetInt("GreenPong", 1);
            PlayerPrefs.SetInt("TreasurePoint", 2);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();

            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }
    public void NyangMas(int num) {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen(); 
            PlayerPrefs.SetInt("NyangMas", 1);
            PlayerPrefs.SetInt("TreasurePoint", 3);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();
            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }

    public void SirNyangMun(int num)
    {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen();
            PlayerPrefs.SetInt("SirNyangMun", 1);
            PlayerPrefs.SetInt("TreasurePoint", 4);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();
            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }

    public void MechaDog(int num)
    {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen();
            PlayerPrefs.SetInt("MechaDog", 1);
            PlayerPrefs.SetInt("TreasurePoint", 5);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();
            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }

    public void MacaronPrincess(int num)
    {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {

            GetBossOpen(); 
            PlayerPrefs.SetInt("MacaronPrincess", 1);
            PlayerPrefs.SetInt("TreasurePoint", 6);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();

            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }
    public void ClockOldMan(int num) {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen(); 
            PlayerPrefs.SetInt("ClockOldMan", 1);
            PlayerPrefs.SetInt("TreasurePoint", 7);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();
            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }
    public void GuardsMan(int num) {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen();
            // GuardsMan also sets the LevelControl field in memory, not just the PlayerPrefs flag.
            levCon.GuardsMan = 1;
            PlayerPrefs.SetInt("GuardsMan", 1);
            PlayerPrefs.SetInt("TreasurePoint", 8);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();
            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }
    public void KingLouis(int num) {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen(); 
            // KingLouis sets no TreasurePoint and does not open the dungeon view, so the previous
            // TreasurePoint stays.
            PlayerPrefs.SetInt("KingLouis", 1);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();
            bonusBoardManager.CheckBox();
        }
    }
    public void Gumiho(int num) {
        if (dbM.treasureKey < key)
        {
            lobbyControl.Notkey.SetActive(true);
        }
        if (dbM.treasureKey >= key)
        {
            GetBossOpen();
            PlayerPrefs.SetInt("Gumiho", 1);
            PlayerPrefs.SetInt("TreasurePoint", 9);
            PlayerPrefs.SetInt("UnLockBonus", num);
            dbM.treasureKey -= key;
            dbM.User_SaveGoods();
            bonusBoardManager.CheckBox();
            uITreasureCon.OpenDungeon();
        }
    }
    public void Milk() {
        // Milk requires treasureKey to be at least key but spends none. With too few keys it does
        // nothing, not even showing Notkey.
        if (dbM.treasureKey >= key)
        {
            levCon.Milk = 1;
            PlayerPrefs.SetInt("Milk", 1);
            dbM.User_SaveGoods();
        }
    }
}
