/*
 * Gives a battle pet its effect once when it appears: an attack loop, bonus gold or an extra life,
 * chosen by the three public flags, which can be combined. Start finds the scene object named
 * GameManager and writes straight into that manager's counters and life label.
 */
using System.Collections;
using UnityEngine;

public class BlattlePet : MonoBehaviour
{
    private Animator m_Anim;

    private GameManager gman;

    public bool boombAdd;
    public bool lifeAdd;
    public bool goldAdd;

    private Coroutine move_coroutine;
    private Coroutine moveB_coroutine;

    private int randomint;

    // Use this for initialization
    void Start()
    {
        gman = GameObject.Find("GameManager").GetComponent<GameManager>();

        m_Anim = GetComponent<Animator>();

        StartMissiion();
    }

    //시작 펫 미션 클리어
    private void StartMissiion()
    {
        if (boombAdd)
        {
            AttackE();
        }

        if (goldAdd)
        {
            // Random.Range with ints excludes the upper bound; for townNum 2 this adds 60 to 89
            // gold to petAddGolds.
            int addgold = Random.Range(gman.townNum * 10 + 40, gman.townNum * 20 + 50);
            gman.petAddGolds = gman.petAddGolds + addgold;
        }

        if (lifeAdd)
        {
            gman.lifePoint++;
            gman.lf.text = gman.lifePoint.ToString();
        }
    }

    //펫이 공격을 하도록 하는 함수
    public void AttackE()
    {
        moveB_coroutine = StartCoroutine(Attack());
    }


    /// <summary>
    /// Waits 2 or 3 whole seconds, plays the attack animation, then after 10 more seconds starts a
    /// fresh coroutine, so the pet keeps attacking until it is disabled or destroyed.
    /// </summary>
    IEnumerator Attack()
    {
        randomint = Random.Range(2, 4);

        yield return new WaitForSeconds(randomint);

        m_Anim.Play("Pet_Battle_Attack");

        yield return new WaitForSeconds(10.0f);

        AttackE();
    }
}
