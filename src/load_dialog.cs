/*
 * Fills the shared story object with two branching conversations when a Dialog is constructed, and
 * the constructor does nothing else. Every call ends with two indices, the last of which is 0 for
 * the mission briefing lines and 1 for the teleporter lines. Each linkopts call joins a saying and
 * option pair to a target saying, using those same indices.
 */
using System.Linq;


namespace gravity_game
{
    class Dialog
    {

        public Dialog(ref worldobject world)
        {
            // Saying 0 branches in two: Yes is linked to the briefing at saying 1, and Not just
            // Yet is linked to saying 5.
            world.story.SetSaying("Lanvevio are you ready for you mission brefing?", 0, 0);
            world.story.AddOption("Yes", 0,0);
            world.story.AddOption("Not just Yet", 0, 0);
            world.story.linkopts(0,0,1,0);
            world.story.linkopts(0, 1, 5, 0);

            // Sayings 1 to 3 each have a single option linked to the next saying, so the briefing
            // reads straight through to saying 4.
            world.story.SetSaying("Okey here we go! Dr Toport is a world leading siencticed! however about 3 years ago he was found to have been conducting illegal exsperiments on human subjects! And was imediatle kicked out of Rs university", 1,0);
            world.story.AddOption("(Continue ...)", 1, 0);
            world.story.linkopts(1, 0, 2, 0);
            world.story.SetSaying("After this he set up his own lab and we have been keeping tabs on him since then! Just recently we have lots of gravity anomalys and it looks like he has found a way to controle gravity!", 2, 0);
            world.story.AddOption("(Continue ...)", 2, 0);
            world.story.linkopts(2, 0, 3, 0);
            world.story.SetSaying("If he now has controle of gravity this could be very dangoruse! We need to find out exactly what is going on. Therefore you are to infiltrate his lab and descover what is happening there!", 3, 0);
            world.story.AddOption("Okey Will Do!", 3, 0);
            world.story.linkopts(3, 0, 4, 0);

            // Sayings 4 and 5 get an option each, but no linkopts call starts from either of them.
            world.story.SetSaying("Just be carfull we can't aford for any mistakes", 4,0);
            world.story.AddOption("Thanks!", 4, 0);
            
            world.story.SetSaying("Okey will come back when you are ready", 5, 0);
            world.story.AddOption("Okey", 5, 0);

            world.story.SetSaying("Hello Lanvevio. We have just hotwired the teliporter outside to the escape exit of Dr Toport Lab ", 0, 1);
            world.story.AddOption("Why", 0, 1);
            world.story.AddOption("Okey Thanks", 0, 1);

            world.story.SetSaying("Dr Toport Lab has a T-823 turret protecing his lab! This very high class turret is nearly inposible to get pass. That is why you need to enter from the back", 1, 1);
            world.story.AddOption("Okey", 1, 1);

            world.story.SetSaying("Now just remember this is a oneway ticket. Hacking in to the teliporter will only enable you to teliport there! If you try to use the teliporter at the other end it will just send you where it is programed to! So be carfull you don't know where you may end up!", 2, 1);
            world.story.AddOption("Thanks", 2, 1);
            // For the teleporter lines the links are made after all three sayings exist. Why goes
            // to saying 1, Okey Thanks skips straight to saying 2, and saying 1 also leads on to
            // saying 2.
            world.story.linkopts(0, 0, 1, 1);
            world.story.linkopts(0, 1, 2, 1);
            world.story.linkopts(1, 0, 2, 1);
        }
    }
}
