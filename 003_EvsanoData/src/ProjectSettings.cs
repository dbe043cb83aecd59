/*
 * Holds one survey's settings as a view over a settings DTO. Every property reads and writes the
 * DTO directly, and turns null strings and null numbers into defaults. Per-language texts such as
 * messages and the title live in a language-to-key dictionary. A getter falls back to a
 * caller-supplied or translated default when no text is stored. Save writes the scalar settings
 * with one stored procedure. On the client database it then writes each label and the start and
 * end dates. CopySettings copies writable properties by reflection and then merges the labels.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Evsano.API.Enums.Client;
using Evsano.API.Exceptions;
using Torrira.Diagnostic;
using Torrira.StateManagement;

namespace Evsano.Data
{
	[Serializable]
	public class ProjectSettings : API.IProjectSettings
	{
		public const int SessionTimeoutMin = 1;
		public const int SessionTimeoutMax = 1260; // 21 hours
		/// <summary>
		/// Returned by SessionTimeout whenever the DTO holds no value.
		/// </summary>
		public const int SessionTimeoutDefault = 30;

		public virtual int SurveyId { get; protected set; }
		public int ClientId { get; internal set; }

		/// <summary>
		/// Every property reads and writes this DTO, so changes take effect in it at once and reach
		/// the database only through Save.
		/// </summary>
		API.Survey.SurveySettingsDTO settings { get; set; }

		/// <param name="clientId">clientid on which client to load this</param>
		/// <param name="surveyId">surveyId to load</param>
		/// <param name="usePublicContent">Load the content from the Evsano_PublicContent DB?</param>
		public ProjectSettings(int clientId, int surveyId, bool usePublicContent = false) : this(clientId, surveyId, DataContext.Current.ClientId == 0 ? DataContext.Get(clientId).Survey.GetSurveySettings(surveyId) : (usePublicContent ? DataContext.Current.Survey.GetPublicSurveySettings(surveyId) : DataContext.Current.Survey.GetSurveySettings(surveyId)))
		{ }

		/// <summary>
		/// Keeps the given DTO by reference, so later changes through this object also appear in
		/// that DTO.
		/// </summary>
		public ProjectSettings(int clientId, int surveyId, API.Survey.SurveySettingsDTO surveyDTO)
		{
			this.ClientId = clientId;
			this.SurveyId = surveyId;
			this.settings = surveyDTO;
		}

		public string SettingPrefix
		{
			get { return "Setting_"; }
		}

		/// <summary>
		/// Creates the inner dictionary on the first label for a language, then inserts the label
		/// or overwrites an existing one.
		/// </summary>
		private void SetSettingLabel(string language, API.Surveys.Enums.SurveySettingKey setting, string label)
		{
			if (!settings.SettingLabelsPerLanguage.ContainsKey(language)) { settings.SettingLabelsPerLanguage.Add(language, new Dictionary<API.Surveys.Enums.SurveySettingKey, string>()); }
			settings.SettingLabelsPerLanguage[language][setting] = label;
		}

		/// <summary>
		/// Returns defaultLabel when the language or key is missing, or when the stored text is
		/// null or empty. For example, a stored "" for "en" yields the default.
		/// </summary>
		private string GetSettingLabel(string language, API.Surveys.Enums.SurveySettingKey setting, string defaultLabel)
		{
			string value = string.Empty;
			if (settings.SettingLabelsPerLanguage.ContainsKey(language) && settings.SettingLabelsPerLanguage[language].ContainsKey(setting)) { value = settings.SettingLabelsPerLanguage[language][setting]; }
			
			if (!string.IsNullOrEmpty(value)) { return value; }
			return defaultLabel;
		}

		#region Allow


		public bool InputRequired
		{
			get => settings.InputRequired;
            set => settings.InputRequired = value;
        }

		public bool AllowBackwardJumps
		{
			get => settings.AllowBackwardJumps;
            set => settings.AllowBackwardJumps = value;
        }
		#endregion Allow


        #region Termination


        /// <summary>
        /// With no stored title this yields an empty string rather than a translated default.
        /// </summary>
        public virtual string GetSurveyTitle(string language)
		{
			return GetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.SurveyTitle, string.Empty);
		}
		public void SetSurveyTitle(string language, string value)
		{
			SetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.SurveyTitle, value);
		}
		public virtual API.Settings.TerminationActions TerminationAction
		{
			get => settings.TerminationAction;
            set => settings.TerminationAction = value;
        }

		/// <summary>
		/// The default message comes from translating the resource token into the requested
		/// language. A stored label takes precedence over it.
		/// </summary>
		public virtual string GetTerminationMessage(string _language)
		{
			return GetTerminationMessage(_language, ApplicationInformation.ResourceManager.Translate("##Message_DefaultSurveyTerminationMessage##", _language));
		}
		/// <summary>
		/// Same as above, but both languages go to the resource manager for the default text.
		/// </summary>
		public virtual string GetTerminationMessageWithDefaultLanguage(string _language, string _defaultLanguage)
		{
			return GetTerminationMessage(_language, ApplicationInformation.ResourceManager.TranslateWithDefaultLanguage("##Message_DefaultSurveyTerminationMessage##", _language, _defaultLanguage));
		}
		public virtual string GetTerminationMessage(string _language, string _defaultMessage)
		{
			return GetSettingLabel(_language, API.Surveys.Enums.SurveySettingKey.TerminationMessage, _defaultMessage);
		}
		public void SetTerminationMessage(string _language, string _value)
		{
			SetSettingLabel(_language, API.Surveys.Enums.SurveySettingKey.TerminationMessage, _value);
		}

		public virtual string TerminationUrl
		{
			// Null becomes empty, so the value read back and the value sent by Save are never
			// null.
			get => settings.TerminationUrl ?? string.Empty;
            set => settings.TerminationUrl = value;
        }
        #endregion Termination



        #region Quota Met / Close


        public API.Settings.QuotaMetOrCloseActions QuotaMetOrCloseAction
		{
			get => settings.QuotaMetOrCloseAction;
            set => settings.QuotaMetOrCloseAction = value;
        }

		public string GetQuotaMetOrCloseMessage(string language, string defaultMessage)
		{
			return GetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.QuotaMetOrCloseMessage, defaultMessage);
		}

		public string GetQuotaMetOrCloseMessage(string language)
		{
			return GetQuotaMetOrCloseMessage(language, ApplicationInformation.ResourceManager.Translate("##Message_DefaultQuotaMetOrCloseMessage##", language));
		}

		public string GetQuotaMetOrCloseMessageWithDefaultLanguage(string language, string defaultLanguage)
		{
			return GetQuotaMetOrCloseMessage(language, ApplicationInformation.ResourceManager.TranslateWithDefaultLanguage("##Message_DefaultQuotaMetOrCloseMessage##", language, defaultLanguage));
		}

		public void SetQuotaMetOrCloseMessage(string language, string value)
		{
			SetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.QuotaMetOrCloseMessage, value);
		}

		public string QuotaMetOrCloseRedirectUrl
		{
			get => settings.QuotaMetOrCloseUrl ?? string.Empty;
            set => settings.QuotaMetOrCloseUrl = value;
        }
        #endregion Quota Met / Close

        #region Survey Reaccess


        public virtual API.Settings.SurveyReaccessActions SurveyReaccessAction
		{
			get => settings.SurveyReaccessAction;
            set => settings.SurveyReaccessAction = value;
        }

		/// <summary>
		/// Passes a null default, so this returns null, not a translated text, when no label is
		/// stored.
		/// </summary>
		public virtual string GetSurveyReaccessMessage(string language)
		{
			return GetSurveyReaccessMessage(language, (string)null);
		}

		public virtual string GetSurveyReaccessMessageWithDefaultLanguage(string language, string defaultLanguage)
		{
			return GetSurveyReaccessMessage(language, Torrira.StateManagement.ApplicationInformation.ResourceManager.TranslateWithDefaultLanguage("##ErrorMessage_SurveyReaccess##", language, defaultLanguage));
		}

		public virtual string GetSurveyReaccessMessage(string language, string defaultMessage)
		{
			return GetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.SurveyReaccessMessage, defaultMessage);
		}

		public void SetSurveyReaccessMessage(string language, string value)
		{
			SetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.SurveyReaccessMessage, value);
		}

		public virtual string SurveyReaccessUrl
		{
			get => settings.SurveyReaccessUrl ?? string.Empty;
            set => settings.SurveyReaccessUrl = value;
        }
        #endregion Survey Reaccess



        #region Invalid Activity


        public virtual API.Settings.TerminationActions InactiveSurveyAction
		{
			get => settings.InactiveSurveyAction;
            set => settings.InactiveSurveyAction = value;
        }

		/// <summary>
		/// As with the reaccess message, a missing label yields null here.
		/// </summary>
		public virtual string GetInactiveSurveyMessage(string language)
		{
			return GetInactiveSurveyMessage(language, (string)null);
		}
		public virtual string GetInactiveSurveyMessageWithDefaultLanguage(string language, string defaultLanguage)
		{
			return GetInactiveSurveyMessage(language, Torrira.StateManagement.ApplicationInformation.ResourceManager.TranslateWithDefaultLanguage("##ErrorMessage_InvalidSurveyAccess##", language, defaultLanguage));
		}
		public virtual string GetInactiveSurveyMessage(string language, string defaultMessage)
		{

			return GetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.InactiveSurveyMessage, defaultMessage);
		}

		public void SetInactiveSurveyMessage(string language, string value)
		{
			SetSettingLabel(language, API.Surveys.Enums.SurveySettingKey.InactiveSurveyMessage, value);
		}

		public virtual string InactiveSurveyUrl
		{
			get => settings.InactiveSurveyUrl ?? string.Empty;
            set => settings.InactiveSurveyUrl = value;
        }
        #endregion Invalid Activity


        #region Privacy

        public API.Settings.SurveyAccessModes SurveyAccessMode
		{
			get => settings.SurveyAccessMode;
            set => settings.SurveyAccessMode = value;
        }

		public string SurveyPassword
		{
			get => settings.SurveyPassword ?? string.Empty;
            set => settings.SurveyPassword = value;
        }

		public string SurveyLoginPageUrl
		{
			get => settings.SurveyLoginPageUrl ?? string.Empty;
            set => settings.SurveyLoginPageUrl = value;
        }

		public bool PreventSurveyIndexing
		{
			get => settings.PreventSurveyIndexing;
            set => settings.PreventSurveyIndexing = value;
        }

		/// <summary>
		/// The start and end dates are not among the stored procedure's parameters. Save persists
		/// them through a separate call.
		/// </summary>
		public DateTime? SurveyStartDate
		{
			get => settings.StartDate;
            set => settings.StartDate = value;
        }
		public DateTime? SurveyEndDate
		{
			get => settings.EndDate;
            set => settings.EndDate = value;
        }
		#endregion Privacy

		#region Operations

		/// <summary>
		/// True exactly when a mask is set. Assigning false clears the mask. Assigning true changes
		/// nothing, so a mask must be set to turn this on.
		/// </summary>
		public bool AutoGeneratePin
		{
			get => (!string.IsNullOrEmpty(AutoGeneratePinMask));
            set
            {
                if (!value)
                {
                    AutoGeneratePinMask = String.Empty;
                }
            }
		}

		public string AutoGeneratePinMask
		{
			get => settings.AutoGeneratePinMask ?? String.Empty;
            set => settings.AutoGeneratePinMask = value;
        }

		public bool EnableLegacyBrowserWarning
		{
			get => settings.EnableLegacyBrowserWarning;
            set => settings.EnableLegacyBrowserWarning = value;
        }

		#endregion


		#region Maintenance Settings

		public int SessionTimeout
		{
			// A null stored value reads as 30; the setter stores whatever value it is given.
			get => settings.SessionTimeout ?? SessionTimeoutDefault;
            set => settings.SessionTimeout = value;
        }

		public int MaxActiveSessions
		{
			// A null stored value reads as 0.
			get => settings.MaxActiveSessions ?? 0;
            set => settings.MaxActiveSessions = value;
        }

		public API.Settings.AllowSaveNContinueOptions AllowSaveNContinue
		{
			get => settings.AllowSaveNContinue;
            set => settings.AllowSaveNContinue = value;
        }

		public bool AutomaticDataCleaning
		{
			get => settings.AutomaticDataCleaning;
            set => settings.AutomaticDataCleaning = value;
        }

		public bool AllowLowerCaseInOpenEnds
		{
			get => settings.AllowLowerCaseInOpenEnds;
            set => settings.AllowLowerCaseInOpenEnds = value;
        }

		public bool IsCompleted
		{
			get => settings.IsCompleted;
            set => settings.IsCompleted = value;
        }

		public bool IsCAPI
		{
			get => settings.IsCAPI;
            set => settings.IsCAPI = value;
        }

		/// <summary>
		/// Null or empty both read as an empty string.
		/// </summary>
		public string CustomSurveyIdentifier
		{
			get
			{
				string customId = settings.CustomSurveyIdentifier;
				if (!string.IsNullOrEmpty(customId))
				{
					return customId;
				}
				return string.Empty;
			}
			set => settings.CustomSurveyIdentifier = value;
        }

		public string CustomDomain
		{
			get => settings.CustomDomain ?? string.Empty;
            set => settings.CustomDomain = value;
        }
		#endregion


		/// <summary>
		/// Set userId to 0 to bypass logging user ids
		/// </summary>
		public void Save(int userId, bool usePublicContent = false)
		{
			// Public content goes to its own connection string; otherwise the connection is
			// created for this object's ClientId.
			using (var conn = usePublicContent ? new SqlConnection(DataContext.Config.EvsanoPublicContentDBConnectionString) : DataContext.Config.CreateNewConnection(this.ClientId))
			using (var cmd = new SqlCommand("VX_sp_SetProjectAttributes", conn))
			{
				conn.Open();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				// Values are read through the properties, so the null-to-empty and null-to-default
				// rules above apply to what is sent.
				cmd.Parameters.AddRange(new SqlParameter[]
				{
					new SqlParameter("@iProjectId", SurveyId),
					new SqlParameter("@iUserId", userId),

					new SqlParameter("@InputRequired", this.InputRequired),
					new SqlParameter("@AllowBackwardJumps", this.AllowBackwardJumps),

					new SqlParameter("@TerminationAction", this.TerminationAction),
					new SqlParameter("@TerminationUrl", this.TerminationUrl),

					new SqlParameter("@QuotaMetOrCloseAction", this.QuotaMetOrCloseAction),
					new SqlParameter("@QuotaMetOrCloseUrl", this.QuotaMetOrCloseRedirectUrl),

					new SqlParameter("@InactiveSurveyAction", this.InactiveSurveyAction),
					new SqlParameter("@InactiveSurveyUrl", this.InactiveSurveyUrl),

					new SqlParameter("@SurveyReaccessAction", this.SurveyReaccessAction),
					new SqlParameter("@SurveyReaccessUrl", this.SurveyReaccessUrl),

					new SqlParameter("@SurveyAccessMode", this.SurveyAccessMode),
					new SqlParameter("@SurveyPassword", this.SurveyPassword),
					new SqlParameter("@SurveyLoginPageUrl", this.SurveyLoginPageUrl),
					new SqlParameter("@PreventSurveyIndexing", this.PreventSurveyIndexing),

					new SqlParameter("@SessionTimeout", this.SessionTimeout),

					new SqlParameter("@MaxActiveSessions", this.MaxActiveSessions),

					#region Operations
					new SqlParameter("@AllowSaveNContinue", this.AllowSaveNContinue),
					new SqlParameter("@AutomaticDataCleaning", this.AutomaticDataCleaning),
					new SqlParameter("@AllowLowerCaseInOpenEnds", this.AllowLowerCaseInOpenEnds),
					new SqlParameter("@AutoGeneratePinMask", this.AutoGeneratePinMask),
					new SqlParameter("@CustomSurveyIdentifier", this.CustomSurveyIdentifier),
					new SqlParameter("@CustomDomain", this.CustomDomain),
					#endregion Operations

					new SqlParameter("@IsCAPI", this.IsCAPI),
					#region internal settings
					new SqlParameter("@EnableLegacyBrowserWarning", this.EnableLegacyBrowserWarning),

					#endregion internal settings
				});

				cmd.ExecuteNonQuery();

                // Labels are written only to the client database, on the same connection while it
                // is still open inside the using block.
                if (!usePublicContent)
                {
                    SaveSettingLabels(conn);
                }
            }
			// Runs after the connection is disposed and goes through the current data context, not
			// the connection used above.
			if (!usePublicContent) { DataContext.Current.Survey.UpdateProjectStartEndDates(this.SurveyId, this.SurveyStartDate, this.SurveyEndDate); }
		}



		/// <summary>
		/// Save the setting labels, one translated text per language and setting.
		/// </summary>
		private void SaveSettingLabels(SqlConnection conn)
		{
			// Makes one stored-procedure call for each language and key pair; two languages with
			// three labels each make six calls. Each text is stored against this survey id, the
			// object type "Survey" and the key's enum name.
			Logger.Trace("SaveSettingLabels");

			foreach (string language in settings.SettingLabelsPerLanguage.Keys)
			{
				foreach (API.Surveys.Enums.SurveySettingKey key in settings.SettingLabelsPerLanguage[language].Keys)
				{
					using (var cmd = new SqlCommand("Vx_sp_SetTranslatedText", conn))
					{
						// The connection is opened here only when it is not already open.
						if (conn.State != System.Data.ConnectionState.Open)
							conn.Open();
						cmd.CommandType = System.Data.CommandType.StoredProcedure;
						cmd.Parameters.Add(new SqlParameter("@iObjectId", this.SurveyId));
						cmd.Parameters.Add(new SqlParameter("@vcObjectType", "Survey"));
						cmd.Parameters.Add(new SqlParameter("@vcObjectProperty", key.ToString()));
						cmd.Parameters.Add(new SqlParameter("@vcLanguage", language));
						cmd.Parameters.Add(new SqlParameter("@nvcTextValue", this.settings.SettingLabelsPerLanguage[language][key]));
						cmd.ExecuteNonQuery();
					}
				}
			}
		}




		/// <summary>
		/// Copies all settings from a different ProjectSettings object.
		/// Survey Id not updated
		/// </summary>
		/// <param name="source">Object to copy settings from</param>
		public void CopySettings(ProjectSettings source)
		{
			// Reflection picks up every public instance property that has a setter, including
			// AutoGeneratePin and the DTO-backed settings. The values are written into this
			// object's DTO.
			var properties = typeof(ProjectSettings).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);

			foreach (var property in properties)
				if (property.CanWrite)
					if (property.Name != "SurveyId")
						property.SetValue(this, property.GetValue(source));

			// Labels are merged, not replaced: source labels overwrite matching ones, and labels
			// only this object has are kept.
			foreach (string language in source.settings.SettingLabelsPerLanguage.Keys)
			{
				foreach (API.Surveys.Enums.SurveySettingKey key in source.settings.SettingLabelsPerLanguage[language].Keys)
				{
					SetSettingLabel(language, key, source.settings.SettingLabelsPerLanguage[language][key]);
				}
			}
		}
	}
}
