/*
 * Renders a two-column HTML statistics panel for an uploaded-results model. The left column shows
 * the file count and the right column shows the total size in megabytes. Each column pairs a
 * localized label from Resources.Labels with a value formatted by AnalyzeUIHelper.
 */
namespace ASP;

using TelvoTia;
using Evsano.API;
using Evsano.API.Analyze;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;
using System.Web.Security;
using System.Web.UI;
using System.Web.WebPages;

public class _Page_Areas_Survey_Views_Analyze_Controls__ResultsFileUploadStatistics_cshtml : System.Web.Mvc.WebViewPage<Evsano.API.Analyze.ResultsFileUploadStatistics>
{
	public _Page_Areas_Survey_Views_Analyze_Controls__ResultsFileUploadStatistics_cshtml()
	{
	}

	/// <summary>
	/// Casts the current request's application object to global_asax, so this throws
	/// InvalidCastException if the application is of another type.
	/// </summary>
	protected global_asax ApplicationInstance
	{
		get
		{
			return (global_asax)base.Context.ApplicationInstance;
		}
	}

	/// <summary>
	/// Output goes out in call order, so literal fragments and Write calls must keep this sequence
	/// or the nested div tags will break.
	/// </summary>
	public override void Execute()
	{
		base.WriteLiteral("<div");
		base.WriteLiteral(" class=\"statistics-panel clearfix\"");
		base.WriteLiteral(">\r\n    <div");
		base.WriteLiteral(" class=\"left-statistics-panel\"");
		base.WriteLiteral(">\r\n        <div");
		base.WriteLiteral(" class=\"line\"");
		base.WriteLiteral(">\r\n            <div");
		base.WriteLiteral(" class=\"label\"");
		base.WriteLiteral(">");
		base.Write(Resources.Labels.FilesCount);
		base.WriteLiteral("</div>\r\n            <div");
		base.WriteLiteral(" class=\"stats\"");
		base.WriteLiteral(">");
		// FilesCount is cast to double? so the one formatter can serve both counts and sizes.
		base.Write(AnalyzeUIHelper.FormatValueForDisplay((double?)base.Model.FilesCount, false));
		base.WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n    <div");
		base.WriteLiteral(" class=\"right-statistics-panel\"");
		base.WriteLiteral(">\r\n        <div");
		base.WriteLiteral(" class=\"line\"");
		base.WriteLiteral(">\r\n            <div");
		base.WriteLiteral(" class=\"label\"");
		base.WriteLiteral(">");
		base.Write(Resources.Labels.TotalSize);
		base.WriteLiteral("</div>\r\n            <div");
		base.WriteLiteral(" class=\"stats\"");
		base.WriteLiteral(">");
		// TotalSizeMB is shown as given, with no unit conversion here.
		base.Write(AnalyzeUIHelper.FormatValueForDisplay((double?)base.Model.TotalSizeMB, false));
		base.WriteLiteral("</div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
	}
}
