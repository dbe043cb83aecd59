/*
 * Sets the shared layout for every view in the Diagnostics area and provides a factory method that
 * builds that view-start page. MVC runs the page's Execute before a view in the area renders, and
 * Execute only assigns Layout to a fixed virtual path. ApplicationInstance gives the page typed
 * access to the running application object. Warning 1591, about public members without XML doc
 * comments, is turned off here and restored after the factory class.
 */
#pragma warning disable 1591

namespace ASP
{
    using System.Data.EntityClient;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using Microsoft.Security.Application;
    using System.Security.Cryptography;
    using System.Transactions;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using G3DataMiddle.Forms;
    using G3DataMiddle.RequestTransfer;
    using G3License;
    using G3Utils;
    using G3DataMiddle;
    using G3DataMiddle.Model;
    using G3DataMiddle.Model.Communications;
    using G3DataMiddle.Model.Data;
    using G3DataMiddle.Model.Document;
    using G3DataMiddle.Model.Information;
    using G3DataMiddle.Model.PersonalAccount;
    using G3DataMiddle.Model.PersonalAccount.Events;
    using G3DataMiddle.Model.Reports;
    using G3DataMiddle.Model.Settings;
    using G3DataMiddle.Model.Security;
    using G3Cashing;
    using G3DataMiddle.LongJobs;
    using G3DataMiddle.Model.Treaty;
    using G3DataMiddle.Reports;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;

    
    #line 4 "..\..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using G3App;
    
    #line default
    #line hidden
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using G3DataMiddle.JDataModel;
    using G3DataMiddle.JDataModel.Converters;
    using G3DataMiddle.JDataModel.Converters.JsonConverters;
    
    #line 3 "..\..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using G3DataMiddle.JDataModel.Security;
    
    #line default
    #line hidden

    
    /// <summary>
    /// Because this class derives from ViewStartPage, MVC runs it ahead of views in its folder and
    /// subfolders, so the layout applies area-wide without each view naming it.
    /// </summary>
    public class _Page_Areas_Diagnostics_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage {
        public _Page_Areas_Diagnostics_Views__ViewStart_cshtml() {
        }
        /// <summary>
        /// Casts Context.ApplicationInstance to global_asax on every access. It throws
        /// InvalidCastException if the application object is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes no output and only sets Layout. A view that assigns its own Layout afterwards
        /// replaces this value.
        /// </summary>
        public override void Execute() {
            
            #line 5 "..\..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
  
    // The "~" prefix resolves against the application root. Views in this area therefore render
    // inside the Diagnostics shared layout rather than the site-wide one.
    Layout = "~/Areas/Diagnostics/Views/Shared/_Layout.cshtml";

            
            #line default
            #line hidden
        }
    }
}
namespace __ASP {
    using System.Data.EntityClient;
    using System.Data.SqlClient;
    using System.Data.SqlTypes;
    using Microsoft.Security.Application;
    using System.Transactions;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.Profile;
    using System.Web.Caching;
    using System.Web.SessionState;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.DynamicData;
    using System.Security.Cryptography;
    using G3DataMiddle.Forms;
    using G3DataMiddle.RequestTransfer;
    using G3License;
    using G3Utils;
    using G3DataMiddle;
    using G3DataMiddle.Model;
    using G3DataMiddle.Model.Communications;
    using G3DataMiddle.Model.Data;
    using G3DataMiddle.Model.Document;
    using G3DataMiddle.Model.Information;
    using G3DataMiddle.Model.PersonalAccount;
    using G3DataMiddle.Model.PersonalAccount.Events;
    using G3DataMiddle.Model.Reports;
    using G3DataMiddle.Model.Settings;
    using G3DataMiddle.Model.Security;
    using G3Cashing;
    using G3DataMiddle.LongJobs;
    using G3DataMiddle.Model.Treaty;
    using G3DataMiddle.Reports;
    
    #line 1 "..\..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using System.Web.Mvc;
    
    #line default
    #line hidden
    using System.Web.Mvc.Ajax;
    using System.Web.Routing;
    
    #line 4 "..\..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using G3App;
    
    #line default
    #line hidden
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using G3DataMiddle.JDataModel;
    using G3DataMiddle.JDataModel.Converters;
    using G3DataMiddle.JDataModel.Converters.JsonConverters;
    
    #line 3 "..\..\..\Areas\Diagnostics\Views\_ViewStart.cshtml"
    using G3DataMiddle.JDataModel.Security;
    
    #line default
    #line hidden

    
    /// <summary>
    /// The constructor is private, so the class is used only through its static method.
    /// </summary>
    internal class FastObjectFactory_app_web_bn5gxoxc
    {
        
        private FastObjectFactory_app_web_bn5gxoxc()
        {
        }
        
        /// <summary>
        /// Returns a new page instance on each call, typed as object, so callers must cast it.
        /// </summary>
        private static object Create_ASP__Page_Areas_Diagnostics_Views__ViewStart_cshtml()
        {
            return new ASP._Page_Areas_Diagnostics_Views__ViewStart_cshtml();
        }
    }
}
#pragma warning restore 1591
