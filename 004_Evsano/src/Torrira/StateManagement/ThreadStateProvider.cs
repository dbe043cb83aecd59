namespace Torrira.StateManagement
{
    using System;
    using System.Linq;

    using System.Web;

    public class ThreadStateProvider : IStateProvider
    {
        #region Fields
        [ThreadStatic]
        private static IStateProvider stateProvider;

        #endregion

        #region Properties

        private IStateProvider StateProvider
        {
            get
            {
                if (stateProvider == null)
                    stateProvider = new InMemoryCacheProvider();

                return stateProvider;
            }
        }

        #endregion

        #region CacheState

        /// <summary>
        /// Gets a value from the current session if one was configured
        /// </summary>
        /// <param name="_sessionKey">The key of the value to be retrieved</param>
        /// <typeparam name="T">The data type of the object being retrieved</typeparam>
        /// <returns>A value assigned to the specified state key</returns>
        public T GetValue<T>(string _sessionKey)
        {
            return StateProvider.GetValue(_sessionKey, default(T));
        }

        /// <summary>
        /// Gets a value from the current session if one was configured
        /// </summary>
        /// <param name="_sessionKey">The key of the value to be retrieved</param>
        /// <param name="_defaultValue">The value to be returned if the session key or session is unavailable</param>
        /// <typeparam name="T">The data type of the object being retrieved</typeparam>
        /// <returns>A value assigned to the specified state key</returns>
        public T GetValue<T>(string _sessionKey, T _defaultValue)
        {
            return StateProvider.GetValue(_sessionKey, _defaultValue);           
        }

        /// <summary>
        /// Sets a value in the current session if one is configured
        /// </summary>
        /// <param name="_sessionKey">The key of the value to be set</param>
        /// <param name="_value">The value to be assigned to the specified key</param>
        public void SetValue(string _sessionKey, object _value)
        {
            StateProvider.SetValue(_sessionKey, _value);            
        }

        /// <summary>
        /// Clears the internal state object
        /// </summary>
        public void ClearState()
        {
            StateProvider.ClearState();
        }

        #endregion

    }
}
