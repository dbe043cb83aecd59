using System;

namespace Torrira.Diagnostic
{
    /// <summary>
    /// Common shape of an access-log entry. Each subclass fills every field in its constructor,
    /// using 0 or "" where a value does not apply.
    /// </summary>
    public abstract class AccessLog
    {
        /// <summary>Gets or sets Id.</summary>
        public int Id { get; set; }
        /// <summary>Gets or sets ClientId.</summary>
        public int ClientId { get; set; }
        /// <summary>Gets or sets UserId.</summary>
        public int UserId { get; set; }
        /// <summary>Gets or sets UserName.</summary>
        public string UserName { get; set; }
        /// <summary>Gets or sets SurveyId.</summary>
        public int SurveyId { get; set; }
        /// <summary>Gets or sets IsPersonalDataVisible.</summary>
        public bool IsPersonalDataVisible { get; set; }
        /// <summary>Gets or sets Action.</summary>
        public string Action { get; set; }
        /// <summary>Gets or sets Parameters.</summary>
        public string Parameters { get; set; }
        /// <summary>Gets or sets Message.</summary>
        public string Message { get; set; }
    }

    public class LoginSuccessfulLog : AccessLog
    {
        /// <summary>
        /// Personal data is not marked visible for a login. Parameters repeats the user name
        /// alongside the login context.
        /// </summary>
        public LoginSuccessfulLog(string username, string context, int userId, int clientId)
        {
            ClientId = clientId;
            UserId = userId;
            UserName = username;
            SurveyId = 0;
            IsPersonalDataVisible = false;
            Action = "Login Successful";
            Parameters = string.Format("Username: {0} | Context: {1}", username, context);
            Message = "";
        }
    }

    public class LoginFailedLog : AccessLog
    {
        /// <summary>
        /// A failed login has no known user or client, so both ids are 0. The failure reason goes
        /// into Message.
        /// </summary>
        public LoginFailedLog(string username, string context, string errorMessage)
        {
            ClientId = 0;
            UserId = 0;
            UserName = username;
            SurveyId = 0;
            IsPersonalDataVisible = false;
            Action = "Login Failed";
            Parameters = string.Format("Username: {0} | Context: {1}", username, context);
            Message = errorMessage;
        }
    }
}
