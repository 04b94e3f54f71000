/*
 * Walks the game's start-up through a harness: two intro frames are compared by their top-left
 * pixel, Escape leaves the intro for the sign-in screen, and signing in fills the player and
 * device and opens menu level zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class StartTests
{
    /// <summary>the colour the intro shows at this time since the start.</summary>
    static Color introat(GameHarness h, double ms)
    {
        SpriteBatch batch = h.Get<SpriteBatch>("spriteBatch");
        // Clearing to black first leaves the read pixel holding only what this intro frame drew.
        h.game.GraphicsDevice.Clear(Color.Black);
        batch.Begin();
        h.game.drawintro(new GameTime(TimeSpan.FromMilliseconds(ms), TimeSpan.Zero));
        batch.End();
        Color[] pixel = new Color[1];
        // Only the top-left pixel is read, so frames are told apart by that one colour.
        h.game.GraphicsDevice.GetBackBufferData(new Rectangle(0, 0, 1, 1), pixel, 0, 1);
        return pixel[0];
    }

    [Fact]
    public void IntroThenSignInScreenThenEnterSignsInAndShowsTheMainMenu()
    {
        // Passes the static test method by type and name to OwnProcess.Run instead of calling it
        // directly.
        OwnProcess.Run(typeof(StartTests), nameof(introThenSignInScreenThenEnterSignsInAndShowsTheMainMenu));
    }

    public static void introThenSignInScreenThenEnterSignsInAndShowsTheMainMenu()
    {
        GameHarness h = new GameHarness();
        Assert.True(h.Get<bool>("showintro"));
        Assert.NotEqual(introat(h, 5200), introat(h, 3050)); // the second image only starts to fade in at three seconds
        h.Press(Keys.Escape);
        Assert.False(h.Get<bool>("showintro"));
        Assert.True(h.Get<bool>("signinscreen"));
        // Player one has no signed-in gamer until SignIn.
        Assert.Null(Gamer.SignedInGamers[PlayerIndex.One]);

        h.SignIn();

        Assert.Equal(Environment.UserName, h.world.player1.name);
        Assert.NotNull(h.world.Maindevice);
        Assert.True(h.Get<bool>("gamemenu"));
        Assert.Equal(0, h.Get<byte>("menulevel"));
    }
}
