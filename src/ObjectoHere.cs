/*
 * Moves the MusicPlaying icon under this object, or back under the scene object named FreeSpace.
 * MoveTowards from a point to itself yields that same point, so each call places the icon exactly
 * there.
 */
using UnityEngine;

public class ObjectoHere : MonoBehaviour {
	public GameObject MusicPlaying;
	public void PlayMusicIcon()
	{
		MusicPlaying.transform.position = Vector3.MoveTowards (transform.position, transform.position, 100f);
		MusicPlaying.transform.SetParent (transform);
		MusicPlaying.transform.localScale = new Vector3(1, 1, 1);
	}

	public void BackToFreePlace()
	{
		GameObject FreeSpace = GameObject.Find ("FreeSpace");
		MusicPlaying.transform.position = Vector3.MoveTowards (FreeSpace.transform.position, FreeSpace.transform.position, 100f);
		MusicPlaying.transform.SetParent (FreeSpace.transform);
	}
}
