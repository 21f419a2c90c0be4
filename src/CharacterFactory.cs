/*
 * Spawns one playable character at a spawn marker from the character choice stored in PlayerPrefs.
 * It instantiates the shared character prefab and the chosen puppet prefab, parents the puppet
 * under the character, and connects the puppet's Animator and Puppet2D controller to the
 * character. It also sets per-player values, hides the marker and returns the new character.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterFactory : MonoBehaviour {

	public GameObject character;

	public List<GameObject> Puppets;
	
	public GameObject createCharacter(GameObject targetSpawnMarker, int playerIndex){
		// The stored value is 1-based and is expected to be at least 1 here, because it picks the
		// puppet at index value-1.
		int characterValue = PlayerPrefs.GetInt("playerCharacter"+playerIndex);
		
		GameObject newCharacter = Instantiate(character, targetSpawnMarker.transform.position, targetSpawnMarker.transform.rotation);
		
		//puppets are arrayed starting at index 0, and are associated with a value starting at 1. to get the correct puppet, we just subtract 1 from the associated value
		GameObject puppetObject = Instantiate(Puppets[characterValue-1], targetSpawnMarker.transform.position, targetSpawnMarker.transform.rotation);
		puppetObject.transform.parent=newCharacter.transform;

		MultiplayerControl newCharacterMultiplayerControl = newCharacter.GetComponent<MultiplayerControl>();		
		CustomPlatformerCharacter2D newCharacterPlatformerCharacter2D = newCharacter.GetComponent<CustomPlatformerCharacter2D>();		

		// Offsets the prefab's base hats layer by the 0-based player index, so each player gets a
		// separate layer.
		newCharacterPlatformerCharacter2D.hatsLayerNumber += playerIndex;

		newCharacterPlatformerCharacter2D.anim = puppetObject.GetComponent<Animator>();
		newCharacterPlatformerCharacter2D.puppetController = puppetObject.GetComponent<Puppet2D_GlobalControl>();
		// The multiplayer input number is 1-based, unlike playerIndex.
		newCharacterMultiplayerControl.playerNumber = playerIndex + 1;

		// The marker is deactivated after spawning, and its layer is then reused as the
		// character's layer.
		targetSpawnMarker.SetActive(false);
		newCharacterPlatformerCharacter2D.setLayer(targetSpawnMarker.layer);
		
		return newCharacter;
	}
}
