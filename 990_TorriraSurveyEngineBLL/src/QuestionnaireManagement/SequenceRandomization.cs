using Evsano.API.ListRandomization;
using Evsano.API.Enums;
using System.Security.Cryptography;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {
    /// <summary>
    /// Defines a questionnaire randomization
    /// </summary>
    public class SequenceRandomization : RandomizationOptions {
        #region Fields

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets the randomization entity's id
        /// </summary>
        public int RandomizationEntityId {
            get; set;
        }

        /// <summary>
        /// Gets the id of the first question or block affected by the randomizer
        /// </summary>
        public int StartEntityId {
            get; set;
        }

        /// <summary>
        /// Gets the id of the last question or block affected by the randomizer
        /// </summary>
        public int EndEntityId {
            get; set;
        }

        /// <summary>
        /// When the pattern is Synchronized, SequenceRandomizer uses SynchronizationPattern and
        /// SynchronizationSeedAjustment instead.
        /// </summary>
        public override RandomizationPattern Pattern {
            get; set;
        }

        public int SynchronizationSeedAjustment {
            get; set;
        }

        public RandomizationPattern SynchronizationPattern {
            get; set;
        }

        public string Name {
            get {
                // The name is built from the range bounds, for example "12 - 18". It is used as
                // the group's Name and therefore as its randomization code.
                return string.Format("{0} - {1}", this.StartEntityId, this.EndEntityId);
            }
        }

        #endregion Public Properties
    }
}
