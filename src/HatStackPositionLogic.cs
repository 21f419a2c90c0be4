/*
 * Places a hat on a player's stack and makes higher hats sway. addToPlayersStack appends the hat
 * to the player's list, parents it to the player or to the hat below, places it on top and adds
 * its height to the stack total. setHatPosition moves the base hat exactly to a given point, while
 * higher hats are held within a small box around that point and pulled back toward it on each
 * call.
 */
using UnityEngine;

public class HatStackPositionLogic : MonoBehaviour
{
    private const float X_WIGGLE_ROOM = 0.3f;
    private const float Y_WIGGLE_ROOM = 0.3f;
    private const float DRIFT_SPEED = 100f;
    private const float X_SPRING_BACK_SPEED = 5f;
    private const float Y_SPRING_BACK_SPEED = 2f;

    /// <summary>
    /// Added to the wearer's hatStackHeight and used to place the next hat above this one.
    /// </summary>
    public float hatHeight;
    public int myIndexInStack;
    SpriteRenderer sprite;
    /// <summary>
    /// Where this hat was put by the previous setHatPosition call; it is (0,0) until the first
    /// call.
    /// </summary>
    Vector2 lastPosition;

    public HatThrowLogic throwLogic;

    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        throwLogic = gameObject.GetComponent<HatThrowLogic>();
    }

    void Update()
    {
        
    }

    public void addToPlayersStack(CustomPlatformerCharacter2D targetPlayer)
    {
        targetPlayer.hats.Add(this);

        // The index must be set before the next hat is added, since that hat reads this one from
        // the list.
        myIndexInStack = targetPlayer.hats.Count - 1;
        float xPos;
        float yPos;


        // Sorting order equals stack size, so each new hat draws above those below it.
        sprite.sortingOrder = targetPlayer.hats.Count;

        if (targetPlayer.hats.Count == 1)
        {
            // The first hat is parented to the player and placed at ceilingCheck; later hats are
            // parented to the hat below, so moving one hat moves those above it.
            transform.parent = targetPlayer.gameObject.transform;
            xPos = targetPlayer.ceilingCheck.transform.position.x;
            yPos = targetPlayer.ceilingCheck.transform.position.y;
        }
        else
        {
            HatStackPositionLogic top = targetPlayer.hats[targetPlayer.hats.Count - 2];
            transform.parent = top.transform;
            xPos = top.transform.position.x;
            // Stacks upward from the hat below: if that hat sits at y 2.0 with hatHeight 0.4, this
            // one goes at y 2.4.
            yPos = top.transform.position.y + top.hatHeight;
        }

        transform.position = new Vector2(xPos,yPos);
        transform.rotation = Quaternion.identity;

        targetPlayer.hatStackHeight += hatHeight;
    }

    public void setHatPosition(Vector2 noMovementPosition)
    {
        if (myIndexInStack > 0)
        {
            // Worked x example: target 1.0 and lastPosition 1.5 clamps to 1.3; if the hat is now
            // at 1.3, adding (1.0 - 1.3) / 5 gives 1.24.
            float xPosition = Mathf.Clamp(lastPosition.x, noMovementPosition.x - X_WIGGLE_ROOM, noMovementPosition.x + X_WIGGLE_ROOM);
            float yPosition = Mathf.Clamp(lastPosition.y, noMovementPosition.y - Y_WIGGLE_ROOM, noMovementPosition.y + Y_WIGGLE_ROOM);
            xPosition += (noMovementPosition.x - transform.position.x) / X_SPRING_BACK_SPEED;
            // Y is pulled back with a divisor of 2, so vertical sway settles faster than
            // horizontal.
            yPosition += (noMovementPosition.y - transform.position.y) / Y_SPRING_BACK_SPEED;
            transform.position = new Vector2(xPosition, yPosition);

            lastPosition = transform.position;
        } else
        {
            // The base hat, and any hat with index 0 or less, snaps exactly to the target point.
            transform.position = noMovementPosition;
        }
        
    }
}
