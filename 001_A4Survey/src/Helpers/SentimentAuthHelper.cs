/*
 * Issues a short-lived RS256-signed JWT for one client user. The RSA key is built from the
 * SentimentAuthKey setting, and the token carries the client id as subject, an encrypted ticket
 * holding the user's API token, and an expiry. Null is returned when the setting is blank, or when
 * building the key or signing throws; that second case is logged with the client id.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Evsano.Data;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Framework.Utilities;
using JWT.Algorithms;
using JWT.Builder;
using Torrira.Diagnostic;

namespace A4Survey.Helpers
{
	public class SentimentAuthHelper
	{
		public static string GetAuthenticationTokenWithSecretKey(int clientId, int userId)
		{
			var user = DataContext.System.GetUser(clientId, userId);
			
			var signingKey = ConfigManager.ApplicationConfig.GetString("SentimentAuthKey");

			var signingKeyEmpty = string.IsNullOrWhiteSpace(signingKey);

			Logger.Debug(string.Join(", ", "Sentiment GetAuthenticationToken", $"clientId: {clientId}", $"SigningKey is empty: {signingKeyEmpty}"));
			
			if (signingKeyEmpty)
			{
				return null;
			}

			// The exp claim is now plus 20 minutes in Unix seconds; for example, a current time of
			// 1000000 gives 1001200.
			var tokenExpirationInMinutes = 20;
			try
			{

				var parameters = RsaHelper.GetRsaParameters(Encoding.ASCII.GetBytes(signingKey));
				var rsaCryptoProvider = new RSACryptoServiceProvider();
				rsaCryptoProvider.ImportParameters(parameters);

				var token = new JwtBuilder()
					.WithAlgorithm(new RS256Algorithm(rsaCryptoProvider, rsaCryptoProvider))
					.AddClaim("sub", clientId)
					.AddClaim("ApiToken", SecurityTicketEncrypter.Instance.EncryptClientTicket(new AuthorizationTicket(clientId, userId, user.APIToken)))
					.AddClaim("iss", DateTimeOffset.UtcNow.ToUnixTimeSeconds())
					.AddClaim("exp", DateTimeOffset.UtcNow.AddMinutes(tokenExpirationInMinutes).ToUnixTimeSeconds())
					.Encode();

				return token;
			}
			catch (Exception ex)
			{
				Logger.Error(ex, $" GetAuthenticationToken, clientId: {clientId}");
			}

			return null;
		}

	}
}
