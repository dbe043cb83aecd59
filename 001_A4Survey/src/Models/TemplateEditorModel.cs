/*
 * Builds the look-and-feel editor view data for one theme and questionnaire. The constructor loads
 * the user's saved page configuration for the questionnaire, or creates one if none exists. It
 * picks a default block and preview question from that saved state, builds a thumbnail URL, and
 * flattens theme settings, images and colors into strings for the view. ProjectId, ModuleId and
 * CanModify are not set by the constructor and must be assigned by the caller.
 */
using A4Survey.Helpers;
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Themes;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.SAT.BLL;

namespace A4Survey.Models
{
	public class TemplateEditorModel
	{
		public TemplateEditorModel(ITheme theme, string language, int questionnaireId, IEnumerable<IBlock> blocks, IEnumerable<IQuestion> questions, bool checkBlockThemeOverridden = false)
		{
			int themeId = theme.Id;
			// A new tick count is taken on each construction and handed to the thumbnail builder,
			// so every model passes a distinct value.
			string ticks = DateTime.Now.Ticks.ToString();

			// This is true only when the check is requested, blocks is non-null and at least one
			// block has UseDefaultTheme false. With checkBlockThemeOverridden false it is always
			// false.
			this.DisplayBlockThemeOverridden = checkBlockThemeOverridden && blocks != null ? blocks.Where(b => !b.UseDefaultTheme).Count() > 0 : false;

			Language = language;
			QuestionnaireId = questionnaireId;
			Theme = theme;
			ThemeName = theme.Name;

			CanAddToLibrary = DataContext.Current.Security.HasPermission(Libraries.ModifyThemeLibrary, Context.Current.Session.User.Id);

			// A library ContextId of 0 or the session's client id counts as the user's own
			// library. Any other id, for example 42 while the client is 7, counts as the public
			// library.
			var source = theme.ToLibraryTheme().ContextId == 0 || theme.ToLibraryTheme().ContextId == Context.Current.Session.ClientId
				? ThemePreviewZoneSource.MyLibrary : ThemePreviewZoneSource.PublicLibrary;

			UserPageConfiguration config = GetConfiguration(UserPageConfigurationType.LookAndFeel, questionnaireId);

			var blockId = 0;

			var questionId = 0;

			if (config != null)
				this.LookAndFeelResult = TorriraSerializer.Deserialize<LookAndFeelResult>(config.Settings);

			// The configuration is serialized back for the view whether it was just loaded or just
			// created.
			Configuration = TorriraSerializer.SerializeUserPageConfiguration(config);

			// Default block: the saved Block value is parsed. A non-numeric value leaves blockId
			// at 0 because TryParse writes 0 on failure. With no saved Block, the first block is
			// used. With no saved state or no blocks, it stays 0.
			if (LookAndFeelResult != null && blocks != null && blocks.Any())
			{
				if (!string.IsNullOrEmpty(LookAndFeelResult.Block))
				{
					int.TryParse(LookAndFeelResult.Block, out blockId);
				}
				else
				{
					blockId = blocks.First().Id;
				}
			}

			// The saved preview question is used only if it parses and belongs to the chosen
			// block. For example, if question 15 sits in block 4 but blockId is 3,
			// DefaultQuestionId stays 0. The questions argument must be non-null here and at the
			// ToList below.
			if (LookAndFeelResult != null && !string.IsNullOrEmpty(LookAndFeelResult.PreviewItem) && int.TryParse(LookAndFeelResult.PreviewItem, out questionId))
			{
				if (questions.FirstOrDefault(x => x.Id == questionId && x.BlockId == blockId) != null)
				{

					DefaultQuestionId = questionId;
				}
			}

			this.HasLookupTableFeature = DataContext.Current.License.HasFeature(FeatureType.LookupTables);
			// A theme id of 0 is replaced by the public content context's default id, and the
			// source is forced to the public library. This overrides the source chosen above.
			if (themeId == 0)
			{
				themeId = ContextProvider.GetPublicContentContext().GetDefaultQuestionnaireId();
				source = ThemePreviewZoneSource.PublicLibrary;
			}

			// The thumbnail is only built for a positive questionnaire id; otherwise ThumbnailUrl
			// stays null.
			if (questionnaireId > 0)
			{
				ThumbnailUrl = LookAndFeelHelpers.CreateThumbnail(Context.Current.Session.ClientId, themeId, questionnaireId, source == ThemePreviewZoneSource.PublicLibrary, language, ticks);
			}
			Blocks = blocks;
			DefaultBlockId = blockId;

			Questions = questions.ToList();

			ThemeManager tm = new ThemeManager(theme);

			// Booleans are stored as lowercase strings, so True becomes "true" and False becomes
			// "false".
			QuestionNameVisible = theme.QuestionNameVisible.ToString().ToLower();
			QuestionTextVisible = theme.QuestionLabelVisible.ToString().ToLower();

			CheckBoxType = theme.CheckBoxButton.ToString();

			// Each image path comes from the theme's translatable text for the given language and
			// is passed through ValidateImagePath.
			CheckBoxDefaultImage = ValidateImagePath(theme, ThemeDefaultTextItem.CheckBoxImage, language);

			CheckBoxSelectedImage = ValidateImagePath(theme, ThemeDefaultTextItem.CheckBoxSelectedImage, language);


			RadioButtonType = theme.RadioButton.ToString();
			RadioButtonDefaultImage = ValidateImagePath(theme, ThemeDefaultTextItem.RadioButtonImage, language);

			RadioButtonSelectedImage = ValidateImagePath(theme, ThemeDefaultTextItem.RadioButtonSelectedImage, language);

			// The grid and hover colors are the background-color values from the theme's element
			// properties.
			GridSelectedAxesColor = tm.GetThemeProperties(ThemeElementType.GridSelectedAxis).GetPropertyValue("background-color");
			GridHighlightedAxesColor = tm.GetThemeProperties(ThemeElementType.GridHighlightedAxis).GetPropertyValue("background-color");

			BackHoverImage = ValidateImagePath(theme, ThemeDefaultTextItem.BackButtonHoverImage, language);
			NextHoverImage = ValidateImagePath(theme, ThemeDefaultTextItem.NextButtonHoverImage, language);
			QuitHoverImage = ValidateImagePath(theme, ThemeDefaultTextItem.QuitButtonHoverImage, language);

			ChoiceHoverColor = tm.GetThemeProperties(ThemeElementType.ChoiceTextHover).GetPropertyValue("background-color");

			TooltipsVisible = theme.TooltipsVisible.ToString().ToLower();

			CustomInputType = theme.CustomInput.ToString();
		}

