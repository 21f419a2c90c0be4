/*
 * Drives each player's score display. Awake finds the four "PlayerNDisplayHolder" objects and
 * stores their count text, change text and animators per slot. updateField writes a new count and
 * plays a "+n" change animation, and makeDisplayFieldPulse switches the holder between pulse and
 * idle states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class LiquidGUI : MonoBehaviour 
{
	
	private static int MAX_NUMBER_OF_PLAYERS = 4;
	
	private List<TextMeshProUGUI> countFields;
	private List<TextMeshProUGUI> scoreChangeFields;
	private List<Animator> displayAnims;
	private List<Animator> scoreChangeAnims;
	
	/// <summary>
	/// Runs in Awake, so the lists exist before any Start or game code calls into this component.
	/// </summary>
	void Awake () {
		countFields = new List<TextMeshProUGUI>();
		scoreChangeFields = new List<TextMeshProUGUI>();
		displayAnims = new List<Animator>();
		scoreChangeAnims = new List<Animator>();
		for(int i = 0; i < MAX_NUMBER_OF_PLAYERS; ++i){
			int playerNumber = i+1;
			string gameObjectFieldName = "Player"+playerNumber+"DisplayHolder";
			GameObject displayHolder = GameObject.Find(gameObjectFieldName);
			
			//Children of "displayHolder": count and countChange
			GameObject count = displayHolder.transform.GetChild(1).gameObject;
			GameObject countChange = displayHolder.transform.GetChild(2).gameObject;
			
			//Target gameobject components
			TextMeshProUGUI thisCountField = count.GetComponent<TextMeshProUGUI>();
			Animator thisDisplayAnim = displayHolder.GetComponent<Animator>();
			Animator thisScoreAnim = countChange.GetComponent<Animator>();
			TextMeshProUGUI thisCountChangeField = countChange.transform.GetChild(0).gameObject.GetComponent<TextMeshProUGUI>();
			thisCountChangeField.gameObject.SetActive(false);
			
			// Slots without a chosen character get null in every list, so all four lists stay
			// indexed by player slot.
			if(PlayerPrefs.GetInt("playerCharacter"+i.ToString()) > 0){

				//Animators (set to target their correct fields)
				countFields.Add(thisCountField);
				thisCountField.text = "0";
				thisCountChangeField.text = String.Empty;
				displayAnims.Add(thisDisplayAnim);
				scoreChangeAnims.Add(thisScoreAnim);
				scoreChangeFields.Add(thisCountChangeField);
			}else{
				countFields.Add(null);
				displayAnims.Add(null);
				scoreChangeAnims.Add(null);
				scoreChangeFields.Add(null);
				count.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Sets every active count back to "0", skipping the null entries for empty slots.
	/// </summary>
	public void resetCountFields(){
		foreach(TextMeshProUGUI countField in countFields){
			if(countField != null){
				countField.text = "0";
			}   
		}
	}

	public void playScoreChange(int index, string text){
		scoreChangeFields[index].text = text;
		scoreChangeFields[index].gameObject.SetActive(true);
		scoreChangeAnims[index].Play("ScoreChange");
	}
	
	/// <summary>
	/// Reads the current value back from the displayed text, so the text must stay numeric. For
	/// example, "3" updated to 5 shows "+2", and 5 updated to 2 shows " -3". Equal values change
	/// nothing.
	/// </summary>
	public void updateField(int index, int value){
		if(countFields[index] != null){
			int currentFieldValue = int.Parse(countFields[index].text);
			if (currentFieldValue != value)
			{
				string plusOrBlank = (currentFieldValue < value) ? "+" : " ";
				string valueDifference = plusOrBlank+(value - currentFieldValue);
				playScoreChange(index,valueDifference);
				countFields[index].text = value.ToString();
			}

		}
	}
	
	/// <summary>
	/// Plays the named Animator state directly on that slot's display holder.
	/// </summary>
	public void makeDisplayFieldPulse(bool shouldPulse, int playerIndex){
		if(shouldPulse == true){
			displayAnims[playerIndex].Play("DisplayPulse");
		}else{
			displayAnims[playerIndex].Play("DisplayIdle");
		}

	}
}
