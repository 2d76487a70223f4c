using UnityEngine;

public class UIEp2End : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("UnlockStageEp2" + 40, 40);
        PlayerPrefs.SetInt("UnlockStageEp2" + 39, 39);
    }

}
