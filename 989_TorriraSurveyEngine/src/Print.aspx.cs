/*
 * Answers report page that runs as a SurveyPage with ReportMode on and the project mode set to
 * current, adding no load logic beyond the base class.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Evsano.API.Enums;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Reports;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine
{
    public partial class Print : SurveyPage
    {
        public override bool ReportMode => true;

        public override Evsano.API.Enums.ProjectMode PageSurveyMode => ProjectMode.Current;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
