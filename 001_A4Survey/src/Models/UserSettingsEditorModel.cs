/*
 * Backs the user settings editor, for both creating users (Id 0) and editing them, including the
 * user's own profile. One constructor fills it from a User with its UserLogin, and another from a
 * multi-mode UserDTO. Drop-down lists come from InitializeGlobalizationLists and
 * InitializeMonitoringModules, and the monitoring call depends on HasCommandCenter and
 * CanModifyPermissions already being set. Validate adds cross-field rules on top of the data
 * annotations, reading the session, application config and stored user and client data.
 */
using Evsano.API.Client.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.MultiMode;
using Evsano.API.Responses;
using Evsano.Data;
using A4Survey.Helpers;
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.Framework.Configuration;
using Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.ClientDatabase;
using Evsano.API.Enums.Client;
using Evsano.API.Library;
using Torrira.Util;
using Evsano.API.Exceptions;
using Evsano.API.Projects.DTO;
using System.Data;
using Evsano.API.Entities;
using Evsano.Framework;

namespace A4Survey.Models
{
	public class UserSettingsEditorModel : IValidatableObject
	{
		[Display(Name = "UserId", ResourceType = typeof(Labels))]
		public int Id { get; set; }

		[Display(Name = "UserName", ResourceType = typeof(Labels))]
		public string Username { get; set; }

		[DataType(DataType.EmailAddress)]
		[Display(Name = "Email", ResourceType = typeof(Labels))]
		public string Email { get; set; }

		[DataType(DataType.Text)]
		[Display(Name = "FirstName", ResourceType = typeof(Labels))]
		public string FirstName { get; set; }

		[DataType(DataType.Text)]
		[Display(Name = "LastName", ResourceType = typeof(Labels))]
		public string LastName { get; set; }

		[DataType(DataType.Text)]
		[Display(Name = "Title", ResourceType = typeof(Labels))]
		public string Title { get; set; }

		[DataType(DataType.MultilineText)]
		[Display(Name = "Description", ResourceType = typeof(Labels))]
		public string Description { get; set; }

		[DataType(DataType.Text)]
		[Display(Name = "RemoteAgentPhoneNumber", ResourceType = typeof(Labels))]
		public string RemoteAgentPhoneNumber { get; set; }

		[DataType(DataType.Text)]
		[Display(Name = "DefaultAudioMonitoringProject", ResourceType = typeof(Labels))]
		public string DefaultAudioMonitoringProject { get; set; }

		/// <summary>
		/// Built by the entity constructor as each group name followed by "\n\r".
		/// </summary>
		[Display(Name = "UserGroups", ResourceType = typeof(Labels))]
		public string Groups { get; set; }

		/// <summary>
		/// Comma-separated group ids in UserGroups order, for example "3,7", or an empty string
		/// when the user has no groups.
		/// </summary>
		public string GroupIds { get; set; }

		public bool GroupsChanged { get; set; }

		[Required]
		[Display(Name = "Language", ResourceType = typeof(Labels))]
		public string Language { get; set; }

		[Required]
		[Display(Name = "TimeZone", ResourceType = typeof(Labels))]
		public string TimeZone { get; set; }

		/// <summary>
		/// Only an existing user named "administrator" (in any case) under command center mode is
		/// locked. For example, Id 5 with "Administrator" and HasCommandCenter true gives false,
		/// while Id 0 always gives true.
		/// </summary>
		public bool CanEditUserName
		{
			get
			{
				return Id == 0 || !HasCommandCenter || string.IsNullOrEmpty(Username) || !Username.Equals("administrator", StringComparison.OrdinalIgnoreCase);
			}
		}

		/// <summary>
		/// Required only when an existing user edits their own account and the session's command
		/// center user is absent or not a system administrator.
		/// </summary>
		public bool RequireCurrentPasswordForPasswordChange
		{
			get
			{
				return Id > 0
					&& Id == Context.Current.Session.User.Id
					&& (Context.Current.Session.CommandCenterUser == null || !Context.Current.Session.CommandCenterUser.IsSysAdmin);
			}
		}

		[DataType(DataType.Password)]
		[Display(Name = "CurrentPassword", ResourceType = typeof(Labels))]
		public string CurrentPassword { get; set; }

