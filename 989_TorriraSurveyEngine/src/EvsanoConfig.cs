using Evsano.Data;
using Evsano.Data.Saml2;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Diagnostic;
using Evsano.Framework.Diagnostic.SurveyEngine;
using System.Configuration;
using Torrira.Diagnostic;
using Torrira.StateManagement;
using Torrira.SurveyEngine.BLL.SessionManagement;
using Torrira.SurveyEngine.SessionStateManagement;
using Torrira.SurveyEngine.Web;

namespace Torrira.SurveyEngine
{
	public static class EvsanoConfig
	{
		/// <summary>
		/// Register the specified  application.
		/// </summary>
		/// <param name="applicationName">Application name.</param>
		/// <param name="configuration">Configuration.</param>
		public static void Register(string applicationName, System.Configuration.Configuration configuration)
		{
			//
			// Register the Config Manager with a DB object
			//
			var connectionString = configuration.ConnectionStrings.ConnectionStrings["CentralConfiguration"].ConnectionString;

			// An empty connection string skips the assignment, so ConfigManager.ApplicationConfig
			// keeps whatever it held before. A missing "CentralConfiguration" entry fails earlier:
			// the collection indexer returns null, and reading ConnectionString from it throws.
			if (connectionString != "")
			{
				// Saml2Config.Register reads settings through ApplicationConfig, so this
				// assignment has to happen before that call.
				ConfigManager.ApplicationConfig = new DBConfigService(connectionString, applicationName);
			}
			//
			// StateManagement: register the state stores that will be used
			// by various parts in the Survey Engine
			//

			ApplicationStateProvider.Initialize(
				new ContextStateProvider(),
				new RespondentContextInfoProvider(),
				new LogRespondentSessionStateProvider());

			//
			// DEBUG: Register the debug tracer
			//

			Tracer.Initialize(new DebugTracer(ApplicationStateProvider.Context));

			//
			// Initialize the data managers
			//

			EFDataManager.Initialize(ApplicationStateProvider.Context);
			// The tracer and data managers take their stores from ApplicationStateProvider, so
			// ApplicationStateProvider.Initialize must run before these calls.
			SitesInfo.Initialize(ApplicationStateProvider.ContextInfo);
			// DataContext receives the context, context-info and session stores together with the
			// application name, so it depends on all three providers.
			DataContext.Initialize(
				ApplicationStateProvider.Context,
				ApplicationStateProvider.ContextInfo,
				ApplicationStateProvider.Session,
				applicationName
			);

			//
			// LOGGING: Log Configuration
			//

			Logger.Initialize(
				Application.SurveyEngine
			);

			//
			// Debugging stuff
			//

			ApplicationInformation.LoadDebugVariables(configuration);
		}

	}
}
