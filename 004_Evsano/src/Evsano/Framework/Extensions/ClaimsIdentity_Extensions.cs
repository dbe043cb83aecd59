using System.Security.Claims;
using Evsano.Utilities;

namespace Evsano.Framework.Extensions
{
	public static class ClaimsIdentity_Extensions
	{
		/// <summary>
		/// Get a value for the specified key from the claim identity and return it as the specified type
		/// </summary>
		/// <typeparam name="T">Type to return</typeparam>
		/// <param name="identity">Claim identity</param>
		/// <param name="type">Key to get value for</param>
		/// <returns>Instance of T</returns>
		public static T GetValue<T>(this ClaimsIdentity identity, string type)
		{
			return identity.GetValue<T>(type, default(T));
		}

		/// <summary>
		/// Returns defaultValue when the claim is absent or has a null value; otherwise the string
		/// is converted to T by Serialization.ConvertValueFromString.
		/// </summary>
		public static T GetValue<T>(this ClaimsIdentity identity, string type, T defaultValue)
		{
			var c = identity.FindFirst(type);

			if (c == null || c.Value == null) 
			{
				return defaultValue;
			}

			return Serialization.ConvertValueFromString<T>(c.Value);
		}
	}
}
