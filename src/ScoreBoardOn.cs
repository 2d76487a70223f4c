/*
 * After a delay, destroys the object tagged Player and tells UIControl to show the scoreboard;
 * Start must find both named objects first.
 */
using UnityEngine;
using System.Collections;

public class ScoreBoardOn : MonoBehaviour {
    private UIControl uiControl;
    private LevelControl levelControl;
    

    public float Stime = 4.0f;

    // Use this for initialization
    void Start () {
        levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        uiControl = GameObject.Find("UI").GetComponent<UIControl>();
        StartCoroutine(SBOn());
	}
	
    IEnumerator SBOn() {
        // The wait is Stime times timeScale in scaled seconds; with Stime 4 and timeScale 1 it
        // waits 4 seconds.
        yield return new WaitForSeconds(Stime * Time.timeScale);
        Destroy(GameObject.FindGameObjectWithTag("Player"));

        uiControl.ScoreBoardOn();
    }

}
