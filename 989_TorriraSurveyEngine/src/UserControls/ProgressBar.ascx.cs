/*
 * Renders the desktop progress bar as a three-cell presentation table: an optional label, a
 * background div holding a bar sized to the completion percentage, and an optional percentage
 * readout. Rendering happens only at this control's themed position and when a valid position and
 * a positive projected count exist. Pixel defaults fill in for a missing theme width or height.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.BLL.Context;
using System.IO;

namespace Torrira.SurveyEngine.UserControls
{
	public class ProgressBar : SurveyBaseControl
	{
		/// <summary>
		/// Inline fallbacks, written only when GetThemeElementProperty returns null for the
		/// progress bar's width or height.
		/// </summary>
		protected const string DEFAULT_PROGRESS_WIDTH = "300px";
		protected const string DEFAULT_PROGRESS_HEIGHT = "15px";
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
					// A null or empty translation is replaced by the literal "Progress" when the
					// label is written.
					var label = GetTranslatableText(ThemeDefaultTextItem.Progress, true);
					var writer = new StringWriter();
					var html = new HtmlTextWriter(writer);

					var questionCount = RespondentContext.Current.Session.SequenceProgressionPosition;
					var totalQuestionCount = RespondentContext.Current.Project.QuestionnaireFlow.QuestionnaireSequence.ProjectedQuestionCount;
					// A position of -1 or a count of zero or less renders nothing, which also
					// avoids dividing by zero.
					if (questionCount != -1 && totalQuestionCount > 0)
					{
						// Integer division truncates: position 1 of 3 gives 100 / 3 = 33, so the
						// bar width is "33%".
						var percentage = questionCount * 100 / totalQuestionCount;
						var width = string.Format("{0}%", percentage);

						/* container */
						html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBar progressBarContainer");
						html.AddAttribute("role", "presentation");
						html.RenderBeginTag(HtmlTextWriterTag.Table);
						html.RenderBeginTag(HtmlTextWriterTag.Tr);

						/* label */
						html.RenderBeginTag(HtmlTextWriterTag.Td);

						if (pageDefinition.Theme.ProgressBarShowLabel)
						{
							html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBar progressBarLabel");
							// The label and the percentage text are hidden from assistive
							// technology, and the bar div carries the value through its
							// progressbar role and aria-valuenow.
							html.AddAttribute("aria-hidden", "true");
							html.RenderBeginTag(HtmlTextWriterTag.Span);
							html.Write(string.IsNullOrEmpty(label) ? "Progress" : label);
							html.RenderEndTag();
						}

						html.RenderEndTag();

						/* progress bar */
						html.RenderBeginTag(HtmlTextWriterTag.Td);

						var progressBarWidth = GetThemeElementProperty(ThemeElementType.ProgressBar, "width");
						// Style attributes queued here land on the progressBarBackground div
						// opened next; when the theme supplies a width, none is written inline.
						if (progressBarWidth == null)
						{
							html.AddStyleAttribute(HtmlTextWriterStyle.Width, DEFAULT_PROGRESS_WIDTH);
						}

						var progressBarHeight = GetThemeElementProperty(ThemeElementType.ProgressBar, "height");
						if (progressBarHeight == null)
						{
							html.AddStyleAttribute(HtmlTextWriterStyle.Height, DEFAULT_PROGRESS_HEIGHT);
						}

						html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBarBackground");
						html.RenderBeginTag(HtmlTextWriterTag.Div);
						// Queued after the background div opens, this width applies to the inner
						// progressBarBar div, the filled portion.
						html.AddStyleAttribute(HtmlTextWriterStyle.Width, width);
						html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBarBar");
						html.AddAttribute("role", "progressbar");
						html.AddAttribute("aria-valuenow", percentage.ToString());
						html.AddAttribute("aria-valuemin", "0");
						html.AddAttribute("aria-valuemax", "100");
						html.RenderBeginTag(HtmlTextWriterTag.Div);
						html.RenderEndTag();
						html.RenderEndTag();

						html.RenderEndTag();

						/* percentage */
						html.RenderBeginTag(HtmlTextWriterTag.Td);
						if (pageDefinition.Theme.ProgressBarShowPercentage)
						{
							// Uses the theme height's Value when there is one; otherwise "15px" is
							// stripped to "15" and written back as "15px", matching the line
							// height to the bar height.
							html.AddStyleAttribute("line-height", string.Format("{0}px", progressBarHeight != null ? progressBarHeight.Value : DEFAULT_PROGRESS_HEIGHT.Replace("px", string.Empty)));
							html.AddAttribute(HtmlTextWriterAttribute.Class, "progressBar progressBarPercentage");
							html.RenderBeginTag(HtmlTextWriterTag.Span);

							html.AddAttribute(HtmlTextWriterAttribute.Class, "subSpan");
							html.AddAttribute("aria-hidden", "true");
							html.RenderBeginTag(HtmlTextWriterTag.Span);
							html.Write(percentage.ToString());
							html.RenderEndTag();

							html.Write("%");
							html.RenderEndTag();
						}
						RenderClearDiv(html);
						html.RenderEndTag();

						html.RenderEndTag();

						/* finish container */
						html.RenderEndTag();
						RenderClearDiv(html);

						ProgressBarDiv.InnerHtml = writer.ToString();
						ProgressBarDiv.Visible = true;
					}
				}
			}
		}
	}
}
