/*
 * Serves the theme library screens and the JSON endpoints that list, edit and delete themes
 * (survey templates) and their categories. All data goes through the current client's Theme store.
 * Viewing needs the library view permission set on the class, and the endpoints that change data
 * also need the modify permission. Several update actions log the real error and throw an
 * ApplicationException with a localized message instead.
 */
using Evsano.API.Library;
using Evsano.API.SAT;
using Evsano.Data.DataGrid;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums.Security;
using Evsano.API.Themes;
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using A4Survey.Areas.Library.Models;
using A4Survey.Results;
using Resources;
using Torrira.SAT.BLL;
using Evsano.Framework;

namespace A4Survey.Controllers.Library
{
    [LibraryAuthorizationFilter(Libraries.ViewSurveyTemplateLibrary)]
    public class SurveyTemplatesController : Controller
    {
        public ActionResult Index()
        {
            var model = new SurveyTemplateModel
            {
                CanModify = DataContext.Current.Security.HasPermission(Libraries.ModifySurveyTemplateLibrary, Session.User.Id)
            };
            return View(model);
        }

        public ActionResult CategoriesEditor()
        {
            var model = new CategoriesEditorModel
            {
                ControllerName = ControllerContext.HttpContext.Request.RequestContext.RouteData.Values["controller"].ToString()
            };
            return View("~/Areas/Library/Views/Shared/CategoriesEditor.cshtml", model);
        }

        public ActionResult ItemsCategoryEditor(int fileId)
        {
            ItemsCategoryEditorModel model;
            var selectedItemCategoryName = "";
            var selectedItemCategoryId = 0;
            var categories = DataContext.Current.Theme.GetCategories().ToArray();
            // A fileId of 0 means no theme, giving an empty category name and id 0. Otherwise the
            // theme's category is preselected if it is among the listed categories, and left blank
            // if not.
            if (fileId != 0)
            {
                var theme = DataContext.Current.Theme.GetTheme(fileId);
                var category = categories.Where(x => x.Id == theme.ThemeCategoryId).FirstOrDefault();
                if (category != null)
                {
                    selectedItemCategoryName = category.Name;
                    selectedItemCategoryId = category.Id;
                }
                model = new ItemsCategoryEditorModel(categories, selectedItemCategoryName, selectedItemCategoryId);
            }
            else
            {
                model = new ItemsCategoryEditorModel(categories, "",0);

            }
          
            return View("~/Areas/Library/Views/Shared/ItemsCategoryEditor.cshtml", model);
        }

        public ActionResult ThemeEditor(int themeId)
        {
            ITheme theme = DataContext.Current.Theme.GetTheme(themeId);
            IQuestionnairePublicContentContext publicContent = ContextProvider.GetPublicContentContext();
            IEnumerable<IBlock> blocks = publicContent.GetBlocks(37);
            IEnumerable<IQuestion> questions = publicContent.GetQuestions(37);
            // The editor is opened with a section of 0 and the last flag set to false, using the
            // theme and the session language.
            TemplateEditorModel model = new TemplateEditorModel(theme, Session.Language, 0, blocks, questions , false);
            return View(model);
        }
        public ActionResult ThemeEditorS2(int themeId)
        {
            ITheme theme = DataContext.Current.Theme.GetTheme(themeId);
            ThemeEditorModel model = new ThemeEditorModel()
            {
                ThemeId = themeId,
                CanModify = !theme.IsDefault
            };
            return View(model);
        }

        public ActionResult PropertiesEditor(int themeId)
        {
            var theme = DataContext.Current.Theme.GetTheme(themeId);
            var categories = DataContext.Current.Theme.GetCategories();
            // The theme must have a category, because its Id and Name are read directly.
            var model = new PropertiesEditorModel(themeId, theme.Name, theme.ThemeCategory.Id, theme.ThemeCategory.Name, categories);

            return View(model);
        }

        public ActionResult AddThemeToLibrary(int themeId, bool useS2)
        {
            var categories = DataContext.Current.Theme.GetCategories();

            // When the client has no categories, "My Themes" is created and the list is read
            // again, so the dialog offers it.
            if (categories.Count() == 0)
            {
                DataContext.Current.Theme.CreateCategory("My Themes");
                categories = DataContext.Current.Theme.GetCategories();
            }

            var model = new AddThemeToLibraryModel(Session.ClientId, themeId, useS2, categories.ToArray());

            return View("AddThemeToLibrary", model);
        }

        public ActionResult TemplateExists(string name)
        {
            // Returns the bare boolean from HasTheme as JSON, not wrapped in an object.
            return new JsonNetActionResult(DataContext.Current.Theme.HasTheme(name));
        }

