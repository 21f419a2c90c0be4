/*
 * A Game mode won by landing hat hits. The hat hit code increments the thrower's
 * hitsLandedThisGame before reporting HAT_HIT_LANDED, so UpdateGameState reads the new count,
 * passes it to the liquid GUI, signals close-to-end at 17 and ends the game with scores posted at
 * 20 or more.
 */
using System.Collections.Generic;
using UnityEngine;

public class Game_LandHits : Game
{
    int hitLimitToWin = 20;

    /// <summary>
    /// Three hits short of the win limit; the equality check below fires only on the hit that
    /// reaches exactly this count.
    /// </summary>
    int hitLimitToCloseToEnd = 17;

    private void Awake()
    {
        introText = "Land Twenty Hits To Win!";
    }

    public override void BeginGame()
    {
        base.BeginGame();
    }

    public override void UpdateGameState(string flag, int playerIndex)
    {
        // playerIndex is 1-based and the loop index 0-based: player number 2 matches i = 1.
        for (int i = 0; i < players.Count; i++)
        {
            // Everytime a hat hits keep track of hat hits
            if (flag == GameEvents.HAT_HIT_LANDED && playerIndex - 1 == i)
            {
                CustomPlatformerCharacter2D player = players[i];
                int hatHits = player.hitsLandedThisGame;

                liquidGUILogic.updateField(i, hatHits);

                if (player.hitsLandedThisGame == hitLimitToCloseToEnd)
                {
                    gameController.CloseToEndGame(true, i);
                }

                // Check if player has won
                if (player.hitsLandedThisGame >= hitLimitToWin)
                {
                    // Winner is stored as the 0-based index; scores are posted before EndGame.
                    gameWinnerNum = i;
                    PostScores(GetAllScores());
                    EndGame();
                }
            }

        }
    }
    private List<int> GetAllScores()
    {
        List<int> scores = new List<int>();

        for (int i = 0; i < players.Count; i++)
        {
            // Keeps one entry per player slot so the positions line up with player indices; an
            // empty slot scores 0.
            if (players[i] != null)
            {
                scores.Add(players[i].hitsLandedThisGame);
            } else
            {
                scores.Add(0);
            }
        }

        return scores;
    }
}
