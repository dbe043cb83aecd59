/*
 * A control with no visible output that renders nothing. Its simulated answer is an empty string.
 */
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
	public class SecuredTemporaryVariable : BaseSimpleControl
	{
		public SecuredTemporaryVariable()
		{
		}

		/// <summary>
		/// Intentionally empty, so the variable has no markup on the page.
		/// </summary>
		public override void RenderContent(HtmlTextWriter htmlWriter)
		{
			// Do nothing
		}

		public override Answer GetSimulatedAnswer(IVariable variable, IEnumerable<ChoiceProbability> choiceProbabilities)
		{
			return new Answer(variable.Id, variable.Name, Provider.CurrentMatrix, string.Empty);
		}
	}
}