        /// <summary>
        /// A positive themeId copies an existing theme into the library. Otherwise, only with the
        /// Command Center on, the theme is built from the module's appearance. Without it nothing is
        /// saved and success is false.
        /// </summary>
        public ActionResult SaveTemplate(int themeId, int projectId, int moduleId, string name, bool useS2 , int? categoryId)
        {
            ITheme theme = null;

            if (themeId > 0)
            {
                theme = DataContext.Current.Theme.AddThemeToLibrary(themeId, name, categoryId, useS2, Session.User.Id);
            }
            else if(StateManagement.Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive))
            {
                var appearanceDto = MultiModeContext.Current.Module[projectId].GetAppearance(moduleId);
                // The converter may return null, in which case nothing is saved.
                theme = new A4Survey.App_Start.Converters.ThemeConverter().ConvertToTheme(appearanceDto);

                if (theme != null)
                {
                    DataContext.Current.Theme.AddThemeToLibrary(theme, name, categoryId, useS2, Session.User.Id);
                }
            }
           // In the themeId branch, success is the value returned by AddThemeToLibrary; in the
           // module branch, it is whether the conversion gave a theme.
           return new JsonNetActionResult(new { success = theme != null });
        }

        [LibraryAuthorizationFilter(Libraries.ModifySurveyTemplateLibrary)]
        public JsonNetActionResult UpdateItemsCategory(int[] itemIds, int categoryId)
        {
            try
            {
                DataContext.Current.Theme.UpdateThemesCategory(itemIds, categoryId);
                return new JsonNetActionResult(new { success = true });
            }
            catch (Exception e)
            {
                Torrira.Diagnostic.Logger.Error(e);
                // The real exception is only logged; the caller gets the generic unexpected-error
                // message.
                throw new ApplicationException(ErrorMessages.UnexpectedError);
            }
         
        }

        [LibraryAuthorizationFilter(Libraries.ModifySurveyTemplateLibrary)]
        public JsonNetActionResult UpdateItemProperties(int categoryId, string name,int themeId)
        {
            try
            {
                DataContext.Current.Theme.UpdateThemeProperties(categoryId, name, themeId);
                return new JsonNetActionResult(new { success = true });
            }
            catch (Exception e)
            {
                Torrira.Diagnostic.Logger.Error(e);
                throw new ApplicationException(ErrorMessages.UnexpectedError);
            }

        }

        public JsonNetActionResult GetTemplates(DataTableParamsDTO tableParams)
        {
            var result = DataContext.Current.Theme.GetLibraryThemes(tableParams);

            // Thumbnails are generated only for themes that don't use S2; S2 themes keep the
            // ThumbnailUrl they came with.
            foreach (var item in result.TData.Where(t => !t.UseS2))
            {
                var thumbnail = LookAndFeelHelpers.CreateThumbnail(Session.ClientId, item.Id , false, Session.Language);
                item.ThumbnailUrl = thumbnail;
            }

            return new JsonNetActionResult(result);
        }

        [LibraryAuthorizationFilter(Libraries.ModifySurveyTemplateLibrary)]
        public JsonNetActionResult DeleteItems(int[] itemIds)
        {
          // There is no try here, so a failed delete propagates instead of returning success
          // false.
          DataContext.Current.Theme.DeleteLibraryThemes(itemIds);
          return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult GetCategories(DataTableParamsDTO tableParams)
        {
            var categories = DataContext.Current.Theme.GetCategories();
            // Unlike GetTemplates, all categories are loaded and then shaped for the table by
            // DataTableHelper, keyed on Id.
            var result = DataTableHelper.GetDataTableResult(tableParams, categories, false,"Id", true);
            return new JsonNetActionResult(result);
        }

        [LibraryAuthorizationFilter(Libraries.ModifySurveyTemplateLibrary)]
        public JsonNetActionResult CreateCategory(string name)
        {
            DataContext.Current.Theme.CreateCategory(name);
            return new JsonNetActionResult(new { success = true });
        }

        [LibraryAuthorizationFilter(Libraries.ModifySurveyTemplateLibrary)]
        public JsonNetActionResult DeleteCategoryItems(int[] categoryIds)
        {
            try
            {
                DataContext.Current.Theme.DeleteCategories(categoryIds);
                return new JsonNetActionResult(new { success = true });
            }
            catch (Exception e)
            {
                Torrira.Diagnostic.Logger.Error(e);
                // Any delete failure is reported as the category still containing items, whatever
                // the actual cause.
                throw new ApplicationException(ErrorMessages.CategoryDeleteContainsItems);
            }

        }

        [LibraryAuthorizationFilter(Libraries.ModifySurveyTemplateLibrary)]
        public JsonNetActionResult UpdateCategoryName(int categoryId, string name)
        {
            DataContext.Current.Theme.UpdateCategoryName(categoryId, name);
            return new JsonNetActionResult(new { success = true });
        }
    }
}
