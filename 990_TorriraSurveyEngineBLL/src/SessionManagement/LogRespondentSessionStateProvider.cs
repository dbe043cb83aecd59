using System;

using Evsano.Framework.Diagnostic;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Exceptions.SurveyEngine;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{

    /// <summary>
    /// Read-only state provider for logging. Only the survey id key is answered, taken from the
    /// current respondent session; everything else returns the default.
    /// </summary>
    public class LogRespondentSessionStateProvider : IStateProvider
    {

        #region IStateProvider Members

        /// <summary>
        /// Searches for an entry in the state manager with a specified key.
        /// </summary>
        /// <typeparam name="T">The expected type of the object.</typeparam>
        /// <param name="key">The key defining the entry.</param>
        /// <returns>The current survey id for the survey id key; otherwise the default value of T.</returns>
        public T GetValue<T>(string key)
        {
            return GetValue<T>(key, default(T));
        }

        /// <summary>
        /// Searches for an entry in the state manager with a specified key.
        /// </summary>
        /// <typeparam name="T">The expected type of the object.</typeparam>
        /// <param name="key">The key defining the entry.</param>
        /// <param name="defaultValue">The default value to be returned if the object was not found.</param>
        /// <returns>The current survey id for the survey id key; otherwise the value specified in the defaultValue argument.</returns>
        public T GetValue<T>(string key, T defaultValue)
        {
            if (RespondentContext.Current != null && RespondentContext.Current.Session != null)
            {
                if (key == ContextKey.SurveyId.ToString())
                {
                    // Convert.ChangeType throws if T cannot hold an int, such as DateTime.
                    return (T)Convert.ChangeType(RespondentContext.Current.Session.SurveyId, typeof(T));
                }
            }

            // Also reached when there is no current context or session, so logging works outside a
            // respondent request.
            return defaultValue;
        }


        /// <summary>
        /// Does nothing; values are not stored by this provider.
        /// </summary>
        /// <param name="key">The key identifying the entry to us.</param>
        /// <param name="value">The value to be set in the state manager.</param>
        public void SetValue(string key, object value)
        {

        }

        public void ClearState()
        {

        }

        #endregion
    }
}
