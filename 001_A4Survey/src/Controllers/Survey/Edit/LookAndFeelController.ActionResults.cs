using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.API.DTO;
using Evsano.API.Themes;
using Evsano.Data;
using Newtonsoft.Json;
using A4Survey.App_Start.Converters;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using TelvoTia.Models;
using A4Survey.Results;
using Torrira.Diagnostic;
using Torrira.SAT.BLL.DataServices;
using MelviVio.Web.Controls.Manager;
using Torrira.SAT.BLL;
using Resources;
using Newtonsoft.Json.Linq;

namespace A4Survey.Controllers.Survey.Edit
{
    [EvsanoSurveyFilter]
    [SurveyVersionFilter]
    public class LookAndFeelController : Controller
    {
        [SurveyAuthorizationFilter(Permissions.ModifyQuestionnaire)]
        [UpdateLastSurveyFilter]
        public ActionResult Index(int surveyId)
        {
            var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id, false);

            if (ctx.UseS2)
            {
                return RedirectToAction("Index", "Theme", new { surveyId = surveyId }); // code to redirect to S2 engine
            }

            ITheme theme = ctx.QuestionnaireVersion.Theme;
            string language = ctx.QuestionnaireVersion.SurveyOption.DefaultLanguage;
            IEnumerable<IBlock> blocks = ctx.Blocks.GetAllBlocks();
            IEnumerable<IQuestion> questions = ctx.Questions.GetAllQuestions();

            TemplateEditorModel model = new TemplateEditorModel(theme, language, surveyId, blocks, questions, true);
            return View(model);
        }

        [AllowAnonymous]
        public ActionResult TemplateViewer(int clientId, int themeId, int surveyId, string publicTheme, string language)
        {
            IEnumerable<IQuestion> previewQuestions = null;
            var imp = DataContext.Get(clientId);
            var publicContentContext = ContextProvider.GetPublicContentContext();
            ITheme theme = publicTheme == "true" ?
                publicContentContext.GetThemeById(themeId) : imp.Theme.GetTheme(themeId);
            if (clientId > 0 && surveyId > 0)
            {
                previewQuestions = imp.Question.GetQuestions(surveyId);
            }
            else
            {
                previewQuestions = publicContentContext.GetQuestions(37);
            }
            //Quick fix to limit to 2 questions
            TemplateViewerModel model = new TemplateViewerModel(previewQuestions.Take(2), theme, language);
            return PartialView(model);
        }