		[DataType(DataType.Password)]
		[Display(Name = "Password", ResourceType = typeof(Labels))]
		public string Password { get; set; }

		[Display(Name = "MustChangePassword", ResourceType = typeof(Labels))]
		public bool MustChangePassword { get; set; }
		[Display(Name = "PasswordNeverExpires", ResourceType = typeof(Labels))]
		public bool PasswordNeverExpires { get; set; }

		/// <summary>
		/// Mismatch with Password reports the PasswordConfirmationDoNotMatch resource message.
		/// </summary>
		[DataType(DataType.Password)]
		[Display(Name = "ConfirmPassword", ResourceType = typeof(Labels))]
		[System.ComponentModel.DataAnnotations.Compare("Password", ErrorMessageResourceType = typeof(ErrorMessages), ErrorMessageResourceName = "PasswordConfirmationDoNotMatch")]
		public string PasswordConfirmation { get; set; }

		public bool DisplayUseADAuthentication { get; set; }

		/// <summary>
		/// In Validate, null counts the same as false: password checks still run.
		/// </summary>
		public bool? UseADAuthentication { get; set; }

		public bool Active { get; set; }
		[Display(Name = "Locked", ResourceType = typeof(Labels))]
		public bool Locked { get; set; }

		[Display(Name = "LastConnectionDate", ResourceType = typeof(Labels))]
		public DateTime? LastLoginDate { get; set; }

		[Display(Name = "APIAccessKey", ResourceType = typeof(Labels))]
		public string APIAccessKey { get; set; }
		[Display(Name = "APIAccessKeyLastModificationDate", ResourceType = typeof(Labels))]
		public DateTime? APIAccessKeyLastModificationDate { get; set; }

		public bool DisplayPasswordSettings { get; set; }
		public bool IsSystemUser { get; set; }
		public bool ProfileDisplayMode { get; set; }
		public bool HasCommandCenter { get; set; }
		public bool CanModify { get; set; }
		public bool CanModifyPermissions { get; set; }

		public bool DisplayMarketSight { get; set; }
		public bool? MarketSightActive { get; set; }
		public DateTime CreationDate { get; set; }
		public string CreatedBy { get; set; }
		public DateTime? LastModificationDate { get; set; }
		public string LastModificationBy { get; set; }

		public UserSettingsEditorModel()
		{
			this.InitializeGlobalizationLists();
			if (this.HasCommandCenter)
			{   ///If it's Client Editor Mode, no need to populate module dropdown
				this.InitializeMonitoringModules();
			}

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="UserSettingsEditorModel"/> class.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="userLogin">The User login.</param>
		/// <param name="userAPIAccessKey">The User API access key.</param>
		/// <param name="userAPIAcessKeyLastModif">The User API acess key last modification date.</param>
		/// <param name="createdBy">Creator of this user</param>
		/// <param name="lastModifiedBy">Modifier of this user</param>
		/// <param name="language">currentLanguage</param>
		/// <param name="profileDisplayMode">Profile Display Mode</param>
		public UserSettingsEditorModel(User user, UserLogin userLogin, string userAPIAccessKey, DateTime? userAPIAcessKeyLastModif, string createdBy, string lastModifiedBy, string language, bool profileDisplayMode)
		{
			Id = user.Id;
			Username = user.UserName;
			Email = user.Email;
			FirstName = user.FirstName;
			LastName = user.LastName;
			Title = user.Title;
			Description = user.Description;
			Language = user.Language;
			TimeZone = user.TimeZoneName;
			Active = user.Active;
			Locked = userLogin.Locked;
			LastLoginDate = user.LastLoginTime;
			APIAccessKey = userAPIAccessKey;
			APIAccessKeyLastModificationDate = userAPIAcessKeyLastModif;
			IsSystemUser = user.IsSystemUser;
			MustChangePassword = userLogin.MustChangePassword;
			PasswordNeverExpires = userLogin.PasswordNeverExpires;
			CreationDate = user.CreationDate;
			CreatedBy = createdBy;
			LastModificationDate = user.LastModificationDate;
			LastModificationBy = lastModifiedBy;

			// Stored dates are treated as UTC and shifted to the user's zone. For example, 12:00
			// UTC becomes 14:00 in a UTC+2 zone. FindSystemTimeZoneById throws for an id unknown
			// to the system.
			if (!string.IsNullOrEmpty(user.TimeZoneName))
			{
				TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName);
				if (tzi != null)
				{
					CreationDate = TimeZoneInfo.ConvertTimeFromUtc(user.CreationDate, tzi);
					if (user.LastLoginTime.HasValue)
					{
						LastLoginDate = TimeZoneInfo.ConvertTimeFromUtc(user.LastLoginTime.Value, tzi);
					}

					if (user.LastModificationDate.HasValue)
					{
						LastModificationDate = TimeZoneInfo.ConvertTimeFromUtc(user.LastModificationDate.Value, tzi);
					}
				}
			}

			HasCommandCenter = Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive);
			// Permission comes from the multi-mode feature check in command center mode, and from
			// the client database permission otherwise.
			CanModifyPermissions = HasCommandCenter ? MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_USM) : DataContext.Current.Security.HasPermission(Features.ModifyUsersAndGroups, Context.Current.Session.User.Id);

