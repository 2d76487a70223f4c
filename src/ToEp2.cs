/*
 * Button handlers that store the world level and a starting place in PlayerPrefs, then load the
 * easy or normal loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToEp2 : MonoBehaviour {
    
    public void ToEasyMap()
    {
        PlayerPrefs.SetInt("WorldLevel", 0);
        PlayerPrefs.SetInt("PlayerPlaceEp1", 8);
        SceneManager.LoadScene("Loading_Easy");
    }

    public void ToNomalMap()
    {
        PlayerPrefs.SetInt("WorldLevel", 1);
        PlayerPrefs.SetInt("PlayerPlaceEp2", 1);
        SceneManager.LoadScene("Loading_Nomal");
    }
}
