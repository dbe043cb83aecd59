using System.Data;
using System.Data.SqlClient;

namespace Torrira.Business.BusinessProcess
{
    /// <summary>
    /// An application lock of SQL Server (sp_getapplock) taken through a connection: the result is
    /// the procedure's return value, 0 or 1 when the lock is granted, negative when it is not.
    /// </summary>
    public class GetAppLock
    {
        public int Execute(SqlConnection _connection, SqlTransaction _transaction, string _resource, string _lockMode, string _lockOwner, int _lockTimeout, string _dbPrincipal)
        {
            using (SqlCommand command = new SqlCommand("sp_getapplock", _connection, _transaction))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@Resource", _resource);
                command.Parameters.AddWithValue("@LockMode", _lockMode);
                command.Parameters.AddWithValue("@LockOwner", _lockOwner);
                command.Parameters.AddWithValue("@LockTimeout", _lockTimeout);
                command.Parameters.AddWithValue("@DbPrincipal", _dbPrincipal);
                SqlParameter result = command.Parameters.Add("@Result", SqlDbType.Int);
                result.Direction = ParameterDirection.ReturnValue;
                command.ExecuteNonQuery();
                return (int)result.Value;
            }
        }
    }
}
