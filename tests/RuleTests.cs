/*
 * Pins the edges the jobs depend on: the exact point where a state turns on or off, what each back
 * or confirm press does in menus and pause, and which input is ignored. Most tests set values
 * directly, through tossMyHats, updateField, hitsLandedThisGame or the current culture, and then
 * call the game's methods, so each threshold is checked one step either side.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ScoreFieldShowsARiseAsPlusAFallAsMinusAndNoChangeAsNothing()
    {
        StartMatch("CollectHats", 1, 1);
        LiquidGUI gui = Named("GUI").GetComponent<LiquidGUI>();
        // From 0, a new value of 3 shows +3; falling to 1 shows " -2" with a leading space;
        // setting 1 again writes nothing, so the last difference stays.
        gui.updateField(0, 3);
        Assert.Equal(new[] { "3", "+3" }, new[] { Text("Player1Count"), Text("Player1CountChangeText") });
        gui.updateField(0, 1);
        Assert.Equal(new[] { "1", " -2" }, new[] { Text("Player1Count"), Text("Player1CountChangeText") });
        gui.updateField(0, 1);
        Assert.Equal(" -2", Text("Player1CountChangeText"));
    }

    [Fact]
    public void CollectHatsStaysCloseToEndingUntilNobodyHasSix()
    {
        StartMatch("CollectHats", 1, 1);
        PickUp(1, 1, 2, 3, 4, 5, 6, 7);
        // tossMyHats(i) leaves the first i hats: keeping six of seven holds closeToEnding on,
        // though six alone never turns it on, and keeping five turns it off.
        Player(1).tossMyHats(6);
        Assert.True(Controller.closeToEnding);
        Player(1).tossMyHats(5);
        Assert.False(Controller.closeToEnding);
        Assert.Equal("GameplayMainLoop", Music.clip.name);
        Assert.Equal("DisplayIdle", Named("Player1DisplayHolder").GetComponent<Animator>().playedState);
    }

    [Fact]
    public void KeepAwayScoresOnlyAtTheTickAndATieAtTheLimitGoesToTheLowerSlot()
    {
        // Players 2 and 4 wear six hats each; ticks at 10, 20 and 30 s give 3 × 6 = 18 each by 31
        // s, close to ending but not over.
        StartMatch("KeepAway", 0, 1, 0, 1);
        PickUp(2, 1, 2, 3, 4, 5, 6);
        PickUp(4, 7, 8, 9, 10, 11, 12);
        Frames(31);
        Assert.Equal(new[] { "18", "18" }, new[] { Text("Player2Count"), Text("Player4Count") });
        Assert.True(Controller.closeToEnding);
        Assert.False(Controller.gameOver);
        // The tick at 40 s brings both to 24 at once; the tie goes to the lower slot, index 1 for
        // player 2.
        Frames(10);
        Assert.True(Controller.gameOver);
        Assert.Equal(1, PlayerPrefs.GetInt("gameWinner"));
        Assert.Equal(24, PlayerPrefs.GetInt("playerScore3"));
    }

    [Fact]
    public void LandHitsCountsOnlyTheThrowerSignalsSeventeenOnceAndWinsAtTwenty()
    {
        StartMatch("GetHits", 1, 1);
        Animator display = Named("Player2DisplayHolder").GetComponent<Animator>();
        // The event takes player number 2 while the winner is saved as slot 1; reaching 17 pulses
        // the display, a later 18 does not pulse again, and 20 ends the game.
        Player(2).hitsLandedThisGame = 17;
        Controller.UpdateGameState(GameEvents.HAT_HIT_LANDED, 2);
        Assert.Equal(new[] { "0", "17" }, new[] { Text("Player1Count"), Text("Player2Count") });
        Assert.Equal("DisplayPulse", display.playedState);

        display.Play("DisplayIdle");
        Player(2).hitsLandedThisGame = 18;
        Controller.UpdateGameState(GameEvents.HAT_HIT_LANDED, 2);
        Assert.Equal("DisplayIdle", display.playedState);
        Assert.False(Controller.gameOver);

        Player(2).hitsLandedThisGame = 20;
        Controller.UpdateGameState(GameEvents.HAT_HIT_LANDED, 2);
        Assert.True(Controller.gameOver);
        Assert.Equal(1, PlayerPrefs.GetInt("gameWinner"));
    }

    [Fact]
    public void CharacterSelectUnlocksBeforeLeavingAndGoesBackWithNobodyJoined()
    {
        Load("Menu_CharacterSelect");
        // The first Jump2 joins and the second locks in; each Punch2 steps back one stage, first
        // unlocking, then leaving, and only with nobody joined does Punch1 return to the start
        // menu.
        Tap("Jump2");
        Tap("Jump2");
        Assert.True(Shown("Beam2"));
        Tap("Punch2");
        Assert.False(Shown("Beam2"));
        Assert.False(Shown("PressToJoin2"));
        Tap("Punch2");
        Assert.True(Shown("PressToJoin2"));
        Assert.Equal("Menu_CharacterSelect", Scene);
        Tap("Punch1");
        Assert.Equal("Menu_StartMenu", Scene);
    }

    [Fact]
    public void LevelSelectStartsOnlyWithBothPickedAndBackStepsOneMenu()
    {
        Load("Menu_LevelSelect");
        // With a level picked but no mode, Start does nothing; Punch1 goes back to the level
        // choice, and a second Punch1 to character select.
        Tap("Jump1");
        Tap("Start1");
        Assert.Equal("Menu_LevelSelect", Scene);
        Tap("Punch1");
        Assert.Equal("Press 'A' to select level", Text("Prompt"));
        Assert.True(Shown("LevelHighlight"));
        Assert.False(Shown("ModeHighlight"));
        Tap("Punch1");
        Assert.Equal("Menu_CharacterSelect", Scene);
    }

    [Fact]
    public void LethalHatStrikingAWornHatKnocksItAndThoseAboveOff()
    {
        StartMatch("CollectHats", 1, 1);
        // Player 2's thrown Hat4 striking Hat2, the middle of player 1's three, knocks Hat2 and
        // Hat3 off onto layer 8 and leaves only Hat1.
        PickUp(1, 1, 2, 3);
        PickUp(2, 4);
        Tap("Punch2");
        EngineHost.TriggerEnter(Hat(4), Hat(2));
        Assert.Single(Player(1).hats);
        Assert.Equal(0.5f, Player(1).hatStackHeight);
        Assert.Equal(new[] { 8, 8 }, new[] { Hat(2).layer, Hat(3).layer });
        Assert.Equal("0", Text("Player2Count"));
        Assert.Equal("1", Text("Player1Count"));
    }

    [Fact]
    public void TossedHatCannotBePickedUpForASecond()
    {
        StartMatch("CollectHats", 1, 1);
        PickUp(1, 1);
        // Player 2's pickups right after the toss and at 0.9 s fail; the one at 1.1 s succeeds.
        Player(1).tossMyHats(0);
        PickUp(2, 1);
        Frames(0.9f);
        PickUp(2, 1);
        Assert.Empty(Player(2).hats);
        Frames(0.2f);
        PickUp(2, 1);
        Assert.Single(Player(2).hats);
    }

    [Fact]
    public void ThrowWithoutStickGoesTheWayThePlayerFacesAndTurnsHarmlessBelowFive()
    {
        StartMatch("CollectHats", 1, 1);
        // A Horizontal1 push of -0.8 leaves player 1 facing left, and the throw still goes at full
        // speed that way, (-50, 0), on layer 19.
        Push("Horizontal1", -0.8f);
        PickUp(1, 1);
        Tap("Punch1");
        Rigidbody2D hat = Hat(1).GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector2(-50, 0), hat.velocity);
        Assert.Equal(19, Hat(1).layer);

        // Speed 5 is still lethal; at 4.9 the hat turns harmless, moves to layer 9 and can be
        // picked up again.
        hat.velocity = new Vector2(-5, 0);
        Frame();
        Assert.True(Hat(1).GetComponent<HatThrowLogic>().isLethal);
        hat.velocity = new Vector2(-4.9f, 0);
        Frame();
        Assert.False(Hat(1).GetComponent<HatThrowLogic>().isLethal);
        Assert.Equal(9, Hat(1).layer);
        PickUp(2, 1);
        Assert.Single(Player(2).hats);
    }

    [Fact]
    public void NoInputActsWhilePausedOrDuringTheIntro()
    {
        Load("Menu_StartMenu");
        PlayerPrefs.SetInt("playerCharacter0", 1);
        PlayerPrefs.SetInt("playerCharacter1", 1);
        PlayerPrefs.SetString("gameType", "CollectHats");
        Load(Scenes.Levels[0]);
        Rigidbody2D body = Player(1).GetComponent<Rigidbody2D>();
        EngineHost.SetAxis("Horizontal1", 1);
        Tap("Punch1");
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.False(Part(1, "PunchBox").GetComponent<Collider2D>().enabled);

        // The axis is zeroed before the intro runs out so the player is at rest when Start1
        // pauses, and the zero velocity afterwards shows the pause holding.
        EngineHost.SetAxis("Horizontal1", 0);
        Frames(3.1f);
        Tap("Start1");
        EngineHost.SetAxis("Horizontal1", 1);
        Tap("Punch1");
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.False(Part(1, "PunchBox").GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void PauseQuitPromptGoesBackToResumeOnB()
    {
        StartMatch("CollectHats", 1, 1);
        // Player 2 can answer the quit prompt from player 1's pause; after B, Jump1 does not quit
        // and Start1 resumes at full time.
        Tap("Start1");
        Tap("Select2");
        Tap("Punch2");
        Assert.False(Shown("QuitText"));
        Assert.True(Shown("StartToResumeText"));
        Tap("Jump1");
        Assert.Equal(Scenes.Levels[0], Scene);
        Tap("Start1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CameraStaysWithinTheLevelEdges()
    {
        StartMatch("CollectHats", 1, 1);
        // Both players sit near the top-right corner; after 20 s the view's right and top edges,
        // half the frustum size from its centre, must stay within the level, with 0.01 allowed for
        // float error.
        Player(1).transform.position = new Vector3(49, 34, 0);
        Player(2).transform.position = new Vector3(47, 33, 0);
        Frames(20);

        SmashStyleCamera camera = Named("MainCamera").GetComponent<SmashStyleCamera>();
        Vector3 view = camera.transform.position;
        Assert.True(view.x + camera.getFrustumWidth(-view.z) / 2 <= camera.rightEdge + 0.01f);
        Assert.True(view.y + camera.getFrustumHeight(-view.z) / 2 <= camera.topEdge + 0.01f);
    }

    [Fact]
    public void PlayerColourReadsBackWhatTheStartMenuStoredInAnyLocale()
    {
        Load("Menu_StartMenu");
        Assert.Equal(new Color(0, 0, 1), InitialGameSetup.getColor(1));
        Assert.Equal(new Color(1, 1, 0), InitialGameSetup.getColor(3));

        // German formatting writes a comma as the decimal separator, yet the same colour must come
        // back; finally restores the machine culture for later tests.
        CultureInfo machineCulture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { Assert.Equal(new Color(0, 0, 1), InitialGameSetup.getColor(1)); }
        finally { CultureInfo.CurrentCulture = machineCulture; }
    }
}
