/*
 * Keeps one child model visible as the selected pet. Start gathers every child, hides them all and
 * shows the one at seletionIndexPet. Select swaps the visible model, and SaveSeletion stores the
 * index.
 */
using System.Collections.Generic;
using UnityEngine;

public class PetIDSet : MonoBehaviour {
	SpawnPets spwanPets;
	List<GameObject> models;
	public Transform[] selectParant;
	public int seletionIndexPet = 0;

	// Use this for initialization
	void Start () {
		spwanPets = GameObject.Find ("spawnPets").GetComponent<SpawnPets> ();

		models = new List<GameObject> ();


		foreach (Transform item in transform) {
			models.Add (item.gameObject);
			item.gameObject.SetActive (false);
		}

		models [seletionIndexPet].SetActive (true);
	}

	public void ButtonInteract() {
		
	}

	public void Select(int _i) {
		if (_i == seletionIndexPet) {
			return;
		}

		// Out-of-range indexes are ignored, so the shown model and the stored index stay
		// unchanged.
		if (_i < 0 || _i >= models.Count) {
			return;
		}

		models [seletionIndexPet].SetActive (false);

		seletionIndexPet = _i;

		models [seletionIndexPet].SetActive (true);
	}

	public void SaveSeletion() {
		PlayerPrefs.SetInt ("seletionIndexPet", seletionIndexPet);
	}



}
