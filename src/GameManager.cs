/*
 * Runs one battle scene. On start it sizes the camera and reads the chosen town, episode stage,
 * language flags and buff count from PlayerPrefs. It then starts either a boss sequence (warning,
 * white overlay, delayed boss spawn) or a timed enemy wave loop with a morale gauge. Skill buttons
 * for the girl, the soldier and up to three army leaders are driven by one-second countdown
 * coroutines that restart themselves, shrink each gauge and re-enable the button once the count is
 * reached. HpBarFound copies HP, MP, level and attack from each character's Controller2D into
 * cached fields, which the bar, heal and revive methods reuse. Morale, buff count and map position
 * are written back to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    LevelControl levCon;
    Controller2D con2D;
    DatabaseManager dbM;
    SpawnPlayers spPlayer;
    UIControl uIControl;

    /// <summary>
    /// Girl MP ratio (girl_Mp / gir_Maxl_Mp) last written to girl_Mp_Gage by HpBarFound or
    /// MpStatusBarGirl.
    /// </summary>
    public float per;
    public GameObject warning;
    public GameObject white;
    public int totalExp;
    public int heroNum;
    public int getGolds;
    public int petAddGolds;
    public GameObject ComboText;
    public int playerId;
    public float summonTime;
    /// <summary>
    /// Compared with totalTime at the end of each SpawnEnemy wave. Past this value regular spawning
    /// stops, 7 seconds later the success board shows, and 10 seconds later the score board opens.
    /// </summary>
    public float stopSummonTime;
    public GameObject succesBoard;
    /// <summary>
    /// Enemy prefab pool for regular waves. Only TownCheck assigns it, copying one of the
    /// enemy_town arrays chosen by townNum.
    /// </summary>
    GameObject[] enemy;
    public GameObject[] enemy_town_01;
    public GameObject[] enemy_town_02;
    public GameObject[] enemy_town_03;
    public GameObject[] enemy_town_04;
    public GameObject[] enemy_town_05;
    public GameObject[] enemy_town_06;
    public GameObject[] enemy_town_07;
    public GameObject[] enemy_town_08;
    public GameObject[] enemy_town_09;
    public GameObject[] enemy_town_10;
    public GameObject[] enemy_town_11;
    public GameObject[] FeverEnemy;
    public GameObject[] spPoints;
    /// <summary>
    /// SpawnEnemy uses fixed indices 0 to 3, one per character slot (P01, P02, P03, S01), so this
    /// array needs at least four entries. SpawnFeverEnemy picks any index at random.
    /// </summary>
    public Transform[] spawnPoint;
    public Transform bossSpawnPoint;
    public GameObject[] boss;
    public GameObject[] bossName;
    public GameObject[] bossName_En;
    public GameObject[] bossName_Jp;
    /// <summary>
    /// Spawn attempts per wave in SpawnEnemy. It is set to 0 once totalTime passes stopSummonTime,
    /// which leaves every later wave empty.
    /// </summary>
    public int hazardCount;
    public float spawnWait;
    public float startWait;
    public float waveWait;
    public int comboPoint;
    public int maxCombo;
    /// <summary>
    /// Seconds accumulated by Update since this component began updating. SpawnEnemy's
    /// end-of-battle checks read it.
    /// </summary>
    public float totalTime;
    public bool canAttack;
    /// <summary>
    /// Base delay in seconds for the boss sequence. The white overlay appears at bossCount + 0.25
    /// and the boss at bossCount + 0.27, so the overlay always comes first.
    /// </summary>
    public float bossCount;
    private bool fatal;
    /// <summary>
    /// Number of fever enemies SpawnFeverEnemy creates per call. That method sets it to 0 when a
    /// Boss-tagged object exists.
    /// </summary>
    public float asd;
    GameObject[] enemyCount;
    private Vector2 currentPos;
    private Vector2 currentPos2;
    public bool ep1;
    public bool ep2;
    public int townNum;
    public Image moralGage;
    /// <summary>
    /// moral and Maxmoral drive the morale gauge, which shows moral / Maxmoral. For example,
    /// Maxmoral 50 with moral 35 gives a fill of 0.7.
    /// </summary>
    public float moral;
    public float Maxmoral;
    public bool bossBattle;
    /// <summary>
    /// Set together with bossBattle when town 8's stage value is 2. It selects SpawnBossGuard,
    /// which always spawns boss[9], instead of SpawnBoss.
    /// </summary>
    private bool guardMan;
    public Slider moralGetnum;
    public GameObject clear_Stage;

    public GameObject[] playArmy01_Skills;
    public GameObject[] playArmy02_Skills;
    public GameObject[] playArmy03_Skills;
    public GameObject[] playArmy01_Lifes;
    public GameObject[] playArmy02_Lifes;
    public GameObject[] playArmy03_Lifes;
    public GameObject soldier_Skill;
    public GameObject soldier_Life;
    public GameObject girl_Skill;

    /// <summary>
    /// Countdown state for each skill. timeSpan counts elapsed one-second ticks and checkTime is
    /// the number of ticks needed: 10 for the girl and 15 for the others, set by the Timer methods.
    /// </summary>
    float timeSpanGirl;
    float checkTimeGirl;
    float timeSpanArmy01;
    float checkTimeArmy01;
    float timeSpanArmy02;
    float checkTimeArmy02;
    float timeSpanArmy03;
    float checkTimeArmy03;
    float timeSpanSoldier;
    float checkTimeSoldier;

    Image girl_Skill_Gage;
    public Button girl_Skill_Button;

    Image soldier_Skill_Gage;
    Button soldier_Skill_Button;
    Button soldier_LifeBack_Button;

    Image army01_Skill_Gage;
    Button army01_Skill_Button;
    Button army01_LifeBack_Button;

    Image army02_Skill_Gage;
    Button army02_Skill_Button;
    Button army02_LifeBack_Button;

    Image army03_Skill_Gage;
    Button army03_Skill_Button;
    Button army03_LifeBack_Button;

    /// <summary>
    /// Handles of the most recently started countdown coroutine for each skill. Each tick
    /// overwrites the handle with the coroutine it starts next.
    /// </summary>
    Coroutine girl_Coroutine;
    Coroutine soldier_Coroutine;
    Coroutine army01_Coroutine;
    Coroutine army02_Coroutine;
    Coroutine army03_Coroutine;

    public Image army01_Hp_Gage;
    public Image army02_Hp_Gage;
    public Image army03_Hp_Gage;
    public Image soldier_Hp_Gage;
    public Image girl_Mp_Gage;

    public float army01_Hp;
    public float army02_Hp;
    public float army03_Hp;
    public float soldier_Hp;
    public float girl_Mp;

    public int army01_Att;
    public int army02_Att;
    public int army03_Att;
    public int soldier_Att;

    /// <summary>
    /// Maximum HP values cached by HpBarFound. The HpStatusBar methods divide by them, so
    /// HpBarFound must have run for a character before its bar is refreshed.
    /// </summary>
    float army01_Max_Hp;
    float army02_Max_Hp;
    float army03_Max_Hp;
    public float soldie_Maxr_Hp;
    public float gir_Maxl_Mp;

    public Text army01_Lv;
    public Text army02_Lv;
    public Text army03_Lv;
    public Text soldier_Lv;

    public Image bossHP;
    public GameObject bossHPObj;

    /// <summary>
    /// Revives available to the SkillBack methods. Start sets it to 0, each successful revive
    /// spends one, and lf displays the current count.
    /// </summary>
    public int lifePoint;
    public int enemyPlusDamage;
    public int bossPlusDamage;
    public float critcal;

    public Text lf;

    #region Name_Pan
    public GameObject[] town_01_Name;
    public GameObject[] town_02_Name;
    public GameObject[] town_03_Name;
    public GameObject[] town_04_Name;
    public GameObject[] town_05_Name;
    public GameObject[] town_06_Name;
    public GameObject[] town_07_Name;
    public GameObject[] town_08_Name;
    public GameObject[] town_09_Name;
    public GameObject[] town_10_Name;
    public GameObject[] town_11_Name;

    public GameObject[] town_01_Name_En;
    public GameObject[] town_02_Name_En;
    public GameObject[] town_03_Name_En;
    public GameObject[] town_04_Name_En;
    public GameObject[] town_05_Name_En;
    public GameObject[] town_06_Name_En;
    public GameObject[] town_07_Name_En;
    public GameObject[] town_08_Name_En;
    public GameObject[] town_09_Name_En;
    public GameObject[] town_10_Name_En;
    public GameObject[] town_11_Name_En;

    public GameObject[] town_01_Name_Jp;
    public GameObject[] town_02_Name_Jp;
    public GameObject[] town_03_Name_Jp;
    public GameObject[] town_04_Name_Jp;
    public GameObject[] town_05_Name_Jp;
    public GameObject[] town_06_Name_Jp;
    public GameObject[] town_07_Name_Jp;
    public GameObject[] town_08_Name_Jp;
    public GameObject[] town_09_Name_Jp;
    public GameObject[] town_10_Name_Jp;
    public GameObject[] town_11_Name_Jp;
    #endregion

    public GameObject[] backGround;

    public Transform cutInPoint;
    public GameObject[] cutIn;

    /// <summary>
    /// Copy of BuffAll read once in Start. BuffCount tests this copy rather than the currently
    /// stored value.
    /// </summary>
    private int buff;
    public Text buffText;
    public Camera mainCa;
    public Transform mainC;

    // Use this for initialization
    void Start() {
        // Later checks override earlier ones. For example, a 1440-pixel-wide screen first gets
        // 1.25, then 1.2. Screens 1120 pixels wide or narrower keep the camera's existing size
        // unless the aspect test below matches.
        if (Screen.width > 1120) {
            mainCa.orthographicSize = 1.25f;
        }
        if (Screen.width > 1400) {
            mainCa.orthographicSize = 1.2f;
        }
        // Aspect is compared for exact equality, so only ratios that evaluate exactly to 0.6 or
        // 0.625 get size 1.0. That value then overrides both width-based sizes above.
        if (Camera.main.aspect == 0.600f||Camera.main.aspect == 0.625f) {
            mainCa.orthographicSize = 1.0f;
        }

        // Each lookup needs an active object with exactly this name carrying the component.
        // Otherwise GameObject.Find returns null and GetComponent throws a NullReferenceException.
        levCon = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        spPlayer = GameObject.Find("SpawnPlayers").GetComponent<SpawnPlayers>();
        uIControl = GameObject.Find("UI").GetComponent<UIControl>();
        getGolds = 0;
        // PlayerPrefs.GetInt returns 0 for a missing key, which would select backGround[0].
        // townNum must be a valid index into backGround here and into boss and the name arrays
        // later.
        townNum = PlayerPrefs.GetInt("TownBattleID");

        #region BackgroundChange
        backGround[townNum].SetActive(true);
        #endregion

        // Computed before the guard case can change townNum to 9. Town 8 therefore keeps Maxmoral
        // 100 (8 * 10 + 20) even when it fights the guard boss.
        Maxmoral = townNum * 10 + 20;
        // The integer overload of Random.Range excludes the upper bound, so this yields 1 through
        // 8.
        enemyPlusDamage = UnityEngine.Random.Range(1, 9);

        // A stored stage value of 3 for this town means a boss battle with no guard. Town 8 has
        // two further cases: value 2 turns it into a guard battle using town 9's data, and value 3
        // keeps town 8 but swaps to the ninth background.
        if (ep1) {
            if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 3) {
                bossBattle = true;
                guardMan = false;
            }
            // Runs after the first test. For town 8 at value 2, townNum becomes 9 here, so the
            // third test below no longer matches because townNum is no longer 8.
            if (PlayerPrefs.GetInt("Battle_StageEp1_Num_8") == 2 && townNum == 8) {
                bossBattle = true;
                guardMan = true;
                townNum = 9;
            }
            // At value 3 the first test has already set bossBattle with guardMan false. This test
            // only swaps backgrounds; townNum stays 8, so SpawnBoss uses boss[8].
            if (PlayerPrefs.GetInt("Battle_StageEp1_Num_8") == 3 && townNum == 8) {
                bossBattle = true;
                backGround[8].SetActive(false);
                backGround[9].SetActive(true);
            }
        }

        // Same rules using the Ep2 keys. If both ep1 and ep2 are true, both blocks run, and this
        // block sees any change to townNum made by the ep1 block.
        if (ep2) {
            if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 3) {
                bossBattle = true;
                guardMan = false;
            }
            if (PlayerPrefs.GetInt("Battle_StageEp2_Num_8") == 2 && townNum == 8) {
                bossBattle = true;
                guardMan = true;
                townNum = 9;
            }
            if (PlayerPrefs.GetInt("Battle_StageEp2_Num_8") == 3 && townNum == 8) {
                bossBattle = true;
                backGround[8].SetActive(false);
                backGround[9].SetActive(true);
            }
        }

        // Runs after townNum is final, so a guard battle shows town 9's name and uses
        // enemy_town_09 as its pool.
        TownCheck();

        comboPoint = 0;
        totalExp = 0;
        heroNum = 1;

        buff = PlayerPrefs.GetInt("BuffAll");
        buffText.text = buff.ToString();

        // Both overlays start hidden. The boss coroutines below turn them on later, so their
        // inactive state before that is guaranteed here regardless of how the scene was saved.
        white.SetActive(false);
        warning.SetActive(false);

        // The warning shows at once, the white overlay after bossCount + 0.25 seconds and the boss
        // after bossCount + 0.27 seconds. Only the non-guard path empties the morale gauge;
        // neither path calls MoralStart.
        if (bossBattle) {
            if (!guardMan) {
                StartCoroutine(SummomWarnig());
                StartCoroutine(SummomWhite());
                moralGage.fillAmount = 0;
                StartCoroutine(SpawnBoss());
            }
            if (guardMan) {
                StartCoroutine(SummomWarnig());
                StartCoroutine(SummomWhite());
                StartCoroutine(SpawnBossGuard());
            }
        }

        // Regular battles run the wave loop and load the saved morale. Boss battles skip both, so
        // the SpawnEnemy timers never run and the success and score boards are not opened by this
        // class.
        if (!bossBattle) {
            StartCoroutine(SpawnEnemy());
            MoralStart();
        }

        canAttack = true;

        // GameObject.Find only returns active objects. These lookups therefore see only what is
        // active at this point, including anything SpwanSkills has just enabled.
        SpwanSkills();
        this.girl_Skill_Gage = GameObject.Find("Girl_Skill_Gage").GetComponent<Image>();
        this.soldier_Skill_Gage = GameObject.Find("Soldier_Skill_Gage").GetComponent<Image>();
        soldier_Skill_Button = GameObject.Find("Soldier_Skill_Button").GetComponent<Button>();

        // Each army slot is optional. If its button is not found, its gauge and button fields stay
        // null and no countdown is started for it.
        if (GameObject.Find("Army01_Skill_Button")) {
            this.army01_Skill_Gage = GameObject.Find("Army01_Skill_Gage").GetComponent<Image>();
            army01_Skill_Button = GameObject.Find("Army01_Skill_Button").GetComponent<Button>();
            this.timeSpanArmy01 = 0;
            army01_Coroutine = StartCoroutine(DegreArmy01Skill());
        }
        if (GameObject.Find("Army02_Skill_Button")) {
            this.army02_Skill_Gage = GameObject.Find("Army02_Skill_Gage").GetComponent<Image>();
            army02_Skill_Button = GameObject.Find("Army02_Skill_Button").GetComponent<Button>();
            this.timeSpanArmy02 = 0;
            army02_Coroutine = StartCoroutine(DegreArmy02Skill());
        }
        if (GameObject.Find("Army03_Skill_Button")) {
            this.army03_Skill_Gage = GameObject.Find("Army03_Skill_Gage").GetComponent<Image>();
            army03_Skill_Button = GameObject.Find("Army03_Skill_Button").GetComponent<Button>();
            this.timeSpanArmy03 = 0;
            army03_Coroutine = StartCoroutine(DegreArmy03Skill());
        }

        // Spans start at 0, so each countdown runs its full length. The girl's gauge drops 0.1 per
        // second for 10 seconds; the soldier's and armies' gauges drop 1/15 per second for 15
        // seconds.
        this.timeSpanGirl = 0;
        this.timeSpanSoldier = 0;

        girl_Coroutine = StartCoroutine(DegreGirSkill());
        soldier_Coroutine = StartCoroutine(DegreSoldierSkill());

        lifePoint = 0;

        // Starts the delayed hero count. lifePoint is zeroed just before, so no revives are
        // available unless other code raises it.
        NumAction();
        critcal = PlayerPrefs.GetFloat("GMcritical");
        lf.text = lifePoint.ToString();
    }

    void Update() {
        // Time.deltaTime is scaled time, so totalTime stops growing while Time.timeScale is 0.
        totalTime += Time.deltaTime;
    }

    #region TownLangCheckList

    /// <summary>
    /// Activates the town name object for the current stage and picks the enemy pool. The three
    /// language keys are crossed with ep1 and ep2. The name index is the stored stage value; for
    /// example, ep1, English, town 4 with Battle_StageEp1_Num_4 = 2 activates town_04_Name_En[2].
    /// Only townNum values 1 to 11 assign enemy, and nothing is assigned when no language key
    /// equals 1.
    /// </summary>
    void TownCheck() {
        if (ep1 == true && PlayerPrefs.GetInt("SeletedKorean") == 1) {
            if (townNum == 1) {
                town_01_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_01;
            }
            if (townNum == 2) {
                town_02_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_02;
            }
            if (townNum == 3) {
                town_03_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_03;
            }
            if (townNum == 4) {
                town_04_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_04;
            }
            if (townNum == 5) {
                town_05_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_05;
            }
            if (townNum == 6) {
                town_06_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_06;
            }
            if (townNum == 7) {
                town_07_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_07;
            }
            if (townNum == 8) {
                town_08_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_08;
            }
            if (townNum == 9) {
                town_09_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_09;
            }
            if (townNum == 10) {
                town_10_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_10;
            }
            if (townNum == 11) {
                town_11_Name[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_11;
            }
        }

        if (ep2 == true && PlayerPrefs.GetInt("SeletedKorean") == 1) {
            if (townNum == 1) {
                town_01_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_01;
            }
            if (townNum == 2) {
                town_02_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_02;
            }
            if (townNum == 3) {
                town_03_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_03;
            }
            if (townNum == 4) {
                town_04_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_04;
            }
            if (townNum == 5) {
                town_05_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_05;
            }
            if (townNum == 6) {
                town_06_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_06;
            }
            if (townNum == 7) {
                town_07_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_07;
            }
            if (townNum == 8) {
                town_08_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_08;
            }
            if (townNum == 9) {
                town_09_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_09;
            }
            if (townNum == 10) {
                town_10_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_10;
            }
            if (townNum == 11) {
                town_11_Name[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_11;
            }
        }

        // The English blocks repeat the same mapping with the _En name arrays. If several language
        // keys equal 1, each matching block activates its own name object and reassigns the same
        // pool.
        if (ep1 == true && PlayerPrefs.GetInt("SeletedEnglish") == 1) {
            if (townNum == 1) {
                town_01_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_01;
            }
            if (townNum == 2) {
                town_02_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_02;
            }
            if (townNum == 3) {
                town_03_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_03;
            }
            if (townNum == 4) {
                town_04_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_04;
            }
            if (townNum == 5) {
                town_05_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_05;
            }
            if (townNum == 6) {
                town_06_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_06;
            }
            if (townNum == 7) {
                town_07_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_07;
            }
            if (townNum == 8) {
                town_08_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_08;
            }
            if (townNum == 9) {
                town_09_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_09;
            }
            if (townNum == 10) {
                town_10_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_10;
            }
            if (townNum == 11) {
                town_11_Name_En[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_11;
            }
        }

        if (ep2 == true && PlayerPrefs.GetInt("SeletedEnglish") == 1) {
            if (townNum == 1) {
                town_01_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_01;
            }
            if (townNum == 2) {
                town_02_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_02;
            }
            if (townNum == 3) {
                town_03_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_03;
            }
            if (townNum == 4) {
                town_04_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_04;
            }
            if (townNum == 5) {
                town_05_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_05;
            }
            if (townNum == 6) {
                town_06_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_06;
            }
            if (townNum == 7) {
                town_07_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_07;
            }
            if (townNum == 8) {
                town_08_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_08;
            }
            if (townNum == 9) {
                town_09_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_09;
            }
            if (townNum == 10) {
                town_10_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_10;
            }
            if (townNum == 11) {
                town_11_Name_En[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_11;
            }
        }

        if (ep1 == true && PlayerPrefs.GetInt("SeletedJapanese") == 1) {
            if (townNum == 1) {
                town_01_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_01;
            }
            if (townNum == 2) {
                town_02_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_02;
            }
            if (townNum == 3) {
                town_03_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_03;
            }
            if (townNum == 4) {
                town_04_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_04;
            }
            if (townNum == 5) {
                town_05_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_05;
            }
            if (townNum == 6) {
                town_06_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_06;
            }
            if (townNum == 7) {
                town_07_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_07;
            }
            if (townNum == 8) {
                town_08_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_08;
            }
            if (townNum == 9) {
                town_09_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_09;
            }
            if (townNum == 10) {
                town_10_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_10;
            }
            if (townNum == 11) {
                town_11_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_11;
            }
        }

        if (ep2 == true && PlayerPrefs.GetInt("SeletedJapanese") == 1) {
            if (townNum == 1) {
                town_01_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_01;
            }
            if (townNum == 2) {
                town_02_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_02;
            }
            if (townNum == 3) {
                town_03_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_03;
            }
            if (townNum == 4) {
                town_04_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_04;
            }
            if (townNum == 5) {
                town_05_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_05;
            }
            if (townNum == 6) {
                town_06_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_06;
            }
            if (townNum == 7) {
                town_07_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_07;
            }
            if (townNum == 8) {
                town_08_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_08;
            }
            if (townNum == 9) {
                town_09_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_09;
            }
            if (townNum == 10) {
                town_10_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_10;
            }
            if (townNum == 11) {
                town_11_Name_Jp[PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum)].SetActive(true);
                enemy = enemy_town_11;
            }
        }
    }
    #endregion

    /// <summary>
    /// Always uses cutIn[1]. Scale is reset after parenting because SetParent keeps the world scale
    /// by default, which would otherwise change the local scale under cutInPoint.
    /// </summary>
    public void PlayCutIn() {
        GameObject cutIns = Instantiate(cutIn[1], cutInPoint.transform.position, cutInPoint.transform.rotation);
        cutIns.transform.SetParent(cutInPoint);
        cutIns.transform.localScale = new Vector2(1, 1);
    }
    #region HeroNum Count
    /// <summary>
    /// The count runs one second later rather than immediately, so hero objects that appear within
    /// that second are included.
    /// </summary>
    void NumAction() {
        Invoke("checkeHreoNum", 1f);
    }
    /// <summary>
    /// heroNum starts at 1 in Start, and each of P01 to P03 found adds one. With all three present
    /// the result is 4. A second call would add again.
    /// </summary>
    void checkeHreoNum() {
        if (GameObject.Find("P01")) {
            heroNum++;
        }
        if (GameObject.Find("P02")) {
            heroNum++;
        }
        if (GameObject.Find("P03")) {
            heroNum++;
        }
    }
    #endregion

    #region SpawnBoss
    /// <summary>
    /// Spawns boss[townNum] at bossSpawnPoint after the shared delay. It then shows the boss name
    /// for every language key that equals 1, using the same townNum index.
    /// </summary>
    IEnumerator SpawnBoss() {
        yield return new WaitForSeconds(this.bossCount + 0.27f);

        Instantiate(boss[townNum], bossSpawnPoint.position, bossSpawnPoint.rotation);
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1) {
            this.bossName_En[townNum].SetActive(true);
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1) {
            this.bossName_Jp[townNum].SetActive(true);
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1) {
            this.bossName[townNum].SetActive(true);
        }
    }

    /// <summary>
    /// Same timing as SpawnBoss, but always uses index 9 for the boss and its name, whatever
    /// townNum holds.
    /// </summary>
    IEnumerator SpawnBossGuard() {
        yield return new WaitForSeconds(this.bossCount + 0.27f);

        Instantiate(boss[9], bossSpawnPoint.position, bossSpawnPoint.rotation);
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1) {
            this.bossName_En[9].SetActive(true);
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1) {
            this.bossName_Jp[9].SetActive(true);
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1) {
            this.bossName[9].SetActive(true);
        }
    }
    #endregion
    #region SpawnEnemy
    /// <summary>
    /// Endless wave loop. After startWait, each wave makes hazardCount spawn attempts and then
    /// waits waveWait. The end-of-battle checks run only once per wave, so their timing is accurate
    /// only to about one waveWait. Because the loop never exits, ScoreBoardOn is called again after
    /// every later wave.
    /// </summary>
    IEnumerator SpawnEnemy() {
        yield return new WaitForSeconds(this.startWait);

        while (true) {
            for (int i = 0; i < hazardCount; i++) {
                enemyCount = GameObject.FindGameObjectsWithTag("Enemy");
                // The cap is checked once per group. With 4 enemies alive, up to 4 more can still
                // spawn, giving 8. At 5 or more the attempt is skipped with no wait, so a full
                // field finishes the wave almost instantly.
                if (enemyCount.Length < 5) {
                    // Each character slot has a fixed spawn point: P01 uses 0, P02 uses 1, P03
                    // uses 2 and S01 uses 3. Each slot draws its own random prefab from the town
                    // pool.
                    int spawnPointIndex = 0;
                    int objectIndex = UnityEngine.Random.Range(0, enemy.Length);
                    int spawnPointIndex1 = 1;
                    int objectIndex1 = UnityEngine.Random.Range(0, enemy.Length);
                    int spawnPointIndex2 = 2;
                    int objectIndex2 = UnityEngine.Random.Range(0, enemy.Length);
                    int spawnPointIndex3 = 3;
                    int objectIndex3 = UnityEngine.Random.Range(0, enemy.Length);

                    // A slot spawns only while its character exists and has current_HP above 0, so
                    // dead or missing characters get no attacker. The enemy is parented to its
                    // spawn point and scaled to 0.3 locally.
                    if (GameObject.Find("P01")) {
                        if (GameObject.Find("P01").GetComponent<Controller2D>().current_HP > 0) {
                            GameObject enemys = Instantiate(enemy[objectIndex], spawnPoint[spawnPointIndex].position, spawnPoint[spawnPointIndex].rotation);
                            enemys.transform.SetParent(spawnPoint[spawnPointIndex]);
                            enemys.transform.localScale = new Vector2(0.3f, 0.3f);
                            // Sorting orders 1, 3, 7 and 5 for the four slots fix which enemy
                            // draws in front when they overlap. The names enemy01, enemy02,
                            // enemy03 and enemyS identify the slot.
                            enemys.GetComponent<Renderer>().sortingOrder = 1;
                            enemys.name = "enemy01";
                        }
                    }
                    if (GameObject.Find("P02")) {
                        if (GameObject.Find("P02").GetComponent<Controller2D>().current_HP > 0) {
                            GameObject enemys1 = Instantiate(enemy[objectIndex1], spawnPoint[spawnPointIndex1].position, spawnPoint[spawnPointIndex1].rotation);
                            enemys1.transform.SetParent(spawnPoint[spawnPointIndex1]);
                            enemys1.transform.localScale = new Vector2(0.3f, 0.3f);
                            enemys1.GetComponent<Renderer>().sortingOrder = 3;
                            enemys1.name = "enemy02";
                        }
                    }
                    if (GameObject.Find("P03")) {
                        if (GameObject.Find("P03").GetComponent<Controller2D>().current_HP > 0) {
                            GameObject enemys2 = Instantiate(enemy[objectIndex2], spawnPoint[spawnPointIndex2].position, spawnPoint[spawnPointIndex2].rotation);
                            enemys2.transform.SetParent(spawnPoint[spawnPointIndex2]);
                            enemys2.transform.localScale = new Vector2(0.3f, 0.3f);
                            enemys2.GetComponent<Renderer>().sortingOrder = 7;
                            enemys2.name = "enemy03";
                        }
                    }
                    if (GameObject.Find("S01")) {
                        if (GameObject.Find("S01").GetComponent<Controller2D>().current_HP > 0) {
                            GameObject enemys3 = Instantiate(enemy[objectIndex3], spawnPoint[spawnPointIndex3].position, spawnPoint[spawnPointIndex3].rotation);
                            enemys3.transform.SetParent(spawnPoint[spawnPointIndex3]);
                            enemys3.transform.localScale = new Vector2(0.3f, 0.3f);
                            enemys3.GetComponent<Renderer>().sortingOrder = 5;
                            enemys3.name = "enemyS";
                        }
                    }
                    // Inside the cap check, so the spawnWait delay happens only after a group was
                    // attempted, not after a skipped attempt.
                    yield return new WaitForSeconds(this.spawnWait);
                }
            }
            yield return new WaitForSeconds(this.waveWait);

            // For example, with stopSummonTime 60 and waveWait 3, a wave ending at totalTime 61
            // stops spawning. The board shows at the first wave end past 67 and the score board at
            // the first past 70.
            if(totalTime > stopSummonTime) {
                hazardCount = 0;
            }

            if (totalTime > stopSummonTime + 7) {
                succesBoard.SetActive(true);
            }

            if(totalTime > stopSummonTime + 10) {
                uIControl.exitButton.interactable = false;
                uIControl.ScoreBoardOn();
            }
        }
    }
    #endregion

    #region BuffMethod
    /// <summary>
    /// Spends one stored buff if the start-of-battle count was at least 1. The clamp keeps the
    /// stored value at 0 or above. Neither buff nor buffText changes here.
    /// </summary>
    public void BuffCount() {
        if(buff >= 1) {
            PlayerPrefs.SetInt("BuffAll", PlayerPrefs.GetInt("BuffAll") - 1);
            if(PlayerPrefs.GetInt("BuffAll") <= 0) {
                PlayerPrefs.SetInt("BuffAll", 0);
            }
        }
    }
    #endregion

    #region Combo
    /// <summary>
    /// Keeps the highest comboPoint seen at the moments this is called. The second test also copies
    /// comboPoint when no maximum has been recorded yet, including values the first test rejects.
    /// </summary>
    public void MaxCombo() {
        if (maxCombo < comboPoint) {
            maxCombo = comboPoint;
        }
        if (maxCombo == 0) {
            maxCombo = comboPoint;
        }
    }

    /// <summary>
    /// Requires a ComboPoint-tagged object and a UI object in the scene. The text is placed at the
    /// tagged object's position, then parented under UI with its local scale reset to 1.
    /// </summary>
    public void Combo() {
        GameObject comboPlace = GameObject.FindGameObjectWithTag("ComboPoint");
        GameObject combos = Instantiate(ComboText, comboPlace.transform.position, comboPlace.transform.rotation);
        combos.transform.SetParent(GameObject.Find("UI").transform);
        combos.transform.localScale = new Vector3(1f, 1f, 1);
    }
    #endregion

    #region EnemyFeverSummon
    /// <summary>
    /// Runs at most one batch. Nothing spawns while a Boss-tagged object exists. Otherwise asd
    /// fever enemies appear at random spawn points 0.1 seconds apart; for example, asd 5 takes
    /// about 0.5 seconds. The coroutine then waits the first Player-tagged character's SkillTime
    /// before finishing.
    /// </summary>
    public IEnumerator SpawnFeverEnemy() {
        bool spawning = true;

        // Setting asd to 0 here also affects later calls, since asd keeps that value until
        // something else sets it.
        if (GameObject.FindGameObjectWithTag("Boss")) {
            asd = 0f;
            spawning = false;
        }

        while (spawning) {
            for (int i = 0; i < asd; i++) {
                int spawnPointIndex = UnityEngine.Random.Range(0, spawnPoint.Length);
                int objectIndex = UnityEngine.Random.Range(0, FeverEnemy.Length);
                // Unlike regular enemies, fever enemies are not parented to the spawn point and
                // get no name or sorting order here.
                GameObject fever = Instantiate(FeverEnemy[objectIndex], spawnPoint[spawnPointIndex].position, spawnPoint[spawnPointIndex].rotation);
                fever.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                yield return new WaitForSeconds(0.1f);
            }
            // Requires a Player-tagged object with a Controller2D. The wait only delays the end of
            // this coroutine; the spawned enemies are not removed here.
            con2D = GameObject.FindGameObjectWithTag("Player").GetComponent<Controller2D>();
            yield return new WaitForSeconds(con2D.SkillTime);
            spawning = false;
        }
    }
    #endregion

    #region Warnig_&_White
    /// <summary>
    /// Shows the warning on the frame after the call, through a zero-second wait.
    /// </summary>
    IEnumerator SummomWarnig() {
      yield return new WaitForSeconds(0f);
        this.warning.SetActive(true);
    }

    /// <summary>
    /// Uses bossCount + 0.25 seconds, 0.02 seconds before SpawnBoss and SpawnBossGuard create the
    /// boss.
    /// </summary>
    IEnumerator SummomWhite() {
        yield return new WaitForSeconds(this.bossCount + 0.25f);      
            this.white.SetActive(true);              
    }
    #endregion

    #region Moral
    /// <summary>
    /// Loads the saved morale for this town's current stage (values 0 to 2; other values leave
    /// moral unchanged), using separate key sets for ep1 and ep2. A stored value at or above
    /// Maxmoral marks the stage cleared at once.
    /// </summary>
    public void MoralStart() {
        if (ep1) {
            if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 0) {
                moral = PlayerPrefs.GetFloat("MapMorale01_TID_" + townNum);
            }
            if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 1) {
                moral = PlayerPrefs.GetFloat("MapMorale02_TID_" + townNum);
            }
            if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 2) {
                moral = PlayerPrefs.GetFloat("MapMorale03_TID_" + townNum);
            }
        }
        if (ep2) {
            if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 0) {
                moral = PlayerPrefs.GetFloat("MapMorale01_TID_Ep2_" + townNum);
            }
            if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 1) {
                moral = PlayerPrefs.GetFloat("MapMorale02_TID_Ep2_" + townNum);
            }
            if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 2) {
                moral = PlayerPrefs.GetFloat("MapMorale03_TID_Ep2_" + townNum);
            }
        }

        // MoralUp stores Maxmoral + 1 when the gauge fills, so this branch is reached whenever a
        // cleared stage is re-entered. Clamping keeps the fill from exceeding 1.
        if (moral >= Maxmoral) {
            moral = Maxmoral;
            moralGage.fillAmount = 1;
            clear_Stage.SetActive(true);
        }

        // Runs in both cases. After clamping, moral / Maxmoral is exactly 1, so the earlier fill
        // assignment is simply confirmed.
        moralGage.fillAmount = moral / Maxmoral;
    }

    /// <summary>
    /// Persists the current moral without changing it; whoever raises moral must do so before
    /// calling. At or above Maxmoral it shows the clear panel and stores Maxmoral + 1. Otherwise it
    /// stores moral and refreshes the gauge.
    /// </summary>
    public void MoralUp() {
        if (moral >= Maxmoral) {
            moralGage.fillAmount = 1;
            clear_Stage.SetActive(true);

            if (ep1) {
                if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 0) {
                    // Stores one above the cap, for example 41 when Maxmoral is 40, so
                    // MoralStart's at-or-above test always treats the stage as cleared.
                    PlayerPrefs.SetFloat("MapMorale01_TID_" + townNum, Maxmoral + 1);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 1) {
                    PlayerPrefs.SetFloat("MapMorale02_TID_" + townNum, Maxmoral + 1);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 2) {
                    PlayerPrefs.SetFloat("MapMorale03_TID_" + townNum, Maxmoral + 1);
                }
            }

            if (ep2) {
                if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 0) {
                    PlayerPrefs.SetFloat("MapMorale01_TID_Ep2_" + townNum, Maxmoral + 1);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 1) {
                    PlayerPrefs.SetFloat("MapMorale02_TID_Ep2_" + townNum, Maxmoral + 1);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 2) {
                    PlayerPrefs.SetFloat("MapMorale03_TID_Ep2_" + townNum, Maxmoral + 1);
                }
            }
        }
        // A separate test, not an else, but the two ranges cannot overlap because moral is not
        // changed in between.
        if (moral < Maxmoral) {
            if (ep1) {
                if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 0) {
                    PlayerPrefs.SetFloat("MapMorale01_TID_" + townNum, moral);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 1) {
                    PlayerPrefs.SetFloat("MapMorale02_TID_" + townNum, moral);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp1_Num_" + townNum) == 2) {
                    PlayerPrefs.SetFloat("MapMorale03_TID_" + townNum, moral);
                }
            }

            if (ep2) {
                if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 0) {
                    PlayerPrefs.SetFloat("MapMorale01_TID_Ep2_" + townNum, moral);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 1) {
                    PlayerPrefs.SetFloat("MapMorale02_TID_Ep2_" + townNum, moral);
                }
                if (PlayerPrefs.GetInt("Battle_StageEp2_Num_" + townNum) == 2) {
                    PlayerPrefs.SetFloat("MapMorale03_TID_Ep2_" + townNum, moral);
                }
            }
            moralGage.fillAmount = moral / Maxmoral;
        }
 
    }
    #endregion
    /// <summary>
    /// Clamps the stored StageNum to at most 8 and copies it into both episode position keys; for
    /// example, 11 becomes 8. Goods are saved before LoadScene, because this scene's objects are
    /// unloaded afterwards.
    /// </summary>
    public void ToWorldMap() {
        if (PlayerPrefs.GetInt("StageNum") <= 8) {
            PlayerPrefs.SetInt("PlayerPlaceEp1", PlayerPrefs.GetInt("StageNum"));
            PlayerPrefs.SetInt("PlayerPlaceEp2", PlayerPrefs.GetInt("StageNum"));
        }
        if (PlayerPrefs.GetInt("StageNum") > 8) {
            PlayerPrefs.SetInt("PlayerPlaceEp1", 8);
            PlayerPrefs.SetInt("PlayerPlaceEp2", 8);
        }
        dbM.User_SaveGoods();
        SceneManager.LoadScene("WorldMap");
    }
    /// <summary>
    /// Blocks attacks first, so no attack starts during the walk back. BackPosition turns attacks
    /// back on when it finishes.
    /// </summary>
    public void OrderSpPoint() {
        canAttack = false;
        StartCoroutine(BackPosition());
    }

    /// <summary>
    /// Pulls every present character toward its spawn place, then restores attacks, colliders and
    /// movement. p grows by 0.6 times deltaTime each frame, so the pull lasts about 1.67 seconds;
    /// at 60 frames per second that is about 0.01 per frame, or 100 frames.
    /// </summary>
    IEnumerator BackPosition() {
        float p = 0;
        while (p < 1) {
            p += Time.deltaTime * 0.6f;

            if (GameObject.Find("S01")) {
                currentPos = GameObject.Find("S01").transform.position;
                currentPos2 = spPlayer.soldierSpawnPlace[0].transform.position;
                // Each frame blends from the current position, not the starting one, by a growing
                // p. This makes the approach ease in sharply. Vector2.Lerp clamps p to 1, so the
                // last frame lands exactly on the target.
                GameObject.Find("S01").transform.position = Vector2.Lerp(currentPos, currentPos2, p);
                // Colliders stay off for the whole pull and the following 2-second pause, so the
                // characters cannot be hit or collide in that time.
                GameObject.Find("S01").GetComponent<Collider2D>().enabled = false;
            }

            if (GameObject.Find("P01")) {
                currentPos = GameObject.Find("P01").transform.position;
                currentPos2 = spPlayer.playerSpawnPlace[0].transform.position;
                GameObject.Find("P01").transform.position = Vector2.Lerp(currentPos, currentPos2, p);
                GameObject.Find("P01").GetComponent<Collider2D>().enabled = false;
            }

            if (GameObject.Find("P02")) {
                currentPos = GameObject.Find("P02").transform.position;
                currentPos2 = spPlayer.playerSpawnPlace[1].transform.position;
                GameObject.Find("P02").transform.position = Vector2.Lerp(currentPos, currentPos2, p);
                GameObject.Find("P02").GetComponent<Collider2D>().enabled = false;
            }

            if (GameObject.Find("P03")) {
                currentPos = GameObject.Find("P03").transform.position;
                currentPos2 = spPlayer.playerSpawnPlace[2].transform.position;
                GameObject.Find("P03").transform.position = Vector2.Lerp(currentPos, currentPos2, p);
                GameObject.Find("P03").GetComponent<Collider2D>().enabled = false;
            }
            yield return null;
        }
        // Only characters still present after the pause are re-enabled and sent back into motion
        // through MoveChar.
        yield return new WaitForSeconds(2f);
        canAttack = true;
        if (GameObject.Find("P01")) {
            GameObject.Find("P01").GetComponent<Collider2D>().enabled = true;
            GameObject.Find("P01").GetComponent<Controller2D>().MoveChar();
        }
        if (GameObject.Find("P02")) {
            GameObject.Find("P02").GetComponent<Collider2D>().enabled = true;
            GameObject.Find("P02").GetComponent<Controller2D>().MoveChar();
        }
        if (GameObject.Find("P03")) {
            GameObject.Find("P03").GetComponent<Collider2D>().enabled = true;
            GameObject.Find("P03").GetComponent<Controller2D>().MoveChar();
        }
        if (GameObject.Find("S01")) {
            GameObject.Find("S01").GetComponent<Collider2D>().enabled = true;
            GameObject.Find("S01").GetComponent<Controller2D>().MoveChar();
        }

    }

    #region SpawningSkills
    /// <summary>
    /// Each ArmyLeader key stores an index into its army skill panel array. A value of 0 means no
    /// leader in that slot, so index 0 is never activated here.
    /// </summary>
    void SpwanSkills() {
        if (PlayerPrefs.GetInt("ArmyLeader01") != 0) {
            playArmy01_Skills[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
        }
        if (PlayerPrefs.GetInt("ArmyLeader02") != 0) {
            playArmy02_Skills[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
        }
        if (PlayerPrefs.GetInt("ArmyLeader03") != 0) {
            playArmy03_Skills[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(true);
        }
    }
    #endregion

    #region Normal-Skill
    #region Girl_NormalSkill
    void TimerGirl() {
        checkTimeGirl = 10;
    }

    /// <summary>
    /// One tick: if the count is not reached, it adds one, lowers the gauge by 1/checkTime, waits a
    /// second and starts a fresh copy of itself. For example, with checkTime 10, a full gauge
    /// reaches 0 after 10 ticks. Once timeSpan reaches checkTime, the button is enabled only if the
    /// girl has at least 20 MP.
    /// </summary>
    IEnumerator DegreGirSkill() {
        TimerGirl();

        if (this.timeSpanGirl < this.checkTimeGirl) {
            this.timeSpanGirl++;
            this.girl_Skill_Gage.fillAmount -= (1 / checkTimeGirl);
            yield return new WaitForSeconds(1f);
            ActionGirl();
        }
        if (timeSpanGirl >= checkTimeGirl && girl_Mp >= 20) {
            girl_Skill_Button.interactable = true;
        } 
        if (timeSpanGirl >= checkTimeGirl && girl_Mp < 20) {
            girl_Skill_Button.interactable = false;
        }
    }

    void ActionGirl() {
        girl_Coroutine = StartCoroutine(DegreGirSkill());
    }

    /// <summary>
    /// With less than 20 MP, the gauge is refilled and the button disabled, but no countdown starts
    /// and timeSpan is not reset. The gauge stays full until a later call with enough MP.
    /// </summary>
    public void ReStartgirlSkillTime() {
        if(girl_Mp < 20) {
            girl_Skill_Button.interactable = false;
            girl_Skill_Gage.fillAmount = 1;
        }
        if(girl_Mp >= 20) {
            girl_Skill_Gage.fillAmount = 1;
            timeSpanGirl = 0;
            ActionGirl();
            girl_Skill_Button.interactable = false;
        }              
    }
    #endregion
    #region Soldier_NormalSkill
    void TimerSoldier() {
        checkTimeSoldier = 15;
    }

    /// <summary>
    /// Same tick scheme with 15 ticks. When finished, the button is enabled only while the cached
    /// soldier_Hp is above 0, a value refreshed by HpBarFound.
    /// </summary>
    IEnumerator DegreSoldierSkill() {
        TimerSoldier();

        if (this.timeSpanSoldier < this.checkTimeSoldier) {
            this.timeSpanSoldier++;
            this.soldier_Skill_Gage.fillAmount -= (1 / checkTimeSoldier);
            yield return new WaitForSeconds(1f);
            ActionSoldier();
        }
        if(timeSpanSoldier >= checkTimeSoldier && soldier_Hp > 0) {
            soldier_Skill_Button.interactable = true;
        }
        if (timeSpanSoldier >= checkTimeSoldier && soldier_Hp <= 0) {
            soldier_Skill_Button.interactable = false;
        }
    }

    void ActionSoldier() {
        soldier_Coroutine = StartCoroutine(DegreSoldierSkill());
    }

    /// <summary>
    /// Refills the gauge, resets the count and starts a new 15-second countdown. The button is
    /// disabled after the call because the new coroutine stops at its first wait.
    /// </summary>
    public void ReStartSoldierSkillTime() {
        soldier_Skill_Gage.fillAmount = 1;
        timeSpanSoldier = 0;
        ActionSoldier();
        soldier_Skill_Button.interactable = false;
    }
    #endregion
    #region Army01_NormalSkill
    void TimerArmy01() {
        checkTimeArmy01 = 15;
    }

    /// <summary>
    /// Same 15-tick scheme for the first army slot. army01_Skill_Gage and army01_Skill_Button must
    /// have been found in Start, or this throws on first use.
    /// </summary>
    IEnumerator DegreArmy01Skill() {
        TimerArmy01();

        if (this.timeSpanArmy01 < this.checkTimeArmy01) {
            this.timeSpanArmy01++;
            this.army01_Skill_Gage.fillAmount -= (1 / checkTimeArmy01);
            yield return new WaitForSeconds(1f);
            ActionArmy01();
        }
        if (timeSpanArmy01 >= checkTimeArmy01 && army01_Hp > 0) {
            army01_Skill_Button.interactable = true;
        }
        if (timeSpanArmy01 >= checkTimeArmy01 && army01_Hp <= 0) {
            army01_Skill_Button.interactable = false;
        }
    }

    void ActionArmy01() {
        army01_Coroutine = StartCoroutine(DegreArmy01Skill());
    }

    public void ReStartArmy01SkillTime() {
        army01_Skill_Gage.fillAmount = 1;
        timeSpanArmy01 = 0;
        ActionArmy01();
        army01_Skill_Button.interactable = false;
    }
    #endregion
    #region Army02_NormalSkill
    void TimerArmy02() {
        checkTimeArmy02 = 15;
    }

    /// <summary>
    /// Same 15-tick scheme for the second army slot, gated by the cached army02_Hp.
    /// </summary>
    IEnumerator DegreArmy02Skill() {
        TimerArmy02();

        if (this.timeSpanArmy02 < this.checkTimeArmy02) {
            this.timeSpanArmy02++;
            this.army02_Skill_Gage.fillAmount -= (1 / checkTimeArmy02);
            yield return new WaitForSeconds(1f);
            ActionArmy02();
        }
        if(timeSpanArmy02 >= checkTimeArmy02 && army02_Hp > 0) {
            army02_Skill_Button.interactable = true;
        }
        if (timeSpanArmy02 >= checkTimeArmy02 && army02_Hp <= 0) {
            army02_Skill_Button.interactable = false;
        }
    }

    void ActionArmy02() {
        army02_Coroutine = StartCoroutine(DegreArmy02Skill());
    }

    public void ReStartArmy02SkillTime() {
        army02_Skill_Gage.fillAmount = 1;
        timeSpanArmy02 = 0;
        ActionArmy02();
        army02_Skill_Button.interactable = false;
    }
    #endregion
    #region Army03_NormalSkill
    void TimerArmy03() {
        checkTimeArmy03 = 15;
    }

    /// <summary>
    /// Same 15-tick scheme for the third army slot, gated by the cached army03_Hp.
    /// </summary>
    IEnumerator DegreArmy03Skill() {
        TimerArmy03();

        if (this.timeSpanArmy03 < this.checkTimeArmy03) {
            this.timeSpanArmy03++;
            this.army03_Skill_Gage.fillAmount -= (1 / checkTimeArmy03);
            yield return new WaitForSeconds(1f);
            ActionArmy03();
        }
        if (timeSpanArmy03 >= checkTimeArmy03 && army03_Hp > 0) {
            army03_Skill_Button.interactable = true;
        }
        if (timeSpanArmy03 >= checkTimeArmy03 && army03_Hp <= 0) {
            army03_Skill_Button.interactable = false;
        }
    }

    void ActionArmy03() {
        army03_Coroutine = StartCoroutine(DegreArmy03Skill());
    }

    public void ReStartArmy03SkillTime() {
        army03_Skill_Gage.fillAmount = 1;
        timeSpanArmy03 = 0;
        ActionArmy03();
        army03_Skill_Button.interactable = false;
    }
    #endregion
    #endregion

    #region HpAndMp_Statu_Right
    /// <summary>
    /// Copies current HP, maximum HP, attack and level from each present character's Controller2D
    /// into the cached fields, and sets each bar to current divided by maximum. For example, 30 of
    /// 120 HP gives a fill of 0.25. Missing characters keep their previous cached values.
    /// </summary>
    public void HpBarFound() {
        if (GameObject.Find("P01")) {
            army01_Hp = GameObject.Find("P01").GetComponent<Controller2D>().current_HP;
            army01_Max_Hp = GameObject.Find("P01").GetComponent<Controller2D>().hp_St;
            army01_Hp_Gage.fillAmount = army01_Hp / army01_Max_Hp;
            army01_Att = GameObject.Find("P01").GetComponent<Controller2D>().att_St;
            army01_Lv.text = (GameObject.Find("P01").GetComponent<Controller2D>().lv_st).ToString();
        }

        if (GameObject.Find("P02")) {
            army02_Hp = GameObject.Find("P02").GetComponent<Controller2D>().current_HP;
            army02_Max_Hp = GameObject.Find("P02").GetComponent<Controller2D>().hp_St;
            army02_Hp_Gage.fillAmount = army02_Hp / army02_Max_Hp;
            army02_Att = GameObject.Find("P02").GetComponent<Controller2D>().att_St;
            army02_Lv.text = (GameObject.Find("P02").GetComponent<Controller2D>().lv_st).ToString();
        }

        if (GameObject.Find("P03")) {
            army03_Hp = GameObject.Find("P03").GetComponent<Controller2D>().current_HP;
            army03_Max_Hp = GameObject.Find("P03").GetComponent<Controller2D>().hp_St;
            army03_Hp_Gage.fillAmount = army03_Hp / army03_Max_Hp;
            army03_Att = GameObject.Find("P03").GetComponent<Controller2D>().att_St;
            army03_Lv.text = (GameObject.Find("P03").GetComponent<Controller2D>().lv_st).ToString();
        }

        if (GameObject.Find("S01")) {
            soldier_Hp = GameObject.Find("S01").GetComponent<Controller2D>().current_HP;
            soldie_Maxr_Hp = GameObject.Find("S01").GetComponent<Controller2D>().hp_St;
            soldier_Hp_Gage.fillAmount = soldier_Hp / soldie_Maxr_Hp;
            soldier_Att = GameObject.Find("S01").GetComponent<Controller2D>().att_St;
            // The soldier's level is shown as lv_st + 1, while the army levels show lv_st
            // unchanged.
            soldier_Lv.text = (GameObject.Find("S01").GetComponent<Controller2D>().lv_st + 1).ToString();
        }

        // The girl is found by tag rather than name. per is her MP divided by her maximum MP.
        if (GameObject.FindGameObjectWithTag("Girl")) {
            girl_Mp = GameObject.FindGameObjectWithTag("Girl").GetComponent<Controller2D>().girlMp;
            gir_Maxl_Mp = GameObject.FindGameObjectWithTag("Girl").GetComponent<Controller2D>().girlMaxMp;
            per = girl_Mp / gir_Maxl_Mp;
            girl_Mp_Gage.fillAmount = per;
        }
    }

    /// <summary>
    /// Recomputes the bar from the cached current and maximum values only; it does not read the
    /// character again.
    /// </summary>
    public void HpStatusBarArmy01() {
        army01_Hp_Gage.fillAmount = army01_Hp / army01_Max_Hp;
    }

    public void HpStatusBarArmy02() {
        army02_Hp_Gage.fillAmount = army02_Hp / army02_Max_Hp;
    }
    public void HpStatusBarArmy03() {
        army03_Hp_Gage.fillAmount = army03_Hp / army03_Max_Hp;
    }
    public void HpStatusBarSoldier() {
        soldier_Hp_Gage.fillAmount = soldier_Hp / soldie_Maxr_Hp;
    }

    /// <summary>
    /// Heals rather than drains. Each present character whose cached HP is above 0 gains the stored
    /// GirlHeal amount, which is written back to its Controller2D; for example, 40 HP with GirlHeal
    /// 15 becomes 55. Nothing here caps HP at the maximum. The MP gauge is then redrawn from cached
    /// girl_Mp.
    /// </summary>
    public void MpStatusBarGirl() {
        if (GameObject.Find("P01")) {
            // Tests the cached HP, so a character counts as alive only according to the last
            // HpBarFound or heal. The character must also currently exist.
            if (army01_Hp > 0) {
                army01_Hp += PlayerPrefs.GetInt("GirlHeal");
                GameObject.Find("P01").GetComponent<Controller2D>().current_HP = army01_Hp;
                HpStatusBarArmy01();
            }
        }
        if (GameObject.Find("P02")) {
            if (army02_Hp > 0) {
                army02_Hp += PlayerPrefs.GetInt("GirlHeal");
                GameObject.Find("P02").GetComponent<Controller2D>().current_HP = army02_Hp;
                HpStatusBarArmy02();
            }
        }
        if (GameObject.Find("P03")) {
            if (army03_Hp > 0) {
                army03_Hp += PlayerPrefs.GetInt("GirlHeal");
                GameObject.Find("P03").GetComponent<Controller2D>().current_HP = army03_Hp;
                HpStatusBarArmy03();
            }
        }
        if (GameObject.Find("S01")) {
            if (soldier_Hp > 0) {
                soldier_Hp += PlayerPrefs.GetInt("GirlHeal");
                GameObject.Find("S01").GetComponent<Controller2D>().current_HP = soldier_Hp;
                HpStatusBarSoldier();
            }
        }
        per = girl_Mp / gir_Maxl_Mp;
        girl_Mp_Gage.fillAmount = per;
    }

    /// <summary>
    /// Sets the MP gauge straight from an integer in tenths; for example, 7 gives 0.7.
    /// </summary>
    public void testeseasd(int num) {
        girl_Mp_Gage.fillAmount = num * 0.1f;
    }
    #endregion

    #region DisableSkills
    /// <summary>
    /// Swaps the leader's skill panel for its revive panel. Both are chosen by the same stored
    /// ArmyLeader index used in SpwanSkills.
    /// </summary>
    public void Army01LifeBack() {
        this.playArmy01_Skills[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(false);
        this.playArmy01_Lifes[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
    }
    public void Army02LifeBack() {
        this.playArmy02_Skills[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(false);
        this.playArmy02_Lifes[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
    }
    public void Army03LifeBack() {
        this.playArmy03_Skills[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(false);
        this.playArmy03_Lifes[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(true);
    }
    public void SlodierLifeBack() {
        this.soldier_Skill.SetActive(false);
        this.soldier_Life.SetActive(true);
    }

    /// <summary>
    /// Revives the first army leader if a life is available. With none, it just disables the revive
    /// button. Otherwise it spends a life, respawns the leader, swaps the panels back, refreshes
    /// the cached stats and restarts the skill countdown.
    /// </summary>
    public void Army01SkillBack() {
        if (lifePoint <= 0) {
            lifePoint = 0;
            army01_LifeBack_Button = playArmy01_Lifes[PlayerPrefs.GetInt("ArmyLeader01")].GetComponent<Button>();
            army01_LifeBack_Button.interactable = false;
        }
        if (lifePoint > 0) {
            army01_Hp_Gage.fillAmount = 1;
            lifePoint--;
            spPlayer.ReSpwanLeader01();
            playArmy01_Skills[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
            playArmy01_Lifes[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(false);
            HpBarFound();
            // timeSpanArmy01 is not reset here. If the earlier countdown had finished, the new
            // coroutine only re-evaluates the button against the refreshed HP. If it had not
            // finished, counting resumes from the old tick.
            this.army01_Coroutine = StartCoroutine(DegreArmy01Skill());
            // Counts the revived hero without checking whether it was already counted.
            heroNum++;
        }
        lf.text = lifePoint.ToString();
    }
    public void Army02SkillBack() {
        if (lifePoint <= 0) {
            lifePoint = 0;
            army02_LifeBack_Button = playArmy02_Lifes[PlayerPrefs.GetInt("ArmyLeader02")].GetComponent<Button>();
            army02_LifeBack_Button.interactable = false;
        }
        if (lifePoint > 0) {
            army02_Hp_Gage.fillAmount = 1;
            lifePoint--;
            spPlayer.ReSpwanLeader02();
            playArmy02_Skills[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
            playArmy02_Lifes[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(false);
            HpBarFound();
            this.army02_Coroutine = StartCoroutine(DegreArmy02Skill());
            heroNum++;
        }
        lf.text = lifePoint.ToString();
    }
    public void Army03SkillBack() {
        if (lifePoint <= 0) {
            lifePoint = 0;
            army03_LifeBack_Button = playArmy03_Lifes[PlayerPrefs.GetInt("ArmyLeader03")].GetComponent<Button>();
            army03_LifeBack_Button.interactable = false;
        }
        if (lifePoint > 0) {
            army03_Hp_Gage.fillAmount = 1;
            lifePoint--;
            spPlayer.ReSpwanLeader03();
            playArmy03_Skills[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(true);
            playArmy03_Lifes[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(false);
            HpBarFound();
            this.army03_Coroutine = StartCoroutine(DegreArmy03Skill());
            heroNum++;
        }
        lf.text = lifePoint.ToString();
    }
    /// <summary>
    /// Same revive flow for the soldier, which uses its single skill and life objects instead of
    /// indexed arrays.
    /// </summary>
    public void SlodierSkillBack() {
        if (lifePoint <= 0) {
            lifePoint = 0;
            soldier_LifeBack_Button = soldier_Life.GetComponent<Button>();
            soldier_LifeBack_Button.interactable = false;
        }
        if (lifePoint > 0) {
            soldier_Hp_Gage.fillAmount = 1;
            lifePoint--;
            spPlayer.ReSpwanLSoldier();
            soldier_Skill.SetActive(true);
            soldier_Life.SetActive(false);
            HpBarFound();
            this.soldier_Coroutine = StartCoroutine(DegreSoldierSkill());
            heroNum++;
        }
        lf.text = lifePoint.ToString();
    }

    /// <summary>
    /// Loops over playArmy01_Skills.Length for all six arrays, so every other army array must have
    /// at least that many entries or an IndexOutOfRangeException is thrown.
    /// </summary>
    public void AllClosed() {
        soldier_Skill.SetActive(false);
        soldier_Life.SetActive(false);
        girl_Skill.SetActive(false);
        for (int i = 0; i < playArmy01_Skills.Length; i++) {
            playArmy01_Skills[i].SetActive(false);
            playArmy01_Lifes[i].SetActive(false);
            playArmy02_Skills[i].SetActive(false);
            playArmy02_Lifes[i].SetActive(false);
            playArmy03_Skills[i].SetActive(false);
            playArmy03_Lifes[i].SetActive(false);
        }       
    }
    #endregion
    /// <summary>
    /// These only disable a button. Only the countdown coroutines and their restart methods shown
    /// above enable these buttons again.
    /// </summary>
    public void Army01DisableSkill() {
        this.army01_Skill_Button.interactable = false;
    }

    public void Army02DisableSkill() {
        this.army02_Skill_Button.interactable = false;
    }

    public void Army03DisableSkill() {
        this.army03_Skill_Button.interactable = false;
    }

    public void SoldierDisableSkill() {
        this.soldier_Skill_Button.interactable = false;
    }
}
