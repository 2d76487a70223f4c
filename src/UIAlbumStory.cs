/*
 * Unlocks album story entries from saved episode-completion flags when the scene starts, and swaps
 * between the title list and one story board. StoryOpen runs once from Start. StoryBoardOpen and
 * StoryBoardClose share the titles and storyBoard arrays, so one always undoes the other.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;




public class UIAlbumStory : MonoBehaviour
{

    // 스토리 버튼 / UI보드 / 텍스트보드
    public Button[] storyButton;
    public GameObject[] storyBoard;
    public GameObject[] storyText;
    public GameObject[] titles;

    private void Start()
    {
        StoryOpen();

    }


    public void StoryOpen()
    {
        // 에피1 스토리 오픈
        if(PlayerPrefs.GetInt("Ep1End") == 1)
        {
            // Episode 1 unlocks a fixed first 21 entries, so storyButton and storyText need at
            // least 21 elements.
            for(int i = 0; i <21; i++)
            {
                storyButton[i].interactable = true;
                storyText[i].SetActive(true);
            }
        }

        // 에피2 스토리 오픈
        if(PlayerPrefs.GetInt("Ep2End") == 1)
        {
            // Episode 2 unlocks every entry up to storyBoard.Length, which covers the episode 1
            // range again; storyButton and storyText must be at least as long as storyBoard.
            for(int i = 0; i< storyBoard.Length; i++)
            {
                storyButton[i].interactable = true;
                storyText[i].SetActive(true);
            }
        }
    }

    public void StoryBoardOpen(int Num)
    {
        for(int i = 0; i < titles.Length; i++)
        {
            titles[i].SetActive(false);
        }
        // Num indexes storyBoard. Other boards are left as they are, which is why StoryBoardClose
        // hides every board.
        storyBoard[Num].SetActive(true);
    }

    public void StoryBoardClose()
    {
        for(int i = 0; i< storyBoard.Length; i++)
        {
            storyBoard[i].SetActive(false);
        }
        for(int i = 0; i < titles.Length; i++)
        {
            titles[i].SetActive(true);
        }
    }




}
