/*
 * Door component exposing a GameManager reference that Unity serializes for Inspector assignment.
 */
using UnityEngine;


public class Door : MonoBehaviour {
    public GameManager gameManager;

    void Start() {
      
    }

    void Update() {
        
    }
}
