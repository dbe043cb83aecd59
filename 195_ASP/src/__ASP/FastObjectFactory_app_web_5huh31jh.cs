/*
 * Holds one static method that builds a new instance of the notification-area header view page,
 * whose Execute writes the page header rendered from the current session, then a line break.
 * Several imported namespaces appear more than once, and the method names the page type by its
 * full name.
 */
namespace __ASP
{
    using System.Web;

    using System.Web.Caching;

    using System.Web.DynamicData;

    using System.Web.Profile;

    using System.Web.Routing;

    using System.Web.Security;

    using System.Web.UI;

    using System.Web.UI.HtmlControls;

    using System.Web.UI.WebControls;

    using System.Web.UI.WebControls.WebParts;

    using System.Web.Mvc;

    using System.Web.DynamicData;

    using A4Survey;

    using A4Survey.Processor;

    using System.Web.Http;

    using System.Web.Mvc;

    using System.Web.Optimization;

    using System.Web.Security;

    using System.Web.Routing;

    using DataAccess;

    using DataAccess.ModelFactory;






    using System.Web;

    using System.Web.Mvc;

    using System.Web.Security;

    using A4Survey.Models;

    using A4Survey.ViewModels.Account;

    using System.Data.Entity;

    using System.Web.Mvc;


    using System.Data.SqlClient;



    using A4Survey.ViewModels.Survey;

    using A4Survey.DataAccess.Access;



    using DataAccess;

    using DataAccess.ModelFactory;

    using A4Survey;

    using A4Survey.Processor;

    using System.Web.Http;

    using System.Web.Optimization;

    using System.Web.Security;

    using System.Web.Routing;

    using A4Survey;






    using System.Web;

    using System.Web.SessionState;

    using A4Survey.Models;


    using System.Data.SqlClient;

    using System.Web.Security;





    #line 1 "..\..\Areas\SystemNotification\Views\Shared\_MainHeader.cshtml"
    using A4Survey.DataAccess.Utility;

    #line default
    #line hidden

    using A4Survey.DataAccess.Access;



    using A4Survey.BL.Entity;

    using A4Survey.StateManagement;


    using System.Data.OleDb;

    using A4Survey.ViewModels;

    using System.Web.UI.WebControls;


    internal class FastObjectFactory_app_web_5huh31jh
    {
        /// <summary>
        /// The only constructor is private, so the class is never instantiated and serves only as a
        /// holder for its static method.
        /// </summary>
        private FastObjectFactory_app_web_5huh31jh()
        {
        }

        /// <summary>
        /// Returns the page typed as object, so a caller must cast it to reach the view's members;
        /// each call creates a separate page.
        /// </summary>
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml()
        {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
