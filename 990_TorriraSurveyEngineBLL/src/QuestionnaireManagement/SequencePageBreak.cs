/*
 * Single sequence element: GetElements yields the page break itself once and never uses the
 * randomizer.
 */
using System.Collections.Generic;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    public class SequencePageBreak : SequenceElement
    {
        public override IEnumerable<SequenceElement> GetElements(SequenceRandomizer _randomizer)
        {
            yield return this;
        }
    }
}
