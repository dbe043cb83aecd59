/*
 * Offers a construction shortcut for the _MainHeader view page: a private static method that
 * creates a new page object and returns it typed as object. The holder class has no fields and
 * cannot be instantiated, so its only content is that static factory. Each call is independent and
 * shares nothing with earlier calls.
 */
namespace __ASP {
    using ASP;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Compilation;
    using System.Web.Html;
    using System.Web.Http;
    using System.Web.Http.Filters;
    using System.Web.Http.WebHost;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using WebMatrix.Data;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using A4Survey;
    using SecurityProfileModels;
    using A4Survey.StateManagement;
    using A4Survey.DataAccess;
    using A4Survey.Security;
    using A4Survey.Utilities;
    using A4Survey.DataObject;
    using A4Survey.ViewModels;
    using A4Survey.Repository;
    using A4Survey.Models.Index;
    using A4Survey.Models.SortAndFilter;
    using A4Survey.Models.SubList;
    using A4Survey.Models.Detail;
    using A4Survey.CRUD.Factories;
    using A4Survey.Extensions;
    using A4Survey.Utilities.KendoGrid;
    using A4Survey.ApplicationResource;
    using System.Web.Configuration;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects;
    using System.Data.Entity.Infrastructure;
    using System.Linq.Expressions;
    using System.ComponentModel.DataAnnotations;
    using System.CodeDom;
    using System.Web.Profile;
    using System.Web.UI.WebControls;
    using A4Survey.Utilities.KendoGrid.Filtering;
    using A4Survey.Utilities.KendoGrid.Grouping;
    using A4Survey.Utilities.KendoGrid.Sorting;
    using A4Survey.Utilities.KendoGrid.FilterAndSort.Repository;
    using System.Linq.Dynamic;
    using DependencyResolution;
    using System.Web.SessionState;
    using System.Web.WebPages.Razor;
    using System.Web.WebPages.Instrumentation;
    using System.Web.Routing;
    using Newtonsoft.Json;

    using global::System.Data;
    using global::System.Data.SqlClient;
    using global::System.Security.Principal;
    using global::System.Web;
    using global::System.Web.Compilation;
    using global::System.Web.Html;
    using global::System.Web.Http;
    using global::System.Web.Http.Filters;
    using global::System.Web.Http.WebHost;
    using global::System.Web.DynamicData;
    using global::System.Web.Mvc;
    using global::System.Web.Mvc.Ajax;
    using global::System.Web.Mvc.Html;
    using global::System.Web.Optimization;
    using global::System.Web.Routing;
    using global::System.Web.Security;
    using global::System.Web.UI;
    using global::System.Xml.Linq;
    using global::System.Globalization;


    internal class FastObjectFactory_app_web_ueofgrro {
        /// <summary>
        /// The private empty constructor stops outside code from creating instances, and because
        /// one is declared, C# supplies no public default constructor.
        /// </summary>
        private FastObjectFactory_app_web_ueofgrro() { /* hide constructor of static class */ }


        /// <summary>
        /// Static, parameterless and returning object, so it fits a Func&lt;object&gt;-shaped
        /// factory and lets a caller get a page without naming its concrete type. Being private, it
        /// cannot be called by name from outside this class.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
                    // Returns a fresh instance on every call and caches nothing, so per-render
                    // state set on one page object never carries over to the next render.
                    return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }


    }
}
