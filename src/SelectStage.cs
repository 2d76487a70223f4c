/*
 * Button handlers that open a stage play scene; each of the three loads StagePlay01.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectStage : MonoBehaviour {

	public void SelectStage01()
	{
		SceneManager.LoadScene ("StagePlay01");
	}

	public void SelectStage02()
	{
		SceneManager.LoadScene ("StagePlay01");
	}

	public void SelectStage03()
	{
		SceneManager.LoadScene ("StagePlay01");
	}
}
