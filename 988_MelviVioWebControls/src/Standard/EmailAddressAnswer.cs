/*
 * Renders a text input of type email and builds simulated answers shaped like an email address
 * from two random strings.
 */
using Evsano.API.Entities;
using System;
using System.Web.UI;
using System.Collections.Generic;
using Evsano.API.SurveySimulator;
using Evsano.API;

namespace MelviVio.Web.Controls.Standard
{
	public class EmailAddressAnswer : BaseTextControl
	{
		protected override void RenderAttributes(HtmlTextWriter htmlWriter, IVariable variable)
		{
			base.RenderAttributes(htmlWriter, variable);
			htmlWriter.AddAttribute(HtmlTextWriterAttribute.Type, "email");
		}

		public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
		{
			var random = GetSimulationRandom(variable);

			var maxStringLength = (Provider as ISettingProvider)?.GetSetting<int?>("MaxAnswerLength") ?? 50;
			// Each random part gets half the maximum length minus 5, but at least 1. With the
			// default 50, each part is asked for 20, plus "@" and ".COM".
			var applicableLength = maxStringLength / 2 - 5;
			if (applicableLength <= 0)
			{
				applicableLength = 1;
			}
			return CreateSimulatedAnswer(variable, $"{SimulationData.GenerateRandomStringValue(random, variable, applicableLength)}@{SimulationData.GenerateRandomStringValue(random,variable,applicableLength)}.COM", null);
		}
	}
}
