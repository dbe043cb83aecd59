using System.Collections.Generic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using System.Collections;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Quota;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {
    ///<summary>
    /// Defines a question neatly packed in a sequence element tree
    /// </summary>
    public class SequenceQuestion : SequenceElement {

        /// <summary>
        /// Initialization
        /// </summary>
        public SequenceQuestion() {
        }

        /// <summary>
        /// A question is a leaf element: it yields only itself, whatever the randomizer.
        /// </summary>
        public override IEnumerable<SequenceElement> GetElements(SequenceRandomizer _randomizer) {
            yield return this;
        }

        /// <summary>
        /// Skip logic associated with the question.
        /// </summary>
        public SequenceSkipLogic SkipLogic {
            get; set;
        }

        /// <summary>
        /// A list of the actions to be executed when the question has processed the answer
        /// </summary>
        public SequenceActions PostActions {
            get; set;
        }

        public SequenceActions PreLoadActions {
            get; set;
        }

        public QuotaLogic QuotaLogic {
            get; set;
        }

        /// <summary>
        /// Determines whether the Question Sequence has skip logic definition.
        /// </summary>
        public bool HasSkipLogic {
            // Skip logic is present whenever the question was built from the sequence, so validity
            // of the definition is the actual test.
            get { return this.SkipLogic != null && this.SkipLogic.HasValidDefinition; }
        }

        /// <summary>
        /// Determines whether the Question Sequence has quota logic definition.
        /// </summary>
        public bool HasQuota {
            get; set;
        }

        /// <summary>
        /// Determines whether the Question Sequence has actions defined.
        /// </summary>
        public bool HasPostActions {
            get { return this.PostActions != null && this.PostActions.Count > 0; }
        }

        /// <summary>
        /// Determines whether the Question Sequence displayed to the respondent has actions defined.
        /// </summary>
        public bool HasPreActions {
            get { return this.PreLoadActions != null && this.PreLoadActions.Count > 0; }
        }

        /// <summary>
        /// Determines whether the Question Sequence has calculated variables defined.
        /// </summary>
        public bool HasComputedVariables {
            // Computed variables can come from either action list. Both lists are nullable.
            get { return (this.PreLoadActions != null && this.PreLoadActions.HasVariableDefined) || (this.PostActions != null && this.PostActions.HasVariableDefined); }
        }

        /// <summary>
        /// Determines whether the Question Sequence has no render question types (e.g. variables, randomizers)
        /// </summary>
        public bool HasNoRender {
            get; set;
        }

        /// <summary>
        /// Determines whether the Question Sequence is the completion question.
        /// </summary>
        public bool IsCompletion {
            get; set;
        }

        public bool IsActive {
            get; set;
        }
        public bool HideBackButton {
            get; set;
        }

        public bool IsSecuredTemporaryVariable {
            get; set;
        }
        /// <summary>
        /// Gets the sequence block associated with this question sequence
        /// </summary>
        /// <returns></returns>
        public SequenceBlock GetBlock() {
            // Climbs past any nested randomization groups to reach the owning block. It returns
            // null if no block lies above the question.
            SequenceElement parent = this.Parent;
            while(parent != null && !(parent is SequenceBlock)) {
                parent = parent.Parent;
            }
            return parent as SequenceBlock;
        }
    }
}