        public ActionResult GetTemplateBrowserPanel()
        {
            var publicContentContext = ContextProvider.GetPublicContentContext();
            var previewtemplates = DataContext.Current.Theme.GetThemeCategoriesHavingThemes();
            var availabletemplates = publicContentContext.GetThemeCategories();
            TemplateBrowserModel model = new TemplateBrowserModel(previewtemplates, availabletemplates, Session.Language);
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "~/Areas/Survey/Views/LookAndFeel/_TemplateBrowserPanel.cshtml", model));
        }

        public ActionResult GetSelectedThemeItemThumbnail(int themeId, bool publicTheme, int surveyId, bool forceUpdate = false)
        {
            var timestamp = DateTime.Now.Ticks.ToString();

            ThemePreviewZoneSource source = publicTheme ? ThemePreviewZoneSource.PublicLibrary : ThemePreviewZoneSource.MyLibrary;

            var result = LookAndFeelHelpers.CreateThumbnail(Session.ClientId, themeId, surveyId, source == ThemePreviewZoneSource.PublicLibrary, Session.Language, timestamp, forceUpdate);
            return new JsonNetActionResult(result);
        }
        public ActionResult GetLibraryBrowserTemplates(int nbItems, string section, int categoryId)
        {
            IEnumerable<Evsano.API.Themes.LibraryThemeDTO> themeEnumerable = null;
            var publicContentContext = new Lazy<IQuestionnairePublicContentContext>(() =>  ContextProvider.GetPublicContentContext());
            var timestamp = DateTime.Now.Ticks.ToString();

            if (section.Equals(ThemePreviewZoneSource.PublicLibrary.ToString()))
            {
                themeEnumerable = publicContentContext.Value.GetThemesIdAndName(categoryId);
            }
            else
            {
                themeEnumerable = DataContext.Current.Theme.GetLibraryThemes(false, categoryId);
            }

            var itemCollection = new List<BrowserLibraryItemDTO>();

            foreach (Evsano.API.Themes.LibraryThemeDTO entry in themeEnumerable)
            {
                var themetype = entry.ClientId == 0 || entry.ClientId == Session.ClientId ? ThemePreviewZoneSource.MyLibrary : ThemePreviewZoneSource.PublicLibrary;
                
                // check if theme exists
                if (!((themetype == ThemePreviewZoneSource.MyLibrary && DataContext.Current.Theme.GetTheme(entry.Id) != null) ||
                    publicContentContext.Value.GetThemeById(entry.Id) != null))
                    continue;

                var thumbnailPath = (LookAndFeelHelpers.CreateThumbnail(Session.ClientId, entry.Id, 0, themetype == ThemePreviewZoneSource.PublicLibrary, Session.Language, timestamp, false));
                var item = new BrowserLibraryItemDTO()
                {
                    Name = entry.Name,
                    ThemeId = entry.Id,
                    ThemeSource = themetype.ToString(),
                    ThumbnailUrl = thumbnailPath
                };

                itemCollection.Add(item);
            }

            var model = new TemplateBrowserItemsModel(itemCollection);
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "~/Areas/Survey/Views/LookAndFeel/_TemplateBrowserItems.cshtml", model));
        }

        public ActionResult GetBlockQuestionsRendering(int surveyId, int blockId = 0)
        {
            string contentHtml = string.Empty;

            IBlock block = null;
            if (surveyId > 0)
            {
                var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id, false);
                block = ctx.Blocks.GetById(blockId);
            }
            else
            {
                block = ContextProvider.GetPublicContentContext().GetBlockById(blockId);
            }
            try
            {
                if (block != null)
                {
                    foreach (IQuestion question in block.Items.OfType<IQuestion>().ToList())
                    {
                        ISurveyControl oControl = QuestionTypeManagerFactory.Instance.GetManager(question.Type).GetStandardControl();
                        oControl.Initialize(new DefaultControlDataProvider(question, null, GetLanguage(surveyId)));
                        contentHtml += $"<div class='rendererQuestion' data-questionId='{question.Id}'>{oControl.Render()}</div>";
                    }
                }
            }
            catch
            {
                // ignored
            }

            var output = Json(new { Value = contentHtml }, JsonRequestBehavior.AllowGet);
            return output;
        }

        public ActionResult GetDisplayControl(int themeId)
        {
            ITheme theme = DataContext.Current.Theme.GetTheme(themeId);
            GeneralSettingsControlModel viewModel = new GeneralSettingsControlModel(theme);
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_DisplayElementsEditor.cshtml", viewModel));
        }

        #region Editor
        private string GetLanguage(int surveyId)
        {
            return surveyId <= 0 ? Session.Language :
                    DataContext.Current.Questionnaire[surveyId, 0].GetDefaultLanguage(Session.Language);
        }

        public ActionResult GetEditorControl(int surveyId, int themeId, string themeElementType)
        {
            var editorModelType = string.Empty;
            object editorModelObject = null;

            var theme = DataContext.Current.Theme.GetTheme(themeId);
            var language = GetLanguage(surveyId);
            switch ((ThemeElementType)Enum.Parse(typeof(ThemeElementType), themeElementType))
            {
                // Buttons

                //For buttons, we test which button to use
                case ThemeElementType.NextButton:
                    editorModelObject = new ButtonEditorModel(theme, ThemeElementType.NextButton, ThemeElementType.NavigationNextButton, language);
                    editorModelType = "Button";
                    break;
                case ThemeElementType.BackButton:
                    editorModelObject = new ButtonEditorModel(theme, ThemeElementType.BackButton, ThemeElementType.NavigationBackButton, language);
                    editorModelType = "Button";
                    break;
                case ThemeElementType.QuitButton:
                    editorModelObject = new ButtonEditorModel(theme, ThemeElementType.QuitButton, ThemeElementType.NavigationQuitButton, language);
                    editorModelType = "Button";
                    break;
                case ThemeElementType.PrintResponsesButton:
                    editorModelObject = new ButtonEditorModel(theme, ThemeElementType.PrintResponsesButton, null, language);
                    editorModelType = "Button";
                    break;

                // Misc
                case ThemeElementType.SurveyShortcuts:
                    editorModelObject = new SurveyShortcutsEditorModel(theme);
                    editorModelType = themeElementType;
                    break;
                case ThemeElementType.ProgressBar:
                    editorModelObject = new ProgressBarEditorModel(theme, language);
                    editorModelType = themeElementType;
                    break;
                case ThemeElementType.NavigationBar:
                    editorModelObject = new NavigationBarEditorModel(theme, null, null);
                    editorModelType = "NavigationBar";
                    break;
                case ThemeElementType.AdvancedSettings:
                    editorModelObject = new AdvancedSettingsControlModel(theme);
                    editorModelType = themeElementType;
                    break;
                case ThemeElementType.PrintResponsesButton_Space:
                    editorModelObject = new PrintResponsesButtonEditorModel(theme, language);
                    editorModelType = themeElementType;
                    break;

                // Question Specific
                case ThemeElementType.CardSort:
                    editorModelObject = new CardSortEditorModel(theme);
                    editorModelType = "CardSort";
                    break;
                case ThemeElementType.CheckBox:
                    editorModelObject = new CheckboxEditorModel(theme, language);
                    editorModelType = "CheckBox";
                    break;
                case ThemeElementType.ChoiceText:
                    editorModelObject = new ChoiceTextEditorModel(theme);
                    editorModelType = "ChoiceText";
                    break;
                case ThemeElementType.DragDropRanking:
                    editorModelObject = new DragDropRankingEditorModel(theme);
                    editorModelType = "DragDropRanking";
                    break;
                case ThemeElementType.DropDown:
                    editorModelObject = new DropDownEditorModel(theme);
                    editorModelType = "DropDown";
                    break;
                case ThemeElementType.Grid:
                    editorModelObject = new GridEditorModel(theme);
                    editorModelType = "Grid";
                    break;
                case ThemeElementType.LookupTable:
                    editorModelObject = new LookupTableEditorModel(theme);
                    editorModelType = "LookupTable";
                    break;
                case ThemeElementType.SelectedImageChoice:
                    editorModelObject = new ImageEditorModel(theme);
                    editorModelType = "Image";
                    break;
                case ThemeElementType.SelectedImageArea:
                    editorModelObject = new ImageAreaEditorModel(theme);
                    editorModelType = "ImageArea";
                    break;
                case ThemeElementType.RadioButton:
                    editorModelObject = new RadioButtonEditorModel(theme, language);
                    editorModelType = "RadioButton";
                    break;

                case ThemeElementType.StarRating:
                    editorModelObject = new StarRatingEditorModel(theme, language);
                    editorModelType = "StarRating";
                    break;
                case ThemeElementType.TextArea:
                    editorModelObject = new TextareaEditorModel(theme);
                    editorModelType = "TextArea";
                    break;
                case ThemeElementType.EditBox:
                    editorModelObject = new TextboxEditorModel(theme);
                    editorModelType = "TextBox";
                    break;

                // Theme specific
                case ThemeElementType.ErrorMessage:
                    editorModelObject = new ErrorMessageEditorModel(theme, language);
                    editorModelType = "ErrorMessage";
                    break;
                case ThemeElementType.LanguageSelector:
                    editorModelObject = new LanguageSelectorEditorModel(theme, language);
                    editorModelType = "LanguageSelector";
                    break;
                case ThemeElementType.PageBackground:
                    editorModelObject = new PageBackgroundEditorModel(theme, language);
                    editorModelType = "PageBackground";
                    break;
                case ThemeElementType.Body:
                    editorModelObject = new BodyEditorModel(theme, language);
                    editorModelType = "Body";
                    break;
                case ThemeElementType.PageFooter:
                    editorModelObject = new PageFooterEditorModel(theme, language);
                    editorModelType = "PageFooter";
                    break;
                case ThemeElementType.PageHeader:
                    editorModelObject = new PageHeaderEditorModel(theme, language);
                    editorModelType = "PageHeader";
                    break;
                case ThemeElementType.PageSetup:
                    editorModelObject = new PageSetupEditorModel(theme);
                    editorModelType = "PageSetup";
                    break;
                case ThemeElementType.PageTitle:
                    editorModelObject = new SurveyTitleEditorModel(theme);
                    editorModelType = "SurveyTitle";
                    break;
                case ThemeElementType.QuestionBackground:
                    editorModelObject = new QuestionBackgroundEditorModel(theme, language);
                    editorModelType = "QuestionBackground";
                    break;
                case ThemeElementType.QuestionBlock:
                    editorModelObject = new QuestionBlockBackgroundEditorModel(theme, language);
                    editorModelType = "QuestionBlock";
                    break;
                case ThemeElementType.QuestionName:
                    editorModelObject = new QuestionNameEditorModel(theme);
                    editorModelType = "QuestionName";
                    break;
                case ThemeElementType.QuestionText:
                    editorModelObject = new QuestionTextEditorModel(theme, language, ThemeElementType.QuestionText);
                    editorModelType = "QuestionText";
                    break;
                case ThemeElementType.ChoiceList:
                    editorModelObject = new QuestionChoicesEditorModel(theme, language);
                    editorModelType = "ChoiceList";
                    break;
                default:
                    editorModelType = themeElementType;
                    break;
            }

            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "~/Areas/Home/Views/Shared/ThemeEditor/EditorControls/_" + editorModelType + "Editor.cshtml", editorModelObject));
        }
        #endregion

        public ActionResult GetPreviewForTheme(int surveyId, int themeId, int blockId, bool displayBlockThemeIsOverridden = false)
        {
            string partialPreviewView = string.Empty;

            var theme = DataContext.Current.Theme.GetTheme(themeId);
            if (theme!=null)
            {
                var currQuestions = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id, false).Questions.GetAllQuestions().ToList();
                var viewModel = new PreviewZoneModel(surveyId, currQuestions, blockId, theme, displayBlockThemeIsOverridden, GetLanguage(surveyId));

                partialPreviewView = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "~/Areas/Home/Views/Shared/ThemeEditor/_PreviewZone.cshtml", viewModel);
            }

            return new JsonNetActionResult(partialPreviewView);
        }
        public ActionResult GetPreviewForLibraryTheme(int surveyId, int themeId, int blockId,string previewSource, bool displayBlockThemeIsOverridden = false)
        {
            string partialPreviewView = string.Empty;
            if (!Enum.TryParse(previewSource, out ThemePreviewZoneSource source))
            {
                source = ThemePreviewZoneSource.None;
            }
            ITheme theme = null;
            if(source == ThemePreviewZoneSource.PublicLibrary)
            {
                theme = ContextProvider.GetPublicContentContext().GetThemeById(themeId);
            }
            else
            {
                theme=DataContext.Current.Theme.GetTheme(themeId);
            }

            if (theme != null)
            {
                var currQuestions = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id, false).Questions.GetAllQuestions().Where(x =>x.BlockId == blockId).ToList();
                var viewModel = new PreviewZoneModel(surveyId, currQuestions, blockId, theme, displayBlockThemeIsOverridden, GetLanguage(surveyId));

                partialPreviewView = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "~/Areas/Home/Views/Shared/ThemeEditor/_PreviewZone.cshtml", viewModel);
            }

            return new JsonNetActionResult(partialPreviewView);
        }
        public JsonNetActionResult GetThemesForAutoComplete()
        {
            var contextManagement = ContextProvider.GetQuestionnaireManagementContext(Session.ClientId);
            var contextPublic = ContextProvider.GetPublicContentContext();
            var manThemes = contextManagement.GetLibraryThemes().ToArray().Select(t => new Evsano.API.Surveys.DTO.LibraryThemeDTO
            {
                Id = t.Id,
                Name = t.Name,
                Category = t.ThemeCategory.Name,
                Public = false
            });
            var pubThemes = contextPublic.GetThemes().ToArray().Select(t => new Evsano.API.Surveys.DTO.LibraryThemeDTO
            {
                Id = t.Id,
                Name = t.Name,
                Category = Labels.PublicLibrary+" - "+t.ThemeCategory.Name,
                Public = true
            });
            return new JsonNetActionResult(manThemes.Concat(pubThemes));
        }
        public JsonNetActionResult GetThemePreview()
        {
            var contextPublic = ContextProvider.GetPublicContentContext();
            var manThemes = DataContext.Current.Theme.GetLibraryThemes(false).Select(t => new Evsano.API.Surveys.DTO.LibraryThemeDTO
            {
                Id = t.Id,
                Name = t.Name,
                Category = t.Category,
                Public = false
            });
            var pubThemes = contextPublic.GetThemes().ToArray().Select(t => new Evsano.API.Surveys.DTO.LibraryThemeDTO
            {
                Id = t.Id,
                Name = t.Name,
                Category = t.ThemeCategory.Name,
                Public = true
            });
            return new JsonNetActionResult(manThemes.Concat(pubThemes));
        }

        [SurveyAuthorizationFilter(Permissions.Modify | Permissions.ModifyQuestionnaire)]
        public JsonNetActionResult SaveTheme(int surveyId, int themeId, IDictionary<string, object> themeValues, IDictionary<string, IDictionary<string, string>> properties, IDictionary<string, object> translatableTexts, int useTemplateId, string templateSource, bool setCustomized)
        {
            var themeName = string.Empty;
            try
            {
                if (surveyId == 0)
                {
                    surveyId = DataContext.Current.Survey.GetLatestSurveyId(); //if its is login theme it give surveyId as 0
                }
                using (var ctx = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id, false))
                {
                    var theme = ctx.Themes.GetById(themeId);
                    if (theme != null)
                    {
                        if (!(theme is ILibraryTheme))
                        {
                            AddThemeChangeLog(ctx, themeId);
                        }
                        else
                        {
                            ThumbnailPathLocationGenerator.DeleteCachedThumbnails(themeId, Session.ClientId);
                        }
                        if (useTemplateId != 0)
                        {
                            ApplyLibraryTheme(ctx, theme, useTemplateId, templateSource);
                        }

                        if (themeValues.Count > 0)
                        {
                            Type t = theme.GetType();
                            var parse = typeof(LookAndFeelController).GetMethod("Parse");
                            foreach (var logoValue in themeValues)
                            {
                                var prop = t.GetProperty(logoValue.Key);
                                if (prop != null)
                                {
                                    var propValue = parse.MakeGenericMethod(prop.PropertyType).Invoke(null,
                                        new object[] {logoValue.Value});
                                    prop.SetValue(theme, ThemeConverter.DecodeHtmlProperty(prop.Name, propValue));
                                }
                            }
                        }

                        if (properties.Count > 0)
                        {
                            foreach (var p in properties)
                            {
                                var elementType = Parse<ThemeElementType>(p.Key);

                                foreach (var kv in p.Value)
                                {
                                    theme.SetElementProperty(elementType, kv.Key, kv.Value);
                                }
                            }
                        }

                        if (translatableTexts.Count > 0)
                        {
                            IThemeDefaultText textItem = null;
                            var language = GetLanguage(surveyId);
                            foreach (var txt in translatableTexts)
                            {
                                var themeDefaultText = Parse<ThemeDefaultTextItem>(txt.Key);
                                textItem = ctx.ThemeDefaultTexts.GetByItem(themeDefaultText);
                                theme.SetThemeText(textItem.Id, language, ThemeConverter.DecodeHtmlProperty(txt.Key, txt.Value.ToString()).ToString());
                            }
                        }
                        if (setCustomized && !theme.Name.EndsWith("(Custom)"))
                        {
                            theme.Name += " (Custom)";
                        }
                        themeName = theme.Name;
                        theme.LastModificationDate = DateTime.UtcNow;
                        theme.LastModifiedBy = Session.User.Id;
                        ctx.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                throw new Exception(e.Message);
            }
            return new JsonNetActionResult(themeName);
        }

        private static void AddThemeChangeLog(IQuestionnaireContext context, int themeId)
        {
            var block =  context.Blocks.GetBlockForTheme(themeId);
            if (block != null)
            {
                context.AppendChangeLogWithDescription(Evsano.Model.ClientDatabase.ChangeLogEventType.Update, Evsano.Model.ClientDatabase.ChangeLogObjectType.Block, block.Id, block.Name, "##ChangeLog_BlockThemeUpdate:"+block.Name+"##");
            }
            else
            {
                var questionnaire = context.Questionnaire;
                context.AppendChangeLogWithDescription(Evsano.Model.ClientDatabase.ChangeLogEventType.Update, Evsano.Model.ClientDatabase.ChangeLogObjectType.Questionnaire, questionnaire.Id, context.Questionnaire.Name, "##ChangeLog_QuestionnaireThemeUpdate:" + questionnaire.Name + "##");
            }
        }
        private void ApplyLibraryTheme(IQuestionnaireContext context, ITheme currentTheme, int templateId, string templateSource)
        {

#if !ACUITY5

            if (Enum.TryParse(templateSource, out ThemePreviewZoneSource source))
            {
                var isPublic = source == ThemePreviewZoneSource.PublicLibrary;
                ITheme theme = null;
                if (!isPublic)
                {
                    DataContext.Current.Theme.CopyTheme(templateId, currentTheme.Id, context.QuestionnaireVersion.SurveyOption.DefaultLanguage, Session.User.Id);
                }
                else
                {
                    theme = ContextProvider.GetPublicContentContext().GetThemeById(templateId);
                    if (theme == null)
                        throw new Exception(ErrorMessages.ItemNotFound);

                    var themeDS = new ThemeDataService(context);
                    DataTable dt = themeDS.Export(theme);
                    themeDS.Import(dt, currentTheme);
                    DataContext.Current.User.UpdateUserRecentTemplate(Session.User.Id, templateId, theme.Name, isPublic);
                }
            }
#endif
        }

        public static T Parse<T>(string value)
        {
            return (T)System.ComponentModel.TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value);
        }
    }
}
