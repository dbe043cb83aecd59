/*
 * Exposes the object-type DataSet from Manager.ObjectTypes to report pages, logging any exception
 * raised while reading it and returning null instead.
 */
using Torrira.Data.Reporting;
using System.Data;
using System;

// ReSharper disable once CheckNamespace
namespace Torrira.Reporting.DataSource
{
    public class ObjectType
    {
        public static DataSet Get()
        {
            try
            {

                return Manager.ObjectTypes.DataSet;

            }
            catch (Exception ex)
            {
                ReportLog.Logger.ErrorException(ex.Message, ex);
                return null;
            }
        }
    }
}
