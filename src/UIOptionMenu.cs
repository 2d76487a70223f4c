/*
 * Keeps the sound toggle, the coupon button, several info panels, outside links and the language
 * choice for the lobby and episode scenes. Sound state persists in PlayerPrefs under AudioOption,
 * where 1 means muted and 0 means playing. Start reads that value back, and SoundOn and SoundOff
 * write it, so each sound button is enabled only when it would change the current state. SoundOn
 * also starts a track from the MusicBank object, chosen by the scene flags set in the Inspector.
 * The language buttons store the choice and load the matching title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIOptionMenu : MonoBehaviour
{
    /// <summary>
    /// Last value written to AudioOption: 0 for sound on, 1 for sound off.
    /// </summary>
    private int OnOffNum;

    public GameObject soundPanel;
    public GameObject credit;
    public GameObject code;
    public GameObject madeBy;
    public GameObject lansel;

    public Button coupon;

    public Button soundOff;
    public Button soundOn;

    /// <summary>
    /// Scene flags set in the Inspector. Each flag that is set adds its own PlayMusic call in
    /// SoundOn; with none set, SoundOn only unpauses audio.
    /// </summary>
    public bool ep1;
    public bool ep2;
    public bool lobbby;
    
    void Start()
    {   
        // A missing key reads as 0, so a first run starts with sound on. Values other than 0 or 1
        // match neither branch and leave the buttons as they are placed in the scene.
        if(PlayerPrefs.GetInt("AudioOption") == 1)
        {
            AudioListener.pause = true;
            soundOn.interactable = true;
            soundOff.interactable = false;
        }
        if(PlayerPrefs.GetInt("AudioOption") == 0)
        {
            AudioListener.pause = false;
            soundOn.interactable = false;
            soundOff.interactable = true;
        }
        // Once CouponUse is 1, the coupon button stays disabled on every later visit to this menu.
        if(PlayerPrefs.GetInt("CouponUse") == 1)
        {
            coupon.interactable = false;
        }
    
    }

    public void SoundOn()
    {
        AudioListener.pause = false;
        soundOn.interactable = false;
        soundOff.interactable = true;
        OnOffNum = 0;
        PlayerPrefs.SetInt("AudioOption", OnOffNum);
        // Unpausing alone only resumes paused audio. The PlayMusic call starts this scene's track,
        // for example track 1 in the lobby or 12 in the first episode.
        if(ep1)
        {
            GameObject.Find("MusicBank").GetComponent<MusicPlay>().PlayMusic(12);
        }
        if(ep2)
        {
            GameObject.Find("MusicBank").GetComponent<MusicPlay>().PlayMusic(13);
        }        
        if(lobbby)
        {
            GameObject.Find("MusicBank").GetComponent<MusicPlay>().PlayMusic(1);
        }

    }
    public void SoundOff()
    {
        // AudioListener.pause silences all game audio at once, so no MusicBank call is needed
        // here.
        AudioListener.pause = true;
        soundOn.interactable = true;
        soundOff.interactable = false;
        OnOffNum = 1;
        PlayerPrefs.SetInt("AudioOption", OnOffNum);
    }

    public void OpenMadeBy()
    {
        madeBy.SetActive(true);
    }

    public void CloseMadeBy()
    {
        madeBy.SetActive(false);
    }

    public void OpenSound()
    {
        soundPanel.SetActive(true);
    }

    public void CloseSound()
    {
        soundPanel.SetActive(false);
    }

    public void OpenCredit()
    {
        credit.SetActive(true);
    }

    public void CloseCredit()
    {
        credit.SetActive(false);
    }
    public void OpenCode()

    {
        code.SetActive(true);
    }
    public void CloseCode()
    {
        code.SetActive(false);
    }

    public void OpenLansel()
    {
        lansel.SetActive(true);
    }
    public void CloseLansel()
    {
        lansel.SetActive(false);
    }

    /// <summary>
    /// Each Move method hands a fixed address to the platform, which opens it outside the game.
    /// </summary>
    public void MoveTube()
    {
        
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.examplegame");


    }

    public void MoveCafe()
    {
        Application.OpenURL("http://cafe.naver.com/examplestudio");
    }

    public void MoveFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }

    public void MoveCustomer()
    {
        Application.OpenURL("http://cafe.naver.com/examplegame/13");
    }

    public void TlainigURL()
    {
        Application.OpenURL("http://cafe.naver.com/examplestudio/89");
    }

    public void MoveTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");

    }


    public void SelectKorea()
    {
        // The three Seleted flags are mutually exclusive, so exactly one is 1. Loading the
        // matching title scene is how the new language takes effect.
        PlayerPrefs.SetInt("SeletedKorean" , 1);
        PlayerPrefs.SetInt("SeletedEnglish" , 0);
        PlayerPrefs.SetInt("SeletedJapanese" , 0);
        PlayerPrefs.SetInt("Lang" , 1);

        SceneManager.LoadScene("Title");

    }
    public void SelectEnglish()
    {
        PlayerPrefs.SetInt("SeletedKorean" , 0);
        PlayerPrefs.SetInt("SeletedEnglish" , 1);
        PlayerPrefs.SetInt("SeletedJapanese" , 0);

        PlayerPrefs.SetInt("Lang" , 1);

        SceneManager.LoadScene("Title_En");

    }
    public void SelectJapan()
    {
        PlayerPrefs.SetInt("SeletedKorean" , 0);
        PlayerPrefs.SetInt("SeletedEnglish" , 0);
        PlayerPrefs.SetInt("SeletedJapanese" , 1);

        PlayerPrefs.SetInt("Lang" , 1);

        SceneManager.LoadScene("Title_Jp");
        
    }
}
