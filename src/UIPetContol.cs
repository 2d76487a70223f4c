/*
 * Drives one pet's card on the pet screen: whether the pet is unlocked, whether it sits in a team
 * slot, and buying it with gold. OnEnable looks up the shared lobby objects by name each time the
 * card is shown, so those objects must already exist in the scene. It then syncs the buttons to
 * the UnlockPet key for this ID. The team is stored as three PlayerPrefs keys, ArmyPet01 to
 * ArmyPet03, each holding a pet ID, and spPets.petNum chooses which slot a selection overwrites.
 * selectController_Pet.selectedPet is indexed by pet ID and holds the marker for each chosen pet.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIPetContol : MonoBehaviour
{
    LevelControl levelControl;
    LobbyControl lobbyControl;
    DatabaseManager dbM;
    SpawnPets spPets;
    SelectController_Pet selectController_Pet;
    /// <summary>
    /// Identifies this pet. It forms the UnlockPet and petExp keys, is written into team slots and
    /// indexes selectedPet.
    /// </summary>
    public int ID;
    public GameObject UnlockEffect;
    public Transform UnlockEffectPlace;
    public GameObject UnlockButton;
    public Button Select;
    public int unlock;
    public GameObject NotSelect;
    public GameObject petBonus;

    void OnEnable()
    {
        dbM = GameObject.Find("DatabaseManager").GetComponent<DatabaseManager>();
        levelControl = GameObject.Find("LevelControl").GetComponent<LevelControl>();
        spPets = GameObject.Find("spawnPets").GetComponent<SpawnPets>();
        selectController_Pet = GameObject.Find("Pets").GetComponent<SelectController_Pet>();
        lobbyControl = GameObject.Find("LobbyControl").GetComponent<LobbyControl>();

        // A missing key reads as 0, so every pet starts locked.
        if(PlayerPrefs.GetInt("UnlockPet"+ID) == 1)
        {
            Select.interactable = true;
            UnlockButton.SetActive(false);
        }

        if(PlayerPrefs.GetInt("UnlockPet"+ID) == 0)
        {
            Select.interactable = false;
            UnlockButton.SetActive(true);
        }

        SeletedPet();
    }
    
    public void GSelectPet()
    {
        // Before the slot is overwritten, the marker of the pet currently in it is hidden. A slot
        // that was never written reads 0, so in that case pet 0's marker is the one hidden.
        if(spPets.petNum == 0)
        {
            selectController_Pet.selectedPet[PlayerPrefs.GetInt("ArmyPet01")].SetActive(false);
            PlayerPrefs.SetInt("ArmyPet01", ID);
            
        }
        if(spPets.petNum == 1)
        {
            selectController_Pet.selectedPet[PlayerPrefs.GetInt("ArmyPet02")].SetActive(false);
            PlayerPrefs.SetInt("ArmyPet02", ID);
           
        }
        if(spPets.petNum == 2)
        {
            selectController_Pet.selectedPet[PlayerPrefs.GetInt("ArmyPet03")].SetActive(false);
            PlayerPrefs.SetInt("ArmyPet03", ID);
        }   
        // Refreshes this card's marker and button before spPets.SelectedPetLobby runs with the new
        // keys.
        SeletedPet();
        spPets.SelectedPetLobby();
    }
    
    void SeletedPet()
    {
        // A pet already in any slot can't be picked again from this card, so one ID never fills
        // two slots through it.
        if(PlayerPrefs.GetInt("ArmyPet01") == ID || PlayerPrefs.GetInt("ArmyPet02") == ID || PlayerPrefs.GetInt("ArmyPet03") == ID )
        {
            Select.interactable = false;

            selectController_Pet.selectedPet[ID].SetActive(true);
        }
        else
        {
            Select.interactable = PlayerPrefs.GetInt("UnlockPet"+ID) == 1;

            selectController_Pet.selectedPet[ID].SetActive(false);
        }
    }
    public void ClosedPetBonus()
    {
        // Writes 1000 into this pet's petExp key rather than adding to it, so closing the panel
        // twice gives the same value.
        PlayerPrefs.SetInt("petExp"+ ID, 1000);
        dbM.User_SaveGoods();
        petBonus.SetActive(false);
        
    }

    IEnumerator WhiteAction()
    {       
        // Spawns the unlock effect under its anchor so it follows the card, scaled to 1.2 on x and
        // y. The effect is removed after two seconds.
        GameObject ueffect = Instantiate(UnlockEffect,UnlockEffectPlace.transform.position, UnlockEffectPlace.transform.rotation);
        ueffect.transform.SetParent(UnlockEffectPlace);
        ueffect.transform.localScale = new Vector3(1.2f, 1.2f, 1f);

        yield return new WaitForSeconds(2f);

        Destroy(ueffect);
    }

        public void UnlockUseGold(int price)
    {
        // The two checks are exclusive because the first one doesn't change gold. For example,
        // with 500 gold and a price of 800 the Notgold panel opens; with 1000 gold the price is
        // deducted, leaving 200.
        if(dbM.maxGold < price)
        {
            lobbyControl.Notgold.SetActive(true);
        }

        if(dbM.maxGold >= price)
        {
        // Gold is deducted and saved first. The unlock itself persists through the PlayerPrefs
        // key, not through User_SaveGoods.
        dbM.maxGold -= price;
        dbM.User_SaveGoods();
        UnlockButton.SetActive(false);
        Select.interactable = true;
        NotSelect.SetActive(false);

        PlayerPrefs.SetInt("UnlockPet"+ID, 1);
        StartCoroutine(WhiteAction()); 

        lobbyControl.Notgold.SetActive(false);
        }

    }

}
