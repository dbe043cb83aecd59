/*
 * Keeps contextual values in a dictionary inside the instance, in place of the ASP.NET session,
 * and locks it on each access; install it through SessionInformation.Initialize with an instance.
 */
using System.Collections.Generic;



	namespace Torrira.StateManagement {
	public class WindowsSessionInformation : SessionInformation {
		Dictionary<string, object> winSessionInformation = new Dictionary<string, object>();

		protected override object GetContextualCachingKeyValue(string _key, object _defaultValue) {
			lock (winSessionInformation) {
				if (!winSessionInformation.ContainsKey(_key)) { return _defaultValue; }
				return winSessionInformation[_key];
			}
		}

		protected override void SetContextualCachingKeyValue(string _key, object _value) {
			lock (winSessionInformation) {
				// Adds or overwrites, so a repeated key replaces the earlier value.
				if (!winSessionInformation.ContainsKey(_key)) { winSessionInformation.Add(_key, _value); } else { winSessionInformation[_key] = _value; }
			}
		}
	}
}
