/*
 * Takes a snapshot of a world's changeable level state and later writes it back into that same
 * world. SaveState sizes each array to the world's maximum and fills only the first count entries.
 * Those entries are new objects copied from the live gravity fields, objects, switches, turrets
 * and npcs, and the player's stamina amount is saved too. LoadState copies fields back one by one
 * into the world's existing objects instead of replacing them. So it must follow a SaveState on
 * the same level, and it expects the world's counts to match those at save time.
 */
namespace gravity_game
{
    public class savestateclass
    {
        public gravityfield[] gravfields;
        public gameobject[] objs;
        public switchobj[] switchs;
        public autoturretobject[] turrets;
        public npc[] npcs;
        public float stamineramout;
        public void SaveState(ref worldobject world)
        {
            stamineramout = world.player1.staminer.amount;
            // Entries from numberofgravfields up to maxgravfields stay null; the null test in
            // LoadState skips such entries.
            gravfields = new gravityfield[world.maxgravfields];
            for (int i = 0; i < world.numberofgravfields; i++)
            {
                gravfields[i] = new gravityfield(world.gravfields[i].rect, world.gravfields[i].grav);
                // grav and rect are set again after construction so the copy holds the live values
                // whatever the constructor does with its arguments.
                gravfields[i].grav = world.gravfields[i].grav;
                gravfields[i].on = world.gravfields[i].on;
                gravfields[i].rect = world.gravfields[i].rect;


            }
            objs = new gameobject[world.maxobjs];
            for (int i = 0; i < world.numberofobs; i++)
            {
                // The texture is looked up by the object's imgid; only position and velocity are
                // copied as state, and they are the only two fields LoadState restores.
                objs[i] = new gameobject(world.objtextures[world.objs[i].imgid], world.objs[i].id, world.objs[i].imgid);
                objs[i].pos = world.objs[i].pos;
                objs[i].vel = world.objs[i].vel;
            }
            switchs = new switchobj[world.maxswitchs];
            for (int i = 0; i < world.numofswitchs; i++)
            {
                // Every listed switch field is captured, but LoadState writes back only the
                // timing, on and lock fields; defalt, stick, sprite, pos and id stay as the live
                // switch has them.
                switchs[i] = new switchobj(world.switchs[i].sprite, world.switchs[i].pos, world.switchs[i].id);
                switchs[i].defalt = world.switchs[i].defalt;
                switchs[i].delay = world.switchs[i].delay;
                switchs[i].delaytimer = world.switchs[i].delaytimer;
                switchs[i].laststate = world.switchs[i].laststate;
                switchs[i].stick = world.switchs[i].stick;
                switchs[i].timer = world.switchs[i].timer;
                switchs[i].on = world.switchs[i].on;
                switchs[i].startdelay = world.switchs[i].startdelay;
                switchs[i].switchtime = world.switchs[i].switchtime;
                switchs[i].lockit = world.switchs[i].lockit;
            }
            turrets = new autoturretobject[world.maxturrents];
            for (int i = 0; i < world.numofturrets; i++)
            {
                // The turret is built with its position, and firerate, proxsimity and speed are
                // copied afterwards; LoadState restores all four.
                turrets[i] = new autoturretobject(ref world, world.turrets[i].pos);
                turrets[i].firerate = world.turrets[i].firerate;
                turrets[i].proxsimity = world.turrets[i].proxsimity;
                turrets[i].speed = world.turrets[i].speed;
            }
            npcs = new npc[world.maxnpcs];
            for (int i = 0; i < world.numofnpcs; i++)
            {
                // npcs are built with the default constructor, and only alive, pos, movedir, rot
                // and vel are copied.
                npcs[i] = new npc();
                npcs[i].alive = world.npcs[i].alive;
                npcs[i].pos = world.npcs[i].pos;
                npcs[i].movedir = world.npcs[i].movedir;
                npcs[i].rot = world.npcs[i].rot;
                npcs[i].vel = world.npcs[i].vel;
            }
        }
        public void LoadState(ref worldobject world)
        {
            world.player1.staminer.amount = stamineramout;
            // Every loop runs to the world's current counts and indexes the snapshot arrays
            // directly, so the snapshot must have at least that many filled entries.
            for (int i = 0; i < world.numberofobs; i++)
            {
                world.objs[i].pos = objs[i].pos;
                world.objs[i].vel = objs[i].vel;
            }
            for (int i = 0; i < world.numofswitchs; i++)
            {
                world.switchs[i].delay = switchs[i].delay;
                world.switchs[i].timer = switchs[i].timer;
                world.switchs[i].on = switchs[i].on;
                world.switchs[i].lockit = switchs[i].lockit;
                world.switchs[i].startdelay = switchs[i].startdelay;
                world.switchs[i].laststate = switchs[i].laststate;
                world.switchs[i].delaytimer = switchs[i].delaytimer;
                world.switchs[i].switchtime = switchs[i].switchtime;
            }
            for (int i = 0; i < world.numberofgravfields; i++)
            {
                // Null entries are left alone, so a field with no snapshot keeps its live values.
                if (gravfields[i] != null)
                {
                    world.gravfields[i].grav = gravfields[i].grav;
                    world.gravfields[i].on = gravfields[i].on;
                    world.gravfields[i].rect = gravfields[i].rect;
                }
            }
            for (int i = 0; i < world.numofturrets; i++)
            {
                world.turrets[i].firerate = turrets[i].firerate;
                world.turrets[i].proxsimity = turrets[i].proxsimity;
                world.turrets[i].speed = turrets[i].speed;
                world.turrets[i].pos = turrets[i].pos;
            }
            for (int i = 0; i < world.numofnpcs; i++)
            {
                world.npcs[i].alive = npcs[i].alive;
                world.npcs[i].pos = npcs[i].pos;
                world.npcs[i].movedir = npcs[i].movedir;
                world.npcs[i].rot = npcs[i].rot;
                world.npcs[i].vel = npcs[i].vel;
            }

        }
    }

}
