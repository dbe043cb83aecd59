/*
 * Serves the multi-mode system administrator's pages: changing the signed-in command-center user's
 * password, listing, creating, editing and deleting contexts, and starting synchronization between
 * a context and its linked client. Context data goes through MultiModeContext.System, while client
 * records, password policy and authentication settings go through DataContext.System. Saving one
 * context in ContextEditor therefore touches both stores in a fixed order: the context, then its
 * Administrator user, then the client, then the client's policy. Form posts validate into
 * ModelState, update only when it is valid, turn exceptions into field errors and re-render the
 * same view; grid, delete and sync actions return JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using A4Survey.Areas.Admin.Models;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.MultiMode.DTO;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Torrira.Diagnostic;
using Torrira.Util;
namespace A4Survey.Controllers.Admin.General
{
    /// <summary>
    /// Every action below carries MultiModeSystemAdminAuthorizationFilter, so each one is guarded
    /// individually rather than by a class-level attribute.
    /// </summary>
    public class MultiModeController : Controller
    {
        /// <summary>
        /// Contexts page.
        /// </summary>
        /// <returns>Contexts page.</returns>
        [HttpGet]
        [MultiModeSystemAdminAuthorizationFilter]
        public ActionResult Profile()
        {
            // The GET form starts from an empty model; nothing is loaded for the current user.
            AdminProfileModel model = new AdminProfileModel();
            return View(model);

        }

        /// <summary>
        /// Posting for profile page.
        /// </summary>
        /// <returns>Edit Profile page.</returns>
        [HttpPost]
        [CloseDialogFilter]
        [MultiModeSystemAdminAuthorizationFilter]
        public ActionResult Profile(AdminProfileModel model)
        {
            // Validation writes its errors into ModelState first, so the IsValid check below
            // blocks the update whenever any rule fails.
            model.ValidateProfile(ModelState);

            try
            {
                if (ModelState.IsValid)
                {
                    // The user id and sys-admin flag come from the session, not from the posted
                    // model, so a post can only change the signed-in user's own password.
                    DataContext.Admin.UpdateProfile(Session.CommandCenterUser.Id, model.Password, Session.CommandCenterUser.IsSysAdmin);

                }
            }
            catch (Exception ex)
            {
                // Any failure from the update is shown against the Password field and the same
                // view is returned.
                ModelState.AddModelError("Password", ex.Message);
            }
            return View(model);
        }

        /// <summary>
        /// Contexts page.
        /// </summary>
        /// <returns>Contexts page.</returns>
        [MultiModeSystemAdminAuthorizationFilter]
        public ActionResult Contexts()
        {
            return View();
        }

        /// <summary>
        /// Get list of the contexts.
        /// </summary>
        /// <returns>List of the contexts.</returns>
        [MultiModeSystemAdminAuthorizationFilter]
        public JsonNetGridActionResult GetContexts(DataTableParamsDTO tableParams)
        {
            return this.JsonNetResult(MultiModeContext.System.GetContexts(tableParams), true, "g");
        }

        [MultiModeSystemAdminAuthorizationFilter]
        public JsonNetActionResult GetNotSynchronizedClients()
        {
            return this.JsonNetResult(DataContext.System.GetNonCommandCenterClients());
        }

        [MultiModeSystemAdminAuthorizationFilter]
        public ActionResult ContextEditor(int id = 0)
        {
            ContextEditorModel model;
            // The default id of 0, or any non-positive id, opens an empty editor for a new
            // context; a positive id loads the stored context.
            if (id > 0)
            {
                var client = default(Evsano.Model.EvsanoDatabase.Client);
                var context = MultiModeContext.System.GetContext(id);
                // When the context has no ClientId, client stays null and the model is built
                // without client data.
                if (context.ClientId != null)
                {
                    client = DataContext.System.GetClient(context.ClientId.Value, true);
                }
                model = new ContextEditorModel(context, client);
            }
            else
            {
                model = new ContextEditorModel();
            }

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [MultiModeSystemAdminAuthorizationFilter]
        public ActionResult ContextEditor(ContextEditorModel model)
        {
            model.ValidateContext(ModelState);

            try
            {
                if (ModelState.IsValid)
                {
                    ContextDTO context;
                    // An Id of 0 means the context is new; any other Id updates the stored
                    // context.
                    if (model.Id == 0)
                    {
                        context = new ContextDTO
                        {
                            Name = model.Name,
                            MinPasswordLength = model.PasswordMinLength,
                            PwdDigitsAndLetters = model.PasswordRequiresDigits,
                            UpperAndLowerCase = model.PasswordRequiresUppercase,
                            PwdLifeLength = model.PasswordLifeLength,
                            EnforcePwdHistory = model.EnforcePasswordHistory,
                            MinimumPwdAge = model.MinimumPasswordAge,
                            ChangePwdAfterCreation = model.ChangeOnCreate,
                            SAMLEnabled = model.EnableSAML,
                            LockedOutPeriod = model.LockedOutPeriod,
                            MaxLoginAttempts = model.MaxLoginAttempts,
                            Domain = model.UseADAuthentication ? model.ADDomain : string.Empty
                        };
                        // CreateContext returns the new id; a non-positive result skips the
                        // Administrator setup here and the client steps guarded below.
                        context.Id = MultiModeContext.System.CreateContext(context);
                        if (context.Id > 0)
                        {
                            string username = "Administrator";
                            // The new context's Administrator account is fetched through
                            // Authenticate with an empty password; if it returns null, the admin
                            // password, email, time zone and language from the form are never
                            // applied.
                            UserDTO user = MultiModeContext.System.Authenticate(username, "", context.Name);
                            if (user != null)
                            {
                                // The password is stored encrypted, and the account is set to not
                                // require a change and never expire, so the dialog's password
                                // works at once.
                                user.Password = Encrypter.EncryptForCommandCenter(model.AdminPassword);
                                user.MustChangePassword = false;
                                user.PasswordNeverExpires = true;
                                user.Email = model.AdminEmail;
                                user.TimeZoneName = model.TimeZone;
                                user.Language = model.Language;
                                MultiModeContext.System.UpdateUser(user, context.Id, context.Name);
                            }
                        }
                    }
                    else
                    {
                        // The update path reloads the stored context and overwrites only policy,
                        // SAML and domain fields; Name is not copied, so a context cannot be
                        // renamed here.
                        context = MultiModeContext.System.GetContext(model.Id);
                        context.MinPasswordLength = model.PasswordMinLength;
                        context.PwdDigitsAndLetters = model.PasswordRequiresDigits;
                        context.UpperAndLowerCase = model.PasswordRequiresUppercase;
                        context.PwdLifeLength = model.PasswordLifeLength;
                        context.EnforcePwdHistory = model.EnforcePasswordHistory;
                        context.MinimumPwdAge = model.MinimumPasswordAge;
                        context.ChangePwdAfterCreation = model.ChangeOnCreate;
                        context.SAMLEnabled = model.EnableSAML;
                        context.LockedOutPeriod = model.LockedOutPeriod;
                        context.MaxLoginAttempts = model.MaxLoginAttempts;
                        // As on creation, the domain is cleared to an empty string whenever AD
                        // authentication is off.
                        context.Domain = model.UseADAuthentication ? model.ADDomain : string.Empty;
                        MultiModeContext.System.UpdateContext(context);
                    }
                    if (context != null && context.Id > 0)
                    {
                        // A client is created only for a context with no SynchronizationDate when
                        // CreateNewClient is ticked; otherwise an existing positive ClientId is
                        // updated.
                        if (!model.SynchronizationDate.HasValue && model.CreateNewClient)
                        {
                            var commandCenterUser = DataContext.System.GetCommandCenterSystemUser(Session.CommandCenterUser.Id);
                            // The owner falls back to 1 when no command-center system user matches
                            // the session user; the new id is stored in model.ClientId so the
                            // policy step below and the re-rendered view use it.
                            model.ClientId = DataContext.System.CreateClient(commandCenterUser != null ? commandCenterUser.Id : 1, model.Name, model.PasswordMinLength, model.PasswordRequiresDigits, model.PasswordRequiresUppercase, model.Currency, model.DisableRespondentIpPersistence, model.CustomSurveyEngineURL, ConfigManager.ApplicationConfig.ApplicationMode, ClientEditorModel.DefaultRetentionPeriod, model.MarketSightId, model.MarketSightClientId, model.MarketSightClientSecret, model.MarketSightBaseUrl, true, context.Id);
                            // A panel database for the new client is created only on non-SaaS
                            // installs whose main client exists and is licensed for the Panel
                            // feature.
                            if (!ConfigManager.ApplicationConfig.IsSaaS)
                            {
                                int? mainId = DataContext.System.GetMainClientId();
                                if (mainId != null)
                                {
                                    var mainDataContext = DataContext.Get(mainId.Value);
                                    if (mainDataContext.License.HasFeature(FeatureType.Panel))
                                    {
                                        DataContext.System.CreatePanelClientDatabase(model.ClientId);
                                    }
                                }
                            }
                        }
                        else if (model.ClientId > 0)
                        {
                            DataContext.System.UpdateClient(model.ClientId, model.Name, model.Currency, model.DisableRespondentIpPersistence, model.CustomSurveyEngineURL, model.EnableSAML, ConfigManager.ApplicationConfig.ApplicationMode, ClientEditorModel.DefaultRetentionPeriod, model.MarketSightId, model.MarketSightClientId, model.MarketSightClientSecret, model.MarketSightBaseUrl, context.Id);
                        }
                    }
                    // Runs for both new and existing clients, pushing the form's password policy
                    // and AD settings to the client; with ClientId 0 (no client linked or created)
                    // both calls are skipped.
                    if (model.ClientId > 0)
                    {
                        DataContext.System.UpdatePasswordPolicy(model.ClientId, false, model.PasswordMinLength, model.PasswordRequiresDigits, model.PasswordRequiresUppercase, model.PasswordLifeLength, model.EnforcePasswordHistory, model.MinimumPasswordAge, model.ChangeOnCreate, model.MaxLoginAttempts, model.LockedOutPeriod);
                        DataContext.System.UpdateClientAuthenticationSettings(model.ClientId, base.Session.CommandCenterUser.Id, model.UseADAuthentication, model.ADDomain, false);

                    }
                }
            }
            catch (Exception ex)
            {
                // An error message that contains the duplicate-item marker is shown against
                // AdminEmail; every other error is shown against Name.
                if (ex.Message.Contains("##ErrorMessage_DuplicateItem##"))
                {
                    ModelState.AddModelError("AdminEmail", Resources.ErrorMessages.EmailAlreadyExist);
                }
                else
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            // The model is returned even after a successful save, so the view sees any newly
            // assigned ClientId.
            return View(model);
        }

        /// <summary>
        /// Delete the context.
        /// </summary>
        /// <param name="id">The context id.</param>
        /// <returns>The result od context deleting.</returns>
        [MultiModeSystemAdminAuthorizationFilter]
        public JsonNetActionResult DeleteContext(int id)
        {
            // There is no try/catch here, so a failed delete propagates as an exception instead of
            // returning a failure result.
            MultiModeContext.System.DeleteContext(id);
            return this.JsonNetSuccessResult();
        }

        [MultiModeSystemAdminAuthorizationFilter]
        public JsonNetSuccessActionResult SynchronizeUsersAndGroups(int contextId, int clientId)
        {
            // The argument order is client id, then context id, then the session user id, which is
            // the reverse of this action's parameter order.
            PlatformSynchronizer.SynchronizeUsersAndGroups(clientId, contextId, Session.CommandCenterUser.Id);
            return this.JsonNetSuccessResult();
        }

        [MultiModeSystemAdminAuthorizationFilter]
        public JsonNetSuccessActionResult SynchronizePortal(int contextId, int clientId)
        {
            // Only client and context ids are passed; unlike the user and group sync, no user id
            // is sent.
            PlatformSynchronizer.SynchronizeReportingItems(clientId, contextId);
            return this.JsonNetSuccessResult();
        }
    }
}
