namespace __ASP   {
using A4Survey.ApplicationLayer.Services;
using A4Survey.ApplicationLayer.Services.MessageBus;
using A4Survey.ApplicationLayer.Services.Notification;
using A4Survey.ApplicationLayer.Services.SessionManagement;
using A4Survey.ApplicationLayer.Services.Smtp;
using A4Survey.ApplicationLayer.Services.Smtp.Facilities.Core;
using A4Survey.ApplicationLayer.StateManagement;
using A4Survey.ApplicationLayer.TokenizationService;
using A4Survey.ApplicationLayer.Util;
using A4Survey.DataLayer.Enums;
using A4Survey.DataLayer.Enums.Quartz;
using A4Survey.DataLayer.Models;
using A4Survey.DataLayer.Models.Voucher;
using A4Survey.DataLayer.Repository;
using A4Survey.DataLayer.Repository.DeserializeRepository;
using A4Survey.DataLayer.Repository.Extensions;
using A4Survey.DataLayer.Repository.Mapping.MapModels;
using A4Survey.DBContext;
using A4Survey.Domain.DataTransers;
using A4Survey.Domain.DataTransers.Module;
using A4Survey.Domain.DataTransers.Sampling;
using A4Survey.QuartzProgramManager;
using A4Survey.QuartzProgramManager.Jobs;
using A4Survey.QuartzProgramManager.Models.Module;
using A4Survey.QuartzProgramManager.Models.Sampling;
using A4Survey.ServiceProxy.Models;
using A4Survey.ServiceProxy.Models.Email;
using A4Survey.ServiceProxy.Services;
using A4Survey.Web;
using A4Survey.Web.Areas.ClientManager;
using A4Survey.Web.Areas.ClientManager.Controllers;
using A4Survey.Web.Areas.ClientManager.Models;
using A4Survey.Web.Areas.ClientManager.Models.Organization;
using A4Survey.Web.Areas.Error.Models;
using A4Survey.Web.Areas.Error.ViewModels;
using A4Survey.Web.Areas.UserManager.Models;
using A4Survey.Web.Controllers;
using A4Survey.Web.Models.Query;
using A4Survey.Web.ViewModels;
using A4Survey.Web.ViewModels.Display;
using Quartz;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.WebPages;

[System.Runtime.CompilerServices.CompilerGenerated]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Compilation.AspWebPageBuildProvider", "2.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
    
    internal class FastObjectFactory_app_web_01ghm5s2
    {
        private FastObjectFactory_app_web_01ghm5s2() {
        }
        private static object Create_ASP__Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml() {
            return new ASP._Page_Areas_SystemNotification_Views_Shared__MainHeader_cshtml();
        }
    }
}
