/*
 * Streams a report prepared by an earlier request back to the browser as a file attachment. On the
 * first load it sets the thread culture, takes the file name from the reportName request value,
 * and picks one writer by outputType. Each writer reads the prepared object through CachedData,
 * turns it into bytes according to its runtime type, sets headers and writes the body, logs any
 * exception as a warning, and always ends the response. For questionnaire content the cached
 * object only selects the path: the report is rebuilt from the session's current generic report
 * request.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Torrira.Data.Reporting;
using Torrira.Reporting;

using Torrira.Common.Exceptions;

public partial class Report_DownloadReport : System.Web.UI.Page
{
    /// <summary>
    /// File name used when the request carries no non-empty reportName; the extension is appended
    /// later from outputType.
    /// </summary>
    private string reportName = "ReportingReport";

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The culture name is the session language plus "-ca", so "fr" gives "fr-ca". A name
            // the runtime does not know makes this constructor throw, and nothing on this page
            // catches it.
            CultureInfo ci = new CultureInfo(SessionInformation.ApplicationLanguage + "-ca");
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;
            if (!string.IsNullOrEmpty(Request["reportName"]))
            {
                this.reportName = Request["reportName"];
            }
            // Values are matched exactly and case-sensitively. A missing or unknown outputType,
            // such as "zip", falls through to the binary writer, and "printableVersion" shares the
            // PDF writer.
            string downloadType = Request["outputType"];
            if (downloadType == "html")
            {
                DownloadStringContent();
            }
            else if (downloadType == "xlsx")
            {
                DownloadExcelContent(downloadType);
            }
            else if (downloadType == "doc")
            {
                DownloadHtmlWordContent(downloadType);
            }
            else if (downloadType == "htm")
            {
                this.DownloadHtmlContent(downloadType);
            }
            else if (downloadType == "pdf" || downloadType == "printableVersion")
            {
                this.DownloadPdfContent(downloadType);
            }
            else
            {
                DownloadBinaryContent();
            }
        }
    }

    /// <summary>
    /// The application cache is checked first, and the session only when the cache has nothing
    /// under the key. When neither holds the key the result is null.
    /// </summary>
    private object CachedData
    {
        get
        {
            string key = Request["key"];
            object obj = HttpContext.Current.Cache[key];
            if (obj != null)
                return obj;
            return Session[key];
        }
    }

    private void DownloadStringContent()
    {
        try
        {
            string type = Request["outputType"];
            Stream data = CachedData as Stream;
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            Response.BufferOutput = true;
            // The arguments are type then name, but the placeholders put the name first, so the
            // default request yields "ReportingReport.html".
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={1}.{0}", type, this.reportName));
            // Anything other than a Stream in the cache leaves data null, and writing a null
            // object through the text writer outputs nothing.
            Response.Output.Write(data);
            Response.Output.Flush();
            Response.Flush();
        }
        catch (Exception ex)
        {
            ReportLog.Logger.Warn(ex.ToString());
            if (ex.InnerException != null)
            {
                ReportLog.Logger.Warn(ex.InnerException.ToString());
            }
        }
        // Placed after the try so the response is ended on success and failure alike. Response.End
        // stops the request by aborting the thread, and because it sits outside the try, that
        // abort is not logged as a warning.
        Response.End();
    }

    private void DownloadBinaryContent()
    {
        try
        {
            string type = Request["outputType"];
            // A cache miss or a value of another type leaves data null, so data.Length throws. The
            // exception is only logged, and the response ends without a body from this method.
            byte[] data = CachedData as byte[];
            Response.Clear();
            Response.BufferOutput = true;
            Response.ContentType = "application/octet-stream";
            Response.AddHeader("Content-Disposition", string.Format("attachment; filename={1}.{0}", type, this.reportName));
            Response.OutputStream.Write(data, 0, data.Length);
            Response.OutputStream.Flush();
            Response.Flush();
        }
        catch (Exception ex)
        {
            ReportLog.Logger.Warn(ex.ToString());
            if (ex.InnerException != null)
            {
                ReportLog.Logger.Warn(ex.InnerException.ToString());
            }
        }
        Response.End();
    }

    /// <summary>
    /// Only a cached QuestionnaireReport produces output; any other cached object leaves buffer
    /// null and the request just ends. The session report's DisplayRTFFormat flag picks the
    /// Word-style HTML build over the plain HTML build.
    /// </summary>
    private void DownloadHtmlWordContent(string _type)
    {
        try
        {
            object data = CachedData;
            if (data != null)
            {
                byte[] buffer = null;
                if (data is QuestionnaireReport)
                {
                    // The cached instance is used only as a type marker. A fresh report is built
                    // from the session's current generic report request, language and time zone.
                    QuestionnaireReport questionnaire = new QuestionnaireReport(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, 0, true, SessionInformation.CurrentTimeZoneId);
                    if (SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayRTFFormat)
                    {
                        // The as-cast turns a result that is not a byte array into null, which
                        // skips writing.
                        buffer = questionnaire.BuildHTMLWordQuestionnaire() as byte[];
                    }
                    else
                    {
                        buffer = questionnaire.BuildHTMLQuestionnaire() as byte[];
                    }
                }
                if (buffer != null)
                {
                    Response.Clear();
                    Response.BufferOutput = true;
                    Response.ContentType = "text/html";
                    // UTF-8 is declared both as the encoding and in the charset header; the .htm
                    // writer below sets neither.
                    Response.ContentEncoding = System.Text.Encoding.UTF8;
                    Response.Charset = "utf-8";
                    Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.{1}", this.reportName, _type));
                    Response.OutputStream.Write(buffer, 0, buffer.Length);
                    Response.OutputStream.Flush();
                    Response.Flush();
                }
            }
        }
        catch (Exception ex)
        {
            ReportLog.Logger.Warn(ex.ToString());
            if (ex.InnerException != null)
            {
                ReportLog.Logger.Warn(ex.InnerException.ToString());
            }
        }
        Response.End();
    }

    /// <summary>
    /// Same build and selection as the Word writer, differing only in the extension passed in and
    /// in the missing encoding headers.
    /// </summary>
    private void DownloadHtmlContent(string _type)
    {
        try
        {
            object data = CachedData;
            if (data != null)
            {
                byte[] buffer = null;
                if (data is QuestionnaireReport)
                {
                    QuestionnaireReport questionnaire = new QuestionnaireReport(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, 0, true, SessionInformation.CurrentTimeZoneId);
                    if (SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayRTFFormat)
                    {
                        buffer = questionnaire.BuildHTMLWordQuestionnaire() as byte[];
                    }
                    else
                    {
                        buffer = questionnaire.BuildHTMLQuestionnaire() as byte[];
                    }
                }
                if (buffer != null)
                {
                    Response.Clear();
                    Response.BufferOutput = true;
                    Response.ContentType = "text/html";
                    Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.{1}", this.reportName, _type));
                    Response.OutputStream.Write(buffer, 0, buffer.Length);
                    Response.OutputStream.Flush();
                    Response.Flush();
                }
            }
        }
        catch (Exception ex)
        {
            ReportLog.Logger.Warn(ex.ToString());
            if (ex.InnerException != null)
            {
                ReportLog.Logger.Warn(ex.InnerException.ToString());
            }
        }
        Response.End();

    }

    /// <summary>
    /// Type tests run in order. A ready byte array is sent as is. A GenericReportBuilder builds the
    /// advanced or the plain workbook according to the session report type. A QuestionnaireReport
    /// is rebuilt from the session request, and a ReportBuilder renders with the type string
    /// "xlsx".
    /// </summary>
    private void DownloadExcelContent(string _type)
    {
        try
        {
            object data = CachedData;
            if (data != null)
            {
                byte[] buffer = null;
                if (data is byte[])
                    buffer = data as byte[];
                else if (data is GenericReportBuilder)
                {
                    if (this.IsAdvancedReportType())
                        buffer = ((GenericReportBuilder)data).GenerateAdvancedExcel();
                    else
                        buffer = ((GenericReportBuilder)data).GenerateExcel();
                }
                else if (data is QuestionnaireReport)
                {
                    QuestionnaireReport questionnaire = new QuestionnaireReport(SessionInformation.CurrentGenericReportRequest.Report, SessionInformation.ApplicationLanguage, 0, true, SessionInformation.CurrentTimeZoneId);
                    if (SessionInformation.CurrentGenericReportRequest.Report.Layout.DisplayRTFFormat)
                    {
                        buffer = questionnaire.BuildExcelRTFFormatQuestionnaire() as byte[];
                    }
                    else
                    {
                        buffer = questionnaire.BuildExcelQuestionnaire() as byte[];
                    }
                }
                else if (data is ReportBuilder)
                {
                    buffer = ((ReportBuilder)data).GetRender(_type) as byte[];
                }
                if (buffer != null)
                {
                    // Transform the download name into the correct encoding to avoid illegal characters in the file name.
                    if (HttpContext.Current.Request.Browser.Type.ToUpper(CultureInfo.InvariantCulture).StartsWith("IE") ||
                        HttpContext.Current.Request.Browser.Type.ToUpper(CultureInfo.InvariantCulture).StartsWith("INTERNETEXPLORER"))
                    {
                        // The encoder turns spaces into plus signs, and they are turned back into
                        // spaces here, while a literal plus is encoded as %2b and survives. For
                        // example, "Q1 résumé" becomes "Q1 r%c3%a9sum%c3%a9". Other browsers get
                        // the name unencoded.
                        this.reportName = HttpUtility.UrlEncode(this.reportName, System.Text.Encoding.UTF8).Replace("+", " ");
                    }
                    Response.Clear();
                    Response.BufferOutput = true;
                    Response.ContentType = "application/octet-stream";
                    Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.{1}", this.reportName, _type));
                    
                    Response.OutputStream.Write(buffer, 0, buffer.Length);
                    Response.OutputStream.Flush();
                    Response.Flush();
                }
            }
        }
        catch (Exception ex)
        {
            ReportLog.Logger.Warn(ex.ToString());
            if (ex.InnerException != null)
            {
                ReportLog.Logger.Warn(ex.InnerException.ToString());
            }
        }
        Response.End();
    }

    /// <summary>
    /// Serves both "pdf" and "printableVersion". A GenericReportBuilder picks one of four builds
    /// from the advanced-type test and that value, a ReportBuilder renders with the value passed
    /// through, and a cached byte array is sent as is. Any other cached type leaves buffer null,
    /// and nothing is written.
    /// </summary>
    private void DownloadPdfContent(string _type)
    {
        try
        {
            object data = CachedData;
            if (data != null)
            {
                byte[] buffer = null;
                if (data is byte[])
                    buffer = data as byte[];
                else if (data is GenericReportBuilder)
                {
                    if (this.IsAdvancedReportType())
                    {
                        if (_type == "pdf")
                        {
                            buffer = ((GenericReportBuilder)data).GenerateAdvancedPDF();
                        }
                        else
                        {
                            buffer = ((GenericReportBuilder)data).GenerateAdvancedPrintablePDF();
                        }
                    }
                    else if (_type == "pdf")
                    {
                        buffer = ((GenericReportBuilder)data).GeneratePDF();
                    }
                    else
                    {
                        buffer = ((GenericReportBuilder)data).GeneratePrintablePDF();
                    }
                }
                else if (data is ReportBuilder)
                    buffer = ((ReportBuilder)data).GetRender(_type) as byte[];
                if (buffer != null)
                {
                    Response.Clear();
                    Response.BufferOutput = true; // Options: if false, Response.Flush to be Called
                    Response.ContentType = "application/octet-stream";
                    // The extension is fixed to pdf, so a printableVersion request still downloads
                    // as, for example, "ReportingReport.pdf".
                    Response.AddHeader("Content-Disposition", string.Format("attachment; filename={0}.{1}", this.reportName, "pdf"));
                   

                    Response.OutputStream.Write(buffer, 0, buffer.Length);
                    Response.OutputStream.Flush();
                    Response.Flush();
                }
            }
        }
        catch (Exception ex)
        {
            ReportLog.Logger.Warn(ex.ToString());
            if (ex.InnerException != null)
            {
                ReportLog.Logger.Warn(ex.InnerException.ToString());
            }
        }
        Response.End();
    }

    /// <summary>
    /// Compares the session report's type string with the names of three enum members:
    /// FrequencyAdvanced, Crosstabulation and CrosstabulationAdvanced. Any other value selects the
    /// plain builds. A missing current generic report request throws here, inside the callers' try,
    /// where it is logged.
    /// </summary>
    private bool IsAdvancedReportType()
    {
        return (SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.FrequencyAdvanced.ToString()
            || SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.Crosstabulation.ToString()
            || SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CrosstabulationAdvanced.ToString());
    }
}
