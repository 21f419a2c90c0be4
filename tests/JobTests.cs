/*
 * Drives each game job end to end through the GameTest helpers: load a scene or start a match,
 * feed taps, axis pushes and frames, then check what is shown, heard, moved and saved in
 * PlayerPrefs. Players are numbered from 1 in object, button and axis names but saved by slot from
 * 0, so player 1's score is playerScore0 and a win by player 1 saves gameWinner 0. Character
 * values start at 1, and 0 leaves a slot empty. The spans given to Frames sit just past the game's
 * own timings, such as 3.1 to clear the intro.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the game, played from where the job begins.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartMenuPlaysMusicShowsCreditsAndAsksBeforeQuitting()
    {
        Load("Menu_StartMenu");
        Assert.True(Music.isPlaying);
        Assert.Equal("MenuMusic", Music.clip.name);

        // Select swaps the title for the credits and Punch1 swaps them back.
        Tap("Select1");
        Assert.True(Shown("Credits"));
        Assert.False(Shown("Title"));
        Tap("Punch1");
        Assert.False(Shown("Credits"));
        Assert.True(Shown("Title"));

        // Punch2 opens the quit prompt and a second Punch2 closes it, so the Jump1 after that must
        // not quit; only once Punch1 brings the prompt back does Jump1 set QuitCalled.
        Tap("Punch2");
        Assert.True(Shown("QuitPrompt"));
        Tap("Punch2");
        Assert.False(Shown("QuitPrompt"));
        Tap("Jump1");
        Assert.False(EngineHost.QuitCalled);
        Tap("Punch1");
        Tap("Jump1");
        Assert.True(EngineHost.QuitCalled);
    }

    [Fact]
    public void CharacterSelectSavesEachSlotOnceTwoAreLockedIn()
    {
        Load("Menu_StartMenu");
        Tap("Start1");
        Assert.Equal("Menu_CharacterSelect", Scene);
        Frame();
        Assert.Equal("At least two players must join", Text("Prompt"));

        // Player 1 joins with Jump1 and Horizontal1 -1 wraps from the first character round to
        // character 3; the second Jump1 locks that in, yet Start1 cannot leave with one player.
        Tap("Jump1");
        Push("Horizontal1", -1);
        Assert.True(Shown("P1Character3"));
        Tap("Jump1");
        Tap("Start1");
        Assert.Equal("Menu_CharacterSelect", Scene);

        // Player 3 joining makes two, so the prompt asks to lock in; Start stays ignored until
        // player 3's second Jump locks in as well.
        Tap("Jump3");
        Assert.Equal("Press 'A' to lock in selections", Text("Prompt"));
        Tap("Start1");
        Assert.Equal("Menu_CharacterSelect", Scene);
        Tap("Jump3");
        Assert.Equal("Press 'Start' to continue", Text("Prompt"));
        Tap("Start3");

        Assert.Equal("Menu_LevelSelect", Scene);
        // Player 1's choice is saved in slot 0 as 3, player 3's untouched first character in slot
        // 2 as 1, and the slots nobody joined as 0.
        Assert.Equal(new[] { 3, 0, 1, 0 }, new[] { 0, 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("playerCharacter" + i)));
    }

    [Fact]
    public void LevelSelectPicksLevelThenModeAndStarts()
    {
        Load("Menu_LevelSelect");
        // Player 1 moves right and confirms the level, then player 2 moves left and confirms the
        // mode, so either pad drives this menu; the pair lands on Level_Two and KeepAway.
        Push("Horizontal1", 1);
        Tap("Jump1");
        Assert.Equal("Press 'A' to select game type", Text("Prompt"));
        Push("Horizontal2", -1);
        Tap("Jump2");
        Assert.Equal("Press 'START' to play", Text("Prompt"));
        Tap("Start1");

        Assert.Equal("Level_Two", Scene);
        Assert.Equal("KeepAway", PlayerPrefs.GetString("gameType"));
    }

    [Fact]
    public void MatchStartPlacesChosenCharactersAndPlaysTheIntro()
    {
        Load("Menu_StartMenu");
        // Slot 1 stays at 0, so only players 1 and 3 are placed and Player(2) is null.
        PlayerPrefs.SetInt("playerCharacter0", 2);
        PlayerPrefs.SetInt("playerCharacter2", 3);
        PlayerPrefs.SetString("gameType", "CollectHats");
        Load(Scenes.Levels[0]);

        CustomPlatformerCharacter2D first = Player(1), third = Player(3);
        Assert.Null(Player(2));
        Assert.Equal(-6f, first.transform.position.x);
        // Each player and that player's hats get their own layers; player 3's are each two above
        // player 1's, 13 and 17 against 11 and 15.
        Assert.Equal(new[] { 11, 15 }, new[] { first.gameObject.layer, first.hatsLayerNumber });
        Assert.Equal(new[] { 13, 17 }, new[] { third.gameObject.layer, third.hatsLayerNumber });
        // Character 3 in slot 2 makes player 3's puppet a copy of Puppet3, parented under the
        // player's own transform.
        Assert.Equal("Puppet3(Clone)", third.anim.gameObject.name);
        Assert.Same(third.transform, third.puppetController.transform.parent);
        Assert.False(Named("Player2Icon").GetComponent<Image>().enabled);
        Assert.False(Shown("Player2Count") || Shown("Player2StartMarker") || Shown("Player4Count"));
        Assert.True(Shown("Player1Count"));

        Assert.Equal("Collect Ten Hats To Win!", Text("StartGameText"));
        Assert.Equal("GameplayIntro", Music.clip.name);
        Assert.False(Controller.gameActive);

        // Just past the intro the banner goes, the start sound plays, the music moves to the main
        // loop and play begins.
        Frames(3.1f);
        Assert.False(Shown("StartGameText"));
        Assert.True(Named("StartGameSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal("GameplayMainLoop", Music.clip.name);
        Assert.True(Controller.gameActive);
    }

    [Fact]
    public void PlayerMovesJumpsOffTheFloorPunchesAndThrows()
    {
        StartMatch("CollectHats", 1, 1);
        CustomPlatformerCharacter2D player = Player(1);
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();

        // With Horizontal1 at -1 the first jump gives only sideways speed, -10, as the player has
        // not touched the floor; once ClingCheck's trigger meets Floor, a jump adds upward speed.
        EngineHost.SetAxis("Horizontal1", -1);
        Tap("Jump1");
        Assert.Equal(new Vector2(-10, 0), body.velocity);
        EngineHost.TriggerEnter(Part(1, "ClingCheck"), Named("Floor"));
        Tap("Jump1");
        Assert.True(body.velocity.y > 0);

        // Holding Punch1 for one frame turns the punch box on; half a second after release it is
        // off again.
        EngineHost.SetButton("Punch1", true);
        Frame();
        Assert.True(Part(1, "PunchBox").GetComponent<Collider2D>().enabled);
        EngineHost.SetButton("Punch1", false);
        Frames(0.5f);
        Assert.False(Part(1, "PunchBox").GetComponent<Collider2D>().enabled);

        // With a hat worn, a Punch tap throws it instead: the stack empties and the hat turns
        // lethal.
        PickUp(1, 1);
        Tap("Punch1");
        Assert.Empty(player.hats);
        Assert.True(Hat(1).GetComponent<HatThrowLogic>().isLethal);
    }

    [Fact]
    public void HatsStackFollowGetKnockedOffAndGoBackAtMatchStart()
    {
        StartMatch("CollectHats", 1, 1);
        CustomPlatformerCharacter2D wearer = Player(1);
        PickUp(1, 1, 2);
        // Hats stack in pickup order, and each worn hat's trail takes the wearer's colour,
        // getColor(0) for player 1's slot.
        Assert.Equal(new[] { "Hat1", "Hat2" }, wearer.hats.Select(h => h.gameObject.name));
        Assert.Equal("PickupHat", wearer.GetComponent<AudioSource>().lastOneShot.name);
        Assert.Equal(InitialGameSetup.getColor(0), Hat(2).GetComponent<TrailRenderer>().material.color);

        // One frame after the wearer moves to (5, 0, 0) the bottom hat sits exactly one unit
        // above, while the second has closed only part of the gap; a second later it is nearer but
        // not past 5.
        wearer.transform.position = new Vector3(5, 0, 0);
        Frame();
        Assert.Equal(new Vector3(5, 1, 0), Hat(1).transform.position);
        float lagging = Hat(2).transform.position.x;
        Assert.InRange(lagging, 4.6f, 4.99f);
        Frames(1);
        Assert.InRange(Hat(2).transform.position.x, lagging, 5);

        // Player 2's punch box reaching the bottom hat knocks the whole stack off and unparents
        // it; striking the loose Hat2 again must raise no errors.
        Tap("Punch2");
        EngineHost.TriggerEnter(Part(2, "PunchBox"), Hat(1));
        Assert.Empty(wearer.hats);
        Assert.Null(Hat(2).transform.parent);
        Assert.Empty(Errors(() => EngineHost.TriggerEnter(Part(2, "PunchBox"), Hat(2))));

        Controller.beginNewGame();
        Assert.Equal(new Vector3(-11, 4, 0), Hat(1).transform.position);
    }

    [Fact]
    public void CollectHatsCountsWornHatsAndTenWin()
    {
        StartMatch("CollectHats", 1, 1);
        // Player 2's one hat makes both counts show; player 1's sixth pickup shows 6 with a change
        // of +1.
        PickUp(2, 12);
        PickUp(1, 1, 2, 3, 4, 5, 6);
        Assert.Equal(new[] { "6", "+1" }, new[] { Text("Player1Count"), Text("Player1CountChangeText") });
        Assert.True(Shown("Player1CountChangeText"));
        Assert.Equal("1", Text("Player2Count"));
        // Six hats is not yet close to ending; the seventh turns it on, switches to the fast music
        // and pulses the leader's display.
        Assert.False(Controller.closeToEnding);

        PickUp(1, 7);
        Assert.True(Controller.closeToEnding);
        Assert.Equal("GameplayFastLoop", Music.clip.name);
        Assert.Equal("DisplayPulse", Named("Player1DisplayHolder").GetComponent<Animator>().playedState);

        PickUp(1, 8, 9, 10);
        Assert.True(Controller.gameOver);
        Assert.Equal(0, PlayerPrefs.GetInt("gameWinner"));
        Assert.Equal(10, PlayerPrefs.GetInt("playerScore0"));
    }

    [Fact]
    public void LandHitsCountsTheThrowersHitsAndFlashesItsColour()
    {
        StartMatch("GetHits", 1, 1);
        PickUp(1, 1);
        PickUp(2, 2, 3);
        // Player 1 throws Hat1 into player 2's body: player 2 loses its hats, and only the
        // thrower's count rises, to 1.
        Tap("Punch1");
        EngineHost.Collide(Hat(1), Player(2).gameObject);

        Assert.Empty(Player(2).hats);
        Assert.Equal(1, Player(1).hitsLandedThisGame);
        Assert.Equal("1", Text("Player1Count"));
        Assert.Equal("0", Text("Player2Count"));
        Assert.Contains(EngineHost.SceneObjects, go => go.GetComponent<HitAnimLogic>() != null
            && go.GetComponent<SpriteRenderer>().enabled && go.GetComponent<SpriteRenderer>().color.Equals(InitialGameSetup.getColor(0)));
    }

    [Fact]
    public void KeepAwayCountsDownAndScoresWornHatsAtZero()
    {
        StartMatch("KeepAway", 1, 1);
        PickUp(1, 1, 2);
        // The countdown starts at 10, so one second shows 9 and worn hats score nothing yet; at
        // ten seconds player 1's two hats add 2 while hatless player 2 stays at 0.
        Frames(1);
        Assert.Equal("9", Text("GameInfoText"));
        Assert.Equal("0", Text("Player1Count"));
        Frames(9);
        Assert.Equal("Score!", Text("GameInfoText"));
        Assert.Equal("2", Text("Player1Count"));
        Assert.Equal("0", Text("Player2Count"));
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndQuitsToTheStartMenu()
    {
        StartMatch("CollectHats", 1, 1);
        // Any player's Start pauses, dropping time scale and global volume to 0 and pausing the
        // music; Start from another player restores all three.
        Tap("Start2");
        Assert.True(Shown("PauseMenu"));
        Assert.Equal(new[] { 0f, 0f }, new[] { Time.timeScale, AudioListener.volume });
        Assert.True(Music.isPaused);
        Tap("Start1");
        Assert.Equal(new[] { 1f, 1f }, new[] { Time.timeScale, AudioListener.volume });
        Assert.True(Music.isPlaying);
        Assert.False(Shown("PauseMenu"));

        // While paused, Select swaps the resume hint for the quit prompt, and confirming must
        // leave the start menu running at time scale 1.
        Tap("Start1");
        Tap("Select1");
        Assert.True(Shown("QuitText"));
        Assert.False(Shown("StartToResumeText"));
        Tap("Jump1");
        Assert.Equal("Menu_StartMenu", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MatchEndShowsTheWinnerSavesScoresAndContinuesAfterThreeSeconds()
    {
        StartMatch("CollectHats", 2, 3);
        PickUp(2, 12);
        PickUp(1, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10);

        Assert.Equal("Player 1 Wins!", Text("PlayerWinText"));
        Assert.True(Shown("PlayerWinText"));
        Assert.True(Shown("GameOverText"));
        // Only the winner's character picture shows, WinCharacter2 for player 1's character 2, and
        // every worn hat is taken off.
        Assert.True(Shown("WinCharacter2"));
        Assert.False(Shown("WinCharacter1") || Shown("WinCharacter3"));
        Assert.True(Player(1).anim.parameters["Victory"]);
        Assert.True(Player(2).anim.parameters["Defeat"]);
        Assert.Empty(Player(1).hats);
        Assert.Empty(Player(2).hats);
        Assert.Equal(new[] { 10, 1, 0, 0, 0, 1 }, new[] { "playerScore0", "playerScore1", "playerScore2", "playerScore3", "gameWinner", "winCount0" }.Select(PlayerPrefs.GetInt));

        // Start is ignored and the hint hidden until three seconds pass, so the tap at 2.5 s stays
        // on the level; at 3 s the hint shows and player 2's Start opens the stats.
        Frames(2.5f);
        Tap("Start1");
        Assert.False(Shown("PressStartText"));
        Assert.Equal(Scenes.Levels[0], Scene);
        Frames(0.5f);
        Assert.True(Shown("PressStartText"));
        Tap("Start2");
        Assert.Equal("Menu_GameStats", Scene);
    }

    [Fact]
    public void CameraFramesAllPlayers()
    {
        StartMatch("CollectHats", 1, 1);
        Player(1).transform.position = new Vector3(10, 0, 0);
        Player(2).transform.position = new Vector3(40, 10, 0);
        // getFrustumWidth gets the camera's distance to z = 0, which is -z, and both x values, 10
        // and 40, must lie within half a width either side of the centre.
        Frames(10);

        Transform view = Named("MainCamera").transform;
        float halfWidth = Named("MainCamera").GetComponent<SmashStyleCamera>().getFrustumWidth(-view.position.z) / 2;
        Assert.InRange(10, view.position.x - halfWidth, view.position.x + halfWidth);
        Assert.InRange(40, view.position.x - halfWidth, view.position.x + halfWidth);
        Assert.InRange(view.position.y, 0, 10);
    }

    [Fact]
    public void MenuButtonsMoveTheHighlightAndCycleOptionsWrapping()
    {
        Load("Menu_StartMenu");
        SelectionButton first = Named("Button1").GetComponent<SelectionButton>();
        SelectionButton second = Named("Button2").GetComponent<SelectionButton>();
        Assert.True(first.selected);

        // Vertical1 +1 moves to the next button and wraps from the last to the first; -1 wraps the
        // other way.
        Push("Vertical1", 1);
        Assert.Equal(new[] { false, true }, new[] { first.selected, second.selected });
        Push("Vertical1", 1);
        Assert.Equal(new[] { true, false }, new[] { first.selected, second.selected });
        Push("Vertical1", -1);
        Assert.True(second.selected);

        // Horizontal1 cycles only the highlighted button's options, X to Y and back, so Button1
        // keeps Option A.
        Push("Horizontal1", 1);
        Assert.Equal("Option Y", Text("Button2"));
        Push("Horizontal1", 1);
        Assert.Equal("Option X", Text("Button2"));
        Push("Horizontal1", -1);
        Assert.Equal("Option Y", Text("Button2"));
        Assert.Equal("Option A", Text("Button1"));
    }
}
