/*
 * Renders a questionnaire report for one project and a respondent list as HTML inside the page's
 * form, and can also pass that HTML on for PDF rendering. Page_Load reads the request values and
 * the Option flags, and stamps the current time in the session user's time zone. It then builds
 * the HTML through IndividualReportBuilder. When the build throws or yields nothing, it shows a
 * translated alert and closes the window through the Ajax manager.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Torrira.Data.Reporting;
using Torrira.Globalization;
using Torrira.Resources;

namespace Torrira.Reporting
{
public partial class IndividualQuestionnaire_IndividualQuestionnaireDisplay : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		// Unless all three request values are present, the page renders nothing.
		if (Request["ProjectId"] != null && Request["RespondentId"] != null  && Request["CourtNumber"] != null)
		{          
			int id = int.Parse(Request["ProjectId"]);
			string ridList = Request["RespondentId"].ToString();
			string qnoList = Request["CourtNumber"].ToString();
			string respList = null;
			bool savePDF = false;
			string _Option = "";
			bool printStat = false;
			if (Request["Option"] != null)
			{
				_Option = Request["Option"].ToString();
				// Option is either one word or two words joined by a comma. For example,
				// "Save,Date" splits at index 4 into "Save" and "Date" and turns on both flags,
				// while "Date,Save" turns on neither.
				int index = Request["Option"].ToString().IndexOf(",");
				if (index > 0)
				{
					if (_Option.Substring(0, index) == "Save")
					{
						savePDF = true;
					}
					if (_Option.Substring(index + 1, _Option.Length - (index + 1)) == "Date")
					{
						printStat = true;
					}
				}
				else if (_Option == "Save")
				{
					savePDF = true;
				}
				else if (_Option == "Date")
				{
					printStat = true;
				}
			}
			TimeZoneMap _timeZoneMapCache = new TimeZoneMap();
			TimeZoneInfo tz = _timeZoneMapCache.TimeZoneInfoByID(SessionInformation.CurrentTimeZoneId);
			DateTime userTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, tz);
			// Both strings format the same moment: one with separators for the printed report, and
			// a compact one without spaces or colons that is passed to the PDF export.
			string userPrintTime = userTime.ToString("yyyy/MM/dd HH:mm:ss");
			string exportTime = userTime.ToString("yyyy/MM/dd-HHmmss");
			try
			{
				IndividualReportBuilder ibq = new IndividualReportBuilder(id, ridList, userPrintTime, printStat);
				respList = ibq.BuildIndividualQuestionnaire(userPrintTime);
			}
			catch (Exception exc)
			{
				ReportLog.Logger.Error("QPrint report building error: " + exc.Message);
				ControlAjaxManager.Alert(SessionInformation.Translate("QPrintBuildQuestionnaireError"));
				ControlAjaxManager.ResponseScripts.Add("window.close()");
				return;
			}

			// Empty output also closes the window, but after a different translated alert than a
			// build failure.
			if (respList == null || respList == string.Empty)
			{
				ControlAjaxManager.Alert(SessionInformation.Translate("QPrintDisplayQuestionnaireError"));
				ControlAjaxManager.ResponseScripts.Add("window.close()");
				return;

			}
			form1.InnerHtml = respList; //output data to div
			// PDF rendering reads back the HTML just assigned to the form, so it has to come after
			// that assignment.
			if (savePDF)
			{
				//converter pdf
				HtmlConverterThread.RenderPdf(this.form1.InnerHtml.ToString(), qnoList, exportTime );
			}
		}
	}
}

}
