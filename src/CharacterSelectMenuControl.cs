/*
 * Runs the character-select screen for four player slots, each shown by a
 * CharacterSelectIdleViewer. Each frame Update picks a prompt from the joined and locked-in
 * counts, which are read from the viewers' prompt and beam objects, then HandleButtonInput
 * processes every player. Jump joins a slot and later locks in the shown character, Punch steps
 * back from locked-in to choosing to left, and horizontal input browses characters. Once at least
 * two players have joined and all are locked in, Start writes each slot's choice to PlayerPrefs
 * and loads the next scene; Punch with nobody joined loads the previous scene.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

// I recommend creating a base menu script per menu.  You can have base script handle common functionality.
public class CharacterSelectMenuControl : MonoBehaviour
{
    public List<CharacterSelectIdleViewer> characterViewers;
    public TextMeshPro promptText;
    public string nextScene;
    public string prevScene;
    public GameObject backText;
    /// <summary>
    /// One entry per slot: 0 means no character locked in, otherwise the chosen character's index
    /// plus 1.
    /// </summary>
    List<int> selectedValues;

    /// <summary>
    /// These latches turn held buttons, read with GetButton, into single actions per press.
    /// </summary>
    List<bool> advancePressed;
    List<bool> backUpPressed;
    List<bool> horizontalPressed;

    const string NEED_MORE_PLAYERS_PROMPT = "At least two players must join";
    const string LOCK_IN_SELECTIONS_PROMPT = "Press 'A' to lock in selections";
    const string START_TO_CONTINUE_PROMPT = "Press 'Start' to continue";

    bool start;
    int maxNumberOfPlayers = 4;
    // Use this for initialization
    void Start()
    {
        advancePressed = new List<bool>();
        backUpPressed = new List<bool>();
        horizontalPressed = new List<bool>();
        selectedValues = new List<int>();
        promptText.text = NEED_MORE_PLAYERS_PROMPT;

        // characterViewers must hold at least maxNumberOfPlayers entries; every slot starts hidden
        // behind its join prompt.
        for (int i = 0; i < maxNumberOfPlayers; i++)
        {
            advancePressed.Add(false);
            backUpPressed.Add(false);
            horizontalPressed.Add(false);
            selectedValues.Add(0);
            characterViewers[i].TogglePlayer(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.activeSelf)
        {
            backText.SetActive(numOfPlayersJoined() == 0);
            // The checks run in order: with fewer than 2 joined the need-more prompt wins; with 3
            // joined and 2 locked the lock-in prompt shows; if none matches, the previous text is
            // kept.
            if (numOfPlayersJoined() < 2)
            {
                promptText.text = NEED_MORE_PLAYERS_PROMPT;

            }
            else if (numOfPlayersLockedIn() < numOfPlayersJoined())
            {
                promptText.text = LOCK_IN_SELECTIONS_PROMPT;
            }
            else if (allPlayersLockedIn())
            {
                promptText.text = START_TO_CONTINUE_PROMPT;
            }


            HandleButtonInput();
        }
    }

    public void TurnOnMenu()
    {
        gameObject.SetActive(true);
    }

    int numOfPlayersJoined()
    {
        int numOfPlayersJoined = 0;

        for (int i = 0; i < maxNumberOfPlayers; i++)
        {
            if (!characterViewers[i].pressToJoin.activeInHierarchy)
            {
                numOfPlayersJoined++;
            }
        }

        return numOfPlayersJoined;
    }

    int numOfPlayersLockedIn()
    {
        int numOfPlayersLockedIn = 0;

        for (int i = 0; i < maxNumberOfPlayers; i++)
        {
            if (characterViewers[i].characterSelectBeam.activeInHierarchy)
            {
                numOfPlayersLockedIn++;
            }
        }

        return numOfPlayersLockedIn;
    }

    bool allPlayersLockedIn()
    {
        // True only when locked equals joined and that count is at least 2: 3 and 3 gives
        // Max(2,3)=3, true; 1 and 1 gives Max(2,1)=2, which is not 1, so false; 0 and 0 is false
        // too.
        return Mathf.Max(2, numOfPlayersLockedIn()) == numOfPlayersJoined() && numOfPlayersJoined() == numOfPlayersLockedIn();
    }

    void lockInSelections()
    {
        for (int i = 0; i < maxNumberOfPlayers; i++)
        {
            // Keys are 0-based, "playerCharacter0" to "playerCharacter3", and slots that never
            // locked in store 0.
            PlayerPrefs.SetInt("playerCharacter" + i.ToString(), selectedValues[i]);
        }
    }

    void HandleButtonInput()
    {
        start = false;

        for (int i = 0; i < maxNumberOfPlayers; i++)
        {
            if (CrossPlatformInput.GetButtonDown("Start" + (i + 1)))
            {
                if(allPlayersLockedIn())
                    {
                        lockInSelections();
                        SceneManager.LoadScene(nextScene);
                        gameObject.SetActive(false);
                    }
            }

            float horInput = CrossPlatformInput.GetAxis("Horizontal" + (i + 1));
            // GetButton reports a held button, not only the first frame, so the latch lists stop
            // one press from repeating.
            bool jumpPressed = CrossPlatformInput.GetButton("Jump" + (i + 1));
            bool punchPressed = CrossPlatformInput.GetButton("Punch" + (i + 1));

            // Joining uses the container state; advancePressed is set so the same held Jump does
            // not also lock in on the next frame.
            if (!characterViewers[i].characterContainer.activeSelf && jumpPressed)
            {
                characterViewers[i].TogglePlayer(true);
                advancePressed[i] = true;
            }
            else
            {
                if (punchPressed && !backUpPressed[i])
                {
                    // With nobody joined, Punch leaves the screen for prevScene.
                    if (numOfPlayersJoined() == 0)
                    {
                        SceneManager.LoadScene(prevScene);
                        gameObject.SetActive(false);
                    }

                    // Punch undoes one step: a locked-in slot returns to choosing and its stored
                    // value goes back to 0; a choosing slot leaves and shows the join prompt
                    // again.
                    if (characterViewers[i].characterSelectBeam.activeSelf)
                    {
                        characterViewers[i].ToggleLockInSelection(false);
                        selectedValues[i] = 0;
                    }
                    else
                    {
                        characterViewers[i].TogglePlayer(false);
                    }
                    backUpPressed[i] = true;
                    
                }
                else if (jumpPressed && !advancePressed[i])
                {
                    characterViewers[i].ToggleLockInSelection(true);
                    // Stored as index plus 1 so that 0 can mean no selection: character index 2 is
                    // saved as 3.
                    selectedValues[i] = characterViewers[i].activeChacterIndex + 1;
                }
                else if (Mathf.Abs(horInput) > 0.5 && !horizontalPressed[i] && !characterViewers[i].characterSelectBeam.activeSelf)
                {
                    horizontalPressed[i] = true;
                    if (horInput > 0)
                    {
                        characterViewers[i].IncrementActiveCharacterIndex(1);
                    }
                    else
                    {
                        characterViewers[i].IncrementActiveCharacterIndex(-1);
                    }
                }


                // Latches are released here, outside the else-if chain, so they reset whichever
                // action ran this frame.
                if (Mathf.Abs(horInput) < 0.5 && horizontalPressed[i])
                {
                    horizontalPressed[i] = false;
                }

                if (!jumpPressed)
                {
                    advancePressed[i] = false;
                }

                if (!punchPressed)
                {
                    backUpPressed[i] = false;
                }
            }
        }
    }
}
