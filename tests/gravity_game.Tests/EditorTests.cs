/*
 * drives the level editor through the running game, replacing the game's mouse field each frame.
 * The first test builds a level from scratch, then places and drags pieces. It saves, deletes and
 * reloads the level, tries it, backs it up from the editor menu and plays it from the level list.
 * The second writes a level file as an older version without its teleporter arrays and loads it
 * back, once through the storage device and once with none.
 */
using System.IO;
using gravity_game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class EditorTests
{
    /// <summary>
    /// puts a fresh xboxmouse at a screen point, with the given left button state, into the game
    /// and runs one frame so the game reads it.
    /// </summary>
    static void mouseat(GameHarness h, int x, int y, ButtonState left)
    {
        xboxmouse m = new xboxmouse(Vector2.Zero);
        m.X = x;
        m.Y = y;
        m.LeftButton = left;
        h.Set("mouse", m);
        h.Frames(1);
    }

    /// <summary>
    /// two frames at one point, pressed then released.
    /// </summary>
    static void click(GameHarness h, Point at)
    {
        mouseat(h, at.X, at.Y, ButtonState.Pressed);
        mouseat(h, at.X, at.Y, ButtonState.Released);
    }

    static Point button(GameHarness h, int i)
    {
        return h.Get<gravity_game.Buttons[]>("buttons")[i].rect.Center;
    }

    [Fact]
    public void EditorMakesALevelThatIsTriedSavedLoadedBackedUpAndPlayed()
    {
        OwnProcess.Run(typeof(EditorTests), nameof(editorMakesALevelThatIsTriedSavedLoadedBackedUpAndPlayed));
    }

    public static void editorMakesALevelThatIsTriedSavedLoadedBackedUpAndPlayed()
    {
        GameHarness h = new GameHarness(false);
        h.SignIn();
        worldobject w = h.world;
        w.unlockleveleditor = true;
        w.gamemaxplatforms = 200;
        w.gamemaxturrents = 50;
        h.Press(Keys.Down);
        h.Press(Keys.Enter);
        Assert.True(h.Get<bool>("inlevelediter"));
        h.Hold(new[] { Keys.LeftControl, Keys.N }, 2);
        Assert.Equal(1, w.numberofplatforms);
        Assert.Equal(1, w.numtels);

        click(h, button(h, 0));
        Assert.Equal(1, h.Get<tempicon>("tmpicon").id);
        click(h, new Point(300, 250));
        Assert.Equal(2, w.numberofplatforms);
        // platforms are kept in level coordinates: the screen point less the view offset.
        Assert.Equal(new Vector2(300, 250) - w.offset, w.platforms[1].pos);
        click(h, button(h, 9));
        click(h, new Point(500, 150));
        Assert.Equal(1, w.numofturrets);

        click(h, button(h, 7));
        click(h, new Point(400, 300));
        click(h, button(h, 3));
        click(h, new Point(410, 310));
        Assert.Equal(0, h.Get<int>("lastselected"));
        h.Press(Keys.Space);
        h.Press(Keys.Space);
        Assert.Equal(2, w.regions[0].type);
        click(h, new Point(700, 350));

        click(h, button(h, 3));
        Assert.Equal(0, h.Get<tempicon>("tmpicon").id);
        // pressing on the platform at 305, 255 and moving to 355 drags it 50 to the right, taking
        // it from 300 to 350 in screen terms.
        mouseat(h, 305, 255, ButtonState.Pressed);
        mouseat(h, 355, 255, ButtonState.Pressed);
        mouseat(h, 355, 255, ButtonState.Released);
        Assert.Equal(new Vector2(350, 250) - w.offset, w.platforms[1].pos);
        Assert.Equal(1, h.Get<int>("lastselected"));

        h.Hold(new[] { Keys.LeftControl, Keys.S }, 2);
        Assert.True(File.Exists(h.SaveFile("Levels", "level0.xml")));
        // Delete after the save leaves only the first platform, so the load below is what brings
        // the second one back.
        h.Press(Keys.Delete);
        Assert.Equal(1, w.numberofplatforms);
        h.Hold(new[] { Keys.LeftControl, Keys.L }, 2);
        Assert.Equal(2, w.numberofplatforms);
        Assert.Equal(1, w.numofturrets);

        h.Press(Keys.T);
        Assert.True(h.Get<bool>("gamemode"));
        Assert.True(File.Exists(h.SaveFile("Levels", "dump.xml")));
        h.Frames(20);
        h.Press(Keys.Escape);
        h.Press(Keys.B);
        Assert.False(h.Get<bool>("gamemode"));
        Assert.True(h.Get<bool>("inlevelediter"));

        h.Press(Keys.Escape);
        Assert.True(h.Get<bool>("leveleditermenus"));
        // five Downs reach the editor menu entry that writes backuplevel0.xml and returns to the
        // main menu.
        for (int i = 0; i < 5; i++)
        {
            h.Press(Keys.Down);
        }
        h.Press(Keys.Enter);
        Assert.True(File.Exists(h.SaveFile("Levels", "backuplevel0.xml")));
        Assert.True(h.Get<bool>("gamemenu"));

        h.Press(Keys.Up);
        h.Press(Keys.Enter);
        Assert.Equal(1, h.Get<byte>("menulevel"));
        w.yourlevels = true;
        h.Press(Keys.Enter);
        h.Frames(5);
        Assert.True(h.Get<bool>("gamemode"));
        Assert.Equal(2, w.numberofplatforms);
        Assert.Equal(1, w.numofturrets);
    }

    [Fact]
    public void OlderLevelFilesLoadWithoutTheirNewerParts()
    {
        OwnProcess.Run(typeof(EditorTests), nameof(olderLevelFilesLoadWithoutTheirNewerParts));
    }

    public static void olderLevelFilesLoadWithoutTheirNewerParts()
    {
        GameHarness h = new GameHarness(false);
        h.SignIn();
        worldobject w = h.world;
        Datuma older = new Datuma(ref w, 0);
        older.Version = 1.3f;
        older.tellmap = null;
        older.tellnum = null;
        new LevelData(ref older).Save(w.Maindevice, "older.xml");
        w.numtels = 0;
        // read back through the storage device, the teleporter count matches the one Datuma took
        // from the world, though the file was saved without tellmap and tellnum.
        new LevelData(ref older).Load("older.xml", ref w, true, w.Maindevice);
        Assert.Equal(older.numoftells, w.numtels);

        w.numtels = 0;
        new LevelData(ref older).Load("older.xml", ref w, true, null);
        Assert.Equal(1, w.numtels);
    }
}
