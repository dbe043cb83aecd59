/*
 * Central source of connection strings, database names, database contexts and per-client settings
 * for the data layer. Fixed connection strings are read from application configuration by name.
 * Per-client strings are built with SqlConnectionStringBuilder from the client record that
 * DataContext.System.GetClient returns: its server name, its password, a database name made from a
 * configurable format, and a login made of a database-type prefix plus the client id.
 * Project-level strings copy a client-level string and swap the login for the survey schema name.
 * Settings are read from the ApplicationSettings table or from a client's configuration, and
 * several methods treat clientId 0 as no specific client.
 */
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Enums.Settings;
using Evsano.API.Exceptions;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Evsano.Utilities;
using System;
using System.Data.SqlClient;
using System.Linq;

namespace Evsano.Data.Facades
{
	/// <summary>
	/// Callers outside subclasses get instances only through Create, because the constructor is
	/// protected.
	/// </summary>
	public class ConfigFacade
	{
		/// <summary>
		/// Written into the Application Name of each connection string this class builds itself;
		/// strings read directly from configuration keep whatever they already contain.
		/// </summary>
		public string ApplicationName { get; set; }

		protected ConfigFacade(string applicationName)
		{
			ApplicationName = applicationName;
		}

		internal static ConfigFacade Create(string applicationName)
		{
			return new ConfigFacade(applicationName);
		}

		/// <summary>
		/// Each access reads the named connection string from application configuration again.
		/// </summary>
		public string EvsanoDBConnectionString => ConfigManager.ApplicationConfig.GetConnectionString("Evsano_DBConnectionString");

		public string EvsanoPublicContentDBConnectionString => ConfigManager.ApplicationConfig.GetConnectionString("Evsano_PublicContent_DBConnectionString");

		/// <summary>
		/// The setters of this property and the next two discard the assigned value, so the getter
		/// still returns the configured string after an assignment.
		/// </summary>
		public string SessionDBConnectionString { get => ConfigManager.ApplicationConfig.GetConnectionString("Sessions_DBConnectionString"); set { } }

		public string DiagnosticDBConnectionString { get => ConfigManager.ApplicationConfig.GetConnectionString("TorriraDiagnostic_DBConnectionString"); set { } }

		public string NotificationDBConnectionString { get => ConfigManager.ApplicationConfig.GetConnectionString("Notification_DBConnectionString"); set { } }

		public T GetApplicationSetting<T>(string key)
		{
			// A missing key yields default(T), for example 0 for int and null for string.
			return GetApplicationSetting<T>(key, default(T));
		}

		public T GetApplicationSetting<T>(string key, T defaultValue)
		{
			// Opens the main database context through GetEvsanoEntities and takes the first row
			// whose Key equals the given key.
			var setting = GetEvsanoEntities().ApplicationSettings.FirstOrDefault(o => o.Key == key);
			if(setting != null)
			{
				// A row that exists but holds null or empty text returns default(T), not
				// defaultValue: GetApplicationSetting<int>("X", 5) with an empty stored value
				// gives 0.
				if(string.IsNullOrEmpty(setting.Value))
				{
					return default(T);
				}
				// Non-empty text is parsed into T by Serialization.ConvertValueFromString.
				return Serialization.ConvertValueFromString<T>(setting.Value);
			}
			else
			{
				// defaultValue is used only when no row has the key.
				return defaultValue;
			}
			
		}

		/// <summary>
		/// Gets the database name of the reporting database for a given subscriber client id.
		/// </summary>
		/// <param name="id">SubscriberClientID</param>
		/// <returns>Sanitized version of a database name string made up using the ClientReportingDatabaseNameFormat</returns>
		public string GetClientReportingDatabaseName(int id)
		{
			// The format comes from configuration with a built-in fallback, and its {0} is filled
			// with the id, so 42 gives "A4Reporting_Client_42". The result passes through
			// SanitizeSQLObjectName before it is used as a catalog name.
			return Validator.SanitizeSQLObjectName(string.Format(ConfigManager.ApplicationConfig.GetString("ClientReportingDatabaseNameFormat", "A4Reporting_Client_{0}"), id));
		}

