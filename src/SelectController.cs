/*
 * Drives a selection screen for characters, or for girls or relics when those flags are set. On
 * enable it collects the child objects as models, restores the saved index, shows that model and
 * moves the selectPlace marker under the matching selectParant slot. It then marks locked entries
 * from PlayerPrefs unlock flags. The chosen index is written back to PlayerPrefs by SaveSeletion,
 * which is called from outside.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectController : MonoBehaviour
{
    LevelControl levelControl;

    List<GameObject> models;
    public GameObject selectPlace;
    /// <summary>
    /// Indexed by the same value as models, so slot i must belong to model i.
    /// </summary>
    public Transform[] selectParant;
    public GameObject[] NotSelect;
    public Button[] lockButton;
    public int catPoint;
    public bool girls;
    public bool relics;
    public Text[] CharLevel;
    public GameObject[] selectedChar;

    void OnEnable()
    {
        // The point count is loaded here but nothing in this script changes it.
        catPoint = PlayerPrefs.GetInt("CatPoint");
        levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        models = new List< GameObject>();
        // Every direct child becomes a model in hierarchy order, and every model is hidden before
        // one is shown.
        foreach (Transform model in transform)
        {
            models.Add(model.gameObject);
            model.gameObject.SetActive(false);
        }
        // LoadSeletion must run before Select so seletionIndex already holds the saved value when
        // Select shows it.
        LoadSeletion();
        Select(seletionIndex);
        UnlockCheck();
    }
    public void UnlockCheck() {

        if (!girls && !relics)
        {

            // The three saved leader slots are used as indices into selectedChar to mark chosen
            // characters; an unset key reads 0, so entry 0 is shown.
            selectedChar[PlayerPrefs.GetInt("ArmyLeader01")].SetActive(true);
            selectedChar[PlayerPrefs.GetInt("ArmyLeader02")].SetActive(true);
            selectedChar[PlayerPrefs.GetInt("ArmyLeader03")].SetActive(true);

            #region 캐릭터레벨
            // Runs for i from 1 to 8, so CharLevel[0] is never written and CharLevel needs at
            // least 9 entries. A stored level of 0 or 1, including an unset key, displays as Lv1.
            for (int i = 1; i < 9; i++) {
                if (PlayerPrefs.GetInt("CharLevel_" + i) <= 1) {
                    CharLevel[i].text = "Lv" + 1;
                }
                else
                {
                    CharLevel[i].text = "Lv" + PlayerPrefs.GetInt("CharLevel_" + i);
                }
            }
            #endregion

            for (int i = 0; i < NotSelect.Length; i++)
            {
                // A flag of 1 hides the lock overlay and enables its button, and 0 does the
                // reverse; any other value leaves both unchanged.
                if (PlayerPrefs.GetInt("UnlockCat" + i) == 1)
                {
                    NotSelect[i].SetActive(false);
                    lockButton[i].interactable = true;
                }
                if (PlayerPrefs.GetInt("UnlockCat" + i) == 0)
                {
                    NotSelect[i].SetActive(true);
                    lockButton[i].interactable = false;
                }

            }
        }
        // This branch and the relics branch only toggle overlays and leave lockButton alone. If
        // both flags are set, both loops run and the relics flags decide the final state.
        if (girls)
        {
            for (int i = 0; i < NotSelect.Length; i++)
            {
                if (PlayerPrefs.GetInt("UnlockGirl" + i) == 1)
                {
                    NotSelect[i].SetActive(false);
                }
                if (PlayerPrefs.GetInt("UnlockGirl" + i) == 0)
                {
                    NotSelect[i].SetActive(true);
                }
            }
        }
        if(relics)
        {
            for (int i = 0; i < NotSelect.Length; i++)
            {
                if (PlayerPrefs.GetInt("UnlockRelics" + i) == 1)
                {
                    NotSelect[i].SetActive(false);
                }
                if (PlayerPrefs.GetInt("UnlockRelics" + i) == 0)
                {
                    NotSelect[i].SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Current selection. It is overwritten from PlayerPrefs on every enable, so a value set in the
    /// Inspector does not last.
    /// </summary>
    public int seletionIndex = 0;
    public void Select(int index)
    {
        // index must be within models; an out-of-range value throws after seletionIndex has
        // already been overwritten.
        seletionIndex = index;
        models[index].SetActive(true);

        for (int i = 0; i < models.Count; i++)
        {
            // Equivalent to index != i, so every model except the chosen one is hidden.
            if (index > i || index < i)
            {
                models[i].SetActive(false);
            }
        }

        SelectPlace();
       
    }

    public void LoadSeletion()
    {
        if (girls)
        {
            // Girls mode reads its own key, so the girl choice and the character choice are stored
            // independently; relics mode shares the character key.
            seletionIndex = PlayerPrefs.GetInt("seletionIndexGirl");
        }
        else
        {
            seletionIndex = PlayerPrefs.GetInt("seletionIndex");
        }

        SelectPlace();
    }
    public void SaveSeletion()
    {
        if (girls)
        {
            PlayerPrefs.SetInt("seletionIndexGirl", seletionIndex);
        }
        else
        {
            PlayerPrefs.SetInt("seletionIndex", seletionIndex);
        }

    }

    public void SelectPlace()
    {
        // The marker is reparented to the slot and its local position and scale are reset, so it
        // sits on the slot's origin at unit scale.
        selectPlace.transform.SetParent(selectParant[seletionIndex]);
        selectPlace.transform.localPosition = Vector3.zero;
        selectPlace.transform.localScale = new Vector3(1, 1, 1);
    }

    public void AddCatPoint()
    {
    }

}
