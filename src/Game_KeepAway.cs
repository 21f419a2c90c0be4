using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Game_KeepAway : Game {
	
	private List<int> scores;
	
	// game end values
	public int pointsToWin = 20;
	private int pointsCloseToWin = 17;// when to begin feverish gameplay
	public int secondsPerScoreEvent = 10;// seconds between score events
	public int currentCountdown = 10;// initial value. counts down from here
	
	// Use this for initialization
	void Awake () {
		introText = "Hold Onto Your Hats!";
	}
	
	public override void BeginGame(){
		base.BeginGame();
		scores = new List<int>();
		for(int i = 0; i < players.Count; ++i){
			scores.Add (0);
		}
		// Each scoring tick adds every hat a player holds at that moment to their score.
		currentCountdown = secondsPerScoreEvent;
		StartCoroutine(TickEverySecond());// timer control 
	}
	
	public IEnumerator TickEverySecond()
	{
		// Scaled time, so the countdown stops while paused.
		yield return new WaitForSeconds (1);

		currentCountdown-=1;
		//Time to take the points
		if (currentCountdown > 0) 
		{
			gameController.showText (currentCountdown.ToString (), gameController.gameInfoText);
		} else {
			timerUpdate();
			// ready for a new round?
			if(gameController.gameOver == false) {
					gameController.showText("Score!", gameController.gameInfoText);
					currentCountdown = secondsPerScoreEvent;
			} else {
				gameController.showText(String.Empty, gameController.gameInfoText);
			}
		}
		// Reschedules itself each second until the game ends; there is no other stop condition.
		if(gameController.gameOver == false) {
			StartCoroutine(TickEverySecond());
		}
	}
	
	/// <summary>
	/// Scoring in this mode happens only on the timer, so hat events are ignored.
	/// </summary>
	public override void UpdateGameState(String flag, int playerIndex){}
	
	private void timerUpdate()
	{
		bool endCheck = false;
		int maxScore = 0;
		for(int i = 0; i < players.Count; ++i){
			if(players[i]!=null){// check to ensure there's a valid player
				CustomPlatformerCharacter2D thisPlayer = players[i];
				int qtyAdded = thisPlayer.hats.Count;
				scores[i]+=qtyAdded;
				if(qtyAdded > 0){
					liquidGUILogic.updateField(i, scores[i]);
				}
				if(scores[i] >= pointsCloseToWin)
				{
					gameController.CloseToEndGame(true,i);
				}
				if(scores[i] >= pointsToWin)
				{
					endCheck = true;
					// The highest score at or above the limit wins; on a tie the lower index keeps
					// the win because the check is strict.
					if(scores[i] > maxScore){
						maxScore = scores[i];
						gameWinnerNum = i;
					}
				}
			}
		}
		if(endCheck == true){
			PostScores(scores);
			EndGame ();
		}
	}
}
