/*
 * Scrolls an object sideways by a fixed step each frame and, once its x reaches maxMove, jumps it
 * back to movePosition so that the scroll repeats; ui mode does the same with a RectTransform's
 * local position.
 */
using UnityEngine;

public class OffsetScroller : MonoBehaviour {

	public float speed;

	public float maxMove;

	public float movePosition;

	public float movePositionz;

	public bool ui = false;

	void OnEnable()
	{
		if(ui)
		{
			// Each time a UI scroller is enabled, it starts again from movePositionz.
			GetComponent<RectTransform>().localPosition = new Vector3(movePositionz,0,0);
		}
	}

	// Update is called once per frame
	void Update () { 
		if (ui==false) {
			transform.Translate (speed, 0, 0);

			if (transform.position.x < maxMove) {
				transform.position = new Vector2 (movePosition, transform.position.y);
			}
		}
		if (ui==true) {
			transform.Translate (speed, 0, 0);

			if (GetComponent<RectTransform>().localPosition.x <= maxMove) {
				GetComponent<RectTransform>().localPosition = new Vector3 (movePosition, 0, 0);
			}
		}
	}
}
