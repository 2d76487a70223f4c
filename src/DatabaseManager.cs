/*
 * Talks to a set of PHP endpoints under serverAddress through Unity's WWW and WWWForm. It
 * registers a player name, saves currency and scores, loads the player's own row and the ranking
 * lists, and redeems coupons. Each public entry point starts a coroutine that builds a form, waits
 * for the reply, then either writes the reply text into UI Text fields or parses it into the
 * currency fields. Those fields are shared state: Authentication fills them from the server,
 * coupon redemption adds to them, SaveGoods posts them back and GoodsText shows them. Endpoint
 * language follows the SeletedEnglish, SeletedJapanese and SeletedKorean PlayerPrefs flags,
 * checked in that order, so the last flag set to 1 picks the URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DatabaseManager : MonoBehaviour
{
    #region AUTHENTICATION FIELD
    [Header("AUTHENTICATION FIELD")]
    //DATABASE AUTHENTICATION
    string serverUsername = string.Empty;
    #endregion

    #region DATABASE SETTING
    [Header("DATABASE SETTING")]
    //DATABASE NAME FIELD
    string serverMainName = string.Empty;
    string serverDatabase = string.Empty;
    //EVERY CKS_ ADDRESS IS BUILT FROM IT
    public string serverAddress = "http://203.0.113.10";
    string url_getValue = "/CKS_LoadScores.php";
    string serverPassword = string.Empty;
    /// <summary>
    /// Currency counters uploaded by SaveGoods and shown by GoodsText; Authentication overwrites
    /// them with values parsed from the server reply.
    /// </summary>
    public int catCanLive = 0;
    public int catStone = 0;
    public int maxGold = 0;
    public int treasureKey = 0;
    /// <summary>
    /// Set by SaveGoods to 1 after Ep1End and to 2 after Ep2End before upload; Authentication reads
    /// it back from column 6.
    /// </summary>
    public int specialpoint = 0;
    /// <summary>
    /// When true, Start skips the LobbyControl lookup, so lobCon stays unset; the coupon methods
    /// use lobCon and need this to be false.
    /// </summary>
    public bool ingame = false;
    /// <summary>
    /// Only affects Registration: an empty reply then gets a fixed status message.
    /// </summary>
    public bool tutorial = false;
    public GameObject successName;
    public GameObject failName;
    /// <summary>
    /// Registration hides entry 0 and shows entry 1 on success, so at least two entries are needed.
    /// </summary>
    public GameObject[] tutoButton;
    private LobbyControl lobCon;

    public Text myGold;
    public Text myCatStone;
    public Text myKey;
    public Text myCan;
    #endregion

    #region REGISTRATION FIELD
    /* REGISTRATION FIELD */
    [Header("REGISTRATION FIELD")]
    //INPUT INFO FIELD
    public InputField set_username;
    /// <summary>
    /// Status label that every request coroutine overwrites, first with a progress text and then
    /// with the raw server reply.
    /// </summary>
    public Text set_result;

    [Header("DATABASE SQL LINKS")]
    string url_setProfile;
    string url_setValue;
    string url_setGoods;
    #endregion

    #region GET FIELD
    [Header("GET FIELD")]
    //GET INFORMATION FIELD
    public Transform userLister;
    /// <summary>
    /// Same template-and-clone layout as userLister, filled by LoadScores with every ranking line.
    /// </summary>
    public Transform userAll;
    /// <summary>
    /// Same layout, filled by LoadScoresTop with only the first ranking line.
    /// </summary>
    public Transform userTop;

    public Text scoreText;
    #endregion


    #region RELOAD FIELD
    [Header("RELOAD FIELD")]
    string url_getTValue;
    /// <summary>
    /// Shared by Authentication and ReLoad; each assigns it before its own request.
    /// </summary>
    string url_checkValue;


    public Text reLoad;


    #endregion

    #region CouPon FIELD
    [Header("CouPon FIELD")]
    public InputField set_userCoupon;

    public Text couponText;

    public Button couponbutton;

    public GameObject couponWindow;

    /// <summary>
    /// Relative path, appended to serverAddress when the coupon request is made.
    /// </summary>
    string url_setCoupon = "/CKS_SetCoupon.php";
    #endregion

    void Start()
    {
        if (ingame == false)
        {
            // Needs an object named LobbyControl with a LobbyControl component in the scene; the
            // coupon handling shows its SmallCanvases through this reference.
            lobCon = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();
        }
    }

    //DATABASE ESTABLISHMENT
    WWWForm stablishedServer()
    {
        // Returns a fresh empty form. Each request coroutine calls this and then adds its own
        // fields, so no field carries over between requests.
        WWWForm form = new WWWForm();

        return form;
    }
    public void World()
    {
        SceneManager.LoadScene("WorldMap_Ep1");
    }
    //REGISTER A NEW USER STATUS
    public void User_Register()
    {
        StartCoroutine(Registration());
    }
    IEnumerator Registration()
    {
        url_setProfile = serverAddress + "/CKS_SetValue.php";

        set_result.text = "Acessing Database";

        //SET FORM TO SAVE NEW USER
        WWWForm setform = stablishedServer();
        setform.AddField("set_username", set_username.text);

        // Passing a form makes WWW send a POST; the yield pauses the coroutine until the request
        // completes, so the reply text is only read after that.
        WWW database = new WWW(url_setProfile, setform);
        yield return database;

        // The raw reply is shown first; the checks below compare it to exact strings, so any other
        // reply leaves both name panels unchanged.
        set_result.text = database.text;

        // An empty reply during the tutorial replaces the status with a fixed message instead.
        if (database.text == string.Empty && tutorial == true)
        {
            set_result.text = "인터넷 연결이 끊어졌습니다.";
        }
        //ALREADY EXIST?
        if (database.text == "중복입니다")
        {
            // Duplicate-name reply: show the fail panel and leave the tutorial buttons as they
            // were.
            successName.SetActive(false);
            failName.SetActive(true);
        }
        // Success reply: swap the panels, advance the tutorial buttons and write the starter
        // unlock flags. UserName and SavedName stored here are what later requests send to
        // identify the player.
        if (database.text == "등록 되었습니다.")
        {
            successName.SetActive(true);
            failName.SetActive(false);
            tutoButton[0].SetActive(false);
            tutoButton[1].SetActive(true);

            PlayerPrefs.SetInt("UnlockPet1", 1);
            PlayerPrefs.SetInt("UnlockCat1", 1);
            PlayerPrefs.SetInt("UnlockGirl0", 1);
            PlayerPrefs.SetString("UserName", set_username.text);
            PlayerPrefs.SetInt("SavedName", 1);

            PlayerPrefs.SetInt("ArmyLeader02", 1);
            PlayerPrefs.SetInt("ArmyPet03", 1);
        }
    }
    public void User_SaveGoods()
    {
        // GoodsText runs as soon as the coroutine has started, not after the upload, so the labels
        // show the local counters whatever the server replies.
        StartCoroutine(SaveGoods());
        GoodsText();
    }

    IEnumerator SaveGoods()
    {
        url_setGoods = serverAddress + "/CKS_SaveGoods.php";

        set_result.text = "Saving Database";
        // Ep2End is checked after Ep1End, so a player with both flags sends 2; with neither flag,
        // specialpoint keeps its current value, for example the one Authentication parsed.
        if(PlayerPrefs.GetInt("Ep1End")==1)
        {
            specialpoint = 1;
        }
        if (PlayerPrefs.GetInt("Ep2End") == 1)
        {
            specialpoint = 2;
        }
        //SET FORM TO SAVE TO EXISTING USER
        WWWForm goodsform = stablishedServer();
        // The player is identified by the stored name, and the counters are the in-memory fields,
        // not values re-read from PlayerPrefs.
        goodsform.AddField("set_username", PlayerPrefs.GetString("UserName"));
        goodsform.AddField("set_userGold", maxGold);
        goodsform.AddField("set_userCatstone", catStone);
        goodsform.AddField("set_userCatCanLive", catCanLive);
        goodsform.AddField("set_userTreasureKey", treasureKey);
        goodsform.AddField("set_userSpecialpoint", specialpoint);
        

        WWW databaseGoods = new WWW(url_setGoods, goodsform);
        yield return databaseGoods;

        set_result.text = databaseGoods.text;



    }
    public void User_SaveScore()
    {
        StartCoroutine(SaveScore());
    }
    IEnumerator SaveScore()
    {
        // If no language flag is 1, url_setValue keeps whatever value it already had.
        if(PlayerPrefs.GetInt("SeletedEnglish")==1)
        {
            url_setValue = serverAddress + "/CKS_SaveScoresE.php";
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            url_setValue = serverAddress + "/CKS_SaveScoresJ.php";
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            url_setValue = serverAddress + "/CKS_SaveScores.php";
        }
        set_result.text = "Saving Database";

        //SET FORM TO SAVE TO EXISTING USER
        WWWForm setform = stablishedServer();
        // Scores are sent as the strings stored in PlayerPrefs; a key that was never set is read
        // as an empty string.
        setform.AddField("set_username", PlayerPrefs.GetString("UserName"));
        setform.AddField("set_userscore_town", PlayerPrefs.GetString("Userscore_town"));
        setform.AddField("set_userscore_world", PlayerPrefs.GetString("Userscore_World"));

        WWW database = new WWW(url_setValue, setform);
        yield return database;

        set_result.text = database.text;



    }
    public void User_Authenticate()
    {
        StartCoroutine(Authentication());
    }
    IEnumerator Authentication()
    {
        // Always uses the non-localized check endpoint, unlike ReLoad, which picks one by
        // language.
        url_checkValue = serverAddress + "/CKS_CheckValue.php";
        // With no stored name, no request is made and the counters keep their current values.
        if (PlayerPrefs.GetString("UserName").Equals(string.Empty) == false)
        {
           
            WWWForm chekForm = stablishedServer();
            chekForm.AddField("check_username", PlayerPrefs.GetString("UserName"));

            WWW database = new WWW(url_checkValue, chekForm);
            yield return database;

            string[] userList = database.text.Split('\n');
            int totalList = userList.Length - 1;

            // Height grows by 30 units per data row; the width is fixed at 720.
            float height = 30 * totalList;
            userLister.GetComponent<RectTransform>().sizeDelta = new Vector2(720, height);
            for (int i = 1; i < userList.Length; i++)
            {
                // Each clone is appended after the template and the earlier clones, so in a fresh
                // list the clone for line i sits at child index i, which the lookups below rely
                // on.
                Transform newData = Instantiate(userLister.GetChild(0), userLister);
                newData.gameObject.SetActive(true);
                newData.name = "Item" + i;

                string[] capitalize = userList[i].Split(':');

                for (int j = 0; j < capitalize.Length; j++)
                {
                    // Column j of line i goes into child j of that row, so the template needs at
                    // least as many children as the reply has columns.
                    userLister.GetChild(i).GetChild(j).GetComponent<Text>().text = capitalize[j];
                    // The counters are always parsed from the first data row (child 1): catCanLive
                    // from column 0, maxGold from 1, catStone from 3, treasureKey from 4 and
                    // specialpoint from 6. A non-numeric cell makes TryParse store 0.
                    int.TryParse(userLister.GetChild(1).GetChild(3).GetComponent<Text>().text, out catStone);
                    int.TryParse(userLister.GetChild(1).GetChild(1).GetComponent<Text>().text, out maxGold);
                    int.TryParse(userLister.GetChild(1).GetChild(0).GetComponent<Text>().text, out catCanLive);
                    int.TryParse(userLister.GetChild(1).GetChild(4).GetComponent<Text>().text, out treasureKey);
                    int.TryParse(userLister.GetChild(1).GetChild(6).GetComponent<Text>().text, out specialpoint);




                }
            }
            // Refreshes the labels once parsing is done.
            GoodsText();
        }
    }
    //LOAD SCORE
    public void LoadScore()
    {
        // Both coroutines run at the same time and share url_getTValue; each assigns it before
        // sending its own request.
        StartCoroutine(LoadScores());
        StartCoroutine(LoadScoresTop());
    }
    IEnumerator LoadScores()
    {
        if (PlayerPrefs.GetInt("SeletedEnglish") ==1)
        {
            url_getTValue = serverAddress + "/CKS_LoadPScoresE.php";
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            url_getTValue = serverAddress + "/CKS_LoadPScoresJ.php";
        }

        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            url_getTValue = serverAddress + "/CKS_LoadPScores.php";
        }


        WWWForm getform2 = stablishedServer();

        WWW webRequest2 = new WWW(url_getTValue, getform2);
        yield return webRequest2;
        string[] userList2 = webRequest2.text.Split('\n');
        for (int i = 1; i < userList2.Length; i++)
        {
            Transform newData2 = Instantiate(userAll.GetChild(0), userAll);
            newData2.gameObject.SetActive(true);
            newData2.name = "AllItem" + i;

            string[] capitalize2 = userList2[i].Split(':');

            for (int j = 0; j < capitalize2.Length; j++)
            {
                userAll.GetChild(i).GetChild(j).GetComponent<Text>().text = capitalize2[j];
            }
        }
    }

    IEnumerator LoadScoresTop()
    {
        if (PlayerPrefs.GetInt("SeletedEnglish") ==1)
        {
            url_getTValue = serverAddress + "/CKS_LoadPScoresE.php";
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            url_getTValue = serverAddress + "/CKS_LoadPScoresJ.php";
        }

        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            url_getTValue = serverAddress + "/CKS_LoadPScores.php";
        }


        WWWForm getform2 = stablishedServer();

        WWW webRequest2 = new WWW(url_getTValue, getform2);
        yield return webRequest2;
        string[] userList2 = webRequest2.text.Split('\n');
        for (int i = 1; i < 2 && i < userList2.Length; i++)
        {
            Transform newData2 = Instantiate(userTop.GetChild(0), userTop);
            newData2.gameObject.SetActive(true);
            newData2.name = "AllItem" + i;

            string[] capitalize2 = userList2[1].Split(':');

            for (int j = 0; j < capitalize2.Length; j++)
            {
                userTop.GetChild(1).GetChild(j).GetComponent<Text>().text = capitalize2[j];
            }
        }
    }
    public void DeletList()
    {

    }

    void Awake()
    {
        // Awake runs before Start, so loading the player's counters begins before lobCon is looked
        // up.
        StartCoroutine(Authentication());

    }

    /// <summary>
    /// Copies four of the counters into their labels; specialpoint has no label.
    /// </summary>
    public void GoodsText()
    {
        myGold.text = maxGold.ToString();
        myCatStone.text = catStone.ToString();
        myCan.text = catCanLive.ToString();
        myKey.text = treasureKey.ToString();
    }

    public void ToMain()
    {
        SceneManager.LoadScene("Main");
    }

    public void User_Info_Reload()
    {
        StartCoroutine(ReLoad());
    }
    IEnumerator ReLoad()
    {
        // Same language selection as SaveScore; if no flag is 1, the URL keeps its previous value.
        if (PlayerPrefs.GetInt("SeletedEnglish") ==1)
        {
            url_checkValue = serverAddress + "/CKS_CheckValueE.php";
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            url_checkValue = serverAddress + "/CKS_CheckValueJ.php";
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            url_checkValue = serverAddress + "/CKS_CheckValue.php";
        }

        WWWForm ReLoad = stablishedServer();
        ReLoad.AddField("check_username", PlayerPrefs.GetString("UserName"));

        WWW reLoaddatabase = new WWW(url_checkValue, ReLoad);
        yield return reLoaddatabase;

        // Only the first colon-separated field of the whole reply is shown; an empty reply splits
        // into one empty field, so the label becomes empty.
        string[] userRank = reLoaddatabase.text.Split(':');

        reLoad.text = userRank[0];
    }

    public void User_CouponRegister()
    {

        // StartCoroutine runs the coroutine up to its first yield before returning. On a local
        // code match it has already set CouponUse to 1, so the check below also passes and shows
        // canvas 0, which is already active.
        if(PlayerPrefs.GetInt("CouponUse")==0)
        {
            StartCoroutine(CouponRegistration());
        }

        if (PlayerPrefs.GetInt("CouponUse") == 1)

        {
            lobCon.SmallCanvases[0].SetActive(true);
        }
    }

    IEnumerator CouponRegistration()
    {
        // A code equal to this literal is granted locally with no request. For example, maxGold
        // 1500 becomes 7500, and User_SaveGoods then uploads it and refreshes the labels.
        if (set_userCoupon.text == "YOUR_COUPON_CODE")
        {
            
            lobCon.SmallCanvases[0].SetActive(true);
            // Setting CouponUse to 1 makes later calls to User_CouponRegister only show canvas 0.
            PlayerPrefs.SetInt("CouponUse", 1);
            //보상
            maxGold = maxGold + 6000;
            User_SaveGoods();
            couponWindow.SetActive(false);

            couponbutton.interactable = false;

            
        }

        // Any other code is checked by the coupon endpoint: NotCoupon shows canvas 1, Success
        // grants the same reward, and any other reply changes nothing.
        if(set_userCoupon.text != "YOUR_COUPON_CODE")
        {

       

        WWWForm Couponform = stablishedServer();
        Couponform.AddField("set_couponNum", set_userCoupon.text);
        Couponform.AddField("set_username", PlayerPrefs.GetString("UserName"));

        WWW Coupondatabase = new WWW(serverAddress + url_setCoupon, Couponform);
        yield return Coupondatabase;

        if (Coupondatabase.text == "NotCoupon")
        {
            lobCon.SmallCanvases[1].SetActive(true);


        }
        if (Coupondatabase.text == "Success")
        {
                lobCon.SmallCanvases[0].SetActive(true);
            PlayerPrefs.SetInt("CouponUse", 1);
                //보상
                maxGold = maxGold + 6000;
                User_SaveGoods();
                couponWindow.SetActive(false);

                couponbutton.interactable = false;

        }

        }


    }
    /// <summary>
    /// Deletes every PlayerPrefs key, including UserName, CouponUse and the language flags, so
    /// later requests send an empty name and no language branch matches.
    /// </summary>
    public void Dell()
    {
        PlayerPrefs.DeleteAll();
    }
}
