using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using gravity_game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs one Game1 frame by frame, as the program does, with keys held down through MonoGame's own
/// keyboard state and saves kept in a folder of the test's own. MonoGame keeps one audio system
/// per process, so each harness starts a new Game1 beside the earlier ones rather than after them.
/// </summary>
public class GameHarness
{
    public Game1 game;
    public string savefolder;

    public GameHarness(bool trial = true, string insavefolder = null)
    {
        // Each harness gets its own save folder unless one is passed in. Passing an earlier
        // harness's folder lets a new game read what the first one saved.
        savefolder = insavefolder ?? Path.Combine(Path.GetTempPath(), "gravity_game_tests", Guid.NewGuid().ToString("N"));
        // Storage writes under this folder, which is why SaveFile builds paths as
        // savefolder/gravity_game/container/file.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", savefolder);
        // Set before Game1 is created.
        Guide.SimulateTrialMode = trial;
        game = new Game1();
        game.RunOneFrame();
    }

    public static List<Keys> heldkeys
    {
        // MonoGame's private static key list. A key added here reads as held on the next frame for
        // every harness in the process.
        get { return (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }
    }

    public T Get<T>(string field)
    {
        // A wrong field name makes GetField return null, and the call then throws
        // NullReferenceException.
        return (T)typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(game);
    }

    public void Set(string field, object value)
    {
        typeof(Game1).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).SetValue(game, value);
    }

    public string SaveFile(string container, string file)
    {
        return Path.Combine(savefolder, "gravity_game", container, file);
    }

    public worldobject world
    {
        get { return Get<worldobject>("world"); }
    }

    /// <summary>whether the moving text over the level shows this line now.</summary>
    public bool Shows(string text)
    {
        foreach (DrawMovingText.movingtext t in (DrawMovingText.movingtext[])typeof(DrawMovingText).GetField("texts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(world.drawtext))
        {
            if (t.draw && t.text == text)
            {
                return true;
            }
        }
        return false;
    }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            game.RunOneFrame();
        }
    }

    /// <summary>
    /// After the hold come two frames with the keys up, so the next Press starts from released
    /// keys.
    /// </summary>
    public void Hold(Keys[] keys, int frames)
    {
        heldkeys.AddRange(keys);
        Frames(frames);
        foreach (Keys k in keys)
        {
            heldkeys.Remove(k);
        }
        Frames(2);
    }

    public void Press(Keys key, int frames = 2)
    {
        Hold(new[] { key }, frames);
    }

    /// <summary>skips the intro, presses Enter at the sign-in screen and waits for the main menu.</summary>
    public void SignIn()
    {
        Press(Keys.Escape);
        Frames(40); // sign-in is taken once the game has run half a second
        Press(Keys.Enter);
        // Waits up to 300 frames for a storage device to be chosen and the sign-in screen to
        // close.
        for (int i = 0; i < 300 && (world.Maindevice == null || Get<bool>("signinscreen")); i++)
        {
            Frames(1);
        }
        Frames(5);
    }

    /// <summary>from the main menu: Puzzle Game, then Enter on the selected level.</summary>
    public void StartLevel()
    {
        Press(Keys.Enter);
        Press(Keys.Enter);
        Frames(40);
    }

    /// <summary>walks the player right into the level's exit and presses Enter there.</summary>
    public void WalkToExitAndLeave()
    {
        heldkeys.Add(Keys.Right);
        // Stops at the exit's X or after 400 frames, then waits 30 frames before pressing Enter.
        for (int i = 0; i < 400 && world.player1.pos.X < world.tels[0].pos.X; i++)
        {
            Frames(1);
        }
        heldkeys.Remove(Keys.Right);
        Frames(30);
        Press(Keys.Enter);
    }
}
