/*
 * Fades a CanvasGroup from its current alpha down to zero, losing speed alpha per second, and
 * destroys its own object two seconds after Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenFader : MonoBehaviour {

	[SerializeField] private CanvasGroup canvasGroup;
	private bool callOnce;
	[SerializeField] private float speed = 1f;


	void Start () { 
		
		fadeOut ();
		Destroy (gameObject, 2f);
	}

	public void fadeOut () {

		// callOnce stops a second fade coroutine from starting.
		if(!callOnce) {

			StartCoroutine (fadeIn ());
		}

  	} 
	
	public IEnumerator fadeIn () {
		callOnce = true;
		
		while(canvasGroup.alpha > 0) {
			
			canvasGroup.alpha -= Time.deltaTime * speed;
			
			yield return null;
	  
		}
	}
}
