/*
 * Drives a lobby screen and a battle scene for a party of three leaders, one soldier and one
 * support character; the Inspector flag inGame picks which. In the lobby it lays out the scene's
 * character objects and sells soldier training for gold. It also runs timed rest and adventure
 * tasks, whose progress is kept in PlayerPrefs across restarts, and levels the soldier and the
 * adventure track. In battle it clones the same party from prefabs and forwards skill buttons to
 * their Controller2D. Each timed task is a chain of one-second coroutines that raise an elapsed
 * counter toward a fixed target, and Timeis must run before WasAdventure so that offline time
 * counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start looks up scene objects by name: DatabaseManager and LevelControl always, plus LobbyControl
/// and GoogleLeaderBoard in the lobby. These names must exist in the scene.
/// </summary>
public class SpawnPlayers : MonoBehaviour
{


    /// <summary>
    /// Controller2D handles for leaders 1 to 3, the support character and the soldier. They are
    /// filled on demand by the skill methods and by rest completion, not in Start.
    /// </summary>
    private Controller2D p1;
    private Controller2D p2;
    private Controller2D p3;
    private Controller2D girl;
    private Controller2D soldierP;
    private LevelControl lvCon;
    /// <summary>
    /// Holds gold (maxGold), cat stones (catStone) and cans (catCanLive). Every purchase here
    /// subtracts from it first and then calls User_SaveGoods.
    /// </summary>
    private DatabaseManager dbm;
    /// <summary>
    /// Lobby only. It supplies the Notgold, Notstone and Notcan notices shown when a purchase can't
    /// be paid.
    /// </summary>
    private LobbyControl lobCon;
    private GoogleLeaderBoard google;

    public Text soldierLv_t;
    public Text soldierHp_t;
    public Text soldierAt_t;
    public Text soldierDf_t;

    public int leaderNum;
    /// <summary>
    /// Soldier prefabs indexed by soldierNum. All soldier spawn methods use this same index.
    /// </summary>
    public GameObject[] soldier;
    public Transform[] soldierSpawnPlace;
    /// <summary>
    /// Parents for leaders 1 to 3 in order. The skill methods read child 0 of each slot, so a
    /// leader must be the first child of its slot.
    /// </summary>
    public Transform[] playerSpawnPlace;
    /// <summary>
    /// Lobby positions only. SelectedCharacter copies their x and y and forces z to 0, while the
    /// parent is still the matching playerSpawnPlace entry.
    /// </summary>
    public Transform[] playerSpPositon;
    public Transform girlSpawnPlace;

    public Transform[] battlMapSpawnPlace;

    /// <summary>
    /// Three slot sets for the rest view, one per rest mode. RestCats picks the Gold set for
    /// restNum 0, the Ads set for 1 and the Stone set for 2. Each set needs at least three entries:
    /// leader 1's cat, leader 2's cat and the third cat.
    /// </summary>
    public Transform[] playerSpawnRestGold;
    public Transform[] playerSpawnPlaceRestAds;
    public Transform[] playerSpawnPlaceRestStone;

    /// <summary>
    /// Indexed by the values stored under ArmyLeader01 to 03. In the lobby these are scene objects
    /// that get moved into place; in battle they serve as prefabs for Instantiate. battlMapChar is
    /// indexed by the same loop counter, so it must be at least as long.
    /// </summary>
    public GameObject[] character;
    public GameObject[] battlMapChar;
    public GameObject[] girls;
    public GameObject[] girlsBuff;
    /// <summary>
    /// restCat and helpCat are indexed by leader value, and index 9 is used as a filler cat, so
    /// both arrays need at least ten entries.
    /// </summary>
    public GameObject[] restCat;
    public GameObject[] helpCat;

    /// <summary>
    /// Expected to be 0, 1 or 2. It picks both the slot set and the cat array in RestCats; any
    /// other value leaves where unchanged.
    /// </summary>
    public int restNum;
    /// <summary>
    /// Slot set chosen by RestCats. It is null until the first valid restNum is used.
    /// </summary>
    private Transform[] where;

    public Button[] notNullChar;

    /// <summary>
    /// Training counts per stat, floored to 1 when loaded. They set the price tier and the level-40
    /// lock in SoldierLevelMax.
    /// </summary>
    public int soldierLevelAt;
    public int soldierLevelDf;
    public int soldierLevelHp;
    /// <summary>
    /// The displayed stats are the stored base key plus the matching So* bonus key. Every write
    /// subtracts the bonus again, so only the base part is stored.
    /// </summary>
    public int soldierHp;
    public int soldiermaxHp;
    public int soldierAtt;
    public int soldierDfc;
    public Text atNow;
    public Text atUp;
    public Text dfNow;
    public Text dfUp;
    public Text hpNow;
    public Text hpUp;
    public GameObject[] closedTraining;

    public Text priceAt;
    public Text priceDf;
    public Text priceHp;

    /// <summary>
    /// Training purchases since the last soldier level. maxExp of them raise SoldierTotalLevel by
    /// one.
    /// </summary>
    private int exp;
    private int maxExp;
    private int levelNow;
    private int levelEnd;
    public Image expGage;
    public Text levels;
    private int soldierNum;
    private int tPriceAt;
    private int tPriceDf;
    private int tPriceHp;
    private int catStone;


    /// <summary>
    /// Inspector flag. True in the battle scene, where Start only spawns prefabs; false in the
    /// lobby, where Start restores timers, stats and levels.
    /// </summary>
    public bool inGame;

    //АXАU
    private float timeSpanAtt;
    /// <summary>
    /// Each timer uses three fields. timeSpan counts elapsed seconds up, checkTime is the target
    /// set by the matching Timer method, and timeText counts remaining seconds down for the label.
    /// A task is done once timeSpan reaches checkTime.
    /// </summary>
    private float checkTimeAtt;
    private float timeTextAtt;
    //КE
    private float timeSpanDfc;
    private float checkTimeDfc;
    private float timeTextDfc;
    //ЪAИ
    private float timeSpanHp;
    private float checkTimeHp;
    private float timeTextHp;
    //ЈA
    private float timeSpanRe;
    private float checkTimeRe;
    private float timeTextRe;

    /// <summary>
    /// traingButton and traingButtonNow are paired by index: 0 attack, 1 defence, 2 HP, 3 to 5 the
    /// three rest modes. The plain entry is the idle view and the Now entry the busy view.
    /// </summary>
    public GameObject[] traingButton;
    public GameObject[] traingButtonNow;
    public Text[] trainingTime;

    //КEПљДСАц
    private Coroutine At_coroutine;
    /// <summary>
    /// Each handle holds the newest tick of its chain. When the finishing tick stops its handle,
    /// the handle is that tick itself.
    /// </summary>
    private Coroutine Df_coroutine;
    private Coroutine Hp_coroutine;
    private Coroutine Re_coroutine;

    public Button[] soldierUpButton;

    //ОоЧшАц
    public Button av01_Button;
    public Button av02_Button;
    public Button av03_Button;
    public Button av04_Button;

    /// <summary>
    /// Entries 0 to 3 are the start views of adventures 1 to 4, and entries 4 to 7 their
    /// in-progress views. Starting adventure k hides entry k and shows entry k+4.
    /// </summary>
    public GameObject[] adventureStart;

    //ОоЧш ЗЙКЇ
    public int adventureLevel; //ОоЧш ЗЙКЇ
    public int avExp;        //ОоЧш АцЧшФЁ
    public int avMaxExp;        //ОоЧш ИЧ АцЧшФЁ

    //ОоЧш ЗЙКЇ ХиНКЦЎ
    public Text adventureLevelTx;        //ОоЧш ЗЙКЇ ХиНКЦЎ
    public Text avExpTx;        //ОоЧш АцЧшФЁ ХиНКЦЎ
    public Text avMaxExpTx;        //ОоЧш ИЧ АцЧшФЁ ХиНКЦЎ

    //ОоЧшАц
    private Coroutine av01_coroutine;
    private Coroutine av02_coroutine;
    private Coroutine av03_coroutine;
    private Coroutine av04_coroutine;

    //ОоЧш01
    private float timeSpanAv01;
    private float checkTimeAv01;
    private float timeTextAv01;
    //ОоЧш02
    private float timeSpanAv02;
    private float checkTimeAv02;
    private float timeTextAv02;
    //ОоЧш03
    private float timeSpanAv03;
    private float checkTimeAv03;
    private float timeTextAv03;
    //ОоЧш04
    private float timeSpanAv04;
    private float checkTimeAv04;
    private float timeTextAv04;

    /// <summary>
    /// Countdown labels for adventures 1 to 4, in that order.
    /// </summary>
    public Text[] adventureTime;

    /// <summary>
    /// Reward pools for adventures 1 to 4. A random index is drawn from each, so every pool must
    /// hold at least one prefab.
    /// </summary>
    public GameObject[] adventureItemA;
    public GameObject[] adventureItemB;
    public GameObject[] adventureItemC;
    public GameObject[] adventureItemD;

    /// <summary>
    /// Lock covers for the slots that open at adventure levels 10, 20 and 30.
    /// </summary>
    public GameObject[] avItemLock;

    /// <summary>
    /// Twelve reward slots, three per adventure: 0 to 2, 3 to 5, 6 to 8 and 9 to 11. The Reward
    /// methods fill them and ClosedResult empties them.
    /// </summary>
    public Transform[] itemPlace;

    private int itemNum;

    public GameObject traEffect;
    public GameObject resEffect;
    public GameObject levelupEff;
    public GameObject openPlaceAd;

    public GameObject traEffectPlace;
    public GameObject armyEffectPlace;
    public GameObject levelupPlace;
    public GameObject openPlaceAdPlace;

    public GameObject adventure_Result;
    /// <summary>
    /// One result panel per adventure. It is shown on completion and hidden again by ClosedResult.
    /// </summary>
    public GameObject[] adventure_Result_set;
    public GameObject adventure_Result_G;

    // Use this for initialization
    void Start()
    {
        // Found by object name. A renamed scene object makes every gold, stone and can transaction
        // below fail.
        dbm = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        lvCon = GameObject.Find("LevelControl").GetComponent<LevelControl>();

        // Both calls come before the inGame branch because each one chooses between lobby layout
        // and battle spawning by itself.
        SelectedCharacter();
        Selectgirl();

        if (!inGame)
        {
            // Only the lobby looks these up. Methods that touch lobCon or google (purchases,
            // AVLevel, the rest coroutines) therefore expect the lobby.
            lobCon = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();
            google = GameObject.Find("GoogleLeaderBoard").GetComponent<GoogleLeaderBoard>();

            // GameStart reads 0 only before the first lobby launch has finished. Seeding
            // SaveAttTime here gives Timeis a stamp to parse on later launches.
            if (PlayerPrefs.GetInt("GameStart") == 0)
            {
                PlayerPrefs.SetString("SaveAttTime", DateTime.Now.ToString());
            }

            if (PlayerPrefs.GetInt("GameStart") == 1)
            {
                // Must come before WasAdventure. Timeis folds the seconds since SaveAttTime into
                // the stored timeSpan and timeText keys that the restore pass compares.
                Timeis();

            }

            WasAdventure();

            // Set after the restore pass, so the very first launch never runs Timeis.
            PlayerPrefs.SetInt("GameStart", 1);

            exp = PlayerPrefs.GetInt("SoldierTotalexp");

            // Example: SoldierAtt 4 and SoAtt 2 show 6. An empty save gives 0, which the floor
            // below lifts to 1.
            soldierAtt = PlayerPrefs.GetInt("SoldierAtt") + PlayerPrefs.GetInt("SoAtt");
            soldierDfc = PlayerPrefs.GetInt("SoldierDfc") + PlayerPrefs.GetInt("SoDf");
            soldierHp = PlayerPrefs.GetInt("SoldiermaxHp") + PlayerPrefs.GetInt("SoHp");


            if (soldierAtt < 1)
            {
                soldierAtt = 1;
            }

            if (soldierDfc < 1)
            {
                soldierDfc = 1;
            }

            // HP uses a floor of 50 instead of 1, so a fresh save starts with 50 maximum HP.
            if (soldierHp < 50)
            {
                soldierHp = 50;
            }

            // Current HP starts full.
            soldiermaxHp = soldierHp;

            // Applies exp that was already saved; three stored purchases become a level here. It
            // also fills the preview labels and the level bar.
            LevelUp();

            SoldierStatus();

            // Read after WasAdventure, which may already have raised and saved it.
            avExp = PlayerPrefs.GetInt("AdventureLevelExp");
            AVLevel();
            AvItemLock();

            //АГЙц КЮКаРЏЙЋ ШЎРЮ, НУРлНУ ШЎРЮ
            soldierLevelDf = PlayerPrefs.GetInt("SoldierLevelDf");

            // A missing key reads as 0, so each training level is floored to 1. PriceText, called
            // after these reads, needs them, and SoldierLevelMax then locks any stat already at
            // 40.
            if (soldierLevelDf < 1)
            {
                soldierLevelDf = 1;
            }

            soldierLevelAt = PlayerPrefs.GetInt("SoldierLevelAt");

            if (soldierLevelAt < 1)
            {
                soldierLevelAt = 1;
            }

            soldierLevelHp = PlayerPrefs.GetInt("SoldierLevelHp");

            if (soldierLevelHp < 1)
            {
                soldierLevelHp = 1;
            }

            //ШВЗее­АЁРЏЙЋ КЮКаРЏЙЋ ШЎРЮ, НУРлНУ ШЎРЮ
            PriceText();

            //МвСіЧвМіРжДТ ЗЙКЇ 40РЬЛѓРЛ ОШЛчАЁШЏ
            SoldierLevelMax();
        }

        if (inGame)
        {
            // In battle only the soldier is added here. The leaders and the support character were
            // already cloned by the two calls above.
            SoldierSpawn();

            //АГЙц КЮКаРЏЙЋ ШЎРЮ, НУРлНУ ШЎРЮ
            soldierLevelDf = PlayerPrefs.GetInt("SoldierLevelDf");

            // Same floors as in the lobby, so the price texts are valid in battle too.
            if (soldierLevelDf < 1)
            {
                soldierLevelDf = 1;
            }

            soldierLevelAt = PlayerPrefs.GetInt("SoldierLevelAt");

            if (soldierLevelAt < 1)
            {
                soldierLevelAt = 1;
            }

            soldierLevelHp = PlayerPrefs.GetInt("SoldierLevelHp");

            if (soldierLevelHp < 1)
            {
                soldierLevelHp = 1;
            }

            //ШВЗее­АЁРЏЙЋ КЮКаРЏЙЋ ШЎРЮ, НУРлНУ ШЎРЮ
            PriceText();
        }
    }

    /// <summary>
    /// ЗЮКёПЁМ­ КЏШ­ЕШ ГЩА сОФЁИІ КИСЄ
    /// </summary>
    public void SoldierStatus()
    {
        // Copies the cached stat fields to the labels. The level label shows SoldierTotalLevel
        // plus one, so a stored 0 reads as level 1.
        soldierAt_t.text = soldierAtt.ToString();
        soldierDf_t.text = soldierDfc.ToString();
        soldierHp_t.text = soldierHp.ToString();
        soldierLv_t.text = (PlayerPrefs.GetInt("SoldierTotalLevel") + 1).ToString();
    }

    public void ReSpwanLeader01()
    {
        // A stored value of 0 spawns nothing, so 0 works as an empty slot. The battle branch of
        // SelectedCharacter repeats this block.
        if (PlayerPrefs.GetInt("ArmyLeader01") != 0)
        {
            GameObject leader = Instantiate(character[PlayerPrefs.GetInt("ArmyLeader01")], playerSpawnPlace[0].transform.position, playerSpawnPlace[0].transform.rotation);
            leader.transform.SetParent(playerSpawnPlace[0]);
            leader.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            // Sorting orders 2, 4 and 8 for leaders 1 to 3, with the soldier at 6, draw the
            // soldier between the second and third leader.
            leader.GetComponentInChildren<Renderer>().sortingOrder = 2;
            leader.GetComponent<Controller2D>().battleId = 0;
            // battleId equals the slot index 0 to 2. The P name marks the clone in the hierarchy.
            leader.name = "P01";
        }
    }

    public void ReSpwanLeader02()
    {
        if (PlayerPrefs.GetInt("ArmyLeader02") != 0)
        {
            GameObject leader = Instantiate(character[PlayerPrefs.GetInt("ArmyLeader02")], playerSpawnPlace[1].transform.position, playerSpawnPlace[1].transform.rotation);
            leader.transform.SetParent(playerSpawnPlace[1]);
            leader.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            leader.GetComponentInChildren<Renderer>().sortingOrder = 4;
            leader.GetComponent<Controller2D>().battleId = 1;
            leader.name = "P02";
        }
    }

    public void ReSpwanLeader03()
    {
        if (PlayerPrefs.GetInt("ArmyLeader03") != 0)
        {
            GameObject leader = Instantiate(character[PlayerPrefs.GetInt("ArmyLeader03")], playerSpawnPlace[2].transform.position, playerSpawnPlace[2].transform.rotation);
            leader.transform.SetParent(playerSpawnPlace[2]);
            leader.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
            leader.GetComponentInChildren<Renderer>().sortingOrder = 8;
            leader.GetComponent<Controller2D>().battleId = 2;
            leader.name = "P03";
        }
    }

    public void ReSpwanLSoldier()
    {
        // Builds the same clone as SoldierSpawn. The name S01 is what SoldierSkill searches for.
        GameObject leader = Instantiate(soldier[soldierNum], soldierSpawnPlace[0].transform.position, soldierSpawnPlace[0].transform.rotation);
        leader.transform.SetParent(soldierSpawnPlace[0]);
        leader.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        leader.GetComponentInChildren<Renderer>().sortingOrder = 6;
        leader.name = "S01";
        
    }

    public void SelectedCharacter()
    {
        if (!inGame)
        {
            // Hides each entry whose index differs from at least one leader value. The leader
            // entries are switched back on right below, so in effect only they stay visible.
            for (int i = 0; i < character.Length; i++)
            {
                if (PlayerPrefs.GetInt("ArmyLeader01") != i || PlayerPrefs.GetInt("ArmyLeader02") != i || PlayerPrefs.GetInt("ArmyLeader03") != i)
                {
                    character[i].SetActive(false);
                    battlMapChar[i].SetActive(false);
                }
            }

            //ЗЮКёучРЯ НЧЧрНУ , ЦЎЗЙРЬДзМТ ГЁГЊИщ КЮИ№ ЙйВйБт, ЦЎЗЙРЬДзМТ ЕЧДТ ЕПОШ ОЦАЁ РќУМ ЛчЖѓСГРЛАЭ
            character[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
            // Lobby leaders go under their slot at scale 0.5, at the matching playerSpPositon
            // point with z 0. SetParent keeps world position, so the order of these calls does not
            // change where they end up. If two leader keys hold the same index, one object serves
            // both and ends in the later slot.
            character[PlayerPrefs.GetInt("ArmyLeader01")].transform.SetParent(playerSpawnPlace[0].transform);
            character[PlayerPrefs.GetInt("ArmyLeader01")].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            character[PlayerPrefs.GetInt("ArmyLeader01")].transform.position = new Vector3(playerSpPositon[0].transform.position.x, playerSpPositon[0].transform.position.y, 0);

            character[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
            character[PlayerPrefs.GetInt("ArmyLeader02")].transform.position = new Vector3(playerSpPositon[1].transform.position.x, playerSpPositon[1].transform.position.y, 0);
            character[PlayerPrefs.GetInt("ArmyLeader02")].transform.SetParent(playerSpawnPlace[1]);
            character[PlayerPrefs.GetInt("ArmyLeader02")].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            character[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(true);
            character[PlayerPrefs.GetInt("ArmyLeader03")].transform.position = new Vector3(playerSpPositon[2].transform.position.x, playerSpPositon[2].transform.position.y, 0);
            character[PlayerPrefs.GetInt("ArmyLeader03")].transform.SetParent(playerSpawnPlace[2]);
            character[PlayerPrefs.GetInt("ArmyLeader03")].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

            //ЗЮКёФГИЏХЭ
            battlMapChar[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
            battlMapChar[PlayerPrefs.GetInt("ArmyLeader01")].transform.position = new Vector3(battlMapSpawnPlace[0].transform.position.x, battlMapSpawnPlace[0].transform.position.y, 0);
            battlMapChar[PlayerPrefs.GetInt("ArmyLeader01")].transform.SetParent(battlMapSpawnPlace[0].transform);

            battlMapChar[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
            battlMapChar[PlayerPrefs.GetInt("ArmyLeader02")].transform.position = new Vector3(battlMapSpawnPlace[1].transform.position.x, battlMapSpawnPlace[1].transform.position.y, 0);
            battlMapChar[PlayerPrefs.GetInt("ArmyLeader02")].transform.SetParent(battlMapSpawnPlace[1]);

            battlMapChar[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(true);
            battlMapChar[PlayerPrefs.GetInt("ArmyLeader03")].transform.position = new Vector3(battlMapSpawnPlace[2].transform.position.x, battlMapSpawnPlace[2].transform.position.y, 0);
            battlMapChar[PlayerPrefs.GetInt("ArmyLeader03")].transform.SetParent(battlMapSpawnPlace[2]);
        }

        if (inGame)
        {
            // Battle start clones each non-empty leader at scale 0.3. This matches the
            // ReSpwanLeader methods exactly.
            if (PlayerPrefs.GetInt("ArmyLeader01") != 0)
            {
                GameObject leader = Instantiate(character[PlayerPrefs.GetInt("ArmyLeader01")], playerSpawnPlace[0].transform.position, playerSpawnPlace[0].transform.rotation);
                leader.transform.SetParent(playerSpawnPlace[0]);
                leader.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                leader.GetComponentInChildren<Renderer>().sortingOrder = 2;
                leader.GetComponent<Controller2D>().battleId = 0;
                leader.name = "P01";
            }

            if (PlayerPrefs.GetInt("ArmyLeader02") != 0)
            {
                GameObject leader = Instantiate(character[PlayerPrefs.GetInt("ArmyLeader02")], playerSpawnPlace[1].transform.position, playerSpawnPlace[1].transform.rotation);
                leader.transform.SetParent(playerSpawnPlace[1]);
                leader.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                leader.GetComponentInChildren<Renderer>().sortingOrder = 4;
                leader.GetComponent<Controller2D>().battleId = 1;
                leader.name = "P02";
            }

            if (PlayerPrefs.GetInt("ArmyLeader03") != 0)
            {
                GameObject leader = Instantiate(character[PlayerPrefs.GetInt("ArmyLeader03")], playerSpawnPlace[2].transform.position, playerSpawnPlace[2].transform.rotation);
                leader.transform.SetParent(playerSpawnPlace[2]);
                leader.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                leader.GetComponentInChildren<Renderer>().sortingOrder = 8;
                leader.GetComponent<Controller2D>().battleId = 2;
                leader.name = "P03";
            }
        }
    }

    //БйАХИЎ
    public void Selectgirl()
    {
        if (!inGame)
        {
            //RPGХЌЗЁНЧ ЦаХА ПРКъСЇИЖДй КЏАцЧиСрОпЕЪ, ЙцЙ§ Л§АЂЧиКИБт(OnDestroy УпУМЧЯБт?)
            for (int i = 0; i < girls.Length; i++)
            {
                // Everything except the selected index is hidden in both arrays. The two branches
                // below then choose between the plain and the buffed variant.
                if (PlayerPrefs.GetInt("GirlSelect") != i)
                {
                    girls[i].SetActive(false);
                    girlsBuff[i].SetActive(false);
                }
            }

            // BuffAll 0 means no rest buff: all buffed variants are hidden and the plain support
            // character is placed at girlSpawnPlace with z 0.
            if (PlayerPrefs.GetInt("BuffAll") == 0)
            {
                for (int i = 0; i < girls.Length; i++)
                {
                    girlsBuff[i].SetActive(false);
                }

                //ПЉРхИИ ЙоОЦПР, ЙіЧС ЙнПЕЕШ НКХГЛчПы
                girls[PlayerPrefs.GetInt("GirlSelect")].SetActive(true);
                girls[PlayerPrefs.GetInt("GirlSelect")].transform.position = new Vector3(girlSpawnPlace.transform.position.x, girlSpawnPlace.transform.position.y, 0);
                girls[PlayerPrefs.GetInt("GirlSelect")].transform.SetParent(girlSpawnPlace);
            }

            // Any BuffAll of 1 or more switches to the buffed variant; the rest coroutines write 3
            // or 5.
            if (PlayerPrefs.GetInt("BuffAll") >= 1)
            {
                for (int i = 0; i < girls.Length; i++)
                {
                    girls[i].SetActive(false);
                }
                //ЙіЧС ПЉРеРЬ РжДйИщ
                girlsBuff[PlayerPrefs.GetInt("GirlSelect")].SetActive(true);
                girlsBuff[PlayerPrefs.GetInt("GirlSelect")].transform.position = new Vector3(girlSpawnPlace.transform.position.x, girlSpawnPlace.transform.position.y, 0);
                girlsBuff[PlayerPrefs.GetInt("GirlSelect")].transform.SetParent(girlSpawnPlace);
            }
        }

        if (inGame)
        {
            // In battle the plain prefab is cloned whatever BuffAll holds.
            GameObject girlClone = Instantiate(girls[PlayerPrefs.GetInt("GirlSelect")], girlSpawnPlace.transform.position, girlSpawnPlace.transform.rotation);
            girlClone.transform.SetParent(girlSpawnPlace);
            girlClone.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        }


    }

    public void SoldierSpawnLobby()
    {
        // Lobby version: scale 0.5, with no rename and no sorting order. A second copy goes to
        // slot 1 only when SoldierPoint is exactly 1.
        GameObject Sincheonsa = Instantiate(soldier[soldierNum], soldierSpawnPlace[0].transform.position, soldierSpawnPlace[0].transform.rotation);
        Sincheonsa.transform.SetParent(soldierSpawnPlace[0]);
        Sincheonsa.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        if (PlayerPrefs.GetInt("SoldierPoint") == 1)
        {
            GameObject Sincheonsa2 = Instantiate(soldier[soldierNum], soldierSpawnPlace[1].transform.position, soldierSpawnPlace[1].transform.rotation);
            Sincheonsa2.transform.SetParent(soldierSpawnPlace[1]);
            Sincheonsa2.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }
    }

    public void SoldierSpawn()
    {
        // Battle version: scale 0.3, sorting order 6 and the name S01, which SoldierSkill depends
        // on.
        GameObject Sincheonsa = Instantiate(soldier[soldierNum], soldierSpawnPlace[0].transform.position, soldierSpawnPlace[0].transform.rotation);
        Sincheonsa.transform.SetParent(soldierSpawnPlace[0]);
        Sincheonsa.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        Sincheonsa.GetComponentInChildren<Renderer>().sortingOrder = 6;
        Sincheonsa.name = "S01";
    }

    public void Army01Skill()
    {
        // Looks up the controller on each press. Slot 0 must have a child; when ArmyLeader01 is 0
        // nothing was cloned and GetChild(0) throws.
        p1 = playerSpawnPlace[0].GetChild(0).GetComponent<Controller2D>();
        p1.Skill();
    }

    public void Army02Skill()
    {
        p2 = playerSpawnPlace[1].GetChild(0).GetComponent<Controller2D>();
        p2.Skill();
    }

    public void Army03Skill()
    {
        p3 = playerSpawnPlace[2].GetChild(0).GetComponent<Controller2D>();
        p3.Skill();
    }


    public void GirlSkill()
    {
        // Takes an active object tagged Girl, so the support character prefab must carry that tag.
        girl = GameObject.FindGameObjectWithTag("Girl").GetComponent<Controller2D>();
        girl.Skill();
    }

    public void SoldierSkill()
    {
        // Depends on the S01 name given at spawn.
        soldierP = GameObject.Find("S01").GetComponent<Controller2D>();
        soldierP.Skill();
    }



    public void SetLeaderNum(int num)
    {
        leaderNum = num;

    }


    //КЮДыРЏЙЋ ШЎРЮЧиЕЮДТ КЮКаПЁМ­ ГЉЖєРИИщ ОШЕЪ,
    //СІРлРќПЁ ЙЬИЎ ШЮЗГ ЦЎЗЙРЬДз ЙіЦА ДЉИЃИщ ГЁГЊДТ КЮКа ЕюЗЯ ШРГЊ БзГЩ КвЗЏ ДйНУ СЄРЧ ИЖРњАэ АмАнИИ ЙАОюЕЮИщ ГЁГЗ
    private void checkTrLevel()
    {
        //АГЙц
        atNow.text = soldierAtt.ToString();
        // Preview labels. Attack and defence rise by 1 per training and max HP by 20, matching
        // what the purchase methods add.
        atUp.text = (soldierAtt + 1).ToString();
        dfNow.text = soldierDfc.ToString();
        dfUp.text = (soldierDfc + 1).ToString();
        hpNow.text = soldiermaxHp.ToString();
        hpUp.text = (soldiermaxHp + 20).ToString();
    }


    private void LevelUp()
    {
        checkTrLevel();

        //ПЉБтМ­КЮХЭ ЛчДлРЬРдДЯДй. exp == ДмАшАЁ ИЙРЬ ПУЖѓАЅМіЗЯ ДйРНДмАш exp АЊРЬ ИЙРЬ ЧЪПфЧЯАд РдЗТЧиГѕРН
        levelNow = PlayerPrefs.GetInt("SoldierTotalLevel");
        // Every soldier level costs a flat three trainings. exp resets to 0 on level-up, so a call
        // gains at most one level.
        maxExp = 3;

        if (exp >= maxExp)
        {
            levelNow = levelNow + 1;
            exp = 0;

            //АцЧшФЁ, ЗЙКЇ ОїЧейлМККЮ
            PlayerPrefs.SetInt("SoldierTotalLevel", levelNow);
        }

        //ЗЙКЇ ХиНКЦЎ ЙнПЕ
        levels.text = (levelNow + 1).ToString();
        // Written even when unchanged, so the stored exp matches the field after each purchase.
        PlayerPrefs.SetInt("SoldierTotalexp", exp);

        //АцЧшФЁЙй
        expGage.fillAmount = (float)levelNow / 40;

        if (levelNow == 39)
        {
            expGage.fillAmount = 1;
        }

    }

    /// <summary>
    /// ЗЮКёПЁМ­ НУАЃПЁ ЙЋО№ ЦЎЗЙРЬДз, ХИРгРЛ МГСЄЧиНр ЙнПЕЧиСм, ПјЗЁ ЙЙ ЙйВлАЊ ЛчПы, КЏКИ, ЧкЕ№ЧэРЬСй, 
    /// РЬАХ ЙЎСІГЊ РхПљЕЧРжДТАЊХи МКИЎЕЧСі ОЪДТ КЮКа ЛьЦѕКгОпЧ«
    /// </summary>
    private void WasTraining()
    {

        //ЦЎЗЙРЬДз ОюХзРЮРЇВю ДѕЧЯБт
        if (PlayerPrefs.GetInt("StartTrainingAtt") == 1)
        {
            // Restores an attack training saved as running. The stored span already includes
            // offline seconds from Timeis. If the target is reached, +1 level and +1 attack are
            // applied and saved now; otherwise the countdown resumes.
            traingButton[0].SetActive(false);
            traingButtonNow[0].SetActive(true);
            // TimerAtt runs before the comparison. Until it does, checkTimeAtt is 0 and any stored
            // span would count as finished.
            TimerAtt();
            timeTextAtt = PlayerPrefs.GetFloat("timeTextAtt");
            timeSpanAtt = PlayerPrefs.GetFloat("timeSpanAtt");

            if (timeSpanAtt >= checkTimeAtt)
            {
                soldierLevelAt++;
                soldierAtt++;
                SoldierLevelMax();
                PlayerPrefs.SetInt("SoldierAtt", soldierAtt - PlayerPrefs.GetInt("SoAtt"));
                PlayerPrefs.SetInt("SoldierLevelAt", soldierLevelAt);
                PriceText();
                traingButton[0].SetActive(true);
                traingButtonNow[0].SetActive(false);
                PlayerPrefs.SetInt("StartTrainingAtt", 0);
            }
            else
            {
                ActionAtt();
            }
        }

        //ЦЎЗЙРЬДз ЕðЦфНК ДѕЧЯБт
        if (PlayerPrefs.GetInt("StartTrainingDfc") == 1)
        {
            traingButton[1].SetActive(false);
            traingButtonNow[1].SetActive(true);
            TimerDfc();
            timeTextDfc = PlayerPrefs.GetFloat("timeTextDfc");
            timeSpanDfc = PlayerPrefs.GetFloat("timeSpanDfc");

            if (timeSpanDfc >= checkTimeDfc)
            {
                soldierLevelDf++;
                soldierDfc++;
                SoldierLevelMax();
                PlayerPrefs.SetInt("SoldierDfc", soldierDfc - PlayerPrefs.GetInt("SoDf"));
                PlayerPrefs.SetInt("SoldierLevelDf", soldierLevelDf);
                PriceText();
                traingButton[1].SetActive(true);
                traingButtonNow[1].SetActive(false);
                PlayerPrefs.SetInt("StartTrainingDfc", 0);
            }
            else
            {
                ActionDfc();
            }
        }

        //ЦЎЗЙРЬДз ЗЙРЬСю ДѕЧЯБт
        if (PlayerPrefs.GetInt("StartTrainingHp") == 1)
        {
            traingButton[2].SetActive(false);
            traingButtonNow[2].SetActive(true);
            TimerHp();
            timeTextHp = PlayerPrefs.GetFloat("timeTextHp");
            timeSpanHp = PlayerPrefs.GetFloat("timeSpanHp");

            if (timeSpanHp >= checkTimeHp)
            {
                soldierLevelHp++;
                // HP is recomputed here as 20 per level, so level 6 gives 120, and current HP is
                // set equal to the maximum.
                soldierHp = soldierLevelHp * 20;
                soldiermaxHp = soldierLevelHp * 20;
                SoldierLevelMax();
                PlayerPrefs.SetInt("SoldierLevelHp", soldierLevelHp);
                PlayerPrefs.SetInt("SoldierHp", soldierHp);
                PlayerPrefs.SetInt("SoldiermaxHp", soldiermaxHp);
                PriceText();
                traingButton[2].SetActive(true);
                traingButtonNow[2].SetActive(false);
                PlayerPrefs.SetInt("StartTrainingHp", 0);
            }
            else
            {
                ActionHp();
            }
        }

        //ЦЎЗЙРЬДз РчПф ДѕЧЯБт
        if (PlayerPrefs.GetInt("StartTrainingRe") == 1)
        {
            // Rest restore always uses the free slot set and cat layout.
            restNum = 0;
            traingButton[3].SetActive(false);
            traingButtonNow[3].SetActive(true);
            RestCats();
            TimerRe();
            timeTextRe = PlayerPrefs.GetFloat("timeTextRe");
            timeSpanRe = PlayerPrefs.GetFloat("timeSpanRe");

            if (timeSpanRe >= checkTimeRe)
            {
                // On completion each leader's hp_St is saved under Current_HP_ plus its charID.
                // All three leader slots must hold a child.
                p1 = playerSpawnPlace[0].GetChild(0).GetComponent<Controller2D>();
                p2 = playerSpawnPlace[1].GetChild(0).GetComponent<Controller2D>();
                p3 = playerSpawnPlace[2].GetChild(0).GetComponent<Controller2D>();
                PlayerPrefs.SetFloat("Current_HP_" + p1.charID, p1.hp_St);
                PlayerPrefs.SetFloat("Current_HP_" + p2.charID, p2.hp_St);
                PlayerPrefs.SetFloat("Current_HP_" + p3.charID, p3.hp_St);
                traingButton[3].SetActive(true);
                traingButtonNow[3].SetActive(false);
                PlayerPrefs.SetInt("StartTrainingRe", 0);
            }
            else
            {
                ActionRe();
            }
        }
    }

    /// <summary>
    /// ЙіЦАИЖДй Б§СЄ НУРл
    /// </summary>
    public void TrainingAttack()
    {
        // Price tiers: up to level 20 costs 20 per level, 21 to 30 costs 30 per level, and above
        // 30 costs 50 per level, because later branches overwrite earlier ones. Examples: level 20
        // costs 400, level 25 costs 750, level 35 costs 1750.
        if (soldierLevelAt <= 20)
        {
            tPriceAt = 20 * soldierLevelAt;
        }

        if (soldierLevelAt > 20)
        {
            tPriceAt = 20 * soldierLevelAt + 10 * soldierLevelAt;
        }

        if (soldierLevelAt > 30)
        {
            tPriceAt = 20 * soldierLevelAt + 30 * soldierLevelAt;
        }

        // The two gold checks exclude each other. A shortfall only shows the notice and changes
        // nothing else.
        if (dbm.maxGold < tPriceAt)
        {
            lobCon.Notgold.SetActive(true);
        }

        if (dbm.maxGold >= tPriceAt)
        {
            // Gold is spent and saved before the stat rises.
            dbm.maxGold = dbm.maxGold - tPriceAt;
            dbm.User_SaveGoods();

            // The stat rises at purchase time. The timer that follows only drives the busy button,
            // the countdown and the completion effect.
            soldierLevelAt++;
            soldierAtt++;
            exp++;
            // SoldierLevelMax locks the button once the level reaches 40. LevelUp counts this
            // purchase toward the soldier level and refreshes the previews.
            SoldierLevelMax();
            LevelUp();

            // The SoAtt bonus is taken off again, so only the base part is stored.
            PlayerPrefs.SetInt("SoldierAtt", soldierAtt - PlayerPrefs.GetInt("SoAtt"));
            PlayerPrefs.SetInt("SoldierLevelAt", soldierLevelAt);
            PriceText();
            traingButton[0].SetActive(false);
            traingButtonNow[0].SetActive(true);
            // A fresh run: span 0, a 10-second target, and the label starts at the target before
            // the first tick.
            timeSpanAtt = 0f;
            TimerAtt();
            timeTextAtt = checkTimeAtt;
            ActionAtt();

        }
    }

    public void TrainingDefence()
    {
        if (soldierLevelDf <= 20)
        {
            tPriceDf = 20 * soldierLevelDf;
        }

        if (soldierLevelDf > 20)
        {
            tPriceDf = 20 * soldierLevelDf + 10 * soldierLevelDf;
        }

        if (soldierLevelDf > 30)
        {
            tPriceDf = 20 * soldierLevelDf + 30 * soldierLevelDf;
        }

        if (dbm.maxGold < tPriceDf)
        {
            lobCon.Notgold.SetActive(true);
        }

        if (dbm.maxGold >= tPriceDf)
        {
            // Same flow as attack training: pay, raise defence by 1, count exp, then start a
            // 10-second display timer.
            dbm.maxGold = dbm.maxGold - tPriceDf;
            dbm.User_SaveGoods();

            soldierLevelDf++;
            soldierDfc++;
            exp++;
            SoldierLevelMax();
            LevelUp();

            PlayerPrefs.SetInt("SoldierDfc", soldierDfc - PlayerPrefs.GetInt("SoDf"));
            PlayerPrefs.SetInt("SoldierLevelDf", soldierLevelDf);
            PriceText();
            traingButton[1].SetActive(false);
            traingButtonNow[1].SetActive(true);
            timeSpanDfc = 0f;
            TimerDfc();
            timeTextDfc = checkTimeDfc;
            ActionDfc();
        }
    }

    public void TrainingHp()
    {
        if (soldierLevelHp <= 20)
        {
            tPriceHp = 20 * soldierLevelHp;
        }

        if (soldierLevelHp > 20)
        {
            tPriceHp = 20 * soldierLevelHp + 10 * soldierLevelHp;
        }

        if (soldierLevelHp > 30)
        {
            tPriceHp = 20 * soldierLevelHp + 30 * soldierLevelHp;
        }

        if (dbm.maxGold < tPriceHp)
        {
            lobCon.Notgold.SetActive(true);
        }

        if (dbm.maxGold >= tPriceHp)
        {
            dbm.maxGold = dbm.maxGold - tPriceHp;
            dbm.User_SaveGoods();

            soldierLevelHp++;
            // Adds 20 to the maximum, and current HP is refilled to the new maximum. Example: max
            // 70 becomes 90, and current HP becomes 90.
            soldierHp = soldiermaxHp + 20;
            soldiermaxHp = soldierHp;
            exp++;
            SoldierLevelMax();
            LevelUp();

            // Both HP keys are stored minus the SoHp bonus, which Start adds back on load.
            PlayerPrefs.SetInt("SoldierHp", soldierHp - PlayerPrefs.GetInt("SoHp"));
            PlayerPrefs.SetInt("SoldiermaxHp", soldiermaxHp - PlayerPrefs.GetInt("SoHp"));
            PlayerPrefs.SetInt("SoldierLevelHp", soldierLevelHp);
            PriceText();
            traingButton[2].SetActive(false);
            traingButtonNow[2].SetActive(true);
            timeSpanHp = 0f;
            TimerHp();
            timeTextHp = checkTimeHp;
            ActionHp();
        }
    }

    /// <summary>
    /// ШВЗее­ АЁАнКАЗЮ КЏРЏЙЋ ЙйВпСм, ЙоОЦПУЖЇИЖДй ЙйВяСЖАЃАЁДѕ ИТАд?
    /// </summary>
    private void PriceText()
    {
        //АјАнЧзИё
        if (soldierLevelAt <= 20)
        {
            // Same tiers as the purchase methods, taken from the current levels, so the labels
            // show the price of the next training.
            tPriceAt = 20 * soldierLevelAt;
        }

        if (soldierLevelAt > 20)
        {
            tPriceAt = 20 * soldierLevelAt + 10 * soldierLevelAt;
        }

        if (soldierLevelAt > 30)
        {
            tPriceAt = 20 * soldierLevelAt + 30 * soldierLevelAt;
        }


        //КЮДыРЏЙЋ
        if (soldierLevelDf <= 20)
        {
            tPriceDf = 20 * soldierLevelDf;
        }

        if (soldierLevelDf > 20)
        {
            tPriceDf = 20 * soldierLevelDf + 10 * soldierLevelDf;
        }

        if (soldierLevelDf > 30)
        {
            tPriceDf = 20 * soldierLevelDf + 30 * soldierLevelDf;
        }


        //ЗЙРЬСю
        if (soldierLevelHp <= 20)
        {
            tPriceHp = 20 * soldierLevelHp;
        }

        if (soldierLevelHp > 20)
        {
            tPriceHp = 20 * soldierLevelHp + 10 * soldierLevelHp;
        }

        if (soldierLevelHp > 30)
        {
            tPriceHp = 20 * soldierLevelHp + 30 * soldierLevelHp;
        }


        priceAt.text = tPriceAt.ToString();
        priceDf.text = tPriceDf.ToString();
        priceHp.text = tPriceHp.ToString();

    }

    private void TimerAtt()
    {
        // Every stat training lasts 10 counted seconds.
        checkTimeAtt = 10f;          //ШНМі ОюЖЛАдДј ГЊДЕРЧ СжАЃ СиДй, 1/15ФЅ РлОїРЬДЯБю ЧЯЗчБтСиРИЗЮ
    }

    private void TimerDfc()               //ШНМі ОюЖЛАдДј ГЊДЕРЧ СжАЃ СиДй, 1/15ФЅ РлОїРЬДЯБю ЧЯЗчБтСиРИЗЮ
    {
        checkTimeDfc = 10f;
    }

    private void TimerHp()               //ШНМі ОюЖЛАдДј ГЊДЕРЧ СжАЃ СиДй, 1/15ФЅ РлОїРЬДЯБю ЧЯЗчБтСиРИЗЮ
    {
        checkTimeHp = 10f;
    }

    private void TimerRe()      //ШНМі ОюЖЛАдДј ГЊДЕРЧ СжАЃ СиДй, 1/15ФЅ РлОїРЬДЯБю ЧЯЗчБтСиРИЗЮ
    {
        // Rest lasts 80 counted seconds.
        checkTimeRe = 80f;
    }

    private void ActionAtt()       //ЛчПыЙ§, ЙоОЦЕщПЉМ­ ШЃУтЧЯБт
    {
        // Keeps the newest handle so the finishing tick can stop it.
        At_coroutine = StartCoroutine(DegreAtt());
    }

    private void ActionDfc()
    {
        Df_coroutine = StartCoroutine(DegreDfc());
    }

    private void ActionHp()
    {
        Hp_coroutine = StartCoroutine(DegreHp());
    }

    private void ActionRe()
    {
        Re_coroutine = StartCoroutine(DegreRe());
    }

    //ОюЧУРЛ ВіРЛ ОяСІ НУРл
    private void OnApplicationQuit()
    {
        // Stamp for Timeis on the next launch. DateTime.ToString and DateTime.Parse both use the
        // current culture.
        PlayerPrefs.SetString("SaveAttTime", DateTime.Now.ToString());
    }

    /// <summary>
    /// АЂ ЙЋО№ЗЮ СјЧрЕЧДТСі ШЎРЮЧЯАэ , ХИРгРЛ 1УЪИЖДй СѕАЁЧиСрМ­ 0ПЁМ­ СЄЧиСј НУАЃИИХ­ ДР?
    /// ДоИЅА­ЧбЕЅ СЄШЎШї ИдСіДТ ОЪРН. ИТАд ЕюЗЯЧЯИщ ХИРгОЦЙљРЬЖѓМ­ ЕюЗЯРК Чд.
    /// СЄЧиСј НУАЃ ЕЧИщ ДЉИЃДТ ЙіЦА ЙйВо ШАМКШ­ КёШАМКШ­, БзИЎАэ ЕюЗЯЧЯДТ АЊ 0РИЗЮ ЙйВнЕк ДйНУ НУРл ЙіЦА обС§ЧЯБт
    /// </summary>
    private IEnumerator DegreAtt()
    {
        // One tick per coroutine. It shows the remaining seconds, advances span and text by one,
        // waits a second, and starts a fresh coroutine while time remains.
        if (timeTextAtt <= 0)
        {
            timeTextAtt = 0;
        }

        trainingTime[0].text = timeTextAtt.ToString("N0");

        if (timeSpanAtt < checkTimeAtt)
        {
            // Example with target 10 from span 0: ten ticks run and the label shows 10 down to 1.
            // The tick that brings span to 10 runs the completion block after its wait.
            timeTextAtt--;
            timeSpanAtt++;
            yield return new WaitForSeconds(1);
            if (timeSpanAtt < checkTimeAtt)
            {
                ActionAtt();
            }
        }

        // Also reached at once when a tick starts with span already at or past the target.
        if (timeSpanAtt >= checkTimeAtt)
        {
            // No newer tick was started, so the handle is this running coroutine.
            StopCoroutine(At_coroutine);
            traingButton[0].SetActive(true);
            traingButtonNow[0].SetActive(false);

            // Completion effect is cloned at the busy button's position, then moved under
            // traEffectPlace at unit scale.
            GameObject pera = Instantiate(traEffect, traingButtonNow[0].transform.position,
                                            traingButtonNow[0].transform.rotation);
            pera.transform.SetParent(traEffectPlace.transform);
            pera.transform.localScale = new Vector3(1f, 1f, 1f);

            SoldierStatus();
        }
    }

    private IEnumerator DegreDfc()
    {
        if (timeTextDfc <= 0)
        {
            timeTextDfc = 0;
        }

        // Defence tick; same steps as the attack tick, on label 1 and button pair 1.
        trainingTime[1].text = timeTextDfc.ToString("N0");

        if (timeSpanDfc < checkTimeDfc)
        {
            timeTextDfc--;
            timeSpanDfc++;
            yield return new WaitForSeconds(1);
            if (timeSpanDfc < checkTimeDfc)
            {
                ActionDfc();
            }
        }

        if (timeSpanDfc >= checkTimeDfc)
        {
            StopCoroutine(Df_coroutine);
            traingButton[1].SetActive(true);
            traingButtonNow[1].SetActive(false);

            GameObject pera = Instantiate(traEffect, traingButtonNow[1].transform.position,
                                            traingButtonNow[1].transform.rotation);
            pera.transform.SetParent(traEffectPlace.transform);
            pera.transform.localScale = new Vector3(1f, 1f, 1f);

            SoldierStatus();
        }
    }

    private IEnumerator DegreHp()
    {
        if (timeTextHp <= 0)
        {
            timeTextHp = 0;
        }

        // HP tick; same steps on label 2 and button pair 2.
        trainingTime[2].text = timeTextHp.ToString("N0");

        if (timeSpanHp < checkTimeHp)
        {
            timeTextHp--;
            timeSpanHp++;
            yield return new WaitForSeconds(1);
            if (timeSpanHp < checkTimeHp)
            {
                ActionHp();
            }
        }

        if (timeSpanHp >= checkTimeHp)
        {
            StopCoroutine(Hp_coroutine);
            traingButton[2].SetActive(true);
            traingButtonNow[2].SetActive(false);

            GameObject pera = Instantiate(traEffect, traingButtonNow[2].transform.position,
                                            traingButtonNow[2].transform.rotation);
            pera.transform.SetParent(traEffectPlace.transform);
            pera.transform.localScale = new Vector3(1f, 1f, 1f);

            SoldierStatus();
        }
    }

    private IEnumerator DegreRe()
    {
        if (timeTextRe <= 0)
        {
            timeTextRe = 0;
        }

        // Rest tick on label 3 and button pair 3. Of the four stat timers, it is the only one that
        // clears its own Start flag when it finishes.
        trainingTime[3].text = timeTextRe.ToString("N0");

        if (timeSpanRe < checkTimeRe)
        {
            timeTextRe--;
            timeSpanRe++;
            yield return new WaitForSeconds(1);
            if (timeSpanRe < checkTimeRe)
            {
                ActionRe();
            }
        }

        if (timeSpanRe >= checkTimeRe)
        {
            StopCoroutine(Re_coroutine);
            traingButton[3].SetActive(true);
            traingButtonNow[3].SetActive(false);

            GameObject pera = Instantiate(traEffect, traingButtonNow[3].transform.position,
                                            traingButtonNow[3].transform.rotation);
            pera.transform.SetParent(traEffectPlace.transform);
            pera.transform.localScale = new Vector3(1f, 1f, 1f);

            PlayerPrefs.SetInt("StartTrainingRe", 0);
            SoldierStatus();
        }
    }




    /// <summary>
    /// ОрМг НУАЃ ШЎРЮЧЯБт
    /// </summary>
    public void Timeis()
    {

        // Parses the stamp written on quit or at first launch. The difference to now is the
        // offline time.
        string TimerData = PlayerPrefs.GetString("SaveAttTime"); // РњРхЕШ НУАЃ
        DateTime oldDate = DateTime.Parse(TimerData);      // ЙЎРкП­ ЕЅРЬХЭИІ DATE ЧќНФРИЗЮ КЏШЏ
        TimeSpan difference = DateTime.Now - oldDate;     // ЧіРч НУАЃРЛ БлЗЮЙњ НУАЃРИЗЮ КЏАц

        // Example: 300 offline seconds add 300 to every span key and take 300 from every text key,
        // whether or not that task is running. For adventures the first tick after a start
        // rewrites both keys.
        PlayerPrefs.SetFloat("timeSpanAtt", PlayerPrefs.GetFloat("timeSpanAtt") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextAtt", PlayerPrefs.GetFloat("timeTextAtt") - Convert.ToSingle(difference.TotalSeconds));

        PlayerPrefs.SetFloat("timeSpanDfc", PlayerPrefs.GetFloat("timeSpanDfc") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextDfc", PlayerPrefs.GetFloat("timeTextDfc") - Convert.ToSingle(difference.TotalSeconds));

        PlayerPrefs.SetFloat("timeSpanHp", PlayerPrefs.GetFloat("timeSpanHp") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextHp", PlayerPrefs.GetFloat("timeTextHp") - Convert.ToSingle(difference.TotalSeconds));

        PlayerPrefs.SetFloat("timeSpanRe", PlayerPrefs.GetFloat("timeSpanRe") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextRe", PlayerPrefs.GetFloat("timeTextRe") - Convert.ToSingle(difference.TotalSeconds));

        //ОюЕхЙкНКАЁ РчПхРЏ НУАЃ, ОоЧшАЁ НУАЃ
        PlayerPrefs.SetFloat("timeSpanAv01", PlayerPrefs.GetFloat("timeSpanAv01") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextAv01", PlayerPrefs.GetFloat("timeTextAv01") - Convert.ToSingle(difference.TotalSeconds));

        PlayerPrefs.SetFloat("timeSpanAv02", PlayerPrefs.GetFloat("timeSpanAv02") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextAv02", PlayerPrefs.GetFloat("timeTextAv02") - Convert.ToSingle(difference.TotalSeconds));

        PlayerPrefs.SetFloat("timeSpanAv03", PlayerPrefs.GetFloat("timeSpanAv03") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextAv03", PlayerPrefs.GetFloat("timeTextAv03") - Convert.ToSingle(difference.TotalSeconds));

        PlayerPrefs.SetFloat("timeSpanAv04", PlayerPrefs.GetFloat("timeSpanAv04") + Convert.ToSingle(difference.TotalSeconds));
        PlayerPrefs.SetFloat("timeTextAv04", PlayerPrefs.GetFloat("timeTextAv04") - Convert.ToSingle(difference.TotalSeconds));

    }

    public void SetRestNum(int num)
    {

        // restNum is set before any cost check, so a failed payment still changes which slot set
        // the next RestCats call uses.
        restNum = num;

        // Mode 0 is free. It shows the busy view of button 3 and lays out the cats, but starts no
        // buff coroutine.
        if (num == 0)
        {
            traingButton[3].SetActive(false);
            traingButton[4].SetActive(true);
            traingButton[5].SetActive(true);
            traingButtonNow[3].SetActive(true);
            traingButtonNow[4].SetActive(false);
            traingButtonNow[5].SetActive(false);    
            RestCats();
            // BuffOn is set to 1 on every successful mode.
            PlayerPrefs.SetInt("BuffOn", 1);

        }

        if (num == 1)
        {
            // Mode 1 costs 200 gold and starts the coroutine that sets BuffAll to 3.
            if (dbm.maxGold < 200)
            {
                lobCon.Notgold.SetActive(true);
            }

            if (dbm.maxGold >= 200)
            {
                dbm.maxGold = dbm.maxGold - 200;
                dbm.User_SaveGoods();
                traingButton[3].SetActive(true);
                traingButton[4].SetActive(true);
                traingButton[5].SetActive(true);
                traingButtonNow[3].SetActive(false);
                traingButtonNow[4].SetActive(true);
                traingButtonNow[5].SetActive(false);
                RestCats();
                PlayerPrefs.SetInt("BuffOn", 1);
                RestAllCat04();
            }      
         
        }

        if (num == 2)
        {
            // Mode 2 costs one cat stone and starts the coroutine that sets BuffAll to 5.
            if (dbm.catStone < 1)
            {
                lobCon.Notstone.SetActive(true);
            }

            if (dbm.catStone >= 1)
            {
                dbm.catStone--;
                dbm.User_SaveGoods();
                traingButton[3].SetActive(true);
                traingButton[4].SetActive(true);
                traingButton[5].SetActive(true);
                traingButtonNow[3].SetActive(false);
                traingButtonNow[4].SetActive(false);
                traingButtonNow[5].SetActive(true);
                RestCats();
                PlayerPrefs.SetInt("BuffOn", 1);
                RestAllCat05();
            }   
           
        }



    }

    public void RestCats()
    {
        // Maps the rest mode to its slot set.
        if (restNum == 0)
        {
            where = playerSpawnRestGold;
        }

        if (restNum == 1)
        {
            where = playerSpawnPlaceRestAds;
        }

        if (restNum == 2)
        {
            where = playerSpawnPlaceRestStone;
        }

        // num is the cat for the third slot. It is 9 when leader 3 is 0; otherwise Random.value
        // below 0.5 gives about even odds between 9 and leader 3's index.
        int num = 0;

        if (PlayerPrefs.GetInt("ArmyLeader03") == 0)
        {
            num = 9;
        }
        else
        {
            if (UnityEngine.Random.value < 0.5f)
                num = 9;
            else
                num = PlayerPrefs.GetInt("ArmyLeader03");
        }

        //КўАёСіАЁ ОЦДЯИщ ЕЕПХ ОЦДЯИщ СЖАЧКЮПЉ
        if (restNum == 1)                                       //ЙЋЗсАЁ ОЦДЯИщ
        {
            //ИЎДѕАЁ ЕЮИэ ДйОјРЛЖЇ
            if (PlayerPrefs.GetInt("ArmyLeader01") == 0 && PlayerPrefs.GetInt("ArmyLeader02") == 0 && PlayerPrefs.GetInt("ArmyLeader03") == 0)
            {
                // With no leaders, only filler cat 9 is shown, in the middle slot.
                helpCat[9].SetActive(true);
                helpCat[9].transform.SetParent(where[1]);
                helpCat[9].transform.localScale = new Vector3(1f, 1f, 1f);
                helpCat[9].transform.position = new Vector3(where[1].transform.position.x, where[1].transform.position.y, 0);
            }
            else    //АэОчРЬ ЧЯГЊЖѓЕЕ РжОюЕЕ ДЧ, 2АГЖѓЕЕ РжОюЕЕ ДЧ
            {
                // Otherwise leader 1's and leader 2's cats go to slots 0 and 1, even when one of
                // them is 0, and num goes to slot 2. If two of these indexes match, the same
                // object is moved again and ends in the later slot.
                helpCat[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
                helpCat[PlayerPrefs.GetInt("ArmyLeader01")].transform.SetParent(where[0]);
                helpCat[PlayerPrefs.GetInt("ArmyLeader01")].transform.localScale = new Vector3(1f, 1f, 1f);
                helpCat[PlayerPrefs.GetInt("ArmyLeader01")].transform.position = new Vector3(where[0].transform.position.x, where[0].transform.position.y, 0);

                helpCat[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
                helpCat[PlayerPrefs.GetInt("ArmyLeader02")].transform.SetParent(where[1]);
                helpCat[PlayerPrefs.GetInt("ArmyLeader02")].transform.localScale = new Vector3(1f, 1f, 1f);
                helpCat[PlayerPrefs.GetInt("ArmyLeader02")].transform.position = new Vector3(where[1].transform.position.x, where[1].transform.position.y, 0);

                helpCat[num].SetActive(true);
                helpCat[num].transform.SetParent(where[2]);
                helpCat[num].transform.localScale = new Vector3(1f, 1f, 1f);
                helpCat[num].transform.position = new Vector3(where[2].transform.position.x, where[2].transform.position.y, 0);

            }
        }
        else        //ЙЋЗсРЬИщ
        {
            //ИЎДѕАЁ ЕЮИэ ДйОјРЛЖЇ, ИЎДѕ 3 РЬ ОјРЛЖЇ , ИЎДѕ 2 ИИ ОјРЛЖЇ
            if (PlayerPrefs.GetInt("ArmyLeader01") == 0 && PlayerPrefs.GetInt("ArmyLeader02") == 0 && PlayerPrefs.GetInt("ArmyLeader03") == 0)
            {
                // Same layout with restCat for every mode other than 1.
                restCat[9].SetActive(true);
                restCat[9].transform.SetParent(where[1]);
                restCat[9].transform.localScale = new Vector3(1f, 1f, 1f);
                restCat[9].transform.position = new Vector3(where[1].transform.position.x, where[1].transform.position.y, 0);
            }
            else    //АэОчРЬ ЧЯГЊЖѓЕЕ РжОюЕЕ ДЧ, 2АГЖѓЕЕ РжОюЕЕ ДЧ
            {
                restCat[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
                restCat[PlayerPrefs.GetInt("ArmyLeader01")].transform.SetParent(where[0]);
                restCat[PlayerPrefs.GetInt("ArmyLeader01")].transform.localScale = new Vector3(1f, 1f, 1f);
                restCat[PlayerPrefs.GetInt("ArmyLeader01")].transform.position = new Vector3(where[0].transform.position.x, where[0].transform.position.y, 0);

                restCat[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
                restCat[PlayerPrefs.GetInt("ArmyLeader02")].transform.SetParent(where[1]);
                restCat[PlayerPrefs.GetInt("ArmyLeader02")].transform.localScale = new Vector3(1f, 1f, 1f);
                restCat[PlayerPrefs.GetInt("ArmyLeader02")].transform.position = new Vector3(where[1].transform.position.x, where[1].transform.position.y, 0);

                restCat[num].SetActive(true);
                restCat[num].transform.SetParent(where[2]);
                restCat[num].transform.localScale = new Vector3(1f, 1f, 1f);
                restCat[num].transform.position = new Vector3(where[2].transform.position.x, where[2].transform.position.y, 0);
            }
        }
    }

    public void NullChar()
    {

        // With an empty party, the three rest buttons are reset to their idle views.
        if (PlayerPrefs.GetInt("ArmyLeader01") == 0 && PlayerPrefs.GetInt("ArmyLeader02") == 0 && PlayerPrefs.GetInt("ArmyLeader03") == 0)
        {
            traingButton[3].SetActive(true);
            traingButton[4].SetActive(true);
            traingButton[5].SetActive(true);

            traingButtonNow[3].SetActive(false);
            traingButtonNow[4].SetActive(false);
            traingButtonNow[5].SetActive(false);
        }

    }


    public void ClosedADG()
    {
        // Hides the result window and its backdrop without touching any reward slots.
        adventure_Result_G.SetActive(false);
        adventure_Result.SetActive(false);
    }

    public void ClosedResult(int num)
    {
        // Clears one adventure's results: it hides that panel, destroys the first reward in each
        // of its three slots and re-enables its start button. Each of the three slots must hold a
        // child, as the Reward methods leave them.
        adventure_Result_G.SetActive(true);

        if (num == 0)
        {

            adventure_Result_set[0].SetActive(false);
            Destroy(itemPlace[0].GetChild(0).gameObject);
            Destroy(itemPlace[1].GetChild(0).gameObject);
            Destroy(itemPlace[2].GetChild(0).gameObject);

            av01_Button.interactable = true;
        }

        if (num == 1)
        {
            adventure_Result_set[1].SetActive(false);
            Destroy(itemPlace[3].GetChild(0).gameObject);
            Destroy(itemPlace[4].GetChild(0).gameObject);
            Destroy(itemPlace[5].GetChild(0).gameObject);

            av02_Button.interactable = true;
        }

        if (num == 2)
        {
            adventure_Result_set[2].SetActive(false);
            Destroy(itemPlace[6].GetChild(0).gameObject);
            Destroy(itemPlace[7].GetChild(0).gameObject);
            Destroy(itemPlace[8].GetChild(0).gameObject);

            av03_Button.interactable = true;
        }

        if (num == 3)
        {
            adventure_Result_set[3].SetActive(false);

            Destroy(itemPlace[9].GetChild(0).gameObject);
            Destroy(itemPlace[10].GetChild(0).gameObject);
            Destroy(itemPlace[11].GetChild(0).gameObject);

            av04_Button.interactable = true;
        }
    }

    private void WasAdventure()
    {
        // Restores adventure 1 when its flag is 1. The stored span already holds offline time from
        // Timeis, so a finished trip grants rewards and exp now; otherwise the countdown resumes
        // from the stored values.
        if (PlayerPrefs.GetInt("StartAv01") == 1)
        {
            adventureStart[0].SetActive(false);
            adventureStart[4].SetActive(true);
            // The target is set before the comparison; without it the target would be 0.
            TimerAv01();
            timeTextAv01 = PlayerPrefs.GetFloat("timeTextAv01");
            timeSpanAv01 = PlayerPrefs.GetFloat("timeSpanAv01");

            if (timeSpanAv01 >= checkTimeAv01)
            {
                RewardAv01();
                // Exp is reread from prefs, raised by this trip's amount, and saved by AVLevel.
                avExp = PlayerPrefs.GetInt("AdventureLevelExp");
                avExp++;
                AVLevel();

                adventureStart[0].SetActive(true);
                adventureStart[4].SetActive(false);
                // Only this trip's panel is shown here, not adventure_Result itself as the live
                // coroutine does.
                adventure_Result_set[0].SetActive(true);
                PlayerPrefs.SetInt("StartAv01", 0);
            }
            else
            {
                ActionAv01();
            }
        }

        if (PlayerPrefs.GetInt("StartAv02") == 1)
        {
            adventureStart[1].SetActive(false);
            adventureStart[5].SetActive(true);
            TimerAv02();
            timeTextAv02 = PlayerPrefs.GetFloat("timeTextAv02");
            timeSpanAv02 = PlayerPrefs.GetFloat("timeSpanAv02");

            if (timeSpanAv02 >= checkTimeAv02)
            {
                // Adventure 2 is worth 3 exp, and adventures 3 and 4 are worth 5.
                RewardAv02();
                avExp = PlayerPrefs.GetInt("AdventureLevelExp");
                avExp += 3;
                AVLevel();

                adventureStart[1].SetActive(true);
                adventureStart[5].SetActive(false);
                adventure_Result_set[1].SetActive(true);
                PlayerPrefs.SetInt("StartAv02", 0);
            }
            else
            {
                ActionAv02();
            }
        }

        if (PlayerPrefs.GetInt("StartAv03") == 1)
        {
            adventureStart[2].SetActive(false);
            adventureStart[6].SetActive(true);
            TimerAv03();
            timeTextAv03 = PlayerPrefs.GetFloat("timeTextAv03");
            timeSpanAv03 = PlayerPrefs.GetFloat("timeSpanAv03");

            if (timeSpanAv03 >= checkTimeAv03)
            {
                RewardAv03();
                avExp = PlayerPrefs.GetInt("AdventureLevelExp");
                avExp += 5;
                AVLevel();

                adventureStart[2].SetActive(true);
                adventureStart[6].SetActive(false);
                adventure_Result_set[2].SetActive(true);
                PlayerPrefs.SetInt("StartAv03", 0);
            }
            else
            {
                ActionAv03();
            }
        }

        if (PlayerPrefs.GetInt("StartAv04") == 1)
        {
            adventureStart[3].SetActive(false);
            adventureStart[7].SetActive(true);
            TimerAv04();
            timeTextAv04 = PlayerPrefs.GetFloat("timeTextAv04");
            timeSpanAv04 = PlayerPrefs.GetFloat("timeSpanAv04");

            if (timeSpanAv04 >= checkTimeAv04)
            {
                RewardAv04();
                avExp = PlayerPrefs.GetInt("AdventureLevelExp");
                avExp += 5;
                AVLevel();

                adventureStart[3].SetActive(true);
                adventureStart[7].SetActive(false);
                adventure_Result_set[3].SetActive(true);
                PlayerPrefs.SetInt("StartAv04", 0);
            }
            else
            {
                ActionAv04();
            }
        }
    }

    //НУАЃ ШХИЃДТАЩ ШЎРЮЧаДЯДй(ХИРгРЇЧчЕЕ, ЛѓСЁМКРхЕЕ РЬАХ РћПы)
    //МвСіЧз ИюАГГВОвДТСі ШЎРЮЕЗДЯЕй
    //АЁСіАэ РжДТ ХИРгРЛ КИПЉСнДЯДй (РЬАХЕЕ ЧдМіШ­ ОюСіЗЏПя)
    //ЗЮЕљЧв ЕЅРЬХЭ
    //ГВРК ХИРгСЖР§ Ш­ИщПЁ Сй х§ХЗ
    //ХИРгРЛ ГЏЗСРќДй
    //ЗЮЕљ[ЕЅРЬХЭ]
    //ЧиДч ХИРгРЛ СЁРЏЧб РЏРњИІ ШЎРЮЧбДй
    //ЧиДч РЏРњАЁ РгРЇ ЛѓСЁ ЧюХА?
    //БтБзИИХ­ ГЋОЦПРДТ ЙЋО№ ЕЅРЬХЭАЁ МвСіЧЯАэ РжДТ ТЪСіИІ ШЎРЮ
    //ЙЋЗсНКХГРЯЖЇ НУАЃ, РЏЗсНКХГРЯЖЇ х§ХЗ, ШАМКШ­ ЙэЙј
    //АЂ СЖАЧПЁ ИТДТ КЮКаРЛ ЙнПЕЧиМ­ РЬЙЬСіПЁдй ХиНКЦЎ, РЬЙЬСіИІ АЊГжОюСжКэИЎ
    public void Adventure01()
    {
        // Costs 3 cans. The StartAv01 flag is saved first so the trip resumes after a restart.
        if (dbm.catCanLive < 3)
        {
            lobCon.Notcan.SetActive(true);
        }

        if (dbm.catCanLive >= 3)
        {
            PlayerPrefs.SetInt("StartAv01", 1);
            // The button stays disabled until ClosedResult turns it back on.
            av01_Button.interactable = false;

            dbm.catCanLive = dbm.catCanLive - 3;
            dbm.User_SaveGoods();

            adventureStart[0].SetActive(false);
            adventureStart[4].SetActive(true);
            // A fresh run: span 0, a 10-second target, and the label starts at the target.
            timeSpanAv01 = 0f;
            TimerAv01();
            timeTextAv01 = checkTimeAv01;
            ActionAv01();

        }
    }

    public void Adventure02()
    {
        // Costs 5 cans; adventure 3 costs 8 and adventure 4 costs 12.
        if (dbm.catCanLive < 5)
        {
            lobCon.Notcan.SetActive(true);
        }

        if (dbm.catCanLive >= 5)
        {
            PlayerPrefs.SetInt("StartAv02", 1);
            av02_Button.interactable = false;

            dbm.catCanLive = dbm.catCanLive - 5;
            dbm.User_SaveGoods();

            adventureStart[1].SetActive(false);
            adventureStart[5].SetActive(true);
            // Needs an active object with this tag and an Animator. The miss animation plays below
            // adventure level 15 and the walk animation from 15 on; the timer and reward run
            // either way.
            GameObject ADCat02 = GameObject.FindGameObjectWithTag("Adventure_Cat02");

            if (adventureLevel < 15)
            {
                ADCat02.GetComponent<Animator>().Play("Adventure01_Miss");
            }
            else
            {
                ADCat02.GetComponent<Animator>().Play("Adventure01_walk");
            }
            

            timeSpanAv02 = 0f;
            TimerAv02();
            timeTextAv02 = checkTimeAv02;
            ActionAv02();
        }
    }

    public void Adventure03()
    {
        if (dbm.catCanLive < 8)
        {
            lobCon.Notcan.SetActive(true);
        }

        if (dbm.catCanLive >= 8)
        {
            PlayerPrefs.SetInt("StartAv03", 1);
            av03_Button.interactable = false;

            dbm.catCanLive = dbm.catCanLive - 8;
            dbm.User_SaveGoods();

            adventureStart[2].SetActive(false);
            adventureStart[6].SetActive(true);
            GameObject ADCat03 = GameObject.FindGameObjectWithTag("Adventure_Cat03");

            // Threshold for adventure 3 is level 25.
            if (adventureLevel < 25)
            {
                ADCat03.GetComponent<Animator>().Play("Adventure03_Miss");
            }
            else
            {
                ADCat03.GetComponent<Animator>().Play("Adventure03_walk");
            }
            

            timeSpanAv03 = 0f;
            TimerAv03();
            timeTextAv03 = checkTimeAv03;
            ActionAv03();
        }
    }

    public void Adventure04()
    {
        if (dbm.catCanLive < 12)
        {
            lobCon.Notcan.SetActive(true);
        }

        if (dbm.catCanLive >= 12)
        {
            PlayerPrefs.SetInt("StartAv04", 1);
            av04_Button.interactable = false;

            dbm.catCanLive = dbm.catCanLive - 12;
            dbm.User_SaveGoods();

            adventureStart[3].SetActive(false);
            adventureStart[7].SetActive(true);
            GameObject ADCat04 = GameObject.FindGameObjectWithTag("Adventure_Cat04");

            // Threshold for adventure 4 is level 35.
            if (adventureLevel < 35)
            {
                ADCat04.GetComponent<Animator>().Play("Adventure01_Miss");
            }
            else
            {
                ADCat04.GetComponent<Animator>().Play("Adventure01_walk");
            }
            

            timeSpanAv04 = 0f;
            TimerAv04();
            timeTextAv04 = checkTimeAv04;
            ActionAv04();
        }
    }

    public void AdventureFinishAv(int num)
    {
        // Spends one stone to end adventure 3 (num 0) or adventure 4 (num 1) early.
        if (dbm.catStone < 1)
        {
            lobCon.Notstone.SetActive(true);
        }

        if (dbm.catStone >= 1)
        {
            dbm.catStone--;
            dbm.User_SaveGoods();

            if (num == 0)
            {
                // Stops the pending tick, lowers the target to 2 seconds and starts a fresh tick.
                // With 45 of 180 seconds done it completes at once; from span 0 it needs two more
                // ticks. The target stays 2 until TimerAv03 runs again.
                StopCoroutine(av03_coroutine);
                checkTimeAv03 = 2;
                ActionAv03();

            }

            if (num == 1)
            {
                StopCoroutine(av04_coroutine);
                checkTimeAv04 = 2;
                ActionAv04();

            }
        }
        
    }

    private void TimerAv01()
    {
        // Adventure durations are 10, 60, 180 and 540 counted seconds for trips 1 to 4.
        checkTimeAv01 = 10f;
    }

    private void TimerAv02()
    {
        checkTimeAv02 = 60f;
    }

    private void TimerAv03()
    {
        checkTimeAv03 = 180f;
    }

    private void TimerAv04()
    {
        checkTimeAv04 = 540f;
    }

    private void ActionAv01()
    {
        av01_coroutine = StartCoroutine(DegreAv01());
    }

    private void ActionAv02()
    {
        av02_coroutine = StartCoroutine(DegreAv02());
    }

    private void ActionAv03()
    {
        av03_coroutine = StartCoroutine(DegreAv03());
    }

    private void ActionAv04()
    {
        av04_coroutine = StartCoroutine(DegreAv04());
    }


    private IEnumerator DegreAv01()
    {
        if (timeTextAv01 <= 0)
        {
            timeTextAv01 = 0;
        }

        adventureTime[0].text = timeTextAv01.ToString("N0");

        if (timeSpanAv01 < checkTimeAv01)
        {
            timeTextAv01--;
            timeSpanAv01++;
            // Unlike the training ticks, adventure ticks save span and text every second. A quit
            // mid-trip therefore resumes from the last saved second plus offline time.
            PlayerPrefs.SetFloat("timeTextAv01", timeTextAv01);
            PlayerPrefs.SetFloat("timeSpanAv01", timeSpanAv01);
            yield return new WaitForSeconds(1);
            if (timeSpanAv01 < checkTimeAv01)
            {
                ActionAv01();
            }
        }

        if (timeSpanAv01 >= checkTimeAv01)
        {
            // Completion grants three items and 1 exp, restores the start view, clears the flag
            // and opens the result window with this trip's panel.
            StopCoroutine(av01_coroutine);

            //КИЛѓ
            RewardAv01();
            //АцЧшФЁ ЗЮСї
            avExp = PlayerPrefs.GetInt("AdventureLevelExp");
            avExp++;
            AVLevel();

            adventureStart[0].SetActive(true);
            adventureStart[4].SetActive(false);
            PlayerPrefs.SetInt("StartAv01", 0);
            // Shared result window first, then this trip's panel inside it.
            adventure_Result.SetActive(true);
            adventure_Result_set[0].SetActive(true);
        }
    }


    private IEnumerator DegreAv02()
    {
        if (timeTextAv02 <= 0)
        {
            timeTextAv02 = 0;
        }

        adventureTime[1].text = timeTextAv02.ToString("N0");

        if (timeSpanAv02 < checkTimeAv02)
        {
            timeTextAv02--;
            timeSpanAv02++;
            PlayerPrefs.SetFloat("timeTextAv02", timeTextAv02);
            PlayerPrefs.SetFloat("timeSpanAv02", timeSpanAv02);
            yield return new WaitForSeconds(1);
            if (timeSpanAv02 < checkTimeAv02)
            {
                ActionAv02();
            }
        }

        if (timeSpanAv02 >= checkTimeAv02)
        {
            // Adventure 2 clears its flag before granting rewards; the other three clear it
            // afterwards.
            PlayerPrefs.SetInt("StartAv02", 0);
            StopCoroutine(av02_coroutine);

            //КИЛѓ
            RewardAv02();
            //АцЧшФЁ ЗЮСї
            avExp = PlayerPrefs.GetInt("AdventureLevelExp");
            avExp += 3;
            AVLevel();

            adventureStart[1].SetActive(true);
            adventureStart[5].SetActive(false);
            adventure_Result.SetActive(true);
            adventure_Result_set[1].SetActive(true);
        }
    }

    private IEnumerator DegreAv03()
    {
        if (timeTextAv03 <= 0)
        {
            timeTextAv03 = 0;
        }

        adventureTime[2].text = timeTextAv03.ToString("N0");

        if (timeSpanAv03 < checkTimeAv03)
        {
            timeTextAv03--;
            timeSpanAv03++;
            PlayerPrefs.SetFloat("timeTextAv03", timeTextAv03);
            PlayerPrefs.SetFloat("timeSpanAv03", timeSpanAv03);
            Debug.Log(timeSpanAv03);
            yield return new WaitForSeconds(1);
            if (timeSpanAv03 < checkTimeAv03)
            {
                ActionAv03();
            }
        }

        if (timeSpanAv03 >= checkTimeAv03)
        {
  
            StopCoroutine(av03_coroutine);

            //КИЛѓ
            RewardAv03();
            //АцЧшФЁ ЗЮСї
            avExp = PlayerPrefs.GetInt("AdventureLevelExp");
            avExp += 5;
            AVLevel();

            adventureStart[2].SetActive(true);
            adventureStart[6].SetActive(false);
            PlayerPrefs.SetInt("StartAv03", 0);
            adventure_Result.SetActive(true);
            adventure_Result_set[2].SetActive(true);
        }
    }


    private IEnumerator DegreAv04()
    {
        if (timeTextAv04 <= 0)
        {
            timeTextAv04 = 0;
        }

        adventureTime[3].text = timeTextAv04.ToString("N0");

        if (timeSpanAv04 < checkTimeAv04)
        {
            timeTextAv04--;
            timeSpanAv04++;
            PlayerPrefs.SetFloat("timeTextAv04", timeTextAv04);
            PlayerPrefs.SetFloat("timeSpanAv04", timeSpanAv04);
            yield return new WaitForSeconds(1);
            if (timeSpanAv04 < checkTimeAv04)
            {
                ActionAv04();
            }
        }

        if (timeSpanAv04 >= checkTimeAv04)
        {
            StopCoroutine(av04_coroutine);

            //КИЛѓ
            RewardAv04();
            //АцЧшФЁ ЗЮСї
            avExp = PlayerPrefs.GetInt("AdventureLevelExp");
            avExp += 5;
            AVLevel();

            adventureStart[3].SetActive(true);
            adventureStart[7].SetActive(false);
            PlayerPrefs.SetInt("StartAv04", 0);
            adventure_Result.SetActive(true);
            adventure_Result_set[3].SetActive(true);
        }
    }


    private void AvItemLock()
    {
        //10ЗЙКЇ РЬЛѓРЮЕЅ 1Йј РЬЯѓРЬИщ
        if (adventureLevel >= 10 && PlayerPrefs.GetInt("OpenPlaceAd10") == 1)
        {
            // Slots already opened (flag 1) just hide their lock. The first-time checks below also
            // play the opening effect and set the flag, so later calls skip the effect.
            avItemLock[0].SetActive(false);
        }

        if (adventureLevel >= 20 && PlayerPrefs.GetInt("OpenPlaceAd20") == 1)
        {
            avItemLock[1].SetActive(false);
        }

        if (adventureLevel >= 30 && PlayerPrefs.GetInt("OpenPlaceA30") == 1)
        {
            avItemLock[2].SetActive(false);
        }

        // First time at level 10 or above: hide the lock, play openPlaceAd once under
        // openPlaceAdPlace, and record the flag.
        if (adventureLevel >= 10 && PlayerPrefs.GetInt("OpenPlaceAd10") == 0)
        {
            avItemLock[0].SetActive(false);
            GameObject pera = Instantiate(openPlaceAd, openPlaceAdPlace.transform.position,
                                            openPlaceAdPlace.transform.rotation);
            pera.transform.SetParent(openPlaceAdPlace.transform);
            pera.transform.localScale = new Vector3(1f, 1f, 1f);
            PlayerPrefs.SetInt("OpenPlaceAd10", 1);
        }

        if (adventureLevel >= 20 && PlayerPrefs.GetInt("OpenPlaceAd20") == 0)
        {
            avItemLock[1].SetActive(false);
            GameObject pera2 = Instantiate(openPlaceAd, openPlaceAdPlace.transform.position,
                                            openPlaceAdPlace.transform.rotation);
            pera2.transform.SetParent(openPlaceAdPlace.transform);
            pera2.transform.localScale = new Vector3(1f, 1f, 1f);
            PlayerPrefs.SetInt("OpenPlaceAd20", 1);
        }

        if (adventureLevel >= 30 && PlayerPrefs.GetInt("OpenPlaceA30") == 0)
        {
            avItemLock[2].SetActive(false);
            GameObject pera3 = Instantiate(openPlaceAd, openPlaceAdPlace.transform.position,
                                            openPlaceAdPlace.transform.rotation);
            pera3.transform.SetParent(openPlaceAdPlace.transform);
            pera3.transform.localScale = new Vector3(1f, 1f, 1f);
            PlayerPrefs.SetInt("OpenPlaceA30", 1);
        }
    }

    private void RewardAv01()
    {
        // Three independent draws with repeats allowed. Integer Random.Range excludes the upper
        // bound, so every pool index can come up. The items go to slots 0 to 2.
        itemNum = UnityEngine.Random.Range(0, adventureItemA.Length);
        int itemNum02 = UnityEngine.Random.Range(0, adventureItemA.Length);
        int itemNum03 = UnityEngine.Random.Range(0, adventureItemA.Length);

        GameObject itemPrefab = Instantiate(adventureItemA[itemNum], itemPlace[0].transform.position,
                                                    itemPlace[0].transform.rotation);
        itemPrefab.transform.SetParent(itemPlace[0]);

        GameObject itemPrefab2 = Instantiate(adventureItemA[itemNum02], itemPlace[1].transform.position,
                                                    itemPlace[1].transform.rotation);
        itemPrefab2.transform.SetParent(itemPlace[1]);

        GameObject itemPrefab3 = Instantiate(adventureItemA[itemNum03], itemPlace[2].transform.position,
                                                    itemPlace[2].transform.rotation);
        itemPrefab3.transform.SetParent(itemPlace[2]);
    }

    private void RewardAv02()
    {
        // Pool B, slots 3 to 5.
        itemNum = UnityEngine.Random.Range(0, adventureItemB.Length);
        int itemNum02 = UnityEngine.Random.Range(0, adventureItemB.Length);
        int itemNum03 = UnityEngine.Random.Range(0, adventureItemB.Length);

        GameObject itemPrefab = Instantiate(adventureItemB[itemNum], itemPlace[3].transform.position,
                                                    itemPlace[3].transform.rotation);
        itemPrefab.transform.SetParent(itemPlace[3]);

        GameObject itemPrefab2 = Instantiate(adventureItemB[itemNum02], itemPlace[4].transform.position,
                                                    itemPlace[4].transform.rotation);
        itemPrefab2.transform.SetParent(itemPlace[4]);

        GameObject itemPrefab3 = Instantiate(adventureItemB[itemNum03], itemPlace[5].transform.position,
                                                    itemPlace[5].transform.rotation);
        itemPrefab3.transform.SetParent(itemPlace[5]);
    }

    private void RewardAv03()
    {
        // Pool C, slots 6 to 8.
        itemNum = UnityEngine.Random.Range(0, adventureItemC.Length);
        int itemNum02 = UnityEngine.Random.Range(0, adventureItemC.Length);
        int itemNum03 = UnityEngine.Random.Range(0, adventureItemC.Length);

        GameObject itemPrefab = Instantiate(adventureItemC[itemNum], itemPlace[6].transform.position,
                                                    itemPlace[6].transform.rotation);
        itemPrefab.transform.SetParent(itemPlace[6]);

        GameObject itemPrefab2 = Instantiate(adventureItemC[itemNum02], itemPlace[7].transform.position,
                                                    itemPlace[7].transform.rotation);
        itemPrefab2.transform.SetParent(itemPlace[7]);

        GameObject itemPrefab3 = Instantiate(adventureItemC[itemNum03], itemPlace[8].transform.position,
                                                    itemPlace[8].transform.rotation);
        itemPrefab3.transform.SetParent(itemPlace[8]);
    }

    private void RewardAv04()
    {
        // Pool D, slots 9 to 11.
        itemNum = UnityEngine.Random.Range(0, adventureItemD.Length);
        int itemNum02 = UnityEngine.Random.Range(0, adventureItemD.Length);
        int itemNum03 = UnityEngine.Random.Range(0, adventureItemD.Length);

        GameObject itemPrefab = Instantiate(adventureItemD[itemNum], itemPlace[9].transform.position,
                                                    itemPlace[9].transform.rotation);
        itemPrefab.transform.SetParent(itemPlace[9]);

        GameObject itemPrefab2 = Instantiate(adventureItemD[itemNum02], itemPlace[10].transform.position,
                                                    itemPlace[10].transform.rotation);
        itemPrefab2.transform.SetParent(itemPlace[10]);

        GameObject itemPrefab3 = Instantiate(adventureItemD[itemNum03], itemPlace[11].transform.position,
                                                    itemPlace[11].transform.rotation);
        itemPrefab3.transform.SetParent(itemPlace[11]);
    }

    private void LevelTableAV()
    {
        // Floor of 1, then the exp needed: 2 per level up to 5, 10 for 6 to 20, 12 for 21 to 30
        // and 15 above 30. Examples: level 3 needs 6, level 25 needs 12.
        if (adventureLevel < 1)
        {
            adventureLevel = 1;
        }

        if (adventureLevel <= 5)
        {
            avMaxExp = adventureLevel * 2;
        }

        if (adventureLevel > 5)
        {
            avMaxExp = 10;
        }

        if (adventureLevel > 20)
        {
            avMaxExp = 12;
        }

        if (adventureLevel > 30)
        {
            avMaxExp = 15;
        }

        // At level 40 both values are zeroed. AVLevel only levels below 40, so progress stops
        // there.
        if (adventureLevel == 40)
        {
            avMaxExp = 0;
            avExp = 0;
        }
    }

    private void AVLevel()
    {
        // Takes the level from prefs on every call, so the stored value decides what the field
        // holds.
        adventureLevel = PlayerPrefs.GetInt("AdventureLevel");
        LevelTableAV();

        // At most one level per call, and leftover exp is dropped. Example: level 3 (needs 6) with
        // exp 8 becomes level 4 with exp 0 and needs 8.
        if (adventureLevel < 40 && avExp >= avMaxExp)
        {
            adventureLevel = adventureLevel + 1;
            avExp = 0;
            PlayerPrefs.SetInt("AdventureLevel", adventureLevel);

            GameObject pera = Instantiate(levelupEff, levelupPlace.transform.position,
                    levelupPlace.transform.rotation);
            pera.transform.SetParent(levelupPlace.transform);
            pera.transform.localScale = new Vector3(1f, 1f, 1f);

            // Recomputes the requirement for the new level so the labels match.
            LevelTableAV();
        }

        PlayerPrefs.SetInt("AdventureLevelExp", avExp);
        // The achievement hook runs on every call, whether a level was gained or not.
        google.UnlockAchievement();
        avExpTx.text = avExp.ToString();
        avMaxExpTx.text = avMaxExp.ToString();
        adventureLevelTx.text = adventureLevel.ToString();
        // Runs last so that a level just gained opens its slot in the same call.
        AvItemLock();
    }

    /// <summary>
    /// МвКД ЗЙКЇ 40ГбРИИщ ЙіЦАРЬ ОШДЉГЊАд
    /// </summary>
    private void SoldierLevelMax()
    {
        // At 40 the button is disabled and the closed overlay shown. Nothing in this class turns
        // them back on.
        if (soldierLevelAt >= 40)
        {
            soldierUpButton[0].interactable = false;
            closedTraining[0].SetActive(true);
        }

        if (soldierLevelDf >= 40)
        {
            soldierUpButton[1].interactable = false;
            closedTraining[1].SetActive(true);
        }

        if (soldierLevelHp >= 40)
        {
            soldierUpButton[2].interactable = false;
            closedTraining[2].SetActive(true);
        }
    }

    public void RestAllCat03()
    {
        StartCoroutine(WaitTime03());
    }

    IEnumerator WaitTime03()
    {
        // The buff level is set first and Selectgirl runs again so the buffed support character
        // appears at once. The effect and the idle button follow five seconds later.
        PlayerPrefs.SetInt("BuffAll", 5);
        google.UnlockAchievement();
        Selectgirl();
        yield return new WaitForSeconds(5.0f);
        GameObject bPrefab = Instantiate(resEffect, traingButton[3].transform.position,
                                                  traingButton[3].transform.rotation);
        traingButton[3].SetActive(true);
        traingButtonNow[3].SetActive(false);
        bPrefab.transform.SetParent(armyEffectPlace.transform);
        bPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void RestAllCat04()
    {
        StartCoroutine(WaitTime04());
    }

    IEnumerator WaitTime04()
    {
        // Gold rest writes BuffAll 3, then after five seconds puts the effect on button 4 and
        // returns it to idle.
        PlayerPrefs.SetInt("BuffAll", 3);
        google.UnlockAchievement();
        Selectgirl();
        yield return new WaitForSeconds(5.0f);
        GameObject bPrefab = Instantiate(resEffect, traingButton[4].transform.position,
                                                  traingButton[4].transform.rotation);
        traingButton[4].SetActive(true);
        traingButtonNow[4].SetActive(false);
        bPrefab.transform.SetParent(armyEffectPlace.transform);
        bPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void RestAllCat05()
    {
        StartCoroutine(WaitTime05());
    }

    IEnumerator WaitTime05()
    {
        // Stone rest writes BuffAll 5, then after five seconds puts the effect on button 5 and
        // returns it to idle.
        PlayerPrefs.SetInt("BuffAll", 5);
        google.UnlockAchievement();
        Selectgirl();
        yield return new WaitForSeconds(5.0f);
        GameObject bPrefab = Instantiate(resEffect, traingButton[5].transform.position,
                                                  traingButton[5].transform.rotation);
        traingButton[5].SetActive(true);
        traingButtonNow[5].SetActive(false);
        bPrefab.transform.SetParent(armyEffectPlace.transform);
        bPrefab.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}
