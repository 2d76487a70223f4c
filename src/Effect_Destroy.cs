/*
 * Removes its object after destroy seconds. In album mode, a coroutine started on each enable
 * deactivates the object so it can be shown again; otherwise Update schedules Destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Effect_Destroy : MonoBehaviour
{
    public float destroy;

    private GameObject title;

    public bool album = false;

    void OnEnable()
    {
        if (album == true)
        {
            title = gameObject;
            StartCoroutine(Sunset());
        }
    }


    void Update()
    {
        if (album == false)
        {
            Destroy(gameObject, destroy);
        }
    }

    IEnumerator Sunset()
    {
        yield return new WaitForSeconds(destroy);
        title.SetActive(false);
    }
}
