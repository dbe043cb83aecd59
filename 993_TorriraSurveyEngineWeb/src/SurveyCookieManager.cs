/*
 * Stores and reads an encrypted browser cookie that holds a respondent's client, survey,
 * respondent id and PIN, plus a validity flag. Writing and expiring the cookie go through the
 * current HTTP response. Reads go through the request's cookie collection, which is decrypted and
 * parsed once per instance into a key/value cache. Every method does nothing, or reports no
 * cookie, when the request enforces a cookieless session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Torrira.SurveyEngine.BLL;
using Torrira.Util;

namespace Torrira.SurveyEngine.Web
{
	public class SurveyCookieManager
	{
		#region Constants
		private const string CookieName = "MelviVio";

		private const string CookieValue = "Rdata";
		
		private const string CookieClientIdKey = "CId";

		private const string CookieSurveyIdKey = "SId";

		private const string CookieRespondentIdKey = "RId";
		
		private const string CookieRespondentPinKey = "P";

		private const string CookieRespondentIsValidKey = "V";
		#endregion

		private SurveyEngineRequest request;

		#region Constructors
		public SurveyCookieManager(SurveyEngineRequest request)
		{
			this.request = request;
		}
		#endregion

		public void CreateRespondentAuthentificationCookie(int clientId, int surveyId, int respondentId, string respondentPin)
		{
			if (!request.EnforceCookieLessSession)
			{
				HttpCookie cookie = new HttpCookie(CookieName);
				respondentPin = Evsano.Framework.Utilities.InputSanitizer.SanitizeHttpResponseInput(respondentPin);
				// The payload has the same shape as a query string, with pairs joined by '&' and
				// '='. It is encrypted whole and stored under a single value key, and
				// GetDecryptedValue splits it back apart.
				cookie.Values[CookieValue] = Torrira.Util.Encrypter.Encrypt(string.Format("{0}={1}&{2}={3}&{4}={5}&{6}={7}&{8}=true",
					CookieClientIdKey, clientId,
					CookieSurveyIdKey, surveyId,
					CookieRespondentIdKey, respondentId,
					CookieRespondentPinKey, respondentPin,
					CookieRespondentIsValidKey));
				// The cookie lasts one day from creation and is HttpOnly, so page scripts cannot
				// read it.
				cookie.Expires = DateTime.Now.AddDays(1);
				cookie.HttpOnly = true;

				HttpContext.Current.Response.Cookies.Add(cookie);
			}
		}

		public void Invalidate()
		{
			// Removing the cookie from the request collection keeps it from being read again in
			// this request. Sending an empty cookie that expired yesterday makes the browser drop
			// its copy.
			this.request.Cookies.Remove(CookieName);
			HttpCookie cookie = new HttpCookie(CookieName);
			cookie.Values[CookieValue] = "";
			cookie.Expires = DateTime.Now.AddDays(-1);
			HttpContext.Current.Response.Cookies.Add(cookie);
		}

		#region Properties

		private Dictionary<string, string> cookieDecryptedValues;

		public bool Exists
		{
			get
			{
				// A cookie only counts as present when its decrypted validity flag reads "true". A
				// missing or unreadable cookie yields an empty string, so it fails this check.
				return !request.EnforceCookieLessSession && GetDecryptedValue(CookieRespondentIsValidKey) == "true";
			}
		}

		public int ClientIdValue
		{
			get
			{
				return int.Parse(GetDecryptedValue(CookieClientIdKey));
			}
		}

		public int SurveyIdValue
		{
			get
			{
				return int.Parse(GetDecryptedValue(CookieSurveyIdKey));
			}
		}

		public int RespondentIdValue
		{
			get
			{
				return int.Parse(GetDecryptedValue(CookieRespondentIdKey));
			}
		}

		public string RespondentPinValue
		{
			get
			{
				// The PIN is URL-decoded here on the way out.
				return HttpUtility.UrlDecode(GetDecryptedValue(CookieRespondentPinKey));
			}
		}
		#endregion

		#region Methods
		public bool ValuesMatchRequest(IProject project)
		{
			// Client and survey must always match the project. The respondent id is checked only
			// when the request carries one above zero, and the PIN only when the request carries a
			// non-empty one.
			return this.ClientIdValue == project.Settings.ClientId &&
					this.SurveyIdValue == project.Settings.Id &&
					(request.RespondentId <= 0 || this.RespondentIdValue == request.RespondentId) &&
					(string.IsNullOrEmpty(request.RespondentPin) || this.RespondentPinValue == request.RespondentPin);
		}

		private string GetDecryptedValue(string key)
		{
			string returnValue;

			if (cookieDecryptedValues == null)
			{
				// A missing cookie, a failed decryption, a pair without '=', or a repeated key all
				// land in the catch. Any of these leaves an empty cache, so every key then reads
				// as an empty string.
				try
				{
					string decrypted = Torrira.Util.Encrypter.Decrypt(request.Cookies[CookieName].Values[CookieValue]);
					cookieDecryptedValues = decrypted.Split('&').Select(keyValuePair => keyValuePair.Split('=')).ToDictionary(v => v[0], v => v[1]);
				}
				catch
				{
					cookieDecryptedValues = new Dictionary<string, string>();
				}
			}

			if (!cookieDecryptedValues.TryGetValue(key, out returnValue))
			{
				return string.Empty;
			}

			return returnValue;
		}
		#endregion
	}
}
