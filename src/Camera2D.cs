/*
 * Holds a follow target and smoothing settings; Start only caches the transform and sets the
 * starting velocity to 1.5 on both axes.
 */
using UnityEngine;

public class Camera2D : MonoBehaviour
{
	public Transform player;
	Transform thisTransForm;
	Vector2 velocity;
	public float smoothRate = 4.0f;
	
	void Start ()
	{
		thisTransForm = transform;
		velocity = new Vector2(1.5f, 1.5f);
	}
}
