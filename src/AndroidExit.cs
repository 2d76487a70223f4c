using UnityEngine;

public class AndroidExit : MonoBehaviour {
	public GameObject Exit;
	void Start()
	{
	}
	void Update()
	{
		// If the Android Back Button or Escape Key is Pressed (KeyCode is the same for both)
		if(Application.platform == RuntimePlatform.Android && Input.GetKey (KeyCode.Escape)) {
			Time.timeScale = 0;
			Exit.SetActive (true);
		}
	}
	public void ApplicationQuit() {
		PlayerPrefs.SetString ("SaveLastTime", System.DateTime.Now.ToString ());
		RealQuit ();
	}
	void OnApplicationQuit()
	{
		PlayerPrefs.SetString ("SaveLastTime", System.DateTime.Now.ToString ());
	}
	public void RealQuit() {
		Application.Quit();
	}
	public void ApplicationQuitCancle() {
		Exit.SetActive (false);
		Time.timeScale = 1;
	}
}
