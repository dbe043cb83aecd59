/*
 * Renders the survey's language picker as an HTML fragment inside a server-side div. Page_Load
 * gives the div position-specific CSS classes. LoadTheme runs only when the theme shows the
 * selector at this control's position. It writes an optional label, then either hyperlinks or a
 * select list, into a StringWriter and copies the result into the div. Both renderers read the
 * project's languages and the respondent's current language from RespondentContext.Current, and
 * look up each language's native name.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.BLL.Context;
using System.IO;
using System.Linq;

namespace Torrira.SurveyEngine.UserControls
{
	public class LanguageSelector : SurveyBaseControl
	{
		protected HtmlGenericControl LanguageSelectorDiv;
		public ThemeElementDisplayPosition ControlPosition { get; set; }

		protected void Page_Load(object sender, EventArgs e)
		{
			// The second class carries the position name, so with ControlPosition set to Both the
			// div gets "languageSelector languageSelectorBoth".
			LanguageSelectorDiv.Attributes.Add("class", "languageSelector languageSelector" + ControlPosition.ToString());
		}

		protected override void LoadTheme()
		{
			if (pageDefinition.Theme.LanguageSelectorVisible)
			{
                // A theme location of Both matches every instance, so a page holding selectors at
                // two positions renders each of them.
                if (pageDefinition.Theme.LanguageSelectorLocation == ControlPosition 
                    || pageDefinition.Theme.LanguageSelectorLocation == ThemeElementDisplayPosition.Both)
				{
					var writer = new StringWriter();
					var html = new HtmlTextWriter(writer);

                    if (pageDefinition.Theme.LanguageSelectorShowLabel)
                    {
                        var label = GetTranslatableText(ThemeDefaultTextItem.LanguageSelector, true);
                        html.AddAttribute(HtmlTextWriterAttribute.Class, "languageSelectorItem");
						html.RenderBeginTag(HtmlTextWriterTag.Span);
						html.Write(label);
						html.RenderEndTag();
                    }

                    if (pageDefinition.Theme.LanguageSelector == ThemeLanguageSelectorType.Hyperlink)
					{
						RenderLanguagesHyperlinks(html);
					}
					else
					{
						RenderLanguagesdropdown(html);
					}

					// Visible is set to true only here, after content has been written into the
					// div.
					LanguageSelectorDiv.InnerHtml = writer.ToString();
					LanguageSelectorDiv.Visible = true;
				}
			}
		}

		private void RenderLanguagesHyperlinks(HtmlTextWriter writer)
		{
			var languages = RespondentContext.Current.Project.Languages.ToArray();
			var currentLanguage = RespondentContext.Current.Session.Respondent.Language;

			for (int i = 0; i < languages.Count(); i++)
			{
				var language = languages[i];
				var languageName = DataContext.System.GetLanguageNameNative(language);

				/* container */
				writer.AddAttribute(HtmlTextWriterAttribute.Class, "languageSelectorItem");
				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				// The current language is written as plain text so it cannot be picked again;
				// every other language links to the client-side UpdateRespondentLanguage function
				// with its code.
				if (language == currentLanguage)
				{
					/* If the current Language - Render a span */
					writer.Write(languageName);
				}
				else
				{
					/* Ortherwise - Render an embedded hyperlink it */
					writer.AddAttribute(HtmlTextWriterAttribute.Href, string.Format("javascript:UpdateRespondentLanguage('{0}');", language));
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					writer.Write(languageName);
					writer.RenderEndTag();        /* end A */
				}
				writer.RenderEndTag();		/* end span */

                /* separator */
                if (i < languages.Count() - 1)
				{
					// Written only between items: with three languages, i = 0 and i = 1 pass the
					// check and i = 2 does not, giving two separators.
					writer.Write("|");
				}
			}
		}

		private void RenderLanguagesdropdown(HtmlTextWriter writer)
		{
			var languages = RespondentContext.Current.Project.Languages.ToArray();
			var currentLanguage = RespondentContext.Current.Session.Respondent.Language;

            writer.AddAttribute("aria-label", "Selecting a language will cause the page to reload in the selected language");
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "languageSelectorDropdown");
			writer.RenderBeginTag(HtmlTextWriterTag.Select);
			foreach (var language in languages)
			{
				var languageName = DataContext.System.GetLanguageNameNative(language);

				// Attributes queued before RenderBeginTag attach to the next tag, so value and
				// selected land on this option alone.
				writer.AddAttribute(HtmlTextWriterAttribute.Value, language);
				if (language == currentLanguage)
				{
					writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
				}
				writer.RenderBeginTag(HtmlTextWriterTag.Option);
				writer.Write(languageName);
				writer.RenderEndTag();
			}
			writer.RenderEndTag();
		}
	}
}
