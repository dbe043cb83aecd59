using System;
using System.Text;
using System.Data;
using Torrira.Data.Reporting;
using Torrira.Resources.ResourceManager;
using System.Globalization;
using System.Web;

namespace Torrira.Reporting
{/// <summary>
 /// Base class that help for common methods for reports builders
 /// </summary>
    [Serializable()]
    public class BaseReportBuilder
    {
        #region Variable
        private ResourceManager resourceManager;
        private string initialCatalog = "";
        private string reportName = "";
        private string clientName = "";
        /// <summary>
        /// Field initializers run at construction, so start and end both default to midnight of the
        /// day the builder was created, as a "yyyy-MM-ddT00:00:00" string. A builder made at 14:30
        /// still starts at 00:00:00.
        /// </summary>
        private string datePeriodStart = DateTime.Now.ToString("yyyy-MM-ddT00:00:00");
        private string datePeriodStartDisplay = "";
        private string datePeriodEnd = DateTime.Now.ToString("yyyy-MM-ddT00:00:00");
        private string datePeriodEndDisplay = "";
        /// <summary>
        /// Captured once at construction and not refreshed later.
        /// </summary>
        private DateTime reportDate = DateTime.Now;
        private string language = "en";
        #endregion

        #region Constructor
        public BaseReportBuilder()
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Name of the TORRIRA DB containing all data
        /// </summary>
        public string InitialCatalog
        {
            get { return initialCatalog; }
            set { initialCatalog = value; }
        }
        /// <summary>
        /// Name of the client
        /// </summary>
        public string ClientName
        {
            get { return clientName; }
            set { clientName = value; }
        }
        /// <summary>
        /// Name of the Report to be built
        /// </summary>
        public string ReportName
        {
            get { return reportName; }
            set { reportName = value; }
        }
        /// <summary>
        /// Start date of the period to build the report
        /// </summary>
        public string DatePeriodStart
        {
            get { return datePeriodStart; }
            set { datePeriodStart = value; }
        }
        /// <summary>
        /// Start date of the period to build the report for display
        /// </summary>
        public string DatePeriodStartDisplay
        {
            get { return datePeriodStartDisplay; }
            set { datePeriodStartDisplay = value; }
        }

        /// <summary>
        /// End date of the period to build the report
        /// </summary>
        public string DatePeriodEnd
        {
            get { return datePeriodEnd; }
            set { datePeriodEnd = value; }
        }
        /// <summary>
        /// End date of the period to build the report for display
        /// </summary>
        public string DatePeriodEndDisplay
        {
            get { return datePeriodEndDisplay; }
            set { datePeriodEndDisplay = value; }
        }
        /// <summary>
        ///  language code of the report (en, fr, ...)
        /// </summary>
        public string Language
        {
            get { return language; }
            set { language = value; }
        }
        /// <summary>
        /// Date the report was built
        /// </summary>
        public DateTime ReportDate
        {
            get { return reportDate; }
            set { reportDate = value; }

        }
        #endregion

        #region Method
        /// <summary>
        /// returns the translation of a global resource for the report language
        /// </summary>
        /// <param name="_resourceName">name of resource to get translation for</param>
        /// <returns>translated string for the report language, english when missing</returns>
        protected string GetTranslation(string _resourceName)
        {
            // French is looked up under fr-ca and that result is returned as is, without the en-ca
            // retry used below.
            if (Language == "fr")
                return HttpContext.GetGlobalResourceObject("Resource", _resourceName, new CultureInfo("fr-ca")) as string;

            // new CultureInfo throws CultureNotFoundException when Language is not a recognised
            // culture name.
            var translation = HttpContext.GetGlobalResourceObject("Resource", _resourceName, new CultureInfo(Language)) as string;
            // The "as string" cast gives null both for a missing resource and for a non-string
            // one, and either way en-ca is tried next.
            if (translation == null)
                translation = HttpContext.GetGlobalResourceObject("Resource", _resourceName, new CultureInfo("en-ca")) as string;
            return translation;
        }
        #endregion

        #region Protected
        protected ResourceManager ResourceManager
        {
            get
            {
                // Created lazily on first access, so the "RG_Study" setting is read only once per
                // instance.
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager(new object[] { ((Torrira.Service.IConfiguration)Torrira.Service.ReportingConfigServices.ConfigService).GetString("RG_Study") });
                }
                return resourceManager;
            }
        }
        #endregion
    }
}
