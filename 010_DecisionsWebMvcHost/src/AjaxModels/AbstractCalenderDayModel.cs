namespace Decisions.Web.Mvc.Host.AjaxModels
{
    /// <summary>
    /// this model will include the information about one day in the calendar 
    /// </summary>
    public abstract class AbstractCalenderDayModel
    {
        /// <summary>
        /// this is the abstrct class of a day in the calendar component.
        /// </summary>
        /// <param name="sequenceNo">get the number of the day in the week</param>
        protected AbstractCalenderDayModel(int sequenceNo)
        {
            // The letter is fixed at construction; the private setter lets no caller change it
            // afterwards.
            BlockCharacter = GetBlockChar(sequenceNo);
        }
        /// <summary>
        /// this property contain the name of the character of a citain day
        /// </summary>
        public string BlockCharacter { get; private set; }

       /// <summary>
       /// Only the remainder modulo 7 matters, so 9 gives "c" like 2. A negative number keeps its
       /// sign under %, reaches default and gives null.
       /// </summary>
       public static string GetBlockChar(int sequenceNo)                           
        {
            //creating a cycle of the 7 days of the week
            sequenceNo = sequenceNo % 7;
            switch (sequenceNo)
            {
               
                case 0:
                    return "a";
                case 1:
                    return "b";
                case 2:
                    return "c";
                case 3:
                    return "d";
                case 4:
                    return "e";
                case 5:
                    return "f";
                case 6:
                    return "g";
                default:
                    return null;
            }

        }
    


   }
}
