using UnityEngine;
using UnityEngine.UI; 

public class ComboSystem : MonoBehaviour
{
	GameManager gman;
	public Text combo;
	// Use this for initialization
	void Start () {
		gman = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		combo.text = gman.comboPoint.ToString ();
	}
}
