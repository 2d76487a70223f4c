/*
 * Slides its Rigidbody2D rightward at moveSpeed units per second and schedules its own destruction
 * DestroyTime seconds later.
 */
using UnityEngine;

public class Destroy : MonoBehaviour
{
    public float moveSpeed = 2f;
    public float DestroyTime = 0.5f;

    private void Update()
    {
        GetComponent<Rigidbody2D>().position += Vector2.right * moveSpeed * Time.deltaTime;
        Destroy(gameObject, DestroyTime);
    }
}
