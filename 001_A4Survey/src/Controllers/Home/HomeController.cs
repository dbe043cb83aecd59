/*
 * Sends visitors to the right login page. Index chooses the MultiMode or Account login, passing
 * along any ssot token. Contact fills a contact form from the session user and client, and
 * GlobalResources returns localized labels as JSON.
 */
using System;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using System.Web.Mvc;
using Evsano.API.Exceptions;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using A4Survey.Models;
using Resources;
using System.Web.Routing;

namespace A4Survey.Controllers.Home
{
    public class HomeController : Controller
    {
        [AllowAnonymous]
        public ActionResult Index()
        {
            // The cookie is created before any redirect, so it is set on every visit, including
            // visits by users who are already logged in.
            CreateWorkstationCookieFromQueryString();

            if (Context.Session.User.Id > 0)
            {
                return LoginManager.RedirectToHome(ControllerContext);
            }

            bool isLastSessionMultiMode = LoginManager.LastSessionWasMultimode(Request);

            // On-premise here means not SaaS with the MultiMode flag set. Either this or a
            // multi-mode last session selects the MultiMode login.
            bool isOnPremise = ConfigManager.ApplicationConfig.IsSaaS == false &&
                               ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.MultiMode);
            
            var routedValues = new RouteValueDictionary();
            routedValues.Add("area" ,"Home");


            //Pass the 'ssot' parameter on to the login page when present.
            if (Request.QueryString.AllKeys.Contains("ssot"))
            {
                // The value is passed on raw; Account Login HTML-decodes it.
                routedValues.Add("ssot", Request.QueryString["ssot"]);
            }


            if (isLastSessionMultiMode || isOnPremise)
            {
                return RedirectToAction("Login", "MultiMode", routedValues);
            }
            else
            {
                return RedirectToAction("Login", "Account", routedValues);
            }
        }

        public ActionResult About()
        {
            return View();
        }

        [AllowAnonymous]
        public ActionResult Contact(string currentPage, bool isWebCase = false)
        {
            // For anonymous callers the user is an empty UserDTO, so the full name is empty and
            // the other fields keep their defaults. A missing client gives an empty context name.
            bool isSessionValid = Session.User != null && Session.User.Id > 0;
            var context = DataContext.System.GetClient(Session.ClientId);

            var user = isSessionValid
                ? DataContext.Current.User.GetUser(Session.User.Id)
                : new Evsano.API.Client.DTO.UserDTO();

            var model = new ContactInformation
            {
                UserFullName = isSessionValid ? user.Firstname + " " + user.Lastname : string.Empty,
                UserName = user.UserName,
                UserEmail = user.Email,
                ContextName = context != null ? context.Name : string.Empty,
                CurrentPage = currentPage,
                IsErrorReport = !isWebCase
            };

            return View(model);
        }

        [AllowAnonymous]
        public ActionResult CloseDialog()
        {
            return View();
        }

        public ActionResult PermissionDenied()
        {
            return View();
        }

        /// <summary>
        /// Serialized with MVC's default JSON behavior, which refuses GET requests, so callers must
        /// use POST.
        /// </summary>
        public JsonResult GlobalResources()
        {
            var resources = new System.Collections.Generic.Dictionary<string, string>
            {
                { "Actions", Labels.Actions }
            };
            return Json(resources);
        }
    }
}
