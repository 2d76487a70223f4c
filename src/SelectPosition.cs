/*
 * Keeps this object's world position in PlayerPrefs under xS, yS and zS. Start restores it once
 * and Update saves it every frame, separate from the player and treasure positions.
 */
using UnityEngine;

public class SelectPosition : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
       LoadPostion();
    }

    // Update is called once per frame
    void Update () {
        SavePosition();
    }

    public void LoadPostion() {
        // An unset key reads 0, so the first run starts at the origin.
        transform.position = new Vector3(PlayerPrefs.GetFloat("xS"), PlayerPrefs.GetFloat("yS"), PlayerPrefs.GetFloat("zS"));
        transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    public void SavePosition() {
        PlayerPrefs.SetFloat("xS", transform.position.x);
        PlayerPrefs.SetFloat("yS", transform.position.y);
        PlayerPrefs.SetFloat("zS", transform.position.z);
    }
}
