/*
 * Mobile variant of the language picker, producing jQuery Mobile markup inside a server-side div.
 * Page_Load sets position-based CSS classes. LoadTheme, when the theme shows the selector at this
 * position or at Both, renders either a row of inline button links or a select list and copies the
 * HTML into the div. Unlike the desktop control, each renderer writes the optional label itself:
 * as a label element before the links, or as a placeholder option inside the select.
 */
using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Torrira.SurveyEngine.Web;
using Torrira.SurveyEngine.BLL.Context;
using System.IO;
using System.Linq;

namespace Torrira.SurveyEngine.UserControls.Mobile
{
	public class LanguageSelector : SurveyBaseControl
	{
		protected HtmlGenericControl LanguageSelectorDiv;
		public ThemeElementDisplayPosition ControlPosition { get; set; }

		/// <summary>
		/// Returns the native display name of the respondent's language code via CultureInfo;
		/// GetCultureInfo throws CultureNotFoundException when the code is not a known culture
		/// name.
		/// </summary>
		public string CurrentLanguage
		{
			get
			{
				return CultureInfo.GetCultureInfo(((IRespondent)RespondentContext.Current.Session.Respondent).Language).NativeName;
			}
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			LanguageSelectorDiv.Attributes.Add("class", "languageSelector languageSelector" + ControlPosition.ToString());
		}

		protected override void LoadTheme()
		{
			if (pageDefinition.Theme.LanguageSelectorVisible)
			{
				if (pageDefinition.Theme.LanguageSelectorLocation == ControlPosition
					|| pageDefinition.Theme.LanguageSelectorLocation == ThemeElementDisplayPosition.Both)
				{
					var writer = new StringWriter();
					var html = new HtmlTextWriter(writer);

					if (pageDefinition.Theme.LanguageSelector == ThemeLanguageSelectorType.Hyperlink)
					{
						RenderLanguagesHyperlinks(html);
					}
					else
					{
						RenderLanguagesdropdown(html);
					}

					LanguageSelectorDiv.InnerHtml = writer.ToString();
					LanguageSelectorDiv.Visible = true;
				}
			}
		}

		private void RenderLanguagesHyperlinks(HtmlTextWriter writer)
		{
			var languages = RespondentContext.Current.Project.Languages.ToArray();
			var currentLanguage = ((IRespondent)RespondentContext.Current.Session.Respondent).Language;

			if (pageDefinition.Theme.LanguageSelectorShowLabel)
			{
				var label = GetTranslatableText(ThemeDefaultTextItem.LanguageSelector, true);
				writer.RenderBeginTag(HtmlTextWriterTag.Label);
				writer.Write(label);
				writer.RenderEndTag();
			}

			// Every language, the current one included, becomes a link that calls
			// UpdateRespondentLanguage with its code, and no separators are written between them.
			for (int i = 0; i < languages.Count(); i++)
			{
				var language = languages[i];
				var languageName = DataContext.System.GetLanguageNameNative(language);

				/* highlight the current language */
				if (language == currentLanguage)
				{
					// ui-btn-active is the jQuery Mobile class for an active button, so the
					// respondent's language stands out among the others.
					writer.AddAttribute(HtmlTextWriterAttribute.Class, "ui-btn-active");
				}
				writer.AddAttribute("data-inline", "true");
				writer.AddAttribute("data-mini", "true");
				writer.AddAttribute("data-role", "button");
				writer.AddAttribute(HtmlTextWriterAttribute.Href, string.Format("javascript:UpdateRespondentLanguage('{0}');", language));
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(languageName);
				writer.RenderEndTag();
			}
		}

		private void RenderLanguagesdropdown(HtmlTextWriter writer)
		{
			var languages = RespondentContext.Current.Project.Languages.ToArray();
			var currentLanguage = ((IRespondent)RespondentContext.Current.Session.Respondent).Language;

			// The change handler passes the chosen option's value, the language code, straight to
			// UpdateRespondentLanguage.
			writer.AddAttribute(HtmlTextWriterAttribute.Onchange, "UpdateRespondentLanguage(this.value);");
			writer.AddAttribute("data-inline", "true");
			writer.AddAttribute("data-mini", "true");
			writer.AddAttribute("data-icon", "gear");
			// With data-native-menu set to false, jQuery Mobile draws its own menu instead of the
			// device's picker, and it is that menu which treats a data-placeholder option as a
			// label.
			writer.AddAttribute("data-native-menu", "false");
			writer.RenderBeginTag(HtmlTextWriterTag.Select);

			/* placeholder option holding the label */
			if (pageDefinition.Theme.LanguageSelectorShowLabel)
			{
				var label = GetTranslatableText(ThemeDefaultTextItem.LanguageSelector, true);
				// This option is written without a value attribute, unlike every language option
				// below it.
				writer.AddAttribute("data-placeholder", "true");
				writer.RenderBeginTag(HtmlTextWriterTag.Option);
				writer.Write(label);
				writer.RenderEndTag();
			}

			foreach (var language in languages)
			{
				var languageName = DataContext.System.GetLanguageNameNative(language);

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
