/*
 * Runs the shop panels: switching between the stone and gold tabs, opening purchase and exchange
 * dialogs by index, trading stones for gold and crediting bought currency. Both balances live on
 * DatabaseManager as catStone and maxGold, and every change to them ends with User_SaveGoods. The
 * manager objects are found by name in Start, so the buy and add methods rely on Start having run.
 * The open methods show one panel from an array by index, and the close methods hide the whole
 * array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UIShop : MonoBehaviour
{
    LevelControl levelControl;
    LobbyControl lobbyControl;
    DatabaseManager dbM;
    GoogleLeaderBoard google;

    public GameObject CatStone;
    public GameObject Gold;

    /// <summary>
    /// Purchase dialogs, indexed by the number passed to OpenPerchase.
    /// </summary>
    public GameObject[] Purchase;

    /// <summary>
    /// Exchange dialogs, indexed like the pack number used by BuyGold.
    /// </summary>
    public GameObject[] BuyGoldPan;

    public GameObject Succes;

    public GameObject goldFx;
    public GameObject stoneFx;

    public Transform goldFxPlace;
    public Transform stoneFxPlace;


    void Start()
    {
        levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        lobbyControl = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        google = GameObject.Find("GoogleLeaderBoard").GetComponent<GoogleLeaderBoard>();
    }
    public void OpenCatStone()
    {
        CatStone.SetActive(true);
        Gold.SetActive(false);
    }
    public void OpenGold()
    {
        CatStone.SetActive(false);
        Gold.SetActive(true);
    }

    /// <summary>
    /// Spawns the stone effect under its anchor at unit scale. The zero-second wait only resumes
    /// the coroutine on a later frame, and nothing further happens there.
    /// </summary>
    IEnumerator StoneFx()
    {
        GameObject sfx = Instantiate(stoneFx, stoneFxPlace.transform.position, stoneFxPlace.transform.rotation);
       
        sfx.transform.SetParent(stoneFxPlace);
        sfx.transform.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0f);
    }

    IEnumerator GoldFx()
    {
        GameObject gfx = Instantiate(goldFx, goldFxPlace.transform.position, goldFxPlace.transform.rotation);
       
        gfx.transform.SetParent(goldFxPlace);
        gfx.transform.localScale = new Vector3(1f, 1f, 1f);
        yield return new WaitForSeconds(0f);
    }


    /// <summary>
    /// Trades stones for gold by pack number 0 to 5: 10 stones for 3000 gold, 20 for 6000, 30 for
    /// 9000, 50 for 15000, 200 for 75000 and 300 for 130000. The first four packs give 300 gold per
    /// stone, pack 4 gives 375 and pack 5 about 433. A number outside 0 to 5 changes no balance.
    /// </summary>
    public void BuyGold(int num)
    {
        int stones = dbM.catStone;
        if(num == 0)
        {
            // The full price is required. With 9 stones, pack 0 fails: the dialogs close and the
            // Notstone panel shows instead of Succes.
            if(dbM.catStone >= 10)
           {
                dbM.catStone -=10;
                dbM.maxGold += 3000;
                Succes.SetActive(true);
                dbM.User_SaveGoods();
            }
            else
            {
                CloseBuyGold();
                lobbyControl.Notstone.SetActive(true);
                
            }
        }
        if(num == 1)
        {
           if(dbM.catStone >= 20)
           {
                dbM.catStone -=20;
                dbM.maxGold += 6000;
                Succes.SetActive(true);
                dbM.User_SaveGoods();
           }
            else
            {
                CloseBuyGold();
                lobbyControl.Notstone.SetActive(true);
            }
        }
        if(num == 2)
        {
            if(dbM.catStone >= 30)
           {
                dbM.catStone -=30;
                dbM.maxGold += 9000;
                Succes.SetActive(true);
                dbM.User_SaveGoods();
                
           }
            else
            {
                CloseBuyGold();
                lobbyControl.Notstone.SetActive(true);
            }
        }
        if(num == 3)
        {
            if(dbM.catStone >= 50)
           {
                dbM.catStone -=50;
                dbM.maxGold += 15000;
                Succes.SetActive(true);
                dbM.User_SaveGoods();
           }
            else
            {
                CloseBuyGold();
                lobbyControl.Notstone.SetActive(true);
               
            }
        }
        if(num == 4)
        {
            
            if(dbM.catStone >= 200)
           {
                dbM.catStone -=200;
                dbM.maxGold += 75000;
                Succes.SetActive(true);
                dbM.User_SaveGoods();
           }
            else
            {
                CloseBuyGold();
                lobbyControl.Notstone.SetActive(true);
                
            }
        }
        if(num == 5)
        {
            if(dbM.catStone >= 300)
           {
                dbM.catStone -=300;
                dbM.maxGold += 130000;
                Succes.SetActive(true);
                dbM.User_SaveGoods();
           }
            else
            {
                lobbyControl.Notstone.SetActive(true);
                CloseBuyGold();
            }
        }
        // A paid exchange sets the purchase flag and unlocks the achievement. The final
        // CloseBuyGold hides all exchange dialogs, leaving only Succes or Notstone visible.
        if (dbM.catStone < stones)
        {
            PlayerPrefs.SetInt("GoldBuy", 1);
            google.UnlockAchievement();
        }


        CloseBuyGold();
    }    
    /// <summary>
    /// Adds stones with no price check, so the caller sets the amount. For example, num 100 raises
    /// 20 stones to 120, plays the stone effect and saves.
    /// </summary>
    public void AddCatStone(int num)
    {
        StartCoroutine(StoneFx());
        dbM.catStone += num;
        dbM.User_SaveGoods();
    }

    /// <summary>
    /// Works like AddCatStone but credits maxGold and plays the gold effect.
    /// </summary>
    public void AddCatGold(int num)
    {
        StartCoroutine(GoldFx());

        dbM.maxGold += num;
        dbM.User_SaveGoods();
    }

    /// <summary>
    /// Shows only the dialog whose index equals num, while the others keep their current state. A
    /// num outside the array shows nothing.
    /// </summary>
    public void OpenPerchase(int num)
    {
        for(int a = 0; a<Purchase.Length; a++)
        {   
            if(num == a)
            {   
                Purchase[a].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Hides every purchase dialog and the success popup, so a single close button resets the shop
    /// overlay.
    /// </summary>
    public void ClosePerchase()
    {
        for(int a = 0; a<Purchase.Length; a++)
        {   
           
                Purchase[a].SetActive(false);
            
        }

        Succes.SetActive(false);
    }

    /// <summary>
    /// Shows only the exchange dialog at index num. Out-of-range values show nothing.
    /// </summary>
    public void OpenBuyGold(int num)
    {
        for(int a = 0; a<BuyGoldPan.Length; a++)
        {   
            if(num == a)
            {   
                BuyGoldPan[a].SetActive(true);                
            }
        }

    }

    /// <summary>
    /// BuyGold also calls this, so any exchange result closes all the exchange dialogs.
    /// </summary>
    public void CloseBuyGold()
    {
        for(int a = 0; a<BuyGoldPan.Length; a++)
        {   
           
                BuyGoldPan[a].SetActive(false);
            
        }
    }




}
