/*
 * Lets up to four players move a shared highlight through a list of SelectionButton entries and
 * change the highlighted entry's state, using numbered input axes and buttons read through
 * CrossPlatformInput. Start picks the first button and sizes the per-player latch lists, so it
 * must run before HandleButtonInput. HandleButtonInput polls each player once per call, records
 * Start, Select, A and B presses into fields that derived menus can read, and turns stick pushes
 * into single steps. Vertical steps go through changeMenuSelection, which wraps the index and
 * keeps exactly one button flagged selected. Horizontal steps go to the selected button's
 * changeState.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

// I recommend creating a base menu script per menu.  You can have base script handle common functionality.
public class BasicMenu : MonoBehaviour
{
	public string nextScene;
	public string prevScrene;
    public GameObject backText;

	/// <summary>
	/// These four flags hold only the result of the latest HandleButtonInput call; each is true if
	/// any player pressed that button on this frame.
	/// </summary>
	protected bool start;
	protected bool select;
	protected bool b;
	protected bool a;

    /// <summary>
    /// One latch per player, so a stick held past the threshold gives only one step until it
    /// returns near the centre.
    /// </summary>
    private List<bool> verticalPressed;
    private List<bool> horizontalPressed;

    public List<SelectionButton> allMenuButtons;

    private SelectionButton currentlySelectedMenuValue;
    /// <summary>
    /// Starts at 0, matching the button that Start marks as selected.
    /// </summary>
    private int selectedButtonIndex;

    /// <summary>
    /// The latch lists are sized from this in Start, so it must be set before Start runs; raising
    /// it afterwards would index past their end.
    /// </summary>
    protected int maxNumberOfPlayers = 4;

    // Use this for initialization
    protected virtual void Start ()
    {
		// With an empty list nothing is selected and horizontal input is ignored, since
		// currentlySelectedMenuValue stays null.
		if(allMenuButtons.Count > 0)
        {
            currentlySelectedMenuValue = allMenuButtons[0];
            currentlySelectedMenuValue.selected = true;
        }

        verticalPressed = new List<bool>();
        horizontalPressed = new List<bool>();
        for (int i = 0; i < maxNumberOfPlayers; i++)
        {
            verticalPressed.Add(false);
            horizontalPressed.Add(false);
        }
    }

    protected virtual void HandleButtonInput()
    {
        // Cleared first so a press counts for this call only; any one of the players can set a
        // flag.
        start = false;
        select = false;
        a = false;
        b = false;

        for(int i = 0; i < maxNumberOfPlayers; i++)
        {

            // Input names are 1-based: player index 0 reads "Start1", index 3 reads "Start4".
            if (CrossPlatformInput.GetButtonDown("Start" + (i + 1)))
            {
                start = true;
            }

            if (CrossPlatformInput.GetButtonDown("Select" + (i + 1)))
            {
                select = true;
            }

            if (CrossPlatformInput.GetButtonDown("Jump" + (i + 1)))
            {
                a = true;
            }

            if (CrossPlatformInput.GetButtonDown("Punch" + (i + 1)))
            {
                b = true;
            }

            float vertInput = CrossPlatformInput.GetAxis("Vertical" + (i + 1));

            // A step fires only on the frame the axis first passes 0.5 in either direction; a
            // value of exactly 0.5 changes neither branch, so the latch keeps its state.
            if (Mathf.Abs(vertInput) > 0.5 && !verticalPressed[i])
            {
                verticalPressed[i] = true;
                changeMenuSelection(vertInput);
            }
            else if(Mathf.Abs(vertInput) < 0.5 && verticalPressed[i])
            {
                verticalPressed[i] = false;
            }

            float horInput = CrossPlatformInput.GetAxis("Horizontal" + (i + 1));

            if (Mathf.Abs(horInput) > 0.5 && !horizontalPressed[i])
            {
                horizontalPressed[i] = true;
                if(currentlySelectedMenuValue != null)
                {
                    // The raw axis value is passed on, so the button sees its sign as the
                    // direction.
                    currentlySelectedMenuValue.changeState(horInput);
                }
            }
            else if(Mathf.Abs(horInput) < 0.5 && horizontalPressed[i])
            {
                horizontalPressed[i] = false;
            }
        }
    }

    private void changeMenuSelection(float verticalInput)
    {
        // Positive input moves to the next index with wrap-around: with 3 buttons, index 2 goes to
        // 3 and then back to 0; negative input takes index 0 to -1 and then to 2.
        if(verticalInput > 0)
        {
            selectedButtonIndex++;

            if (selectedButtonIndex == allMenuButtons.Count)
            {
                selectedButtonIndex = 0;
            }
        } else
        {
            selectedButtonIndex--;

            if(selectedButtonIndex == -1)
            {
                selectedButtonIndex = allMenuButtons.Count - 1;
            }
        }

        // Every button's flag is rewritten so only the new index stays selected.
        for (int i = 0; i < allMenuButtons.Count; i++)
        {
            allMenuButtons[i].selected = (i == selectedButtonIndex);
        }

        currentlySelectedMenuValue = allMenuButtons[selectedButtonIndex];
        currentlySelectedMenuValue.selected = true;
    }

    public virtual void lockInSelections()
    {

    }
}
