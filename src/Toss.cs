/*
 * Knocks a hat off a head in a random upward direction and keeps it uncollectable for a moment.
 */
using UnityEngine;

public class Toss : MonoBehaviour
{
    Rigidbody2D _rb;
    static int CANT_GET_HATS_LAYER = 8;

    // Start is called before the first frame update
    void Start()
    {
        _rb = gameObject.GetComponent<Rigidbody2D>();
    }

    public void tossIt(float magnitude)
    {
        // The pickup component may sit on this object or a child; it detaches the hat before the
        // layer change and velocity are applied.
        HatPickupLogic pickupLogic = gameObject.GetComponentInChildren<HatPickupLogic>();
        pickupLogic.removeHatFromHead();
        // Layer 8 is kept only until WaitForPickup restores the hats layer and clears pickedUp.
        _rb.gameObject.layer = CANT_GET_HATS_LAYER;
        pickupLogic.StartCoroutine(pickupLogic.WaitForPickup());
        // X falls between -magnitude and magnitude, Y between 0 and magnitude: magnitude 10 with
        // Random.value 0.75 gives x = 5.
        _rb.velocity = new Vector2(((Random.value - 0.5f) * 2) * magnitude, (Random.value * magnitude));
    }
}
