/*
 * Holds a single player number field; it is not a component.
 */
using UnityEngine;

public class CharacterStartMarker {
	public int playerNumber;
}
