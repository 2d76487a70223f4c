/*
 * Holds the per-level game state and turns relic unlocks saved in PlayerPrefs into lasting stat
 * bonuses. Awake sets the frame rate, loads the Milk value and switches the canvas scalers to
 * height matching on some portrait ratios. Start then runs GirlStatus, which does three things: it
 * reads heal and MP, copies the UnlockRelics keys into girlsTreasure, and adds each unlocked
 * relic's bonus to the stored totals once, guarded by a GirlTreasure flag for each index. The
 * cheat methods only write PlayerPrefs, so the relics they unlock pay out on the next GirlStatus
 * call.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour {


    /// <summary>
    /// 아이템 관계
    /// </summary>


    public int[] girlsTreasure;
    /// <summary>
    /// Loaded from the GirlMaxMp key and raised to at least 100. Unlike girlMaxMP, relic bonuses do
    /// not raise it.
    /// </summary>
    public int girlMP;
    /// <summary>
    /// Starts equal to girlMP and is reloaded from GirlMaxMp after every MP bonus, so it includes
    /// bonuses granted during the current GirlStatus call.
    /// </summary>
    public int girlMaxMP;
    /// <summary>
    /// Mirrors the GirlHeal key, raised to at least 20 and reloaded after each heal bonus.
    /// </summary>
    public int girlHeal;




    public int curScore;
    public int totalScore;
    public int addExp;
    public int addGold;

    public int petGold;
    public int petExp;

    public int boardPoint;


    public int stageLevel;

    public int WhiteDevil;
    public int GreenPong;
    public int NyangMas;
    public int SirNyangMun;
    public int MechaDog;
    public int MacaronPrincess;
    public int ClockOldMan;
    public int GuardsMan;
    public int KingLouis;
    public int Gumiho;
    public int Milk;

    public int AdSkip;


    bool bPaused;
    void Awake()
    {
        // Asks Unity for up to 300 frames per second; the real rate still depends on the platform
        // and vSync.
        Application.targetFrameRate = 300;
        // GetInt returns 0 for a missing key, so Milk stays 0 until the key has been saved.
        Milk = PlayerPrefs.GetInt("Milk");
        // 비율 맞춰지는 코드

        if (Camera.main.aspect == 0.5625f || Camera.main.aspect == 0.6f || Camera.main.aspect == 0.625f) { // 16:9 , 16:10
            // The comparison is exact, so only aspects equal as floats to 0.5625 (9:16), 0.6 or
            // 0.625 (10:16) match. Other ratios keep each scaler's inspector setting.
            for (int i = 0; i < allCanvas.Length; i++) {

                // A value of 1 makes the CanvasScaler scale by screen height alone, so a 1080x1920
                // screen fits the UI to its 1920 height whatever the width.
                allCanvas[i].matchWidthOrHeight = 1.0f;
            }
        }
    }
    void Start () {
        // Runs after Awake, so the stats are rebuilt each time this object starts in a scene.
        GirlStatus();


    }
    /// <summary>
    /// Panel hidden by CloseGetCan.
    /// </summary>
    public GameObject GetCan;
    /// <summary>
    /// Must be assigned in the inspector before Awake runs, because Awake loops over it.
    /// </summary>
    public CanvasScaler[] allCanvas;
    public CanvasGroup WhiteCanvas;

    public void GirlStatus() {


        // 처음 시작은 치료 슬롯의 경우 항상 20 기본값부터 시작한다

        girlHeal = PlayerPrefs.GetInt("GirlHeal");

        // GetInt returns 0 for a missing key, so a new save lands here and stores 20. Any stored
        // value under 20 is raised the same way.
        if (girlHeal < 20) {
            girlHeal = 20;
            PlayerPrefs.SetInt("GirlHeal", 20);
        }

        //마찬가지로 마법은 100

        girlMP = PlayerPrefs.GetInt("GirlMaxMp");

        // The same rule for MP: a missing key or a value under 100 becomes 100 and is saved.
        if (girlMP < 100) {
            girlMP = 100;
            PlayerPrefs.SetInt("GirlMaxMp", 100);
        }
        girlMaxMP = girlMP;

        //유물 수량을 확인합니당

        for (int i = 0; i < girlsTreasure.Length; i++) {
            // A stored value other than 0 or 1 leaves the element as it was.
            if (PlayerPrefs.GetInt("UnlockRelics" + i) == 1) {
                girlsTreasure[i] = 1;
            }
            if (PlayerPrefs.GetInt("UnlockRelics" + i) == 0) {
                girlsTreasure[i] = 0;
            }

        }
        //여기 상점 순서대로 입니당

        //회복
        for (int i = 0; i < 9; i++) {
            // Every relic block below follows this pattern. The bonus is added only when the relic
            // is unlocked and its GirlTreasure flag is still 0, then the flag is set, so repeat
            // calls never add it twice. For example, relic 3 unlocked with GirlMaxMp at 100 gives
            // 104 and sets GirlTreasure3 to 1; the next call skips it.
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("GirlMaxMp", PlayerPrefs.GetInt("GirlMaxMp") + 4);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
                // Reloading keeps girlMaxMP equal to the saved total after each grant.
                girlMaxMP = PlayerPrefs.GetInt("GirlMaxMp");
            }
        }
        // Relics 48 to 53 give the same +4 MP as relics 0 to 8.
        for (int i = 48; i < 54; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("GirlMaxMp", PlayerPrefs.GetInt("GirlMaxMp") + 4);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
                girlMaxMP = PlayerPrefs.GetInt("GirlMaxMp");
            }
        }



        for (int i = 9; i < 24; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 9 to 23 give +5 heal each; starting from the default 20 with all fifteen
                // unlocked, heal reaches 95.
                PlayerPrefs.SetInt("GirlHeal", PlayerPrefs.GetInt("GirlHeal") + 5);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
                girlHeal = PlayerPrefs.GetInt("GirlHeal");
            }
        }
        //병사1

        //공격
        for (int i = 24; i < 27; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Only the stored PoAtt key changes; no field of this class holds it.
                PlayerPrefs.SetInt("PoAtt", PlayerPrefs.GetInt("PoAtt") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        for (int i = 99; i < 102; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("PoAtt", PlayerPrefs.GetInt("PoAtt") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        //체력
        for (int i = 27; i < 30; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Each relic adds +5; relics 27–29 and 102–104 together can add 30.
                PlayerPrefs.SetInt("PoHp", PlayerPrefs.GetInt("PoHp") + 5);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        for (int i = 102; i < 105; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("PoHp", PlayerPrefs.GetInt("PoHp") + 5);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        //방어
        for (int i = 30; i < 33; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("PoDf", PlayerPrefs.GetInt("PoDf") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        for (int i = 105; i < 108; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("PoDf", PlayerPrefs.GetInt("PoDf") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }

        for (int i = 33; i < 48; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // The critical rate is a float key. Relics 33–47 add 0.1 each, about 1.5 in all,
                // with float rounding.
                PlayerPrefs.SetFloat("GMcritical", PlayerPrefs.GetFloat("GMcritical") + 0.1f);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        // 크리율 추가
        for (int i = 119; i < 124; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 119–123 add five more steps, for a possible total of about 2.0.
                PlayerPrefs.SetFloat("GMcritical", PlayerPrefs.GetFloat("GMcritical") + 0.1f);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }

        //기사단//
        //기사단 공격력
        for (int i = 57; i < 60; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 57–59 and 96–98 each raise SoAtt by 1.
                PlayerPrefs.SetInt("SoAtt", PlayerPrefs.GetInt("SoAtt") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        for (int i = 96; i < 99; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("SoAtt", PlayerPrefs.GetInt("SoAtt") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        //기사단 체력
        for (int i = 54; i < 57; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 54–56 and 93–95 each add +10 to SoHp.
                PlayerPrefs.SetInt("SoHp", PlayerPrefs.GetInt("SoHp") + 10);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        for (int i = 93; i < 96; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("SoHp", PlayerPrefs.GetInt("SoHp") + 10);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        //기사단 방어력
        for (int i = 60; i < 63; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 60–62 and 90–92 each raise SoDf by 1.
                PlayerPrefs.SetInt("SoDf", PlayerPrefs.GetInt("SoDf") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        for (int i = 90; i < 93; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("SoDf", PlayerPrefs.GetInt("SoDf") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }

        //정령마법 스킬 데미지 리워드
        for (int i = 63; i < 90; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 63–89 give +1 skill damage each and relics 129–137 below give +2, so the
                // full set adds 27 + 18 = 45.
                PlayerPrefs.SetInt("GirlSkillAtt", PlayerPrefs.GetInt("GirlSkillAtt") + 1);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }
        for (int i = 129; i < 138; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("GirlSkillAtt", PlayerPrefs.GetInt("GirlSkillAtt") + 2);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
            }
        }

        //마력 리워드
        for (int i = 108; i < 111; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 108–110 and 124–125 add +4 MP each, like the first MP group.
                PlayerPrefs.SetInt("GirlMaxMp", PlayerPrefs.GetInt("GirlMaxMp") + 4);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
                girlMaxMP = PlayerPrefs.GetInt("GirlMaxMp");
            }
        }
        for (int i = 124; i < 126; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                PlayerPrefs.SetInt("GirlMaxMp", PlayerPrefs.GetInt("GirlMaxMp") + 4);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
                girlMaxMP = PlayerPrefs.GetInt("GirlMaxMp");
            }
        }
        // 치료량 
        for (int i = 111; i < 116; i++) {
            if (girlsTreasure[i] == 1 && PlayerPrefs.GetInt("GirlTreasure" + i) == 0) {
                // Relics 111–115 add +10 heal each, double the 9–23 group.
                PlayerPrefs.SetInt("GirlHeal", PlayerPrefs.GetInt("GirlHeal") + 10);
                PlayerPrefs.SetInt("GirlTreasure" + i, 1);
                girlHeal = PlayerPrefs.GetInt("GirlHeal");
            }
        }

        //영웅//

        //공격력
        if (girlsTreasure[116] == 1 && PlayerPrefs.GetInt("GirlTreasure116") == 0) {
            // From here on, single relics give larger one-time bonuses, each with its own literal
            // GirlTreasure key.
            PlayerPrefs.SetInt("PoAtt", PlayerPrefs.GetInt("PoAtt") + 2);
            PlayerPrefs.SetInt("GirlTreasure116", 1);
        }
        if (girlsTreasure[141] == 1 && PlayerPrefs.GetInt("GirlTreasure141") == 0) {
            PlayerPrefs.SetInt("PoAtt", PlayerPrefs.GetInt("PoAtt") + 2);
            PlayerPrefs.SetInt("GirlTreasure141", 1);
        }
        //체력
        if (girlsTreasure[117] == 1 && PlayerPrefs.GetInt("GirlTreasure117") == 0) {
            PlayerPrefs.SetInt("PoHp", PlayerPrefs.GetInt("PoHp") + 10);
            PlayerPrefs.SetInt("GirlTreasure117", 1);
        }
        if (girlsTreasure[142] == 1 && PlayerPrefs.GetInt("GirlTreasure142") == 0) {
            PlayerPrefs.SetInt("PoHp", PlayerPrefs.GetInt("PoHp") + 10);
            PlayerPrefs.SetInt("GirlTreasure142", 1);
        }
        //방어력
        if (girlsTreasure[118] == 1 && PlayerPrefs.GetInt("GirlTreasure118") == 0) {
            PlayerPrefs.SetInt("PoDf", PlayerPrefs.GetInt("PoDf") + 2);
            PlayerPrefs.SetInt("GirlTreasure118", 1);
        }
        if (girlsTreasure[143] == 1 && PlayerPrefs.GetInt("GirlTreasure143") == 0) {
            PlayerPrefs.SetInt("PoDf", PlayerPrefs.GetInt("PoDf") + 2);
            PlayerPrefs.SetInt("GirlTreasure143", 1);
        }

        
        //기사단//

        //군단 공격력
        if (girlsTreasure[127] == 1 && PlayerPrefs.GetInt("GirlTreasure127") == 0) {
            PlayerPrefs.SetInt("SoAtt", PlayerPrefs.GetInt("SoAtt") + 2);
            PlayerPrefs.SetInt("GirlTreasure127", 1);
        }
        if (girlsTreasure[138] == 1 && PlayerPrefs.GetInt("GirlTreasure138") == 0) {
            PlayerPrefs.SetInt("SoAtt", PlayerPrefs.GetInt("SoAtt") + 2);
            PlayerPrefs.SetInt("GirlTreasure138", 1);
        }
        //군단 체력
        if (girlsTreasure[126] == 1 && PlayerPrefs.GetInt("GirlTreasure126") == 0) {
            PlayerPrefs.SetInt("SoHp", PlayerPrefs.GetInt("SoHp") + 10);
            PlayerPrefs.SetInt("GirlTreasure126", 1);
        }
        if (girlsTreasure[139] == 1 && PlayerPrefs.GetInt("GirlTreasure139") == 0) {
            PlayerPrefs.SetInt("SoHp", PlayerPrefs.GetInt("SoHp") + 10);
            PlayerPrefs.SetInt("GirlTreasure139", 1);
        }
        //군단 방어력
        if (girlsTreasure[128] == 1 && PlayerPrefs.GetInt("GirlTreasure128") == 0) {
            PlayerPrefs.SetInt("SoDf", PlayerPrefs.GetInt("SoDf") + 2);
            PlayerPrefs.SetInt("GirlTreasure128", 1);
        }
        if (girlsTreasure[140] == 1 && PlayerPrefs.GetInt("GirlTreasure140") == 0) {
            PlayerPrefs.SetInt("SoDf", PlayerPrefs.GetInt("SoDf") + 2);
            PlayerPrefs.SetInt("GirlTreasure140", 1);
        }

        //마법//

        //마력
        if (girlsTreasure[144] == 1 && PlayerPrefs.GetInt("GirlTreasure144") == 0) {
            // A single relic adds +20 max MP, and the cached value is refreshed.
            PlayerPrefs.SetInt("GirlMaxMp", PlayerPrefs.GetInt("GirlMaxMp") + 20);
            PlayerPrefs.SetInt("GirlTreasure144", 1);
            girlMaxMP = PlayerPrefs.GetInt("GirlMaxMp");
        }

        //스킬데미지
        if (girlsTreasure[145] == 1 && PlayerPrefs.GetInt("GirlTreasure145") == 0) {
            PlayerPrefs.SetInt("GirlSkillAtt", PlayerPrefs.GetInt("GirlSkillAtt") + 10);
            PlayerPrefs.SetInt("GirlTreasure145", 1);
        }
        //치료량
        if (girlsTreasure[146] == 1 && PlayerPrefs.GetInt("GirlTreasure146") == 0) {
            PlayerPrefs.SetInt("GirlHeal", PlayerPrefs.GetInt("GirlHeal") + 20);
            PlayerPrefs.SetInt("GirlTreasure146", 1);
            girlHeal = PlayerPrefs.GetInt("GirlHeal");
        }

        //합체
        if (girlsTreasure[147] == 1 && PlayerPrefs.GetInt("GirlTreasure147") == 0) {
            // One relic raises heal, skill damage and max MP by 10 each, and both cached fields
            // are reloaded afterwards.
            PlayerPrefs.SetInt("GirlHeal", PlayerPrefs.GetInt("GirlHeal") + 10);
            PlayerPrefs.SetInt("GirlSkillAtt", PlayerPrefs.GetInt("GirlSkillAtt") + 10);
            PlayerPrefs.SetInt("GirlMaxMp", PlayerPrefs.GetInt("GirlMaxMp") + 10);
            PlayerPrefs.SetInt("GirlTreasure147", 1);
            girlHeal = PlayerPrefs.GetInt("GirlHeal");
            girlMaxMP = PlayerPrefs.GetInt("GirlMaxMp");
        }

        //합체 스킬 온
        if (girlsTreasure[148] == 1 && girlsTreasure[149] == 1 && girlsTreasure[150] == 1 && girlsTreasure[151] == 1) {

            // Needs all four of relics 148–151. There is no GirlTreasure flag here, so the key is
            // set to 1 on every call while they stay unlocked, and nothing here sets it back to 0.
            PlayerPrefs.SetInt("GirlSkillOn", 1);
        }


    }

    public void cheat()
    {
        for (int i = 0; i < 9; i++)
        {
            // Raises CharLevel_0 through CharLevel_8 by one level on every call.
            PlayerPrefs.SetInt("CharLevel_" + i, PlayerPrefs.GetInt("CharLevel_" + i) + 1);
        }
    }

    public void CheatSo() {
        // Each call adds one to each of the three soldier level keys.
        PlayerPrefs.SetInt("SoldierLevelAt", PlayerPrefs.GetInt("SoldierLevelAt") + 1);
        PlayerPrefs.SetInt("SoldierLevelDf", PlayerPrefs.GetInt("SoldierLevelDf") + 1);
        PlayerPrefs.SetInt("SoldierLevelHp", PlayerPrefs.GetInt("SoldierLevelHp") + 1);
    }

    public void CheatItem() {
        // Unlocks relics 0–107 plus 148–151, the four that turn on GirlSkillOn. Their bonuses
        // arrive only when GirlStatus next runs, and relics 108–147 stay as they were.
        for (int i = 0; i < 108; i++) {
            PlayerPrefs.SetInt("UnlockRelics" + i, 1);
        }

        PlayerPrefs.SetInt("UnlockRelics" + 148, 1);
        PlayerPrefs.SetInt("UnlockRelics" + 149, 1);
        PlayerPrefs.SetInt("UnlockRelics" + 150, 1);
        PlayerPrefs.SetInt("UnlockRelics" + 151, 1);
    }
    public void Ending()
    {
        // Loads by scene name, so a scene named Epilogue must be in the build settings.
        SceneManager.LoadScene("Epilogue");
    }
    void OnApplicationQuit()
    {
        // DateTime.ToString uses the current culture's format, so reading the value back must
        // parse with the same culture.
        PlayerPrefs.SetString("SaveLastTime", System.DateTime.Now.ToString());
    }
    void Score()
    {
        // Adds the current score to the total; curScore itself is not reset here.
        totalScore = totalScore + curScore;
    }

    public void CloseGetCan()
    {
        GetCan.SetActive(false);
    }

    public void UnlockMilk(){
        // Only stores the flag; the Milk field read in Awake comes from a different key and is not
        // changed.
        PlayerPrefs.SetInt("UnlockMilk",1);
    }

}
