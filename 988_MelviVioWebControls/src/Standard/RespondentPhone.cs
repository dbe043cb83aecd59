/*
 * Handles a respondent phone question as a text control rendered with input type "tel". Posted
 * values become a phone-type system answer. When nothing was posted, rendering falls back to the
 * current respondent's stored phone.
 */
using System;
using System.Collections.Generic;

using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Standard;

using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using Torrira.SurveyEngine.Parser;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Evsano.API.SurveySimulator;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelviVio.Web.Controls.Standard
{
	public class RespondentPhone : BaseTextControl
	{
		protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
		{
			base.RenderAttributes(htmlWriter, variable);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "tel");
		}

		public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
		{
			var random = GetSimulationRandom(variable);
			// With the default of 50, the length is 50 / 2 - 5 = 20. A setting of 10 yields 0,
			// which the next check raises to 1.
			int maxAnswerLength = (Provider.GetSetting<int?>("MaxAnswerLength") ?? 50) / 2 - 5;

			// To have only positive number
			if (maxAnswerLength <= 0)
				maxAnswerLength = 1;

			return CreateSimulatedAnswer(variable,
				string.Format("555-555-0100",
				SimulationData.GenerateRandomStringValue(random, variable, maxAnswerLength),
				SimulationData.GenerateRandomStringValue(random, variable, maxAnswerLength)));
		}

		protected override Answer GetAnswerFromForm(IVariable variable)
		{
			if (variable == null)
			{
				return null;
			}

			// A phone-type answer is always returned for a non-null variable, and it gets a
			// mention only if the posted value is non-empty.
			SystemAnswer answer = new SystemAnswer(variable.Id, variable.Name, Provider.CurrentMatrix, SystemAnswerType.Phone);

			string phone = GetFormValue(GetValidControlName(variable));

			if (!string.IsNullOrEmpty(phone))
			{
				answer.AddMention(phone);
			}

			return answer;
		}

		protected override Answer GetAnswerForRender(IVariable variable)
		{
			// The cast relies on GetAnswerFromForm in this class returning a SystemAnswer or null.
			var answer = (SystemAnswer)GetAnswerFromForm(variable);

			if (answer == null ||
				answer.IsEmpty)
			{
				if (Provider.CurrentRespondent != null)
				{
					answer = new SystemAnswer(variable.Id, variable.Name, SystemAnswerType.Phone, Provider.CurrentMatrix, Provider.CurrentRespondent.Phone);
				}
			}

			return answer;
		}
	}
}
