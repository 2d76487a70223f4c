/*
 * Hides this character's idle pose and asks the lobby SelectController to save its selection when
 * the character is picked.
 */
using UnityEngine;

public class CharIDSet : MonoBehaviour {

	public int ID;

	SpawnPlayers spawnPlayers;
	SelectController selectCon;

	public GameObject charIdel;
	// Use this for initialization
	void Start () {
		charIdel.SetActive (true);
		spawnPlayers = GameObject.Find ("SpawnPlayers").GetComponent<SpawnPlayers> ();
		selectCon = GameObject.Find ("LobbyCats").GetComponent<SelectController> ();
	}

	public void SelectCharacter(int characterNumber) {
		charIdel.SetActive (false);
		selectCon.SaveSeletion ();
	}




}
