using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Evsano.API.Exceptions;
using Evsano.API.Message;
using Evsano.Framework;
using Xunit;

namespace Portal.Tests
{
    // The admin, settings, library, messaging, panel, notification and home areas: their controllers as the
    // start's routes and filters reach them, on what answers before the database.
    public class AdminAreaTests
    {
        class Web : HttpContextBase
        {
            public override System.Collections.IDictionary Items { get; } = new System.Collections.Hashtable();
            public override HttpRequestBase Request { get; } = new Request();
        }

        class Request : HttpRequestBase
        {
            public override RequestContext RequestContext { get; set; }
        }

        static T Controller<T>() where T : ControllerBase, new()
        {
            var controller = new T();
            controller.ControllerContext = new ControllerContext(new Web(), new RouteData(), controller);
            return controller;
        }

        // The authorization filters that a controller and one of its actions declare, run as MVC's invoker runs them.
        static void Authorize(Type controllerType, string action)
        {
            var descriptor = new ReflectedControllerDescriptor(controllerType);
            var actionDescriptor = descriptor.GetCanonicalActions().First(a => a.ActionName == action);
            var filters = descriptor.GetFilterAttributes(true).Concat(actionDescriptor.GetFilterAttributes(true)).OfType<IAuthorizationFilter>();
            foreach (var filter in filters)
            {
                filter.OnAuthorization(new AuthorizationContext());
            }
        }

        // Job 9: licensing is for system administrators only, and a licence posted with errors is shown again
        // without being created or the dialog closed.
        [Fact]
        public void LicensingNeedsASystemAdministratorAndAnInvalidLicenceIsShownAgain()
        {
            var session = PortalTestContext.NewSession();
            session.User.Id = 4;
            Assert.Throws<PermissionDeniedException>(() => Authorize(typeof(A4Survey.Controllers.Admin.Licensing.LicensingController), "LicenseEditor"));
            session.User.IsSysAdmin = true;
            Authorize(typeof(A4Survey.Controllers.Admin.Licensing.LicensingController), "LicenseEditor");

            var controller = Controller<A4Survey.Controllers.Admin.Licensing.LicensingController>();
            controller.ModelState.AddModelError("ExpirationDate", "bad");
            var model = new A4Survey.Areas.Admin.Models.LicenseEditorModel();
            var view = Assert.IsType<ViewResult>(controller.LicenseEditor(model));
            Assert.Same(model, view.Model);
            Assert.Null(controller.ViewBag.CloseDialog);
        }

        // Job 20: a new CAPI message is an outgoing message to interviewers, dated now.
        [Fact]
        public void NewCapiMessageIsSentToInterviewers()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Messaging.CAPIController>();

            var model = Assert.IsType<A4Survey.Areas.Messaging.Models.MessagingModel>(Assert.IsType<ViewResult>(controller.MessageEditor((int)MessageType.Sent)).Model);
            Assert.Equal(MessageType.Sent, model.MessageType);
            Assert.Equal(RecipientType.Interviewer, model.RecipientType);
            Assert.True(DateTime.UtcNow - model.MessageDate.Value < TimeSpan.FromMinutes(1));
        }

        // Job 21: system notifications belong to the survey application; a session without it is refused.
        [Fact]
        public void SystemNotificationsAreRefusedOutsideTheSurveyApplication()
        {
            var session = PortalTestContext.NewSession();
            session.User.Id = 4;
            session.ApplicationMode = ApplicationMode.CommandCenterActive;
            Assert.Throws<PermissionDeniedException>(() => Authorize(typeof(A4Survey.Controllers.SystemNotification.SystemNotificationController), "Index"));
            session.ApplicationMode = ApplicationMode.EvsanoSurvey;
            Authorize(typeof(A4Survey.Controllers.SystemNotification.SystemNotificationController), "Index");
        }

        // Job 15: the reporting settings of a session that is in neither the SaaS nor the survey application offer
        // no changes (the permission is never asked of either).
        [Fact]
        public void ReportingSettingsOutsideBothApplicationsAreReadOnly()
        {
            var session = PortalTestContext.NewSession();
            session.ApplicationMode = ApplicationMode.CommandCenterActive;
            var controller = Controller<A4Survey.Controllers.Settings.Reporting.ReportingController>();

            var model = Assert.IsType<A4Survey.Areas.Settings.Models.ReportingModel>(Assert.IsType<ViewResult>(controller.Index()).Model);
            Assert.False(model.ModifyReportingAccess);
        }

        // Job 19: the gallery's categories editor is the library's shared one, posting back to the controller the
        // route named.
        [Fact]
        public void GalleryCategoriesEditorPostsBackToTheRoutedController()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Library.MultimediaGalleryController>();
            var routeData = new RouteData();
            routeData.Values["controller"] = "MultimediaGallery";
            controller.ControllerContext.HttpContext.Request.RequestContext = new RequestContext(controller.ControllerContext.HttpContext, routeData);

