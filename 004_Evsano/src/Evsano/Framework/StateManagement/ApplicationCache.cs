/*
 * Static entry point for application-wide state that forwards every read and write to one
 * IStateProvider. Initialize can install a provider. If none was set, the first access creates a
 * ContextCacheStateProvider with sliding expiration and keeps it.
 */
using Torrira.StateManagement;
using Evsano.Framework.Configuration;

namespace Evsano.Framework.StateManagement
{   
    public static class ApplicationCache
    {
        private static IStateProvider stateProvider;

        /// <summary>
        /// Replaces the provider for all later calls, including a provider created lazily earlier.
        /// </summary>
        public static void Initialize(IStateProvider customStateProvider)
        {
            stateProvider = customStateProvider;
        }

        private static IStateProvider StateProvider 
        { 
            get
            {
                if ( stateProvider == null )
                {
                    stateProvider = new ContextCacheStateProvider(ContextCacheStateProviderExpiration.Sliding);
                }

                return stateProvider;
            }
        }

        #region IStateProvider 

        public static object GetValue(string key, object defaultValue)
        {
            return StateProvider.GetValue(key, defaultValue);
        }

        public static object GetValue(string key)
        {
            return GetValue(key, null);
        }

        public static T GetValue<T>(string key, T defaultValue)
        {
            return StateProvider.GetValue<T>(key, defaultValue);
        }

        public static T GetValue<T>(string key)
        {
            return StateProvider.GetValue<T>(key, default(T));
        }

        public static void SetValue(string key, object value)
        {           
            StateProvider.SetValue(key, value);
        }

        /// <summary>
        /// The state providers in this codebase treat a null value as removal of the key.
        /// </summary>
        public static void Invalidate(string key)
        {
            SetValue(key, null);
        }
        #endregion
    }
}
