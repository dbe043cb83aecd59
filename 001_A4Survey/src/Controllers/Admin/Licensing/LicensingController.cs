using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web.Mvc;
using A4Survey.Areas.Admin.Models;
using A4Survey.Areas.Settings.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using Torrira.Diagnostic;
namespace A4Survey.Controllers.Admin.Licensing
{
    /// <summary>
    /// Every action here requires a system administrator; the filter applies to the whole
    /// controller.
    /// </summary>
    [SysAdminAuthorizationFilter]
    public class LicensingController : Controller
    {
        /// <summary>
        /// Get the licenses.
        /// </summary>
        /// <returns>License page.</returns>
        public ActionResult Licenses(int id, string name)
        {       
            // The chosen client is stored in the session before anything is read, so the license
            // settings and the grid requests that follow work against this client.
            Context.Session.ClientId = id;
            Context.Session.ClientName = name;
            LicensesModel model = new LicensesModel(Session.User.Id)
            {
                Counters = DataContext.Current.LicenseSettings.GetLicenseCounters(),
                Features = DataContext.Current.LicenseSettings.GetLicenseFeatures()
            };

            return View(model);
        }

        /// <summary>
        /// Get list of the licenses.
        /// </summary>
        /// <returns>List of the licenses.</returns>
        public JsonNetGridActionResult GetLicenses(DataTableParamsDTO tableParams)
        {
            // Passes null as the second argument, so the license list is filtered only by the grid
            // parameters.
            return this.JsonNetResult(DataContext.Current.LicenseSettings.GetLicenses(tableParams, null), true, "g");
        }


        /// <summary>
        /// Open the license editor dialog.
        /// </summary>
        /// <param name="id">The license id.</param>
        /// <returns>The license editor dialog.</returns>
        public ActionResult LicenseEditor(int id = 0, bool isCopy = false)
        {
            // An id of 0 means a new license, and the editor model is built from a null license.
            License license = id != 0 ? DataContext.Current.LicenseSettings.GetLicense(id) : null;

            // When isCopy is true, the editor opens with the existing license's values but posts
            // back as a new license.
            return View("LicenseEditor", new LicenseEditorModel(license, isCopy));
        }

        /// <summary>
        /// Creates a license for the client from a custom license package.
        /// </summary>
        /// <param name="model">The LicenseEditorModel from the License Editor dialog.</param>
        /// <returns>The License Editor dialog.</returns>
        [HttpPost]
        public ActionResult LicenseEditor(LicenseEditorModel model)
        {
            var validationErrors = ModelState.Values.SelectMany(v => v.Errors).ToArray();

            if (ModelState.IsValid)
            {
                // Only new licenses and copies are created. Posting an existing license without
                // isCopy saves nothing but still closes the dialog.
                if (model.Id == 0 || model.IsCopy)
                {
                    DateTime expirationDate = DateTime.UtcNow;
                    // An empty expiration date means the license never expires, so
                    // DateTime.MaxValue is used.
                    if (string.IsNullOrEmpty(model.ExpirationDate))
                    {
                        expirationDate = DateTime.MaxValue;
                    }
                    else if (!DateTime.TryParse(model.ExpirationDate, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.NoCurrentDateDefault, out expirationDate))
                    {
                        // An unparseable date falls back to one year from now in UTC rather than
                        // failing. For example, "abc" posted today expires a year from today.
                        expirationDate = DateTime.UtcNow.AddYears(1);
                    }

                    // When DeactivateExisting is set, creating this license also deactivates the
                    // client's current ones.
                    DataContext.Current.LicenseSettings.CreateLicense(expirationDate, model.GetCounters(), model.GetEnabledFeatures(), model.DeactivateExisting);
                }

                ViewBag.CloseDialog = true;
            }

            return View(model);
        }

        /// <summary>
        /// Gets the license configuration options of a license package.
        /// </summary>
        /// <param name="name">The name of the license package.</param>
        /// <returns>The HTML for the license configuration options.</returns>
        public JsonNetActionResult GetLicensePackage(string name)
        {
            LicenseEditorModel model = new LicenseEditorModel(name, false);
            string template = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_LicenseEditor", model);
            return this.JsonNetResult(template);
        }

        /// <summary>
        /// Deactivate the license.
        /// </summary>
        /// <param name="id">The license id.</param>
        /// <returns>Result of deactivating operation.</returns>
        public JsonNetActionResult DeactivateLicense(int id)
        {
            try
            {
                // The deactivating user's id is passed along with the license id.
                DataContext.Current.LicenseSettings.DeactivateLicense(id, Session.User.Id);
                return this.JsonNetResult(new ResultDTO<bool>(true));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Only the message is rethrown, so the logged exception is the sole record of the
                // original stack trace.
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Get the license editor dialog.
        /// </summary>
        /// <returns>The license editor dialog.</returns>
        public ActionResult LicenseLimitEditor()
        {
            return View("LicenseLimitEditor", new LicenseLimitsEditorModel(DataContext.Current.LicenseSettings.GetLimits()));
        }

        /// <summary>
        /// Update the license limits.
        /// </summary>
        /// <param name="model">The model for limits update.</param>
        /// <returns>The license editor dialog.</returns>
        [HttpPost]
        public ActionResult LicenseLimitEditor(LicenseLimitsEditorModel model)
        {
            // Limits are updated only when validation passes; otherwise the dialog is shown again
            // with its errors.
            if (ModelState.IsValid)
            {
                DataContext.Current.LicenseSettings.UpdateLicenseLimits(model.GetLimits());
                ViewBag.CloseDialog = true;
            }

            return View(model);
        }

        /// <summary>
        /// shows the a page with Completed Cases
        /// </summary>
        /// <returns></returns>
        public ActionResult CompletedCases(int id)
        {
            // Writes the client id under the session's "ClientId" key, which the other actions set
            // through Context.Session.ClientId.
            Session.ClientId = id;
            CompletedCasesViewModel completedCasesViewModel = new CompletedCasesViewModel()
            {
                ClientId = id
            };
            
            // The view is addressed by full path because it lives in the Settings area, not under
            // this controller.
            return View("~/Areas/Settings/Views/Licenses/CompletedCases.cshtml", completedCasesViewModel);
        }
    }
}
