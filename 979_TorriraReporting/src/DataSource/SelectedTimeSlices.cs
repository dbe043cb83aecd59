/*
 * Flattens the time slice groups of a report request into a DataSet holding one single-column
 * TimeSlice table. Get reads the regular request and GetGenericTimeSlice reads the generic
 * request. Groups flagged deleted are skipped, and every report object of a remaining group adds
 * one row with its value. Errors are logged and turned into a null return.
 */
using System;
using System.Data;
using Torrira.Data.Reporting;

namespace Torrira.Reporting.DataSource
{
    public class SelectedTimeSlices
    {
        private static Torrira.Data.Reporting.ObjectType.Types classType = Torrira.Data.Reporting.ObjectType.Types.Time;

        public static DataSet Get()
        {
            try
            {
                DataTable dataTable = Schema;
                // A null group list is not an error: the method still returns a DataSet, with an
                // empty table. For example, one live group of three objects plus a deleted group
                // of two gives three rows.
                if (SessionInformation.CurrentReportRequest.Report.TimeSliceGroups != null)
                    foreach (ReportRequest.xml.ObjectGroup selectedRegionGroups in SessionInformation.CurrentReportRequest.Report.TimeSliceGroups)
                        if (!selectedRegionGroups.deleted)
                            foreach (ReportRequest.xml.ReportObject selectedRegion in selectedRegionGroups.ReportObjects)
                            {
                                DataRow row = dataTable.NewRow();
                                row["TimeSlice"] = selectedRegion.value;
                                dataTable.Rows.Add(row);
                            }

                return new DataSet
                {
                    Tables = { dataTable }
                };
            }
            catch (Exception exc)
            {
                ReportLog.Logger.ErrorException(exc.Message, exc);
            }

            // Reached only after the catch has logged an exception.
            return null;
        }

        public static DataSet GetGenericTimeSlice()
        {
            try
            {
                DataTable dataTable = Schema;
                // Same walk as Get, but over the generic request's own ObjectGroup and
                // ReportObject types, so the two methods have to be kept in step.
                if (SessionInformation.CurrentGenericReportRequest.Report.TimeSliceGroups != null)
                    foreach (GenericReportRequest.xml.ObjectGroup selectedRegionGroups in SessionInformation.CurrentGenericReportRequest.Report.TimeSliceGroups)
                        if (!selectedRegionGroups.deleted)
                            foreach (GenericReportRequest.xml.ReportObject selectedRegion in selectedRegionGroups.ReportObjects)
                            {
                                DataRow row = dataTable.NewRow();
                                row["TimeSlice"] = selectedRegion.value;
                                dataTable.Rows.Add(row);
                            }

                return new DataSet
                {
                    Tables = { dataTable }
                };
            }
            catch (Exception exc)
            {
                ReportLog.Logger.ErrorException(exc.Message, exc);
            }

            return null;
        }

        private static DataTable Schema
        {
            get
            {
                // A fresh table named TimeSlice, like its only column, is built on each read, so
                // calls never share rows.
                return new DataTable("TimeSlice")
                {
                    Columns =
                    {
                        {"TimeSlice", Type.GetType("System.String")}
                    }
                };
            }
        }
    }
}
