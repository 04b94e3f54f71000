/*
 * Holds the texts of in-game messages in a 12 by 10 grid of strings. The first index is the line
 * within a message and the second is the message number. The constructor fills messages 0 to 3;
 * every other cell stays null, so readers must stop at or skip null lines.
 */
namespace gravity_game
{
    class infoclass
    {
        /// <summary>
        /// Indexed [line, message]. For example, dis[10, 3] is the last line of message 3, while
        /// dis[9, 0] is null. Row 11 and messages 4 to 9 are never set.
        /// </summary>
        public string[,] dis = new string[12, 10];
        

        public infoclass()
        {
            // Each message uses rows 0 to 2 as a header: a received stamp, a sender and a "---"
            // separator. Row 3 is the subject and the body starts at row 4.
            dis[0, 0] = "Message Recived: 11/11/2284 : 22:12";
            dis[1, 0] = "From: Dr Smith";
            dis[2, 0] = "---";
            dis[3, 0] = "Gravity Exsperiment 14 PRIORATY URGENT!!!";
            dis[4, 0] = "The Gravity formula has a major miscalculation! The formula ";
            dis[5, 0] = "has made the gravity fields unstable you must evacuate this lab!";
            dis[6, 0] = "imedetly! Please quaratien this lab!!";

            dis[0, 1] = "Message Recived: 16/11/2284 : 09:56";
            dis[1, 1] = "From: Dr Smith";
            dis[2, 1] = "---";
            dis[3, 1] = "Gravity Exsperiment 15!";
            dis[4, 1] = "Hello Dr Shire the new equations have yealed a even better result ";
            dis[5, 1] = "than was exspected. We have now got controle of artifical gravity!";
            dis[6, 1] = "Please notifey Dr Baker that he can procede with the next step!";
            dis[7, 1] = "Lets just hope that RS dos not interven befor the next step is compleate";
            dis[8, 1] = "soon the whole world will know our names!!!!!!!!!";

            dis[0, 2] = "Message Recived: 16/11/2284 : 10:04";
            dis[1, 2] = "From: Dr Shire";
            dis[2, 2] = "---";
            dis[3, 2] = "Bio exsperiment";
            dis[4, 2] = "Dr Baker we have just recevied a green light on the Bio exsperiment,";
            dis[5, 2] = "we know that you have already sintersised the viaral injection to";
            dis[6, 2] = "cary the correct proten that we can bond our new bionit to!";
            dis[7, 2] = "You should recive the bionit within the next few days. Lets";
            dis[8, 2] = "try keep casultys to a minimume!";

            // Message 3 is the longest and runs from row 0 to row 10.
            dis[0, 3] = "Message Recived: 04/12/2284 : 11:04";
            dis[1, 3] = "From: Dr Baker";
            dis[2, 3] = "---";
            dis[3, 3] = "Bio exsperiment sucess";
            dis[4, 3] = "Master Topol";
            dis[5, 3] = "I have finaly succed in our human testing. The emsime works";
            dis[6, 3] = "perfectly! We have also heard that RS are read to send a team";
            dis[7, 3] = "to infultrate us! Every thing is in place and your plan should";
            dis[8, 3] = "world perfectly! The evacuation will be complete before noon ";
            dis[9, 3] = "calculations sugest that the emsime will infect 20% of the pop ";
            dis[10, 3] = "within 1 month! Nobody can stop us now!!!!";

        }
    }
}
