/*
 * Places the three companions saved in ArmyPet01 to ArmyPet03, which hold indices into pet and
 * battlePet. When inGame is set, Start clones the pet prefabs into the spawn places. Otherwise it
 * turns on the objects already in the lobby scene, hides the rest, and moves them to the lobby and
 * battle slots.
 */
using UnityEngine;


public class SpawnPets : MonoBehaviour {

	private LevelControl levelControl;


	/// <summary>
	/// Indexed by the stored ArmyPet values; in the lobby, entries in pet and battlePet must match
	/// index by index.
	/// </summary>
	public GameObject[] pet;

	public GameObject[] battlePet;

	public int petNum;

	public int curPetEXP;

	/// <summary>
	/// Parents for the placed pets, one per team slot from 0 to 2.
	/// </summary>
	public Transform[] spwanPetPlace;

	/// <summary>
	/// Lobby positions: the pets take their x and y, and z is forced to 0.
	/// </summary>
	public Transform[] spwanPetpPositon;

	public Transform[] battleSpwanPetPlace;

	public bool inGame;

	void   Start () {

		levelControl = GameObject.Find ("LevelControl").GetComponent<LevelControl> ();

		if (inGame) {
		
			SelectedPet ();
		}

		if (!inGame) {
		
			SelectedPetLobby ();

		}
	}

	public void SelectedPetLobby(){

		for (int i = 0; i < pet.Length; i++) {

			// A pet is hidden if no slot holds its index. For example, with ArmyPet01=2, the other
			// slots at 0 and four pets, pets 1 and 3 are hidden; with all slots at 0 only pet 0
			// stays.
			if(PlayerPrefs.GetInt("ArmyPet01")!= i&&PlayerPrefs.GetInt("ArmyPet02")!= i&&PlayerPrefs.GetInt("ArmyPet03")!= i){
				
				pet[i].gameObject.SetActive (false);
				battlePet[i].gameObject.SetActive (false);		
			}
		}


		// Each slot's pet is made active, moved, reparented with its world position kept, then set
		// to half scale. If two slots hold the same index, the later slot takes that pet.
		pet [PlayerPrefs.GetInt ("ArmyPet01")].gameObject.SetActive (true);

		pet [PlayerPrefs.GetInt ("ArmyPet01")].transform.position = new Vector3 (spwanPetpPositon [0].transform.position.x, spwanPetpPositon [0].transform.position.y, 0);

		pet [PlayerPrefs.GetInt ("ArmyPet01")].transform.SetParent (spwanPetPlace [0].transform);

		pet [PlayerPrefs.GetInt ("ArmyPet01")].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

		pet [PlayerPrefs.GetInt ("ArmyPet02")].gameObject.SetActive (true);
		
		pet [PlayerPrefs.GetInt ("ArmyPet02")].transform.position = new Vector3 (spwanPetpPositon [1].transform.position.x, spwanPetpPositon [1].transform.position.y, 0);
		
		pet [PlayerPrefs.GetInt ("ArmyPet02")].transform.SetParent (spwanPetPlace [1]);
		
		pet [PlayerPrefs.GetInt ("ArmyPet02")].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

		pet [PlayerPrefs.GetInt ("ArmyPet03")].gameObject.SetActive (true);
		
		pet [PlayerPrefs.GetInt ("ArmyPet03")].transform.position = new Vector3 (spwanPetpPositon [2].transform.position.x, spwanPetpPositon [2].transform.position.y, 0);
		
		pet [PlayerPrefs.GetInt ("ArmyPet03")].transform.SetParent (spwanPetPlace [2]);
		
		pet [PlayerPrefs.GetInt ("ArmyPet03")].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);



		// The battle copies are placed directly on the battleSpwanPetPlace anchors, at those
		// anchors' own x and y.
		battlePet [PlayerPrefs.GetInt ("ArmyPet01")].gameObject.SetActive (true);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet01")].transform.position = new Vector3 (battleSpwanPetPlace [0].transform.position.x, battleSpwanPetPlace [0].transform.position.y, 0);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet01")].transform.SetParent (battleSpwanPetPlace [0].transform);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet01")].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet02")].gameObject.SetActive (true);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet02")].transform.position = new Vector3 (battleSpwanPetPlace [1].transform.position.x, battleSpwanPetPlace [1].transform.position.y, 0);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet02")].transform.SetParent (battleSpwanPetPlace [1]);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet02")].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet03")].gameObject.SetActive (true);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet03")].transform.position = new Vector3 (battleSpwanPetPlace [2].transform.position.x, battleSpwanPetPlace [2].transform.position.y, 0);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet03")].transform.SetParent (battleSpwanPetPlace [2]);
		
		battlePet [PlayerPrefs.GetInt ("ArmyPet03")].transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
	}

	public void SelectedPet () {


		// Each clone spawns at its slot's position and rotation, becomes a child of the slot and
		// gets unit scale.
		GameObject petClone1 = Instantiate (pet [PlayerPrefs.GetInt ("ArmyPet01")], spwanPetPlace[0].transform.position, spwanPetPlace[0].transform.rotation);

		petClone1.transform.SetParent (spwanPetPlace [0]);
		
		petClone1.transform.localScale = new Vector3 (1f, 1f, 1f);

		GameObject petClone2 = Instantiate (pet [PlayerPrefs.GetInt ("ArmyPet02")], spwanPetPlace[1].transform.position, spwanPetPlace[1].transform.rotation);
		
		petClone2.transform.SetParent (spwanPetPlace [1]);
		
		petClone2.transform.localScale = new Vector3 (1f, 1f, 1f);


		GameObject petClone3 = Instantiate (pet [PlayerPrefs.GetInt ("ArmyPet03")], spwanPetPlace[2].transform.position, spwanPetPlace[2].transform.rotation);
		
		petClone3.transform.SetParent (spwanPetPlace [2]);
		
		petClone3.transform.localScale = new Vector3 (1f, 1f, 1f);
	}


	public void SetLeaderNum(int num){
		petNum = num;
	}
}
