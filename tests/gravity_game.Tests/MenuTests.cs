/*
 * runs each menu check in a game of its own, in a separate process, signed in through the harness.
 * The checks move the menu cursor with key presses and read the game's private fields to see which
 * screen and entry are showing. They cover the locked editor entry, the level select limits, trial
 * mode, the options toggles and the credits. They also cover leaving in trial and in full mode,
 * and a save written by one harness and loaded by another.
 */
using System;
using System.IO;
using gravity_game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuSkipsTheLockedLevelEditorUntilItIsUnlocked()
    {
        OwnProcess.Run(typeof(MenuTests), nameof(mainMenuSkipsTheLockedLevelEditorUntilItIsUnlocked));
    }

    public static void mainMenuSkipsTheLockedLevelEditorUntilItIsUnlocked()
    {
        GameHarness h = new GameHarness();
        h.SignIn();
        Assert.False(h.world.unlockleveleditor);
        h.Press(Keys.Down);
        // with the editor locked, Down from entry 1 goes straight to 3 and Up comes back to 1,
        // skipping entry 2.
        Assert.Equal(3, h.Get<byte>("menu_select"));
        h.Press(Keys.Up);
        Assert.Equal(1, h.Get<byte>("menu_select"));

        h.world.unlockleveleditor = true;
        h.Press(Keys.Down);
        // once the editor is unlocked, the same Down stops at 2 and Enter opens the editor.
        Assert.Equal(2, h.Get<byte>("menu_select"));
        h.Press(Keys.Enter);
        Assert.True(h.Get<bool>("inlevelediter"));
        Assert.False(h.Get<bool>("gamemenu"));
    }

    [Fact]
    public void LevelSelectOpensOnlyCompletedLevelsPlusTwo()
    {
        OwnProcess.Run(typeof(MenuTests), nameof(levelSelectOpensOnlyCompletedLevelsPlusTwo));
    }

    public static void levelSelectOpensOnlyCompletedLevelsPlusTwo()
    {
        GameHarness h = new GameHarness(false);
        h.SignIn();
        h.Press(Keys.Enter);
        Assert.Equal(1, h.Get<byte>("menulevel"));
        // set after the menu opened; LvlCompleat 3 lets the cursor reach index 2 and no further,
        // so the later Right presses are spent at that limit.
        h.world.player1.LvlCompleat = 3;
        for (int i = 0; i < 5; i++)
        {
            h.Press(Keys.Right);
        }
        Assert.Equal(2, h.world.lvlselected);

        h.Press(Keys.E);
        h.Press(Keys.Enter);
        Assert.True(h.Get<bool>("gamemenu")); // the next set of ten is still locked
        h.Press(Keys.Q);

        h.Press(Keys.Back);
        Assert.Equal(0, h.Get<byte>("menulevel"));
    }

    [Fact]
    public void TrialModeKeepsToTheFourDemoLevelsAndSavesNothing()
    {
        OwnProcess.Run(typeof(MenuTests), nameof(trialModeKeepsToTheFourDemoLevelsAndSavesNothing));
    }

    public static void trialModeKeepsToTheFourDemoLevelsAndSavesNothing()
    {
        GameHarness h = new GameHarness(true);
        h.SignIn();
        h.Press(Keys.Enter);
        // even with 30 levels completed, trial mode stops the cursor at index 3, the last of the
        // four demo levels.
        h.world.player1.LvlCompleat = 30;
        for (int i = 0; i < 6; i++)
        {
            h.Press(Keys.Right);
        }
        Assert.Equal(3, h.world.lvlselected);

        h.Press(Keys.Enter);
        h.Frames(40);
        h.WalkToExitAndLeave();
        Assert.True(h.world.CompleatedLevels[3]);
        // in trial, neither the player's own save nor the shared save is written, though the level
        // still counts as completed.
        Assert.False(File.Exists(h.SaveFile(h.world.player1.name + " Save", "savegame.sav")));
        Assert.False(File.Exists(h.SaveFile("TheGravityEffect", "savegame.sav")));
    }

    [Fact]
    public void OptionsToggleTheSenseButtonRumbleAndMusic()
    {
        OwnProcess.Run(typeof(MenuTests), nameof(optionsToggleTheSenseButtonRumbleAndMusic));
    }

    public static void optionsToggleTheSenseButtonRumbleAndMusic()
    {
        GameHarness h = new GameHarness();
        h.SignIn();
        h.Press(Keys.Down);
        h.Press(Keys.Enter);
        // with the editor locked, Down lands on entry 3, and Enter there opens menu level 6. Each
        // Enter below flips the highlighted option and each Down moves to the next one.
        Assert.Equal(6, h.Get<byte>("menulevel"));
        h.Press(Keys.Enter);
        Assert.False(h.world.player1.senceuseb);
        h.Press(Keys.Down);
        h.Press(Keys.Enter);
        Assert.False(h.world.player1.rumbleuse);
        h.Press(Keys.Down);
        h.Press(Keys.Enter);
        Assert.False(h.world.player1.musicon);
        // two more frames let the audio engine act on the music being turned off.
        h.Frames(2);
        Assert.False(h.world.AudioEngine.Tracks[h.world.AudioEngine.currenttrack].IsPlaying);

        h.Press(Keys.Back);
        Assert.Equal(0, h.Get<byte>("menulevel"));
    }

    [Fact]
    public void CreditsRollAndEnterLeavesThem()
    {
        OwnProcess.Run(typeof(MenuTests), nameof(creditsRollAndEnterLeavesThem));
    }

    public static void creditsRollAndEnterLeavesThem()
    {
        GameHarness h = new GameHarness();
        h.SignIn();
        h.Press(Keys.Down);
        h.Press(Keys.Enter);
        for (int i = 0; i < 3; i++)
        {
            h.Press(Keys.Down);
        }
        h.Press(Keys.Enter);
        Assert.True(h.Get<bool>("creaditmode"));
        int offset = h.Get<int>("creditoffset");
        h.Frames(5);
        // within five frames creditoffset has fallen, so the credits have started to move.
        Assert.True(h.Get<int>("creditoffset") < offset);
        h.Press(Keys.Enter);
        Assert.False(h.Get<bool>("creaditmode"));
    }

    [Fact]
    public void ExitInTrialShowsTheBuyScreenWhichSellsNothing()
    {
        OwnProcess.Run(typeof(MenuTests), nameof(exitInTrialShowsTheBuyScreenWhichSellsNothing));
    }

    public static void exitInTrialShowsTheBuyScreenWhichSellsNothing()
    {
        GameHarness h = new GameHarness(true);
        bool exiting = false;
        // the Exiting event tells whether the game was closed, since the test goes on running
        // afterwards.
        h.game.Exiting += (s, e) => exiting = true;
        h.SignIn();
        // Up from entry 1 lands on entry 4, the exit entry.
        h.Press(Keys.Up);
        Assert.Equal(4, h.Get<byte>("menu_select"));
        h.Press(Keys.Enter);
        Assert.True(h.Get<bool>("ShowSplashScreen"));
        h.Press(Keys.Enter);
        Assert.True(h.Get<bool>("shownotbuy"));
        // IsTrialMode only returns Guide.SimulateTrialMode, which the harness set to true, so
        // trial mode is still on behind the buy screen.
        Assert.True(Guide.IsTrialMode);

        h.Press(Keys.B);
        Assert.False(h.Get<bool>("ShowSplashScreen"));
        Assert.False(h.Get<bool>("shownotbuy"));
        Assert.True(h.Get<bool>("gamemenu"));
        Assert.False(exiting);
        h.Press(Keys.Enter);
        // the cursor is still on the exit entry, so two Enters reach the buy screen again, and X
        // there closes the game.
        h.Press(Keys.Enter);
        Assert.True(h.Get<bool>("shownotbuy"));
        h.Press(Keys.X);
        Assert.True(exiting);
    }

    [Fact]
    public void ExitInFullModeSavesAndClosesTheGameAndTheNextStartLoadsTheSaves()
    {
        OwnProcess.Run(typeof(MenuTests), nameof(exitInFullModeSavesAndClosesTheGameAndTheNextStartLoadsTheSaves));
    }

    public static void exitInFullModeSavesAndClosesTheGameAndTheNextStartLoadsTheSaves()
    {
        GameHarness h = new GameHarness(false);
        bool exiting = false;
        h.game.Exiting += (s, e) => exiting = true;
        h.SignIn();
        h.world.player1.LvlCompleat = 7;
        h.world.CompleatedLevels[4] = true;
        h.world.player1.musicon = false;
        h.world.player1.lift.lvl = 3;
        h.world.BestTimes[4, 0] = new TimeSpan(0, 0, 1, 2, 300);
        h.world.BestTimesName[4, 0] = "somebody";
        h.Press(Keys.Up);
        h.Press(Keys.Enter);
        h.Frames(2);
        Assert.True(exiting);
        Assert.True(File.Exists(h.SaveFile(h.world.player1.name + " Save", "savegame.sav")));

        // a second game on the same save folder, so its sign-in finds the first game's save.
        GameHarness next = new GameHarness(false, h.savefolder);
        next.SignIn();
        Assert.Equal(7, next.world.player1.LvlCompleat);
        Assert.True(next.world.CompleatedLevels[4]);
        Assert.False(next.world.player1.musicon);
        Assert.Equal(3, next.world.player1.lift.lvl);
        Assert.Equal(new TimeSpan(0, 0, 1, 2, 300), next.world.BestTimes[4, 0]);
        Assert.Equal("somebody", next.world.BestTimesName[4, 0]);

        // a profile saved by a version that kept no secrets still loads
        worldobject w = next.world;
        // built from the loaded world, so it keeps lift level 3, while LvlCompleat is set to 9 to
        // show the file was really read.
        SaveGameData older = new SaveGameData(ref w);
        older.version = 2.2f;
        older.secrets = null;
        older.LvlCompleat = 9;
        using (FileStream stream = File.Open(h.SaveFile(w.player1.name + " Save", "savegame.sav"), FileMode.Create))
        {
            new System.Xml.Serialization.XmlSerializer(typeof(SaveGameData)).Serialize(stream, older);
        }
        w.player1.load(ref w);
        Assert.Equal(9, w.player1.LvlCompleat);
        Assert.Equal(3, w.player1.lift.lvl);
    }
}
