/*
 * Keeps this object's world position in PlayerPrefs. Start restores it once and Update saves it
 * every frame, so the position carries over between sessions.
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour {

    // Use this for initialization
    void Start () {
        LoadPostion();
    }
	
	// Update is called once per frame
	void Update () {
        SavePosition();
    }

    public void LoadPostion() {
        // Keys that were never saved read as 0, which puts the object at the origin on a first
        // run.
        transform.position = new Vector3(PlayerPrefs.GetFloat("x"), PlayerPrefs.GetFloat("y"), PlayerPrefs.GetFloat("z"));
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }
    public void SavePosition() {
        PlayerPrefs.SetFloat("x", transform.position.x); 
        PlayerPrefs.SetFloat("y", transform.position.y);
        PlayerPrefs.SetFloat("z", transform.position.z);
    }
}
