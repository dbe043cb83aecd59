/*
 * Loads an optional plug-in assembly named by the CustomSurveyAccess setting and creates the UI
 * settings and custom access objects from its types, once, from the constructor. Errors are logged
 * and swallowed.
 */
using Evsano.API.CustomSurveyAccessMode;
using System;
using System.Text;
using Torrira.Diagnostic;
using System.Reflection;

namespace Evsano.Framework.Configuration
{
    internal class CustomSurveyAccessModeService : ICustomSurveyAccessModeService
    {
        /// <summary>
        /// Needs both; a plug-in supplying only one of the two kinds leaves the feature off.
        /// </summary>
        public bool IsEnabled => UI != null && CustomAccess != null;

        public IAcuityUISettings UI { get; private set; }

        public ISurveyEngineCustomAccess CustomAccess { get; private set; }

        public CustomSurveyAccessModeService()
        {
            Initialize();
        }

        private void Initialize()
        {
            var customSurveyAccessFile = ConfigManager.ApplicationConfig.GetString("CustomSurveyAccess", string.Empty);
            Logger.Trace("Initializing Custom Survey Access with file : {0}", customSurveyAccessFile);

            // An empty or missing setting skips loading, so both properties stay null.
            if (!string.IsNullOrEmpty(customSurveyAccessFile))
            {
                try
                {
                    var dllAssembly = Assembly.LoadFile(customSurveyAccessFile);

                    foreach (var type in dllAssembly.GetTypes())
                    {
                        // If several types match, the last one scanned wins; a type implementing
                        // both interfaces becomes only UI because of the else branch.
                        if (typeof(IAcuityUISettings).IsAssignableFrom(type))
                        {
                            UI = Activator.CreateInstance(type) as IAcuityUISettings;
                        }
                        else if (typeof(ISurveyEngineCustomAccess).IsAssignableFrom(type))
                        {
                            CustomAccess = Activator.CreateInstance(type) as ISurveyEngineCustomAccess;
                        }
                    }

                    Logger.Trace("Initializing Custom Survey Access successfully, enabled : {0}", IsEnabled);
                }
                catch (Exception ex)
                {
                    // A failure midway may leave one property already set.
                    Logger.Error(ex);
                }
            }
        }
    }
}
