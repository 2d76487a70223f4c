/*
 * Data holder for the score and high-score labels, their numeric counts and a scoreIncreasing
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
    public Text score;
    public Text hiscore;
    
    public float scoreCount;
    public float hiscoreCount;
    

    public bool scoreIncreasing;
}