            // This must follow the CanModifyPermissions assignment, because
            // InitializeMonitoringModules reads that flag.
            if (HasCommandCenter)
            {///Data not relevant in Editor mode
                RemoteAgentPhoneNumber = user.RemoteAgentPhoneNumber;
                DefaultAudioMonitoringProject = user.DefaultAudioMonitoringProject.HasValue ? user.DefaultAudioMonitoringProject.Value.ToString() : string.Empty;
                this.InitializeMonitoringModules();
            }

			ProfileDisplayMode = profileDisplayMode;
			this.InitializeGlobalizationLists();
			var groupIds = new List<int>();
			// user.UserGroups must be non-null, since it is enumerated directly.
			foreach (var ug in user.UserGroups)
			{
				Groups += ug.Name + "\n\r";
				groupIds.Add(ug.Id);
			}
			GroupIds = string.Join(",", groupIds);

			// The login's client is preferred, with a system lookup of the current client as
			// fallback. Password settings show only when a client is found and it has password
			// policies.
			var client = userLogin?.Client != null ? userLogin.Client : DataContext.System.GetClient(DataContext.Current.ClientId, true);
			DisplayPasswordSettings = client != null && client.HasPasswordPolicies;
		}
		/// <summary>
		/// Fills only profile fields from the multi-mode DTO. Login, dates, permission flags and
		/// monitoring modules keep their defaults.
		/// </summary>
		public UserSettingsEditorModel(Evsano.API.MultiMode.DTO.UserDTO user, string language)
		{
			Id = user.Id;
			Username = user.UserName;
			Email = user.Email;
			FirstName = user.Firstname;
			LastName = user.Lastname;
			Title = user.Title;
			Description = user.Description;
			Language = user.Language;
			TimeZone = user.TimeZoneName;
			Active = user.Active;

			if (!string.IsNullOrEmpty(user.TimeZoneName))
			{
				TimeZoneInfo tzi = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName);
			}

			this.InitializeGlobalizationLists();
		}

		/// <summary>
		/// Initializes the globalization lists.
		/// </summary>
		public void InitializeGlobalizationLists()
		{
			// Each language label is read from the resource key "Name_" plus the code, for example
			// "Name_fr". Both lists are deferred projections, re-run on every enumeration.
			SupportedUILanguages = DataContext.System.GetSupportedUILanguages()
				.Select(language => new SelectListItem { Text = Languages.ResourceManager.GetString("Name_" + language.LanguageCode), Value = language.LanguageCode });

			// Each row of the time-zone table must have string columns TimeZoneLabel and Id.
			SupportedUITimeZones = DataContext.System.GetTimeZones().AsEnumerable().Select(row => new SelectListItem
			{
				Text = row.Field<string>("TimeZoneLabel"),
				Value = row.Field<string>("Id")
			});
		}

		/// <summary>
		/// Initialize Monitoring Modules
		/// </summary>
		public void InitializeMonitoringModules()
		{
			// The list starts empty and stays empty unless both flags are true. Any exception
			// while loading modules also leaves it empty.
			this.MonitoringModules = Enumerable.Empty<SelectListItem>();
			if (this.HasCommandCenter && this.CanModifyPermissions)
			{
				try
				{
					this.MonitoringModules = MultiModeContext.Current.Settings
						.GetSystemModules(((int)Evsano.API.Projects.ProntoModuleType.Monitoring))
						.Select(m => new SelectListItem
						{
							Text = m.Name,
							Value = m.Id.ToString()
						});
				}
				catch (Exception)
				{
				}
			}
		}

		public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			// Email is required only in SaaS mode without command center. Username is required in
			// exactly the opposite cases, so exactly one of these two rules applies.
			if (string.IsNullOrWhiteSpace(Email) && !Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive) && ConfigManager.ApplicationConfig.IsSaaS)
			{
				yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "Email" });
			}

			if (string.IsNullOrWhiteSpace(Username) && (Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive) || !ConfigManager.ApplicationConfig.IsSaaS))
			{
				yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "Username" });
			}
			// The session's client must exist, because HasPasswordPolicies is read on it below.
			var client = DataContext.System.GetClient(Context.Current.Session.ClientId, true);
			// Password rules run only when a password was posted and AD authentication is not in
			// effect: hidden, unset or false.
			if (this.Password != null && ((!this.DisplayUseADAuthentication || !this.UseADAuthentication.HasValue || !this.UseADAuthentication.Value)))
			{
				var userLogin = DataContext.System.GetUser(Context.Current.Session.ClientId, Id);

				if (this.RequireCurrentPasswordForPasswordChange)
				{
					// The decrypted stored password is compared with CurrentPassword, and an empty
					// current password never matches a non-empty stored one.
					if (Encrypter.Decrypt(userLogin.Password) != (this.CurrentPassword ?? string.Empty))
					{
						yield return new ValidationResult(ErrorMessages.CurrentPasswordDoNotMatch, new[] { "CurrentPassword" });
					}
				}

				 if (client.HasPasswordPolicies)
				{
					// Username falls back to Email when it is null, so formatting checks still get
					// a name.
					this.Password = this.Password ?? string.Empty;
					var username = this.Username ?? this.Email;

					List<string> errors = new List<string>();
					// Users editing their own account get the full policy check against their
					// login record. Anyone else gets formatting checks only.
					if (this.Id > 0 && Context.Current.Session.User.Id == userLogin.Id)
					{
						errors.AddRange(DataContext.System.GetAllPasswordPoliciesValidationErrors(client, userLogin, this.Password));
					}
					else
					{
						errors.AddRange(DataContext.System.GetPasswordFormattingErrorMessages(client, username, this.Password));
					}

					// Each policy message becomes a separate result on Password. Because Validate
					// is an iterator, these checks run only as the caller enumerates the results.
					foreach (string error in errors)
						yield return new ValidationResult(error, new[] { "Password" });
				}
			}

			// The duplicate-name check applies only to new users. An existing user with the same
			// name yields UsernameAlreadyExist.
			if (Id == 0 && !string.IsNullOrEmpty(Username))
			{
				UserDTO user = DataContext.Current.User.GetUser(Username);
				if (user != null && user.Id != Id)
				{
					yield return new ValidationResult(ErrorMessages.UsernameAlreadyExist, new[] { "UserName" });
				}
			}

			// When MarketSightActive is true, email, first name and last name are all required.
			// When it is null or false, none of them are.
			if (MarketSightActive.HasValue)
			{
				if (MarketSightActive.Value)
				{
					if (string.IsNullOrWhiteSpace(Email))
						yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "Email" });
					if (string.IsNullOrWhiteSpace(FirstName))
						yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "FirstName" });
					if (string.IsNullOrWhiteSpace(LastName))
						yield return new ValidationResult(ErrorMessages.RequiredField, new[] { "LastName" });
				}
			}
		}
		/// <summary>
		/// SupportedUILanguages and SupportedUITimeZones are set by InitializeGlobalizationLists,
		/// and MonitoringModules by InitializeMonitoringModules; each stays null until its method
		/// runs.
		/// </summary>
		public IEnumerable<SelectListItem> SupportedUILanguages { get; set; }
		public IEnumerable<SelectListItem> SupportedUITimeZones { get; set; }
		public IEnumerable<SelectListItem> MonitoringModules { get; set; }
	}
}
