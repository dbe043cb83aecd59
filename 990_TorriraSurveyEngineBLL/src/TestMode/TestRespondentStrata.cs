/*
 * A list of stratum numbers; a respondent belongs to a stratum exactly when the list contains it.
 */
using System.Collections.Generic;
using Evsano.API.SurveyEngine;
using System;

namespace Torrira.SurveyEngine.BLL.TestMode
{
	[Serializable]
	public class TestRespondentStrata : List<int>, IRespondentStrata
	{
		public bool BelongsToStratum(int _stratum)
		{
			return this.Contains(_stratum);
		}
	}
}