		/// <summary>
		/// Gets the database name of the client panel database for a given subscriber client id.
		/// </summary>
		/// <param name="id">SubscriberClientID</param>
		/// <returns>Sanitized version of a database name string made up using the ClientPanelDatabaseNameFormat</returns>
		public string GetClientPanelDatabaseName(int id)
		{
			// Same pattern as the reporting name, with the ClientPanelDatabaseNameFormat key;
			// GetClientPanelDBConnectionString uses it as the catalog.
			return Validator.SanitizeSQLObjectName(string.Format(ConfigManager.ApplicationConfig.GetString("ClientPanelDatabaseNameFormat", "A4Panel_Client_{0}"), id));
		}

		/// <summary>
		/// Used to create a client database name, if we needed to create a database
		/// </summary>
		public string GetClientDatabaseName(int id)
		{
			// Same pattern under the ClientDatabaseNameFormat key; GetClientDBConnectionString
			// falls back to this name when no explicit databaseName is passed.
			return Validator.SanitizeSQLObjectName(string.Format(ConfigManager.ApplicationConfig.GetString("ClientDatabaseNameFormat", "A4Survey_Client_{0}"), id));
		}

		/// <summary>
		/// Each Get...Entities method hands off to EFDataManager.Current, which supplies the unit
		/// of work for the requested database.
		/// </summary>
		public Model.EvsanoDatabase.IUnitOfWork GetEvsanoEntities()
		{
			return EFDataManager.Current.GetEvsanoModel();
		}

		public Model.Client.IUnitOfWork GetClientEntities(int clientId)
		{
			return EFDataManager.Current.GetClientModel(clientId);
		}

		/// <summary>
		/// Gets entity context for the client reporting database.
		/// </summary>
		public Model.ReportingClient.IUnitOfWork GetClientReportingEntities(int clientId, int surveyid = 0)
		{
			// surveyid defaults to 0 and is passed through unchanged.
			var context = EFDataManager.Current.GetReportingClientModel(clientId, surveyid);
			return context;
		}

		/// <summary>
		/// Gets entity context for the responses of a survey.
		/// </summary>
		public Model.Response.IUnitOfWork GetResponseEntities(int clientId, int surveyId)
		{
			// Asks the client's Analyze facade whether a reporting schema exists for the survey
			// and passes that flag to GetResponseModel, so the model returned depends on that
			// check.
			var context = EFDataManager.Current.GetResponseModel(clientId, surveyId, DataContext.Get(clientId).Analyze.ReportingSchemaExists(surveyId));
			return context;
		}

		/// <summary>
		/// Gets entity context for the data of a survey.
		/// </summary>
		public Model.SurveyData.IUnitOfWork GetSurveyDataEntities(int clientId, int surveyId)
		{
			var context = EFDataManager.Current.GetSurveyDataModel(clientId, surveyId);
			return context;
		}

		public API.SAT.IUnitOfWork GetQuestionnaireDataEntities(int clientId, int version = 0)
		{
			var context = EFDataManager.Current.GetQuestionnaireDataModel(clientId, version);
			return context;
		}

		/// <summary>
		/// Gets entity context for the client panel database.
		/// </summary>
		public Model.Panel.IUnitOfWork GetPanelEntities(int clientId)
		{
			var context = EFDataManager.Current.GetPanelModel(clientId);
			return context;
		}

		/// <summary>
		///     If 0,  default of what's in config
		///     Else a specific subscriber id will be gotten from ClientSettings (if value set there)
		/// </summary>
		public bool IsClientSaml(int clientId)
		{
			// With clientId 0 there is no client record to consult, so the application-wide IsSaml
			// value (default false) is returned.
			if(clientId == 0)
			{
				return ConfigManager.ApplicationConfig.GetBoolean("IsSaml", false);
			}
			else
			{
				return DataContext.Get(clientId).Configuration.GetClientSetting("IsSaml", false);
			}
		}

		public void SetIsClientSaml(int clientId, bool isClientSaml)
		{
			// Unlike IsClientSaml, this makes no special case for clientId 0.
			DataContext.Get(clientId).Configuration.SetClientSetting("IsSaml", isClientSaml);
		}

