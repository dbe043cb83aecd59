/*
 * Base class for survey user controls that render from a page definition and its theme. A page
 * definition arrives through the write-only CurrentPage setter, and during pre-render the derived
 * class's LoadTheme runs only if that definition carries a theme. The helpers look up theme texts
 * and element properties, fall back to resource strings, and pass text through the shared recall
 * evaluator before it is shown.
 */
using System;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.Context;
using System.Web.UI;

namespace Torrira.SurveyEngine.Web
{
	public abstract class SurveyBaseControl : UserControl, IPageDefinitionControl
	{
		protected Torrira.SurveyEngine.BLL.QuestionnaireManagement.PageDefinition pageDefinition;
		/// <summary>
		/// One evaluator per control, fixed to edit mode, used by ApplyRecalls.
		/// </summary>
		protected RecallEvaluator recallEvaluator = new RecallEvaluator(RecallMode.Edit);

		#region Overrides
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			// Without a page definition or theme there is nothing for LoadTheme to read, so the
			// step is skipped.
			if (pageDefinition != null && pageDefinition.Theme != null)
			{
				LoadTheme();
			}
		}
		#endregion

		#region Load Theme

		/// <summary>
		/// Loads the theme associated with the current DefinitionPage.
		/// </summary>
		protected abstract void LoadTheme();

		protected string GetTranslatableText(ThemeDefaultTextItem item, bool checkResourceTexts = true)
		{
			ILocalizableText result = null;
			var projectLanguage = RespondentContext.Current.Project.Settings.Language;

			// The lookup tries the page language first, then the project language. For example, a
			// page in a second language with no entry for the item gets the project-language theme
			// text instead.
			if (pageDefinition != null && pageDefinition.Theme != null)
			{
				result = pageDefinition.Theme.GetThemeTextByItem((int)item, pageDefinition.Language, false);
				if (result == null && pageDefinition.Language != projectLanguage)
				{
					result = pageDefinition.Theme.GetThemeTextByItem((int)item, projectLanguage, false);
				}
			}

			string text = string.Empty;

			if (result != null)
			{
				text = result.Text;
			}
			else if (checkResourceTexts)
			{
				text = GetDefaultResourceText(item);
			}

			return ApplyRecalls(text, RecallMode.Edit);
		}

		protected string GetDefaultResourceText(ThemeDefaultTextItem item)
		{
			// The resource key is the enum member's name followed by "Text".
			return global::Resources.Themes.ResourceManager.GetString(string.Format("{0}Text", item.ToString()));
		}

		protected IThemeElementProperty GetThemeElementProperty(ThemeElementType elementType, string propertyName)
		{
			// Returns null when no property matches both the element type and the name. The theme
			// must be set before this is called.
			return this.pageDefinition.Theme.ThemeElementProperties
				.FirstOrDefault(t => t.ThemeElementType == (int)elementType && t.Name == propertyName);
		}
		#endregion

		#region Shared Methods
		/// <summary>
		/// Parses the given text, returns the list of recall objects contain in them
		/// Replaces them with their value.
		/// An empty string recalls will be replaced by empty strings.
		/// </summary>
		public string ApplyRecalls(string text, RecallMode mode)
		{
			return recallEvaluator.TransformRecalls(text, mode, null, false);
		}

		/// <summary>
		/// Renders a 'div' with a class of 'clear'  (Clear Visual)
		/// </summary>
		/// <param name="writer"></param>
		protected void RenderClearDiv(HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "clear");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag();
		}

		protected string CapitalizeFirstLetter(string s)
		{
			if (!string.IsNullOrEmpty(s))
			{
				// Only the first character changes, so "survey" becomes "Survey". Null or empty
				// input is returned as it is.
				return char.ToUpper(s[0]) + s.Substring(1);
			}
			return s;
		}
		#endregion

		#region Common properties

		public Evsano.API.IControlDataProvider ControlProvider { get; set; }

		#endregion

		public Torrira.SurveyEngine.BLL.QuestionnaireManagement.PageDefinition CurrentPage
		{
			set { this.pageDefinition = value; }
		}
	}
}
