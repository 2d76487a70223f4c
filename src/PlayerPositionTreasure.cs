/*
 * Saves and restores this object's world position the same way as the player script, but under the
 * keys xT, yT and zT, so the two objects keep separate stored positions.
 */
using UnityEngine;

public class PlayerPositionTreasure : MonoBehaviour {

    // Use this for initialization
    void Start () {
        LoadPostion();
    }

    // Update is called once per frame
    void Update () {
        // Writing every frame keeps the stored value current without a save call on exit.
        SavePosition();
    }

    public void LoadPostion() {
        transform.position = new Vector3(PlayerPrefs.GetFloat("xT"), PlayerPrefs.GetFloat("yT"), PlayerPrefs.GetFloat("zT"));
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }
    public void SavePosition() {
        PlayerPrefs.SetFloat("xT", transform.position.x);
        PlayerPrefs.SetFloat("yT", transform.position.y);
        PlayerPrefs.SetFloat("zT", transform.position.z);
    }
}
