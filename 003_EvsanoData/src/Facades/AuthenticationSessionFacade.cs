/*
 * Keeps authentication sessions in the sessions database, one stored procedure per call, with the
 * token's string form as the key that links them. CreateAuthenticationSession makes the token and
 * stores it with the application and the optional client and user. AuthenticationTokenIsValid and
 * DeleteAuthenticationSession later find the same row by that string. Each method opens and closes
 * its own connection, so calls share no state beyond the database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Evsano.API.Interfaces.Facades;
using Evsano.Framework;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// Authentication sessions kept in the sessions database (Sessions_DBConnectionString): a
    /// session names the application it is for, optionally a client and a user, and is known by
    /// its token, which the called application hands back as "AuthenticationToken".
    /// </summary>
    public class AuthenticationSessionFacade : DataContextFacade, IAuthenticationSessionFacade
    {
        public AuthenticationSessionFacade(DataContext context) : base(context)
        {
        }

        public Guid CreateAuthenticationSession(Application application, int? clientId = null, int? userId = null)
        {
            // The token is made here, not by the procedure, because nothing is read back from the
            // insert and the caller still needs the value returned.
            Guid token = Guid.NewGuid();
            using (var connection = new SqlConnection(Config.SessionDBConnectionString))
            using (var command = new SqlCommand("VX_sp_CreateAuthenticationSession", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                // Guid.ToString() gives the lower-case hyphenated form, and all three methods use
                // it, so the stored key and later lookups match.
                command.Parameters.AddWithValue("@AuthenticationToken", token.ToString());
                command.Parameters.AddWithValue("@Application", (int)application);
                // The boxed nullable becomes DBNull.Value when empty, because a plain null value
                // would not send the parameter as SQL NULL.
                command.Parameters.AddWithValue("@ClientId", (object)clientId ?? DBNull.Value);
                command.Parameters.AddWithValue("@UserId", (object)userId ?? DBNull.Value);
                connection.Open();
                command.ExecuteNonQuery();
            }
            return token;
        }

        public bool AuthenticationTokenIsValid(Guid token)
        {
            using (var connection = new SqlConnection(Config.SessionDBConnectionString))
            using (var command = new SqlCommand("VX_sp_AuthenticationTokenIsValid", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@AuthenticationToken", token.ToString());
                connection.Open();
                // Only a boolean true result counts; a null, DBNull or non-bool scalar gives
                // false.
                return command.ExecuteScalar() is bool isValid && isValid;
            }
        }

        public void DeleteAuthenticationSession(Guid token)
        {
            using (var connection = new SqlConnection(Config.SessionDBConnectionString))
            using (var command = new SqlCommand("VX_sp_DeleteAuthenticationSession", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@AuthenticationToken", token.ToString());
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
