/*
 * Drives the lobby screen. It opens and closes the full-size Canvases and the SmallCanvases
 * popups, charges gold for the mugen mode, and routes shop shortcuts. It also moves to loading
 * scenes chosen by episode progress and the stored language flag. Start reopens a town battle map
 * when BattleMapOpen was left set, and the Closed methods hide the warning popups.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LobbyControl : MonoBehaviour {
	LevelControl levelControl;
	Achievement achievement;
	UIShop uishop;
	DatabaseManager dbM;
	UnityAdsHelper unityAds;
	public GameObject[] Canvases;
	public GameObject[] town;
	public GameObject[] SmallCanvases;
	public CanvasGroup menuCanvas;
	public CanvasGroup blackCanvas;
	public GameObject LobbyObject;
	public GameObject Notkey;
	public GameObject Notstone;
	public GameObject Notgold;
	public GameObject Notcan;
	public GameObject NotItem;
	public GameObject Talk;
	public GameObject mainMenu;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		levelControl = GameObject.Find ("LevelControl").GetComponent<LevelControl> ();
		achievement = GameObject.Find("LobbyControl").GetComponent<Achievement>();
		dbM = GameObject.Find ("DatabaseManager").GetComponent<DatabaseManager> ();
		unityAds = GameObject.Find ("UnityAdsHelper").GetComponent<UnityAdsHelper> ();
		uishop = GameObject.Find ("UIShop").GetComponent<UIShop> ();
		// BattleMapOpen is a one-shot flag; resetting it here means the town map reopens only on
		// the first lobby load after it was set.
		if (PlayerPrefs.GetInt ("BattleMapOpen") == 1) {
			town [PlayerPrefs.GetInt ("TownBattleID")].SetActive (true);
			SmallCanvases [9].SetActive (true);
			mainMenu.SetActive (false);
			PlayerPrefs.SetInt ("BattleMapOpen",0);
		}
		// Canvases[6], which OpenMugen and OpenMugenAds show, starts hidden once Beta has been
		// stored.
		if (PlayerPrefs.GetInt ("Beta") == 1) {
			Canvases [6].SetActive (false);
		}
	}

	public void Betatata()
	{
		dbM.maxGold += 9000;
		// Raises catStone to at least 10 without lowering a larger balance: 4 becomes 10, but 25
		// stays 25.
		if (dbM.catStone < 10) {
			dbM.catStone = 10;
		}
		dbM.User_SaveGoods ();
		Canvases [6].SetActive (false);
		PlayerPrefs.SetInt ("Beta",1);
	}

	public void OpenTown(int num)
	{
		town [num].SetActive (true);
	}
	public void ClosedTown()
	{
		// The loop starts at one, so town[0] stays active.
		for (int i = 1; i <town.Length; i++) {
			town [i].SetActive (false);
		}
		CloseSmallCanvas ();
	}

	public void OpenMugen()
	{
		// Entry costs 1000 gold; with 999, only the Notgold popup appears and nothing is spent.
		if (dbM.maxGold < 1000) {
			Notgold.SetActive (true);
		}
		if (dbM.maxGold >= 1000) {
			dbM.maxGold -= 1000;
			dbM.User_SaveGoods ();
			mainMenu.SetActive (false);
			Canvases [6].SetActive (true);
			CloseSmallCanvas ();
		}
	}
	public void OpenMugenAds()
	{
		// Gamecenter marks the ad-funded entry so that CloseMugen shows a rewarded ad on exit.
		PlayerPrefs.SetInt ("Gamecenter", 1);
		CloseSmallCanvas ();
		mainMenu.SetActive (false);
		Canvases [6].SetActive (true);
	}

	public void CloseMugen()
	{
		// The first branch resets Gamecenter to zero, so the second branch also runs in the same
		// call; both paths end with the mugen canvas hidden and the menu shown.
		if (PlayerPrefs.GetInt ("Gamecenter") == 1) {
			unityAds.ShowRewardedAdCan ();
			Canvases [6].SetActive (false);
			mainMenu.SetActive (true);
			PlayerPrefs.SetInt ("Gamecenter", 0);
		}
		if (PlayerPrefs.GetInt ("Gamecenter") == 0) {
			Canvases [6].SetActive (false);
			mainMenu.SetActive (true);
		}
	}

	public void OpenMenu()
	{
		mainMenu.SetActive (true);
	}
	public void OpenCanvas(int num)
	{
		// Hides every popup first, then leaves only Canvases[num] active.
		for (int i = 0; i <SmallCanvases.Length; i++) {
			SmallCanvases [i].SetActive (false);
		}
		for (int i = 0; i < Canvases.Length; i++) {
			if (i == num) {
				Canvases [i].SetActive (true);

			}
			if (i != num) {
				Canvases [i].SetActive (false);
			}
		}
	}
	public void CloseCanvas()
	{
		for (int i = 0; i < Canvases.Length; i++) {
			Canvases [i].SetActive (false);
		}
	}
	public void OpenSmallCanvas(int num)
	{
		// Popup five also hides every full canvas; the loop below then leaves only
		// SmallCanvases[num] active.
		if (num == 5) {
			SmallCanvases [5].SetActive (true);
			for (int k = 0; k < Canvases.Length; k++) {
				Canvases [k].SetActive (false);
			}
		}

		for (int i = 0; i <SmallCanvases.Length; i++) {
			if (i == num) {
				SmallCanvases [i].SetActive (true);
			}
			if (i != num) {
				SmallCanvases [i].SetActive (false);
			}
		}
	}

	public void CloseSmallCanvas()
	{
		for (int i = 0; i <SmallCanvases.Length; i++) {
			SmallCanvases [i].SetActive (false);
		}
	}
	public void CloseSmallCanvasNum(int num)
	{
		SmallCanvases [num].SetActive (false);
	}

	public void ToShopPlus(int num)
	{
		// Clears all screens, then opens the shop canvas on the stone page for 0 or the gold page
		// for 1, hiding the matching warning popup.
		CloseCanvas ();
		CloseSmallCanvas ();
		if (num == 0) {
			Canvases [0].SetActive (true);
			uishop.OpenCatStone();
			Notstone.SetActive (false);
		}
		if (num == 1) {
			Canvases [0].SetActive (true);
			uishop.OpenGold();
			Notgold.SetActive (false);
		}
	}

	public void CloseTalk()
	{
		PlayerPrefs.SetInt ("talkPoint",1);
		Talk.SetActive (false);
	}

	public void StartMap()
	{
		// Sets the episode-one position only the first time, so a position already saved is not
		// reset.
		if (PlayerPrefs.GetInt ("PlayerPlaceEp1") == 0) {
			PlayerPrefs.SetInt ("PlayerPlaceEp1",1);
		}
	}

	public void TalkTo()
	{
		Application.OpenURL ("http://onesto.re/APP_ID");
	}

	IEnumerator WaitAD()
	{
		yield return new WaitForSeconds (5);
	}

	void MoveLoading()
	{
		// Records when the lobby was left, then loads the episode one or episode two loading scene
		// in the chosen language, depending on Ep1End.
		PlayerPrefs.SetString ("SaveAttTime", System.DateTime.Now.ToString ());
		if (PlayerPrefs.GetInt ("Ep1End") == 0) {
			if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
				SceneManager.LoadScene ("Loading_Ep1_En");
			}
			if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
				SceneManager.LoadScene ("Loading_Ep1_Jp");
			}
			if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
				SceneManager.LoadScene ("Loading_Ep1");
			}
		}

		if (PlayerPrefs.GetInt ("Ep1End") == 1) {
			if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
				SceneManager.LoadScene ("Loading_Ep2_En");
			}
			if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
				SceneManager.LoadScene ("Loading_Ep2_Jp");
			}
			if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
				SceneManager.LoadScene ("Loading_Ep2");
			}
		}
	}

	/// <summary>
	/// Fades the menu out at 0.9 alpha per second (about 1.1 s), waits 0.45 s, then fades the black
	/// cover in (about 1 s).
	/// </summary>
	public IEnumerator fadeIn()
	{
		while (menuCanvas.alpha > 0) {
			menuCanvas.alpha -= Time.deltaTime * 0.9f;
			yield return null;
		}
		yield return new WaitForSeconds (0.45f);
		while (blackCanvas.alpha < 1)
		{
			blackCanvas.alpha += Time.deltaTime *0.98f;
			yield return null;
		}
	}
	public void ToWorldMapWithLoading()
	{
		StartCoroutine (fadeIn ());
		LobbyObject.GetComponent<Animator> ().Play ("Lobby_Move");
		// The scene change follows 2.5 s later, while the fade and the Lobby_Move animation play.
		Invoke ("MoveLoading",2.5f);
	}
	public void ToLobby()
	{
		PlayerPrefs.SetString ("SaveAttTime", System.DateTime.Now.ToString ());
		if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
			SceneManager.LoadScene ("Loading_Lobby_En");
		}
		if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
			SceneManager.LoadScene ("Loading_Lobby_Jp");
		}
		if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
			SceneManager.LoadScene ("Loading_Lobby");
		}
	}
	public void ClosedKey()
	{
		Notkey.SetActive (false);
	}
	public void ClosedStone()
	{
		Notstone.SetActive (false);
	}
	public void ClosedGold()
	{
		Notgold.SetActive (false);
	}
	public void ClosedCan()
	{
		Notcan.SetActive (false);
	}
	public void ClosedItem()
	{
		NotItem.SetActive (false);
	}
}
