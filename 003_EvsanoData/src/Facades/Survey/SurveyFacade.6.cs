/*
 * Reads and writes per-client survey data: custom property values, user-group assignments, status,
 * folder path, and offline contacts, users and surveys. Some methods query UnitOfWork entity sets
 * with LINQ. Others open their own SqlConnection and call stored procedures, reading result
 * columns by position, so column order in those procedures matters. ClientId picks the client
 * database for those connections and is recorded in change logs. GetOfflineUserSurveys uses both
 * paths: it loads surveys by procedure, then fills each one in through Context's questionnaire,
 * survey and configuration services.
 */
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Message.DTO;
using Evsano.API.Survey;
using Evsano.Model;
using Evsano.Model.Client;
using Evsano.Model.SurveyData;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using Parameter = System.Data.SqlClient.SqlParameter;

namespace Evsano.Data.Facades.Survey
{
    using API.Enums;

    public partial class SurveyFacade : DataContextFacade
    {
        /// <summary>
        /// Left join of every definition to this survey's rows: the composite key pairs each
        /// definition Id with the given id, so a definition with no row still yields a result. When
        /// there is no row, or the stored value is null, Value falls back to DefaultValue, so a
        /// definition defaulting to "EU" with no row gives "EU". The query is not materialized here
        /// and runs when the caller enumerates it.
        /// </summary>
        public IEnumerable<SurveyPropertyDTO> GetSurveyCustomProperties(int id)
            => UnitOfWork.SurveyCustomPropertyDefinitions
                .GroupJoin(UnitOfWork.SurveyCustomProperties, def => new { DId = def.Id, SId = id }, surveyProperty => new { DId = surveyProperty.SurveyCustomPropertyDefinitionId, SId = surveyProperty.SurveyId }, (def, sp) => new { def, sp }).SelectMany(r => r.sp.DefaultIfEmpty(), (t, surveyProperty) => new SurveyPropertyDTO
                {
                    PropertyDefinitionId = t.def.Id,
                    Name = t.def.Name,
                    Value = surveyProperty.Value ?? t.def.DefaultValue
                });

        /// <summary>
        /// Saves a batch of property values for one survey, creating rows that are missing and
        /// logging each value that changes. Incoming properties that match no definition are
        /// skipped without error.
        /// </summary>
        public void AddOrUpdateSurveyCustomPropertyDefinitionsByName(int surveyId, IEnumerable<SurveyPropertyDTO> surveyProperties, int userId)
        {
            foreach (var property in surveyProperties)
            {
                // A positive PropertyDefinitionId is looked up by Id; zero or negative falls back
                // to a case-insensitive name match.
                var customPropertyDefinition = property.PropertyDefinitionId > 0 ? UnitOfWork.SurveyCustomPropertyDefinitions.FirstOrDefault(def => def.Id == property.PropertyDefinitionId)
                    : UnitOfWork.SurveyCustomPropertyDefinitions.FirstOrDefault(def => def.Name.Equals(property.Name, StringComparison.InvariantCultureIgnoreCase));
                if (customPropertyDefinition == null) continue;

                var surveyProperty = UnitOfWork.SurveyCustomProperties.FirstOrDefault(surveyProperty => surveyProperty.SurveyId == surveyId && surveyProperty.SurveyCustomPropertyDefinitionId == customPropertyDefinition.Id);
                if (surveyProperty == null)
                {
                    surveyProperty = new Evsano.Model.ClientDatabase.SurveyCustomProperty
                    {
                        SurveyId = surveyId,
                        SurveyCustomPropertyDefinitionId = customPropertyDefinition.Id
                    };

                    // The new row starts with a null Value, so the change test below writes and
                    // logs it only when the incoming value is non-null.
                    UnitOfWork.SurveyCustomProperties.Add(surveyProperty);
                }

                // The comparison ignores case, so "Yes" to "yes" is not a change and the stored
                // casing is kept. Null to non-null counts as a change, and so does non-null to
                // null, because Equals(null) is false.
                if ((surveyProperty.Value == null && property.Value != null) || (surveyProperty.Value != null && !surveyProperty.Value.Equals(property.Value, StringComparison.InvariantCultureIgnoreCase)))
                {
                    surveyProperty.Value = property.Value;
                    // One change-log entry is written per changed property, carrying the
                    // definition's Id and name.
                    DataContext.System.AppendChangeLogWithDescription(surveyId, ClientId, userId, Evsano.Model.ClientDatabase.ChangeLogEventType.Update, Evsano.Model.ClientDatabase.ChangeLogObjectType.Property, customPropertyDefinition.Id, customPropertyDefinition.Name, string.Format("##ChangeLog_SurveyCustomPropertyDefinitionUpdate:{0}##", customPropertyDefinition.Name));
                }
            }

            // A single SaveChanges commits all the added rows and updated values from the loop
            // together.
            UnitOfWork.SaveChanges();
        }
        /// <summary>
        /// Matches the definition name and stored value exactly, so surveys that only have the
        /// definition's default value are not returned. ToArray runs the query before returning.
        /// </summary>
        public IEnumerable<int> GetSurveysWithCustomProperty(string name, string value)
        {
            return UnitOfWork.SurveyCustomProperties.Where(p => p.SurveyCustomPropertyDefinitions.Name == name && p.Value == value).Select(p => p.SurveyId).ToArray();
        }

