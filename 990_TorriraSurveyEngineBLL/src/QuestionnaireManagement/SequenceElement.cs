using System.Collections.Generic;
using Evsano.API.ListRandomization;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {
    /// <summary>
    /// Defines an element used in a questionnaire's  sequence (block or question)
    /// </summary>
    public abstract class SequenceElement : ISequenceElement, IRandomizable {

        /// <summary>
        /// Holds the Id
        /// </summary>
        private int _id;

        /// <summary>
        /// Flattens the element into the ordered list of leaf elements seen by one respondent.
        /// </summary>
        public abstract IEnumerable<SequenceElement> GetElements(SequenceRandomizer _randomizer);

        /// <summary>
        /// Gets or sets the element Id
        /// </summary>
        public int Id {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the element name
        /// </summary>
        public string Name {
            get; set;
        }

        /// <summary>
        /// Gets or sets the element fixed status
        /// </summary>
        public bool SequentiallyFixed {
            get; set;
        }

        /// <summary>
        /// Gets or sets the element's parent
        /// </summary>
        public SequenceElement Parent {
            get; set;
        }

        #region IRandomizable Interface Properties

        /// <summary>
        /// Gets the label of the list item. The label is defined as the name of the question group.
        /// </summary>
        public string Label {
            // Label and Code both return Name, so randomization identifies elements by name. For
            // page breaks that name is "PB" plus the id.
            get { return this.Name; }
        }

        /// <summary>
        /// Gets the code of the list item. The code is defined as the name of the question group.
        /// </summary>
        public string Code {
            get { return this.Name; }
        }

        #endregion IRandomizable Interface Properties

    }
}
