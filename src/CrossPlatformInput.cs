using UnityEngine;

/// <summary>
/// One place for the game's input reads; each call hands on to Unity's Input.
/// </summary>
public static class CrossPlatformInput {

	public static bool GetButtonDown(string buttonName){
		return Input.GetButtonDown(buttonName);
	}

	public static bool GetButton(string buttonName){
		return Input.GetButton(buttonName);
	}

	public static float GetAxis(string axisName){
		return Input.GetAxis(axisName);
	}
}
