/*
 * Pushes a returned shot rightward each physics step and explodes it on contact with an object
 * tagged Boss.
 */
using UnityEngine;

public class BossBulletReturn : MonoBehaviour
{
    public GameObject Explosion;
    public float returnSpeed;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Boss")
        {
            PlayExplosion();
            Destroy(gameObject);
        }
    }

    private void PlayExplosion()
    {
        GameObject efx = Instantiate(Explosion);

        efx.transform.position = transform.position;
    }

    private void FixedUpdate()
    {
        GetComponent<Rigidbody2D>().position += Vector2.right * returnSpeed * Time.deltaTime;
        // This is called every step, but the earliest scheduled destroy wins, so the shot lasts
        // about 0.3 seconds from its first physics step.
        Destroy(gameObject, 0.3f);
    }
}
