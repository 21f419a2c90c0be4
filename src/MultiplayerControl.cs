using UnityEngine;

/// <summary>
/// Reads one player's controller, whose axis names end in the 1-based playerNumber, and drives
/// that player's character.
/// </summary>
public class MultiplayerControl : MonoBehaviour {

	public int playerNumber;

	private CustomPlatformerCharacter2D character;
	private Punching punching;
	private GameController gameController;

	void Awake () {
		character = gameObject.GetComponent<CustomPlatformerCharacter2D>();
		punching = gameObject.GetComponentInChildren<Punching>();
		gameController = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void Update () {
		// The end screen waits on this to continue.
		gameController.controlsCheck(CrossPlatformInput.GetButtonDown("Start" + playerNumber));

		if(gameController.gameActive == false || Time.timeScale == 0)
		{
			return;
		}

		float horizontal = CrossPlatformInput.GetAxis("Horizontal" + playerNumber);
		character.Move(horizontal, CrossPlatformInput.GetButtonDown("Jump" + playerNumber));

		if(CrossPlatformInput.GetButtonDown("Punch" + playerNumber))
		{
			if(character.hats.Count > 0)
			{
				character.throwTopHat(horizontal, CrossPlatformInput.GetAxis("Vertical" + playerNumber));
			} else {
				punching.punch();
			}
		}
	}
}
