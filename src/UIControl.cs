/*
 * Handles in-stage menus and scene exits: pause and resume, the retry and score panels, a timed
 * invulnerability skill, and leaving for the lobby, world map, battle map or a restart. Panels and
 * loading scenes are picked by the SeletedEnglish, SeletedJapanese and SeletedKorean flags,
 * matching index 0, 1 and 2 in reTry and scoreBoard. Each exit sets Time.timeScale to 1 first,
 * because the delayed coroutines use WaitForSeconds, which does not advance at a time scale of 0.
 * Most exits save goods through DatabaseManager before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIControl : MonoBehaviour
{
    private DatabaseManager dbM;
    private LevelControl lvCon;
    private GameManager gman;
    private Controller2D p1;
    private Controller2D p2;
    private Controller2D p3;

    private Controller2D soldierP;

    
    public Button exitButton;
   
    public GameObject pause;
    public GameObject[] reTry;
    public GameObject[] scoreBoard;

    public float clearTime;



    private GameObject player;
    private GameObject bullet;

    //Score, clear
    public int clearMaxCombo;
    public int clearBonusGold;
    public int clearBonusCan;
    private float maxRate;

    //Ep buttons
    public bool ep1;
    public bool ep2;


    /// <summary>
    /// Time.timeScale carries over between scenes, so it is reset here in case the previous scene
    /// left it at 0.
    /// </summary>
    private void Start()
    {
       
        Time.timeScale = 1;

        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        lvCon = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        gman = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();

        pause.SetActive(false);


        // scoreBoard is indexed alongside reTry, so it needs at least reTry.Length entries.
        for (int i = 0; i < reTry.Length; i++)
        {
            reTry[i].SetActive(false);
            scoreBoard[i].SetActive(false);
        }

        // The exit button is enabled only after two seconds; ScoreBoardOn disables it again.
        StartCoroutine(Onexit());




    }

    /// <summary>
    /// Each flag reads 0 when unset, so with no language chosen no board appears.
    /// </summary>
    public void ScoreBoardOn()
    {
        if(PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            scoreBoard[0].SetActive(true);
        }

        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            scoreBoard[1].SetActive(true);
        }

        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            scoreBoard[2].SetActive(true);
        }

        exitButton.interactable = false;
    }

    public void Retry()
    {
        StartCoroutine(GameOver());
    }

    /// <summary>
    /// Waits two seconds of game time, shows the retry panel for the chosen language, then freezes
    /// gameplay.
    /// </summary>
    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(2.0f);
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            reTry[0].SetActive(true);
        }

        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            reTry[1].SetActive(true);
        }

        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            reTry[2].SetActive(true);
        }
        Time.timeScale = 0;
    }

    IEnumerator Onexit()
    {
        yield return new WaitForSeconds(2.0f);
        exitButton.interactable = true;
    }

    /// <summary>
    /// Disables the player's collider from the start of the skill until two seconds after
    /// SkillTime, so the player takes no collisions during that time.
    /// </summary>
    IEnumerator NoDamage()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        player.GetComponent<Controller2D>().Skill();
        player.GetComponent<Collider2D>().enabled = false;
        yield return new WaitForSeconds(player.GetComponent<Controller2D>().SkillTime + 2.0f);
        player.GetComponent<Collider2D>().enabled = true;
    }



    //ESc / Pause

    public void Pause()
    {
        // A time scale of 0 stops physics and scaled-time coroutines until Continue or an exit
        // sets it back to 1.
        Time.timeScale = 0;
        pause.SetActive(true);
        
    }

    public void Continue()
    {
        Time.timeScale = 1;
        pause.SetActive(false);
    }

    public void ToWorldMap()
    {
        // The time scale must be 1 before ToWorld starts, or its 0.7 s wait would never finish.
        Time.timeScale = 1;
        // 저장, 로딩 씬 진행
        StartCoroutine(ToWorld());
    }

    public void ToWorldMapwithBattle()
    {
        Time.timeScale = 1;
        // 저장, 로딩 씬 진행
        StartCoroutine(ToBattle());
    }

    public void ToLobby()
    {
        Time.timeScale = 1;
        dbM.User_SaveGoods();
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            SceneManager.LoadScene("Loading_Lobby_En");
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            SceneManager.LoadScene("Loading_Lobby_Jp");
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            SceneManager.LoadScene("Loading_Lobby");
        }
    }

    /// <summary>
    /// Picks the same scene as ToLobby but skips User_SaveGoods, so this method writes no goods
    /// changes.
    /// </summary>
    public void ToLobbyNoSave()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            SceneManager.LoadScene("Loading_Lobby_En");
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            SceneManager.LoadScene("Loading_Lobby_Jp");
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            SceneManager.LoadScene("Loading_Lobby");
        }
    }


    public void RestartSceneSave()
    {
        Time.timeScale = 1;
        StartCoroutine(Restart());
    }

    /// <summary>
    /// Saves goods, then stores the player's world-map position for both episodes before loading.
    /// </summary>
    IEnumerator ToWorld()
    {
        dbM.User_SaveGoods();
        yield return new WaitForSeconds(0.7f);
        // StageNum is clamped to 8: stage 5 stores 5, stage 11 stores 8.
        if (PlayerPrefs.GetInt("StageNum") <= 8)
        {
            PlayerPrefs.SetInt("PlayerPlaceEp1", PlayerPrefs.GetInt("StageNum"));
            PlayerPrefs.SetInt("PlayerPlaceEp2", PlayerPrefs.GetInt("StageNum"));
        }

        if(PlayerPrefs.GetInt("StageNum") > 8)
        {
            PlayerPrefs.SetInt("PlayerPlaceEp1", 8);
            PlayerPrefs.SetInt("PlayerPlaceEp2", 8);
        }

        if(ep1 == true)
        {
            Time.timeScale = 1;
            // 저장, 로딩 씬 진행
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                SceneManager.LoadScene("Loading_Ep1_En");
            }
            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                SceneManager.LoadScene("Loading_Ep1_Jp");
            }
            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                SceneManager.LoadScene("Loading_Ep1");
            }
        }
        if (ep2 == true)
        {
            Time.timeScale = 1;
            // 저장, 로딩 씬 진행
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                SceneManager.LoadScene("Loading_Ep2_En");
            }
            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                SceneManager.LoadScene("Loading_Ep2_Jp");
            }
            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                SceneManager.LoadScene("Loading_Ep2");
            }
        }

        
    }

    IEnumerator ToBattle()
    {
        dbM.User_SaveGoods();
        yield return new WaitForSeconds(0.7f);
        // The only difference from ToWorld is this flag, which is set before the world-map loading
        // scene loads.
        PlayerPrefs.SetInt("BattleMapOpen", 1);
        if (PlayerPrefs.GetInt("StageNum") <= 8)
        {
            PlayerPrefs.SetInt("PlayerPlaceEp1", PlayerPrefs.GetInt("StageNum"));
            PlayerPrefs.SetInt("PlayerPlaceEp2", PlayerPrefs.GetInt("StageNum"));
        }

        if (PlayerPrefs.GetInt("StageNum") > 8)
        {
            PlayerPrefs.SetInt("PlayerPlaceEp1", 8);
            PlayerPrefs.SetInt("PlayerPlaceEp2", 8);
        }

        if (ep1 == true)
        {
            Time.timeScale = 1;
            // 저장, 로딩 씬 진행
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                SceneManager.LoadScene("Loading_Ep1_En");
            }
            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                SceneManager.LoadScene("Loading_Ep1_Jp");
            }
            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                SceneManager.LoadScene("Loading_Ep1");
            }
        }
        if (ep2 == true)
        {
            Time.timeScale = 1;
            // 저장, 로딩 씬 진행
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                SceneManager.LoadScene("Loading_Ep2_En");
            }
            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                SceneManager.LoadScene("Loading_Ep2_Jp");
            }
            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                SceneManager.LoadScene("Loading_Ep2");
            }
        }
    }

    /// <summary>
    /// Saves, then reloads the current scene by its build index. The time scale is set to 1 before
    /// the wait so the 0.5 s can pass.
    /// </summary>
    IEnumerator Restart()
    {
        dbM.User_SaveGoods();
        Time.timeScale = 1;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

}
