using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class StartTests
{
    [Fact]
    public void IntroThenSignInScreenThenEnterSignsInAndShowsTheMainMenu()
    {
        OwnProcess.Run(typeof(StartTests), nameof(introThenSignInScreenThenEnterSignsInAndShowsTheMainMenu));
    }

    public static void introThenSignInScreenThenEnterSignsInAndShowsTheMainMenu()
    {
        GameHarness h = new GameHarness();
        Assert.True(h.Get<bool>("showintro"));
        h.Press(Keys.Escape);
        Assert.False(h.Get<bool>("showintro"));
        Assert.True(h.Get<bool>("signinscreen"));
        Assert.Null(Gamer.SignedInGamers[PlayerIndex.One]);

        h.SignIn();

        Assert.Equal(Environment.UserName, h.world.player1.name);
        Assert.NotNull(h.world.Maindevice);
        Assert.True(h.Get<bool>("gamemenu"));
        Assert.Equal(0, h.Get<byte>("menulevel"));
    }
}
