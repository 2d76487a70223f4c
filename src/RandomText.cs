/*
 * Each time the object is enabled, shows one randomly chosen randomTxt entry and hides all the
 * others.
 */
using UnityEngine;

public class RandomText : MonoBehaviour {
    private int i;
    private int t;
    public GameObject[] randomTxt;

    void OnEnable () {
        i = Random.Range(0, randomTxt.Length);
        randomTxt[i].SetActive(true);

        for (t = 0; t < randomTxt.Length; t++) {
            if(i != t)
                randomTxt[t].SetActive(false);
        }
        
    }
}
