/*
 * Shows the three stored high scores on the mugen menu. For a gold price passed in by the caller,
 * it pays for a run and loads the MugenDun scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MugenDun : MonoBehaviour {

	DatabaseManager dbM;
	LevelControl levelControl;
	LobbyControl lobbyControl;

	public GameObject mugenMenu;


	public Text Score01;
	public Text Score02;
	public Text Score03;
	// Use this for initialization
	public void Start () {
		levelControl = GameObject.Find ("LevelControl").GetComponent<LevelControl> ();
		lobbyControl = GameObject.Find ("LobbyControl").GetComponent<LobbyControl> ();
		dbM = GameObject.Find ("DatabaseManager").GetComponent<DatabaseManager> ();
		Score01.text = PlayerPrefs.GetInt ("HighScore01").ToString();
		Score02.text = PlayerPrefs.GetInt ("HighScore02").ToString();
		Score03.text = PlayerPrefs.GetInt ("HighScore03").ToString();
	}

	public void Open()
	{
		mugenMenu.SetActive (true);

	}
	public void Close()
	{
		mugenMenu.SetActive (false);

	}

	public void ToMugenGold(int num)
	{
		// If gold is short, only LobbyControl's Notgold popup is shown. Otherwise LastScore is
		// reset to 0 for the new run, and the reduced gold is saved before the scene loads.
		if (dbM.maxGold < num) {
			lobbyControl.Notgold.SetActive (true);
		}
		if (dbM.maxGold >= num) {
			PlayerPrefs.SetInt ("LastScore",0);
			dbM.maxGold -= num;
			dbM.User_SaveGoods ();
			SceneManager.LoadScene ("MugenDun");
		}
	}
}