		public Evsano.API.Client.DTO.ClientSamlConfigDTO GetClientSamlConfig(int clientId)
		{
			// For clientId 0 an empty DTO is returned, carrying only the DTO's own property
			// defaults and none of the fallbacks used below.
			if(clientId == 0)
			{
				return new API.Client.DTO.ClientSamlConfigDTO();
			}

			var clientConfig = DataContext.Get(clientId).Configuration;

			// Settings read without a second argument fall back to their type default. The
			// explicit fallbacks are: unsolicited responses allowed (true), Redirect binding,
			// Never signing and RS256.
			return new API.Client.DTO.ClientSamlConfigDTO
			{
				ValidateCertificates = clientConfig.GetClientSetting<bool>("SAMLValidateCertificates"),
				MetadataLocation = clientConfig.GetClientSetting<string>("SAMLMetadataLocation"),
				LoadMetadata = clientConfig.GetClientSetting<bool>("SAMLLoadMetadata"),
				AllowUnsolicitedAuthnResponse = clientConfig.GetClientSetting<bool>("SAMLAllowUnsolicitedAuthnResponse", true),
				HttpBinding = clientConfig.GetClientSetting<SamlHttpBinding>("SAMLHttpBinding", SamlHttpBinding.Redirect),
				SigningBehavior = clientConfig.GetClientSetting<SamlSigningBehavior>("SAMLSigningBehavior", SamlSigningBehavior.Never),
				SigningAlgorithm = clientConfig.GetClientSetting<SamlSigningAlgorithm>("SAMLSigningAlgorithm", SamlSigningAlgorithm.RS256),
				SignInUrl = clientConfig.GetClientSetting<string>("SAMLSignInUrl"),
				SignOutUrl = clientConfig.GetClientSetting<string>("SAMLSignOutUrl"),
				SpEntityId = clientConfig.GetClientSetting<string>("SAMLSpEntityId"),
				IdPEntityId = clientConfig.GetClientSetting<string>("SAMLIdpEntityId"),
				ValidationCertificate = clientConfig.GetClientSetting<string>("SAMLValidationCertificate"),
				UserIdAttribute = clientConfig.GetClientSetting<string>("SAMLUserIdAttribute"),
				ContextAttribute = clientConfig.GetClientSetting<string>("SAMLContextAttribute"),
				OverrideSigningCertificateSettings = clientConfig.GetClientSetting<bool>("SAMLOverrideSigningCertificateSettings"),
				SigningCertificateSerialNumber = clientConfig.GetClientSetting<string>("SAMLSigningCertificateSerialNumber"),
				SigningCertificateStoreName = clientConfig.GetClientSetting<string>("SAMLSigningCertificateStoreName"),
				SigningCertificateStoreLocation = clientConfig.GetClientSetting<string>("SAMLSigningCertificateStoreLocation"),
			};
		}

		/// <summary>
		/// Writes each DTO field back under the key GetClientSamlConfig reads it from; no clientId
		/// 0 guard is applied.
		/// </summary>
		public void SetClientSamlConfig(int clientId, API.Client.DTO.ClientSamlConfigDTO samlConfig)
		{
			var clientConfig = DataContext.Get(clientId).Configuration;

			clientConfig.SetClientSetting("SAMLValidateCertificates", samlConfig.ValidateCertificates);
			clientConfig.SetClientSetting("SAMLMetadataLocation", samlConfig.MetadataLocation);
			clientConfig.SetClientSetting("SAMLLoadMetadata", samlConfig.LoadMetadata);
			clientConfig.SetClientSetting("SAMLAllowUnsolicitedAuthnResponse", samlConfig.AllowUnsolicitedAuthnResponse);
			clientConfig.SetClientSetting("SAMLHttpBinding", samlConfig.HttpBinding);
			clientConfig.SetClientSetting("SAMLSigningBehavior", samlConfig.SigningBehavior);
			clientConfig.SetClientSetting("SAMLSigningAlgorithm", samlConfig.SigningAlgorithm);
			clientConfig.SetClientSetting("SAMLSignInUrl", samlConfig.SignInUrl);
			clientConfig.SetClientSetting("SAMLSignOutUrl", samlConfig.SignOutUrl);
			clientConfig.SetClientSetting("SAMLSpEntityId", samlConfig.SpEntityId);
			clientConfig.SetClientSetting("SAMLIdpEntityId", samlConfig.IdPEntityId);			
			clientConfig.SetClientSetting("SAMLUserIdAttribute", samlConfig.UserIdAttribute);
			clientConfig.SetClientSetting("SAMLContextAttribute", samlConfig.ContextAttribute);
			clientConfig.SetClientSetting("SAMLOverrideSigningCertificateSettings", samlConfig.OverrideSigningCertificateSettings);
			clientConfig.SetClientSetting("SAMLSigningCertificateSerialNumber", samlConfig.SigningCertificateSerialNumber);
			clientConfig.SetClientSetting("SAMLSigningCertificateStoreName", samlConfig.SigningCertificateStoreName);
			clientConfig.SetClientSetting("SAMLSigningCertificateStoreLocation", samlConfig.SigningCertificateStoreLocation);
			// The validation certificate is saved only when non-empty, so an empty field leaves
			// the stored certificate as it is rather than clearing it.
			if (!string.IsNullOrEmpty(samlConfig.ValidationCertificate))
				clientConfig.SetClientSetting("SAMLValidationCertificate", samlConfig.ValidationCertificate);
		}

