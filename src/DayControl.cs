/*
 * Swaps the lobby host between its cat and gift presentation; closing the gift refreshes the
 * Achievement slots by rerunning the award, close and gift-button checks in the same order its
 * Start uses.
 */
using UnityEngine;

public class DayControl : MonoBehaviour {
	public GameObject gift;
	public GameObject Cat;
	public GameObject SupCatEffect;
	public GameObject giftBox;
	Animator m_Anim;
	Achievement ahievement;

	// Use this for initialization
	void Start () {
		ahievement = GameObject.Find ("LobbyControl").GetComponent<Achievement> ();
		m_Anim = GetComponent<Animator> ();
	}

	public void GiftOn()
	{
		giftBox.SetActive (false);
		gift.SetActive (true);
		SupCatEffect.SetActive (true);
		Cat.SetActive (false);
		m_Anim.Play ("Lobby_host_02");
	}
	public void GiftOff()
	{
		gift.SetActive (false);
		Cat.SetActive (true);
		SupCatEffect.SetActive (false);
		giftBox.SetActive (true);
		ahievement.AchievementCall ();
		ahievement.CloseAchAction ();
		ahievement.CheckGift ();
	}
}
