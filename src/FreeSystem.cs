/*
 * Caps free can and free gold claims at five each, keeping the counts in PlayerPrefs so the cap
 * survives restarts. Each claim raises a count and disables its button at five. While a count sits
 * at five, Update adds frame time to a saved timer. Past 36000 seconds, the count resets and the
 * button re-enables.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSystem : MonoBehaviour
{
	private LevelControl levelControl;
	public Button freeCan;
	public Button freeGold;
	public float canTimeSpan;
	public float canCheckTimeFree;
	public float goldTimeSpan;
	public float goldCheckTimeFree;
	
	void Start ()
	{
		levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
		if (PlayerPrefs.GetInt("FreeGold") >= 5)
		{
			freeGold.interactable = false;
		}
		if (PlayerPrefs.GetInt("FreeCan") >= 5)
		{
			freeCan.interactable = false;
		}
		if (PlayerPrefs.GetInt("FreeGold") <= 0)
		{
			PlayerPrefs.SetInt("FreeGold", 0);
		}
		if (PlayerPrefs.GetInt("FreeCan") <= 0)
		{
			PlayerPrefs.SetInt("FreeCan", 0);
		}
	}
	
	void Update ()
	{
		if (PlayerPrefs.GetInt("FreeCan") >= 5)
		{
			// Set every frame, so any Inspector value for this field is overwritten while the cap
			// holds.
			canCheckTimeFree = 36000;
			canTimeSpan = PlayerPrefs.GetFloat("FreeCanTimer");
			canTimeSpan += Time.deltaTime;
			TimerFreeCan();
			// Saved after the check, so an expired timer is stored as 0 and the next cap waits a
			// full 36000 seconds.
			PlayerPrefs.SetFloat("FreeCanTimer", canTimeSpan);
		}
		if (PlayerPrefs.GetInt("FreeGold") >= 5)
		{
			goldCheckTimeFree = 36000;
			goldTimeSpan = PlayerPrefs.GetFloat("FreeGoldTimer");
			goldTimeSpan += Time.deltaTime;
			TimerFreeGold();
			PlayerPrefs.SetFloat("FreeGoldTimer", goldTimeSpan);
		}
	}
	
	private void TimerFreeCan()
	{
		if (canTimeSpan > canCheckTimeFree)
		{
			PlayerPrefs.SetInt("FreeCan", 0);
			freeCan.interactable = true;
			canTimeSpan = 0f;
		}
	}
	
	private void TimerFreeGold()
	{
		if (goldTimeSpan > goldCheckTimeFree)
		{
			PlayerPrefs.SetInt("FreeGold", 0);
			freeGold.interactable = true;
			goldTimeSpan = 0f;
		}
	}
	
	public void FreeCan()
	{
		// A missing key reads as 0, so the first claim stores 1.
		PlayerPrefs.SetInt("FreeCan", PlayerPrefs.GetInt("FreeCan") + 1);
		if (PlayerPrefs.GetInt("FreeCan") >= 5)
		{
			freeCan.interactable = false;
		}
	}
	
	public void FreeGold()
	{
		PlayerPrefs.SetInt("FreeGold", PlayerPrefs.GetInt("FreeGold") + 1);
		if (PlayerPrefs.GetInt("FreeGold") >= 5)
		{
			freeGold.interactable = false;
		}
	}
}