		public void SetEnableTorriraAudience(int clientId, bool enabled)
		{
			DataContext.Get(clientId).Configuration.SetClientSetting("EnableTorriraAudience", enabled);
		}

		/// <summary>
		/// clientId 0 always reports disabled; otherwise the flag is read with
		/// GetExclusiveClientSetting.
		/// </summary>
		public bool IsSalesforceIntegrationEnabled(int clientId)
		{
			if(clientId == 0)
			{
				return false;
			}

			return DataContext.Get(clientId).Configuration.GetExclusiveClientSetting<bool>("EnableSalesforceIntegration");
		}

		public void SetEnableSalesforceIntegration(int clientId, bool enabled)
		{
			// Writes for clientId 0 are dropped without error, which matches the getter returning
			// false for that id.
			if(clientId == 0)
			{
				return;
			}

			DataContext.Get(clientId).Configuration.SetClientSetting("EnableSalesforceIntegration", enabled);
		}

		public bool IsTorriraIntelligenceIntegrationEnabled(int clientId)
		{
			if (clientId == 0)
			{
				return false;
			}

			// The key is the enum member's name as text, so renaming
			// EnableVxIntelligenceIntegration changes the stored key and existing values would no
			// longer be found.
			return DataContext.Get(clientId).Configuration.GetExclusiveClientSetting<bool>(FeatureToggleKey.EnableVxIntelligenceIntegration.ToString());
		}

		public void SetEnableTorriraIntelleginceIntegration(int clientId, bool enabled)
		{
			if (clientId == 0)
			{
				return;
			}

			// Uses the same key text as the getter, so the two must stay in step.
			DataContext.Get(clientId).Configuration.SetClientSetting(FeatureToggleKey.EnableVxIntelligenceIntegration.ToString(), enabled);
		}

		/// <summary>
		/// Returns a connection string for the client reporting database
		/// </summary>
		public string GetClientReportingDBConnectionString(int clientId)
		{
            // Server name and password come from the client record; unlike
            // GetClientDBConnectionString, no clientId 0 check is made here.
            var client = DataContext.System.GetClient(clientId, true);
            // The login is the A4RPT type name plus the client id, for example "A4RPT42" for
            // client 42, and the catalog is the sanitized reporting database name.
            var connectionStringBuilder = new SqlConnectionStringBuilder
			{
				ApplicationName = ApplicationName,
				DataSource = client.OperatingDatabaseServer.ServerName,
				InitialCatalog = GetClientReportingDatabaseName(clientId),
				Password = client.DatabasePassword,
				MultiSubnetFailover = ConfigManager.ApplicationConfig.GetBoolean("MultiSubnetFailover", false),
                UserID = AcuityDbTypes.A4RPT.ToString() + clientId.ToString()
            };

			return connectionStringBuilder.ToString();
		}

