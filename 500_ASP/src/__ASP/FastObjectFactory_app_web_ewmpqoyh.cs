/*
 * Holds three parameterless creation methods, one for each survey structure view page:
 * randomization options, display options and eliminate-if. Each method returns a new page instance
 * typed as object. The constructor is private and the methods are private static, so no outside
 * code can create this class or call them by direct reference.
 */
namespace __ASP {
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using System.Web.SessionState;
using System.Web.Caching;
using System.Web.WebPages;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Configuration;
using SYS=System.Web.UI;
using WWW=System.Web;
using DES=System.Diagnostics;
using SCG=System.Collections.Generic;
using HTM=System.Web.UI.HtmlControls;
using WUI=System.Web.UI.WebControls;

  /// <summary>
  /// Has only static creator methods, so its instances carry no state.
  /// </summary>
  internal class FastObjectFactory_app_web_ewmpqoyh
    {
    /// <summary>
    /// Being private, the constructor blocks creating instances from outside the class.
    /// </summary>
    private FastObjectFactory_app_web_ewmpqoyh() {
    }
    /// <summary>
    /// Each call gives a separate new page object, because no instance is cached or reused here.
    /// </summary>
    private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_ControlsStructure__RandomizationOptions_cshtml() {
        return new ASP._Page_Areas_Survey_Views_Questionnaire_ControlsStructure__RandomizationOptions_cshtml();
    }
    private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_ControlsStructure__DisplayOptions_cshtml() {
        return new ASP._Page_Areas_Survey_Views_Questionnaire_ControlsStructure__DisplayOptions_cshtml();
    }
    private static object Create_ASP__Page_Areas_Survey_Views_Questionnaire_ControlsStructure__EliminateIf_cshtml() {
        return new ASP._Page_Areas_Survey_Views_Questionnaire_ControlsStructure__EliminateIf_cshtml();
    }
}
}
