/*
 * Runs one character's weapon and armour upgrades and relic purchases in the lobby. Start reads
 * the character's levels from PlayerPrefs using id, clamps them to at least 1, fills the labels,
 * and then UpPointManager sets the upgrade buttons, level-requirement markers and stage images.
 * WeaponUp and ArmorUp charge gold from DatabaseManager, save the new level and call
 * UpPointManager again, so the buttons always follow the latest levels. Relics are paid in
 * specialpoint, and the used state is saved per relic index.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Char_Weapon_Manager : MonoBehaviour
{
    private LevelControl leVCon;
    private LobbyControl lobCon;

    private DatabaseManager dbM;

    /// <summary>
    /// Upgrade stages run from 1 to 4; values below 1 from PlayerPrefs are raised to 1 in Start.
    /// </summary>
    public int weaponLevel;
    public int armorLevel;

    /// <summary>
    /// Last computed upgrade price, set only when an upgrade button is pressed.
    /// </summary>
    public int weaponUpGold;
    public int armorUpGold;

    /// <summary>
    /// Character index used as the suffix of every level key.
    /// </summary>
    public int id;

    /// <summary>
    /// Character level needed for the next upgrade: the current level times 10.
    /// </summary>
    private int weaponNeedLv;
    private int armorNeedLv;

    public int charLv;

    public Text weaponNeedGold;
    public Text armorNeedGold;
    public Text weaponLevelT;
    public Text armorLevelT;

    /// <summary>
    /// One button per relic, indexed the same as RelicDone's num.
    /// </summary>
    public Button[] relicDone;

    public Button weponUpButton;
    public Button armmorUpButton;

    /// <summary>
    /// Stage images indexed 1 to 4 by level; UpPointManager always hides index 0, and all five
    /// entries must exist.
    /// </summary>
    public GameObject[] weaponImage;
    public GameObject[] armorImage;

    /// <summary>
    /// Requirement markers indexed by the current level, so at least five entries are needed.
    /// </summary>
    public GameObject[] armorNeedLevel;
    public GameObject[] weaponNeedLevel;

    public GameObject weponUpEff;
    public GameObject armorUpEff;

    /// <summary>
    /// Upgrade effects are spawned at this object and parented to it.
    /// </summary>
    public GameObject upEffPlace;

    void Start()
    {
        leVCon = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        lobCon = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();

        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        //무기 레벨 가져오기
        weaponLevel = PlayerPrefs.GetInt("WeaponLV_" + id);
        //방어구 레벨 가져오기
        armorLevel = PlayerPrefs.GetInt("ArmorLV_" + id);

        // Character level is read but never written in this class; it only gates upgrades.
        charLv = PlayerPrefs.GetInt("CharLevel_" + id);

        if (weaponLevel <= 1)
        {
            weaponLevel = 1;
        }
        if (armorLevel <= 1)
        {
            armorLevel = 1;
        }
        //캐릭터 레벨
        if (charLv <= 1)
        {
            charLv = 1;
        }
        //텍스트 갱신 함수 호출
        TextWeapons();
        UpPointManager();
        RelicComplite();
    }

    //업그레이드를 할 수 있는지 판단하는 함수

    public void UpPointManager()
    {
        // Example: with charLv 25 at weapon level 2, the need is 20, so the button is enabled and
        // all markers are hidden; at level 3 the need is 30, so the button is disabled and marker
        // 3 is shown.
        weaponNeedLv = weaponLevel * 10;
        armorNeedLv = armorLevel * 10;

        //갑옷 강화 확인
        if (armorLevel > 3)
        {
            // Level 4 is the top stage: the button is disabled and marker 4 is shown, and the
            // requirement checks below skip this level.
            armmorUpButton.interactable = false;
            armorNeedLevel[armorLevel].SetActive(true);
        }

        //무기 강화 확인
        if (weaponLevel > 3)
        {
            weponUpButton.interactable = false;
            weaponNeedLevel[4].SetActive(true);
        }

        //방어구 요구 레벨
        if (armorNeedLv > charLv && armorLevel < 4)
        {
            armmorUpButton.interactable = false;
            armorNeedLevel[armorLevel].SetActive(true);
        }

        if (armorNeedLv <= charLv && armorLevel < 4)
        {
            armmorUpButton.interactable = true;

            for (int a = 0; a < armorNeedLevel.Length; a++)
            {
                armorNeedLevel[a].SetActive(false);
            }
        }

        //무기 요구 레벨
        if (weaponNeedLv > charLv && weaponLevel < 4)
        {
            weponUpButton.interactable = false;
            weaponNeedLevel[weaponLevel].SetActive(true);
        }

        if (weaponNeedLv <= charLv && weaponLevel < 4)
        {
            weponUpButton.interactable = true;

            for (int a = 0; a < weaponNeedLevel.Length; a++)
            {
                weaponNeedLevel[a].SetActive(false);
            }
        }

        //현재 무기단계
        if (weaponLevel >= 1 && weaponLevel < 2)
        {
            // Exactly one image is active per level; only whole levels 1 to 4 match these ranges.
            weaponImage[0].SetActive(false);
            weaponImage[1].SetActive(true);
            weaponImage[2].SetActive(false);
            weaponImage[3].SetActive(false);
            weaponImage[4].SetActive(false);
        }
        if (weaponLevel >= 2 && weaponLevel < 3)
        {
            weaponImage[0].SetActive(false);
            weaponImage[1].SetActive(false);
            weaponImage[2].SetActive(true);
            weaponImage[3].SetActive(false);
            weaponImage[4].SetActive(false);
        }
        if (weaponLevel >= 3 && weaponLevel < 4)
        {
            weaponImage[0].SetActive(false);
            weaponImage[1].SetActive(false);
            weaponImage[2].SetActive(false);
            weaponImage[3].SetActive(true);
            weaponImage[4].SetActive(false);
        }
        if (weaponLevel == 4)
        {
            weaponImage[0].SetActive(false);
            weaponImage[1].SetActive(false);
            weaponImage[2].SetActive(false);
            weaponImage[3].SetActive(false);
            weaponImage[4].SetActive(true);
        }

        //현재 갑옷단계
        if (armorLevel >= 1 && armorLevel < 2)
        {
            armorImage[0].SetActive(false);
            armorImage[1].SetActive(true);
            armorImage[2].SetActive(false);
            armorImage[3].SetActive(false);
            armorImage[4].SetActive(false);
        }
        if (armorLevel >= 2 && armorLevel < 3)
        {
            armorImage[0].SetActive(false);
            armorImage[1].SetActive(false);
            armorImage[2].SetActive(true);
            armorImage[3].SetActive(false);
            armorImage[4].SetActive(false);
        }
        if (armorLevel >= 3 && armorLevel < 4)
        {
            armorImage[0].SetActive(false);
            armorImage[1].SetActive(false);
            armorImage[2].SetActive(false);
            armorImage[3].SetActive(true);
            armorImage[4].SetActive(false);
        }
        if (armorLevel == 4)
        {
            armorImage[0].SetActive(false);
            armorImage[1].SetActive(false);
            armorImage[2].SetActive(false);
            armorImage[3].SetActive(false);
            armorImage[4].SetActive(true);
        }
    }

    //무기, 방어구 업그레이드 팝업 텍스트 셋팅
    private void TextWeapons()
    {
        // The bonus label shows ten per level, e.g. +20 at level 2.
        weaponLevelT.text = "+" + (weaponLevel * 10);
        armorLevelT.text = "+" + (armorLevel * 10);

        // The price is 1000L + 100 + 2000(L-1), i.e. 3000L - 1900: 1100 at level 1, 4100 at level
        // 2, 7100 at level 3; it must match the charge in WeaponUp and ArmorUp.
        weaponNeedGold.text = ((1000 * weaponLevel) + 100 + ((weaponLevel - 1) * 2000)).ToString();
        armorNeedGold.text = ((1000 * armorLevel) + 100 + ((armorLevel - 1) * 2000)).ToString();
    }

    //무기강화 버튼 함수
    public void WeaponUp()
    {
        // Priced at the level before the increment, matching the label that TextWeapons showed.
        weaponUpGold = (1000 * weaponLevel) + 100 + ((weaponLevel - 1) * 2000);

        if (dbM.maxGold < weaponUpGold)
        {
            // Not enough gold only opens the shared warning; nothing is charged or saved.
            lobCon.Notgold.SetActive(true);
        }

        if (dbM.maxGold >= weaponUpGold)
        {
            weaponLevel++;
            PlayerPrefs.SetInt("WeaponLV_" + id, weaponLevel);
            dbM.maxGold = dbM.maxGold - weaponUpGold;
            dbM.User_SaveGoods();

            // The effect is parented to upEffPlace and its local scale is reset to 1, so it
            // follows that object's own scaling.
            GameObject upfx = Instantiate(weponUpEff, upEffPlace.transform.position, upEffPlace.transform.rotation);
            upfx.transform.SetParent(upEffPlace.transform);
            upfx.transform.localScale = new Vector3(1, 1, 1);

            TextWeapons();
        }

        // Runs after either branch, so the button and images reflect the new level and charLv.
        UpPointManager();


       
    }

    //방어구강화 버튼 함수
    public void ArmorUp()
    {
        // Same pricing and flow as WeaponUp, using the armour level and key.
        armorUpGold = (1000 * armorLevel) + 100 + ((armorLevel - 1) * 2000);

        if (dbM.maxGold < armorUpGold)
        {
            lobCon.Notgold.SetActive(true);
        }


        if (dbM.maxGold >= armorUpGold)
        {
            armorLevel++;
            PlayerPrefs.SetInt("ArmorLV_" + id, armorLevel);
            dbM.maxGold = dbM.maxGold - armorUpGold;
            dbM.User_SaveGoods();

            GameObject upfx = Instantiate(armorUpEff, upEffPlace.transform.position, upEffPlace.transform.rotation);
            upfx.transform.SetParent(upEffPlace.transform);
            upfx.transform.localScale = new Vector3(1, 1, 1);

            TextWeapons();
        }

        UpPointManager();
    }

    //진천뢰 구매 함수
    public void BuyRelics(int price)
    {
        // Being short of specialpoint only shows the warning; otherwise the price is deducted and
        // saved.
        if (dbM.specialpoint < price)
        {
            lobCon.NotItem.SetActive(true);
        }

        if (dbM.specialpoint >= price)
        {
            dbM.specialpoint = dbM.specialpoint - price;
            dbM.User_SaveGoods();
        }
    }

    //진천뢰 사용 함수
    public void RelicDone(int num)
    {
        // Indexes outside relicDone are ignored; a valid index is saved as used and its button is
        // disabled.
        if (num >= 0 && num < relicDone.Length)
        {
            PlayerPrefs.SetInt("RelicDone_" + num, 1);
            relicDone[num].interactable = false;
        }


    }

    //진천뢰 구매 완료 확인 함수
    private void RelicComplite()
    {
        for (int a = 0; a < relicDone.Length; a++)
        {
            if (PlayerPrefs.GetInt("RelicDone_" + a) == 1)
            {
                relicDone[a].interactable = false;
            }
        }
    }
}
