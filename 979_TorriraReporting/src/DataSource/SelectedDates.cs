/*
 * Lists the dates chosen in the report request's date groups as a one-column DataSet of display
 * strings, for both the plain and the generic request. Both getters skip deleted groups and turn
 * each object's stored value into a formatted date string. If anything throws, they log it and
 * return null.
 */
using System;
using System.Linq;
using Torrira.Data.Reporting;
using static Torrira.Data.Reporting.ReportLog;
using System.Data;
using static Torrira.Data.Reporting.Manager;
using System.Xml.Serialization;
using Torrira.Reporting.ReportRequest.xml;
using Torrira.Reporting.GenericReportRequest.xml;

namespace Torrira.Reporting.DataSource
{
    public class SelectedDates
    {
        #region constructor
        public SelectedDates()
        { }

        #endregion

        #region Schema
        /// <summary>
        /// Builds a new table named Dates on each get, so the two getters never share rows.
        /// </summary>
        private static DataTable Schema
        {
            get
            {
                DataTable dt = new DataTable("Dates");
                dt.Columns.Add("Date", System.Type.GetType("System.String"));
                return dt;
            }
        }
        #endregion

        #region "Get"
        /// <summary>
        /// Get all objects from dates group
        /// </summary>
        public static DataSet Get()
        {
            try
            {
                DataTable dt = SelectedDates.Schema;
                if (SessionInformation.CurrentReportRequest.Report.DateGroups != null)
                {
                    foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup group in SessionInformation.CurrentReportRequest.Report.DateGroups)
                    {
                        if (!group.deleted)
                        {
                            foreach (Torrira.Reporting.ReportRequest.xml.ReportObject ro in group.ReportObjects)
                            {
                                DataRow row = dt.NewRow();
                                // DateTime.Parse reads the value with the current culture, and in
                                // the dd/MM/yyyy pattern each slash is written as that culture's
                                // date separator, so a culture using dots gives dots. A single
                                // value that cannot be parsed throws, and the whole call then
                                // returns null rather than the dates read so far.
                                var valueString = DateTime.Parse(ro.value).ToString("dd/MM/yyyy", System.Threading.Thread.CurrentThread.CurrentCulture);
                                row["Date"] = valueString;
                                dt.Rows.Add(row);
                            }
                        }
                    }
                }
                return new DataSet { Tables = { dt } };
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }
        public static DataSet GetGenericDate()
        {
            try
            {
                // Works like Get, but reads the date groups of the generic request.
                DataTable dt = SelectedDates.Schema;
                if (SessionInformation.CurrentGenericReportRequest.Report.DateGroups != null)
                {
                    foreach (Torrira.Reporting.GenericReportRequest.xml.ObjectGroup group in SessionInformation.CurrentGenericReportRequest.Report.DateGroups )
                    {
                        if (!group.deleted)
                        {
                            foreach (Torrira.Reporting.GenericReportRequest.xml.ReportObject ro in group.ReportObjects)
                            {
                                DataRow row = dt.NewRow();
                                var valueString = DateTime.Parse(ro.value).ToString("dd/MM/yyyy", System.Threading.Thread.CurrentThread.CurrentCulture);
                                row["Date"] = valueString;
                                dt.Rows.Add(row);
                            }
                        }
                    }
                }
                return new DataSet { Tables = { dt } };
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.Message, ex);
            }
            return null;
        }
        private static int GetLastNumber()
        {
            // Returns the highest number among the non-deleted groups in
            // DateGroups.GroupCollection, or 0 when there are none.
            int max = 0;
            foreach (Torrira.Reporting.ReportRequest.xml.ObjectGroup group in SessionInformation.CurrentReportRequest.Report.DateGroups.GroupCollection)
            {
                if (!group.deleted && group.number > max)
                {
                    max = group.number;
                }
            }
            return max;
        }
        #endregion

        private static Torrira.Data.Reporting.ObjectType.Types classType = Torrira.Data.Reporting.ObjectType.Types.Date;
    }
}
