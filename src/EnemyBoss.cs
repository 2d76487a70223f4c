/*
 * Runs one boss fight. After a start delay, coroutines chosen by inspector flags fire waves of
 * attacks: they play animations and sounds, spawn weapon prefabs at attack points and show speech
 * bubbles. OnTriggerEnter2D turns incoming pet, player and girl projectiles into damage, with miss
 * and critical rolls, and refreshes gman's health bar and combo. The attack03 flag is shared
 * state: a wave sets it for attakRate seconds, and while it is set, player bullets have no effect.
 * When health reaches zero, the hit handlers write defeat and unlock progress to PlayerPrefs and
 * slow time, and OnTime plays the death, restores time and destroys the boss.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Needs an Animator on the same object, scene objects named LevelControl, UI, spawnPets,
/// GameManager, DatabaseManager and BossSpwanPoint, and one object tagged Boss. Start looks these
/// up by name, and a missing one throws a NullReferenceException there.
/// </summary>
public class EnemyBoss : MonoBehaviour
{
    private LevelControl levelControl;
    private UIControl uiControl;
    private GameManager gman;
    private SpawnPets spawnPets;
    private DatabaseManager dbM;
    /// <summary>
    /// Spawn points for weapon prefabs. Each attack picks one by a uniform random index, so the
    /// array must not be empty.
    /// </summary>
    public GameObject[] atPoint;
    private GameObject player;
    private Controller2D p1;
    private Controller2D p2;
    private Controller2D p3;
    private Controller2D soldierP;
    /// <summary>
    /// Stage number of this boss, stored as BossDeadNum and used as the unlock level on defeat.
    /// </summary>
    public int bossNum;
    /// <summary>
    /// Seconds a BossAttack03 move lasts; attack03 stays true for this long.
    /// </summary>
    public float attakRate;
    private Animator b_Anim;
    public GameObject[] BossWeapon;
    public GameObject bossExplosion;
    public GameObject bossWhite;

    /// <summary>
    /// Delay around each projectile attack: the long pattern waits after spawning, while the random
    /// and mixed patterns wait before spawning.
    /// </summary>
    public float waitAttackTime;
    public float waitAttackTime03;

    /// <summary>
    /// Each pattern flag starts its own coroutine in CharacterStatus, so more than one pattern can
    /// run at once.
    /// </summary>
    public bool longAttack;
    public bool shortAttack;
    public bool longWshort;

    public bool randomAttack;

    /// <summary>
    /// Choose which morale key AddExp writes on defeat.
    /// </summary>
    public bool guardManEp1;
    public bool guardManEp2;

    /// <summary>
    /// Number of attacks in the current wave, drawn each wave from 0 to MaxhazardCount - 1; a draw
    /// of 0 goes straight to the wave pause.
    /// </summary>
    private int hazardCount;
    public int MaxhazardCount;
    public float BossStartWait;
    /// <summary>
    /// Overwritten by every attack, so the last attack of a wave sets the base of the pause before
    /// the next wave.
    /// </summary>
    public float BossWaveWait;
    /// <summary>
    /// Pause after each single attack in the random and mixed patterns.
    /// </summary>
    public float BossspawnWait;
    public float totalTime;
    private float coolDown;

    /// <summary>
    /// Lowered by every hit handler and divided by bossMaxHealth for the bar, so bossMaxHealth must
    /// be non-zero.
    /// </summary>
    public float bossHealth; //보스체력값
    public float bossMaxHealth; //보스최대체력
    public int bossExp; //보 경험치  
    public int bossGold; //보스골드   
    public int bossScore; //보스보너스점수
    public int bossKey; //보스에서루트키 획득

    private GameObject boss;
    private GameObject bossPosition;
    public AudioClip[] attackSound;
    public AudioSource attackPlay;
    public AudioClip[] damageSound;
    public AudioSource damagePlay;
    /// <summary>
    /// Audio source of a live BossWeapon-tagged object, stopped when a bullet lands on the boss.
    /// </summary>
    private AudioSource Attack;

    public GameObject damageNum;
    public TextMesh damageMeta;
    public GameObject critcaldamage;
    public GameObject miss;
    public Transform damagePosition;
    /// <summary>
    /// Bonus of the last hit: 0 for a plain hit, 1 to 4 for a critical. DamageNum adds it to
    /// damagenums for the popup.
    /// </summary>
    private int critcal;
    /// <summary>
    /// Base damage of the last player bullet, also read by DamageNum for the popup.
    /// </summary>
    private int damagenums;

    /// <summary>
    /// Speech bubbles in Korean, English and Japanese. The three arrays are indexed together, so
    /// the English and Japanese arrays must hold at least as many entries as texTex.
    /// </summary>
    public GameObject[] texTex;
    public GameObject[] texTex_En;
    public GameObject[] texTex_Jp;
    public Camera mainCa;
    /// <summary>
    /// True during a BossAttack03 move; the hit handler ignores Bullet and SkillBullet hits while
    /// it is set.
    /// </summary>
    private bool attack03;

    /// <summary>
    /// Caches the Animator before Start, whose coroutines use it.
    /// </summary>
    void Awake()
    {
        b_Anim = GetComponent<Animator>();
    }

    void Start()
    {
        attack03 = false;
        // Wider screens get a smaller orthographic size. Above 1400 pixels the second check
        // replaces the first, so a width of 1500 ends at 1.2.
        if (Screen.width > 1120)
            mainCa.orthographicSize = 1.25f;
        if (Screen.width > 1400)
            mainCa.orthographicSize = 1.2f;

        // An aspect of 0.6 or 0.625 sets the size to 1, overriding both width rules.
        if (Camera.main.aspect == 0.6f || Camera.main.aspect == 0.625f)
            mainCa.orthographicSize = 1f;

        // Name-based lookups: each of these objects must exist when the boss starts.
        levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        uiControl = GameObject.Find("UI").GetComponent<UIControl>();
        spawnPets = GameObject.Find("spawnPets").GetComponent<SpawnPets>();
        gman = GameObject.Find("GameManager").GetComponent<GameManager>();
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        boss = GameObject.FindGameObjectWithTag("Boss");
        bossPosition = GameObject.Find("BossSpwanPoint");

        // Starts the attack coroutines now. Each first waits BossStartWait, so the health scaling
        // below is done before any wave runs.
        CharacterStatus();
        // Shows the boss health bar and fills it from the unscaled values.
        gman.bossHPObj.SetActive(true);
        gman.bossHP.fillAmount = bossHealth / bossMaxHealth;
        FindPlayer();
        // Hands bossScore to gman as bossPlusDamage.
        gman.bossPlusDamage = bossScore;

        // With heroNum 3 health is multiplied by 1.5 and with 4 by 2, and the maximum is set to
        // match, so 100 becomes 150 or 200. Other hero counts leave health unchanged.
        if(gman.heroNum ==3)
        {
            bossHealth = bossHealth * 1.5f;
            bossMaxHealth = bossHealth;
        }
        else if (gman.heroNum == 4)
        {
            bossHealth = bossHealth * 2f;
            bossMaxHealth = bossHealth;
        }
    }
    /// <summary>
    /// Starts one coroutine per enabled pattern flag. These coroutines run independently and share
    /// attackPlay, BossWaveWait, hazardCount and attack03.
    /// </summary>
    void CharacterStatus()
    {
        if (longAttack)
            StartCoroutine(BossAttackLong());
        if (shortAttack)
            StartCoroutine(BossAttackShort());
        if (longWshort)
            StartCoroutine(LongWShort());
        if (randomAttack)
            StartCoroutine(BossAttackRandom());
    }

    /// <summary>
    /// Each wave picks a sound clip and an attack count. Each attack refreshes the speech bubble,
    /// picks a point and one of six moves. Projectile moves spawn weapon 0 or 1 as a child of the
    /// point and then wait waitAttackTime. Move 4 plays BossAttack03 and keeps attack03 set for
    /// attakRate.
    /// </summary>
    IEnumerator BossAttackLong() //플레이어를 많이 공격할때(근거리공격이 근거리)
    {
        //보스대기시간
        yield return new WaitForSeconds(BossStartWait);

        while (true)
        {
            attackPlay.clip = attackSound[UnityEngine.Random.Range(0, attackSound.Length)];
            hazardCount = UnityEngine.Random.Range(0, MaxhazardCount);
            for (int i = 0; i < hazardCount; i++)
            {
                TextBoxClose();
                TextBox(); //말풍선

                int ranPlace = UnityEngine.Random.Range(0, atPoint.Length); //랜덤 공격지점
                // The integer form of Range excludes the upper bound, so this yields 0 to 5.
                int random = UnityEngine.Random.Range(0, 6);

                switch (random)
                {
                    case 0:
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        attackPlay.Play();
                        var bossBullet = Instantiate(BossWeapon[0], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        // Parenting makes the projectile follow its attack point and be destroyed
                        // along with it.
                        bossBullet.transform.SetParent(atPoint[ranPlace].transform);
                        // Points at index 2 and above draw the projectile at sorting order 8.
                        if (ranPlace >= 2)
                            bossBullet.GetComponent<Renderer>().sortingOrder = 8;
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        // If this is the last attack of the wave, the wave pause is 1 to 1.8
                        // seconds.
                        BossWaveWait = 1f;
                        break;
                    case 1:
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        attackPlay.Play();
                        var bossBullet1 = Instantiate(BossWeapon[1], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        bossBullet1.transform.SetParent(atPoint[ranPlace].transform);
                        if (ranPlace >= 2)
                            bossBullet1.GetComponent<Renderer>().sortingOrder = 8;
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        BossWaveWait = 1f;
                        break;
                    case 2:
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        attackPlay.Play();
                        var bossBullet2 = Instantiate(BossWeapon[1], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        bossBullet2.transform.SetParent(atPoint[ranPlace].transform);
                        if (ranPlace >= 2)
                            bossBullet2.GetComponent<Renderer>().sortingOrder = 8;
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        BossWaveWait = 1f;
                        break;
                    case 3:
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        attackPlay.Play();
                        var bossBullet3 = Instantiate(BossWeapon[0], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        bossBullet3.transform.SetParent(atPoint[ranPlace].transform);
                        if (ranPlace >= 2)
                            bossBullet3.GetComponent<Renderer>().sortingOrder = 8;
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        BossWaveWait = 1f;
                        break;
                    case 4:
                        // While this is true, Bullet and SkillBullet hits are ignored.
                        attack03 = true;
                        b_Anim.Play("BossAttack03"); //보스 공격윈도우
                        // A wave ending on this move pauses 4 to 4.8 seconds.
                        BossWaveWait = 4f;
                        attackPlay.Play();
                        yield return new WaitForSeconds(attakRate);
                        attack03 = false;
                        break;
                    case 5:
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        attackPlay.Play();
                        var bossBullet4 = Instantiate(BossWeapon[0], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        bossBullet4.transform.SetParent(atPoint[ranPlace].transform);
                        if (ranPlace >= 2)
                            bossBullet4.GetComponent<Renderer>().sortingOrder = 8;
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        BossWaveWait = 1f;
                        break;
                    case 6:
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        attackPlay.Play();
                        var bossBullet5 = Instantiate(BossWeapon[1], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        bossBullet5.transform.SetParent(atPoint[ranPlace].transform);
                        if (ranPlace >= 2)
                            bossBullet5.GetComponent<Renderer>().sortingOrder = 8;
                        yield return new WaitForSeconds(waitAttackTime);
                        BossWaveWait = 1f;
                        break;
                }
            }

            // Uses the BossWaveWait set by the last attack. With hazardCount 0, the value from the
            // previous wave, or from the inspector, is reused.
            yield return new WaitForSeconds(UnityEngine.Random.Range(BossWaveWait, BossWaveWait + 0.8f)); //보스스폰 대기시간

            // Health is checked only here, so a boss at zero still finishes the pause first;
            // destroying the object in OnTime also ends this coroutine.
            if (bossHealth <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// One attack point is chosen per wave. Each attack picks one of seven moves, waits
    /// waitAttackTime and then spawns weapon 0 to 5 unparented, so BossWeapon needs six entries.
    /// Move 6 is the BossAttack03 move, with a 6 second base pause. BossspawnWait follows every
    /// attack.
    /// </summary>
    IEnumerator BossAttackRandom() //근->중->원->ex 자유분방하게 공격할때( 순서 상관없음)
    {
        //보스대기시간
        yield return new WaitForSeconds(BossStartWait);


        while (true)
        {
            attackPlay.clip = attackSound[UnityEngine.Random.Range(0, attackSound.Length)];
            hazardCount = UnityEngine.Random.Range(0, MaxhazardCount);
            int ranPlace = UnityEngine.Random.Range(0, atPoint.Length);
            for (int i = 0; i < hazardCount; i++)
            {
                // Yields 0 to 6.
                int random = UnityEngine.Random.Range(0, 7);

                switch (random)
                {
                    case 0:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        // The animation starts first and the projectile appears only after the
                        // wait.
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        Instantiate(BossWeapon[0], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        // Lighter moves set a 0.5 second base pause, so the wave pause is 0.5 to
                        // 1.5 seconds.
                        BossWaveWait = 0.5f;
                        break;
                    case 1:
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        Instantiate(BossWeapon[1], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        attackPlay.Play();
                        BossWaveWait = 1f;
                        break;
                    case 2:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        Instantiate(BossWeapon[2], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        BossWaveWait = 1f;
                        break;
                    case 3:
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        yield return new WaitForSeconds(waitAttackTime);
                        Instantiate(BossWeapon[3], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        attackPlay.Play();
                        BossWaveWait = 0.5f;
                        break;
                    case 4:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        Instantiate(BossWeapon[4], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        BossWaveWait = 1f;
                        break;
                    case 5:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        Instantiate(BossWeapon[5], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        BossWaveWait = 1f;
                        break;
                    case 6:
                        attack03 = true;
                        attackPlay.Play();
                        b_Anim.Play("BossAttack03"); //보스 공격윈도우
                        // A wave ending here pauses 6 to 7 seconds.
                        BossWaveWait = 6f;
                        yield return new WaitForSeconds(attakRate);
                        attack03 = false;
                        break;
                    case 7:
                        attack03 = true;
                        attackPlay.Play();
                        b_Anim.Play("BossAttack03"); //보스 공격윈도우
                        BossWaveWait = 6f;
                        yield return new WaitForSeconds(attakRate);
                        attack03 = false;
                        break;
                }

                yield return new WaitForSeconds(BossspawnWait); //보스스폰 대기시간
            }
            // The pause lasts BossWaveWait to BossWaveWait + 1 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(BossWaveWait, BossWaveWait + 1f));
            if (bossHealth <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Spawns no projectiles itself; it only plays BossAttack01, 02 or 03 with a sound and
    /// refreshes the speech bubble. Moves 0 and 1 never yield, so several of them in one wave run
    /// within the same frame.
    /// </summary>
    IEnumerator BossAttackShort() //플레이어를 적게 공격할때(중원거점이 근거리)  [근->중+원->근+원->]
    {
        //보스대기시간
        yield return new WaitForSeconds(BossStartWait);

        while (true)
        {
            attackPlay.clip = attackSound[UnityEngine.Random.Range(0, attackSound.Length)];
            hazardCount = UnityEngine.Random.Range(0, MaxhazardCount);

            for (int i = 0; i < hazardCount; i++)
            {
                TextBoxClose();
                TextBox(); //말풍선
                // Yields 0 to 2.
                int random = UnityEngine.Random.Range(0, 3);

                switch (random)
                {
                    case 0:
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        attackPlay.Play();
                        BossWaveWait = 1f;
                        break;
                    case 1:
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        attackPlay.Play();
                        BossWaveWait = 1f;
                        break;
                    case 2:
                        attack03 = true;
                        b_Anim.Play("BossAttack03"); //보스 공격윈도우
                        attackPlay.Play();
                        // A wave ending here pauses 5 to 6 seconds.
                        BossWaveWait = 5f;
                        yield return new WaitForSeconds(attakRate);
                        attack03 = false;
                        break;
                    case 3:
                        attack03 = true;
                        b_Anim.Play("BossAttack03"); //보스 공격윈도우
                        BossWaveWait = 5f;
                        attackPlay.Play();
                        yield return new WaitForSeconds(attakRate);
                        attack03 = false;
                        break;
                }
            }

            yield return new WaitForSeconds(UnityEngine.Random.Range(BossWaveWait, BossWaveWait + 1f));//보스스폰 대기시간
            if (bossHealth <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Picks one point per wave. Moves 0 and 3 play BossAttack01, wait waitAttackTime and spawn
    /// weapon 1. Moves 1 and 2 play BossAttack02 and spawn weapon 0 at once. Move 4 is the
    /// BossAttack03 move, with a 4 second base pause.
    /// </summary>
    IEnumerator LongWShort()
    {
        //보스대기시간
        yield return new WaitForSeconds(BossStartWait);

        while (true)
        {
            attackPlay.clip = attackSound[UnityEngine.Random.Range(0, attackSound.Length)];
            hazardCount = UnityEngine.Random.Range(0, MaxhazardCount);
            int ranPlace = UnityEngine.Random.Range(0, atPoint.Length); //랜덤 공격지점
            for (int i = 0; i < hazardCount; i++)
            {
                // Yields 0 to 4.
                int random = UnityEngine.Random.Range(0, 5);

                switch (random)
                {
                    case 0:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        Instantiate(BossWeapon[1], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        BossWaveWait = 1f;
                        break;
                    case 1:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        Instantiate(BossWeapon[0], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        BossWaveWait = 1f;
                        break;
                    case 2:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack02"); //보스 공격윈도우
                        Instantiate(BossWeapon[0], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        BossWaveWait = 1f;
                        break;
                    case 3:
                        attackPlay.Play();
                        b_Anim.Play("BossAttack01"); //보스 공격윈도우
                        yield return new WaitForSeconds(waitAttackTime); //공격대기시간
                        Instantiate(BossWeapon[1], atPoint[ranPlace].transform.position, atPoint[ranPlace].transform.rotation);
                        BossWaveWait = 1f;
                        break;
                    case 4:
                        attack03 = true;
                        attackPlay.Play();
                        b_Anim.Play("BossAttack03"); //보스 공격윈도우
                        BossWaveWait = 4f;
                        yield return new WaitForSeconds(attakRate);
                        attack03 = false;
                        break;
                    case 5:
                        attack03 = true;
                        attackPlay.Play();
                        b_Anim.Play("BossAttack03"); //보스 공격윈도우
                        BossWaveWait = 4f;
                        yield return new WaitForSeconds(attakRate);
                        attack03 = false;
                        break;
                }

                yield return new WaitForSeconds(BossspawnWait); //보스스폰 대기시간
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(BossWaveWait, BossWaveWait + 1f));
            if (bossHealth <= 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Sorts hits by the other collider's tag. The three tag checks are independent ifs, each with
    /// its own damage rule.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        // Pet bombs always land: there is no miss roll and no attack03 check, and each deals a
        // fixed 3 plus GirlSkillAtt.
        if (col.gameObject.tag == "PetBoomb")
        {
            if (bossHealth > 0)
            {
                b_Anim.Play("BossDamage");
                bossHealth -= 3 + PlayerPrefs.GetInt("GirlSkillAtt");
                // The bar shows the remaining fraction, so 40 of 200 fills 0.2.
                gman.bossHP.fillAmount = bossHealth / bossMaxHealth;
                DamageNum();

                if (bossHealth <= 0)
                    Defeated();
            }
        }

        if (col.gameObject.tag == "Bullet" || col.gameObject.tag == "SkillBullet")
        {
            // During a BossAttack03 move, player bullets do nothing at all.
            if (!attack03)
            {
                // A roll of 0.3 or less, about 30 percent, is a miss: it shows the miss label and
                // deals no damage.
                float missPercent = UnityEngine.Random.Range(0f, 1f); //적 회피 계산
                if (missPercent <= 0.3f)
                {
                    MissAttack();
                }

                if (missPercent > 0.3f)
                {
                    // Moves the Boss-tagged object from this object's position toward the spawn
                    // point by at most 5 units.
                    boss.transform.position = Vector3.MoveTowards(transform.position, bossPosition.transform.position, 5f);
                    b_Anim.Play("BossDamage");
                    damagePlay.clip = damageSound[UnityEngine.Random.Range(0, damageSound.Length)];
                    damagePlay.Play();
                    attackPlay.Stop();

                    // Also silences the sound of the first live BossWeapon-tagged object found.
                    if (GameObject.FindGameObjectWithTag("BossWeapon"))
                    {
                        Attack = GameObject.FindGameObjectWithTag("BossWeapon").GetComponent<AudioSource>();
                        Attack.Stop();
                    }
                    // Every bullet that is not missed adds a combo point before health is checked.
                    gman.comboPoint += 1;
                    Combo();
                    if (bossHealth > 0)
                    {
                        float critical = UnityEngine.Random.Range(0f, 1f);

                        // The damage range depends on which shooter's bullet hit, matched by
                        // object name. With army01_Att 10, the roll is 7, 8 or 9. A bullet with
                        // any other name keeps the previous damagenums.
                        if (col.gameObject.name == "P01_B")
                        {
                            damagenums = UnityEngine.Random.Range(gman.army01_Att - 3, gman.army01_Att);
                        }
                        if (col.gameObject.name == "P02_B")
                        {
                            damagenums = UnityEngine.Random.Range(gman.army02_Att - 3, gman.army02_Att);
                        }
                        if (col.gameObject.name == "P03_B")
                        {
                            damagenums = UnityEngine.Random.Range(gman.army03_Att - 3, gman.army03_Att);
                        }
                        if (col.gameObject.name == "S01_B")
                        {
                            damagenums = UnityEngine.Random.Range(gman.soldier_Att - 3, gman.soldier_Att);
                        }

                        // Rolls above 0.2 plus gman.critcal deal the base damage with no bonus.
                        if (critical > 0.2f+gman.critcal)
                        {
                            bossHealth -= damagenums;
                            critcal = 0;
                        }

                        // Rolls up to 0.2 plus gman.critcal deal the base damage, raised to at
                        // least 1, plus a bonus of 1 to 4. Base 5 with bonus 3 takes 8 and shows
                        // the critical label.
                        if (critical <= 0.2f+gman.critcal)
                        {
                            if (damagenums < 1)
                            {
                                damagenums = 1;
                            }
                            critcal = UnityEngine.Random.Range(1, 5);
                            bossHealth -= damagenums + critcal;
                            StartCoroutine(Critical());
                        }

                        // Refreshes the bar, then spawns a popup showing (damagenums + critcal) ×
                        // 10.
                        gman.bossHP.fillAmount = bossHealth / bossMaxHealth;
                        DamageNum();

                        if (bossHealth <= 0)
                            Defeated();
                    }
                }
            }
        }

        // Girl bullets skip the miss roll and the attack03 check. They deal 10 plus GirlSkillAtt,
        // plus 1 to 4 on a critical, and play the Edamage state instead of BossDamage.
        if (col.gameObject.tag == "GirlBullet")
        {
            if (bossHealth > 0)
            {
                gman.comboPoint += 1;
                float critical = UnityEngine.Random.Range(0f, 1f);
                gameObject.GetComponent<Animator>().Play("Edamage");

                if (critical > 0.2f+gman.critcal)
                {
                    bossHealth -= 10 + PlayerPrefs.GetInt("GirlSkillAtt");
                    critcal = 0;
                }
                if (critical <= 0.2f+gman.critcal)
                {
                    critcal = UnityEngine.Random.Range(1, 5);
                    bossHealth -= 10 + PlayerPrefs.GetInt("GirlSkillAtt") + critcal;
                    StartCoroutine(Critical());
                }

                gman.bossHP.fillAmount = bossHealth / bossMaxHealth;
                DamageNum();

                if (bossHealth <= 0)
                    Defeated();
            }
        }
    }

    /// <summary>
    /// Runs on the hit that defeats the boss, whatever hit it was: records it in PlayerPrefs,
    /// clamps health at 0 and writes the morale key. It then raises the stored unlock level of the
    /// current episode to bossNum, never lowering it, and slows time to a fifth.
    /// </summary>
    void Defeated()
    {
        PlayerPrefs.SetInt("BossDead", 1);
        PlayerPrefs.SetInt("BossDeadNum", bossNum);
        bossHealth = 0;
        AddExp();

        if (gman.ep1 && PlayerPrefs.GetInt("UnlockStageEp1") < bossNum)
            PlayerPrefs.SetInt("UnlockStageEp1", bossNum);

        if (gman.ep2 && PlayerPrefs.GetInt("UnlockStageEp2") < bossNum)
            PlayerPrefs.SetInt("UnlockStageEp2", bossNum);
        // OnTime's 0.5 second wait runs on scaled time, so at 0.2 it lasts about 2.5 real
        // seconds.
        Time.timeScale = 0.2f;
        StartCoroutine(OnTime());
    }

    /// <summary>
    /// With 40 percent chance, shows one random bubble in each language whose PlayerPrefs flag is
    /// 1; otherwise it closes all bubbles. In both cases every bubble closes after one second.
    /// </summary>
    void TextBox()
    {
        int text = UnityEngine.Random.Range(0, texTex.Length);
        float appear = UnityEngine.Random.Range(0f, 1f);
        if (appear < 0.4f)
        {
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                texTex_En[text].SetActive(true);
                // Puts the bubble at order 7 and its first child at 8 so the child draws on top.
                // Each bubble therefore needs at least one child with a Renderer.
                texTex_En[text].GetComponent<Renderer>().sortingOrder = 7;
                texTex_En[text].transform.GetChild(0).GetComponent<Renderer>().sortingOrder = 8;
            }

            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                texTex_Jp[text].SetActive(true);
                texTex_Jp[text].GetComponent<Renderer>().sortingOrder = 7;
                texTex_Jp[text].transform.GetChild(0).GetComponent<Renderer>().sortingOrder = 8;
            }

            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                texTex[text].SetActive(true);
                texTex[text].GetComponent<Renderer>().sortingOrder = 7;
                texTex[text].transform.GetChild(0).GetComponent<Renderer>().sortingOrder = 8;
            }
        }

        if(appear >= 0.4f)
            TextBoxClose();

        // Invoke finds TextBoxClose by name, so renaming that method stops the timed close.
        Invoke("TextBoxClose", 1f);
    }

    /// <summary>
    /// Hides every bubble in all three languages, using texTex's length for all three arrays.
    /// </summary>
    void TextBoxClose()
    {
        for (int i = 0; i < texTex.Length; i++)
        {
            texTex[i].SetActive(false);
            texTex_En[i].SetActive(false);
            texTex_Jp[i].SetActive(false);
        }

    }

    /// <summary>
    /// Shows the miss label for 0.6 seconds; MissClose is called by name through Invoke.
    /// </summary>
    void MissAttack()
    {
        miss.SetActive(true);
        Invoke("MissClose", 0.6f);
    }

    void MissClose()
    {
        miss.SetActive(false);
    }

    /// <summary>
    /// Spawns a popup under damagePosition at scale 0.04 and order 8, then writes the last hit
    /// times ten to damageMeta: damagenums 7 with critcal 2 gives 90.
    /// </summary>
    void DamageNum()
    {
        var damageNumbers = Instantiate(damageNum, damagePosition.transform.position, damagePosition.transform.rotation);
        damageNumbers.transform.SetParent(damagePosition);
        damageNumbers.transform.localScale = new Vector2(0.04f, 0.04f);
        damageNumbers.GetComponent<Renderer>().sortingOrder = 8;

        damageMeta.text = ((damagenums + critcal) * 10).ToString();
    }

    /// <summary>
    /// Shows the critical label for 0.6 seconds of scaled time.
    /// </summary>
    IEnumerator Critical()
    {
        critcaldamage.SetActive(true);
        critcaldamage.GetComponent<Renderer>().sortingOrder = 7;
        critcaldamage.GetComponent<Animator>().Play("critical");
        yield return new WaitForSeconds(0.6f);
        critcaldamage.SetActive(false);
    }

    /// <summary>
    /// Plays BossDeaTh, spawns bossWhite at the boss and waits half a scaled second. It then spawns
    /// the explosion, resets timeScale to 1 and destroys the boss, which also ends all of its
    /// coroutines.
    /// </summary>
    IEnumerator OnTime()
    {
        b_Anim.Play("BossDeaTh");
        Instantiate(bossWhite, transform.position, transform.rotation);
        yield return new WaitForSeconds(0.5f);

        PlayExplosion();
        // Undoes the 0.2 slowdown set by the hit handlers.
        Time.timeScale = 1;
        Destroy(gameObject);
    }

    /// <summary>
    /// Caches the Controller2D of whichever of P01, P02, P03 and S01 exist; the absent ones stay
    /// null.
    /// </summary>
    void FindPlayer()
    {
        if (GameObject.Find("P01"))
            p1 = GameObject.Find("P01").GetComponent<Controller2D>();
        if (GameObject.Find("P02"))
            p2 = GameObject.Find("P02").GetComponent<Controller2D>();
        if (GameObject.Find("P03"))
            p3 = GameObject.Find("P03").GetComponent<Controller2D>();
        if (GameObject.Find("S01"))
            soldierP = GameObject.Find("S01").GetComponent<Controller2D>();
    }

    /// <summary>
    /// Stores the Player-tagged object and lets gman.Combo handle the combo count.
    /// </summary>
    public void Combo()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        gman.Combo();
    }

    /// <summary>
    /// Spawns the explosion unparented, so it outlives the destroyed boss.
    /// </summary>
    void PlayExplosion()
    {
        var bExplosion = Instantiate(bossExplosion);
        bExplosion.transform.position = transform.position;
    }

    /// <summary>
    /// Sets the episode's morale key to 250 according to guardManEp1 and guardManEp2; both flags
    /// can apply at once.
    /// </summary>
    void AddExp()
    {
        if (guardManEp1)
        {
            PlayerPrefs.SetFloat("MapMorale03_TID_8", 250f);
        }

        if (guardManEp2)
        {
            PlayerPrefs.SetFloat("MapMorale03_TID_Ep2_8", 250f);
        }
    }
}
