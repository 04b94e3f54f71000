/*
 * Plays background music from an XACT sound bank, choosing among seven named cues by game mode.
 * The constructor opens the engine and both banks, fetches one cue per track name and starts track
 * 1 if asked. setmode records the requested mode, and Run is then called repeatedly. When the mode
 * differs from the one seen at the last Run, it stops the current cue and picks a track for the
 * new mode. Otherwise, once the current cue has stopped, it moves to the next track in that mode's
 * rotation. With play false, Run only stops the current cue.
 */
namespace gravity_game
{
    using System;
    using Microsoft.Xna.Framework.Audio;

    public class audioengin
    {

        public AudioEngine engine;
        public SoundBank soundBank;
        public   WaveBank waveBank;

        /// <summary>
        /// One cue per tracklist index. A stopped XACT cue cannot be restarted, so the slot gets a
        /// fresh GetCue before its track can play again.
        /// </summary>
        public Cue[] Tracks;
        string[] tracklist;
        /// <summary>
        /// Slots 0, 1 and 2 remember the last track chosen for Menu, Out and In, so re-entering a
        /// mode alternates between its two tracks.
        /// </summary>
        byte[] lasttracks;
        string Mode = "Menu";
        string LastMode = "";
        Random NextTrack = new Random();
        public byte currenttrack = 1;

        public audioengin(bool play)
        {
            Tracks = new Cue[7];
            tracklist = new string[7];
            lasttracks = new byte[]{0,0,0,0}; 
            
            engine = new AudioEngine(@"Content\audio\Engin.xgs");
            soundBank = new SoundBank(engine, @"Content\audio\Sound Bank.xsb");
            waveBank = new WaveBank(engine, @"Content\audio\Wave Bank.xwb");
         
            tracklist[1] = "Interloper";
            tracklist[0] = "BlockMan";
            // Indexes 1 and 2 use the same cue name, so it plays both in the Menu rotation (0/1)
            // and the Out rotation (2/3).
            tracklist[2] = "Interloper";
            tracklist[3] = "With a Creation";
            tracklist[4] = "One Sly Move";
            tracklist[5] = "Arcadia";
            tracklist[6] = "Dark Star";

            for (byte x = 0; x < 7; x++)
            {
                Tracks[x] = soundBank.GetCue(tracklist[x]);
            }

            for (byte x = 0; x < 4; x++)
            {
                lasttracks[x] = 0;
            }

            if (play)
            {
                Tracks[currenttrack].Play();
            }

        }

        /// <summary>
        /// A request made while music is off is dropped, so Mode keeps its earlier value.
        /// </summary>
        public void setmode(string inmode, bool play)
        {
            if (play)
            {
                this.Mode = inmode;
            }
        }

        public void Run(bool play)
        {
            if (play)
            {
                // LastMode starts as "" and Mode as "Menu", so the first Run with play true always
                // takes this branch.
                if (this.Mode != this.LastMode)
                {
                    
                    // The old cue is stopped and its slot refilled with a fresh cue, so that index
                    // can play again later.
                    Tracks[currenttrack].Stop(AudioStopOptions.Immediate);

                    Tracks[currenttrack] = soundBank.GetCue(tracklist[currenttrack]);

                    if (Mode == "Menu")
                    {
                        // For example, a first entry into Menu sees 0 and picks track 1, and the
                        // next entry sees 1 and picks track 0.
                        if (lasttracks[0] == 0)
                        {
                            currenttrack = 1;
                        }
                        else
                        {
                            currenttrack = 0;
                        }

                        lasttracks[0] = currenttrack;
                    }

                    if (Mode == "Out")
                    {
                        if (lasttracks[1] == 2)
                        {
                            currenttrack = 3;
                        }
                        else
                        {
                            currenttrack = 2;
                        }

                        lasttracks[1] = currenttrack;
                    }

                    if (Mode == "In")
                    {
                        if (lasttracks[2] == 4)
                        {
                            currenttrack = 5;
                        }
                        else
                        {
                            currenttrack = 4;
                        }

                        lasttracks[2] = currenttrack;
                    }
           

                    // The level editor steps through all seven tracks, wrapping from 6 back to 0.
                    // A mode with no branch here keeps currenttrack, and that track restarts from
                    // a fresh cue.
                    if (Mode == "LevelEditor")
                    {
                        currenttrack++;
                        if (currenttrack > 6)
                        {
                            currenttrack = 0;
                        }
                    }

                    if (Mode == "Credits")
                    {
                        // Credits always plays track 6.
                        currenttrack = 6;

                        if (currenttrack > 6)
                        {
                            currenttrack = 0;
                        }
                    }


                    Tracks[currenttrack].Play();

                }
                else
                {
                    // A stopped cue means the track has finished, or that music was just switched
                    // back on. In either case the rotation advances; Credits has no branch here,
                    // so track 6 simply repeats.
                    if (Tracks[currenttrack].IsStopped) // Stopped
                    {
                        Tracks[currenttrack] = soundBank.GetCue(tracklist[currenttrack]);

                        // Inside a mode the rotation follows currenttrack rather than lasttracks,
                        // which is only kept up to date for the next mode change.
                        if (Mode == "Menu")
                        {
                            if (currenttrack == 0)
                            {
                                currenttrack = 1;
                            }
                            else
                            {
                                currenttrack = 0;
                            }

                            lasttracks[0] = currenttrack;
                        }

                        if (Mode == "Out")
                        {
                            if (currenttrack == 2)
                            {
                                currenttrack = 3;
                            }
                            else
                            {
                                currenttrack = 2;
                            }
                            lasttracks[1] = currenttrack;
                        }

                        if (Mode == "In")
                        {
                            if (currenttrack == 4)
                            {
                                currenttrack = 5;
                            }
                            else
                            {
                                currenttrack = 4;
                            }

                            lasttracks[2] = currenttrack;
                        }

                        if (Mode == "LevelEditor")
                        {
                            currenttrack++;
                            if (currenttrack > 6)
                            {
                                currenttrack = 0; 
                            }
                        }

                        Tracks[currenttrack].Play();
                    }

                }

                // LastMode is only updated while music is on, which keeps the change check above
                // accurate.
                this.LastMode = this.Mode;
            }
            else
            {
                if (Tracks[currenttrack].IsPlaying) 
                { 
                    Tracks[currenttrack].Stop(AudioStopOptions.Immediate);
                }
            }
        }


    }
}
