/*
 * Plays a sequence of dialogue panels (this object's children) with matching background images,
 * advanced either by ShowImage calls or on a timer when Auto is set. OnEnable collects and hides
 * every child, shows the first one after a zero-second wait and starts clip 0 after six seconds.
 * num is the shared cursor into DialList and BackImage. Once num runs past the last panel, flags
 * such as ep1End, ending, ep1, ep2, epil and album decide what happens: PlayerPrefs progress
 * flags, a scene load chosen by the language flags, or closing the album view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogueSystem : MonoBehaviour
{

    
    private List<GameObject> DialList;
    private MusicPlay music;
    private UIAlbumStory uiAlbum;

    public bool Auto = false;
    public bool epil = false;
    public bool ending = false;
    public bool ep1End = false;

    public float textWaitTime;

    public AudioClip[] AudioClips;
    public int[] audioNum;

    public AudioSource musics;

    public int maxText;

    public int num;

    public int scenarioNumer;

    public GameObject[] BackImage;

    public GameObject blackFader;

    public bool ep1 = false;
    public bool ep2 = false;

    public bool album = false;

    private Scenario_Script scenarioSc;

    private AdMobManager ads;
    /// <summary>
    /// Each enable rebuilds DialList from the current children; num is reset only in album mode, so
    /// otherwise it continues from its last value.
    /// </summary>
    void OnEnable()
    {
        if (album == true)
            {
            uiAlbum = GameObject.Find("Story_Button_Off").GetComponent<UIAlbumStory>();
            num = 0;
                
         }



        // Manual mode needs Scenario_Canvas, AdMobManager and MusicBank objects in the scene, and
        // it stops the current music while the dialogue plays.
        if (Auto == false)
        {
            scenarioSc = GameObject.Find("Scenario_Canvas").GetComponent <Scenario_Script>();

            ads = GameObject.Find("AdMobManager").GetComponent<AdMobManager>();
            music = GameObject.Find("MusicBank").GetComponent<MusicPlay>();
            music.StopMusic();
            
            
        }
       
        DialList = new List<GameObject>();

        foreach (Transform i in transform)
        {
            DialList.Add(i.gameObject);

            // Every panel starts hidden; Wait then reveals panel 0.
            i.gameObject.SetActive(false);

        }
        
        StartCoroutine(Wait());
        StartCoroutine(MusicPlay());
        if (Auto == true)
        {
            StartCoroutine(CountTime());
        }

    }

    IEnumerator MusicPlay()
    {

        // Always plays clip 0 after six seconds, so AudioClips needs at least one entry.
        yield return new WaitForSeconds(6f);
       
            musics.clip = AudioClips[0];
            musics.Play();


    }

    IEnumerator Wait()
    {
        
            // The zero-second wait defers showing the first panel until the coroutine resumes.
            yield return new WaitForSeconds(0f);

            DialList[0].SetActive(true);
        
    }

    IEnumerator CountTime()
    {
        // Each step increments num, waits textWaitTime, swaps panel and background num-1 for num,
        // then starts itself again. For example, with maxText 3, panels 1 and 2 are shown, and the
        // chain reaches the end branches when num becomes 3.
        num++;
        if (num < maxText)
        {
            yield return new WaitForSeconds(textWaitTime);
            DialList[num].SetActive(true);
            DialList[num - 1].SetActive(false);

            BackImage[num].SetActive(true);
            BackImage[num - 1].SetActive(false);

            StartCoroutine(CountTime());
            yield break;
        }
        // In ending mode, marks Scenario_Ep216 and loads the lobby loading scene for the selected
        // language; the non-album branch below can also match in the same pass.
        if (num == maxText && Auto == true && ending == true)
        {
            PlayerPrefs.SetInt("Scenario_Ep216", 1);//시나리오 공통
            yield return new WaitForSeconds(textWaitTime);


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

        // In auto mode outside the album, loads the tutorial lobby for the selected language; in
        // album mode the story board is closed instead.
        if (num == maxText && Auto == true && album == false)
        {
            yield return new WaitForSeconds(textWaitTime);
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
            {
                SceneManager.LoadScene("Tuto_Lobby_En");
            }
            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
            {
                SceneManager.LoadScene("Tuto_Lobby_Jp");
            }
            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
            {
                SceneManager.LoadScene("Tuto_Lobby");
            }
        }

        if (num == maxText && Auto == true && album == true)
        {
            uiAlbum.StoryBoardClose();
        }


    }
    public void ShowImage()
    {
        // Manual advance: each call moves num one step.
        num++;
        if (num < maxText)
        {
            DialList[num].SetActive(true);
            // Tagged objects in the scene decide which earlier panel to hide: Left hides num-2,
            // which needs num of at least 2, and Right hides num-1.
            if (GameObject.FindGameObjectWithTag("Left"))
            {
                DialList[num - 2].SetActive(false);
            }

            if (GameObject.FindGameObjectWithTag("Right"))
            {
                DialList[num - 1].SetActive(false);
            }

            BackImage[num].SetActive(true);
            BackImage[num - 1].SetActive(false);

            // audioNum maps step numbers to clips by position. For example, with audioNum {0, 5},
            // clip 1 starts when num reaches 5.
            for (int i = 0; i < audioNum.Length; i++)
            {
                if (num == audioNum[i])
                {
                    musics.clip = AudioClips[i];
                    musics.Play();
                    

                }
            }


        }

        // At num == maxText the last panel is shown but the background is not swapped, so DialList
        // needs maxText+1 entries while BackImage needs maxText.
        if (num == maxText)
        {
            DialList[num].SetActive(true);
            if (GameObject.FindGameObjectWithTag("Left"))
            {
                DialList[num - 2].SetActive(false);
            }

            if (GameObject.FindGameObjectWithTag("Right"))
            {
                DialList[num - 1].SetActive(false);
            }
            
        }

        // The next call (num == maxText+1) ends the dialogue; several flags may be set at once,
        // and every matching branch runs.
        if (num > maxText)
        {
            if (ep1End == true)//씬1 끝
            {
                PlayerPrefs.SetInt("Ep1End", 1);
                PlayerPrefs.SetInt("UnlockStageEp2", 1);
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
            if (ending == true)
            {
                StartCoroutine(Toending());
            }
            if (ep1 == true)
            {
                // Marks the scenario as seen and hides it. For example, ep1 with scenarioNumer 3
                // sets Scenario_Ep13.
                PlayerPrefs.SetInt("Scenario_Ep1" + scenarioNumer, 1);
                scenarioSc.scenarios[scenarioNumer].SetActive(false);
            }

            if (ep2 == true)
            {
                PlayerPrefs.SetInt("Scenario_Ep2" + scenarioNumer, 1);
                scenarioSc.scenarios[scenarioNumer].SetActive(false);
            }

            if (epil == true)
            {
                // The ads popup is hidden only while LobbyAdsTrue is 0.
                if (PlayerPrefs.GetInt("LobbyAdsTrue") == 0)
                {
                    ads.Hidepopcon();
                }

                PlayerPrefs.SetInt("Ep2End", 1);

                PlayerPrefs.SetInt("Milk", 1);


                if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
                {
                    SceneManager.LoadScene("Epilogue_En");
                }
                if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
                {
                    SceneManager.LoadScene("Epilogue_Jp");
                }
                if (PlayerPrefs.GetInt("SeletedKorean") == 1)
                {
                    SceneManager.LoadScene("Epilogue");
                }
            }
            // Starts a fixed MusicBank track after an episode-1 or episode-2 scenario ends.
            if (ep1 == true)
            {
                GameObject.Find("MusicBank").GetComponent<MusicPlay>().PlayMusic(12);
            }
            if (ep2 == true)
            {
                GameObject.Find("MusicBank").GetComponent<MusicPlay>().PlayMusic(13);
            }
            if (album == true)
            {
                uiAlbum.StoryBoardClose();
            }
            
        }



    }

    IEnumerator Toending()
    {
        // Shows the black fader, waits two seconds, sets the same end flags as the epilogue
        // branch, then loads the ending scene for the selected language.
        blackFader.SetActive(true);
        yield return new WaitForSeconds(2f);
        PlayerPrefs.SetInt("Ep2End", 1);

        PlayerPrefs.SetInt("Milk", 1);

        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            SceneManager.LoadScene("Ending_En");
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            SceneManager.LoadScene("Ending_Jp");
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            SceneManager.LoadScene("Ending");
        }

    }

    /// <summary>
    /// Jumps straight to the tutorial lobby, using the same language-to-scene mapping as the
    /// automatic end in CountTime.
    /// </summary>
    public void Lobby()
    {

        if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
        {
            SceneManager.LoadScene("Tuto_Lobby_En");
        }
        if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
        {
            SceneManager.LoadScene("Tuto_Lobby_Jp");
        }
        if (PlayerPrefs.GetInt("SeletedKorean") == 1)
        {
            SceneManager.LoadScene("Tuto_Lobby");
        }
    }
   


}
