/*
 * Launches a worn hat and keeps it lethal while it moves fast. throwMe removes the hat from the
 * head through HatPickupLogic, records the thrower, puts the hat on a per-player lethal layer,
 * sets its velocity from the input and the thrower's motion, and turns on its trail. Update runs
 * each frame and, once a lethal hat drops below the minimum speed, makes it harmless, returns it
 * to the common hats layer and clears pickedUp so players can collect it.
 */
using UnityEngine;

public class HatThrowLogic : MonoBehaviour
{
    Rigidbody2D _rb;
    HatPickupLogic pickupLogic;
    TrailManager mytrailManager;
    public bool isLethal;
    static int LETHAL_HATS_LAYER = 19;
    static int HATS_LAYER = 9;
    /// <summary>
    /// Multiplies the thrower's input; a throw with no input uses it alone as the horizontal speed.
    /// </summary>
    private float throwForce = 50f;
    float minimumLethalSpeed = 5f;
    Teleportable teleportable;
    private float secondsHatIsLethalWhenThrown;

    public CustomPlatformerCharacter2D lastPlayerWhoThrewMe;

    // Start is called before the first frame update
    void Start()
    {
        _rb = gameObject.GetComponent<Rigidbody2D>();
        pickupLogic = gameObject.GetComponent<HatPickupLogic>();
        mytrailManager = gameObject.GetComponent<TrailManager>();
        teleportable = gameObject.GetComponent<Teleportable>();
    }

    void Update()
    {
        // Remove if getting too slow
        if (isLethal)
        {
            // Below 5 units per second the hat stops counting hits; clearing pickedUp here is what
            // lets it be collected again.
            if(_rb.velocity.magnitude < minimumLethalSpeed)
            {
                isLethal = false;
                _rb.gameObject.layer = HATS_LAYER;
                pickupLogic.pickedUp = false;
                mytrailManager.myTrail.enabled = false;
            }
        }
    }

    public void throwMe(float hForce, float vForce, CustomPlatformerCharacter2D playerWhoThrewMe)
    {
        pickupLogic.removeHatFromHead();
        lastPlayerWhoThrewMe = playerWhoThrewMe;

        // Each thrower gets a separate layer: player 1 uses 19 and player 4 uses 22.
        _rb.gameObject.layer = LETHAL_HATS_LAYER + (playerWhoThrewMe.myInputManager.playerNumber - 1);
        float playerSpeedNow = playerWhoThrewMe.gameObject.GetComponent<Rigidbody2D>().velocity.x;
        float playerFallSpeedNow = playerWhoThrewMe.gameObject.GetComponent<Rigidbody2D>().velocity.y;
        float dir = playerWhoThrewMe.playerDir;
        // With no input the hat flies straight ahead: facing 1, thrower velocity (3, -2) gives
        // (53, -2).
        if (hForce == 0 && vForce == 0)
        {
            _rb.velocity = new Vector2((throwForce * dir) + playerSpeedNow, playerFallSpeedNow);
        } else
        {
            // Vertical input is negated: hForce 0.5 and vForce -1 give (25, 50) plus the thrower's
            // velocity.
            _rb.velocity = new Vector2((hForce * throwForce) + playerSpeedNow, (-vForce * throwForce) + playerFallSpeedNow);
        }
        // A throw starts far above minimumLethalSpeed, so Update keeps the hat lethal until it
        // slows.
        isLethal = true;
        mytrailManager.myTrail.enabled = true;
        teleportable.canTeleport = true;
    }
}
