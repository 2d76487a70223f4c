/*
 * Shows each episode's story panel until the player closes it, keeping a seen flag per stage in
 * PlayerPrefs. The flag's key is "Scenario_Ep1" or "Scenario_Ep2" followed by the stage number.
 * Start picks the panel for the stage that is currently unlocked. The Close methods store the flag
 * and hide every panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scenario_Script : MonoBehaviour {

	public GameObject[] scenarios;

	public bool Ep1;

	public bool Ep2;

	public bool Tuto;

	public int snum;

	void Start()
	{
		// In tutorial mode only panel 1 is shown, and the episode checks below are skipped.
		if (Tuto) {
		
			scenarios [1].SetActive (true);
		}

		if(Ep1&&!Tuto)
		{
			snum = PlayerPrefs.GetInt ("UnlockStageEp1");

			// A flag of 0 shows the panel, and 0 is also the value read for a missing key; 1 hides
			// it, and any other value leaves the panel as the scene set it. For example, unlocked
			// stage 3 reads the key Scenario_Ep13.
			if(PlayerPrefs.GetInt("Scenario_Ep1"+snum)==0)
			{
				scenarios[snum].SetActive(true);
			}
			if(PlayerPrefs.GetInt("Scenario_Ep1"+snum)==1)
			{
				scenarios[snum].SetActive(false);
			}
		}

		if(Ep2&&!Tuto)
		{
			snum = PlayerPrefs.GetInt ("UnlockStageEp2");

			if(PlayerPrefs.GetInt("Scenario_Ep2"+snum)==0)
			{
				scenarios[snum].SetActive(true);
			}
			if(PlayerPrefs.GetInt("Scenario_Ep2"+snum)==1)
			{
				scenarios[snum].SetActive(false);
			}
		}
	}

	public void OpenScenario(int num)
	{
		if(PlayerPrefs.GetInt("Scenario_Ep1"+num)==0)
		{
			scenarios[num].SetActive(true);
		}
		if(PlayerPrefs.GetInt("Scenario_Ep1"+num)==1)
		{
			scenarios[num].SetActive(false);
		}
	}

	public void OpenScenarioEp2(int num)
	{
		if(PlayerPrefs.GetInt("Scenario_Ep2"+num)==0)
		{
			scenarios[num].SetActive(true);
		}
		if(PlayerPrefs.GetInt("Scenario_Ep2"+num)==1)
		{
			scenarios[num].SetActive(false);
		}
	}

	public void CloseScenarios(int num)
	{

		PlayerPrefs.SetInt("Scenario_Ep1"+num,1);

	   	for(int i=0;i<scenarios.Length;i++)
		{
			scenarios[i].SetActive(false);
		}
	}

	public void CloseScenariosEp2(int num)
	{
		
		PlayerPrefs.SetInt("Scenario_Ep2"+num,1);
		
		for(int i=0;i<scenarios.Length;i++)
		{
			scenarios[i].SetActive(false);
		}
	}

	public void EndEp1()
	{
		PlayerPrefs.SetInt ("Ep1End", 1);

		if (PlayerPrefs.GetInt ("SeletedEnglish") ==1) {
			SceneManager.LoadScene ("WorldMap_Ep2_En");
		}
		
		if (PlayerPrefs.GetInt ("SeletedJapanese") ==1) {	
			SceneManager.LoadScene ("WorldMap_Ep2_Jp");
		}
		
		if (PlayerPrefs.GetInt ("SeletedKorean") ==1) {
			SceneManager.LoadScene ("WorldMap_Ep2");
		}
	}

	public void Snum()
	{
		// Sets the player back to stage 6 and marks that stage's story panel as unseen.
		PlayerPrefs.SetInt ("UnlockStageEp1",6);
		PlayerPrefs.SetInt ("Scenario_Ep16",0);
	}

}
