/*
 * Loads the next scene in the background while a slider shows progress, and holds activation until
 * lodingTime seconds have passed. Start picks the target from the easy, nomal or lobby flag and
 * the stored language choice. StartLoad begins the load, and Update releases it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement; 
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	public Slider slider;
	bool IsDone;
	float fTime = 0;

	AsyncOperation async_operation;
	public bool easy;
	public bool nomal;
	public bool lobby;
	public float lodingTime;
	void Start () {
		Time.timeScale = 1;
		if (easy) {
			if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
				StartCoroutine (StartLoad ("WorldMap_Ep1_En"));
			}
			if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
				StartCoroutine (StartLoad ("WorldMap_Ep1_Jp"));
			}
			if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
				StartCoroutine (StartLoad ("WorldMap_Ep1"));
			}
		}
		if (nomal) {
			if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
				StartCoroutine (StartLoad ("WorldMap_Ep2_En"));
			}
			if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
				StartCoroutine (StartLoad ("WorldMap_Ep2_Jp"));
			}
			if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
				StartCoroutine (StartLoad ("WorldMap_Ep2"));
			}
		}
		if (lobby) {
			if (PlayerPrefs.GetInt ("SeletedEnglish") == 1) {
				StartCoroutine (StartLoad ("Lobby_En"));
			}
			if (PlayerPrefs.GetInt ("SeletedJapanese") == 1) {
				StartCoroutine (StartLoad ("Lobby_Jp"));
			}
			if (PlayerPrefs.GetInt ("SeletedKorean") == 1) {
				StartCoroutine (StartLoad ("Lobby"));
			}
		}
	}

	void Update()
	{
		fTime += Time.deltaTime;
		// The bar fills at a tenth per second, so after 5 s it reads 0.5; this overwrites the load
		// progress that StartLoad writes.
		slider.value = fTime *0.1f;

		if (fTime >= lodingTime) {
			async_operation.allowSceneActivation = true;
		}
	}

	public IEnumerator StartLoad(string strSceneName)
	{
		async_operation = SceneManager.LoadSceneAsync(strSceneName);
		async_operation.allowSceneActivation = false;
		// IsDone lets only the first StartLoad call drive the slider loop; while activation is
		// held back, the async operation stops reporting progress at 0.9.
		if (!IsDone) {
			IsDone = true;
			while (async_operation.progress < 0.9f) {
				slider.value = async_operation.progress;
				yield return true;
			}
		}
	}
}
