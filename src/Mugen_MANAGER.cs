/*
 * Runs the bonus round: enabling it resets five lives, the three counters and their labels, and
 * shows the start prefab. It then begins a coroutine loop that spawns one random item under the
 * spawn point while lives remain. Shoot spends a life and hides one heart. Caught items update the
 * counters from their own trigger handlers. At zero lives the loop spawns the game-over prefab
 * instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Mugen_MANAGER : MonoBehaviour
{
    public GameObject[] Items;

    public GameObject gameOver;
    public GameObject gameStart;
    public Transform spwanplace;

    public GameObject[] life;
    /// <summary>
    /// Lives left, from 5 down to 0. It is also the index of the next heart to hide, so life needs
    /// at least five entries.
    /// </summary>
    private int lifePoint;
    public int keyNum;
    public int canNum;
    public int goldNum;
    public Text keyCount;
    public Text canCount;
    public Text goldCount;
    public GameObject catHand;
    public GameObject notEnough;
    private void OnEnable()
    {
        GameObject startP = Instantiate(gameStart, spwanplace.transform.position, spwanplace.transform.rotation);
        startP.transform.SetParent(spwanplace);
        // SetParent keeps world scale by default, so the local scale is reset to 1 relative to the
        // spawn point.
        startP.transform.localScale = new Vector2(1, 1);
        lifePoint = 5;
        for (int r = 0; r < life.Length; r++)
        {
            life[r].SetActive(true);
        }
        keyNum = 0;
        canNum = 0;
        goldNum = 0;
        keyCount.text = "0";
        canCount.text = "0";
        goldCount.text = "0";
        LetSt();
    }
    void LetSt()
    {
        StartCoroutine(StartAction());
    }
    /// <summary>
    /// Each pass waits 3 s, spawns one item, waits 1 s and starts a new coroutine, so an item
    /// appears every 4 s. Both checks run in order, so a life spent during the 1 s wait lets the
    /// same pass also spawn the game-over panel. That panel then repeats every 6 s.
    /// </summary>
    IEnumerator StartAction()
    {
        yield return new WaitForSeconds(3f);
        if (lifePoint > 0)
        {
            // With int arguments Range excludes the maximum, so every index of Items can be
            // picked.
            int choiceP = UnityEngine.Random.Range(0, Items.Length);
            GameObject item = Instantiate(Items[choiceP], spwanplace.transform.position, spwanplace.transform.rotation);
            item.transform.SetParent(spwanplace);
            item.transform.localScale = new Vector2(1, 1);
            yield return new WaitForSeconds(1f);
            LetSt();
        }
        if (lifePoint < 1)
        {
            GameObject gameover = Instantiate(gameOver, spwanplace.transform.position, spwanplace.transform.rotation);
            gameover.transform.SetParent(spwanplace);
            gameover.transform.localScale = new Vector2(1, 1);
            yield return new WaitForSeconds(3f);
            LetSt();
        }
    }
    public void Shoot()
    {
        if (lifePoint > 0)
        { 
            // Decrementing before indexing means that with 5 lives the first shot hides life[4]
            // and the fifth hides life[0].
            lifePoint--;
            catHand.GetComponent<Animator>().Play("Cat_Hand");
            life[lifePoint].SetActive(false);
        }
        else
        {
            // At zero lives a shot only shows notEnough and costs nothing.
            notEnough.SetActive(true);
        }
    }
    void LifeVi()
    {
        life[lifePoint].SetActive(false);
    }
    public void DesList()
    {
        // Unparents every spawned object without destroying it.
        spwanplace.transform.DetachChildren();
    }
}
