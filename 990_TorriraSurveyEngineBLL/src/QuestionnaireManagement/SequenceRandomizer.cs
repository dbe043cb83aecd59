using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Evsano.API.ListRandomization;
using Evsano.API.Enums;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {
    /// <summary>
    /// Defines a respondent randomizer for sequences
    /// </summary>
    public class SequenceRandomizer : BaseRandomizer<SequenceElement> {


        /// <summary>
        /// Constructor for <see cref="SequenceRandomizer"/>
        /// </summary>
        /// <param name="_respondentId">Respondent seed</param>
        public SequenceRandomizer(int _respondentId)
            : base(_respondentId) {
            
        }

        #region Override Methods

        /// <summary>
        /// Randomizes the passed <paramref name="elements"/> in accordance with the specified <paramref name="randomization"/> parameters.
        /// </summary>
        /// <param name="randomization">The parameters used to randomize the <paramref name="elements"/></param>
        /// <param name="elements">The items on which to apply the randomization.</param>
        /// <returns>The randomized items</returns>
        public IEnumerable<SequenceElement> Randomize(SequenceRandomization randomization, IEnumerable<SequenceElement> elements) {
            // A null randomization returns the elements in their given order; this is the path for
            // plain groups.
            if(randomization != null) {
                // Copies the options, so substituting values for synchronized patterns never
                // changes the shared randomization definition.
                var sr = new RandomizationOptions {
                    Pattern = randomization.Pattern,
                    SeedAjustment = randomization.SeedAjustment,
                    GroupCount = randomization.GroupCount
                };

                // A synchronized randomization runs with its own pattern and seed adjustment,
                // while GroupCount is kept.
                if(randomization.Pattern == RandomizationPattern.Synchronized) {
                    sr.Pattern = randomization.SynchronizationPattern;
                    sr.SeedAjustment = randomization.SynchronizationSeedAjustment;
                }

                return Execute(elements, sr);
            }
            return elements;
        }
        #endregion Override Methods
    }
}
