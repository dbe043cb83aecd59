/*
 * Stores and reads per-user page configurations and client-wide key/value settings through the
 * injected unit of work. Page configurations are matched by user, survey, type and an optional
 * key, and their Settings text is either written as given or read back as JSON or through
 * TorriraSerializer. Client setting reads go through ApplicationCache under a key scoped by
 * ClientId. On a cache miss they read the database, converting and caching the result. Every
 * writer saves changes first and then invalidates the matching cache entry, so the next read
 * reloads the new value.
 */
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Framework.StateManagement;
using Evsano.Model.ClientDatabase;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evsano.Data.Facades
{
    using Evsano.Model.Client;

    public class ConfigurationFacade : DataContextFacade
    {
        IUnitOfWork UnitOfWork { get; set; }

        public ConfigurationFacade(DataContext context, IUnitOfWork unitOfWork) : base(context)
        {
            this.UnitOfWork = unitOfWork;
        }

        /// <summary>
        /// Upsert keyed by the same lookup as GetUserPageConfiguration. With a null key, that
        /// lookup matches any Key for the user, survey and type, so an existing keyed row is
        /// updated instead of a new row being created.
        /// </summary>
        public void CreateOrUpdateConfiguration(UserPageConfigurationType configType, int userId, int surveyId, int? key, string settings)
        {
            UserPageConfiguration config = GetUserPageConfiguration(userId, surveyId, configType, key);
            if (config == null)
            {
                this.CreateUserPageConfiguration(configType, userId, surveyId, key, settings);
            }
            else
            {
                this.UpdateUserPageConfiguration(config, settings);
            }
        }

        /// <summary>
        /// The Id check after SaveChanges relies on the store assigning the Id on save. An Id still
        /// at 0 raises UserPageConfigurationException.
        /// </summary>
        public virtual UserPageConfiguration CreateUserPageConfiguration(UserPageConfigurationType configType, int userId, int surveyId, int? key, string settings)
        {
            var newConfig = new UserPageConfiguration()
            {
                UserId = userId,
                SurveyId = surveyId,
                Type = (byte)configType,
                Settings = settings,
                Key = key
            };

            UnitOfWork.UserPageConfigurations.Add(newConfig);
            UnitOfWork.SaveChanges();

            if (newConfig == null || newConfig.Id == 0)
            {
                throw new UserPageConfigurationException();
            }

            return newConfig;
        }

        public void UpdateUserPageConfiguration(int id, int userId, int surveyId, string settings)
        {
            // Matching on user and survey as well as id means a row owned by another user yields
            // null. The overload below then throws.
            UserPageConfiguration config = UnitOfWork.UserPageConfigurations.FirstOrDefault(x => x.Id == id && x.UserId == userId && x.SurveyId == surveyId);
            this.UpdateUserPageConfiguration(config, settings);
        }

        /// <summary>
        /// Only Settings changes. A null config throws UserPageConfigurationException rather than
        /// creating a row.
        /// </summary>
        public void UpdateUserPageConfiguration(UserPageConfiguration config, string settings)
        {
            if (config != null)
            {
                config.Settings = settings;

                UnitOfWork.SaveChanges();
            }
            else
                throw new UserPageConfigurationException();
        }

        public IEnumerable<UserPageConfiguration> GetUserPageConfigurations(int userId, UserPageConfigurationType configType)
        {
            // ToArray runs the query now, so the caller gets a materialized result.
            return UnitOfWork.UserPageConfigurations.Where(x => x.UserId == userId && x.Type == (byte)configType).ToArray();
        }

        public UserPageConfiguration GetUserPageConfiguration(int userId, int surveyId, UserPageConfigurationType configType, int? key = null)
        {
            return UnitOfWork.UserPageConfigurations.FirstOrDefault(x => x.UserId == userId
                    && x.SurveyId == surveyId
                    && (key == null || x.Key == key)
                    && x.Type == (byte)configType);
        }

        public T GetUserPageConfiguration<T>(int userId, int surveyId, UserPageConfigurationType configType, int? key = null)
        {
            var config = GetUserPageConfiguration(userId, surveyId, configType, key);
            // Null, empty or whitespace-only Settings skip parsing and return default(T).
            if (config != null && !string.IsNullOrWhiteSpace(config.Settings))
            {
                try
                {
                    return JsonConvert.DeserializeObject<T>(config.Settings);
                }
                catch (Exception ex)
                {
                    Torrira.Diagnostic.Logger.Error(ex, $"Invalid JSON: {config.Settings}");
                    return default(T);
                }
            }
            return default(T);
        }

        public PanelUserConfiguration LoadPanelUserConfiguration(int userId)
        {
            // Panel configuration is stored under survey 0 with no key. When it is absent or
            // empty, PanelId 0 is returned.
            var config = this.GetUserPageConfiguration(userId, 0, UserPageConfigurationType.Panel);
            return (config != null && !string.IsNullOrEmpty(config.Settings)) ? (PanelUserConfiguration)TorriraSerializer.Deserialize<PanelUserConfiguration>(config.Settings) : new PanelUserConfiguration { PanelId = 0 };
        }

        public void SavePanelUserConfiguration(int panelId, int userId)
        {
            // PanelId 0 is never saved, which keeps 0 as the value Load returns when nothing is
            // stored.
            if (panelId != 0)
            {
                this.CreateOrUpdateConfiguration(UserPageConfigurationType.Panel, userId, 0, null, TorriraSerializer.Serialize<PanelUserConfiguration>(new PanelUserConfiguration { PanelId = panelId }));
            }
        }

        public T GetClientSetting<T>(string key)
        {
            return GetClientSetting<T>(key, default(T));
        }

        public T GetClientSetting<T>(string key, T defaultValue)
        {
            var cacheKey = GetClientSettingCacheKey(key);
            var cacheValue = ApplicationCache.GetValue(cacheKey);
            T result;
            if (cacheValue == null)
            {
                var clientSetting = UnitOfWork.ClientSettings.FirstOrDefault(x => x.Key == key);
                string valueStr;
                if (clientSetting != null)
                {
                    valueStr = clientSetting.Value;
                }
                else
                {
                    // When the database has no row, application config is consulted, with
                    // defaultValue converted to text as its fallback.
                    valueStr = ConfigManager.ApplicationConfig.GetString(key, Convert.ToString(defaultValue));
                }
                var type = typeof(T);
                if (type.IsEnum)
                {
                    // For enums, blank text yields defaultValue and anything else goes through
                    // Enum.Parse, e.g. "Two" becomes T.Two. An unknown name throws.
                    result = string.IsNullOrWhiteSpace(valueStr) ? defaultValue : (T)Enum.Parse(type, valueStr);
                }
                else
                {
                    // Converts the text to T, e.g. "30" with T int gives 30. Text that cannot be
                    // converted throws.
                    result = (T)Convert.ChangeType(valueStr, type);
                }

                // The converted value stays cached until SetClientSetting or UpdateClientSettings
                // invalidates this key.
                ApplicationCache.SetValue(cacheKey, result);
            }
            else
            {
                result = (T)cacheValue;
            }

            return result;
        }

        public T GetExclusiveClientSetting<T>(string key)
        {
            return GetExclusiveClientSetting<T>(key, default(T));
        }

        /// <summary>
        /// Differs from GetClientSetting in that it ignores application config and has no enum
        /// parsing. A missing row yields defaultValue, which is cached too. Both methods share one
        /// cache key, so a value cached by either is returned by the other.
        /// </summary>
        public T GetExclusiveClientSetting<T>(string key, T defaultValue)
        {
            var cacheKey = GetClientSettingCacheKey(key);
            var cacheValue = ApplicationCache.GetValue(cacheKey);
            T result;
            if (cacheValue == null)
            {
                var clientSetting = UnitOfWork.ClientSettings.FirstOrDefault(x => x.Key == key);
                if (clientSetting != null)
                {
                    result = (T)Convert.ChangeType(clientSetting.Value, typeof(T));
                }
                else
                {
                    result = defaultValue;
                }

                ApplicationCache.SetValue(cacheKey, result);
            }
            else
            {
                result = (T)cacheValue;
            }

            return result;
        }

        public void SetClientSetting<T>(string key, T value)
        {
            var clientSetting = UnitOfWork.ClientSettings.FirstOrDefault(x => x.Key == key);
            if (clientSetting == null)
            {
                clientSetting = new ClientSetting { Key = key };
                UnitOfWork.ClientSettings.Add(clientSetting);
            }
            // Stored as text via Convert.ToString. The readers convert it back to T.
            clientSetting.Value = Convert.ToString(value);

            UnitOfWork.SaveChanges();

            // Invalidated only after the save, so a reload cannot pick up the old database value.
            ApplicationCache.Invalidate(GetClientSettingCacheKey(key));
        }

        public IEnumerable<API.DTO.Client.ClientSettingDTO> GetClientSettings()
        {
            return UnitOfWork.ClientSettings.Select(x => new API.DTO.Client.ClientSettingDTO
            {
                Id = x.Id,
                Key = x.Key,
                Value = x.Value
            }).ToList();
        }

        public void UpdateClientSettings(IEnumerable<API.DTO.Client.ClientSettingDTO> settingsDTO)
        {
            // Only settings whose Id already exists are changed, and unknown Ids are skipped
            // without error. All changes are written by the single SaveChanges after the loop.
            foreach (var setting in settingsDTO)
            {
                var clientSetting = UnitOfWork.ClientSettings.FirstOrDefault(x => x.Id == setting.Id);
                if (clientSetting != null)
                {
                    clientSetting.Value = setting.Value;
                    var cacheKey = GetClientSettingCacheKey(clientSetting.Key);
                    ApplicationCache.Invalidate(cacheKey);
                }
            }
            UnitOfWork.SaveChanges();
        }

        private string GetClientSettingCacheKey(string key)
        {
            // Including ClientId keeps the cache entries of different clients apart for the same
            // setting key.
            return $"ClientSetting_{ClientId}_{key}";
        }
    }
}
