/*
 * Title screen. Awake sets the frame rate cap and adjusts canvas scaling for two specific aspect
 * ratios. Lobby fades a white canvas in and then loads either an opening scene or a lobby loading
 * scene, chosen from the saved name flag and the language flags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TItle : MonoBehaviour {
    public CanvasGroup WhiteCanvas;
    public CanvasScaler[] allCanvas;

    // Use this for initialization
    void Awake () {
        Application.targetFrameRate = 300;
        // The aspect is compared for exact equality; for these two values every listed
        // CanvasScaler is set to match height instead of width.
        if(Camera.main.aspect == 0.6f || Camera.main.aspect == 0.625f)
        {
            for (int i = 0; i < allCanvas.Length; i++)
            {
                allCanvas[i].matchWidthOrHeight = 1.0f;
            }
        }
    }

    public void Lobby() {
        StartCoroutine(fadeIn());
    }
    
    IEnumerator fadeIn() {

        while (WhiteCanvas.alpha < 1) {
            // At 0.98 alpha per second, the fade from 0 takes just over one second before the
            // fixed two-second pause.
            WhiteCanvas.alpha += Time.deltaTime * 0.98f;
            
            yield return null;
        }
        yield return new WaitForSeconds(2.0f);

        // SavedName 0, including an unset key, leads to the opening scene, and 1 leads to the
        // lobby loader. If no language flag is 1, no scene is loaded.
        if (PlayerPrefs.GetInt("SavedName") == 0) {

            if(PlayerPrefs.GetInt("SeletedEnglish") == 1)
                SceneManager.LoadScene("Opening_En");

            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
                SceneManager.LoadScene("Opening_Jp");

            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
                SceneManager.LoadScene("Opening");
        }
        if (PlayerPrefs.GetInt("SavedName") == 1) {
            
            if (PlayerPrefs.GetInt("SeletedEnglish") == 1)
                SceneManager.LoadScene("Loading_Lobby_En");

            if (PlayerPrefs.GetInt("SeletedJapanese") == 1)
                SceneManager.LoadScene("Loading_Lobby_Jp");

            if (PlayerPrefs.GetInt("SeletedKorean") == 1)
                SceneManager.LoadScene("Loading_Lobby");
        }
    }
}
