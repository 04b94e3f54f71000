/*
 * drives the game's audio engine in a process of its own and checks the music. It starts on track
 * 1 and moves to track 0 when that ends. Each mode picks its own track, and the music stops when
 * told. Every sound cue plays.
 */
using System;
using System.Threading;
using gravity_game;
using Xunit;

public class AudioTests
{
    [Fact]
    public void MusicFollowsTheModeMovesOnWhenATrackEndsAndEverySoundPlays()
    {
        OwnProcess.Run(typeof(AudioTests), nameof(musicFollowsTheModeMovesOnWhenATrackEndsAndEverySoundPlays));
    }

    public static void musicFollowsTheModeMovesOnWhenATrackEndsAndEverySoundPlays()
    {
        audioengin audio = new audioengin(false);
        audio.Run(true);
        Assert.Equal(1, audio.currenttrack);
        Assert.True(audio.Tracks[1].IsPlaying);
        // polls for at most 300 × 10 ms, about 3 s, pumping the engine's Update so the end of
        // track 1 is noticed.
        for (int i = 0; i < 300 && audio.currenttrack == 1; i++)
        {
            Thread.Sleep(10);
            audio.engine.Update();
            audio.Run(true);
        }
        Assert.Equal(0, audio.currenttrack);
        Assert.True(audio.Tracks[0].IsPlaying);

        audio.setmode("In", true);
        audio.Run(true);
        Assert.Equal(4, audio.currenttrack);
        audio.setmode("Out", true);
        audio.Run(true);
        Assert.Equal(2, audio.currenttrack);
        audio.setmode("Credits", true);
        audio.Run(true);
        Assert.Equal(6, audio.currenttrack);
        audio.setmode("Menu", false);
        audio.Run(false);
        Assert.False(audio.Tracks[6].IsPlaying);

        foreach (string cue in new[] { "bang3", "boxbang", "check", "exsp", "mencsel1", "menuclick1", "menuclick2", "switchchange", "unlock" })
        {
            audio.soundBank.PlayCue(cue);
        }
    }
}
