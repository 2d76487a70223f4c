/*
 * Handles player shots: on touching an Enemy, BossBullet or Boss tag it spawns a hit effect, and
 * it removes itself DestroyTime seconds after its first physics step.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour
{
    public float DestroyTime;

    public GameObject atEffect;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag =="Enemy" || other.gameObject.tag == "BossBullet" || other.gameObject.tag == "Boss")
        {
            PlayATeffect();
        }
        
    }
    void FixedUpdate()
    {
        Destroy(gameObject,DestroyTime);
    }


    //공격 이펙트 실행
    private void PlayATeffect()
    {
        // The effect is placed at the first EffectPoint-tagged object, not at the bullet, and the
        // bullet itself stays alive after the hit.
        GameObject atg_point = GameObject.FindGameObjectWithTag("EffectPoint");
        GameObject ATefx = Instantiate(atEffect, atg_point.transform.position, atg_point.transform.rotation);
        ATefx.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        
    }
}
