/*
 * Handles a hat's physics and ownership as it is picked up, worn in a stack, thrown and dropped.
 * Start caches sibling components, records the spawn position and registers the hat with the
 * GameController found by name. A collision with a free hat puts it on that player's head through
 * HatStackPositionLogic, and a lethal thrown hat hitting another player makes that player drop
 * their hats and counts a hit for the thrower. removeHatFromHead turns a worn hat back into a free
 * physics body; pickedUp stays true until HatThrowLogic clears it when the hat slows down, or
 * WaitForPickup clears it after a toss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HatPickupLogic : MonoBehaviour
{
    GameController gameController;
    Rigidbody2D rb;
    static int HATS_LAYER = 9;
    bool _pickedUp;
    /// <summary>
    /// Also means "not collectable": it stays true while a thrown hat is in flight, so collisions
    /// then go to the damage branch instead of pickup.
    /// </summary>
    public bool pickedUp { get => _pickedUp; set{ _pickedUp = value; } }
    HatThrowLogic throwLogic;
    public HatStackPositionLogic hatStackPositionLogic; // Not happy with this dependency...feels smelly. Oh well!
    TrailManager trailManager;
    Teleportable teleportable;

    public CustomPlatformerCharacter2D myCurrentOwner;
    float startingXPos;
    float startingYPos;

    int collisionReenableSeconds = 1;

    void Start()
    {
        rb = gameObject.GetComponent<Rigidbody2D>();
        _pickedUp = false;
        GameObject go = GameObject.Find("GameController");
        gameController = go.GetComponent<GameController>();
        throwLogic = gameObject.GetComponent<HatThrowLogic>();
        hatStackPositionLogic = gameObject.GetComponent<HatStackPositionLogic>();
        teleportable = gameObject.GetComponent<Teleportable>();
        // The spawn point used later by resetToStartingPosition.
        startingXPos = GetComponent<Rigidbody2D>().transform.position.x;
        startingYPos = GetComponent<Rigidbody2D>().transform.position.y;
        gameController.allHatsInGame.Add(this);
        trailManager = gameObject.GetComponent<TrailManager>();
    }

    void getPickedUp(CustomPlatformerCharacter2D targetPlayer)
    {
        // A worn hat is kinematic with no gravity or velocity, so it follows its parent transform
        // instead of the physics engine.
        rb.isKinematic = true;
        rb.gravityScale = 0;
        rb.velocity = Vector2.zero;
        rb.angularVelocity = 0;
        // The hat moves to the wearer's own hats layer, and its collider becomes a trigger so it
        // can detect punches without pushing anything.
        gameObject.layer = targetPlayer.hatsLayerNumber;
        gameObject.GetComponent<Collider2D>().isTrigger = true;
        hatStackPositionLogic.addToPlayersStack(targetPlayer);
        _pickedUp = true;
        myCurrentOwner = targetPlayer;

        targetPlayer.playerAudio.playSound(targetPlayer.playerAudio.PickupHat);
        // Player numbers are 1-based and colour keys 0-based, so player 1 reads the colour stored
        // under index 0.
        trailManager.myTrail.material.color = InitialGameSetup.getColor(myCurrentOwner.myInputManager.playerNumber - 1);
        teleportable.canTeleport = false;
        gameController.UpdateGameState(GameEvents.HAT_PICKED_UP, targetPlayer.myInputManager.playerNumber);
    }

    void hitPlayerForDamage(Collision2D c, CustomPlatformerCharacter2D targetPlayer)
    {
        // The victim drops hats starting from stack index 0.
        targetPlayer.tossMyHats(0);
        targetPlayer.playerAudio.playSound(targetPlayer.playerAudio.PunchHit);
        rb.velocity = new Vector2(0, 0);
        // The count is raised before UpdateGameState so game modes read the updated number.
        throwLogic.lastPlayerWhoThrewMe.hitsLandedThisGame++;
        gameController.UpdateGameState(GameEvents.HAT_HIT_LANDED, throwLogic.lastPlayerWhoThrewMe.myInputManager.playerNumber);
        gameController.hitAnims.playHitAnim(throwLogic.lastPlayerWhoThrewMe.myInputManager.playerNumber - 1, gameObject.transform.position);
    }

    private void OnTriggerEnter2D(Collider2D c)
    {
        // This is to ensure hats are thrown even if someone parries it
        if (pickedUp)
        {
            GameObject otherObject = c.gameObject;
            Punching targetPunchScript = otherObject.GetComponent<Punching>();
            HatThrowLogic hatThrowComponent = otherObject.GetComponentInParent<HatThrowLogic>();

            if (targetPunchScript != null && myCurrentOwner != null)
            {
                // The hat's stack index is passed to the owner's tossMyHats.
                myCurrentOwner.tossMyHats(hatStackPositionLogic.myIndexInStack);
            }
            else if (hatThrowComponent != null && myCurrentOwner != null
                && hatThrowComponent.isLethal && hatThrowComponent.lastPlayerWhoThrewMe != myCurrentOwner)
            {
                // This will only ever be hit when 2 hats collide.
                myCurrentOwner.tossMyHats(hatStackPositionLogic.myIndexInStack);
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D c)
    {
        GameObject otherObject = c.gameObject;

        // Both lookups search parents, so hitting a child collider of a player or hat still finds
        // its component.
        CustomPlatformerCharacter2D targetPlayer = otherObject.GetComponentInParent<CustomPlatformerCharacter2D>();
        HatPickupLogic collidedHat = otherObject.GetComponentInParent<HatPickupLogic>();

        if (targetPlayer != null)
        {
            if (!_pickedUp)
            {
                getPickedUp(targetPlayer);
            } else if(throwLogic.isLethal && targetPlayer != throwLogic.lastPlayerWhoThrewMe)
            {
                hitPlayerForDamage(c, targetPlayer);
            }
        }

        // Striking a worn hat makes its owner toss hats from that hat's stack index.
        if (collidedHat != null && collidedHat.myCurrentOwner != null)
        {
            collidedHat.myCurrentOwner.tossMyHats(collidedHat.hatStackPositionLogic.myIndexInStack);
        }
    }

    public void removeHatFromHead()
    {
        // The collider is re-enabled and made solid, and the hat is unparented, so it becomes an
        // ordinary physics body again.
        gameObject.GetComponent<Collider2D>().enabled = true;
        gameObject.transform.parent = null;
        gameObject.GetComponent<Collider2D>().isTrigger = false;
        HatPickupLogic thisHat = gameObject.GetComponentInChildren<HatPickupLogic>();
        // -1 marks a hat that is in no stack.
        thisHat.hatStackPositionLogic.myIndexInStack = -1;
        thisHat.myCurrentOwner = null;

        rb.isKinematic = false;
        rb.gravityScale = 1;
        teleportable.canTeleport = true;
    }

    /// <summary>
    /// The hat stays unpickable for collisionReenableSeconds seconds.
    /// </summary>
    public IEnumerator WaitForPickup()
    {
        // Setting the layer back to HATS_LAYER after the wait replaces the layer that Toss sets;
        // this must run through StartCoroutine.
        yield return new WaitForSeconds(collisionReenableSeconds);
        gameObject.layer = HATS_LAYER;
        _pickedUp = false;
    }

    public void resetToStartingPosition()
    {
        // Velocity is zeroed as well so the hat does not keep moving from before; pickedUp is left
        // unchanged.
        GetComponent<Rigidbody2D>().transform.position = new Vector2(startingXPos, startingYPos);
        GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        teleportable.canTeleport = true;
    }
}