		/// <summary>
		/// Returns a connection string for the client panel database
		/// </summary>
		public string GetClientPanelDBConnectionString(int clientId)
		{
            var client = DataContext.System.GetClient(clientId, true);
            // Same shape as the reporting string, with the panel database name and an
            // A4PNL-prefixed login such as "A4PNL42".
            var connectionStringBuilder = new SqlConnectionStringBuilder
			{
				ApplicationName = ApplicationName,
				DataSource = client.OperatingDatabaseServer.ServerName,
				InitialCatalog = GetClientPanelDatabaseName(clientId),
				Password = client.DatabasePassword,
				MultiSubnetFailover = ConfigManager.ApplicationConfig.GetBoolean("MultiSubnetFailover", false),
                UserID =  AcuityDbTypes.A4PNL.ToString() + clientId.ToString()
            };

			return connectionStringBuilder.ToString();
		}

		/// <summary>
		/// Returns a connection string for the client database
		/// </summary>
		public string GetClientDBConnectionString(int clientId, AcuityDbTypes dbType = AcuityDbTypes.A4S, string databaseName = null)
		{
			// Client id 0 is rejected with InvalidClientIdException before any lookup. Project
			// connection strings inherit this check because they start from this method.
			if(clientId == 0)
			{
				throw new InvalidClientIdException(clientId);
			}
            var client = DataContext.System.GetClient(clientId, true);
			// An explicit databaseName overrides the configured name format. The login is dbType
			// plus the id, so A4S and 42 give "A4S42". The pool size is 100 unless
			// ClientDBConnectionMaxPoolSize is set.
			var connectionStringBuilder = new SqlConnectionStringBuilder
			{
				ApplicationName = ApplicationName,
				DataSource = client.OperatingDatabaseServer.ServerName,
				InitialCatalog = databaseName??GetClientDatabaseName(clientId),
				Password = client.DatabasePassword,
				MaxPoolSize = ConfigManager.ApplicationConfig.GetInt("ClientDBConnectionMaxPoolSize", 100),
				MultiSubnetFailover = ConfigManager.ApplicationConfig.GetBoolean("MultiSubnetFailover", false),
				UserID = dbType.ToString() + clientId.ToString()
			};

			return connectionStringBuilder.ToString();
		}

		/// <summary>
		/// Server-level connections log in with the configured system user (default "sa") and the
		/// server's own password instead of per-client credentials. The three public wrappers below
		/// differ only in the initial catalog they pass.
		/// </summary>
		private string GetDBServerConnectionString(DatabaseServer server, string initialCatalog)
		{
			var connectionStringBuilder = new SqlConnectionStringBuilder
			{
				DataSource = server.ServerName,
				InitialCatalog = initialCatalog,
				UserID = ConfigManager.ApplicationConfig.GetString("DBServerSystemUser", "sa"),
				Password = server.Password,
				ApplicationName = ApplicationName,
				MultiSubnetFailover = ConfigManager.ApplicationConfig.GetBoolean("MultiSubnetFailover", false)

			};
			return connectionStringBuilder.ToString();
		}

		public string GetSurveyReportingDBConnectionString(int clientId, int surveyId)
		{
			// Delegates to GetSurveyConnectionStringForReporting through DataContext.Config rather
			// than calling it on this instance.
			return DataContext.Config.GetSurveyConnectionStringForReporting(clientId, surveyId);
		}

		public string GetDBServerConnectionString(DatabaseServer server)
		{
			return GetDBServerConnectionString(server, "Evsano");
		}

		public string GetReportingServerConnectionString(DatabaseServer server)
		{
			return GetDBServerConnectionString(server, "A4Reporting");
		}

		public string GetPanelServerConnectionString(DatabaseServer server)
		{
			return GetDBServerConnectionString(server, "A4Panel");
		}

		/// <summary>
		/// Build a new Acuity main database connection.
		/// </summary>
		public SqlConnection CreateNewEvsanoConnection()
		{
			// Returns a new connection that is not yet open; the caller opens and disposes it.
			return new SqlConnection(EvsanoDBConnectionString);
		}

		/// <summary>
		/// Build a new client database connection.
		/// </summary>
		/// <param name="clientId">Subscribing client</param>
		public SqlConnection CreateNewConnection(int clientId)
		{
			return CreateNewConnection(AcuityDbTypes.A4S, clientId);
		}

