using UnityEngine;

public class GirlChangeLobby : MonoBehaviour {
	public GameObject Girl;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (GameObject.FindGameObjectWithTag ("Girl")) {
			Girl.SetActive (false);
		} else {
			Girl.SetActive (true);
		}
	}
}
