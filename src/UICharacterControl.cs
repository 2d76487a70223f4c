/*
 * Drives one character card in the lobby or, when inGame is set, one character's stats in a game
 * scene. OnEnable looks up shared controllers by object name. In the lobby it reads unlock and
 * selection flags from PlayerPrefs to set the card's buttons and stats; in game it calls LevelUp
 * to award experience and save the result. Status and LevelUp use the same stat formulas, and both
 * call expTable, which fills maxExp_St from lv_st. Selection writes the three ArmyLeader slots or
 * GirlSelect and asks SpawnPlayers to rebuild; unlock methods spend currency or check relic flags
 * before saving the unlock flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
public class UICharacterControl : MonoBehaviour
{
    private LevelControl lvCon;
    private LobbyControl lobCon;
    private SelectController selectCon;
    private SpawnPlayers spPlayer;
    private DatabaseManager dbM;
    private GameManager gman;
    /// <summary>
    /// Used in the UnlockCat, CharLevel_, CharLevelexp_, WeaponLV_ and ArmorLV_ keys, and as the
    /// index into selectCon.selectedChar.
    /// </summary>
    public int ID; // curent number

    /// <summary>
    /// Girl cards use this instead of ID: it is compared with GirlSelect and used in the UnlockGirl
    /// key.
    /// </summary>
    public int girlID; // In case of girls.

    public GameObject charDance;
    public GameObject charIdel;

    public GameObject UnlockButton;
    public GameObject UnlockEffect;
    public Transform UnlockEffectPlace;
    public GameObject lockcat;
    /// <summary>
    /// Cached unlock flag read from PlayerPrefs, where 1 means unlocked and 0 means locked.
    /// </summary>
    public int unlock;
    public GameObject selectButton;
    public GameObject deSelectButton;

    public int bonus_Att;
    public int bonus_Dfc;
    public int bonus_Hp;

    public Text LiveT;
    public Text atT;
    public Text dfT;
    public Text lVT;

    /// <summary>
    /// When true, no SelectController is looked up, and SeletedChar leaves the selectedChar markers
    /// alone.
    /// </summary>
    public bool armySet;
    public bool girls;
    public bool soldier;
    /// <summary>
    /// po and soldier add the saved PoAtt/PoDf/PoHp or SoAtt/SoDf/SoHp bonuses to the displayed
    /// stats.
    /// </summary>
    public bool po;

    public Text maxExp;
    public Text curExp;

    public bool inGame;

    public int att_St;
    public int dfc_St;
    public float hp_St;
    /// <summary>
    /// Set only in LevelUp, as lv_st * 10 + bonus_Hp, without the po or soldier bonuses.
    /// </summary>
    public float current_HP;




    public int lv_st = 1;
    /// <summary>
    /// Equipment bonus: (saved equipment level * 10) - 10, clamped to 0.
    /// </summary>
    public int wLV;
    public int aLV;
    public int exp_St;
    public int maxExp_St;

    public GameObject levelUp;
    public Transform levelUpPlace;

    public Image expBar;


    /// <summary>
    /// Runs every time the card is enabled, so reopening the panel re-reads all flags from
    /// PlayerPrefs.
    /// </summary>
    private void OnEnable()
    {

        lvCon = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        // selectCon stays unset for armySet cards and in game, so the methods that use it depend
        // on this branch having run.
        if (!armySet && !inGame)
        {
            selectCon = GameObject.Find("Cats").GetComponent<SelectController>();
        }
        if (!inGame)
        {
            lobCon = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();
        }
        spPlayer = GameObject.Find("SpawnPlayers").GetComponent<SpawnPlayers>();
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();

        // Resets to the idle pose, so a dance started by an earlier selection does not stay on.
        charIdel.SetActive(true);
        charDance.SetActive(false);

        if (!girls && !inGame)
        {
            unlock = PlayerPrefs.GetInt("UnlockCat" + ID);
            // Values other than 0 and 1 match neither branch and leave both buttons as they were.
            if (unlock == 1)
            {
                selectButton.SetActive(true);
                UnlockButton.SetActive(false);
            }

            if (unlock == 0)
            {
                selectButton.SetActive(false);
                UnlockButton.SetActive(true);
            }
            // SeletedChar runs after the unlock check and sets selectButton again from the leader
            // slots, replacing the state set just above.
            SeletedChar();
            Status();
        }

        if (girls && !inGame)
        {
            unlock = PlayerPrefs.GetInt("UnlockGirl" + girlID);
            if (unlock == 1)
            {
                selectButton.SetActive(true);
                UnlockButton.SetActive(false);
            }

            if (unlock == 0)
            {
                selectButton.SetActive(false);
                UnlockButton.SetActive(true);
            }

            // The GirlSelect check runs after the unlock check and overrides selectButton in the
            // same way.
            if(girlID == PlayerPrefs.GetInt("GirlSelect"))
            {
                selectButton.SetActive(false);
                deSelectButton.SetActive(true);
            }

            if(girlID != PlayerPrefs.GetInt("GirlSelect"))
            {
                selectButton.SetActive(true);
                deSelectButton.SetActive(false);
            }
            

            // Girl cards show shared LevelControl values instead of their own stats: girlMaxMP in
            // the life text and girlHeal in the defence text.
            LiveT.text = lvCon.girlMaxMP.ToString();
            dfT.text = lvCon.girlHeal.ToString();
            // Marks only the selectedChar entry whose index equals GirlSelect.
            for (int i = 0; i < selectCon.selectedChar.Length; i++)
            {
                if (PlayerPrefs.GetInt("GirlSelect") == i)
                {
                    selectCon.selectedChar[i].SetActive(true);
                }
                else
                {
                    selectCon.selectedChar[i].SetActive(false);
                }
            }
   
        }
        // In a game scene the card only awards experience; the lobby lookups above are skipped.
        if (inGame == true)
        {
            gman = GameObject.Find("GameManager").GetComponent<GameManager>();
            LevelUp();
        }
    }

 

    /// <summary>
    /// Recomputes and shows stats from the saved level, experience and equipment without writing
    /// anything back.
    /// </summary>
    public void Status()
    {

        lv_st = PlayerPrefs.GetInt("CharLevel_" + ID);
        // A missing key reads as 0, which is treated as level 1.
        if (lv_st == 0)
        {
            lv_st = 1;
        }
        lVT.text = lv_st.ToString();

        // Below level 10 the equipment levels are not read, so wLV and aLV keep whatever values
        // they already hold.
        if (lv_st>=10)
        {
            // Weapon level 3 gives 30 - 10 = 20. Levels 0 or 1 give -10 or 0, and both are clamped
            // to 0 below.
            wLV = (PlayerPrefs.GetInt("WeaponLV_" + ID) * 10) - 10;
            aLV = (PlayerPrefs.GetInt("ArmorLV_" + ID) * 10) - 10;
        
            if (wLV < 1)
            {
                wLV = 0;
            }
            if(aLV < 1)
            {
                aLV = 0;
            }

        }

        exp_St = PlayerPrefs.GetInt("CharLevelexp_" + ID);

        expTable();

        if(!po && !soldier)
        {
            // Example: level 12, bonus_Att 2 and wLV 20 give 12 + 1 + 2 + 20 = 35 attack.
            att_St = lv_st + 1 + bonus_Att +wLV;
            dfc_St = lv_st + 1 + bonus_Dfc +aLV;
            hp_St = (lv_st * 10) + bonus_Hp;
            LiveT.text = hp_St.ToString();
            atT.text = att_St.ToString();
            dfT.text = dfc_St.ToString();
        }

        if (po)
        {
            att_St = lv_st + 1 + bonus_Att + wLV + PlayerPrefs.GetInt("PoAtt");
            dfc_St = lv_st + 1 + bonus_Dfc + aLV + PlayerPrefs.GetInt("PoDf");
            hp_St = (lv_st * 10) + bonus_Hp + PlayerPrefs.GetInt("PoHp");
            LiveT.text = hp_St.ToString();
            atT.text = att_St.ToString();
            dfT.text = dfc_St.ToString();
        }

        // Soldier stats use 15 HP per level and are written only to the texts, not to att_St,
        // dfc_St or hp_St. If po is also set, these texts replace the po ones.
        if (soldier)
        {
            int soatt_St = lv_st + 1 + bonus_Att + wLV + PlayerPrefs.GetInt("SoAtt");
            int sodf_St = lv_st + 1 + bonus_Dfc + aLV + PlayerPrefs.GetInt("SoDf");
            int sohp_St = (lv_st * 15) + bonus_Hp + PlayerPrefs.GetInt("SoHp");
            LiveT.text = sohp_St.ToString();
            atT.text = soatt_St.ToString();
            dfT.text = sodf_St.ToString();
        }

        

        // At the level cap expTable sets maxExp_St to 0, and the bar then shows full instead of
        // dividing by zero.
        expBar.fillAmount = maxExp_St > 0 ? (float)exp_St / maxExp_St : 1;

    }

    /// <summary>
    /// Sets maxExp_St, the experience needed for the next level, from lv_st. The checks run in
    /// order and the last match wins: level 3 needs 3 * 40 = 120, level 10 needs 400 + 110 = 510,
    /// and level 22 needs 1936 + 286 = 2222.
    /// </summary>
    void expTable()
    {
        if (lv_st <= 5)
        {
            maxExp_St = lv_st * 40;
        }
        if (lv_st > 5)
        {
            maxExp_St = (lv_st * lv_st) * 4 + (lv_st * 11);
        }
        if (lv_st > 20)
        {
            maxExp_St = (lv_st * lv_st) * 4 + (lv_st * 13);
        }
        if (lv_st > 25)
        {
            maxExp_St = (lv_st * lv_st) * 4 + (lv_st * 15);
        }
        if (lv_st > 30)
        {
            maxExp_St = (lv_st * lv_st) * 4 + (lv_st * 20);
        }
        if (lv_st > 35)
        {
            maxExp_St = (lv_st * lv_st) * 4 + (lv_st * 25);
        }
        // From level 40 upward the level is clamped to 40 and both experience values become 0, so
        // no further level-up can happen.
        if (lv_st >= 40)
        {
            lv_st = 40;
            maxExp_St = 0;
            exp_St = 0;
        }
    }

    /// <summary>
    /// Adds this run's experience to the saved total, gains at most one level, saves, and refreshes
    /// the texts. It uses gman, so OnEnable's in-game lookup must run first.
    /// </summary>
    public void LevelUp()
    {
        lv_st = PlayerPrefs.GetInt("CharLevel_" + ID);
        if (lv_st <= 1)
        {
            lv_st = 1;
        }
        lVT.text = lv_st.ToString();

        if (lv_st >= 10)
        {
            wLV = (PlayerPrefs.GetInt("WeaponLV_" + ID) * 10) - 10;
            aLV = (PlayerPrefs.GetInt("ArmorLV_" + ID) * 10) - 10;
            
            if (wLV < 1)
            {
                wLV = 0;
            }

            if (aLV < 1)
            {
                aLV = 0;
            }
        }

        exp_St = PlayerPrefs.GetInt("CharLevelexp_" + ID);
        // In episode 1, once the level is above townNum * 2, a random 20 to 24 is added instead of
        // gman.totalExp, because the int overload of Random.Range excludes the upper bound. With
        // townNum 3, levels 1 to 6 get totalExp and level 7 gets the random amount.
        if (gman.ep1 == true && lv_st > (gman.townNum * 2))
        {
            int rexp = Random.Range(20, 25);
            exp_St += rexp;
        }

        if(gman.ep1 == true && lv_st <= (gman.townNum *2))
        {
            exp_St += gman.totalExp;
        }

        // Episode 2 uses townNum * 4 + 8 as the limit and adds a random 23 to 34 above it. With
        // townNum 3 the limit is 20.
        if (gman.ep2 == true && lv_st > (gman.townNum * 3 + 8 + gman.townNum))
        {
            int rexp = Random.Range(23, 35);
            exp_St += rexp;
        }

        if (gman.ep2 == true && lv_st <= (gman.townNum * 3 + 8 + gman.townNum))
        {
            exp_St += gman.totalExp;
        }


        expTable();

        // A level-up resets experience to 0, so any surplus is dropped. Example: level 5 with 190
        // saved gains 15, giving 205 ≥ 200, so level 6 starts at 0 and needs 210.
        if (exp_St >= maxExp_St && lv_st < 40)
        {
            lv_st = lv_st + 1;
            exp_St = 0;
            PlayerPrefs.SetInt("CharLevel_" + ID, lv_st);
            GameObject lvup = Instantiate(levelUp, levelUpPlace.transform.position, levelUpPlace.transform.rotation);
            lvup.transform.SetParent(levelUpPlace.transform);
            lvup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            PlayerPrefs.SetInt("CharLevelexp_" + ID, exp_St);
        }
        // At level 40 expTable makes both values 0, so neither branch saves and the stored values
        // stay unchanged.
        if (exp_St < maxExp_St)
        {
            PlayerPrefs.SetInt("CharLevel_" + ID, lv_st);

            PlayerPrefs.SetInt("CharLevelexp_" + ID, exp_St);
        }

        // The equipment bonus is recomputed here at every level, unlike the level-10 check above.
        wLV = (PlayerPrefs.GetInt("WeaponLV_" + ID) * 10) - 10;
        aLV = (PlayerPrefs.GetInt("ArmorLV_" + ID) * 10) - 10;

        if (wLV < 1)
        {
            wLV = 0;
        }

        if (aLV < 1)
        {
            aLV = 0;
        }

        // Uses lv_st after any level-up, before it is reloaded below.
        current_HP = (lv_st * 10) + bonus_Hp;

        // Reloads the level just saved and recomputes maxExp_St for it, so the texts show progress
        // toward the next level.
        lv_st = PlayerPrefs.GetInt("CharLevel_" + ID);
        lVT.text = lv_st.ToString();

        expTable();

        // Only plain and po characters update their texts here; soldier cards keep their previous
        // values.
        if (!po && !soldier)
        {
            att_St = lv_st + 1 + bonus_Att + wLV;
            dfc_St = lv_st + 1 + bonus_Dfc + aLV;
            hp_St = (lv_st * 10) + bonus_Hp;
            LiveT.text = hp_St.ToString();
            atT.text = att_St.ToString();
            dfT.text = dfc_St.ToString();
            lVT.text = lv_st.ToString();
            curExp.text = exp_St.ToString();
            maxExp.text = maxExp_St.ToString();
        }

        if (po)
        {
            att_St = lv_st + 1 + bonus_Att + wLV + PlayerPrefs.GetInt("PoAtt");
            dfc_St = lv_st + 1 + bonus_Dfc + aLV + PlayerPrefs.GetInt("PoDf");
            hp_St = (lv_st * 10) + bonus_Hp + PlayerPrefs.GetInt("PoHp");
            LiveT.text = hp_St.ToString();
            atT.text = att_St.ToString();
            dfT.text = dfc_St.ToString();
            lVT.text = lv_st.ToString();
            curExp.text = exp_St.ToString();
            maxExp.text = maxExp_St.ToString();
        }

        expBar.fillAmount = maxExp_St > 0 ? (float)exp_St / maxExp_St : 1;
    }

    /// <summary>
    /// Spawns the unlock effect under UnlockEffectPlace at 1.5x scale. The effect is created as
    /// soon as the coroutine starts, and the zero wait only ends it.
    /// </summary>
    IEnumerator WhiteAction()
    {
        GameObject ueffect = Instantiate(UnlockEffect, UnlockEffectPlace.transform.position, UnlockEffectPlace.transform.rotation);
        ueffect.transform.SetParent(UnlockEffectPlace);
        ueffect.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);

        yield return new WaitForSeconds(0.0f);
    }

    /// <summary>
    /// Puts characterNumber into the leader slot chosen by spPlayer.leaderNum (0, 1 or 2); any
    /// other value changes no slot. The slot's previous occupant loses its selectedChar marker
    /// before the slot is overwritten, and then SpawnPlayers rebuilds from the new slots.
    /// </summary>
    public void SelectCharacter(int characterNumber)
    {
        charDance.SetActive(true);
        charIdel.SetActive(false);
        selectCon.SaveSeletion(); // 캐릭터 셋팅 저장 메서드 호출.

        if (spPlayer.leaderNum == 0)
        {
            selectCon.selectedChar[PlayerPrefs.GetInt("ArmyLeader01")].gameObject.SetActive(false);
            PlayerPrefs.SetInt("ArmyLeader01", characterNumber);
            spPlayer.SelectedCharacter();  // 캐릭터 다시 셋팅
        }
        if (spPlayer.leaderNum == 1)
        {
            selectCon.selectedChar[PlayerPrefs.GetInt("ArmyLeader02")].gameObject.SetActive(false);
            PlayerPrefs.SetInt("ArmyLeader02", characterNumber);
            spPlayer.SelectedCharacter();  // 캐릭터 다시 셋팅
        }
        if (spPlayer.leaderNum == 2)
        {
            selectCon.selectedChar[PlayerPrefs.GetInt("ArmyLeader03")].gameObject.SetActive(false);
            PlayerPrefs.SetInt("ArmyLeader03", characterNumber);
            spPlayer.SelectedCharacter();  // 캐릭터 다시 셋팅
        }
        SeletedChar();
    }

    /// <summary>
    /// Shows the deselect button when ID is in any of the three leader slots; armySet cards leave
    /// the markers untouched.
    /// </summary>
    private void SeletedChar()
    {
        if (PlayerPrefs.GetInt("ArmyLeader01") == ID || PlayerPrefs.GetInt("ArmyLeader02") == ID
            || PlayerPrefs.GetInt("ArmyLeader03") == ID)
        {
            selectButton.SetActive(false);
            deSelectButton.SetActive(true);
            if (!armySet)
            {
                selectCon.selectedChar[ID].SetActive(true);
            }


        }
        else
        {
            selectButton.SetActive(true);
            deSelectButton.SetActive(false);
        }
    }

    /// <summary>
    /// Each slot is checked separately. If ID sits in more than one slot, all of them are set to 0
    /// and SpawnPlayers rebuilds once per slot.
    /// </summary>
    public void DeselectChar()
    {
        if (PlayerPrefs.GetInt("ArmyLeader01") == ID)
        {
            PlayerPrefs.SetInt("ArmyLeader01", 0);
            spPlayer.SelectedCharacter();  // 캐릭터 다시 셋팅
            selectCon.selectedChar[ID].SetActive(false);
        }

        if (PlayerPrefs.GetInt("ArmyLeader02") == ID)
        {
            PlayerPrefs.SetInt("ArmyLeader02", 0);
            spPlayer.SelectedCharacter();  // 캐릭터 다시 셋팅
            selectCon.selectedChar[ID].SetActive(false);
        }
        if (PlayerPrefs.GetInt("ArmyLeader03") == ID)
        {
            PlayerPrefs.SetInt("ArmyLeader03", 0);
            spPlayer.SelectedCharacter();  // 캐릭터 다시 셋팅
            selectCon.selectedChar[ID].SetActive(false);
        }
        selectButton.SetActive(true);
        deSelectButton.SetActive(false);
    }

    /// <summary>
    /// Stores num as the single selected girl. The buttons and markers change only when num matches
    /// this card's girlID, but SpawnPlayers is told to rebuild either way.
    /// </summary>
    public void SelectGirlNum(int num)
    {
        charDance.SetActive(true);
        charIdel.SetActive(false);
        PlayerPrefs.SetInt("GirlSelect", num); // girl 셋팅.
        if (girlID == PlayerPrefs.GetInt("GirlSelect"))
        {
            selectButton.SetActive(false);
            deSelectButton.SetActive(true);
            for (int i = 0; i < selectCon.selectedChar.Length; i++)
            {
                if (PlayerPrefs.GetInt("GirlSelect") == i)
                {
                    selectCon.selectedChar[i].SetActive(true);
                }
                else
                {
                    selectCon.selectedChar[i].SetActive(false);
                }
            }

       
        }

        spPlayer.Selectgirl(); // girl 캐릭터 다시 셋팅.

        
    }

    /// <summary>
    /// The two checks cannot both run, because the balance is tested before it is reduced. On
    /// success the stones are spent and saved before the unlock flag is written, and the assignment
    /// inside SetInt also sets the unlock field to 1.
    /// </summary>
    public void UnlockUseStone(int price)
    {
        if (dbM.catStone < price)
        {
            lobCon.Notstone.SetActive(true);
        }

        if (dbM.catStone >= price)
        {
            dbM.catStone -= price;
            dbM.User_SaveGoods();
            UnlockButton.SetActive(false);
            selectButton.SetActive(true);
            lockcat.SetActive(false);
            PlayerPrefs.SetInt("UnlockCat" + ID, unlock = 1);

            StartCoroutine(WhiteAction());

            lobCon.Notstone.SetActive(false);
        }
    }

    /// <summary>
    /// Works like UnlockUseStone but spends maxGold, shows Notgold on failure, and adds one to
    /// CatPoint on success.
    /// </summary>
    public void UnlockUseGold(int price)
    {
        if (dbM.maxGold < price)
        {
            lobCon.Notgold.SetActive(true);
        }

        if (dbM.maxGold >= price)
        {
            dbM.maxGold -= price;
            dbM.User_SaveGoods();
            UnlockButton.SetActive(false);
            selectButton.SetActive(true);
            lockcat.SetActive(false);
            PlayerPrefs.SetInt("UnlockCat" + ID, unlock = 1);

            StartCoroutine(WhiteAction());

            lobCon.Notgold.SetActive(false);
            PlayerPrefs.SetInt("CatPoint", PlayerPrefs.GetInt("CatPoint") + 1); // 캐릭터 대사용 #01
        }
    }

    /// <summary>
    /// Girl version: it writes the UnlockGirl key for girlID and leaves the unlock field unchanged.
    /// </summary>
    public void UnlockGirlStone(int price)
    {
        if (dbM.catStone < price)
        {
            lobCon.Notstone.SetActive(true);
        }

        if (dbM.catStone >= price)
        {
            dbM.catStone -= price;
            dbM.User_SaveGoods();
            UnlockButton.SetActive(false);
            selectButton.SetActive(true);
            lockcat.SetActive(false);
            PlayerPrefs.SetInt("UnlockGirl" + girlID, 1);

            StartCoroutine(WhiteAction());

            lobCon.Notstone.SetActive(false);
        }
    }

    /// <summary>
    /// Costs nothing, but needs relic flags 152 and 153 both set to 1. The item unlocks below work
    /// the same way with pairs 154/155, 156/157 and 158/159.
    /// </summary>
    public void UnlockGirlItemSera()
    {
        if(PlayerPrefs.GetInt("UnlockRelics152")==1 && PlayerPrefs.GetInt("UnlockRelics153")==1)
        {
            UnlockButton.SetActive(false);
            selectButton.SetActive(true);
            lockcat.SetActive(false);
            PlayerPrefs.SetInt("UnlockGirl" + girlID, 1);

            StartCoroutine(WhiteAction());

            lobCon.Notstone.SetActive(false);
        }
        else
        {
            // Failure shows NotItem, while success hides Notstone rather than NotItem.
            lobCon.NotItem.SetActive(true);
        }
    }

    public void UnlockGirlItemCm()
    {
        if (PlayerPrefs.GetInt("UnlockRelics154") == 1 && PlayerPrefs.GetInt("UnlockRelics155") == 1 )
        {
            UnlockButton.SetActive(false);
            selectButton.SetActive(true);
            lockcat.SetActive(false);
            PlayerPrefs.SetInt("UnlockGirl" + girlID, 1);

            StartCoroutine(WhiteAction());

            lobCon.Notstone.SetActive(false);
        }
        else
        {
            lobCon.NotItem.SetActive(true);
        }
    }

    public void UnlockGirlItemHood()
    {
        if (PlayerPrefs.GetInt("UnlockRelics156") == 1 && PlayerPrefs.GetInt("UnlockRelics157") == 1)
        {
            UnlockButton.SetActive(false);
            selectButton.SetActive(true);
            lockcat.SetActive(false);
            PlayerPrefs.SetInt("UnlockGirl" + girlID, 1);

            StartCoroutine(WhiteAction());

            lobCon.Notstone.SetActive(false);
        }
        else
        {
            lobCon.NotItem.SetActive(true);
        }
    }

    public void UnlockGirlItemParty()
    {
        if (PlayerPrefs.GetInt("UnlockRelics158") == 1 && PlayerPrefs.GetInt("UnlockRelics159") == 1)
        {
            UnlockButton.SetActive(false);
            selectButton.SetActive(true);
            lockcat.SetActive(false);
            PlayerPrefs.SetInt("UnlockGirl" + girlID, 1);

            StartCoroutine(WhiteAction());

            lobCon.Notstone.SetActive(false);
        }
        else
        {
            lobCon.NotItem.SetActive(true);
        }
    }


}