		public SqlConnection CreateNewConnection(AcuityDbTypes dbType, int clientId)
		{
			// A4RPT is sent to the reporting builder because GetClientDBConnectionString would
			// pair an A4RPT login with the main client catalog. Every other type goes to the
			// client database, with that type as the login prefix.
			if (dbType == AcuityDbTypes.A4RPT)
				return new SqlConnection(GetClientReportingDBConnectionString(clientId));
			else
				return new SqlConnection(GetClientDBConnectionString(clientId, dbType));
		}

		/// <summary>
		/// Builds a connection given a connection string.
		/// </summary>
		public SqlConnection CreateNewConnection(string connectionString)
		{
			// Null and empty strings are rejected with a plain Exception before SqlConnection
			// receives them.
			if(string.IsNullOrEmpty(connectionString))
			{
				throw new Exception("Cannot use an empty connectionString");
			}
			else
			{
				return new SqlConnection(connectionString);
			}
			
		}

		/// <summary>
		/// Close a SQL database connection.
		/// </summary>
		public void CloseConnection(SqlConnection conn)
		{
			// Does nothing if connection is null or already closed
			if(conn != null && conn.State != System.Data.ConnectionState.Closed)
			{
				// With pooling, Close returns the underlying connection to the pool.
				conn.Close();
			}
		}

		/// <summary>
		/// Uses the default client catalog and returns a connection that is not yet open.
		/// </summary>
		public SqlConnection GetProjectDatabaseConnection(int clientId, int surveyId)
		{
			return new SqlConnection(GetProjectDatabaseConnectionString(clientId, surveyId));
		}
		
		/// <summary>
		/// Returns a connection string for the client database
		/// </summary>
		public string GetProjectDatabaseConnectionString(int clientId, int surveyId, string databaseName = null)
		{
			// The client lookup supplies the password that is set again below.
			var client = DataContext.System.GetClient(clientId, true);
			var projectSchema = GetProjectSchema(clientId, surveyId);

			// Starts from the A4S client string for the given or default catalog, then replaces
			// the login with the survey schema name, so client 42 and survey 7 log in as
			// "survey_42_7". The pool size comes from SurveyDBConnectionMaxPoolSize, default 100.
			var connectionStringBuilder = new SqlConnectionStringBuilder(GetClientDBConnectionString(clientId, AcuityDbTypes.A4S, databaseName))
			{
				UserID = projectSchema,
				Password = client.DatabasePassword,
				MaxPoolSize = ConfigManager.ApplicationConfig.GetInt("SurveyDBConnectionMaxPoolSize", 100),
				MultiSubnetFailover = ConfigManager.ApplicationConfig.GetBoolean("MultiSubnetFailover", false)
			};

			return connectionStringBuilder.ConnectionString;
		}

		/// <summary>
		/// Return a connection string with a datasource pointing at the reporting database  for the given client.
		/// </summary>
		public string GetSurveyConnectionStringForReporting(int clientId, int surveyId)
		{
            var client = DataContext.System.GetClient(clientId, true);
            // Copies the client reporting string and swaps its login for the survey schema name.
            // The pool size stays at the builder default, since the reporting string sets none.
            var connectionStringBuilder = new SqlConnectionStringBuilder(GetClientReportingDBConnectionString(clientId))
			{
				UserID = GetProjectSchema(clientId, surveyId),
				Password = client.DatabasePassword,
				MultiSubnetFailover = ConfigManager.ApplicationConfig.GetBoolean("MultiSubnetFailover", false)
			};

			return connectionStringBuilder.ConnectionString;
		}

		/// <summary>
		/// Shared by both project builders, so the database login and the reporting login match;
		/// (42, 7) gives "survey_42_7".
		/// </summary>
		public string GetProjectSchema(int clientId, int projectId)
		{
			return string.Format("survey_{0}_{1}", clientId, projectId);
		}

		/// <summary>
		/// Splits the configured text on ';' at each access, so ".zip;.png" yields two entries; the
		/// setter discards assigned values.
		/// </summary>
		public string[] ExtensionsExcludedFromCompression { get => ConfigManager.ApplicationConfig.GetString("ExtensionsExcludedFromCompression").Split(';'); set { } }
	}
}
