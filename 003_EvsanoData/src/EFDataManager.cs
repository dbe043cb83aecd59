/*
 * Creates the data-access units of work for each database the program uses (main, client,
 * reporting, response, survey data, questionnaire and panel) and caches them in a pluggable state
 * provider under keys built from client, survey or version ids. Each public Get* method builds a
 * cache key and hands GetModel a thunk that calls the matching Generate* method. That method
 * returns an in-memory unit of work in test mode and otherwise an EF one from the static New*
 * factories. The one shared instance is set by Initialize or InitializeTestEnvironment, or lazily
 * by Current.
 */
using Evsano.Framework.Configuration;
using System;
using Torrira.StateManagement;

namespace Evsano.Data
{
	public class EFDataManager
	{
		/// <summary>
		/// Process-wide instance, not per thread; each call to Initialize or
		/// InitializeTestEnvironment replaces it, together with the cache it holds.
		/// </summary>
		protected static EFDataManager current;

		protected IStateProvider stateProvider;

		protected bool IsTestEnvironment { get; set; }

		/// <summary>
		/// Per-thread override, null on any thread that has not called InitializeConnectionStrings;
		/// while null, GenerateClientModel falls back to the configured client connection string.
		/// </summary>
		[ThreadStatic]
		private static string clientDbConnectionString;

		/// <summary>
		/// Per-thread override read only by NewSurveyDataModel; while null, the project database
		/// connection string from configuration is used.
		/// </summary>
		[ThreadStatic]
		private static string surveyDbConnectionString;

		private EFDataManager(IStateProvider stateProvider)
		{
			this.stateProvider = stateProvider;
			IsTestEnvironment = false;
		}

		public static void Initialize(IStateProvider stateProvider)
		{
			current = new EFDataManager(stateProvider);
		}

		/// <summary>
		/// Test mode makes every Generate* method return an in-memory unit of work, so nothing
		/// connects to a database.
		/// </summary>
		public static void InitializeTestEnvironment()
		{
			current = new EFDataManager(new InMemoryCacheProvider())
			{
				IsTestEnvironment = true
			};
		}

		/// <summary>
		/// Sets the values for the calling thread only; other threads keep their own, and passing
		/// null restores the configuration fallback.
		/// </summary>
		public static void InitializeConnectionStrings(string useClientDbConnectionString, string useSurveyDbConnectionString)
		{
			clientDbConnectionString = useClientDbConnectionString;
			surveyDbConnectionString = useSurveyDbConnectionString;
		}

		/// <summary>
		/// When nothing was initialized, a default instance is created with an in-memory cache but
		/// not in test mode, so real EF models are still built.
		/// </summary>
		public static EFDataManager Current
		{
			get
			{
				if(current == null) 
				{
					Initialize(new InMemoryCacheProvider());
				}

				if (current == null)
				{
					throw new InvalidOperationException("EFModelManager is not initialized");
				}

				return current;
			}
		}

		public void ClearState()
		{
			stateProvider.ClearState();
		}

		/// <summary>
		/// Only a null lookup triggers the thunk, and the new model is stored under the same key. A
		/// later call with the same key returns the cached model even if its other arguments
		/// differ. For example, GetResponseModel(5, 12, false) after GetResponseModel(5, 12) still
		/// returns the reporting-connection model cached as "ResponseEntities_C5_S12".
		/// </summary>
		protected T GetModel<T>(string modelKey, Func<T> contextCreatorThunk)
		{
			var model = stateProvider.GetValue<T>(modelKey);
			if (model == null)
			{
				model = contextCreatorThunk();
				stateProvider.SetValue(modelKey, model);
			}

			return model;
		}

		public Evsano.Model.EvsanoDatabase.IUnitOfWork GetEvsanoModel()
		{
			return GetModel<Evsano.Model.EvsanoDatabase.IUnitOfWork>("Evsano", GenerateEvsanoModel);
		}

		private Evsano.Model.EvsanoDatabase.IUnitOfWork GenerateEvsanoModel()
		{
			if (!IsTestEnvironment)
			{
				return NewEvsanoModel(DataContext.Config.EvsanoDBConnectionString);
			}
			
			return new Evsano.Model.EvsanoDatabase.InMemoryUnitOfWork();
		}

		public static Evsano.Model.EvsanoDatabase.IUnitOfWork NewEvsanoModel(string connectionString)
		{
			return new Evsano.Model.EvsanoDatabase.EFUnitOfWork(connectionString);
		}

		public Evsano.Model.Client.IUnitOfWork GetClientModel(int clientId)
		{
			return GetModel<Evsano.Model.Client.IUnitOfWork>(string.Format("ClientEntities_C{0}", clientId), () => { return GenerateClientModel(clientId); });
		}

		private Evsano.Model.Client.IUnitOfWork GenerateClientModel(int clientId)
		{
			if (!IsTestEnvironment)
			{
				// A thread-level override wins over the per-client configuration value.
				return NewClientModel(clientDbConnectionString ?? DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.A4S, null));
			}
			
			return new Evsano.Model.Client.InMemoryUnitOfWork();
		}

		public static Evsano.Model.Client.IUnitOfWork NewClientModel(string connectionString)
		{
			return new Evsano.Model.Client.EFUnitOfWork(connectionString);
		}

		/// <summary>
		/// A positive surveyId skips the cache and builds a new model on every call, against the
		/// survey's reporting database. Zero or a negative id uses the cached per-client model.
		/// </summary>
		public Evsano.Model.ReportingClient.IUnitOfWork GetReportingClientModel(int clientId, int surveyId = 0)
		{
			if (surveyId > 0)
			{
				return NewReportingClientModel(DataContext.Config.GetSurveyReportingDBConnectionString(clientId, surveyId));
			}

			return GetModel<Evsano.Model.ReportingClient.IUnitOfWork>(string.Format("ClientReportingEntities_C{0}", clientId), () => { return GenerateReportingClientModel(clientId); });
		}

