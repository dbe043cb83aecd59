/*
 * Builds the client script list for an image choice grid by adding the ImageSelector scripts to
 * the grid base's list, with duplicate paths removed.
 */
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Standard;
using Evsano.API.Entities;
using Evsano.API.SurveyEngine;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelviVio.Web.Controls.Standard
{
	class ImageChoiceGrid : BaseGridControl
	{
		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			var tmp = new List<string>(base.GetJavascriptPrerequisites());
			tmp.AddRange((new ImageSelector()).GetJavascriptPrerequisites());
			return tmp.Distinct();
		}
	}
}
