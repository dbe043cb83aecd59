using System;
using System.Security.Claims;
using System.Web;
using Evsano.Framework.Extensions;
using Torrira.Diagnostic;

namespace Evsano.Framework.Diagnostic
{
	/// <summary>
	/// This request logger uses the <see cref="ClaimsIdentity"/> to retrieve the user and client id
	/// </summary>
	public class ClaimsIdentityRequestLogger : BaseRequestLogger
	{
		private readonly string userIdClaimType;
		private readonly string clientIdClaimType;

		/// <param name="userIdClaimType">The type of claim which holds the userId</param>
		/// <param name="clientIdClaimType">The type of claim which holds the clientId</param>
		public ClaimsIdentityRequestLogger(string userIdClaimType, string clientIdClaimType)
		{
			this.userIdClaimType = userIdClaimType;
			this.clientIdClaimType = clientIdClaimType;
		}

		/// <summary>
		/// Returns null outside an HTTP context, so callers must accept a null item.
		/// </summary>
		public override ILoggerQueueItem RequestStart()
		{
			// get the context
			HttpContext context = HttpContext.Current;
			if (context != null)
			{
				HttpRequest request = context.Request;

				// A non-claims identity logs 0 for both user and client ids.
				ClaimsIdentity claimsIdentity = context.User.Identity as ClaimsIdentity;

				return Logger.RequestStart(
					request.Url.AbsoluteUri,
					claimsIdentity == null ? 0 : claimsIdentity.GetValue<int>(userIdClaimType), // user id
					claimsIdentity == null ? 0 : claimsIdentity.GetValue<int>(clientIdClaimType),     // client id
					0,
					request.UserHostAddress,
					request.Browser != null ? string.Format("{0} {1}", request.Browser.Browser, request.Browser.Version): string.Empty,
					request.CurrentExecutionFilePath,
					request.CurrentExecutionFilePathExtension,
					request.HttpMethod
					);
			}

			return null;
		}
	}
}
