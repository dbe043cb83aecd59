/*
 * Applies a partial user update: each request field left null keeps the value stored for the user,
 * while the lock and password-policy flags always come from the login record.
 */
using Evsano.API.WebAPI.Definition.User;
using Evsano.Data;
using Evsano.Model.ClientDatabase;

namespace Evsano.WebAPI.Helpers;

public static class UserHelper
{
    public static void UpdateUser(UpdateUser user, int clientId, int modifiedBy)
    {
        var userDB = DataContext.Current.User.GetUserEntity(user.Id);
        var userLogin = DataContext.System.GetUser(clientId, user.Id);
        // Password, RemoteAgentPhoneNumber and DefaultAudioMonitoringProject are not merged: the
        // request password is passed as given, and the other two always come from the stored user.
        DataContext.Current.User.UpdateUser(user.Id, user.Username ?? userDB.UserName, user.Email ?? userDB.Email, user.Password, user.Title ?? userDB.Title,
            user.FirstName ?? userDB.FirstName, user.LastName ?? userDB.LastName, user.Description ?? userDB.Description, user.Language ?? userDB.Language,
             user.TimeZone ?? userDB.TimeZoneName, user.Active ?? userDB.Active, userLogin.Locked, modifiedBy, user.ADAuthentication ?? userLogin.UseADAuthentication,
             userLogin.MustChangePassword, userLogin.PasswordNeverExpires, null, userDB.RemoteAgentPhoneNumber, userDB.DefaultAudioMonitoringProject,
             user.MarketSightActive ?? userDB.MarketSightActive);
    }
}
