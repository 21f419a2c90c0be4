/*
 * Runs a match scene. Start looks up scene objects by name and spawns a character for each of four
 * player slots that has a stored character choice. It then starts the game mode named in
 * PlayerPrefs. Control passes through the intro, which is timed by the jukebox intro clip, then
 * active play, where Update handles the pause menu and mode events are forwarded. Game over shows
 * the winner, and after three seconds Start leads to the stats scene. Player lists are indexed by
 * slot, with null for empty slots, and the Game subclass reads them through references set by the
 * currentGame setter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;

public class GameController : MonoBehaviour {
	public static int MAX_NUMBER_OF_PLAYERS=4;
	/// <summary>
	/// Read from PlayerPrefs in Start; slot activity is decided from each slot's stored character
	/// value instead.
	/// </summary>
	private int numberOfPlayers;
	
	public List<Color> playerColorValues;

	[Tooltip("Will update as it's written for things like scoring")]
	public bool gameActive;
	[Tooltip("Only exists so the game doesn't update in certain scenarios")]
	public bool gameOver;

	// sounds ---------------------------------
	private AudioSource startGameSound;
	private AudioSource endGameSound;

	// game UI -------------------------------
	private GameObject guiObject;
	private LiquidGUI liquidGUILogic;
	private SmashStyleCamera gameCameraControl;
	private JukeboxLogic jukebox;
	private PlayerCharacterDisplay inGameGui;

	// menus
	private GameObject pauseMenu;
	private GameObject quitText;
	private GameObject startToResumeText;

	// announcements

	private GameObject gameOverText;
	private WinTextDisplay winText;
	public GameObject startGameText;
	public GameObject gameInfoText;
	private GameObject playerWinText;
	/// <summary>
	/// Set by TogglePauseMenu and read by Update to decide what the Start button does.
	/// </summary>
	private bool paused;
	/// <summary>
	/// Blocks controlsCheck from leaving the game-over screen until PauseAfterEndGame has waited
	/// three seconds.
	/// </summary>
	private bool pauseAfterEndGameComplete;
	public bool closeToEnding;

	private CharacterFactory characterFactory;

	// hat pickup tracking. each hat pickup will return itself to the array when it's pristine and at its starting position
	public List<HatPickupLogic> allHatsInGame;
	/// <summary>
	/// Has one entry per slot, in slot order, with null for empty slots, so index i is always
	/// player i.
	/// </summary>
	private List<CustomPlatformerCharacter2D> allPlayers;

	private Game _currentGame;
	public Game currentGame 
	{
		get {
			return _currentGame;
		}
		set 
		{
			// The game receives the controller's own player list, GUI and self reference, so later
			// changes to allPlayers show up in the game as well.
			_currentGame = value;
			currentGame.players = allPlayers;
			currentGame.gameController = this;
			currentGame.liquidGUILogic = liquidGUILogic;
		}
	}

	public HitAnims hitAnims;

	// Use this for initialization
	void Start () {
		// initialize GUI
		guiObject = GameObject.Find("GUI");
		liquidGUILogic = guiObject.GetComponent<LiquidGUI>();
		gameCameraControl = GameObject.Find("MainCamera").GetComponent<SmashStyleCamera>();
		gameOverText = GameObject.Find ("GameOverText");
		playerWinText = GameObject.Find ("PlayerWinText");
		startGameText = GameObject.Find ("StartGameText");
		gameInfoText = GameObject.Find ("GameInfoText");
		winText = gameCameraControl.GetComponentInChildren<WinTextDisplay>();
            // Setup hides the win display, so it stays hidden until EndGame shows it.
            winText.Setup ();

		// sounds
		startGameSound = GameObject.Find("StartGameSound").GetComponentInChildren<AudioSource>();
		endGameSound = GameObject.Find("EndGameSound").GetComponentInChildren<AudioSource>();
		jukebox = GameObject.Find("JukeboxInitialized").GetComponentInChildren<JukeboxLogic>();
		jukebox.GameplayIntro();

		// characters
		inGameGui = guiObject.GetComponent<PlayerCharacterDisplay>();
		characterFactory = gameObject.GetComponent<CharacterFactory>();

		// pause menu
		pauseMenu = GameObject.Find ("PauseMenu");
		quitText = GameObject.Find ("QuitText");
		startToResumeText = GameObject.Find ("StartToResumeText");
		pauseMenu.SetActive (false);
		quitText.SetActive (false);
		paused = false;

		closeToEnding = false;

		// setup players
		allPlayers = new List<CustomPlatformerCharacter2D>();
		numberOfPlayers = PlayerPrefs.GetInt("numberOfPlayers");
		// Each slot whose stored character value is above zero is spawned at its
		// "PlayerNStartMarker"; other slots get a null entry and a hidden marker and display.
		for(int i = 0; i < MAX_NUMBER_OF_PLAYERS; i ++)
		{
			string playerString = "Player"+(i+1);
			GameObject tempStartPos = GameObject.Find(playerString+"StartMarker");
		
			if(PlayerPrefs.GetInt("playerCharacter" + i.ToString()) > 0)
			{
				inGameGui.toggleCharacterDisplay(i, true);
				GameObject target = characterFactory.createCharacter(tempStartPos,i);
				allPlayers.Add(target.GetComponent<CustomPlatformerCharacter2D>());
				// The camera frames only spawned characters.
				gameCameraControl.playerTransforms.Add(target.transform);
			} else {
				allPlayers.Add(null);
				inGameGui.toggleCharacterDisplay(i, false);
				tempStartPos.SetActive(false);
			}
		}
		
		// The GUI stays hidden during setup; beginNewGame turns it back on after the intro text is
		// set.
		guiObject.SetActive(false);
		// begin the game
		beginNewGame();
	}
	
	void Update()
	{
		// check for pause status 
		if(gameActive == true)
		{
			// Each active player can drive the pause menu. Start pauses, or resumes while the
			// resume prompt is showing. Select switches to the quit prompt, Jump confirms the
			// quit, and Punch goes back to the resume prompt.
			for(int i = 0; i < MAX_NUMBER_OF_PLAYERS; i++)
			{
				if(PlayerPrefs.GetInt("playerCharacter" + i.ToString()) > 0)
				{
					if(CrossPlatformInput.GetButtonDown("Start"+(i+1)))
					{
						if(paused == false)
						{
							TogglePauseMenu(true);
							jukebox.PauseGameplayMusic();
						}
						else if(startToResumeText.activeInHierarchy == true)
						{
							TogglePauseMenu(false);
							jukebox.BeginGameplayMusic();
						}
					}

					if(CrossPlatformInput.GetButtonDown("Select"+(i+1)))//SELECT
					{
						if(paused == true && quitText.activeInHierarchy == false)
						{
							quitText.SetActive(true);
							startToResumeText.SetActive(false);
						}
					}
					if(CrossPlatformInput.GetButtonDown("Jump"+(i+1)))
					{
						if(paused == true)
						{
							if(quitText.activeInHierarchy == true)
							{
								TogglePauseMenu(false);
								// The pause is undone before the load because Time.timeScale and
								// AudioListener.volume are global and would otherwise stay at zero
								// in the menu scene.
								SceneManager.LoadScene("Menu_StartMenu");
							}
						}
					}
					if(CrossPlatformInput.GetButtonDown("Punch"+(i+1)))
					{
						if(paused == true)
						{
							if(quitText.activeInHierarchy == true)
							{
								quitText.SetActive(false);
								startToResumeText.SetActive(true);
							}
						}
					}
				}
			}
		}
	}

	private void TogglePauseMenu(bool toggle)
	{
		paused = toggle;
		pauseMenu.SetActive (toggle);
		// A time scale of zero freezes physics and scaled-time coroutines, including
		// WaitForSeconds.
		Time.timeScale = toggle ? 0 : 1;
		AudioListener.volume = toggle ? 0 : 1;
	}
	
	public Game currentlySelectedGame{
		get{
			Game newGame;
			// Each read adds a new Game component for the stored mode and returns it; an unknown
			// mode returns null.
			switch(PlayerPrefs.GetString("gameType")){
				case "CollectHats":
					newGame = gameObject.AddComponent<Game_CollectHats>();
					break;
				case "GetHits":
					newGame = gameObject.AddComponent<Game_LandHits>();
					break;
				case "KeepAway":
					newGame = gameObject.AddComponent<Game_KeepAway>();
					break;
				default:
					newGame = null;
					break;
			}
			return newGame;
		}
	}
	
	public void beginNewGame(){
		// Setting currentGame runs the setter, which gives the new game its references before it
		// is used below.
		currentGame = currentlySelectedGame;
		
		//stop all characters from tossing their hats, and move them back to their start positions
		for(int i = 0; i < MAX_NUMBER_OF_PLAYERS; i ++)
		{
			if(PlayerPrefs.GetInt("playerCharacter" + i.ToString()) > 0)
			{
				// Indexing by slot works because players is allPlayers, which keeps a null for
				// each empty slot.
				if(currentGame.players[i].hats.Count>0)
				{
					currentGame.players[i].tossMyHats( 0);//this will also trigger a "hatDropped" event internally, which updates the pick-up count. this is the desired functionality... i believe.
				}
				currentGame.players[i].resetPosition();
			}
		}
		
		resetAllHats();
		
		// wipe out animators hiding the gui texts
		gameOverText.SetActive(false);
		startGameText.SetActive(false);
		playerWinText.SetActive(false);
		gameInfoText.SetActive (false);
		// Both flags are cleared so UpdateGameState ignores events until WaitForIntro sets
		// gameActive.
		gameActive = false;
		gameOver = false;
		
		// begin the game
		ShowGameIntro();
		guiObject.SetActive(true);
		inGameGui.gameObject.SetActive(true);
		gameCameraControl.currentState = SmashStyleCamera.GAMEPLAY_STATE;
	}
	
	public void ShowGameIntro() {

		showText(currentGame.introText, startGameText);
		
		currentGame.ShowIntro();

		//wipe out automatically once the game starts
		StartCoroutine(WaitForIntro());
	}
	
	public void showText(string targetText, GameObject targetField ){
		TextMeshProUGUI targetTextField = targetField.GetComponent<TextMeshProUGUI>();
       	targetTextField.text = targetText;
		targetField.SetActive (true);
	}
	
	public IEnumerator WaitForIntro(){
		// The intro lasts as long as the jukebox intro clip. It runs on scaled time, so a pause
		// during the intro also delays it.
		yield return new WaitForSeconds(jukebox.gameplayIntro.length);
		EndIntro();
		gameActive = true;
	}
	
	public void EndIntro(){
		startGameText.SetActive (false);
		startGameSound.Play();
		currentGame.BeginGame ();
		jukebox.GameplayMainLoop();
	}
	
	/// <summary>
	/// When close is true, only the triggering player's display pulses. When it is false, every
	/// active player's display goes idle. The music changes only when closeToEnding actually flips,
	/// so repeated calls with the same value do not restart the loop.
	/// </summary>
	public void CloseToEndGame(bool close, int triggeringPlayerIndex = -1){
		if(close == true)// enter main game mode, change music
		{
			liquidGUILogic.makeDisplayFieldPulse(true, triggeringPlayerIndex);
			if(closeToEnding != close)
			{
				jukebox.GameplayFastLoop();
			}
		}
		else // drop back to empty-handed, return to regular loop
		{
			for (int i = 0; i < MAX_NUMBER_OF_PLAYERS; i++)
			{
				if (currentGame.players [i] != null) {
					liquidGUILogic.makeDisplayFieldPulse (false, i);
				}
			}
			if(closeToEnding != close)
			{
				jukebox.GameplayMainLoop();
			}
		}
		closeToEnding = close;
	}
	
	public void EndGame(int gameWinnerNum){
		// Converts the 0-based winner index for display, so index 2 prints "Player 3 Wins!".
		int winnerPrintNumber = gameWinnerNum+1;
		playerWinText.GetComponent<TextMeshProUGUI>().text = "Player " + winnerPrintNumber + " Wins!";
		playerWinText.SetActive(true);
		// The stored character value is 1-based, and the win display's child images are 0-based.
		winText.DisplayCharacter (PlayerPrefs.GetInt ("playerCharacter" + gameWinnerNum) - 1);
		gameOverText.SetActive (true);
		gameActive = false;
		gameOver = true;
		pauseAfterEndGameComplete = false;
		jukebox.GameplayEnding();

		// Every player drops their hats. The winner gets the victory dance and each other active
		// player the defeat animation.
		for(int j = 0; j < allPlayers.Count;j++)
		{
			if(allPlayers[j] != null)
			{
				allPlayers[j].tossMyHats( 0);
				if(j==gameWinnerNum)
				{
					allPlayers[j].beginVictoryDance();
				}else{
					allPlayers[j].beginDefeatAnim();
				}
			}
		}
		StartCoroutine(PauseAfterEndGame());
	}
	
	IEnumerator PauseAfterEndGame()
	{
		yield return new WaitForSeconds(3);
		pauseAfterEndGameComplete = true;
	}
	
	public void UpdateGameState(String flag, int playerIndex){
		if(gameActive == true){
			currentGame.UpdateGameState(flag, playerIndex);
		}
	}
	
	public void controlsCheck(bool start){
		if(gameOver == true)
		{
			// Start works only after game over and the three-second delay, so a button press held
			// over from play cannot skip the results.
			if(start == true && pauseAfterEndGameComplete == true)
			{
				gameOverText.SetActive (false);
				inGameGui.gameObject.SetActive (false);
				guiObject.SetActive(false);
				SceneManager.LoadScene("Menu_GameStats");
			}
		 }
	}
	
	private void resetAllHats()
	{
		// Returns every tracked hat pickup to its starting position between games.
		for(int i = 0; i < allHatsInGame.Count; ++i){
			allHatsInGame[i].resetToStartingPosition();
		}
	}

}
