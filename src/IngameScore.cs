/*
 * Awards and displays end-of-stage rewards. Start shows the chosen army leaders and grants a base
 * can plus the pet gold bonus. It then adds a random bonus item, drawn from the boss table in boss
 * battles and from the normal table otherwise. Each grant is written to DatabaseManager and saved,
 * and the totals gathered in getGolds, getCans and getKes are shown in the three text fields once
 * the rewards are settled.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameScore : MonoBehaviour {
	GameManager gman;
	DatabaseManager dbM;

	public GameObject[] army01;
	public GameObject[] army02;
	public GameObject[] army03;

	public Text gGold;
	public Text gCan;
	public Text gKey;
	public int getKes;
	public int getCans;

	public GameObject[] extraBonus;
	public GameObject[] extraBonusBoss;
	public Transform ItemPlace;
	int itemNum;
	void Start () {
		dbM = GameObject.Find ("DatabaseManager").GetComponent<DatabaseManager> ();
		gman = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		// A stored leader index of zero means no leader, so slot zero of an army array is never
		// activated here.
		if (PlayerPrefs.GetInt ("ArmyLeader01") != 0) {
			army01 [PlayerPrefs.GetInt ("ArmyLeader01")].SetActive (true);
		}
		if (PlayerPrefs.GetInt ("ArmyLeader02") != 0) {
			army02 [PlayerPrefs.GetInt ("ArmyLeader02")].SetActive (true);
		}
		if (PlayerPrefs.GetInt ("ArmyLeader03") != 0) {
			army03 [PlayerPrefs.GetInt ("ArmyLeader03")].SetActive (true);
		}
		getKes = 0;
		getCans = 1;
		dbM.catCanLive += 1;
		dbM.maxGold += gman.petAddGolds;
		dbM.User_SaveGoods ();
		// Episode two boss battles grant one key before the boss bonus roll; episode one rolls the
		// bonus without the key.
		if (gman.bossBattle) {
			if (gman.ep2) {
				getKes += 1;
				dbM.treasureKey += 1;
				RewardAv02 ();
				dbM.User_SaveGoods ();
			}
			if (gman.ep1) {
				RewardAv02 ();
				dbM.User_SaveGoods ();
			}
		} else {
			RewardAv01 ();
			dbM.User_SaveGoods ();
		}

		// Texts are set last because RewardAv02 can raise getGolds, getCans and getKes.
		gGold.text = (gman.getGolds + gman.petAddGolds).ToString();
		gCan.text = getCans.ToString ();
		gKey.text = getKes.ToString ();
	}

	void RewardAv01()
	{
		itemNum = Random.Range (0, extraBonus.Length);
		GameObject Ment = Instantiate (extraBonus [itemNum],ItemPlace.transform.position,ItemPlace.transform.rotation);
		Ment.transform.SetParent (ItemPlace);
		Ment.transform.localScale = new Vector3(1, 1, 1);

	}
	void RewardAv02()
	{
		// The rolled index selects both the prefab shown and the reward paid. Index 2 pays 50 gold
		// in either episode, while index 0 pays 20 in episode one and 80 in episode two. Indexes
		// above five only display their prefab.
		itemNum = Random.Range (0, extraBonusBoss.Length);
		GameObject Ment = Instantiate (extraBonusBoss [itemNum],ItemPlace.transform.position,ItemPlace.transform.rotation);
		Ment.transform.SetParent (ItemPlace);
		Ment.transform.localScale = new Vector3(1, 1, 1);
		if (gman.ep1) {
			if (itemNum == 0) {
				gman.getGolds += 20;
				dbM.maxGold += 20;
				dbM.User_SaveGoods ();
			} 
			if (itemNum == 1) {
				gman.getGolds += 30;
				dbM.maxGold += 30;
				dbM.User_SaveGoods ();
			} 
			if (itemNum == 2) {
				gman.getGolds += 50;
				dbM.maxGold += 50;
				dbM.User_SaveGoods ();
			}
			if (itemNum == 3) {
				getCans += 2;
				dbM.catCanLive += 2;
				dbM.User_SaveGoods ();
			}
			if (itemNum == 4) {
				getKes += 2;
				dbM.treasureKey += 2;
				dbM.User_SaveGoods ();
			}
			if (itemNum == 5) {
				getKes += 2;
				dbM.treasureKey += 2;
				dbM.User_SaveGoods ();
			}
		}

		if (gman.ep2) {
			if (itemNum == 0) {
				gman.getGolds += 80;
				dbM.maxGold += 80;
				dbM.User_SaveGoods ();
			} 
			if (itemNum == 1) {
				gman.getGolds += 30;
				dbM.maxGold += 30;
				dbM.User_SaveGoods ();
			} 
			if (itemNum == 2) {
				gman.getGolds += 50;
				dbM.maxGold += 50;
				dbM.User_SaveGoods ();
			}
			if (itemNum == 3) {
				getCans += 2;
				dbM.catCanLive += 2;
				dbM.User_SaveGoods ();
			}
			if (itemNum == 4) {
				getKes += 2;
				dbM.treasureKey += 2;
				dbM.User_SaveGoods ();
			}
			if (itemNum == 5) {
				getKes += 2;
				dbM.treasureKey += 2;
				dbM.User_SaveGoods ();
			}
		}
	}
}
