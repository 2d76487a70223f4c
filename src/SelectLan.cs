/*
 * Lets the player choose Korean, English or Japanese. The choice is stored as three 0/1 flags
 * together with Lang=1, and the title scene for that language is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SelectLan : MonoBehaviour {

	// Use this for initialization
	void Start () {
	

		// Once Lang is 1 a choice already exists, so the selection is skipped and the title scene
		// for the stored language opens at once.
		if (PlayerPrefs.GetInt ("Lang") == 1) {
		
			if(PlayerPrefs.GetInt ("SeletedEnglish") ==1)
			{
				SceneManager.LoadScene ("Title_En");
			}

			if (PlayerPrefs.GetInt ("SeletedJapanese") ==1) {
			
				SceneManager.LoadScene ("Title_Jp");
			}
			
			if(PlayerPrefs.GetInt ("SeletedKorean") ==1)
			{
				SceneManager.LoadScene ("Title");
			}
		}
	}
	

	public void SelectKorea()
	{
		// All three flags are written, so exactly one of them stays set; the language checks here
		// and in Scenario_Script.EndEp1 read these flags.
		PlayerPrefs.SetInt ("SeletedKorean",1);
		PlayerPrefs.SetInt ("SeletedEnglish",0);
		PlayerPrefs.SetInt ("SeletedJapanese",0);

		PlayerPrefs.SetInt ("Lang",1);
		
		SceneManager.LoadScene ("Title");
	}


	public void SelectEnglish()
	{
		PlayerPrefs.SetInt ("SeletedKorean",0);
		PlayerPrefs.SetInt ("SeletedEnglish",1);
		PlayerPrefs.SetInt ("SeletedJapanese",0);
		
		PlayerPrefs.SetInt ("Lang",1);

		SceneManager.LoadScene ("Title_En");
	}

	public void SelectJapan()
	{
		PlayerPrefs.SetInt ("SeletedKorean",0);
		PlayerPrefs.SetInt ("SeletedEnglish",0);
		PlayerPrefs.SetInt ("SeletedJapanese",1);

		PlayerPrefs.SetInt ("Lang",1);

		SceneManager.LoadScene ("Title_Jp");
	}
}
