/*
 * Deletes or checks authentication sessions in the sessions database through two stored
 * procedures, opening a fresh connection for each call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Torrira.WordImport.Data.Interfaces;

namespace Torrira.WordImport.Data.Facades;

public class AuthenticationSessionFacade(DataContext context) : DataContextFacade(context), IAuthenticationSessionFacade
{
    public void DeleteAuthenticationSession(Guid token)
    {
        using (var connection = new SqlConnection(DataContext.SessionsConnectionString))
        using (var command = new SqlCommand("VX_sp_DeleteAuthenticationSession", connection))
        {
            command.CommandType = CommandType.StoredProcedure;
            // The Guid is passed in its default text form: lowercase hex digits in hyphenated
            // groups.
            command.Parameters.AddWithValue("@AuthenticationToken", token.ToString());

            connection.Open();
            command.ExecuteNonQuery();
        }
    }

    public bool AuthenticationTokenIsValid(Guid token)
    {
        bool isValid = false;

        using (SqlConnection connection = new SqlConnection(DataContext.SessionsConnectionString))
        using (SqlCommand command = new SqlCommand("VX_sp_AuthenticationTokenIsValid", connection))
        {
            command.CommandType = CommandType.StoredProcedure;
            command.Parameters.AddWithValue("@AuthenticationToken", token.ToString());

            connection.Open();
            // The procedure must return a single non-null bit value for this cast to bool to
            // succeed.
            isValid = (bool)command.ExecuteScalar();
        }

        return isValid;
    }
}