		/// <summary>
		/// Reads the translatable text for one theme image item in the given language. Paths of
		/// module themes are passed through ValidateImageManagerPath, and other themes return the
		/// text unchanged.
		/// </summary>
		private string ValidateImagePath(ITheme theme, ThemeDefaultTextItem item, string language)
		{
			string path = LookAndFeelHelpers.GetTranslatableText(theme, item, language, false);

			if (theme.IsModule)
				path = Evsano.API.ThemeHelper.ValidateImageManagerPath(path);

			return path;
		}

		/// <summary>
		/// Set only when a configuration exists. It is read during construction to choose the
		/// default block and preview question.
		/// </summary>
		private LookAndFeelResult LookAndFeelResult { get; set; }
		public int QuestionnaireId { get; set; }
		public string Language { get; set; }
		public ITheme Theme { get; set; }
		public IEnumerable<IBlock> Blocks { get; set; }
		public string Configuration { get; set; }
		public int DefaultBlockId { get; set; }
		public int DefaultQuestionId { get; set; }
		public List<IQuestion> Questions { get; set; }
		public string ThemeName { get; set; }
		public string ThumbnailUrl { get; set; }
		public bool DisplayBlockThemeOverridden { get; set; }
		public bool HasLookupTableFeature { get; set; }

		public string QuestionNameVisible { get; set; }
		public string QuestionTextVisible { get; set; }
		public string TooltipsVisible { get; set; }

		public string CheckBoxType { get; set; }
		public string CheckBoxDefaultImage { get; set; }
		public string CheckBoxSelectedImage { get; set; }

		public string RadioButtonType { get; set; }
		public string RadioButtonDefaultImage { get; set; }
		public string RadioButtonSelectedImage { get; set; }

		public string GridSelectedAxesColor { get; set; }
		public string GridHighlightedAxesColor { get; set; }

		public string BackHoverImage { get; set; }
		public string NextHoverImage { get; set; }
		public string QuitHoverImage { get; set; }

		public string ChoiceHoverColor { get; set; }

		public string CustomInputType { get; set; }

		public int ProjectId { get; set; }
		public int ModuleId { get; set; }

		/// <summary>
		/// True only when both ProjectId and ModuleId are positive. This is separate from
		/// theme.IsModule, which ValidateImagePath checks.
		/// </summary>
		public bool IsModule
		{
			get
			{
				return ProjectId > 0 && ModuleId > 0;
			}
		}
		public bool CanAddToLibrary { get; set; }

		public bool CanModify { get; set; }

		/// <summary>
		/// Returns the user's stored configuration for this questionnaire, type and optional key.
		/// If none is found, it creates and returns a new one holding a serialized empty
		/// LookAndFeelResult, so the first visit stores a default.
		/// </summary>
		public UserPageConfiguration GetConfiguration(UserPageConfigurationType configType, int questionnaireId, int? key = null)
		{
			return DataContext.Current.Configuration.GetUserPageConfiguration(Context.Current.Session.User.Id, questionnaireId, configType, key) ??
				   DataContext.Current.Configuration.CreateUserPageConfiguration(configType, Context.Current.Session.User.Id, questionnaireId, key,
					   TorriraSerializer.Serialize(new LookAndFeelResult()));
		}
	}
}
