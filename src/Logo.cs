/*
 * Shows the logo scene and, after four seconds, loads the opening scene for the stored language;
 * ToTitle makes the same jump at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Logo : MonoBehaviour {
	void Start () {
		StartCoroutine(NextScene());
	}

	public void ToTitle()
	{
		if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
			SceneManager.LoadScene ("Opening_En");
		}
		if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
			SceneManager.LoadScene ("Opening_Jp");
		}
		if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
			SceneManager.LoadScene ("Opening");
		}
	}

	IEnumerator NextScene()
	{
		// Only a flag equal to 1 picks the scene; if no language flag is stored, no scene is
		// loaded.
		yield return new WaitForSeconds(4.0f);
		if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
			SceneManager.LoadScene ("Opening_En");
		}
		if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
			SceneManager.LoadScene ("Opening_Jp");
		}
		if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
			SceneManager.LoadScene ("Opening");
		}
	}
}
