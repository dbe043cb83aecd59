/*
 * Draws the mobile survey progress bar when the theme shows it at this control's position.
 * LoadTheme turns the session's sequence position and the questionnaire's projected question count
 * into a whole percentage. It writes a background div holding a bar div of that width, optionally
 * with the percentage text inside, and copies the HTML into ProgressBarDiv.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.BLL.Context;
using System.IO;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
	public class ProgressBar : SurveyBaseControl
	{
		protected HtmlGenericControl ProgressBarDiv;
		public ThemeElementDisplayPosition ControlPosition { get; set; }

		protected void Page_Load(object sender, EventArgs e)
		{
			ProgressBarDiv.Attributes.Add("class", "progressBar progressBar" + ControlPosition.ToString());
		}

		protected override void LoadTheme()
		{
			if (pageDefinition.Theme.ProgressBarVisible)
			{
				if (pageDefinition.Theme.ProgressBarLocation == ControlPosition
					|| pageDefinition.Theme.ProgressBarLocation == ThemeElementDisplayPosition.Both)
				{
					var writer = new StringWriter();
					var html = new HtmlTextWriter(writer);

					var questionCount = RespondentContext.Current.Session.SequenceProgressionPosition;
					var totalQuestionCount = RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.ProjectedQuestionCount;
					// A position of -1 or a count of zero or less skips rendering, leaving
					// ProgressBarDiv empty and its visibility untouched, and avoids a division by
					// zero.
					if (questionCount != -1 && totalQuestionCount > 0)
					{
						// Integer division truncates: position 7 of 20 gives 700 / 20 = 35,
						// written as "35%", and 2 of 3 gives 66, not 67.
						var percentage = questionCount * 100 / totalQuestionCount;
						var width = string.Format("{0}%", percentage);

						//container
						html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBarBackground");
						html.RenderBeginTag(HtmlTextWriterTag.Div);
						// Attributes queued after the background div opens apply to the next tag,
						// so this width goes on the inner progressBarBar div.
						html.AddStyleAttribute(HtmlTextWriterStyle.Width, width);
						html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBarBar");
						html.RenderBeginTag(HtmlTextWriterTag.Div);

						if (pageDefinition.Theme.ProgressBarShowPercentage)
						{
							html.AddAttribute("role", "progressbar");
							html.AddAttribute("aria-valuenow", percentage.ToString());
							html.AddAttribute("aria-valuemin", "0");
							html.AddAttribute("aria-valuemax", "100");
							html.AddAttribute("title", "Progress bar");	// WCAG does not translate
							html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBarPercentage");
							html.RenderBeginTag(HtmlTextWriterTag.Div);
							html.Write(width);
							html.RenderEndTag();
						}

						html.RenderEndTag();
						html.RenderEndTag();
						ProgressBarDiv.InnerHtml = writer.ToString();
						ProgressBarDiv.Visible = true;
					}
				}
			}
		}
	}
}
