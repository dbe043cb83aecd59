/*
 * Adds nothing to the inherited user data behaviour; only code in this assembly can construct it.
 */
using NLog;
using System.Data.Sql;
using System.Data.SqlClient;
using Torrira.Configuration;
using Torrira.Data;
using Torrira.Util;
using Torrira.InformationCenter;


namespace Torrira.InformationCenter.Data
{
    public class UserData : Torrira.Data.UserData
    {
        #region Constructors
        internal UserData()
        {
        }
        #endregion
    }
}
