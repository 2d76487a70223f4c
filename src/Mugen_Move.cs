/*
 * Drives one spawned item. On start it finds the database, round manager and sound bank by object
 * name, then slides horizontally toward the DestroyZone object. When it touches an object tagged
 * Player, a key, can or gold item plays a sound, adds num to the saved total and saves. It then
 * updates the round's on-screen count and destroys itself. A NULL item only plays a different
 * sound. Touching DestroyArea destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Mugen_Move : MonoBehaviour
{
    private DatabaseManager dbM;
    private Mugen_MANAGER mugen;
    private MusicPlay mbank;
    /// <summary>
    /// The flags choose the item kind. If more than one is set, each matching reward is applied in
    /// turn.
    /// </summary>
    public bool key;
    public bool can;
    public bool gold;
    public bool NULL;
    /// <summary>
    /// The amount added to both the saved total and the round counter per catch.
    /// </summary>
    public int num;
    /// <summary>
    /// Progress per second toward the target, so a speed of 0.5 arrives in 2 s.
    /// </summary>
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        mugen = GameObject.Find("Mugen_MANAGER").GetComponent<Mugen_MANAGER>();
        mbank = GameObject.Find("MusicBank").GetComponent<MusicPlay>();
        PickPosition();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "DestroyArea")
        {
            Destroy(this.gameObject);
        }
        if (col.gameObject.tag == "Player")
        {
            if (key)
            {
                mbank.Uisound.clip = mbank.UiAudioClips[11];
                mbank.Uisound.Play();
                dbM.treasureKey += num;
                // Saved on every catch, before the round counter and label change.
                dbM.User_SaveGoods();
                mugen.keyNum += num;
                mugen.keyCount.text = mugen.keyNum.ToString();
                Destroy(this.gameObject);
            }
            if (can)
            {
                mbank.Uisound.clip = mbank.UiAudioClips[11];
                mbank.Uisound.Play();
                dbM.catCanLive += num;
                dbM.User_SaveGoods();
                mugen.canNum += num;
                mugen.canCount.text = mugen.canNum.ToString();
                Destroy(this.gameObject);
            }
            if (gold)
            {
                mbank.Uisound.clip = mbank.UiAudioClips[11];
                mbank.Uisound.Play();
                dbM.maxGold += num;
                dbM.User_SaveGoods();
                mugen.goldNum += num;
                mugen.goldCount.text = mugen.goldNum.ToString();
                Destroy(this.gameObject);
            }
            // A NULL item is not destroyed on contact, so it keeps sliding until it reaches
            // DestroyArea.
            if (NULL)
            {
                mbank.Uisound.clip = mbank.UiAudioClips[12];
                mbank.Uisound.Play();
            }
            

        }
    }
    IEnumerator MoveBackPlace()
    {
        Vector2 currentPos = transform.position;
        float p = 0f;
        // The target keeps the item's own y, so the motion is horizontal only. DestroyZone is
        // looked up once, when the coroutine starts.
        Vector2 ts = new Vector2(GameObject.Find("DestroyZone").transform.position.x, transform.position.y);
        while (p < 1)
        {
            // p grows by deltaTime*speed each frame, and Lerp clamps it at 1, so the final frame
            // lands exactly on the target. For example, speed 0.5 at 60 fps adds about 0.0083 per
            // frame.
            p += Time.deltaTime * speed;
            transform.position = Vector2.Lerp(currentPos, ts, p);
            yield return null;
        }
    }
    void PickPosition()
    {
        StartCoroutine(MoveBackPlace());
    }
}
