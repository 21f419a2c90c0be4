/*
 * Drives one player's slot on a character-select screen: a join prompt, a container of character
 * models, arrows shown while choosing, and a beam shown when the choice is locked in. Awake copies
 * the starting index and hides beam and arrows. TogglePlayer switches between the prompt and the
 * models, IncrementActiveCharacterIndex steps through the list with wrap-around, and
 * SetActiveCharacter makes only the chosen model visible. The menu controller reads
 * activeChacterIndex and the prompt and beam objects to count joined and locked-in players.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterSelectIdleViewer : MonoBehaviour
{
    public GameObject characterContainer;
    public GameObject pressToJoin;
    public GameObject characterSelectBeam;
    public GameObject arrows;
    public List<GameObject> characters;
    public int startingActiveCharacterIndex;
    public int activeChacterIndex;

    void Awake()
    {
        activeChacterIndex = startingActiveCharacterIndex;
        characterSelectBeam.SetActive(false);
        arrows.SetActive(false);
    }

    public void TogglePlayer(bool turnOn)
    {
        // The join prompt and the character container are always set to opposite states; the
        // controller relies on the prompt being hidden to count a player as joined.
        pressToJoin.SetActive(!turnOn);
        characterContainer.SetActive(turnOn);

        if(turnOn)
        {
            // Re-shows the character last chosen rather than resetting to the start index.
            SetActiveCharacter(activeChacterIndex);
            arrows.SetActive(turnOn);
        }
    }

    public void ToggleLockInSelection(bool lockIn)
    {
        characterSelectBeam.SetActive(lockIn);
        // Arrows are hidden while locked in, since the controller ignores horizontal input until
        // the lock is released.
        arrows.SetActive(!lockIn);
    }

    public void IncrementActiveCharacterIndex(int incrementDirection)
    {
        // The wrap assumes steps of +1 or -1: with 4 characters, index 0 and direction -1 gives
        // -1, which becomes 3; index 3 and +1 gives 4, which becomes 0.
        activeChacterIndex += incrementDirection;

        if (activeChacterIndex < 0)
        {
            activeChacterIndex = characters.Count - 1;
        } else if (activeChacterIndex == characters.Count)
        {
            activeChacterIndex = 0;
        }

        SetActiveCharacter(activeChacterIndex);
    }

    public void SetActiveCharacter(int targetCharacterIndex)
    {
        activeChacterIndex = targetCharacterIndex;
        for (int i = 0; i < characters.Count; i++)
        {
            characters[i].SetActive(i == activeChacterIndex);
        }
    }

    public void setAnimProperty(string propName, bool value)
    {
        // The Animator is taken from the first child of the active character object, so each
        // character must keep its animated model as child 0.
        Animator charAnimator = characters[activeChacterIndex].transform.GetChild(0).GetComponent<Animator>();
        charAnimator.SetBool(propName, value);
    }
}
