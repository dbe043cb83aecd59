using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;
using System.Web.Mvc.Ajax;
using System.Web.Mvc.Html;
using System.Web.Optimization;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using A4Survey;
using A4Survey.Areas;
using A4Survey.Areas.Survey;
using A4Survey.Areas.Survey.Cody;
using A4Survey.Areas.Survey.Distribute;
using A4Survey.Areas.Survey.Distribute.Models;
using A4Survey.Areas.Survey.Dna;
using A4Survey.Areas.Survey.Designer;
using A4Survey.Areas.Survey.Models;
using A4Survey.Areas.Survey.Models.BulkImport;
using A4Survey.Areas.Survey.Models.PreviewPostback;
using A4Survey.Areas.Survey.Models.PreviewPostback.SurveySettingsModels;
using A4Survey.Areas.Survey.Models.RedirectQuestion;
using A4Survey.Areas.Survey.Models.ResponseCounter;
using A4Survey.Areas.Survey.Models.Review;
using A4Survey.Areas.Survey.Models.Review.Elements;
using A4Survey.Areas.Survey.Models.Scaling;
using A4Survey.Areas.Survey.Models.Statistics;
using A4Survey.Areas.Survey.Models.Statistics.Data;
using A4Survey.Areas.Survey.Models.Statistics.Views;
using A4Survey.Areas.Survey.Models.Tabulation;
using A4Survey.Areas.Survey.Models.View;
using A4Survey.Areas.Survey.Quick;
using A4Survey.Areas.Survey.Quotas;
using A4Survey.Areas.Survey.Question;
using A4Survey.Areas.Survey.Question.Models;
using A4Survey.Areas.Survey.Repeater;
using Evsano.Resources;
using A4Survey.Areas.Survey.SAGE;
using A4Survey.Areas.Survey.SAGE.Enums;
using A4Survey.Areas.Survey.SAGE.Survey;
using A4Survey.Areas.Survey.Theme;
using A4Survey.Areas.Survey.Theme.Models;
using A4Survey.Areas.Survey.Survey;
using A4Survey.Areas.Survey.Survey.Models.View;
using A4Survey.Areas.Survey.Survey.Other;
using A4Survey.Areas.Survey.Filtering;
using A4Survey.Areas.Survey.Survey.Other.SDAT;
using A4Survey.Attributes;
using A4Survey.Configuration;
using A4Survey.Framework.Json;
using A4Survey.Framework.Json.Net;
using A4Survey.Framework.Mvc;
using A4Survey.Framework.Mvc.Templates;
using A4Survey.Helpers;
using A4Survey.Manager;
using Evsano.API;
using Evsano.API.Enums;
using Evsano.ListLibrary;
using Evsano.ListLibrary.Validation;
using Evsano.Managers;
using Evsano.Security.Role;
using A4Survey.Areas.Survey.SurveySelect;
using A4Survey.Areas.Survey.States.Managers;
using A4Survey.Questions.Models.Coding;
using A4Survey.Questions.Models.OpenEnded;
using A4Survey.Questions.Models.Single_Punch;
using A4Survey.Questions.Models.DRC;
using A4Survey.Questions.Models.Base;
using A4Survey.Questions.Models.Ranking;
using A4Survey.Questions.Models.Multiple_Response;
using A4Survey.Questions.Models.Numeric;
using A4Survey.Questions.Models.Grid;

#line 2 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using A4Survey.Areas.Survey.Distribute.Models;

#line default
#line hidden


#line 3 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using Evsano.API.Enums;

#line default
#line hidden


#line 4 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
using Evsano.Security.Role;

#line default
#line hidden
namespace ASP {
    #line 5 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
    using A4Survey.Helpers;
    
    #line default
    #line hidden
    using System.Linq.Expressions;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Routing;
    
    #line 1 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
    using System.Web.WebPages;
    
    #line default
    #line hidden
    using System.Web.WebPages.Html;
    
    /// <summary>
    /// Renders the checkbox that turns on automatic question generation during import.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml : System.Web.Mvc.WebViewPage<A4Survey.Areas.Survey.Distribute.Models.ImportSampleModel> {
        public _Page_Areas_Survey_Views_Distribute_ImportSampleEditors_Controls__AutoGenerateQuestionsControl_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Writes only the checkbox, with no wrapper, so it shows whatever the import type is.
        /// </summary>
        public override void Execute() {
            
            #line 8 "..\..\Areas\Survey\Views\Distribute\ImportSampleEditors\Controls\_AutoGenerateQuestionsControl.cshtml"
// Passing null as the third argument adds no extra class, so no script can find this box by a "v-"
// class the way it can with the other checkboxes.
Write(Html.SectionCheckBoxFor(x => x.AutoGenerateQuestions, Resources.Labels.AutoGenerateQuestions, null, ViewHelpers.GetHtmlAttributes(Html, Model.ReadOnly)));

#line default
#line hidden
        }
    }
}
#pragma warning restore 1591
