/*
 * Holds a choice id with a percentage; both values are set once in the constructor and are
 * read-only afterwards.
 */
using System;

namespace Evsano.API.SurveySimulator 
{
    public class ChoiceProbability
    {
        /// <summary>
        /// No range check is made, so any percentage value is stored as given.
        /// </summary>
        public ChoiceProbability(Int32 choiceId, double percentage)
        {
            this.ChoiceId = choiceId;
            this.Percentage = percentage;
        }

        public Int32 ChoiceId
        {
            get;
            private set;
        }

        public double Percentage
        {
            get;
            private set;
        }
    }
}
