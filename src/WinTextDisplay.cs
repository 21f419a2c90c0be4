using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WinTextDisplay : MonoBehaviour {

	private List<GameObject> characterImages;

	[Tooltip("Drag the character definition gameobject here to hook it up")]
	public GameObject characterImageHolder;
	[Tooltip("The gameobject containing this is treated as the root of the animation")]
	public GameObject pressStartToContinueText;

	/// <summary>
	/// Must run before DisplayCharacter, which relies on the list built here; leaves the whole
	/// display hidden.
	/// </summary>
	public void Setup(){
		characterImages = new List<GameObject>();

		//add all character dislpay gameobjects as references
		for(int i = 0; i < characterImageHolder.transform.childCount; ++i){
			GameObject characterImage = characterImageHolder.transform.GetChild(i).gameObject;
			characterImages.Add(characterImage);
		}
		pressStartToContinueText.SetActive(false);
		gameObject.SetActive(false);//hide initially
	}
	/// <summary>
	/// An index outside the range hides every character image but still shows the display.
	/// </summary>
	public void DisplayCharacter(int characterIndex){
		for(int i = 0; i < characterImages.Count; ++i){
			//each character gameobject should be toggled on or off
			characterImages[i].SetActive(i == characterIndex);
		}
		gameObject.SetActive(true);
		//the pressStartToContinueText gameobject should display a blank text object for a couple seconds, then text.
		StartCoroutine(WaitToDisplayPressStartToContinueText());


	}
	IEnumerator WaitToDisplayPressStartToContinueText(){
		// Scaled time, so the prompt appears 3 s after the win screen unless time is stopped.
		yield return new WaitForSeconds(3);
		pressStartToContinueText.SetActive(true);
	}
}
