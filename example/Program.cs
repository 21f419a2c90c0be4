/*
 * Drives the game from a text script: it registers the scenes that Scenes builds, loads the start
 * menu, then reads standard input one line at a time. Each line becomes host calls that set
 * buttons and axes, step frames, or deliver collisions, triggers and moves. Named resolves object
 * names for those commands, and maps PlayerN to the character whose MultiplayerControl has that
 * number. Where, Show and prefs print state back. A bad line prints a question mark and the loop
 * goes on until input ends or the game calls quit.
 */
using System;
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the game's scenes, loads the start menu and plays the commands
/// read from standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Registration must come before the first load, because LoadScene looks the builder up by
        // scene name.
        Scenes.Register();
        // Subscribed before the first load, so the start menu's own load is printed too.
        EngineHost.SceneLoaded += sceneName => Console.WriteLine("scene " + sceneName);
        EngineHost.LoadScene("Menu_StartMenu");
        string line;
        // QuitCalled is checked before each read, so lines after a quit are left unread.
        while (!EngineHost.QuitCalled && (line = Console.ReadLine()) != null)
        {
            try
            {
                Play(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // Missing words give IndexOutOfRangeException, bad numbers FormatException, and
                // absent or inactive names ArgumentException; any other exception still ends the
                // program.
                Console.WriteLine("? " + e.Message);
            }
        }
        if (EngineHost.QuitCalled) Console.WriteLine("quit");
    }

    static void Play(string[] words)
    {
        // RemoveEmptyEntries turns a blank or all-space line into an empty array, which is ignored
        // here.
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "press": EngineHost.SetButton(words[1], true); break;
            case "release": EngineHost.SetButton(words[1], false); break;
            // Run(FrameSeconds) rounds to exactly one frame, so tap holds the button down for one
            // frame and then up for one more.
            case "tap":
                EngineHost.SetButton(words[1], true);
                EngineHost.Run(EngineHost.FrameSeconds);
                EngineHost.SetButton(words[1], false);
                EngineHost.Run(EngineHost.FrameSeconds);
                break;
            case "axis": EngineHost.SetAxis(words[1], Number(words[2])); break;
            case "wait": EngineHost.Run(Number(words[1])); break;
            case "hit": EngineHost.Collide(Named(words[1]), Named(words[2])); break;
            case "touch": EngineHost.TriggerEnter(Named(words[1]), Named(words[2])); break;
            case "leave": EngineHost.TriggerExit(Named(words[1]), Named(words[2])); break;
            case "move":
                Transform moved = Named(words[1]).transform;
                // Only x and y come from the command and z is kept: "move Hat3 1.5 2" puts Hat3 at
                // (1.5, 2, its old z). No physics message is sent for the move.
                moved.position = new Vector3(Number(words[2]), Number(words[3]), moved.position.z);
                break;
            case "where": Where(words[1]); break;
            case "show": Show(); break;
            case "prefs":
                foreach (var saved in EngineHost.SavedValues) Console.WriteLine("  " + saved.Key + " = " + saved.Value);
                break;
            default: Console.WriteLine("? unknown command " + words[0]); break;
        }
    }

    /// <summary>
    /// The invariant culture makes a point the decimal separator whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>An active object by name; PlayerN is player N's character, and a path after / a child.</summary>
    static GameObject Named(string path)
    {
        string[] names = path.Split('/');
        GameObject found = GameObject.Find(names[0]);
        // Substring(6) is what follows "Player", so "Player2" becomes the scene object whose
        // playerNumber is 2, the last such if several. "Player1DisplayHolder" fails TryParse and
        // stays a plain lookup.
        if (names[0].StartsWith("Player") && int.TryParse(names[0].Substring(6), out int playerNumber))
        {
            foreach (GameObject go in EngineHost.SceneObjects)
            {
                MultiplayerControl control = go.GetComponent<MultiplayerControl>();
                if (control != null && control.playerNumber == playerNumber) found = go;
            }
        }
        // Each later part is a child of the one before: "Player1/PunchBox" is player 1's PunchBox.
        // A missing child gives null and stops the walk.
        for (int i = 1; found != null && i < names.Length; i++) found = found.transform.Find(names[i])?.gameObject;
        // A character taken from SceneObjects may be inactive, so activity is checked for every
        // path.
        if (found == null || !found.activeInHierarchy) throw new ArgumentException("no active object " + path);
        return found;
    }

    static void Where(string path)
    {
        GameObject go = Named(path);
        string line = "  " + path + " at " + go.transform.position + " layer " + go.layer;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body != null) line += " velocity " + body.velocity;
        TrailRenderer trail = go.GetComponent<TrailRenderer>();
        // The trail's colour comes from its material, and on or off is the renderer's enabled
        // flag.
        if (trail != null) line += " trail " + trail.material.color + (trail.enabled ? " on" : " off");
        Console.WriteLine(line);
    }

    /// <summary>What a player would see and hear: texts, pictures, flashes, animations and sound.</summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume);
        foreach (GameObject go in EngineHost.SceneObjects)
        {
            string hidden = go.activeInHierarchy ? "" : " (hidden)";
            TMP_Text text = go.GetComponent<TMP_Text>();
            if (text != null) Console.WriteLine("  " + go.name + ": \"" + text.text + "\"" + hidden + (text.outlineWidth > 0 ? " (highlighted)" : ""));
            Image image = go.GetComponent<Image>();
            // A picture counts as hidden when its object is inactive or when the Image itself is
            // disabled.
            if (image != null) Console.WriteLine("  " + go.name + ": picture " + image.sprite?.name + (image.enabled ? hidden : " (hidden)"));
            SpriteRenderer flash = go.GetComponent<SpriteRenderer>();
            // Only enabled sprite renderers on objects with HitAnimLogic are printed, so hats'
            // sprite renderers never appear.
            if (flash != null && flash.enabled && go.GetComponent<HitAnimLogic>() != null) Console.WriteLine("  " + go.name + ": flash " + flash.color);
            Animator animator = go.GetComponent<Animator>();
            // playedState stays null until the animator's Play is first called.
            if (animator != null && animator.playedState != null) Console.WriteLine("  " + go.name + ": animation " + animator.playedState);
            if (animator != null)
                foreach (var parameter in animator.parameters) Console.WriteLine("  " + go.name + ": " + parameter.Key + " " + parameter.Value);
            AudioSource sound = go.GetComponent<AudioSource>();
            if (sound != null && sound.clip != null)
                Console.WriteLine("  " + go.name + ": sound " + sound.clip.name + (sound.isPlaying ? " playing" : sound.isPaused ? " paused" : " stopped") + (sound.loop ? ", looping" : ""));
            // Only the latest one-shot is kept, and it stays listed after it would have ended.
            if (sound != null && sound.lastOneShot != null) Console.WriteLine("  " + go.name + ": last sound " + sound.lastOneShot.name);
        }
    }
}
