using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Data.Reporting;

namespace Torrira.Business.Project
{
    /// <summary>
    /// The personal-information (PII) variables a project's survey options list, which reports hide
    /// from users without the CAN_READ_PII feature.
    /// </summary>
    public static class Installation
    {
        public static List<string> GetPiiVariables(int _projectId)
        {
            DataSet ds = DbConnection.CreateProjectDbClient(_projectId).ExecuteQuery("SELECT TOP 1 [PIIVariables] FROM [SurveyOptions]");
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0 || ds.Tables[0].Rows[0][0] == DBNull.Value)
            {
                return new List<string>();
            }
            return ds.Tables[0].Rows[0][0].ToString().Split(',').Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
        }

        /// <summary>
        /// The variables as a quoted SQL list, e.g. 'Email','Phone'; empty when there are none.
        /// </summary>
        public static string GetPiiVariablesSqlFormated(int _projectId)
        {
            return string.Join(",", GetPiiVariables(_projectId).Select(v => "'" + v.Replace("'", "''") + "'"));
        }
    }
}
