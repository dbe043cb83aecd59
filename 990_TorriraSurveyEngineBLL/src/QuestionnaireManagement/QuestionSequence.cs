/*
 * Counts the questions in a possibly nested sequence by walking its elements, adding one for each
 * question element and recursing into child sequences; elements of any other kind add nothing.
 */
namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    /// <summary>
    /// Object represent the sequence of elements.
    /// </summary>
    public class QuestionSequence : SequenceElementGroup
    {
        public int QuestionCount
        {
            get
            {
                int count = 0;
                foreach (SequenceElement element in this.elements)
                {
                    // Nested sequences add their own recursive count, so a sequence holding two
                    // questions and a child sequence with three questions gives 5.
                    if (element is QuestionSequence) count = count + (element as QuestionSequence).QuestionCount;
                    else if (element is SequenceQuestion) count++;
                }

                return count;
            }
        }
    }
}
