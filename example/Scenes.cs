/*
 * Builds every scene in code: each builder creates named GameObjects, adds the components the
 * game's scripts expect and fills their public fields, with text objects standing in for art.
 * Register hands each builder to EngineHost under a scene name. EngineHost runs the builder while
 * loading and awakes the active objects only once it returns, so a builder may fill fields in any
 * order. Make and Text are the helpers all builders share, and Text's active flag is how parts
 * such as the credits start hidden. Objects passed through EngineHost.MakePrefab stay out of the
 * scene together with their children.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the engine would load them: the plainest layout of the
/// objects that the game's scripts look for. Art is left out; a text names each picture.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The same names register the level scenes and fill the level menu's options, so an entry
    /// added here is both offered and loadable.
    /// </summary>
    public static readonly string[] Levels = { "Level_One", "Level_Two" };

    public static void Register()
    {
        EngineHost.RegisterScene("Menu_StartMenu", StartMenu);
        EngineHost.RegisterScene("Menu_CharacterSelect", CharacterSelect);
        EngineHost.RegisterScene("Menu_LevelSelect", LevelSelect);
        // All levels share one builder, so Level_One and Level_Two are built alike.
        foreach (string level in Levels) EngineHost.RegisterScene(level, Level);
        // The stats scene's builder creates nothing, so that scene loads empty.
        EngineHost.RegisterScene("Menu_GameStats", () => { });
    }

    static void StartMenu()
    {
        // Each scene makes its own jukebox, because loading a scene drops every object of the
        // previous one.
        Jukebox();
        InitialGameSetup setup = Make("InitialGameSetup").AddComponent<InitialGameSetup>();
        // Four colours in list order, red, blue, green and yellow, with RGB channels from 0 to 1.
        setup.playerColorValues.AddRange(new[] { new Color(1, 0, 0), new Color(0, 0, 1), new Color(0, 1, 0), new Color(1, 1, 0) });

        StartMenuControl menu = Make("StartMenu").AddComponent<StartMenuControl>();
        menu.nextScene = "Menu_CharacterSelect";
        // Each button's option texts serve as its values too, so Button1 holds three options and
        // Button2 two.
        menu.allMenuButtons.Add(Button("Button1", "Option A", "Option B", "Option C"));
        menu.allMenuButtons.Add(Button("Button2", "Option X", "Option Y"));
        menu.ObjectsToRemoveWhenCreditsShow.Add(Text<TextMeshProUGUI>("Title", "Press Start").gameObject);
        // Credits and the quit prompt start inactive through Text's last argument, while the title
        // starts active.
        menu.ObjectsToShowWithCredits.Add(Text<TextMeshProUGUI>("Credits", "Credits", null, false).gameObject);
        menu.ObjectsToShowWithQuit.Add(Text<TextMeshProUGUI>("QuitPrompt", "Quit? A: yes, B: no", null, false).gameObject);
    }

    static SelectionButton Button(string name, params string[] options)
    {
        SelectionButton button = Make(name).AddComponent<SelectionButton>();
        // myText lives on the button's own object.
        button.myText = button.gameObject.AddComponent<TextMeshProUGUI>();
        button.optionTexts.AddRange(options);
        button.values.AddRange(options);
        return button;
    }

    static void CharacterSelect()
    {
        CharacterSelectMenuControl menu = Make("CharacterSelect").AddComponent<CharacterSelectMenuControl>();
        menu.promptText = Text<TextMeshPro>("Prompt", "");
        menu.backText = Text<TextMeshPro>("BackText", "B: back").gameObject;
        menu.nextScene = "Menu_LevelSelect";
        menu.prevScene = "Menu_StartMenu";
        // Viewers 1 to 4 each get a join prompt and a Characters container holding the beam, the
        // arrows and three characters, all parented under the viewer.
        for (int p = 1; p <= 4; p++)
        {
            CharacterSelectIdleViewer viewer = Make("Viewer" + p).AddComponent<CharacterSelectIdleViewer>();
            viewer.pressToJoin = Text<TextMeshPro>("PressToJoin" + p, "Press A to join", viewer.transform).gameObject;
            viewer.characterContainer = Make("Characters" + p, viewer.transform);
            viewer.characterSelectBeam = Text<TextMeshPro>("Beam" + p, "Locked in", viewer.characterContainer.transform).gameObject;
            viewer.arrows = Text<TextMeshPro>("Arrows" + p, "< >", viewer.characterContainer.transform).gameObject;
            for (int c = 1; c <= 3; c++)
            {
                // Names carry the viewer number, so viewer 2's third character is P2Character3 and
                // all twelve differ. Each character keeps its Animator on a child named Animation,
                // not on itself.
                GameObject character = Text<TextMeshPro>("P" + p + "Character" + c, "Character " + c, viewer.characterContainer.transform).gameObject;
                Make("Animation", character.transform).AddComponent<Animator>();
                viewer.characters.Add(character);
            }
            menu.characterViewers.Add(viewer);
        }
    }

    static void LevelSelect()
    {
        LevelSelectMenuControl menu = Make("LevelSelect").AddComponent<LevelSelectMenuControl>();
        menu.prevMenu = "Menu_CharacterSelect";
        menu.promptText = Text<TextMeshPro>("Prompt", "");
        // menus and menuHighlights are filled in the same order, level first and mode second, so
        // one index refers to the same menu in both lists.
        menu.menus.Add(OptionMenu("LevelMenu", Levels));
        menu.menus.Add(OptionMenu("ModeMenu", "CollectHats", "GetHits", "KeepAway"));
        menu.menuHighlights.Add(Text<TextMeshPro>("LevelHighlight", "> level").gameObject);
        menu.menuHighlights.Add(Text<TextMeshPro>("ModeHighlight", "> mode").gameObject);
    }

    static GameSelectMenu OptionMenu(string name, params string[] options)
    {
        GameSelectMenu menu = Make(name).AddComponent<GameSelectMenu>();
        foreach (string option in options)
        {
            menu.optionNames.Add(option);
            menu.optionImages.Add(Text<TextMeshPro>(option + "Image", option, menu.transform).gameObject);
        }
        return menu;
    }

    static void Level()
    {
        GameObject controllerObject = Make("GameController");
        GameController controller = controllerObject.AddComponent<GameController>();
        // The character factory shares the controller's object.
        CharacterFactory factory = controllerObject.AddComponent<CharacterFactory>();
        factory.character = CharacterPrefab();
        for (int c = 1; c <= 3; c++)
        {
            // Puppet1 to Puppet3 are prefabs, each with an Animator and Puppet2D_GlobalControl,
            // listed in that order.
            GameObject puppet = EngineHost.MakePrefab(Make("Puppet" + c));
            puppet.AddComponent<Animator>();
            puppet.AddComponent<Puppet2D_GlobalControl>();
            factory.Puppets.Add(puppet);
        }

        controller.hitAnims = Make("HitAnims").AddComponent<HitAnims>();
        GameObject hitAnim = EngineHost.MakePrefab(Make("HitAnim"));
        hitAnim.AddComponent<SpriteRenderer>();
        hitAnim.AddComponent<ParticleSystem>();
        // 0.5 seconds is 30 frames at the host's 1/60-second frame.
        hitAnim.AddComponent<HitAnimLogic>().hitAnimSeconds = 0.5f;
        controller.hitAnims.hitAnim = hitAnim;

        // LiquidGUI reads each holder's children in this order: icon, count, count change.
        GameObject gui = Make("GUI");
        gui.AddComponent<LiquidGUI>();
        PlayerCharacterDisplay display = gui.AddComponent<PlayerCharacterDisplay>();
        // Three sprites named Character 1 to Character 3 stand in for art, and Show prints an
        // icon's sprite by this name.
        for (int c = 1; c <= 3; c++) display.characterSpriteValues.Add(new Sprite { name = "Character " + c });
        for (int p = 1; p <= 4; p++)
        {
            // Each of the four holders gets its own Animator. The count change text sits one level
            // deeper, under the count change object, which has an Animator too.
            GameObject holder = Make("Player" + p + "DisplayHolder", gui.transform);
            holder.AddComponent<Animator>();
            display.characterSprites.Add(Make("Player" + p + "Icon", holder.transform).AddComponent<Image>());
            Text<TextMeshProUGUI>("Player" + p + "Count", "0", holder.transform);
            GameObject countChange = Make("Player" + p + "CountChange", holder.transform);
            countChange.AddComponent<Animator>();
            Text<TextMeshProUGUI>("Player" + p + "CountChangeText", "", countChange.transform);
        }

        // The camera is the only object placed off z 0, at -11, and it parents the win text.
        GameObject cameraObject = Make("MainCamera", null, 0, 0, -11);
        cameraObject.AddComponent<Camera>();
        cameraObject.AddComponent<SmashStyleCamera>();
        WinTextDisplay winText = Make("WinText", cameraObject.transform).AddComponent<WinTextDisplay>();
        winText.characterImageHolder = Make("WinCharacters", winText.transform);
        for (int c = 1; c <= 3; c++) Text<TextMeshProUGUI>("WinCharacter" + c, "Character " + c, winText.characterImageHolder.transform);
        winText.pressStartToContinueText = Text<TextMeshProUGUI>("PressStartText", "Press Start", winText.transform).gameObject;

        // These four texts sit at the scene's top level, all active, and only the game over text
        // starts with words.
        Text<TextMeshProUGUI>("GameOverText", "Game Over");
        Text<TextMeshProUGUI>("PlayerWinText", "");
        Text<TextMeshProUGUI>("StartGameText", "");
        Text<TextMeshProUGUI>("GameInfoText", "");
        // Both game sounds are one-second clips, set as each source's main clip.
        Make("StartGameSound").AddComponent<AudioSource>().clip = new AudioClip("StartGameSound", 1);
        Make("EndGameSound").AddComponent<AudioSource>().clip = new AudioClip("EndGameSound", 1);
        Jukebox();

        Transform pauseMenu = Text<TextMeshProUGUI>("PauseMenu", "Paused").transform;
        Text<TextMeshProUGUI>("QuitText", "Quit? A: yes, B: no", pauseMenu);
        Text<TextMeshProUGUI>("StartToResumeText", "Press Start to resume", pauseMenu);

        // Markers sit at x = 4p - 10, that is -6, -2, 2 and 6 for players 1 to 4, on layers 11 to
        // 14.
        for (int p = 1; p <= 4; p++) Make("Player" + p + "StartMarker", null, 4 * p - 10, 0).layer = 10 + p;
        for (int h = 1; h <= 12; h++) Hat(h);
        GameObject floor = Make("Floor", null, 0, -1);
        // The floor is on layer 10, the hats on 9 and the start markers on 11 to 14.
        floor.layer = 10;
        floor.AddComponent<Collider2D>();
    }

    static GameObject CharacterPrefab()
    {
        // The character prefab sits at the origin, so its children's world positions below equal
        // their offsets: ceiling check one up, punch box one ahead, cling check one down.
        GameObject character = EngineHost.MakePrefab(Make("Character"));
        character.AddComponent<Rigidbody2D>();
        character.AddComponent<Collider2D>();
        character.AddComponent<CustomPlatformerCharacter2D>().hatsLayerNumber = 15;
        character.AddComponent<MultiplayerControl>();
        character.AddComponent<AudioSource>();
        PlayerAudio playerAudio = character.AddComponent<PlayerAudio>();
        // Both one-shot clips are 0.3 seconds long.
        playerAudio.PickupHat = new AudioClip("PickupHat", 0.3f);
        playerAudio.PunchHit = new AudioClip("PunchHit", 0.3f);
        Make("CeilingCheck", character.transform, 0, 1);
        Collider2D punchBox = Make("PunchBox", character.transform, 1, 0).AddComponent<Collider2D>();
        punchBox.isTrigger = true;
        // The punch box starts disabled, and the host delivers trigger messages only to enabled
        // colliders. A "touch" on it therefore does nothing until it is enabled.
        punchBox.enabled = false;
        punchBox.gameObject.AddComponent<Punching>();
        GameObject cling = Make("ClingCheck", character.transform, 0, -1);
        // The cling check is a trigger too, but it is enabled from the start.
        cling.AddComponent<Collider2D>().isTrigger = true;
        cling.AddComponent<Clinging>();
        return character;
    }

    static void Hat(int number)
    {
        // Hat n sits at x = 2n - 13, y = 4: Hat1 at -11 and Hat12 at 11, two units apart.
        GameObject hat = Make("Hat" + number, null, 2 * number - 13, 4);
        hat.layer = 9;
        hat.AddComponent<Rigidbody2D>();
        hat.AddComponent<Collider2D>();
        hat.AddComponent<SpriteRenderer>();
        hat.AddComponent<TrailRenderer>();
        hat.AddComponent<HatPickupLogic>();
        // hatHeight is the only hat setting made here; the other hat scripts keep their defaults.
        hat.AddComponent<HatStackPositionLogic>().hatHeight = 0.5f;
        hat.AddComponent<HatThrowLogic>();
        hat.AddComponent<Toss>();
        hat.AddComponent<TrailManager>();
        hat.AddComponent<Teleportable>();
    }

    static void Jukebox()
    {
        GameObject jukebox = Make("JukeboxInitialized");
        // JukeboxLogic's Awake takes the AudioSource from this same object. Awake runs only after
        // the whole scene is built, so the order of these two lines does not matter here.
        jukebox.AddComponent<AudioSource>();
        JukeboxLogic music = jukebox.AddComponent<JukeboxLogic>();
        // Clip lengths in seconds: menu 120, intro 3, main loop 60, fast loop 30 and ending 5.
        music.menuMusic = new AudioClip("MenuMusic", 120);
        music.gameplayIntro = new AudioClip("GameplayIntro", 3);
        music.gameplayMainLoop = new AudioClip("GameplayMainLoop", 60);
        music.gameplayFastLoop = new AudioClip("GameplayFastLoop", 30);
        music.gameplayEnding = new AudioClip("GameplayEnding", 5);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, and position is a world position. A child made
        // without coordinates therefore sits at the origin, not at its parent's place.
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static T Text<T>(string name, string text, Transform parent = null, bool active = true) where T : TMP_Text
    {
        T field = Make(name, parent).AddComponent<T>();
        field.text = text;
        // Objects made inactive here are not awoken with the scene, since loading awakes only
        // objects active in the hierarchy.
        field.gameObject.SetActive(active);
        return field;
    }
}
