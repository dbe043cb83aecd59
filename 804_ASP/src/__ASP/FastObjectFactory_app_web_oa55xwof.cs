namespace __ASP
{
    using System;
    using System.Data.Entity;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using PriviIleKullanici.Models;
    using PriviIleKullanici.Controllers;
    using PriviIleKullanici.Areas.Panel.Models;
    using System.Web.WebPages;
    using Yetki = PriviIleKullanici.Models.Entities.Yetki;
    using Entities = PriviIleKullanici.Models.Entities;
    using System.Web.WebPages.Html;
    using System.Security.Cryptography;
    
    // This class is used in precompiled views when the app is using an AppDomainFactory.
    // Normally we can use the Activator or dynamic code generation to create instances.
    // But that runs into partial trust issues with the AppDomainFactory (like when
    // running in medium trust in IIS). This class ensures that we can still create
    // instances of types that would normally require the RestrictedMemberAccess
    // reflection permission.
    internal class FastObjectFactory_app_web_oa55xwof
    {
        /// <summary>
        /// The private constructor blocks instances, so the class only serves its static factory
        /// method.
        /// </summary>
        private FastObjectFactory_app_web_oa55xwof()
        {
        }
        /// <summary>
        /// Creates the view-start page with a direct constructor call, so no Activator or
        /// reflection permission is needed under partial trust. The name must stay matched to the
        /// page's generated class name.
        /// </summary>
        private static object Create_ASP__Page_Areas_Panel_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Panel_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
