/*
 * On enable, looks up the player and pet spawners by name and, when an object named Leader (0)
 * exists, asks them to spawn the selected characters and the pet.
 */
using UnityEngine;

public class StartArmy : MonoBehaviour {
    private SpawnPlayers spPlayer;
    private SpawnPets spPets;

    void OnEnable() {
        spPlayer = GameObject.Find("SpawnPlayers").GetComponent<SpawnPlayers>();
        spPets = GameObject.Find("spawnPets").GetComponent<SpawnPets>();

        // Without Leader (0) in the scene, nothing is spawned.
        if (GameObject.Find("Leader (0)")) {
            spPlayer.SelectedCharacter();
            spPets.SelectedPetLobby();
            spPlayer.SelectedCharacter();

        }
    }
}
