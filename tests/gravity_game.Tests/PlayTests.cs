/*
 * plays the first level, and set-ups built by hand inside it, with each test body running a
 * signed-in game in its own process. Most tests start the level through inlevel and then change
 * the world's arrays and counts directly, placing turrets, robots, regions, switches and
 * teleporters. They run frames or hold keys through the harness and read the results off the
 * world, the player and the game's private fields. The best-times check calls a teleporter's
 * teliport directly instead of playing, and the level-up check uses a bare mobobj with no game.
 */
using System;
using System.IO;
using gravity_game;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// a signed-in game with its selected level started through StartLevel, in trial mode unless
    /// asked otherwise.
    /// </summary>
    static GameHarness inlevel(bool trial = true)
    {
        GameHarness h = new GameHarness(trial);
        h.SignIn();
        h.StartLevel();
        return h;
    }

    [Fact]
    public void PlayerStandsWalksJumpsAndBendsGravityWithinStamina()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(playerStandsWalksJumpsAndBendsGravityWithinStamina));
    }

    public static void playerStandsWalksJumpsAndBendsGravityWithinStamina()
    {
        GameHarness h = inlevel();
        mobobj p = h.world.player1;
        Assert.True(h.Get<bool>("gamemode"));
        Assert.False(h.Get<bool>("ingamemenu"));
        Assert.True(p.ground[0]);
        // standing on the first platform puts the player's feet, his top plus his sprite height,
        // exactly at its top.
        Assert.Equal(h.world.platforms[0].pos.Y, p.pos.Y + p.spriterect.Height);

        float x = p.pos.X;
        h.Hold(new[] { Keys.Right }, 20);
        Assert.True(p.pos.X > x + 20);

        // Hold runs one frame with Space down and two after release, three in all, and the player
        // is still moving up after them.
        h.Hold(new[] { Keys.Space }, 1);
        Assert.True(p.vel.Y < 0);
        Assert.False(p.ground[0]);
        h.Frames(90);
        Assert.True(p.ground[0]);

        h.Hold(new[] { Keys.W }, 30);
        Assert.True(p.staminer.amount < p.staminer.maxamout);
        // with the stamina emptied, holding W no longer lifts the player.
        p.staminer.amount = 0;
        h.Hold(new[] { Keys.W }, 1);
        Assert.False(p.islift);

        p.staminer.amount = p.staminer.maxamout;
        p.down.lvl = 3;
        p.left.lvl = 5;
        // keys added straight to the held list stay down for just the one frame run, where Hold
        // would run two more frames after release.
        GameHarness.heldkeys.Add(Keys.S);
        h.Frames(1);
        // with down at level 3, holding S gives a downward pull of 3.5; with left at level 5,
        // holding A gives -3, a pull to the left.
        Assert.Equal(3.5f, p.grav.Y);
        GameHarness.heldkeys.Remove(Keys.S);
        GameHarness.heldkeys.Add(Keys.A);
        h.Frames(1);
        Assert.Equal(-3f, p.grav.X);
        GameHarness.heldkeys.Remove(Keys.A);
    }

    [Fact]
    public void GravityPullsThePlayerTheWayItPoints()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(gravityPullsThePlayerTheWayItPoints));
    }

    public static void gravityPullsThePlayerTheWayItPoints()
    {
        GameHarness h = inlevel();
        mobobj p = h.world.player1;
        float y = p.pos.Y;
        // turning the world's gravity upward makes the player's gravdir 1 and carries him up
        // within 20 frames; pointing it left gives gravdir 2 and leftward movement.
        h.world.grav = new Vector2(0, -9.81f);
        h.Frames(20);
        Assert.Equal(1, p.gravdir);
        Assert.True(p.pos.Y < y);

        h.world.grav = new Vector2(-9.81f, 0);
        float x = p.pos.X;
        h.Frames(20);
        Assert.Equal(2, p.gravdir);
        Assert.True(p.pos.X < x);
    }

    [Fact]
    public void FinishingALevelRecordsTheTimeOpensTheNextLevelsAndSaves()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(finishingALevelRecordsTheTimeOpensTheNextLevelsAndSaves));
    }

    public static void finishingALevelRecordsTheTimeOpensTheNextLevelsAndSaves()
    {
        // a full-mode game, so finishing the level writes both save files.
        GameHarness h = inlevel(false);
        h.WalkToExitAndLeave();
        worldobject w = h.world;
        Assert.True(h.Get<bool>("gamemenu"));
        Assert.Equal(1, h.Get<byte>("menulevel"));
        Assert.True(w.BestTimes[0, 0] > TimeSpan.Zero);
        Assert.Equal(w.player1.name, w.BestTimesName[0, 0]);
        Assert.Equal(w.BestTimes[0, 0], w.player1.pb[0]);
        // after index 0 is finished, LvlCompleat is 3 and the selection sits on index 1, the next
        // level.
        Assert.Equal(3, w.player1.LvlCompleat);
        Assert.True(w.CompleatedLevels[0]);
        Assert.Equal(1, w.lvlselected);
        Assert.True(File.Exists(h.SaveFile(w.player1.name + " Save", "savegame.sav")));
        Assert.True(File.Exists(h.SaveFile("TheGravityEffect", "savegame.sav")));
    }

    [Fact]
    public void BestTimesTableKeepsTheThreeFastestInOrder()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(bestTimesTableKeepsTheThreeFastestInOrder));
    }

    public static void bestTimesTableKeepsTheThreeFastestInOrder()
    {
        GameHarness h = new GameHarness();
        h.SignIn();
        worldobject w = h.world;
        w.currentgame = "Level Select";
        w.lastlevelselect = 5;
        // an exit teleporter (tel_to -1) used by hand, so no level is played. With leveltimestart
        // at zero, the times recorded are the GameTime totals: 30, 20, 25 and 40 s.
        teliporters exit = new teliporters(w.misstexture[0], Vector2.Zero);
        exit.tel_to = -1;
        string[] names = { "a", "b", "c", "d" };
        int[] seconds = { 30, 20, 25, 40 };
        for (int i = 0; i < 4; i++)
        {
            w.player1.name = names[i];
            w.leveltimestart = TimeSpan.Zero;
            GameTime time = new GameTime(TimeSpan.FromSeconds(seconds[i]), TimeSpan.Zero);
            bool gamemenu = false, gamemode = true;
            exit.teliport(ref w.player1, ref w, ref time, ref gamemenu, ref gamemode);
            Assert.True(gamemenu);
        }
        // sorted, the three fastest are 20 s (b), 25 s (c) and 30 s (a); d's 40 s is too slow to
        // enter.
        Assert.Equal(TimeSpan.FromSeconds(20), w.BestTimes[5, 0]);
        Assert.Equal(TimeSpan.FromSeconds(25), w.BestTimes[5, 1]);
        Assert.Equal(TimeSpan.FromSeconds(30), w.BestTimes[5, 2]);
        Assert.Equal(new[] { "b", "c", "a" }, new[] { w.BestTimesName[5, 0], w.BestTimesName[5, 1], w.BestTimesName[5, 2] });
        // player1 is one player renamed for each run, so its personal best is the overall 20 s and
        // its last time is the final 40 s.
        Assert.Equal(TimeSpan.FromSeconds(20), w.player1.pb[5]);
        Assert.Equal(TimeSpan.FromSeconds(40), w.player1.lasttime[5]);
        // three above level index 5, as finishing index 0 gives 3 in the test above.
        Assert.Equal(8, w.player1.LvlCompleat);

        // a teleporter to another map records the time of the map it leaves, with the name beside it
        teliporters door = new teliporters(w.misstexture[0], new Vector2(5, 5));
        door.mapname = "next.xml";
        for (int i = 0; i < 3; i++)
        {
            // reset before every run, because the door's time is filed under currentmapnum, here
            // 7.
            w.currentmapnum = 7;
            w.player1.name = names[i];
            w.leveltimestart = TimeSpan.Zero;
            GameTime time = new GameTime(TimeSpan.FromSeconds(seconds[i]), TimeSpan.Zero);
            bool gamemenu = false, gamemode = true;
            door.teliport(ref w.player1, ref w, ref time, ref gamemenu, ref gamemode);
        }
        Assert.Equal(TimeSpan.FromSeconds(20), w.BestTimes[7, 0]);
        Assert.Equal(new[] { "b", "c", "a" }, new[] { w.BestTimesName[7, 0], w.BestTimesName[7, 1], w.BestTimesName[7, 2] });
    }

    [Fact]
    public void GameMenuPausesResumesRestartsAndLeavesTheLevel()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(gameMenuPausesResumesRestartsAndLeavesTheLevel));
    }

    public static void gameMenuPausesResumesRestartsAndLeavesTheLevel()
    {
        GameHarness h = inlevel();
        h.Press(Keys.Escape);
        Assert.True(h.Get<bool>("ingamemenu"));
        float x = h.world.player1.pos.X;
        h.Hold(new[] { Keys.Right }, 10);
        // with the in-game menu open, holding Right moves nothing.
        Assert.Equal(x, h.world.player1.pos.X);
        h.Press(Keys.Enter);
        Assert.False(h.Get<bool>("ingamemenu"));
        h.Hold(new[] { Keys.Right }, 30);
        Assert.True(h.world.player1.pos.X > x);

        h.Press(Keys.Escape);
        h.Press(Keys.Y);
        Assert.False(h.Get<bool>("ingamemenu"));
        // Y from the menu puts the player back at the level's start.
        Assert.Equal(h.world.start_loc.X, h.world.player1.pos.X);

        h.Press(Keys.Escape);
        h.Press(Keys.B);
        Assert.True(h.Get<bool>("gamemenu"));
        Assert.False(h.Get<bool>("gamemode"));
    }

    [Fact]
    public void TurretShootsANearPlayerDeadAndTheDeathMenuRetries()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(turretShootsANearPlayerDeadAndTheDeathMenuRetries));
    }

    public static void turretShootsANearPlayerDeadAndTheDeathMenuRetries()
    {
        GameHarness h = inlevel();
        worldobject w = h.world;
        // the turret sits 250 right of and 100 above the player, about 269 pixels away. With
        // proxsimity 100 he survives 60 frames; with 400 he is shot within 200.
        w.turrets[0] = new autoturretobject(ref w, w.player1.pos + new Vector2(250, -100));
        w.turrets[0].firerate = 200;
        w.turrets[0].proxsimity = 100;
        w.numofturrets = 1;
        h.Frames(60);
        Assert.True(w.player1.alive);

        w.turrets[0].proxsimity = 400;
        for (int i = 0; i < 200 && w.player1.alive; i++)
        {
            h.Frames(1);
        }
        Assert.False(w.player1.alive);
        h.Frames(2);
        Assert.True(h.Get<bool>("ingamemenu"));
        // death opens the in-game menu at level 2, where X retries.
        Assert.Equal(2, h.Get<byte>("ingamemenulvl"));

        h.Press(Keys.X);
        Assert.True(w.player1.alive);
        Assert.False(h.Get<bool>("ingamemenu"));
        // the retry leaves numofturrets at 0, so the turret added by hand is gone.
        Assert.Equal(0, w.numofturrets);
    }

    [Fact]
    public void BoxCrushesARobotLeavingSmokeThatStaysInTheLevel()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(boxCrushesARobotLeavingSmokeThatStaysInTheLevel));
    }

    public static void boxCrushesARobotLeavingSmokeThatStaysInTheLevel()
    {
        GameHarness h = inlevel();
        worldobject w = h.world;
        float floor = w.platforms[0].pos.Y;
        w.npcs[0] = new npc(w.mobtexturs[0], 0, new Vector2(400, floor - w.mobtexturs[0].Height), "Mark");
        w.numofnpcs = 1;
        w.objs[0] = new gameobject(w.objtextures[0], 0, 0);
        // the box starts 4 pixels above the robot's head with a downward speed of 8, and within
        // the two frames run the robot is dead.
        w.objs[0].pos = w.npcs[0].pos - new Vector2(0, w.objtextures[0].Height + 4);
        w.objs[0].vel = new Vector2(0, 8);
        w.numberofobs = 1;
        h.Frames(2);
        Assert.False(w.npcs[0].alive);

        // the smoke system's pool is private, so it is read by reflection to find a live puff.
        gravity_game.Particles.Particle[] smoke = (gravity_game.Particles.Particle[])typeof(gravity_game.Particles.ParticleSystem)
            .GetField("particles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(w.smoke);
        gravity_game.Particles.Particle puff = Array.Find(smoke, p => p.Active);
        Assert.NotNull(puff);
        Vector2 before = puff.position;
        w.smoke.move(new Vector2(10, 0));
        // move shifts every particle back by the view's movement, so 10 to the right moves the
        // puff 10 to the left.
        Assert.Equal(before.X - 10, puff.position.X);

        h.Frames(200);
        // 200 frames later the burst has ended and the whole pool is inactive again.
        Assert.DoesNotContain(smoke, p => p.Active);
    }

    [Fact]
    public void RobotWalksAndKillsThePlayerItRunsInto()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(robotWalksAndKillsThePlayerItRunsInto));
    }

    public static void robotWalksAndKillsThePlayerItRunsInto()
    {
        GameHarness h = inlevel();
        worldobject w = h.world;
        // the robot starts 120 pixels left of the player, standing on the first platform, and
        // moves toward him within five frames.
        w.npcs[0] = new npc(w.mobtexturs[0], 0, new Vector2(w.player1.pos.X - 120, w.platforms[0].pos.Y - w.mobtexturs[0].Height), "Mark");
        w.numofnpcs = 1;
        float x = w.npcs[0].pos.X;
        h.Frames(5);
        Assert.True(w.npcs[0].pos.X > x);
        for (int i = 0; i < 120 && w.player1.alive; i++)
        {
            h.Frames(1);
        }
        Assert.False(w.player1.alive);
    }

    [Fact]
    public void SwitchTurnsItsGravityFieldOnWhileThePlayerStandsOnIt()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(switchTurnsItsGravityFieldOnWhileThePlayerStandsOnIt));
    }

    public static void switchTurnsItsGravityFieldOnWhileThePlayerStandsOnIt()
    {
        GameHarness h = inlevel();
        worldobject w = h.world;
        // a field far off at x 2000, off at first and tied to the switch through gravid 0; the
        // switch sits where the player stands.
        w.gravfields[0] = new gravityfield(new Rectangle(2000, 0, 50, 50), new Vector2(0, -20));
        w.gravfields[0].on = false;
        w.numberofgravfields = 1;
        w.switchs[0] = new switchobj(w.switchtexturs[0, 0], w.player1.pos, 0);
        w.switchs[0].gravid = 0;
        w.numofswitchs = 1;
        h.Frames(2);
        Assert.True(w.gravfields[0].on);
        Assert.Same(w.switchtexturs[0, 1], w.switchs[0].sprite);

        // both pos and rect are moved, putting the switch 300 away from the player.
        w.switchs[0].pos.X += 300;
        w.switchs[0].rect.X += 300;
        h.Frames(2);
        Assert.False(w.gravfields[0].on);

        // a switch with a delay turns on once the player has stood on it that long, and off after he leaves
        w.switchs[0].delay = 100;
        w.switchs[0].pos.X -= 300;
        w.switchs[0].rect.X -= 300;
        // with delay 100, the field is on after 12 frames on the switch and off again 20 frames
        // after the switch is moved away.
        h.Frames(12);
        Assert.True(w.gravfields[0].on);
        w.switchs[0].pos.X += 300;
        w.switchs[0].rect.X += 300;
        h.Frames(20);
        Assert.False(w.gravfields[0].on);
    }

    [Fact]
    public void TeleporterZoomsOutAndSetsTheCheckpointAtTheOtherEnd()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(teleporterZoomsOutAndSetsTheCheckpointAtTheOtherEnd));
    }

    public static void teleporterZoomsOutAndSetsTheCheckpointAtTheOtherEnd()
    {
        GameHarness h = inlevel();
        worldobject w = h.world;
        // a pair of teleporters pointing at each other, the first at the player's position; Enter
        // uses it.
        w.tels[1] = new teliporters(w.misstexture[0], w.player1.pos);
        w.tels[1].tel_to = 2;
        w.tels[2] = new teliporters(w.misstexture[0], new Vector2(300, 320));
        w.tels[2].tel_to = 1;
        w.numtels = 3;
        h.Press(Keys.Enter);
        Assert.True(w.dozoom);
        // the view zooms out below zoominscale while dozoom is set, and is back at zoominscale
        // once dozoom clears.
        Assert.True(h.Get<Vector2>("drawscale").X < w.zoominscale);
        for (int i = 0; i < 200 && w.dozoom; i++)
        {
            h.Frames(1);
        }
        Assert.Equal(w.zoominscale, h.Get<Vector2>("drawscale").X);
        Assert.Equal(300, w.player1.pos.X);
        // the player arrives at x 300, and the checkpoint is one sprite height above the far
        // teleporter's y of 320, so he stands on it.
        Assert.Equal(new Vector2(300, 320 - w.player1.sprite.Height), w.checkpoint);
    }

    [Fact]
    public void CheckpointIsWhereRetryPutsThePlayerBack()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(checkpointIsWhereRetryPutsThePlayerBack));
    }

    public static void checkpointIsWhereRetryPutsThePlayerBack()
    {
        GameHarness h = inlevel();
        worldobject w = h.world;
        h.Hold(new[] { Keys.Right }, 20);
        // a region built with 0, 1 around where the player now stands marks a checkpoint and shows
        // CheckPoint.
        w.regions[0] = new region(new Rectangle((int)w.player1.pos.X - 10, (int)w.player1.pos.Y, 60, 70), 0, 1);
        w.numofregions = 1;
        h.Frames(2);
        Assert.True(h.Shows("CheckPoint"));
        Vector2 checkpoint = w.checkpoint;
        Assert.NotEqual(Vector2.Zero, checkpoint);

        h.Hold(new[] { Keys.Right }, 30);
        w.player1.alive = false;
        h.Frames(2);
        // after death, X on the death menu revives the player at that checkpoint rather than at
        // the start.
        h.Press(Keys.X);
        Assert.True(w.player1.alive);
        Assert.Equal(checkpoint, w.player1.pos);
    }

    [Fact]
    public void SignsAndMessagesShowTheirTextUntilEnter()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(signsAndMessagesShowTheirTextUntilEnter));
    }

    public static void signsAndMessagesShowTheirTextUntilEnter()
    {
        GameHarness h = inlevel();
        worldobject w = h.world;
        Rectangle around = new Rectangle((int)w.player1.pos.X - 10, (int)w.player1.pos.Y, 60, 70);
        // a region built with 0, 0 offers the Y button; Y opens the text box and Enter closes it.
        w.regions[0] = new region(around, 0, 0);
        w.numofregions = 1;
        h.Frames(2);
        Assert.True(w.player1.showybutt);
        h.Press(Keys.Y);
        Assert.True(h.Get<bool>("showtextbox"));
        h.Press(Keys.Enter);
        Assert.False(h.Get<bool>("showtextbox"));

        // one built with 1, 2 shows the other text box on E.
        w.regions[0] = new region(around, 1, 2);
        h.Press(Keys.E);
        Assert.True(h.Get<bool>("textbox"));
        h.Press(Keys.Enter);
        Assert.False(h.Get<bool>("textbox"));
    }

    [Fact]
    public void SecretRegionsRaiseAnAbilityOrUnlockAnEditorItemAndSaySo()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(secretRegionsRaiseAnAbilityOrUnlockAnEditorItemAndSaySo));
    }

    public static void secretRegionsRaiseAnAbilityOrUnlockAnEditorItemAndSaySo()
    {
        GameHarness h = inlevel(false);
        worldobject w = h.world;
        Rectangle around = new Rectangle((int)w.player1.pos.X - 10, (int)w.player1.pos.Y, 60, 70);
        // a region built with 20, 3 on level 0 sets secrets[0, 0], raises lift from 1 to 2 and
        // shows two lines. Two more frames leave lift at 2, so the secret pays out once.
        w.regions[0] = new region(around, 20, 3);
        w.numofregions = 1;
        h.Frames(2);
        Assert.True(w.secrets[0, 0]);
        Assert.Equal(2, w.player1.lift.lvl);
        Assert.True(h.Shows("Secret Found"));
        Assert.True(h.Shows("Lift +1"));
        h.Frames(2);
        Assert.Equal(2, w.player1.lift.lvl);

        // on map 16 a region built with 32, 3 raises the editor's switch limit from 0 to
        // maxswitchs.
        w.currentmapnum = 16;
        w.regions[0] = new region(around, 32, 3);
        Assert.Equal(0, w.gamemaxswitchs);
        h.Frames(2);
        Assert.Equal(w.maxswitchs, w.gamemaxswitchs);
        Assert.True(h.Shows("Level Editor Unlock Switches"));
    }

    [Fact]
    public void AbilitiesLevelUpOnceTheirExperienceIsReached()
    {
        // a mobobj made with null is built without a running game, so this check needs no process
        // of its own.
        mobobj p = new mobobj(null);
        p.autolevelup = true;
        p.lift.exp = p.lift.nextexp - 1;
        p.grav_lift();
        Assert.Equal(1, p.lift.lvl);
        p.lift.exp = p.lift.nextexp;
        int next = p.lift.nextexp;
        p.grav_lift();
        Assert.Equal(2, p.lift.lvl);
        // one short of nextexp, lift stays at level 1; reaching nextexp moves it to level 2 and
        // raises nextexp by 40.
        Assert.Equal(next + 40, p.lift.nextexp);
    }

    [Fact]
    public void PlayerIsAnimatedWhileWalkingAndStillWhileStanding()
    {
        OwnProcess.Run(typeof(PlayTests), nameof(playerIsAnimatedWhileWalkingAndStillWhileStanding));
    }

    public static void playerIsAnimatedWhileWalkingAndStillWhileStanding()
    {
        GameHarness h = inlevel();
        System.Reflection.FieldInfo frame = typeof(rsgameunit.AnimatedTexture2D).GetField("frame", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        rsgameunit.AnimatedTexture2D walk = h.world.player1.playeranimation;
        h.Frames(20);
        // after 20 frames of standing still, animation is off and the frame is 0.
        Assert.False(walk.animate);
        Assert.Equal(0, frame.GetValue(walk));

        System.Collections.Generic.HashSet<int> seen = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 40; i++)
        {
            // each Hold is one frame with Right down and two after, and over 40 of them more than
            // two different frames show.
            h.Hold(new[] { Keys.Right }, 1);
            seen.Add((int)frame.GetValue(walk));
        }
        Assert.True(seen.Count > 2);
    }
}
