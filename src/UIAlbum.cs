/*
 * Album tab switcher: each Open method activates one of the Images, Char, Musics or Stories panels
 * and deactivates the other three, so exactly one panel is visible after any call. Start looks up
 * DatabaseManager and LobbyControl by name, and both objects must exist.
 */
using UnityEngine;

public class UIAlbum : MonoBehaviour {

    private DatabaseManager dbM;
    private LobbyControl lobCon;

    public GameObject Images;
    public GameObject Char;

    public GameObject Musics;
    public GameObject Stories;


	// Use this for initialization
	void Start () {
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        lobCon = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();
	}
	
    public void OpenImages() {
        // All four panel fields must be assigned, or the first SetActive on a missing one throws.
        Images.SetActive(true);
        Musics.SetActive(false);
        Stories.SetActive(false);
        Char.SetActive(false);
    }

    public void OpenChar() {
        Images.SetActive(false);
        Musics.SetActive(false);
        Stories.SetActive(false);
        Char.SetActive(true);
    }

    public void OpenMusics() {
        Images.SetActive(false);
        Musics.SetActive(true);
        Stories.SetActive(false);
        Char.SetActive(false);
    }

    public void OpenStories() {
        Images.SetActive(false);
        Musics.SetActive(false);
        Stories.SetActive(true);
        Char.SetActive(false);
    }
}
