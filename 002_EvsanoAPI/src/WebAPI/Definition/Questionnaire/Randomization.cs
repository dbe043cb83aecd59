/*
 * Configures one randomization: patterns for items and groups, a group count, bounds given either
 * as one Bounds string or as separate Start and End values, a seed adjustment and synchronization
 * with another question. GetBounds merges the two bound forms into one pair.
 */
using Evsano.API.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Randomization
    {
        public int? Id
        {
            get;
            set;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public RandomizationPattern Pattern
        {
            get;
            set;
        }

        public int? GroupCount
        {
            get;
            set;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public RandomizationPattern GroupPattern
        {
            get;
            set;
        }

        public string Bounds
        {
            get;
            set;
        }

        public string Start
        {
            get;
            set;
        }

        public string End
        {
            get;
            set;
        }

        public int? SeedAdjust
        {
            get;
            set;
        }

        public string SynchronizedQuestion
        {
            get;
            set;
        }

        public int? SynchronizedWithId
        {
            get;
            set;
        }
        
        /// <summary>
        /// Gets the variables skip boundaries.
        /// </summary>
        /// <returns>Values are null if undefined.</returns>
        public (string, string) GetBounds()
        {
            // Bounds must split on '-' into exactly two parts; "2-5" gives ("2", "5"), while null,
            // "2" or "2-5-9" give no bounds from this source.
            string[] variablesRandomizationBounds = Bounds?.Split('-');

            bool hasBoundsArray = variablesRandomizationBounds != null && variablesRandomizationBounds.Length == 2;
            string skipStartBound = hasBoundsArray ? variablesRandomizationBounds[0] : null;
            string skipEndBound = hasBoundsArray ? variablesRandomizationBounds[1] : null;
            // Non-empty Start and End override each side on their own, so Bounds "2-5" with End
            // "8" returns ("2", "8"), and with no Bounds both sides can still come from Start and
            // End.
            if (!string.IsNullOrEmpty(Start))
            {
                skipStartBound = Start;
            }
            if (!string.IsNullOrEmpty(End))
            {
                skipEndBound = End;
            }

            return (skipStartBound, skipEndBound);
        }
    }
    
}
