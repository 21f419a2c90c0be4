/*
 * Runs a two-step level picker shared by up to four players: the first menu picks a level scene,
 * the second a game type, and Start then stores the game type under "gameType" in PlayerPrefs and
 * loads the chosen level. HandleButtonInput reads every player's input each frame, and any player
 * can move, advance or back up the one shared cursor. The prompt text doubles as the lock state:
 * while it reads the Start prompt, horizontal and jump input are ignored and only Start or punch
 * act. Per-player pressed flags make a held stick or button count once until it is released.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSelectMenuControl : MonoBehaviour {
    private string levelSelection;
    private string gameSelection;
    public List<GameSelectMenu> menus;
    public List<GameObject> menuHighlights;
    public TMPro.TextMeshPro promptText;
    public string prevMenu;
    /// <summary>
    /// 0 is the level menu, 1 the game-type menu and 2 the locked stage after both are chosen;
    /// menus is only indexed with it while the prompt is unlocked, so only at 0 or 1.
    /// </summary>
    private int activeMenuIndex;
    private List<int> selectedValues;
    private List<bool> advancePressed;
    private List<bool> backUpPressed;
    private List<bool> horizontalPressed;
    private const string SELECT_LEVEL_PROMPT = "Press 'A' to select level";
    private const string SELECT_GAME_TYPE_PROMPT = "Press 'A' to select game type";
    private const string PRESS_START_TO_PLAY_PROMPT = "Press 'START' to play";

    /// <summary>
    /// Players are numbered 1 to this count in the input names, so "Jump1" to "Jump4".
    /// </summary>
    private int maxNumberOfPlayers = 4;

    private void Start() {
        advancePressed = new List<bool>();
        backUpPressed = new List<bool>();
        horizontalPressed = new List<bool>();
        selectedValues = new List<int>();
        promptText.text = SELECT_LEVEL_PROMPT;
        UpdateHighlight(activeMenuIndex);
        // The per-player flag lists must be filled here before HandleButtonInput indexes them by
        // player.
        for (int playerIndex = 0; playerIndex < maxNumberOfPlayers; playerIndex++) {
            advancePressed.Add(false);
            backUpPressed.Add(false);
            horizontalPressed.Add(false);
            selectedValues.Add(0);
        }
    }

    private void Update() {
        if (gameObject.activeSelf) {
            HandleButtonInput();
        }
    }

    private void UpdateHighlight(int targetMenuIndex) {
        for (int index = 0; index < menuHighlights.Count; index++) {
            menuHighlights[index].SetActive(index == targetMenuIndex);
        }
    }

    private void HandleButtonInput() {
        for (int playerIndex = 0; playerIndex < maxNumberOfPlayers; playerIndex++) {
            if (CrossPlatformInput.GetButtonDown("Start" + (playerIndex + 1)) && promptText.text == PRESS_START_TO_PLAY_PROMPT) {
                PlayerPrefs.SetString("gameType", gameSelection);
                SceneManager.LoadScene(levelSelection);
            }

            float horizontal = CrossPlatformInput.GetAxis("Horizontal" + (playerIndex + 1));
            bool jump = CrossPlatformInput.GetButton("Jump" + (playerIndex + 1));
            bool punch = CrossPlatformInput.GetButton("Punch" + (playerIndex + 1));
            // A stick at 0.7 moves the option once; holding it does nothing more until it drops
            // below 0.5 and the flag clears at the end of the loop.
            if (Mathf.Abs(horizontal) > 0.5 && !horizontalPressed[playerIndex] && promptText.text != PRESS_START_TO_PLAY_PROMPT) { // Check if horizontal input is beyond deadzone and last frame horizontal input wasn't pressed yet and menu isn't locked
                horizontalPressed[playerIndex] = true;
                if (horizontal > 0f) {
                    menus[activeMenuIndex].IncrementMenuOption(1);
                } else {
                    menus[activeMenuIndex].IncrementMenuOption(-1);
                }
            }
            if (jump && !advancePressed[playerIndex] && promptText.text != PRESS_START_TO_PLAY_PROMPT) { // Check if jump button has been pressed and last frame it hasn't been pressed and menu isn't locked
                if (activeMenuIndex == 0) {
                    levelSelection = menus[activeMenuIndex].optionNames[menus[activeMenuIndex].activeIndex];
                    promptText.text = SELECT_GAME_TYPE_PROMPT;
                } else if (activeMenuIndex == 1) {
                    gameSelection = menus[activeMenuIndex].optionNames[menus[activeMenuIndex].activeIndex];
                    promptText.text = PRESS_START_TO_PLAY_PROMPT;
                }
                // Advancing past the game type lands on 2, which highlights entry 2 if there is
                // one and locks the menu.
                activeMenuIndex++;
                UpdateHighlight(activeMenuIndex);
                advancePressed[playerIndex] = true;
            }
            if (punch && !backUpPressed[playerIndex]) {
                // From 2, backing up returns to 1 and restores the game-type prompt, which unlocks
                // the menu again.
                if (activeMenuIndex > 0) {
                    activeMenuIndex--;
                    UpdateHighlight(activeMenuIndex);
                    if (activeMenuIndex == 0) {
                        promptText.text = SELECT_LEVEL_PROMPT;
                    } else if (activeMenuIndex == 1) {
                        promptText.text = SELECT_GAME_TYPE_PROMPT;
                    }
                } else {
                    // Backing up from the level menu leaves for the scene named in prevMenu.
                    SceneManager.LoadScene(prevMenu);
                }
                backUpPressed[playerIndex] = true;
            }
            if (Mathf.Abs(horizontal) < 0.5 && horizontalPressed[playerIndex]) { // Check if horizontal input is within the deadzone and last frame horizontal input was pressed
                horizontalPressed[playerIndex] = false;
            }
            if (!jump) { // Check if jump button isn't being pressed
                advancePressed[playerIndex] = false;
            }
            if (!punch) { // Check if punch button isn't being pressed
                backUpPressed[playerIndex] = false;
            }
        }
    }
}
