/*
 * Serves client-level lookups from the client's A4S database through the injected cache manager.
 * Each lookup hands RetrieveOrGenerateCacheResult a key and the loader that builds the value from
 * the database. Survey providers are keyed by each id in a provider's newline-separated
 * ProviderIdList, trimmed and upper-cased, so one provider can sit under several keys. An id
 * claimed twice aborts the whole load with DuplicateSampleProviderId. Default error messages are
 * cached per language, with the bare language string as the cache key.
 */
using Evsano.API.Client.DTO;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Data.CacheManager;
using static Evsano.Data.DataContext;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace Torrira.SurveyEngine.DAL
{
    public class SqlClientDataSource : BaseSQLDataSource, IClientDataSource
    {
        /// <summary>
        /// Cache key for the provider dictionary; error-message entries in the same cache manager
        /// are keyed by the language string.
        /// </summary>
        private const string SurveyProviderCacheKey = "provider";

        private readonly ICacheManager cacheManager;

        public SqlClientDataSource(int clientId, ICacheManager cacheManager)
        {
            SetConnectionString(Config.GetClientDBConnectionString(clientId, AcuityDbTypes.A4S));
            this.cacheManager = cacheManager;
        }

        public IReadOnlyDictionary<string, SurveyProviderDTO> GetSurveyProviders()
        {
            return cacheManager.RetrieveOrGenerateCacheResult(SurveyProviderCacheKey, LoadSurveyProviders);
        }

        /// <summary>
        /// Builds the dictionary from every row of VSE_sp_GetSurveyProviders; the key argument is
        /// not used.
        /// </summary>
        private IReadOnlyDictionary<string, SurveyProviderDTO> LoadSurveyProviders(string key)
        {
            Dictionary<string, SurveyProviderDTO> result = new Dictionary<string, SurveyProviderDTO>();
            using (SqlConnection conn = GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetSurveyProviders", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    using (SqlDataReader reader = CommandExecutor.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            SurveyProviderDTO surveyProvider = new SurveyProviderDTO()
                            {
                                Id = reader.GetInt32(0),
                                Name = reader.GetString(1),
                                ProviderIdList = reader.GetString(2),
                                CompletedURL = reader.GetString(3),
                                ScreenedOutURL = reader.GetString(4),
                                OutOfQuotaURL = reader.GetString(5)
                            };

                            // Example: a ProviderIdList of ' ab \r\n\r\nCd' yields the keys AB and
                            // CD for the same DTO. Trim strips the '\r' left by the split, and
                            // blank lines are dropped by the filter.
                            string[] providersIds = surveyProvider.ProviderIdList.Split('\n');
                            foreach (var providerId in providersIds
                                .Select(p => p.Trim().ToUpper())
                                .Where(p => !string.IsNullOrEmpty(p)))
                            {
                                // Dictionary.Add throws ArgumentException on a repeated key,
                                // including one id listed twice by the same provider or ab and AB
                                // after upper-casing. It is rethrown as DuplicateSampleProviderId
                                // naming the id, with the original as the inner exception.
                                try
                                {
                                    result.Add(providerId, surveyProvider);
                                }
                                catch (ArgumentException e)
                                {
                                    throw new DuplicateSampleProviderId(providerId, e);
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        public ErrorMessageCollection GetDefaultErrorMessages(string language)
        {
            return cacheManager.RetrieveOrGenerateCacheResult(language, LoadDefaultErrorMessages);
        }

        /// <summary>
        /// Each row maps column 0, cast to MessageCodeType, to its message text for the given
        /// language.
        /// </summary>
        private ErrorMessageCollection LoadDefaultErrorMessages(string language)
        {
            ErrorMessageCollection errorMessages = new ErrorMessageCollection();

            using (SqlConnection conn = GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetDefaultErrorMessages", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("@language", language));

                    conn.Open();
                    using (SqlDataReader reader = CommandExecutor.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            errorMessages.Add((Evsano.API.Enums.MessageCodeType)reader.GetInt32(0), reader.GetString(1));
                        }
                    }
                }
            }

            return errorMessages;
        }
    }
}
