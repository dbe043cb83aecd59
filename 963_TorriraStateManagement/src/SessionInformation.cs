/*
 * Keeps per-user values under fixed keys through one shared instance, and each typed property
 * pairs a key with a default. GetKeyValue and SetKeyValue pass to virtual methods that by default
 * use the ASP.NET session, and the application-cache methods use HttpContext.Current.Cache with
 * sliding expiration. Initialize must run first: reads without an instance return defaults, but
 * SetKeyValue throws. Subclasses override the virtual methods to keep state elsewhere.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
    using System.Web;

using Torrira.Configuration;
using Torrira.Util;


	namespace Torrira.StateManagement {
	/// <summary>
	/// This class aims to wrap the User's session information.
	/// This is a singleton, and must be initialized with Initialize() or intialize with an instance
	/// calling SessionInformation.Initialize(instance)
	/// </summary>
	public class SessionInformation {
		/// <summary>
		/// Guards the swap of the shared instance; reads of the instance take no lock.
		/// </summary>
		private static readonly object instanceLock = new object();
		static SessionInformation instance = null;

		/// <summary>
		/// Calls the instance directly, so Initialize must have run; the default implementation
		/// gives an empty string when there is no session.
		/// </summary>
		public static string SessionId { get { return Instance.GetSessionId(); } }
		/// <summary>
		/// Valid only when a non-empty user name is stored, so having no session or no instance
		/// yields false.
		/// </summary>
		public static bool SessionIsValid { get { return !string.IsNullOrEmpty(UserName); } }

		public static string Context { get { return GetKeyValue("TorriraContext", "") as string; } set { SetKeyValue("TorriraContext", value); } }
		public static string DirSrvSessionId { get { return GetKeyValue("DirSrvSessionId", "") as string; } set { SetKeyValue("DirSrvSessionId", value); } }
		/// <summary>
		/// The default is boxed as object and the result unboxed by cast, so the stored value must
		/// be exactly an int, or an InvalidCastException follows.
		/// </summary>
		public static int ContextId { get { return (int)GetKeyValue("TorriraContextId", (object)0); } set { SetKeyValue("TorriraContextId", value); } }
		public static int DirSrvContextId { get { return (int)GetKeyValue("TorriraDirSrvContextId", (object)0); } set { SetKeyValue("TorriraDirSrvContextId", value); } }
		/// <summary>
		/// Setting true also sets IsContextAdminUser to true; setting false leaves that flag as it
		/// was.
		/// </summary>
		public static bool IsSystemUser { get { return (bool)GetKeyValue("TorriraIsSystemUser", (object)false); } set { SetKeyValue("TorriraIsSystemUser", value); if (value) { IsContextAdminUser = true;} } }
		public static bool IsContextAdminUser { get { return (bool)GetKeyValue("TorriraIsContextAdminUser", (object)false); } set { SetKeyValue("TorriraIsContextAdminUser", value); } }
		public static int ObjectContainerId { get { return (int)GetKeyValue("TorriraObjectContainerId", (object)0); } set { SetKeyValue("TorriraObjectContainerId", value); } }
		public static string UserName { get { return GetKeyValue("TorriraUserName", "") as string; } set { SetKeyValue("TorriraUserName", value); } }
		public static string UserPassword { get { return GetKeyValue("TorriraUserPassword", "") as string; } set { SetKeyValue("TorriraUserPassword", value); } }
		public static int UserId { get { return (int)GetKeyValue("TorriraUserId", (object)0); } set { SetKeyValue("TorriraUserId", value); } }
		/// <summary>
		/// Casts instead of using "as", so a non-string value under this key throws rather than
		/// giving null.
		/// </summary>
		public static string CurrentBinderUniqueId { get { return (string)GetKeyValue("CCBinderUniqueId", ""); } set { SetKeyValue("CCBinderUniqueId", value);} }
		public static int ViewId { get { return (int)GetKeyValue("TorriraViewId", (object)0); } set { SetKeyValue("TorriraViewId", value); } }

		/// <summary>
		/// Defaults to "EN"; every set also rebuilds UserEncryptedInfo so that the serialized
		/// string carries the new language.
		/// </summary>
		public static string Language { get { return GetKeyValue("TorriraLanguage", "EN") as string; } set { SetKeyValue("TorriraLanguage", value); OnUpdateUserPreferences(); } }
		public static string Timezone { get { return GetKeyValue("TorriraTimeZone", "") as string; } set { SetKeyValue("TorriraTimeZone", value); } }
		public static string UserEncryptedInfo { get { return GetKeyValue("VICUserEncryptedInfo", "") as string; } set { SetKeyValue("VICUserEncryptedInfo", value); } }

		/// <summary>
		/// Reads UserName, Context, Language and Timezone at the time of the call, so those should
		/// be set before it.
		/// </summary>
		public static void CreateUserCredentialsNPreferences(string _password) {
			UserEncryptedInfo = UrlCredentialBuilder.SerializeCredentials(UserName, _password, "Command Center", Context, Language, Timezone);
		}
		/// <summary>
		/// Takes the sixth element of the current serialized string and passes it back as the
		/// password argument, so that only the preferences change; when deserializing gives null,
		/// the stored string is left as it was.
		/// </summary>
		private static void OnUpdateUserPreferences() {
			string[] _credentials = UrlCredentialBuilder.DeserializeCredentials(UserEncryptedInfo, null, null);
			if (_credentials != null) {
				UserEncryptedInfo = UrlCredentialBuilder.SerializeCredentials(UserName, _credentials[5], "Command Center", Context, Language, Timezone);
			}
		}

		/// <summary>
		/// This method is used to intialize the SessionInformation off of an instance
		/// </summary>
		/// <param name="_instance"></param>
		public static void Initialize(SessionInformation _instance) {
			// Replaces any existing instance, and values held inside the old instance do not carry
			// over.
			lock (instanceLock) {
				instance = _instance;
			}
		}
		/// <summary>
		/// This method needs to be initialized in order to initialize the instance of SessionInformation.
		/// Otherwise SetKeyValue will throw an exception.
		/// </summary>
		public static void Initialize() {
			lock (instanceLock) {
				instance = new SessionInformation();
			}
		}

		public static bool Initialized { get { return instance != null; } }
		/// <summary>
		/// True when the current process is named devenv, compared ignoring case.
		/// </summary>
		public static bool IsDesignMode { get { return System.Diagnostics.Process.GetCurrentProcess().ProcessName.Equals("devenv", StringComparison.OrdinalIgnoreCase); } }
		/// <summary>
		/// Protected, so instances come only from Initialize or from subclasses.
		/// </summary>
		protected SessionInformation() { }



		static SessionInformation Instance { get { return instance; } }

		/// <summary>
		/// Without an instance every read returns the caller's default.
		/// </summary>
		public static object GetKeyValue(string _key, object _defaultValue) {
			if(Initialized) {return Instance.GetContextualCachingKeyValue(_key, _defaultValue);} return _defaultValue;
		}
		public static void SetKeyValue(string _key, object _value) {
			if(Initialized) {
				Instance.SetContextualCachingKeyValue(_key, _value);
			} else {
				throw new Exception("SessionInformation not initialized. You must call SetInstance before using it");
			}
		}
		/// <summary>
		/// The sliding expiration in minutes comes from the DefaultCachingSlidingExpiration
		/// setting, or 10 when it is missing, giving TimeSpan(0, 10, 0).
		/// </summary>
		public static void SetApplicationCachingValue(string _key, object _value) { SetApplicationCachingValue(_key, _value, new TimeSpan(0, ConfigManager.ApplicationConfig.GetInt("DefaultCachingSlidingExpiration", 10), 0)); }
		public static void SetApplicationCachingValue(string _key, object _value, TimeSpan _slidingExpiration) {
			// Does nothing without an instance, unlike SetKeyValue, which throws.
			if (Initialized) { Instance.SetApplicationCachedValue(_key, _value, _slidingExpiration); }
		}
		

		public static object GetApplicationCachingValue(string _key, object _defaultValue) {
			if (Initialized) {return Instance.GetApplicationCachedValue(_key, _defaultValue); }
			return _defaultValue;
		}

		/// <summary>
		/// Default value retrieved from HttpContext.Current.Session.IsNewSession
		/// If you need to pass session information without HttpContext.Current, then you must provide your own implementation 
		/// </summary>
		protected virtual bool IsNewSession { get { return HttpContext.Current.Session.IsNewSession; } }

		protected virtual string GetSessionId() {
			if (HttpContext.Current.Session == null) return "";
			return HttpContext.Current.Session.SessionID;
		}

		protected virtual object GetApplicationCachedValue(string _key, object _defaultValue) {
			if (HttpContext.Current.Cache == null) { return _defaultValue; }
			// A missing key gives the default.
			if (HttpContext.Current.Cache[_key] == null) { return _defaultValue; }
			return HttpContext.Current.Cache[_key];
		}
		/// <summary>
		/// Removes any existing entry first, because Cache.Add does not overwrite an item already
		/// present; passing null therefore only deletes the key.
		/// </summary>
		protected virtual void SetApplicationCachedValue(string _key, object _value, TimeSpan _slidingExpiration) {
			if (HttpContext.Current.Cache != null) {
				// remove previous value if already present
				if (HttpContext.Current.Cache[_key] != null) { HttpContext.Current.Cache.Remove(_key); }
				if (_value != null) { HttpContext.Current.Cache.Add(_key, _value, null, System.Web.Caching.Cache.NoAbsoluteExpiration, _slidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null); }
			} else { throw new Exception("System.Web.HttpContext.Current.Cache is null"); }
		}
		/// <summary>
		/// True when the value implements ISerializable or its type carries SerializableAttribute.
		/// </summary>
		private static bool IsSerializable(object _value) {
			if (_value is ISerializable || Attribute.IsDefined(_value.GetType(), typeof(SerializableAttribute))) { return true; } return false;
		}

		protected virtual object GetContextualCachingKeyValue(string _key, object _defaultValue) {
			// With no session, for example outside a request that has session state, the default
			// is returned.
			if (HttpContext.Current.Session == null) { return _defaultValue; }
			if (HttpContext.Current.Session[_key] == null) { return _defaultValue; }

			return HttpContext.Current.Session[_key];
		}
		protected virtual void SetContextualCachingKeyValue(string _key, object _value) {
			// Writes are dropped when there is no session.
			if (HttpContext.Current.Session != null) { HttpContext.Current.Session[_key] = _value; } 
		}
	}
}
