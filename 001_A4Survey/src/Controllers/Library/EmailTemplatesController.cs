using A4Survey.Areas.Library.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using Evsano.Data;
using Evsano.Data.DataGrid;
using Evsano.Model.ClientDatabase;
using Resources;
using System;
using System.Web;
using System.Web.Mvc;
using Torrira.Diagnostic;
using static A4Survey.Areas.Library.Models.EmailTemplateEditorModel;


namespace A4Survey.Controllers.Library
{
    [LibraryAuthorizationFilter(Libraries.ViewEmailTemplateLibrary)]
    public class EmailTemplatesController : Controller
    {
        /// <summary>
        /// Load the required models and display the index view
        /// </summary>
        /// <returns>Index view</returns>
        public ActionResult Index()
        {
            var model = new EmailTemplateModel
            {
                CanModify = DataContext.Current.Security.HasPermission(Libraries.ModifyEmailTemplateLibrary, Session.User.Id)
            };

            return View(model);
        }

        /// <summary>
        /// Load a partial view with data from an email template or 
        /// empty if it is a new email template
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public ActionResult TemplateEditor(int templateId = 0)
        {
            EmailTemplateEditorModel model;

            if (templateId != 0)
                model = new EmailTemplateEditorModel(DataContext.Current.Distribute.GetEmailTemplate(templateId), Session.TimeZone);
            else
                model =  new EmailTemplateEditorModel();

            return PartialView("_TemplateEditor", model);
        }

        public ActionResult CopyEmailTemplate(int sourceTemplateId) {

            EmailTemplateEditorModel model;
            if (sourceTemplateId != 0)
            {
                model = new EmailTemplateEditorModel(DataContext.Current.Distribute.GetEmailTemplate(sourceTemplateId));
                model.TemplateId = 0;
                model.TemplateName = String.Format(Labels.CopyOf, model.TemplateName);
            }
            else {
                model = new EmailTemplateEditorModel();
            }

            return PartialView("_TemplateEditor", model);
        }

        /// <summary>
        /// Get the email templates from the database filtered by the parameters
        /// </summary>
        /// <param name="tableParams">Specified filtering parameters</param>
        /// <returns>Emails templates from the database that fit the parameters</returns>
        public JsonNetActionResult GetTemplates(DataTableParamsDTO tableParams)
        {
            var query = DataContext.Current.Distribute.GetEmailTemplatesForDatatable();

            //JSON response containg the parameters + the templates list
            var jSonResult = new JsonNetActionResult(
                DataTableHelper.GetDataTableResult(tableParams, query, false, "Id", true),
                true
            );

            return jSonResult;
        }

        /// <summary>
        /// Deletes the email templates with the specified ids
        /// </summary>
        /// <param name="templateIds">Ids of the templates that need to be deleted</param>
        /// <returns>
        /// Success variable set to true or an Exception with the specified 
        /// message wether the deletion succeeded
        /// </returns>
        [LibraryAuthorizationFilter(Libraries.ModifyEmailTemplateLibrary)]
        public JsonNetActionResult DeleteTemplates(int[] templateIds)
        {
            try
            {
                DataContext.Current.Distribute.DeleteEmailTemplates(templateIds);

                return new JsonNetActionResult(new { success = true }, true);
            } catch(Exception ex) {

                Logger.Error(ex);

                throw new ApplicationException(ErrorMessages.UnexpectedError);
            }

        }

        /// <summary>
        /// Create a new email template or update an existing one
        /// </summary>
        /// <param name="templateId">Id of the email template that needs to be updated</param>
        /// <param name="name">New name of the email template</param>
        /// <param name="subject">New subject of the email template</param>
        /// <param name="htmlBody">New html body of the email template</param>
        /// <param name="textBody">New text body of the email template</param>
        /// <returns>
        /// Success variable set to true or an Exception with the specified 
        /// message wether the save succeeded
        /// </returns>
        [LibraryAuthorizationFilter(Libraries.ModifyEmailTemplateLibrary)]
        public JsonNetActionResult UpdateSurveyTemplate(int templateId,
            string name,
            string subject,
            string htmlBody,
            string textBody
            )
        {

            var distributeHandler = DataContext.Current.Distribute;

            try
            {
            if (templateId == 0)
            {
                var exists = distributeHandler.GetEmailTemplate(name);
                if (exists == null)
                    distributeHandler.CreateEmailTemplate(name, subject, HttpUtility.HtmlDecode(htmlBody), textBody, Session.User.Id);
                else
                    throw new ApplicationException(ErrorMessages.NameAlreadyExists);
                
             }
             else
              {
                    EmailTemplate template = distributeHandler.GetEmailTemplate(name);
                    if (template == null || template.Id == templateId)
                        distributeHandler.UpdateEmailTemplate(templateId, name, subject, HttpUtility.HtmlDecode(htmlBody), textBody, Session.User.Id);
                    else
                        throw new ApplicationException(ErrorMessages.NameAlreadyExists);
             }
                return new JsonNetActionResult(new { success = true }, true);
           }
            catch(Exception e)
            {
                throw new ApplicationException(e.Message);
            }
        }
    }
}
