using UnityEngine;
using System;
using System.Collections.Generic;

public class Game_CollectHats : Game {
	
	public List<int> hatCounts;
	
	public int hatLimitToWin = 10;
	
	// closeToEndiness values
	private int hatLimitCloseToEnd = 7;
	private int hatLimitNoLongerCloseToEnd = 6;
	
	// Use this for initialization
	void Awake () {
		introText = "Collect Ten Hats To Win!";
	}
	
	public override void BeginGame(){
		base.BeginGame();
		// Sized to players, including null slots, so it is indexed by player slot.
		hatCounts = new List<int>();
		for(int i = 0; i < players.Count; ++i){
			hatCounts.Add (0);// to track last-known values
		}
	}
	
	public override void UpdateGameState(String flag, int playerIndex){
		bool someoneHasManyHats = false;
		for(int i = 0; i < players.Count; ++i){
			if(players[i]!=null){// do not update based on empty character fields.
			
				if(flag == GameEvents.HAT_PICKED_UP || flag == GameEvents.HAT_DROPPED)
				{
					CustomPlatformerCharacter2D thisPlayer = players[i];
					int hatCount = thisPlayer.hats.Count;

					liquidGUILogic.updateField(i, hatCount);
					hatCounts[i] = hatCount;
				
					if(thisPlayer.hats.Count >= hatLimitNoLongerCloseToEnd)
					{
						someoneHasManyHats = true;
					}
				
					if(thisPlayer.hats.Count >= hatLimitCloseToEnd)
					{
						gameController.CloseToEndGame(true,i);
					}
				
					// Several players could reach the limit in one pass; the loop keeps going
					// after EndGame.
					if(thisPlayer.hats.Count >= hatLimitToWin)
					{
						gameWinnerNum = i;
						PostScores(hatCounts);
						EndGame();
					}
				} 
			}
		}
		
		// Leaves fever mode only if no player has 6 or more hats after a hat pickup or drop.
		if((flag == GameEvents.HAT_PICKED_UP || flag == GameEvents.HAT_DROPPED) && gameController.closeToEnding == true && someoneHasManyHats == false)
		{
			gameController.CloseToEndGame(false);
		}
	}
	
}
