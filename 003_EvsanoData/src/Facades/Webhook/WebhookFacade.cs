/*
 * Records the delivery status of invitation messages through a stored procedure in a client's
 * database, and checks the credentials sent with webhook calls. Validation takes one of two
 * routes: if the decrypted key carries the key prefix, both decrypted values are compared with
 * strings built from the request ids. Otherwise the raw key and secret are looked up in the mail
 * configuration table of the shared Evsano database. The two constants are the only state the
 * methods share.
 */
using Evsano.API.Interfaces.Facades;
using Evsano.Framework.Configuration;
using System;
using System.Data;
using System.Data.SqlClient;
using Torrira.Diagnostic;
using Torrira.Util;

namespace Evsano.Data.Facades.Webhook
{
    public class WebhookFacade : IWebhookFacade
    {
        /// <summary>
        /// Marks a decrypted key as built from request ids and starts the expected key; the secret
        /// prefix starts the expected secret.
        /// </summary>
        public const string APIKEY_PREFIX = "TorriraKey";
        public const string APISECRET_PREFIX = "TorriraSecret";

        /// <summary>
        /// Returns the row count from ExecuteNonQuery, which is -1 when the procedure suppresses
        /// row counts.
        /// </summary>
        public int SaveMessageStatus(int clientId, int surveyId, int invitationId, int respondentId, string email, string responseStatus, string message, string messageId)
        {
            Logger.Info(string.Format("SaveMessageStatus: {{clientId:{0}, surveyId:{1}, invitationId:{2}, respondentId:{3}, email:{4}, responseStatus:{5}, message:{6}, messageId:{7}}}",
                 clientId, surveyId, invitationId, respondentId, email, responseStatus, message, messageId));

            int result = -1;
            // An empty message is stored as NULL. The message id uses a whitespace check instead,
            // so a blank id becomes NULL while a blank message is kept.
            object objMessage = string.IsNullOrEmpty(message) ? DBNull.Value : (object)message;
            object objMessageId = !string.IsNullOrWhiteSpace(messageId) ? (object)messageId : DBNull.Value;
            // The connection is chosen by client id, so the history row lands in that client's
            // database.
            using (var connection = DataContext.Config.CreateNewConnection(clientId))
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    SqlCommand command = new SqlCommand("VEM_sp_CreateInvitationHistory", connection, transaction) { CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900), CommandType = CommandType.StoredProcedure };
                    command.Parameters.Add("@nvcRespondentId", SqlDbType.Int).Value = respondentId;
                    command.Parameters.Add("@nvcRecipientEmail", SqlDbType.NVarChar).Value = email;
                    command.Parameters.Add("@nvcStatus", SqlDbType.NVarChar).Value = responseStatus;
                    command.Parameters.Add("@iInvitationId", SqlDbType.Int).Value = invitationId;
                    command.Parameters.Add("@iProjectId", SqlDbType.Int).Value = surveyId;
                    command.Parameters.Add("@nvcMessage", SqlDbType.NVarChar).Value = objMessage;
                    command.Parameters.Add("@nvcMessageId", SqlDbType.NVarChar).Value = objMessageId;

                    result = command.ExecuteNonQuery();
                    transaction.Commit();
                }
            }
            return result;
        }

        public bool ValidateResponseToken(string clientId, string surveyId, string invitationId, string apiKey, string apiSecret)
        {
            Logger.Info(@"ValidateResponseToken: {clientId;" + clientId + " ,surveyId;" + surveyId + ",invitationId;" + invitationId + ",apiKey:" + apiKey + ", apiSecret:***}");

            // These start empty so that a failed decryption leaves no prefix match and the code
            // falls through to the database lookup.
            var decryptedApiKey = "";
            var decryptedApiSecret = "";
            try
            {
                decryptedApiKey = Encrypter.Decrypt(apiKey);
                decryptedApiSecret = Encrypter.Decrypt(apiSecret);
            }
            catch (Exception e)
            {
                Logger.Info(e.ToString());
            }

            // With clientId "5", surveyId "12" and invitationId "7", the expected key is
            // "TorriraKey512" and the expected secret is "TorriraSecret5127". The parts are joined
            // with no separator.
            if (decryptedApiKey.Contains(APIKEY_PREFIX))
            {
                // when response url is refrenced via in webhook message
                var expectedApiKey = APIKEY_PREFIX + clientId + surveyId;
                var expectedApiSecret = APISECRET_PREFIX + clientId + surveyId + invitationId;
                return decryptedApiKey == expectedApiKey && decryptedApiSecret == expectedApiSecret;
            }

            // This lookup compares the key and secret exactly as received, not their decrypted
            // forms.
            using (SqlConnection connection = DataContext.Config.CreateNewEvsanoConnection())
            {
                connection.Open();
                SqlCommand cmdCheck = new SqlCommand(@"SELECT COUNT(ID) FROM VEM_OUTGOINGMAILCONFIGURATION WHERE USERNAME=@APIKEY AND PASSWORD=@APIVALUE", connection) { CommandTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900), CommandType = CommandType.Text };
                cmdCheck.Parameters.Add("@APIKEY", SqlDbType.NVarChar, 100).Value = apiKey ?? "";
                cmdCheck.Parameters.Add("@APIVALUE", SqlDbType.NVarChar, 100).Value = apiSecret ?? "";
                // Any count above zero accepts the pair.
                int response = Convert.ToInt16(cmdCheck.ExecuteScalar());

                if (response <= 0)
                {
                    Logger.Error(new Exception("No active Api key value pair is present for this request."));
                    return false;
                }

                return true;
            }
        }
    }
}
