/*
 * Builds a new instance of the Settings-area view-start page through a direct constructor call.
 * The class holds one private static factory method and a private constructor, and has no other
 * members. Because both are private, the class cannot be instantiated from outside. The method can
 * only be reached from inside the class or by reflection.
 */
namespace __ASP { 
using System.Data.Linq;
using System.Data.Objects;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Authentication.ExtendedProtection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;
using System.Timers;
using System.Transactions;
using System.Web;
using System.Web.Configuration;
using System.Web.ApplicationServices;
using System.Web.DynamicData;
using System.Web.DynamicData.ModelProviders;
using System.Web.Handlers;
using System.Web.HtmlControls;
using System.Web.Hosting;
using System.Web.Compilation;
using System.Web.Caching;
using System.Web.Configuration.Internal;
using System.Web.Management;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Async;
using System.Web.Mvc.Filters;
using System.Web.Mvc.Html;
using System.Web.Mvc.Resources;
using System.Web.Mvc.Routing;
using System.Web.Optimization;
using System.Web.Profile;
using System.Web.Routing;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;

using System.Web.UI.MobileControls;
using System.Web.WebPages;
using System.Web.Helpers;
using System.Data.SqlClient;
using System.Data.SqlTypes;

internal class FastObjectFactory_app_web_tjg4kgxs {

    /// <summary>
    /// A private, empty constructor with no other constructors means outside code cannot create
    /// instances; the class only carries the static method.
    /// </summary>
    private FastObjectFactory_app_web_tjg4kgxs() {}

    /// <summary>
    /// Returns the page typed as object. Each call runs the parameterless constructor and yields a
    /// fresh instance, and nothing is cached between calls.
    /// </summary>
    private static object Create_ASP__Page_Areas_Settings_Views__ViewStart_cshtml() {
        return new ASP._Page_Areas_Settings_Views__ViewStart_cshtml();
    }

}
}
