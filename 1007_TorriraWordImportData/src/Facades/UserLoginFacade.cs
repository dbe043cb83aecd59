/*
 * Reads the API token stored for the context's current client and user from the central database;
 * SurveyFacade uses it to build its request ticket.
 */
using System.Data;
using System.Data.SqlClient;
using Torrira.WordImport.Data.Interfaces;

namespace Torrira.WordImport.Data.Facades;

public class UserLoginFacade(DataContext context) : DataContextFacade(context), IUserLoginFacade
{
    /// <summary>
    /// ClientId and UserId must be set through SetSessionInfo first, otherwise .Value throws
    /// InvalidOperationException.
    /// </summary>
    public string GetApiToken()
    {
        string apiToken = string.Empty;

        var query = "SELECT TOP 1 [APIToken] FROM [dbo].[UserLogin] WHERE [ClientId] = @ClientId AND [Id] = @Id";
        using (var connection = new SqlConnection(DataContext.CentralConnectionString))
        using (var command = new SqlCommand(query, connection))
        {
            command.CommandType = CommandType.Text;
            command.Parameters.AddWithValue("@ClientId", Context.ClientId.Value);
            command.Parameters.AddWithValue("@Id", Context.UserId.Value);
            connection.Open();

            apiToken = command.ExecuteScalar().ToString();
        }

        return apiToken;
    }
}
