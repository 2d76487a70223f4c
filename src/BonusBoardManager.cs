/*
 * Shows the bonus board's progress. UnLockBonus in PlayerPrefs counts the opened boxes, and
 * CheckBox turns on each box's Can, Nomal or pressed object to match. The first box also needs at
 * least two treasure keys from DatabaseManager before it can be pressed. Both managers are found
 * by object name each time the board is enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BonusBoardManager : MonoBehaviour
{
    private LevelControl levelControl;

    private DatabaseManager dbM;

    /// <summary>
    /// Parallel arrays with one entry per box; Can and Nomal must be at least as long as pressed,
    /// which bounds the loop.
    /// </summary>
    public GameObject[] Can;
    public GameObject[] Nomal;
    public GameObject[] pressed;

    private int buttonNum;

    private GameObject milk;

    private void OnEnable()
    {
        levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();


        // A negative saved count is reset to 0 before the boxes are drawn.
        if (PlayerPrefs.GetInt("UnLockBonus") <= 0)
        {
            PlayerPrefs.SetInt("UnLockBonus", 0);
        }


        CheckBox();
    }

    //눌러야하는 박스 확인 함수
    public void CheckBox()
    {
        // With no boxes opened and fewer than two keys, box 0 is left as set in the scene.
        if (PlayerPrefs.GetInt("UnLockBonus") == 0 && dbM.treasureKey >= 2)
        {
            Can[0].SetActive(true);
            Nomal[0].SetActive(false);

        }

        if (PlayerPrefs.GetInt("UnLockBonus") > 0)
        {
            Nomal[0].SetActive(false);
            Can[0].SetActive(false);
            pressed[0].SetActive(true);
        }

        // Example: UnLockBonus 2 shows boxes 0 and 1 pressed, box 2 pressable, and boxes 3 onward
        // normal.
        for (int i = 1; i < pressed.Length; i++)
        {
            if (PlayerPrefs.GetInt("UnLockBonus") == i)
            {
                Can[i].SetActive(true);
                Nomal[i].SetActive(false);
            }

            if (PlayerPrefs.GetInt("UnLockBonus") > i)
            {
                Nomal[i].SetActive(false);
                Can[i].SetActive(false);
                pressed[i].SetActive(true);
            }

            if (PlayerPrefs.GetInt("UnLockBonus") < i)
            {
                Can[i].SetActive(false);
                Nomal[i].SetActive(true);
            }
        }


    }

    //이어서 하기 위해 숫자를 체크해주는 함수
    public void UnlockDungeon(int num)
    {
        // Writes a separate UnlockDungeon key; UnLockBonus is not changed here.
        PlayerPrefs.SetInt("UnlockDungeon", num);
    }

    //카메라 위치를 옮겨주는 함수
    public void CameraMove(GameObject target)
    {
        // Finds the first object tagged Milk, parents it to target and puts it at target's
        // position, since moving from a point toward itself returns that point.
        milk = GameObject.FindGameObjectWithTag("Milk");
        milk.transform.SetParent(target.transform);
        milk.transform.position = Vector3.MoveTowards(target.transform.position, target.transform.position, 100);
    }
}