            var view = Assert.IsType<ViewResult>(controller.CategoriesEditor());
            Assert.Equal("~/Areas/Library/Views/Shared/CategoriesEditor.cshtml", view.ViewName);
            Assert.Equal("MultimediaGallery", Assert.IsType<A4Survey.Areas.Library.Models.CategoriesEditorModel>(view.Model).ControllerName);
        }

        // Job 52: a panel attribute import posted without a file is refused by the model's own rule and shown again,
        // nothing imported.
        [Fact]
        public void PanelAttributeImportWithoutAFileIsShownAgainUnimported()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Panel.HomeController>();
            var model = new A4Survey.Areas.Panel.Models.ImportPanelItemsModel();
            var metadata = ModelMetadataProviders.Current.GetMetadataForType(() => model, model.GetType());
            foreach (var error in ModelValidator.GetModelValidator(metadata, controller.ControllerContext).Validate(null))
            {
                controller.ModelState.AddModelError(error.MemberName, error.Message);
            }

            var view = Assert.IsType<ViewResult>(controller.ImportAttributes(model));
            Assert.Same(model, view.Model);
            Assert.False(model.IsImported);
            Assert.True(controller.ModelState.ContainsKey("File"));
        }

        // Job 53: a panelist posted to the editor is checked as the panel requires (e-mail, gender, a required
        // attribute); without access to personal data the private e-mail is not asked for; a malformed e-mail is
        // refused even when not required, and the phone is checked only once the e-mail passes.
        [Fact]
        public void PanelistEditorAsksWhatThePanelRequires()
        {
            PortalTestContext.NewSession();
            string[] ErrorsOf(bool personalData, string required = "Email, Gender", string email = null, string phone = null)
            {
                var controller = Controller<PortalTestContext.PortalController>();
                var form = new System.Collections.Specialized.NameValueCollection
                {
                    { "Current.RequiredFields", required },
                    { "Current.HasAccessToPersonalData", personalData ? "true" : "false" },
                    { "Current.FirstName", "Ana" },
                    { "Current.Email", email },
                    { "Current.Phone", phone },
                    { "Current.Attributes[0].AttributeDefinitionId", "5" },
                    { "Current.Attributes[0].IsRequired", "true" },
                    { "Current.Attributes[0].Value", required == "None" ? "North" : null },
                };
                var binding = new ModelBindingContext
                {
                    ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(A4Survey.Areas.Panel.Models.PanelistEditorModel)),
                    ValueProvider = new NameValueCollectionValueProvider(form, System.Globalization.CultureInfo.InvariantCulture),
                    ModelState = controller.ModelState,
                    FallbackToEmptyPrefix = true,
                };
                ModelBinders.Binders.DefaultBinder.BindModel(controller.ControllerContext, binding);
                return controller.ModelState.Where(e => e.Value.Errors.Count > 0).Select(e => e.Key).OrderBy(k => k).ToArray();
            }

            Assert.Equal(new[] { "Current.Attributes[0].Value", "Current.Email", "Current.Gender" }, ErrorsOf(true));
            Assert.Equal(new[] { "Current.Attributes[0].Value", "Current.Gender" }, ErrorsOf(false));
            Assert.Equal(new[] { "Current.Email" }, ErrorsOf(true, "None", "ana.example", "not a phone"));
            Assert.Equal(new[] { "Current.Phone" }, ErrorsOf(true, "None", "ana@example.com", "not a phone"));
        }

        // Job 14: permissions are changed only in the single or the multi-mode application; a session in neither
        // may not change them, list every user or create users and groups.
        [Fact]
        public void UsersPageOutsideBothApplicationsOffersNoChanges()
        {
            var session = PortalTestContext.NewSession();
            session.ApplicationMode = ApplicationMode.EvsanoSurvey;
            var controller = Controller<A4Survey.Controllers.Settings.Users.UsersController>();

            var view = Assert.IsType<ViewResult>(controller.Index());
            foreach (var key in new[] { "CanModifyPermissions", "CanViewAllUsers", "CanCreateUsers", "CanCreateGroups" })
            {
                Assert.Equal(false, view.ViewData[key]);
            }
        }

        // Job 19: an upload the gallery cannot store goes back to the item editor with the reason, keeping what was
        // entered so that it can be sent again.
        [Fact]
        public void GalleryUploadThatFailsReturnsToTheEditorWithWhatWasEntered()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Library.MultimediaGalleryController>();

            var result = controller.UploadNewMedia("Logo", "Blue logo", 3, 1, "Local", addNew: true);
            Assert.Equal("ItemEditor", result.RouteValues["action"]);
            Assert.Equal(0, result.RouteValues["fileId"]);
            Assert.Equal("Logo", result.RouteValues["name"]);
            Assert.Equal("Blue logo", result.RouteValues["description"]);
            Assert.Equal(3, result.RouteValues["categoryId"]);
            Assert.Equal(true, result.RouteValues["addNew"]);
            Assert.False(string.IsNullOrEmpty((string)result.RouteValues["errorMessage"]));
            Assert.False(result.RouteValues.ContainsKey("confirmMessage"));
        }

        // Job 10: the multi-mode contexts are for Command Center system administrators only, whatever the portal
        // session's own rights.
        [Fact]
        public void ContextsNeedACommandCenterAdministrator()
        {
            var session = PortalTestContext.NewSession();
            session.User.IsSysAdmin = true;
            Assert.Throws<PermissionDeniedException>(() => Authorize(typeof(A4Survey.Controllers.Admin.General.MultiModeController), "ContextEditor"));
            session.CommandCenterUser.IsSysAdmin = true;
            Authorize(typeof(A4Survey.Controllers.Admin.General.MultiModeController), "ContextEditor");
        }

        // Job 18: a new e-mail template opens the library's template editor empty (id 0, no author yet).
        [Fact]
        public void NewEmailTemplateOpensAnEmptyEditor()
        {
            PortalTestContext.NewSession();
            var controller = Controller<A4Survey.Controllers.Library.EmailTemplatesController>();

            var view = Assert.IsType<PartialViewResult>(controller.TemplateEditor());
            Assert.Equal("_TemplateEditor", view.ViewName);
            var model = Assert.IsType<A4Survey.Areas.Library.Models.EmailTemplateEditorModel>(view.Model);
            Assert.Equal(0, model.TemplateId);
            Assert.Null(model.CreatedBy);
        }
    }
}
