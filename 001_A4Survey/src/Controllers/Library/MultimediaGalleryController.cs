using A4Survey.Areas.Library.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using Evsano.API.Library;
using Evsano.API.Multimedia;
using Evsano.Data;
using Evsano.Data.DTO;
using Resources;
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using Torrira.Diagnostic;

namespace A4Survey.Controllers.Library
{
    /// <summary>
    /// Defines all the routes for the multimedia gallery
    /// </summary>
    [LibraryAuthorizationFilter(Libraries.ViewImageLibrary)]
    public class MultimediaGalleryController : Controller
    {
        /// <summary>
        /// Return the multimedia gallery page
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            var path = DataContext.Current.Multimedia.GetWebPath(Session.ClientId, Session.User.Id, 0);

            var model = new MultimediaModel
            {
                WebPath = path,
                CanModify = DataContext.Current.Security.HasPermission(Libraries.ModifyImageLibrary, Session.User.Id)
            };

            return View(model);
        }

        /// <summary>
        /// Return the caegories editor page
        /// </summary>
        /// <returns></returns>
        public ActionResult CategoriesEditor()
        {
            var model = new CategoriesEditorModel
            {
                ControllerName = this.ControllerContext.HttpContext.Request.RequestContext.RouteData.Values["controller"].ToString()
            };

            return View("~/Areas/Library/Views/Shared/CategoriesEditor.cshtml", model);
        }

        /// <summary>
        /// Return the items category editor page
        /// Determined by the selecte file id
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public ActionResult ItemsCategoryEditor(int fileId)
        {
            ItemsCategoryEditorModel model;
            var facade = DataContext.Current.Multimedia;
            var categories = facade.GetMultimediaCategories().ToArray();

            if (fileId != 0) {
                var mediaFile = facade.GetFile(fileId);
                var category = facade.GetMultimediaCategory(mediaFile.CategoryId);
                model = new ItemsCategoryEditorModel(categories, category.Name, category.Id);
            }
            else
            {
                model = new ItemsCategoryEditorModel(categories);
            }
            

            return View("~/Areas/Library/Views/Shared/ItemsCategoryEditor.cshtml", model);
        }

        /// <summary>
        /// This view accepts the following errors:
        ///     Multimedia Upload IOError (usually because network outage)
        ///         The file will be saved to disk, but the database record will not be created.
        ///         On retry, the system will throw an error "this file allready exists for this account"
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="confirmMessage"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public ActionResult ItemEditor(int fileId = 0, string confirmMessage=null, string errorMessage = null, bool addNew = false, int categoryId = 0, int mediaTypeId = 0, string name="", string description = "")
        {
            var facade = DataContext.Current.Multimedia;
            var categories = facade.GetMultimediaCategories().ToArray();
            var path = facade.GetWebPath(Session.ClientId, Session.User.Id, 0);
            ItemEditorModel model;
            MultimediaFileDTO mediaFile;

            if(fileId != 0)
            {
                mediaFile = facade.GetFile(fileId);
            }
            else
            {
                var categoryName = categoryId != 0 ? categories.Where(c => c.Id == categoryId).FirstOrDefault().Name : string.Empty;
                var mediaType = mediaTypeId != 0 ? ((MediaType)mediaTypeId).ToString() : string.Empty;

                mediaFile = new MultimediaFileDTO
                {
                    CategoryId = categoryId,
                    MediaTypeId = mediaTypeId,
                    Category = categoryName,
                    MediaType = mediaType,
                    Name = name,
                    Description = description
                };
            }
            var maxRequestLength = (ConfigurationManager.GetSection("system.web/httpRuntime") as HttpRuntimeSection).MaxRequestLength;

            model = new ItemEditorModel(categories, mediaFile, path, addNew, maxRequestLength);

            if (errorMessage != null)
                ModelState.AddModelError("", errorMessage);

            if(confirmMessage != null)
                model.confirmationMessage = confirmMessage;

            return View(model);
        }

        /// <summary>
        /// Upload a new file to the multimedia gallery
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="categoryId"></param>
        /// <param name="mediaTypeId"></param>
        /// <param name="location"></param>
        /// <param name="file"></param>
        /// <param name="externalUrl"></param>
        /// <param name="addNew"></param>
        /// <returns></returns>
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public RedirectToRouteResult UploadNewMedia(
            string name,
            string description,
            int categoryId,
            int mediaTypeId,
            string location,
            HttpPostedFileBase file = null,
            string externalUrl = null,
            bool addNew = false)
        {
            try
            {
                DataContext.Current.Multimedia.UploadNewMedia(Session.User.Id, name, description, categoryId, mediaTypeId, location, file, externalUrl);

                return RedirectToAction("ItemEditor", new { fileId = 0, confirmMessage = InlineTexts.MediaAddedSuccessfully, addNew, categoryId, mediaTypeId });
            }
            catch (Exception ex)
            {
                return RedirectToAction("ItemEditor", new { fileId = 0, errorMessage = ex.Message, addNew, name, description, categoryId, mediaTypeId });
            }

        }


