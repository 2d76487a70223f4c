/*
 * Moves a boss projectile horizontally toward the DestroyZone and removes it when it gets there or
 * hits the player, spawning an explosion on a player hit.
 */
using System.Collections;
using UnityEngine;

public class BossBullet : MonoBehaviour
{

    public GameObject Explosion;

    /// <summary>
    /// When true, the projectile passes through the player with no explosion.
    /// </summary>
    public bool smog;

    void Start()
    {
        PickPosition();
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "DestroyZone")
        {
            Destroy(gameObject);
        }

        if (col.gameObject.tag == "Player" && smog == false)
        {
            PlayExplosion();
            Destroy(gameObject);
        }
    }


    public void PlayExplosion()
    {
        GameObject efx = Instantiate(Explosion);
        efx.transform.localScale = new Vector2(0.3f, 0.3f);
        efx.transform.position = transform.position;
    }
    //파괴하는 곳에 가서 없애줌
    IEnumerator MoveBackPlace()
    {
        Vector2 currentPos = transform.position;
        float p = 0;
        float speed = 0.6f;
        // The target keeps the bullet's own y and takes only the x of the object named
        // DestroyZone, so the path is horizontal.
        Vector2 ts = new Vector2(GameObject.Find("DestroyZone").transform.position.x, transform.position.y);
        while (p < 1.0f)
        {
            // p grows by 0.6 per second, so the trip takes about 1.7 seconds whatever the
            // distance; the loop ends when p reaches 1.
            p += Time.deltaTime * speed;
            transform.position = Vector2.Lerp(currentPos, ts, p);
            yield return null;
        }
    }
    private void PickPosition()
    {
        StartCoroutine(MoveBackPlace());
    }
}
