using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerCharacterDisplay : MonoBehaviour {

    // set these up in the Inspector in the same order as they appear in the container gameobject; much easier this way 
    public List<Sprite> characterSpriteValues;
    public List<Image> characterSprites;

	// Use this for initialization
	void Start () {
        updateCharacterDisplays();
    }
	
    /// <summary>
    /// Character values start at 1 and 0 means no player, so the sprite index is value - 1.
    /// </summary>
    public void updateCharacterDisplays()
    {
        // Slot i must line up with player i in both lists.
        for (int i = 0; i < characterSprites.Count; i++)
        {
            int characterValue = PlayerPrefs.GetInt("playerCharacter" + i);
            if (characterValue > 0)
            {
                characterSprites[i].sprite = characterSpriteValues[characterValue - 1];
            }
        }
    }

    public void toggleCharacterDisplay(int index, bool toggle)
    {
        characterSprites[index].enabled = toggle;
    }
}
