/*
 * Pet selection screen. On enable it reads the saved pet index, collects the child models, shows
 * the saved pet, marks the three army pets and the locked pets, and moves the selectPlace marker
 * under the pet's slot. Select switches models only when given a different in-range index, and
 * SaveSeletion stores the choice.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SelectController_Pet : MonoBehaviour
{
    LevelControl levelControl;

    List<GameObject> models;
    public GameObject selectPlace;
    public GameObject[] NotSelect;
    public int petPoint = 0;

    public Transform[] selectParant;
    public GameObject[] selectedPet;

    void OnEnable()
    {
        // Loaded here and increased by AddPetPoint, which saves it back.
        petPoint = PlayerPrefs.GetInt("PetPoint");
        levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        seletionIndexPet = PlayerPrefs.GetInt("seletionIndexPet");
        // seletionIndexPet was just set to this same saved value, so the call returns at the
        // equality check and never touches models, which is still unbuilt on the first enable.
        Select(PlayerPrefs.GetInt("seletionIndexPet"));

        models = new List<GameObject>();
        foreach (Transform model in transform)
        {
            models.Add(model.gameObject);
            model.gameObject.SetActive(false);
        }
        // Shows the saved pet directly, because the Select call above returned early.
        models[seletionIndexPet].SetActive(true);
        UnlockCheck();
        LoadSeletion();

    }
    public void UnlockCheck()
    {

        // The saved army pet slots index selectedPet; an unset key reads 0, so entry 0 is shown.
        selectedPet[PlayerPrefs.GetInt("ArmyPet01")].SetActive(true);
        selectedPet[PlayerPrefs.GetInt("ArmyPet02")].SetActive(true);
        selectedPet[PlayerPrefs.GetInt("ArmyPet03")].SetActive(true);

        for (int i = 0; i < NotSelect.Length; i++)
        {
            // A flag of 1 hides the lock overlay and 0 shows it; any other value leaves it as it
            // was.
            if (PlayerPrefs.GetInt("UnlockPet" + i) == 1)
            {
                NotSelect[i].SetActive(false);
            }
            if (PlayerPrefs.GetInt("UnlockPet" + i) == 0)
            {
                NotSelect[i].SetActive(true);
            }

        }
    }

    public int seletionIndexPet = 0;
    public void Select(int index)
    {
        // Choosing the current pet again does nothing.
        if (index == seletionIndexPet)
        {
            return;
        }

        // Indices outside models are ignored rather than throwing.
        if (index < 0 || index >= models.Count)
        {
            return;
        }

        // The old model is hidden before the index changes, so exactly one model stays active.
        models[seletionIndexPet].SetActive(false);
        seletionIndexPet = index;
        models[seletionIndexPet].SetActive(true);

        SelectPlace();

    }

    public void LoadSeletion()
    {
        // Re-reads the saved index, so any unsaved Select made before this call is discarded.
        seletionIndexPet = PlayerPrefs.GetInt("seletionIndexPet");

        selectPlace.transform.SetParent(selectParant[seletionIndexPet].transform);
        selectPlace.transform.localPosition = Vector3.zero;
        selectPlace.transform.localScale = new Vector3(1, 1, 1);
    }



    public void SaveSeletion()
    {
        PlayerPrefs.SetInt("seletionIndexPet", seletionIndexPet);
    }

    public void SelectPlace()
    {
        selectPlace.transform.SetParent(selectParant[seletionIndexPet].transform);
        selectPlace.transform.position = Vector3.MoveTowards(selectParant[seletionIndexPet].transform.position, selectPlace.transform.position, 1f);
        // The marker ends at the slot's world position and is reset to unit local scale.
        selectPlace.transform.position = selectParant[seletionIndexPet].transform.position;
        selectPlace.transform.localScale = new Vector3(1, 1, 1);
    }

    public void AddPetPoint()
    {
        // The new total is saved right away under PetPoint.
        petPoint++;
        PlayerPrefs.SetInt("PetPoint", petPoint);
    }

}
