/*
 * Grants a reward once when the object starts. Each enabled flag adds itemNum to the matching
 * DatabaseManager currency and saves after a short delay. The treasure flag unlocks relic itemNum
 * and spawns the newItem display under this object.
 */
using UnityEngine;
using System.Collections;

public class AddItems : MonoBehaviour {
	public bool can;
	public bool treasureItem;
	public bool gold;
	public bool key;

	private LevelControl lvCon;
	private DatabaseManager dbm;

	public GameObject newItem;

	public int itemNum;

	// Use this for initialization
	void Start () {
		dbm = GameObject.Find ("DatabaseManager").GetComponent<DatabaseManager> ();
		lvCon = GameObject.Find ("LevelControl").GetComponent<LevelControl> ();
		StartCoroutine (GiveItem ());
	}

	IEnumerator GiveItem()
	{
		if (key)
		{
			dbm.treasureKey += itemNum;
			yield return new WaitForSeconds(0.2f);
			dbm.User_SaveGoods ();
		}

		if (can)
		{
			dbm.catCanLive += itemNum;
			yield return new WaitForSeconds(0.1f);
			dbm.User_SaveGoods ();
		}

		if (gold)
		{
			dbm.maxGold += itemNum;
			yield return new WaitForSeconds(0.35f);
			dbm.User_SaveGoods ();
		}

		if (treasureItem) {
			// The UnlockRelics flag keeps a relic from being granted or displayed twice across
			// sessions.
			if (PlayerPrefs.GetInt ("UnlockRelics" + itemNum) == 0) {
				lvCon.girlsTreasure [itemNum] = 1;
				PlayerPrefs.SetInt ("UnlockRelics" + itemNum, 1);
				lvCon.GirlStatus ();
				GameObject Ment = Instantiate (newItem,transform.position,transform.rotation);
				Ment.transform.SetParent (transform);
				Ment.transform.localScale = new Vector3(1, 1, 1);
			}
		}
	}
}
