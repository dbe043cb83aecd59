/*
 * Sequence element whose GetElements yields only itself and ignores the randomizer.
 */
using System.Collections.Generic;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
	public class SequenceFlag : SequenceElement
	{
		public override IEnumerable<SequenceElement> GetElements(SequenceRandomizer _randomizer)
		{
			yield return this;
		}
	}
}