        /// <summary>
        /// Returns the first result column of the procedure as ints, in the order the procedure
        /// gives them.
        /// </summary>
        public List<int> GetSurveyUserGroups(int surveyId)
        {
            List<int> userGroups = new List<int>();

            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetSurveyUserGroups", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("surveyId", surveyId);
                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            userGroups.Add(reader.GetInt32(0));
                        }
                    }
                }
            }
            return userGroups;
        }

        public void UpdateSurveyUserGroups(int surveyId, IEnumerable<int> userGroups)
        {
            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                // The connection is opened once and shared by the clear call and every add call
                // below.
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("VX_sp_ClearSurveyUserGroups", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("surveyId", surveyId);
                    cmd.ExecuteNonQuery();
                }

                // One add call per group id; an empty sequence leaves the survey with no groups
                // after the clear.
                foreach (var ug in userGroups)
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_AddSurveyUserGroups", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("surveyId", surveyId);
                        cmd.Parameters.AddWithValue("userGroupId", ug);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
        public SurveyStatus GetSurveyStatus(int sid)
        {
            // If no survey has this id, FirstOrDefault yields the column type's default, which is
            // cast to SurveyStatus instead of failing.
            return (SurveyStatus)UnitOfWork.Surveys.Where(s => s.Id == sid).Select(s => s.Status).FirstOrDefault();
        }
        public string GetSurveyFolderPath(int surveyId)
        {
            string folderPath = "";
            // Builds its connection from the A4S database connection string rather than
            // CreateNewConnection.
            var cs = DataContext.Config.GetClientDBConnectionString(ClientId, AcuityDbTypes.A4S, null);
            using (SqlConnection conn = new SqlConnection(cs))
            {
                using (SqlCommand cmd = new SqlCommand("VX_listsp_GetSurveysFolderPath", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    conn.Open();
                    cmd.Parameters.AddWithValue("@SurveyId", surveyId);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        // The column ordinal is looked up once, before the loop; if several rows
                        // come back, the last row's FolderPath is returned, and if none do, the
                        // result is "".
                        int folderPathOrdinal = reader.GetOrdinal("FolderPath");

                        while (reader.Read())
                        {
                            folderPath = reader.GetString(folderPathOrdinal);
                        }
                    }
                }
            }
            return folderPath;
        }
        /// <summary>
        /// Reads contacts linked to the user: column 0 is the Id and column 1 the Name. GetString
        /// throws if the name is NULL.
        /// </summary>
        public IEnumerable<OfflineContactDTO> GetCAPIContacts(int userId)
        {
            List<OfflineContactDTO> offlineContacts = new List<OfflineContactDTO>();

            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetOfflineContactsByAssociatedSurveyUser", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("userId", userId);
                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            offlineContacts.Add(new OfflineContactDTO
                            {
                                Id = reader.GetInt32(0),
                                Name = reader.GetString(1)
                            });
                        }
                    }
                }
            }

            return offlineContacts;
        }

        public List<int> GetOfflineContactIds(int surveyId)
        {
            // Returns the UserId values of the survey's Offline_Contact rows.
            return UnitOfWork.Offline_Contact.Where(c => c.SurveyId == surveyId).Select(c => c.UserId).ToList();
        }

        public IEnumerable<ValueLabelDTO<int>> GetOfflineUsers(int surveyId)
        {
            List<ValueLabelDTO<int>> oflineUsers = new List<ValueLabelDTO<int>>();

            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetOfflineSurveyUsers", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("surveyId", surveyId);
                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            oflineUsers.Add(new ValueLabelDTO<int>
                            {
                                Value = reader.GetInt32(0),
                                Label = reader.GetString(1)
                            });
                        }
                    }
                }
            }

            return oflineUsers;
        }

        /// <summary>
        /// Returns groups linked to the survey, each with its users, as anonymous objects behind an
        /// untyped IEnumerable. The "group" and "user" Type tags let callers tell the two levels
        /// apart, and ToArray runs the query here.
        /// </summary>
        public IEnumerable GetOfflineUserGroupsAndUsers(int surveyId)
        {
            var offlineUserGroups = UnitOfWork.UserGroups.Where(g => g.Survey.Any(s => s.Id == surveyId));
            return offlineUserGroups.Select(g => new
            {
                Id = g.Id,
                Name = g.Name,
                Type = "group",
                Users = g.Users.Select(u => new
                {
                    Id = u.Id,
                    Name = u.UserName,
                    Type = "user"
                })
            }).ToArray();
        }

        /// <summary>
        /// Works in two phases: the reader and connection are closed after the basic survey rows
        /// are read, and only then is each survey filled in through other Context services.
        /// </summary>
        public IEnumerable<OfflineSurveyDTO> GetOfflineUserSurveys(int userId)
        {
            List<OfflineSurveyDTO> offlineSurveys = new List<OfflineSurveyDTO>();

            using (SqlConnection conn = DataContext.Config.CreateNewConnection(ClientId))
            {
                using (SqlCommand cmd = new SqlCommand("VX_sp_GetOfflineUserSurveys", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("userId", userId);
                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            offlineSurveys.Add(new OfflineSurveyDTO
                            {
                                Id = reader.GetInt32(0),
                                Name = reader.GetString(1),
                                QuestionnaireVersion = reader.GetInt32(2),
                                Description = !reader.IsDBNull(3) ? reader.GetString(3) : string.Empty
                            });
                        }
                    }
                }
            }

            foreach (OfflineSurveyDTO survey in offlineSurveys)
            {
                // The questionnaire is fetched once per survey and used both for choice labels and
                // for survey options.
                var questionnaire = Context.Questionnaire[survey.Id, 0];
                survey.RespondentColumnsDetails = Context.Survey.GetOfflineRespondentColumns(survey.Id).Select(column => new OfflineSurveyRespondentColumnDTO()
                {
                    VariableName = column.Variable,
                    Title = column.Title,
                    CodesLabels = column.VariableType == VariableType.SingleList || column.VariableType == VariableType.MultiList
                        ? questionnaire.GetVariableChoicesLabels(column.Variable) : Enumerable.Empty<ChoiceLabelsDTO>()
                }).ToArray();

                var surveyOptions = questionnaire.GetSurveyOptions() as ISurveyOptions;
                survey.AllowCaseCreation = surveyOptions.AllowCaseCreationOnMobileDevices;
                // These client settings are the same for every survey but are read on each
                // iteration; the second argument is the fallback used when the client has no
                // value.
                survey.RespondentRetention = Context.Configuration.GetClientSetting<int>("VMO_RespondentRetention", 2592000);
                survey.DisplayMyQuotasOnly = Context.Configuration.GetClientSetting<bool>("VMO_DisplayMyQuotasOnly", false);
            }

            return offlineSurveys;
        }
    }
}
