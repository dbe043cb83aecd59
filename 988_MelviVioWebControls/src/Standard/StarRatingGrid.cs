/*
 * Renders a star-rating grid. Each pass resets the row counters and then renders either one
 * inverted row per column or one row per row. It also adds the StarRating scripts to the grid's
 * script list, with duplicates removed.
 */
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Standard;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelviVio.Web.Controls.Standard
{
	class StarRatingGrid : BaseGridControl
	{
		protected override void RenderTableContent(HtmlTextWriter writer)
		{
			// Resetting the counters before each pass makes repeated renders start from the same
			// indices, with the variable row index at 0 and the row index at 1.
			variableRowIndex = 0;
			rowIndex = 1;
			if (InverseRendering)
			{
				foreach (var column in Columns)
				{
					RenderInversedRow(writer, column);
				}
			}
			else
			{
				foreach (var row in Rows)
				{
					RenderRow(writer, row, "");
				}
			}
		}

		public override bool SupportQuestionCss
		{
			get
			{
				return true;
			}
		}

		public override IEnumerable<string> GetJavascriptPrerequisites()
		{
			var tmp = new List<string>(base.GetJavascriptPrerequisites());
			tmp.AddRange((new StarRating()).GetJavascriptPrerequisites());
			return tmp.Distinct();
		}
	}
}
