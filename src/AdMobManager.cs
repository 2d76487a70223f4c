/*
 * Holds the popup ad's object; Hidepopcon hides it.
 */
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
    public GameObject popcon;

    public void Hidepopcon()
    {
        popcon.SetActive(false);
    }
}
