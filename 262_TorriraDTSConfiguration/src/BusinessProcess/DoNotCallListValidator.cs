using System.Data;
using Torrira.Common.DataAccessLayer;
using Torrira.DTS.Configuration;

namespace Torrira.Data.BusinessProcess
{
    /// <summary>
    /// Checks a project's sample against the do-not-call list of the system database (table
    /// DoNotCall: Phone, CreatedOn, RegistrationDate, as the Command Center lists it): the cases
    /// whose phone number is on the list are blocked, so that they are not dialed.
    /// </summary>
    public static class DoNotCallListValidator
    {
        private const string BlockCaseSQL = "UPDATE respondent SET resBlocked = 1, ModifiedBy = @userId, Modified = GETUTCDATE() " +
            "WHERE resPhone = @phone AND resBlocked = 0";

        public static void ValidateSampleWithDoNotCallList(int _userId, int _projectId)
        {
            DataSet list = DataAccess.GetSystemDbClient().ExecuteQuery("SELECT DISTINCT Phone FROM DoNotCall WHERE Phone IS NOT NULL AND Phone <> ''");
            VxDbClient projectDb = DataAccess.GetProjectDbClient(_projectId);
            foreach (DataRow row in list.Tables[0].Rows)
            {
                projectDb.ExecuteNonQuery(BlockCaseSQL, new[]
                {
                    new VxDbParameter(VxDbType.Sql, "@userId", (object)_userId),
                    new VxDbParameter(VxDbType.Sql, "@phone", (object)(string)row["Phone"])
                });
            }
        }
    }
}
