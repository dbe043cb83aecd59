namespace Torrira.Reporting
{
    /// <summary>
    /// Base of the questionnaire print (QPrint) definition pages: the master page asks the current
    /// page whether the request may be saved before it saves it.
    /// </summary>
    public class QPrintCreationPage : ReportingBasePage
    {
        public virtual bool OnBeforeSaveReport(GenericReportRequest.xml.ReportRequest _reportRequest)
        {
            return true;
        }
    }
}
