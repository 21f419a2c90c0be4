/*
 * Keeps the parent CustomPlatformerCharacter2D's clinging flag in step with this trigger, setting
 * it on entering and clearing it on leaving a collider on FLOOR_LAYER.
 */
using UnityEngine;

public class Clinging : MonoBehaviour {
    private CustomPlatformerCharacter2D playerController;
    private int FLOOR_LAYER=10;
    void Start()
    {
        playerController = gameObject.GetComponentInParent<CustomPlatformerCharacter2D>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.layer == FLOOR_LAYER) {
            playerController.clinging = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.layer == FLOOR_LAYER) {
            playerController.clinging = false;
        }
    }
}