		private Evsano.Model.ReportingClient.IUnitOfWork GenerateReportingClientModel(int clientId)
		{
			if (!IsTestEnvironment)
			{
				return NewReportingClientModel(DataContext.Config.GetClientReportingDBConnectionString(clientId));
			}
			
			return new Evsano.Model.ReportingClient.InMemoryUnitOfWork();
		}

		private static Evsano.Model.ReportingClient.IUnitOfWork NewReportingClientModel(string connectionString)
		{
			var model = new Evsano.Model.ReportingClient.EFUnitOfWork(connectionString);
			// The timeout is read from application configuration on each construction and defaults
			// to 900 when the setting is absent.
			var sqlLongOperationTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
			model.CommandTimeout = sqlLongOperationTimeout;
			return model;
		}

		public Evsano.Model.Response.IUnitOfWork GetResponseModel(int clientId, int surveyId, bool forReporting = true)
		{
			return GetModel<Evsano.Model.Response.IUnitOfWork>(string.Format("ResponseEntities_C{0}_S{1}", clientId, surveyId), () => { return GenerateResponseModel(clientId, surveyId, forReporting); });
		}

		private Evsano.Model.Response.IUnitOfWork GenerateResponseModel(int clientId, int surveyId, bool forReporting)
		{
			if (!IsTestEnvironment)
			{
				return NewResponseModel(clientId, surveyId, forReporting);
			}
			
			return new Evsano.Model.Response.InMemoryUnitOfWork();
		}

		/// <summary>
		/// forReporting picks between the survey's reporting connection and its project database.
		/// The schema comes from the project schema in both cases.
		/// </summary>
		private static Evsano.Model.Response.IUnitOfWork NewResponseModel(int clientId, int surveyId, bool forReporting)
		{
			string connectionString;
			if (forReporting)
			{
				connectionString = DataContext.Config.GetSurveyConnectionStringForReporting(clientId, surveyId);
			}
			else
			{
				connectionString = DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null);
			}
			var schema = DataContext.Config.GetProjectSchema(clientId, surveyId);

			return new Evsano.Model.Response.EFUnitOfWork(connectionString, schema);
		}

		public Evsano.Model.SurveyData.IUnitOfWork GetSurveyDataModel(int clientId, int surveyId, int? commandTimeout = null)
		{
			return GetModel<Evsano.Model.SurveyData.IUnitOfWork>(string.Format("SurveyDataEntities_C{0}_S{1}", clientId, surveyId), () => { return GenerateSurveyDataModel(clientId, surveyId, commandTimeout); });
		}

		private Evsano.Model.SurveyData.IUnitOfWork GenerateSurveyDataModel(int clientId, int surveyId, int? commandTimeout = null)
		{
			if (!IsTestEnvironment)
			{
				return NewSurveyDataModel(clientId, surveyId, commandTimeout);
			}
			
			return new Evsano.Model.SurveyData.InMemoryUnitOfWork();
		}

		public static Evsano.Model.SurveyData.IUnitOfWork NewSurveyDataModel(int clientId, int surveyId, int? commandTimeout = null)
		{
			// The schema is still resolved per client and survey when the thread override supplies
			// the connection.
			var connectionString = surveyDbConnectionString ?? DataContext.Config.GetProjectDatabaseConnectionString(clientId, surveyId, null);
			var schema = DataContext.Config.GetProjectSchema(clientId, surveyId);
			return new Evsano.Model.SurveyData.EFUnitOfWork(connectionString, schema, commandTimeout);
		}

		public API.SAT.IUnitOfWork GetQuestionnaireDataModel(int clientId, int version)
		{
			// The version is part of the key, so each questionnaire version of a client gets its
			// own cached model.
			return GetModel<API.SAT.IUnitOfWork>(string.Format("QuestionnaireDataEntities_C{0}_V{1}", clientId, version), () => { return GenerateQuestionnaireDataModel(clientId, version); });
		}

		private API.SAT.IUnitOfWork GenerateQuestionnaireDataModel(int clientId, int version)
		{
			if (!IsTestEnvironment)
			{
				return NewQuestionnaireDataModel(clientId, version);
			}

			return new Torrira.SAT.DAL.UnitOfWork.InMemoryUnitOfWork();
		}

		private static API.SAT.IUnitOfWork NewQuestionnaireDataModel(int clientId, int version)
		{
			return new Torrira.SAT.DAL.UnitOfWork.EFUnitOfWork(DataContext.Config.GetClientDBConnectionString(clientId, AcuityDbTypes.SAT, null), clientId, version);
		}

		public Evsano.Model.Panel.IUnitOfWork GetPanelModel(int clientId)
		{
			return GetModel<Evsano.Model.Panel.IUnitOfWork>(string.Format("PanelEntities_C{0}", clientId), () => { return GeneratePanelModel(clientId); });
		}

		private Evsano.Model.Panel.IUnitOfWork GeneratePanelModel(int clientId)
		{
			if (!IsTestEnvironment)
			{
				return NewPanelModel(DataContext.Config.GetClientPanelDBConnectionString(clientId));
			}
			
			return new Evsano.Model.Panel.InMemoryUnitOfWork();
		}

		public static Evsano.Model.Panel.IUnitOfWork NewPanelModel(string connectionString)
		{
			return new Evsano.Model.Panel.EFUnitOfWork(connectionString);
		}

	}

}
