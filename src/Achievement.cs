/*
 * Turns saved progress counters into achievement slot states in the lobby. AchievementCall
 * converts cat and pet point totals into gift thresholds and lights the matching Select entries.
 * CloseAchAction then swaps claimed slots to their Closed object, and CheckGift picks the gift
 * button animation from the Select slots that remain active. Start runs them in that order, and
 * DayControl repeats the same three calls after a gift is dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achievement : MonoBehaviour {
	public GameObject[] Nomal;
	public GameObject[] Select;
	public GameObject[] Closed;
	public GameObject giftButton;
	private LevelControl levelControl;

	// Use this for initialization
	void Start () {
		levelControl = GameObject.Find ("LevelControl").GetComponent<LevelControl> ();
		AchievementCall ();
		CloseAchAction ();
		CheckGift ();
	}

	public void CheckGift()
	{
		for (int i = 1; i < Select.Length; i++) {
			if (Select [i].activeSelf == true) {
				giftButton.GetComponent<Animator>().Play ("Lobby_Gift_01");
				break;
			} else if (Select [i].activeSelf == false) {
				giftButton.GetComponent<Animator>().Play ("Lobby_Gift_03");
			}
		}
	}

	public void AchievementCall()
	{
		// Checks run from the low threshold to the high one, so the last one met wins; with
		// CatPoint 4, CatGiftPoint is written as 18, then 19, and stays at 19.
		if (PlayerPrefs.GetInt ("CatPoint") >= 2) {
			PlayerPrefs.SetInt ("CatGiftPoint", 18);
		}

		if (PlayerPrefs.GetInt ("CatPoint") >= 4) {
			PlayerPrefs.SetInt ("CatGiftPoint", 19);
		}

		if (PlayerPrefs.GetInt ("CatPoint") >= 5) {
			PlayerPrefs.SetInt ("CatGiftPoint", 20);
		}

		if (PlayerPrefs.GetInt ("PetPoint") >= 5) {
			PlayerPrefs.SetInt ("PetGiftPoint", 21);
		}

		if (PlayerPrefs.GetInt ("PetPoint") >= 10) {
			PlayerPrefs.SetInt ("PetGiftPoint", 22);
		}

		if (PlayerPrefs.GetInt ("PetPoint") >= 20) {
			PlayerPrefs.SetInt ("PetGiftPoint", 23);
		}

		if (PlayerPrefs.GetInt ("PetPoint") >= 30) {
			PlayerPrefs.SetInt ("PetGiftPoint", 24);
		}

		for (int i = 0; i < Select.Length; i++) {
			if (PlayerPrefs.GetInt ("TownGiftPoint") >= i) {
				Select [i].SetActive (true);
			}
		}

		for (int i = 17; i < Select.Length; i++) {
			// The test is strictly greater, so CatGiftPoint 19 lights slots 17 and 18 but not 19.
			if (PlayerPrefs.GetInt ("CatGiftPoint") > i) {
				Select [i].SetActive (true);
			}
		}

		for (int i = 20; i < 26; i++) {
			if (PlayerPrefs.GetInt ("PetGiftPoint") > i) {
				Select [i].SetActive (true);
			}
		}

		if (levelControl.Milk == 1) {
			Select [26].SetActive (true);
		}
	}

	public void CloseAchAction()
	{
		for (int i = 0; i < Select.Length; i++) {
			if (PlayerPrefs.GetInt ("GiftClose" + i) == i) {
				Closed [i].SetActive (true);
				Select [i].SetActive (false);
			}
		}
	}

	public void CloseAch(int num)
	{
		PlayerPrefs.SetInt ("GiftClose" + num, num);
		CloseAchAction ();
	}
}
