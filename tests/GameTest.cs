using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example does: the example's scenes, the engine stand-in's host side and
/// input set by the test.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        EngineHost.Reset();
        Scenes.Register();
    }

    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static GameController Controller => Named("GameController").GetComponent<GameController>();
    protected static AudioSource Music => Named("JukeboxInitialized").GetComponent<AudioSource>();

    protected static void Frames(float seconds) => EngineHost.Run(seconds);
    protected static void Frame() => EngineHost.Run(EngineHost.FrameSeconds);

    protected static void Tap(string button)
    {
        EngineHost.SetButton(button, true);
        Frame();
        EngineHost.SetButton(button, false);
        Frame();
    }

    protected static void Push(string axis, float value)
    {
        EngineHost.SetAxis(axis, value);
        Frame();
        EngineHost.SetAxis(axis, 0);
        Frame();
    }

    protected static void Load(string scene)
    {
        EngineHost.LoadScene(scene);
        Frame();
    }

    /// <summary>A scene object by name, shown or hidden.</summary>
    protected static GameObject Named(string name) => EngineHost.SceneObjects.First(go => go.name == name);
    protected static bool Shown(string name) => Named(name).activeInHierarchy;
    protected static string Text(string name) => Named(name).GetComponent<TMP_Text>().text;

    /// <summary>
    /// What the menus leave behind (the players' colours, each slot's character and the mode),
    /// then the level, played until its intro is over.
    /// </summary>
    protected static void StartMatch(string gameType, params int[] characters)
    {
        Load("Menu_StartMenu");
        for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("playerCharacter" + i, i < characters.Length ? characters[i] : 0);
        PlayerPrefs.SetString("gameType", gameType);
        Load(Scenes.Levels[0]);
        Frames(3.1f);
    }

    protected static CustomPlatformerCharacter2D Player(int playerNumber)
    {
        foreach (GameObject go in EngineHost.SceneObjects)
        {
            MultiplayerControl control = go.GetComponent<MultiplayerControl>();
            if (control != null && control.playerNumber == playerNumber) return go.GetComponent<CustomPlatformerCharacter2D>();
        }
        return null;
    }

    protected static GameObject Part(int playerNumber, string child) => Player(playerNumber).transform.Find(child).gameObject;
    protected static GameObject Hat(int number) => Named("Hat" + number);

    /// <summary>The exceptions that the engine printed while the action ran.</summary>
    protected static string Errors(Action action)
    {
        TextWriter console = Console.Error;
        StringWriter errors = new StringWriter();
        Console.SetError(errors);
        try { action(); }
        finally { Console.SetError(console); }
        return errors.ToString();
    }

    protected static void PickUp(int playerNumber, params int[] hats)
    {
        foreach (int hat in hats) EngineHost.Collide(Player(playerNumber).gameObject, Hat(hat));
    }
}
