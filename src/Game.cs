using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

/// <summary>
/// Base for game modes; GameController fills players, gameController and liquidGUILogic when
/// assigning currentGame.
/// </summary>
public class Game : MonoBehaviour {

	public int introTime = 3;

	public GameController gameController;// pulls this value down from the main games controller

	public List<CustomPlatformerCharacter2D> players; // keep track of the instantiated characters 

	public List<GUIText> playerGUITexts; // a reference to the onscreen text fields for each player and their score

	public LiquidGUI liquidGUILogic;// another reference to the main Controller; this one used to update hat collections onscreen

	public string introText;

	public int gameWinnerNum;
	
	public virtual void ShowIntro(){
		liquidGUILogic.resetCountFields();
	}
	
	public virtual void BeginGame(){}
	
	/// <summary>
	/// Scores are stored per slot index, empty slots included.
	/// </summary>
	public virtual void PostScores(List<int> scores){
		for(int i = 0; i < scores.Count; ++i){
			PlayerPrefs.SetInt("playerScore"+i,scores[i]);
		}
	}
	
	public virtual void EndGame(){
		// Adds to a win tally kept across matches in PlayerPrefs, then records this match's
		// winner.
		int winCount = PlayerPrefs.GetInt("winCount"+gameWinnerNum);
		winCount++;
		PlayerPrefs.SetInt("winCount"+gameWinnerNum,winCount);
		PlayerPrefs.SetInt("gameWinner",gameWinnerNum);
		gameController.EndGame(gameWinnerNum);
	}
	
	public virtual void UpdateGameState(String flag, int playerIndex){}
	
}
