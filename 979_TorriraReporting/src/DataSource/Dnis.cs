/*
 * Builds DataSets of DNIS rows for the generic report request held in SessionInformation.
 * GetGenericAll collects the request's project ids and loads the DNIS table through
 * Manager.Dnis.GetDnis. The other public methods build on that table and turn the request's
 * DnisFilter into an expression for DataUtils.ApplyFilter: GetGenericAvailable uses Id IN, and the
 * other two use Id NOT IN. Depending on the method, IncludeAll, a failed or tableless load, or an
 * empty selection yields GenerateEmptyDataSet's table instead. GetGenericSelected also flags
 * requested DNIS entries that have no loaded row as invalid, both on the session request and as
 * added rows. Any exception is logged and ends in a null return.
 */
using System;
using System.Data;
using Torrira.Data.Reporting;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Reporting.DataSource
{
    public class Dnis
    {
        public Dnis()
        {
        }

        /// <summary>
        /// Loads DNIS rows for every project in the current generic report request. If reportType
        /// equals the name of the CallBack member of Report.ReportTypes, GetDnis gets false as its
        /// include flag; any other value, null included, passes true. If anything throws, for
        /// example because there is no session request, the exception is logged and null is
        /// returned.
        /// </summary>
        public static DataSet GetGenericAll()
        {
            try
            {
                System.Collections.Generic.List<int> _projects = new System.Collections.Generic.List<int>();

                foreach (GenericReportRequest.xml.Project _project in SessionInformation.CurrentGenericReportRequest.Report.Projects)
                {
                    _projects.Add(_project.id);
                }

                bool _includeDNIS = true;

                if(SessionInformation.CurrentGenericReportRequest.Report.reportType == Torrira.Data.Reporting.Report.ReportTypes.CallBack.ToString())
                {
                    _includeDNIS = false;
                }


                return Manager.Dnis.GetDnis(_projects, _includeDNIS);
            }
            catch (Exception _ex)
            {
                ReportLog.Logger.ErrorException(_ex.Message, _ex);
            }

            return null;
        }

        /// <summary>
        /// Keeps only the requested DNIS rows: ids 5 and 12 in DnisCollection give the expression
        /// Id IN ('5','12'). With IncludeAll set, an empty table is returned and nothing is loaded.
        /// With an empty collection, the loaded table is returned unfiltered.
        /// </summary>
        public static DataSet GetGenericAvailable()
        {
            try
            {
                if (SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.IncludeAll)
                {
                    return GenerateEmptyDataSet();
                }

                DataSet _ds = GetGenericAll();

                if (_ds == null || _ds.Tables.Count == 0)
                {
                    _ds = GenerateEmptyDataSet();
                    return _ds;
                }

                if (SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection.Count > 0)
                {
                    string _inFilter = string.Empty;

                    foreach (Torrira.Reporting.GenericReportRequest.xml.Dnis _dnis in SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection)
                    {
                        if (!string.IsNullOrEmpty(_inFilter))
                        {
                            _inFilter += ",";
                        }
                        _inFilter += string.Format("'{0}'", _dnis.id);
                    }

                    if (!string.IsNullOrEmpty(_inFilter))
                    {
                        string _filter = string.Format("Id IN ({0})", _inFilter);
                        DataUtils.ApplyFilter(_ds, _filter);
                    }
                }
                return _ds;
            }
            catch (Exception _ex)
            {
                ReportLog.Logger.ErrorException(_ex.Message, _ex);
            }

            return null;
        }

        /// <summary>
        /// Each id in DnisCollection is looked up in the loaded table. A matched id is quoted into
        /// the list. An unmatched id gets a new row with Invalid = 1 and ParentId 0, is marked
        /// valid = false on the session request, and is quoted too. So every requested id ends up
        /// in the Id NOT IN expression passed to ApplyFilter.
        /// </summary>
        public static DataSet GetGenericSelected()
        {
            try
            {
                DataSet _ds = null;

                if (SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.IncludeAll || SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection.Count == 0)
                {
                    _ds = GenerateEmptyDataSet();
                    return _ds;
                }
                _ds = GetGenericAll();

                if (_ds == null || _ds.Tables.Count == 0)
                {
                    _ds = GenerateEmptyDataSet();
                    return _ds;
                }

                // Only rows appended below set Invalid; loaded rows keep DBNull in this column.
                _ds.Tables[0].Columns.Add("Invalid", Type.GetType("System.Int32"));

                string _inFilter = string.Empty;
                int _out;
                foreach (Torrira.Reporting.GenericReportRequest.xml.Dnis _dnis in SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection)
                {
                    bool _exists = false;
                    foreach (DataRow _dr in _ds.Tables[0].Rows)
                    {
                        // The TryParse guard skips rows whose Id is not an integer, so
                        // Convert.ToInt32 cannot throw on them. The first matching row ends the
                        // inner search.
                        if (Int32.TryParse(_dr["Id"].ToString(), out _out))
                        {
                            if (Convert.ToInt32(_dr["Id"]) == _dnis.id)
                            {
                                if (!string.IsNullOrEmpty(_inFilter))
                                {
                                    _inFilter += ",";
                                }
                                _inFilter += string.Format("'{0}'", _dr["Id"]);
                                _exists = true;
                                break;
                            }
                        }
                    }


                    if (!_exists)
                    {
                        _dnis.valid = false;

                        DataRow _newDataRow = _ds.Tables[0].NewRow();
                        _newDataRow["Invalid"] = 1;
                        _newDataRow["Id"] = _dnis.id;
                        _newDataRow["Name"] = _dnis.name;
                        _newDataRow["ParentId"] = 0;
                        _ds.Tables[0].Rows.Add(_newDataRow);

                        if (!string.IsNullOrEmpty(_inFilter))
                        {
                            _inFilter += ",";
                        }

                        _inFilter += string.Format("'{0}'", _newDataRow["Id"]);
                    }
                }

                if (!string.IsNullOrEmpty(_inFilter))
                {
                    string _filter = string.Format("Id NOT IN ({0})", _inFilter);
                    DataUtils.ApplyFilter(_ds, _filter);
                }

                return _ds;
            }
            catch (Exception _ex)
            {
                ReportLog.Logger.ErrorException(_ex.Message, _ex);
            }

            return null;
        }

        /// <summary>
        /// Uses the column names the other methods read and write. Columns added without a type
        /// default to string.
        /// </summary>
        private static DataSet GenerateEmptyDataSet()
        {
            DataSet _ds = new DataSet();
            _ds.Tables.Add("Table1");
            _ds.Tables[0].Columns.Add("Id");
            _ds.Tables[0].Columns.Add("Name");
            _ds.Tables[0].Columns.Add("ParentId");
            _ds.Tables[0].Columns.Add("Invalid", Type.GetType("System.Int32"));
            return _ds;
        }

        /// <summary>
        /// Returns the loaded DNIS table with an Id NOT IN expression built from DnisCollection,
        /// for example Id NOT IN ('5','12'). Unlike GetGenericAvailable it ignores IncludeAll, and
        /// when nothing is selected it returns an empty table rather than the full list.
        /// </summary>
        public static DataSet GetGenericDnisAvailable()
        {
            try
            {
                DataSet _ds = GetGenericAll();

                if (_ds == null || _ds.Tables.Count == 0)
                {
                    _ds = GenerateEmptyDataSet();
                    return _ds;
                }

                if (SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection.Count > 0)
                {
                    string _inFilter = string.Empty;

                    foreach (Torrira.Reporting.GenericReportRequest.xml.Dnis _dnis in SessionInformation.CurrentGenericReportRequest.Report.DnisFilter.DnisCollection)
                    {
                        if (!string.IsNullOrEmpty(_inFilter))
                        {
                            _inFilter += ",";
                        }
                        _inFilter += string.Format("'{0}'", _dnis.id);
                    }

                    if (!string.IsNullOrEmpty(_inFilter))
                    {
                        string _filter = string.Format("Id NOT IN ({0})", _inFilter);
                        DataUtils.ApplyFilter(_ds, _filter);
                    }
                    else
                    {
                        return GenerateEmptyDataSet();
                    }
                }
                else
                {
                    return GenerateEmptyDataSet();
                }
                return _ds;
            }
            catch (Exception _ex)
            {
                ReportLog.Logger.ErrorException(_ex.Message, _ex);
            }

            return null;
        }
    }
}
