/*
 * Album gallery. Start unlocks thumbnails based on episode-end flags. ZoomImage shows one image
 * enlarged on a view board and disables the Stop button until OutImage closes the board. In
 * character mode, ViewChar and ClosedChar show or hide entries instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAlbumImageViewer : MonoBehaviour {

    public Image[] AllImages;
    public GameObject[] Images;
    public Button[] AllButton;
    public GameObject ViewBoard;
    public Image ViewPlace;

    public Button Stop;

    public bool charImage;

	// Use this for initialization
	void Start () {
        ViewImage();
	}

    public void ViewImage() {

        // In charImage mode, Start unlocks nothing.
        if (!charImage)
        {
            if (PlayerPrefs.GetInt("Ep1End") == 1)
            {
                // Ep1End unlocks the first 42 entries, so Images and AllButton need at least 42
                // each.
                for (int i = 0; i < 42; i++)
                {
                    AllButton[i].interactable = true;
                    Images[i].SetActive(true);
                }

            }

            if (PlayerPrefs.GetInt("Ep2End") == 1)
            {
                // Ep2End unlocks every Images entry, so AllButton must be at least as long as
                // Images.
                for (int i = 0; i < Images.Length; i++)
                {
                    AllButton[i].interactable = true;
                    Images[i].SetActive(true);
                }

            }

        }
    }

    public void ZoomImage(int Num) {
        Stop.interactable = false;
        ViewBoard.SetActive(true);
        // Copies the override sprite of thumbnail Num onto the view place; Num must index
        // AllImages.
        ViewPlace.GetComponent<Image>().overrideSprite = AllImages[Num].overrideSprite;
    }
    public void OutImage() {
        ViewBoard.SetActive(false);
        Stop.interactable = true;
    }

    public void ViewChar(int num)
    {
        Images[num].SetActive(true);
    }
    public void ClosedChar() {

        // Hides every entry, including any unlocked by ViewImage.
        for (int i = 0; i < Images.Length; i++)
        {
            Images[i].SetActive(false);
        }
    }
}
