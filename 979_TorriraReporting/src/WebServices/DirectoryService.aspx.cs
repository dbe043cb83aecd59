/*
 * Two pages that answer with serialized XML instead of HTML. Each forces non-portal mode and logs
 * in through SessionInformation.LoginFromVICMgmt. Each then fills a response contract, clears the
 * response, writes XmlHelper's output and ends the request. Any exception becomes a
 * BaseResponseContract carrying the message and a timestamp.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using Torrira.Resources.ResourceManager;
using Torrira.Reporting.ReportRenderer;
using System.Web.Services;
using Torrira.Business.DataContracts;
using Torrira.Data.Reporting;


namespace Torrira.Reporting.WebServices
{
	/// <summary>
	/// Summary description for DirectoryService.
	/// </summary>
	public class ProjectService : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				SessionInformation.IsVICPortalMode = false;
				SessionInformation.LoginFromVICMgmt();

				GetUserProjectTreeResponse GetUserProjectTreeResponse = new GetUserProjectTreeResponse();
				// NodeLabel and NodeType are renamed so they match the ProjectTree columns.
				// MissingSchemaAction.Ignore drops any source column the target lacks.
				DataTable rtTable = DataSource.Projects.GetGroupedProjects(false, false).Tables[0];
				rtTable.Columns["NodeLabel"].ColumnName = "Name";
				rtTable.Columns["NodeType"].ColumnName = "Type";
				GetUserProjectTreeResponse.Data.ProjectTree.Merge(rtTable, true, MissingSchemaAction.Ignore);

				GetUserProjectTreeResponse.Timestamp = DateTime.Now;
                Response.Clear();
                Response.Write(XmlHelper.Serialize(GetUserProjectTreeResponse)); 
			}
			catch (Exception ex)
			{
				BaseResponseContract errResponse = new BaseResponseContract();
				errResponse.Error = ex.Message;
				errResponse.Timestamp = DateTime.Now;
                Response.Clear();
                Response.Write(XmlHelper.Serialize(errResponse));                
			}
			// Response.End is outside the try, so the exception it raises to stop the page is not
			// turned into an error response.
			Response.End();
		}
	}

	public class ReportService : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				SessionInformation.IsVICPortalMode = false;
				SessionInformation.LoginFromVICMgmt();
                GetUserReportTreeResponse _GetUserReportTreeResponse = new GetUserReportTreeResponse();
                // All three session values are unboxed directly, so a missing key throws and is
                // reported through the error contract.
                DataTable _rtTable = Torrira.Data.Reporting.Manager.Reports.GetReportTreeForUser((int)Session["TorriraUserId"], (string)Session["TorriraLanguage"],(int)Session["TorriraContextId"]);
 			  _GetUserReportTreeResponse.Data.ReportTree.Merge(_rtTable);

				_GetUserReportTreeResponse.Timestamp = DateTime.Now;
				Response.Clear();
				Response.Write(XmlHelper.Serialize(_GetUserReportTreeResponse)); 
				
			}
			catch (Exception ex)
			{
				BaseResponseContract errResponse = new BaseResponseContract();
				errResponse.Error = ex.Message;
				errResponse.Timestamp = DateTime.Now;
				
				Response.Clear();
				Response.Write(XmlHelper.Serialize(errResponse));
			}

			Response.End();
		}
	}
}