        /// <summary>
        /// Updates a file in the multimedia gallery
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="name"></param>
        /// <param name="mediaTypeId"></param>
        /// <param name="categoryId"></param>
        /// <param name="description"></param>
        /// <param name="location"></param>
        /// <param name="file"></param>
        /// <param name="externalUrl"></param>
        /// <param name="addNew"></param>
        /// <returns></returns>
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public RedirectToRouteResult UpdateMedia(
            int fileId,
            string name,
            int mediaTypeId,
            int categoryId,
            string description,
            string location,
            HttpPostedFileBase file = null,
            string externalUrl = null,
            bool addNew = false,
            bool overwriteExistingFile = false)
        {
            int editFileId = fileId;
            int existingFileId = 0;
            try
            {
                var facade = DataContext.Current.Multimedia;
                if (overwriteExistingFile)
                {
                    existingFileId = facade.GetFileId(name);
                    if (existingFileId != 0)
                        editFileId = existingFileId;
                }


                facade.UpdateMedia(Session.User.Id, editFileId, name, mediaTypeId, categoryId, description, location, file, externalUrl);

                if (overwriteExistingFile && existingFileId != 0 && fileId != 0)
                    facade.DeleteFile(fileId, Session.User.Id);

                return RedirectToAction("ItemEditor", new { fileId = editFileId, confirmMessage = InlineTexts.MediaUpdatedSuccessfully, addNew, categoryId, mediaTypeId });
            }
            catch (Exception ex)
            {
                return RedirectToAction("ItemEditor", new { fileId = editFileId, errorMessage = ex.Message, addNew, name, description, categoryId, mediaTypeId });
            }

        }

        /// <summary>
        /// Deletes the items with the specified ids
        /// </summary>
        /// <param name="fileIds">Ids of the files that need to be deleted</param>
        /// <returns>
        /// Success variable set to true or an Exception with the specified 
        /// message wether the deletion succeeded
        /// </returns>
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public JsonNetActionResult DeleteItems(int[] fileIds)
        {
            DataContext.Current.Multimedia.DeleteFiles(fileIds, Session.User.Id);

            return new JsonNetActionResult(new { success = true }, true);
        }

        /// <summary>
        /// Deletes the categories with the specified ids
        /// </summary>
        /// <param name="categoryIds">Ids of the categories that need to be deleted</param>
        /// <returns>
        /// Success variable set to true or an Exception with the specified 
        /// message wether the deletion succeeded
        /// </returns>
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public JsonNetActionResult DeleteCategoryItems(int[] categoryIds)
        {
            try
            {
                DataContext.Current.Multimedia.DeleteCategories(categoryIds);

            } catch(Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ErrorMessages.CategoryDeleteContainsItems);
            }

            return new JsonNetActionResult(new { success = true }, true);
        }

        /// <summary>
        /// Updates the category for a list of items 
        /// </summary>
        /// <param name="itemIds">Ids of the items that require the updated category</param>
        /// <param name="categoryId"> id of the new category </param>
        /// <returns>
        /// Success variable set to true or an Exception with the specified 
        /// message wether the update succeeded
        /// </returns>
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public JsonNetActionResult UpdateItemsCategory(int[] itemIds, int categoryId)
        {
            try
            {
                DataContext.Current.Multimedia.UpdateItemsCategory(itemIds, categoryId);

                return new JsonNetActionResult(new { success = true }, true);
            } catch(Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ErrorMessages.UnexpectedError);
            }
        }

        /// <summary>
        /// Creates a new category with the specified name
        /// </summary>
        /// <param name="name">Name of the creates category</param>
        /// <returns>
        /// Success variable set to true
        /// </returns>
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public JsonNetActionResult CreateCategory(string name)
        {
            DataContext.Current.Multimedia.CreateCategory(name);

            return new JsonNetActionResult(new { success = true }, true);
        }

        /// <summary>
        /// Gets all the multimedia file from the database filtered by the parameters
        /// </summary>
        /// <param name="tableParams">The specified filtering parameters</param>
        /// <returns>
        /// All the multimedia file from the database that fit the parameters
        /// </returns>
        public JsonNetGridActionResult GetMultimediaFiles(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.Current.Multimedia.GetFiles(tableParams, Session.User.Id));
        }

        /// <summary>
        /// Get the categories from the database filtered by the parameters
        /// </summary>
        /// <param name="tableParams">Specified filtering parameters</param>
        /// <returns>Categories from the database that fit the parameters</returns>
        public JsonNetActionResult GetCategories(DataTableParamsDTO tableParams)
        {
            var query = DataContext.Current.Multimedia.GetMultimediaCategoriesForDataTable(tableParams);

            return new JsonNetActionResult(query, true);
        }

        /// <summary>
        /// Updates a category by its id
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="name"></param>
        /// <returns>
        /// Success variable set to true
        /// </returns>
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public JsonNetActionResult UpdateCategoryName(int categoryId, string name)
        {
            DataContext.Current.Multimedia.UpdateCategory(categoryId, name);

            return new JsonNetActionResult(new { success = true }, true);
        }
    }
}
