/*
 * Drives a town's battle map: it shows three army morale gauges, decides when the boss fight
 * unlocks, and launches land or sea stage scenes. OnEnable runs first and sets each army's maximum
 * morale from townBattleID. Start then loads the saved morale from PlayerPrefs, caps it, fills the
 * gauges and calls CanBossBattle. The stage launchers write the chosen stage, town id and launch
 * time to PlayerPrefs before they load a scene. Ep2 switches the morale keys to a separate set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;

public class BattleManager : MonoBehaviour
{
    //Ep1, 2 전투배경 코드
    public int townBattleID;

    public Image army01MoraleGage;
    public Image army02MoraleGage;
    public Image army03MoraleGage;

    /// <summary>
    /// Current morale per army, loaded in Start; once it reaches the matching max, that army counts
    /// as full.
    /// </summary>
    public float army01Morale;
    public float army02Morale;
    public float army03Morale;

    /// <summary>
    /// Cap per army, recomputed in OnEnable; all three always get the same value.
    /// </summary>
    public float army01MaxMorale;
    public float army02MaxMorale;
    public float army03MaxMorale;

    /// <summary>
    /// Boss objects: index 0 is shown while locked, and index 1 replaces it once all three armies
    /// are full.
    /// </summary>
    public GameObject[] boss;
    /// <summary>
    /// One marker per army, indexed 0 to 2 in army order, turned on when that army's morale is
    /// full.
    /// </summary>
    public GameObject[] clearStages;
    public GameObject battleStart;

    public Button bossButton;

    public GameObject battleBuff;
    public Text buffPoint;
    public GameObject battleTip;

    /// <summary>
    /// Selects the Ep2 morale keys instead of the Ep1 ones.
    /// </summary>
    public bool Ep2;

    private void OnEnable()
    {   
        // OnEnable runs before Start, so the caps set at the end of this method are ready when
        // Start divides by them.
        battleStart.GetComponent<Animator>().Play("Battle_Start");

        //출정 버프 활성화
        if (PlayerPrefs.GetInt("BuffAll") >= 1)
        {
            battleBuff.SetActive(true);
        }
        //0밑으로 내려가면 0으로 고정
        if (PlayerPrefs.GetInt("BuffAll") <= 0)
        {
            // A negative saved buff count is reset to 0, so the label below never shows a negative
            // number; the buff object is turned on for 1 or more and is never turned off here.
            PlayerPrefs.SetInt("BuffAll", 0);
        }

        buffPoint.text = PlayerPrefs.GetInt("BuffAll").ToString();
        //전투 팁 main을 처음 클리해야 보이기 시작
        if (PlayerPrefs.GetInt("BattleTip") == 1 && townBattleID == 1)
        {
            //터치오프
            battleTip.SetActive(false);
        }
        // The tip only appears on town 1 until CloseTip stores BattleTip = 1; on other towns its
        // state is left as set in the scene.
        if (PlayerPrefs.GetInt("BattleTip") == 0 && townBattleID == 1)
        {
            //터치온
            battleTip.SetActive(true);
        }

        //마나의 양
        army01MaxMorale = (townBattleID * 10) + 20;
        // Every army shares the same cap; for example, town 3 gives 3*10+20 = 50.
        army02MaxMorale = (townBattleID * 10) + 20;
        army03MaxMorale = (townBattleID * 10) + 20;
    }

    //전투팁을 여는 함수
    public void OpenTip()
    {
        battleTip.SetActive(true);
    }

    //전투팁을 닫는 함수
    public void CloseTip()
    {
        battleTip.SetActive(false);

        // Remembers the dismissal so OnEnable keeps the tip hidden on later visits to town 1.
        PlayerPrefs.SetInt("BattleTip", 1);
    }

    void Start()
    {
        //여긴 말 그대로 마나의 양을 조정하는 함수들
        if (!Ep2)
        {
            // Keys are built from the town id, e.g. MapMorale01_TID_3; a key that was never saved
            // reads as 0, giving an empty gauge.
            army01Morale = PlayerPrefs.GetFloat("MapMorale01_TID_" + townBattleID);
            army02Morale = PlayerPrefs.GetFloat("MapMorale02_TID_" + townBattleID);
            army03Morale = PlayerPrefs.GetFloat("MapMorale03_TID_" + townBattleID);
        }

        if (Ep2)
        {
            // Ep2 keys add an Ep2_ segment, so the two episodes keep separate morale for the same
            // town number.
            army01Morale = PlayerPrefs.GetFloat("MapMorale01_TID_Ep2_" + townBattleID);
            army02Morale = PlayerPrefs.GetFloat("MapMorale02_TID_Ep2_" + townBattleID);
            army03Morale = PlayerPrefs.GetFloat("MapMorale03_TID_Ep2_" + townBattleID);
        }

        // Morale above the cap is clamped so the fill never exceeds 1; e.g. a saved 60 with cap 50
        // becomes 50 and army 1's marker turns on.
        if (army01Morale >= army01MaxMorale)
        {
            army01Morale = army01MaxMorale;
            clearStages[0].SetActive(true);
        }
        if (army02Morale >= army02MaxMorale)
        {
            army02Morale = army02MaxMorale;
            clearStages[1].SetActive(true);
        }
        if (army03Morale >= army03MaxMorale)
        {
            army03Morale = army03MaxMorale;
            clearStages[2].SetActive(true);
        }

        // Fill is morale over cap, so 25 of 50 gives 0.5.
        army01MoraleGage.fillAmount = army01Morale / army01MaxMorale;

        army02MoraleGage.fillAmount = army02Morale / army02MaxMorale;

        army03MoraleGage.fillAmount = army03Morale / army03MaxMorale;

        //보스 활성화 판단
        CanBossBattle();
    }

    public void BattleStart()
    {
        
    }

    //전투 스킬 사용 --> 사기 대폭 상승
    public void SkillMoraleUp()
    {
        // Raises each army's morale by 10, then fills the gauges as Start does, morale over cap,
        // and opens the boss when all three are full.
        army01Morale += 10;
        army02Morale += 10;
        army03Morale += 10;

        army01MoraleGage.fillAmount = army01Morale / army01MaxMorale;
        army02MoraleGage.fillAmount = army02Morale / army02MaxMorale;
        army03MoraleGage.fillAmount = army03Morale / army03MaxMorale;
        CanBossBattle();
    }

    public void SkillMoraleUpAds()
    {

    }
    //Ep1Battle들을 여는 함수들
    public void BattleOpenEp1(int num)
    {
        // Stores the chosen stage under a per-town Ep1 key, the current town, and the local launch
        // time as text, then switches scenes; the sea variant differs only in the scene it loads.
        PlayerPrefs.SetInt("Battle_StageEp1_Num_" + townBattleID, num);
        PlayerPrefs.SetInt("TownBattleID", townBattleID);
        PlayerPrefs.SetString("SaveAttTime", System.DateTime.Now.ToString());
        SceneManager.LoadScene("Battle_Stage_Ep1");
    }
    //Ep1Battle(해상)들을 여는 함수들
    public void BattleOpenEp1_Sea(int num)
    {
        PlayerPrefs.SetInt("Battle_StageEp1_Num_" + townBattleID, num);
        PlayerPrefs.SetInt("TownBattleID", townBattleID);
        PlayerPrefs.SetString("SaveAttTime", System.DateTime.Now.ToString());
        SceneManager.LoadScene("Battle_Stage_Ep1_Sea");
    }
    //Ep2Battle들을 여는 함수들
    public void BattleOpenEp2(int num)
    {
        // Same hand-off as the Ep1 launchers, but under Battle_StageEp2_Num_ keys and the Ep2
        // scenes.
        PlayerPrefs.SetInt("Battle_StageEp2_Num_" + townBattleID, num);
        PlayerPrefs.SetInt("TownBattleID", townBattleID);
        PlayerPrefs.SetString("SaveAttTime", System.DateTime.Now.ToString());
        SceneManager.LoadScene("Battle_Stage_Ep2");
    }
    //Ep2Battle(해상)들을 여는 함수들
    public void BattleOpenEp2_Sea(int num)
    {
        PlayerPrefs.SetInt("Battle_StageEp2_Num_" + townBattleID, num);
        PlayerPrefs.SetInt("TownBattleID", townBattleID);
        PlayerPrefs.SetString("SaveAttTime", System.DateTime.Now.ToString());
        SceneManager.LoadScene("Battle_Stage_Ep2_Sea");
    }

    //보스전 활성화가 가능한지 확인 후 활성화 해주는 함수
    public void CanBossBattle()
    {
        // All three armies must be at or above their cap; if not, nothing changes, so the boss
        // stays in whatever state the scene started with.
        if (army01Morale >= army01MaxMorale && army02Morale >= army02MaxMorale && army03Morale >= army03MaxMorale)
        {
            boss[0].SetActive(false);
            boss[1].SetActive(true);

            bossButton.interactable = true;
        }
    }
}
