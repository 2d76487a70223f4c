/*
 * Draws the title menu with Unity's immediate-mode GUI. Every OnGUI pass paints a full-screen
 * background and four buttons, and a button's branch runs on the pass in which it is clicked. Two
 * buttons load scenes by name, Option only logs, and Delete Character wipes every PlayerPrefs key.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public Texture backgroundTextuer;
    public GUIStyle Random1;
    
    public float guiPlacementY1;
    public float guiPlacementY2;
    public float guiPlacementY3;
    public float guiPlacementY4;
    public float guiPlacementX1;
    public float guiPlacementX2;
    void OnGUI()
    {
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTextuer); //Draw BG
        // The position fields are fractions of the screen: with guiPlacementX1 = 0.25 on a
        // 1080-wide screen, the button starts at x 270 and is 540 wide.
        if (GUI.Button(new Rect(Screen.width * guiPlacementX1, Screen.height * guiPlacementY1, Screen.width * 0.5f, Screen.height * 0.1f), "PLAY GAME"))
        {
            print("Clicked Play Game");
            SceneManager.LoadScene("Scene01");
        }
        if (GUI.Button(new Rect(Screen.width * guiPlacementX1, Screen.height * guiPlacementY2, Screen.width * 0.5f, Screen.height * 0.1f), "STAGE SELECT"))
        {
            print("Clicked Play Game");
            SceneManager.LoadScene("StageSelect");
        }

        if (GUI.Button(new Rect(Screen.width * guiPlacementX2, Screen.height * guiPlacementY3, Screen.width * 0.5f, Screen.height * 0.1f), "OPTION"))
        {
            print("Clicked Option");
        }
        if (GUI.Button(new Rect(Screen.width * guiPlacementX2, Screen.height * guiPlacementY4, Screen.width * 0.5f, Screen.height * 0.1f), "DELETE CHARACTER"))
        {
            // Erases every saved key, so LevelControl.GirlStatus later falls back to heal 20 and
            // MP 100 and all relic flags start at 0.
            PlayerPrefs.DeleteAll();
        }

       
    }
	
}
