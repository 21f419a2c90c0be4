/*
 * Marks an object with a canTeleport flag, true by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Teleportable : MonoBehaviour {
    public bool canTeleport = true;

}
