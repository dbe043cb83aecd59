/*
 * Manages a client's panel custom exports: CustomExports records the chosen client in the session,
 * the grid action lists the exports, and the editor and delete actions create, update or remove
 * them. The constructor builds a PanelServicesFacade for each controller instance from the session
 * client's panel connection string, the current data context's facades and the session user id,
 * and every write goes through that service. The editor's GET action reads an existing export
 * through DataContext.Current.Panel instead of through that service.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Web.Mvc;
using A4Survey.Areas.Admin.Models;
using A4Survey.Areas.Panel.Models;
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.Data;
using Evsano.Model.Panel;
using Evsano.Data.Facades.Security;
using Torrira.Diagnostic;
using Torrira.Util;
using Torrira.A4Panel.Services;
using A4Survey.Controllers;
using Torrira.A4Panel.Core;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Facades.Survey;

namespace A4Survey.Controllers.Admin.Panel
{
    [SysAdminAuthorizationFilter]
    public class PanelController : Controller
    {
        private ILicenseFacade licenseFacade;
        private SecurityFacade securityFacade;
        private Evsano.Data.Facades.UserFacade userFacade;
        private DistributeFacade distributeFacade;
        private PanelServicesFacade panelService;
        public PanelController()
        {
            // The panel database connection string is resolved from Session.ClientId, so the
            // service works against whichever client the session held when this controller was
            // built.
            string connectionString = DataContext.Config.GetClientPanelDBConnectionString(Session.ClientId);
            licenseFacade = DataContext.Current.License;
            securityFacade = (SecurityFacade)DataContext.Current.Security;
            userFacade = DataContext.Current.User;
            distributeFacade = DataContext.Current.Distribute;
            var taskFacade = DataContext.Current.Task;
            // License, security and task facades plus the session user id are passed into the
            // panel service, which the grid, delete, create and update actions all share.
            panelService = new PanelServicesFacade(connectionString, securityFacade, licenseFacade, taskFacade, Session.User.Id);
        }


        /// <summary>
        /// Get the custom exports menu.
        /// </summary>
        /// <returns>Custom exports menu.</returns>
        public ActionResult CustomExports(int id, string name)
        {
            // The chosen client is recorded in the session before the page loads its grid, so the
            // grid and editor requests that follow work on this client.
            Context.Session.ClientId = id;
            Context.Session.ClientName = name;
            return View();
        }

        /// <summary>
        /// Get list of the custom exports.
        /// </summary>
        /// <returns>List of the custom exports.</returns>
        public JsonNetGridActionResult GetCustomExports(DataTableParamsDTO tableParams)
        {
            return this.JsonNetResult(panelService.PanelCustomExport.GetCustomReports(tableParams), true, "g");
        }

        /// <summary>
        /// Delete the collection of the custom exports.
        /// </summary>
        /// <param name="ids">Id array for a custom exports.</param>
        /// <returns>Result of deleting operation.</returns>
        public JsonNetActionResult DeleteExports(int[] ids)
        {
            try
            {
                panelService.PanelCustomExport.DeleteCustomExports(ids);
                return this.JsonNetResult(new ResultDTO<bool>(true));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // The full exception is logged first; the caller then gets a new
                // ApplicationException carrying only the message, while the log keeps the original
                // stack trace.
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Open the custom export editor dialog.
        /// </summary>
        /// <param name="id">The custom export id.</param>
        /// <returns>The custom export editor dialog.</returns>
        public ActionResult CustomExportEditor(int id = 0)
        {
            CustomExportQuery customExportQuery = null;

            // An id of 0 leaves the query null, which gives an empty model for a new export.
            if (id != 0)
            {
                customExportQuery = DataContext.Current.Panel.GetCustomExport(id);
            }

            CustomExportModel model = new CustomExportModel(customExportQuery);

            return View("CustomExportEditor", model);
        }
        [HttpPost]
        public ActionResult CustomExportEditor(CustomExportModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    // An Id of 0 creates a new export; any other Id updates that export, recording
                    // the session user in both cases.
                    if (model.Id == 0)
                    {
                        panelService.PanelCustomExport.CreateCustomExport(model.PanelId, model.Name, model.Visible, model.Query, Session.User.Id);
                    }
                    else
                    {
                        panelService.PanelCustomExport.UpdateCustomExport(model.Id, model.PanelId, model.Name, model.Visible, model.Query, Session.User.Id);
                    }

                    ViewBag.CloseDialog = true;
                }
            }
            catch (Exception ex)
            {
                // Any create or update failure is shown against the Name field and the dialog
                // stays open, because CloseDialog is never set on that path.
                ModelState.AddModelError("Name", ex.Message);
            }

            return View(model);
        }


    }
}
