/*
 * Drives the title menu from BasicMenu's inherited input flags, which HandleButtonInput refreshes
 * each frame before they are read. On Start it runs the base setup and starts menu music through
 * the JukeboxLogic on the object named "JukeboxInitialized", which must exist at that point. Start
 * loads nextScene after lockInSelections; select opens the credits; B closes whichever panel is
 * open or, with none open, shows the quit prompt, and A then quits the application. The pressed
 * flags make each held button act once until it is let go.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenuControl : BasicMenu {
    public List<GameObject> ObjectsToRemoveWhenCreditsShow;
    public List<GameObject> ObjectsToShowWithCredits;
    public List<GameObject> ObjectsToShowWithQuit;
    private bool creditsShowing;
    private bool quitShowing;
    private bool aPressed;
    private bool bPressed;
    private bool selectPressed;

    private void Start() {
        base.Start();
        JukeboxLogic jukebox = GameObject.Find("JukeboxInitialized").GetComponent<JukeboxLogic>();
        jukebox.BeginMenuMusic();
    }

    private void Update() {
        if (gameObject.activeSelf) {
            HandleButtonInput();
            if (start) {
                lockInSelections();
                SceneManager.LoadScene(nextScene);
                gameObject.SetActive(false);
            }
            // Select only opens the credits. While they or the quit prompt show, select does
            // nothing and only B closes them.
            if (select && !selectPressed && !creditsShowing && !quitShowing) {
                foreach (var credGameObject in ObjectsToRemoveWhenCreditsShow) {
                    credGameObject.SetActive(false);
                }
                foreach (var credGameObject in ObjectsToShowWithCredits) {
                    credGameObject.SetActive(true);
                }
                selectPressed = true;
                creditsShowing = true;
            } else if (b && !bPressed) {
                if (creditsShowing) {
                    foreach (var credGameObject in ObjectsToRemoveWhenCreditsShow) {
                        credGameObject.SetActive(true);
                    }
                    foreach (var credGameObject in ObjectsToShowWithCredits) {
                        credGameObject.SetActive(false);
                    }
                    creditsShowing = false;
                } else if (quitShowing) {
                    foreach (var credGameObject in ObjectsToRemoveWhenCreditsShow) {
                        credGameObject.SetActive(true);
                    }
                    foreach (var credGameObject in ObjectsToShowWithQuit) {
                        credGameObject.SetActive(false);
                    }
                    quitShowing = false;
                } else {
                    foreach (var credGameObject in ObjectsToRemoveWhenCreditsShow) {
                        credGameObject.SetActive(false);
                    }
                    foreach (var credGameObject in ObjectsToShowWithQuit) {
                        credGameObject.SetActive(true);
                    }
                    quitShowing = true;
                }
                bPressed = true;
            } else if (a && !aPressed && quitShowing) {
                Application.Quit();
            }

            if (!a) {
                aPressed = false;
            }

            if (!b) {
                bPressed = false;
            }

            if (!select) {
                selectPressed = false;
            }
        }
    }
}
