/*
 * Reads and writes panel and panelist data for one survey through two data sources. The panel
 * database serves panels, panelists, attribute definitions and values, points, and the email
 * template lookup. The project database takes activity history and supplies the email template
 * subject and body. Each method opens its own connection, runs one stored procedure or query, and
 * maps the rows into PanelData, attribute definitions or Answer objects. Between calls it keeps
 * only the two sources and the survey id given to the constructor. Attribute and property values
 * come back as Answers with upper-cased names and text values, and CreatePanelist turns SQL error
 * 50002 into a PanelistDuplicationException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Evsano.API;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.API.SurveyEngine;
using Evsano.Data.Facades.Panel;

namespace Torrira.SurveyEngine.DAL.Panel
{
    public class PanelManager : IPanelManager
    {
        /// <summary>
        /// Project database: activity history and email template body.
        /// </summary>
        private BaseSQLDataSource projectDataSource;
        /// <summary>
        /// Panel database, used by every method except UpdatePanelistHistory and the second half of
        /// GetEmailTemplateInfo.
        /// </summary>
        private BaseSQLDataSource panelDataSource;
        private int surveyId;

        /// <summary>
        /// Only stores the references; no connection is opened here, and each method opens and
        /// disposes its own.
        /// </summary>
        public PanelManager(BaseSQLDataSource projectDataSource, BaseSQLDataSource panelDataSource, int surveyId)
        {
            this.projectDataSource = projectDataSource;
            this.panelDataSource = panelDataSource;
            this.surveyId = surveyId;
        }

        /// <summary>
        /// Returns the first row of VSE_sp_GetPanel as PanelData, or null when the procedure yields
        /// no row. Columns 2 and 3 are cast straight to the option enums, and column 4 stays a
        /// plain int.
        /// </summary>
        public IPanel GetPanel(int panelId)
        {
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetPanel", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("panelId", panelId));

                    conn.Open();
                    using (var reader = panelDataSource.CommandExecutor.ExecuteReader(cmd))
                    {
                        // The loop returns on its first pass, so any further rows are ignored.
                        while (reader.Read())
                        {
                            return new PanelData()
                            {
                                Id = reader.GetInt32(0),
                                Name = reader.GetString(1),
                                ImportAutoResolveOptions = (ImportAutoResolveOptions)reader.GetInt32(2),
                                ImportDuplicateOptions = (ImportDuplicateOptions)reader.GetInt32(3),
                                RequiredFields = reader.GetInt32(4)
                            };
                        }
                    }
                }
            }
            // Reached only when the reader had no row.
            return null;
        }

        /// <summary>
        /// The scalar is cast straight to int, so the procedure must return a row whose first
        /// column is a non-null int, or the cast throws.
        /// </summary>
        public int GetPanelistPanelId(int panelistId)
        {
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetPanelistPanelId", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("panelistId", panelistId));

                    conn.Open();
                    return (int)cmd.ExecuteScalar();
                }
            }
        }
        /// <summary>
        /// Builds a new PanelDataCache over this manager on every call; no cache instance is kept
        /// here.
        /// </summary>
        public PanelDataCache GetPanelistAttributesCache()
        {
            return new PanelDataCache(this);
        }

        /// <summary>
        /// Iterator method: nothing runs until the caller enumerates. The connection and reader
        /// stay open until enumeration finishes or the enumerator is disposed, so a caller that
        /// stops early must dispose it. Unlike most methods here, the reader comes from
        /// cmd.ExecuteReader rather than panelDataSource.CommandExecutor.
        /// </summary>
        public IEnumerable<PanelistAttributeDefinitionData> GetAllAttributesForCache(int panelId)
        {
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetAllAttributesForCache", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("panelid", panelId));

                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Names are upper-cased, as are the Answer names built below, and
                            // column 2 is read as a byte and cast to AttributeType.
                            yield return new PanelistAttributeDefinitionData(
                                reader.GetInt32(0),
                                reader.GetString(1).ToUpper(),
                                reader.GetByte(2),
                                reader.GetBoolean(3),
                                reader.GetBoolean(4)
                                );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one activity-history row to the project database, not the panel database, using
        /// the surveyId argument rather than the field.
        /// </summary>
        public void UpdatePanelistHistory(int clientId, int surveyId, int respondentId, int panelistId)
        {
            using (SqlConnection conn = projectDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_CreatePanelistActivityHistory", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("clientId", clientId));
                    cmd.Parameters.Add(new SqlParameter("surveyId", surveyId));
                    cmd.Parameters.Add(new SqlParameter("respondentId", respondentId));
                    cmd.Parameters.Add(new SqlParameter("panelistId", panelistId));

                    conn.Open();
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Each returned row becomes an Answer with both ids 0, the upper-cased attribute name and
        /// a text value. DBNull gives an empty string, and a DateTime is written as
        /// yyyy-MM-ddTHH:mm, so 14:30:59 becomes T14:30 with the seconds dropped. Any other value
        /// uses ToString.
        /// </summary>
        public List<Evsano.API.Answer> GetPanelistAttributesValuesAsAnswers(int panelistId, DataTable attributeDefinitionIds)
        {
            var answers = new List<Evsano.API.Answer>();
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetAttributesValues", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("panelistId", panelistId));
                    // Setting SqlDbType to Structured after Add is what sends the DataTable as a
                    // table-valued parameter, so its columns must match the table type the
                    // procedure declares.
                    cmd.Parameters.Add(new SqlParameter("attributeDefinitionIdList", attributeDefinitionIds)).SqlDbType = SqlDbType.Structured;

                    conn.Open();

                    using (SqlDataReader reader = panelDataSource.CommandExecutor.ExecuteReader(cmd))
                    {
                        while (reader.Read())
                        {
                            string attributeName = reader.GetString(0);
                            object value = reader[1];
                            string answerValue = string.Empty;
                            if (value != null && value != DBNull.Value)
                            {
                                answerValue = value is DateTime ?
                                    ((DateTime)value).ToString("yyyy-MM-ddTHH:mm") :
                                    value.ToString();
                            }
                            answers.Add(new Evsano.API.Answer(0, attributeName.ToUpper(), 0, answerValue));
                        }
                    }
                }
            }
            return answers;
        }

        /// <summary>
        /// Builds the SELECT column list from propertyNames by wrapping each name in brackets and
        /// doubling any ']', so a]b becomes [a]b]]; only the panelist id is a real parameter.
        /// Returns an empty list when no panelist row matches, and an empty propertyNames leaves no
        /// column list, so the query fails to parse.
        /// </summary>
        public List<Evsano.API.Answer> GetPanelistPropertiesValuesAsAnswer(int panelistId, IEnumerable<string> propertyNames)
        {
            var answers = new List<Evsano.API.Answer>();
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand(string.Format("SELECT {0} FROM [Panelists] WHERE [Id] = @panelistId",
                    String.Join(",", propertyNames.Select(p => "[" + p.Replace("]", "]]") + "]"))), conn))
                {
                    cmd.Parameters.Add(new SqlParameter("panelistId", panelistId));
                    conn.Open();

                    using (SqlDataReader reader = panelDataSource.CommandExecutor.ExecuteReader(cmd))
                    {
                        if (reader.Read())
                        {
                            // propertyNames is enumerated a second time here, so it must yield the
                            // same names in both passes.
                            foreach (string propertyName in propertyNames)
                            {
                                // Columns are looked up by the name as given; upper-casing applies
                                // only to the Answer name.
                                object value = reader[propertyName];
                                string answerValue = string.Empty;
                                if (value != null && value != DBNull.Value)
                                {
                                    answerValue = value is DateTime
                                        ? ((DateTime)value).ToString("yyyy-MM-ddTHH:mm")
                                        : value.ToString();
                                }
                                answers.Add(new Evsano.API.Answer(0, propertyName.ToUpper(), 0, answerValue));
                            }
                        }
                    }
                }
            }
            return answers;
        }

        /// <summary>
        /// Null strings are sent as empty strings, except activationCode, which is passed as given,
        /// and a null dateOfBirth is sent as DBNull. 'active' is true only for
        /// PanelistStatus.Valid. Returns the procedure's scalar result cast to int.
        /// </summary>
        public int CreatePanelist(int surveyId, int respondentId, int panelId, ImportDuplicateOptions importDuplicateOptions,
            string userName, string password, string firstName, string lastName, string email, string phone, Gender gender, DateTime? dateOfBirth, string language,
            string timeZone, string activationCode, PanelistStatus status)
        {
            try
            {
                using (SqlConnection conn = panelDataSource.GetSqlConnection())
                {
                    using (SqlCommand cmd = new SqlCommand("VSE_sp_CreatePanelist", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("surveyId", surveyId));
                        cmd.Parameters.Add(new SqlParameter("respondentId", respondentId));
                        cmd.Parameters.Add(new SqlParameter("panelId", panelId));
                        cmd.Parameters.Add(new SqlParameter("userName", userName ?? string.Empty));
                        cmd.Parameters.Add(new SqlParameter("password", password ?? string.Empty));
                        cmd.Parameters.Add(new SqlParameter("firstName", firstName ?? string.Empty));
                        cmd.Parameters.Add(new SqlParameter("lastName", lastName ?? string.Empty));
                        cmd.Parameters.Add(new SqlParameter("email", email ?? string.Empty));
                        cmd.Parameters.Add(new SqlParameter("phone", phone ?? string.Empty));
                        cmd.Parameters.Add(new SqlParameter("gender", (int)gender));
                        cmd.Parameters.Add(new SqlParameter("dateOfBirth", (object)dateOfBirth ?? DBNull.Value));
                        cmd.Parameters.Add(new SqlParameter("status", (int)status));
                        cmd.Parameters.Add(new SqlParameter("active", status == PanelistStatus.Valid));
                        cmd.Parameters.Add(new SqlParameter("language", language ?? string.Empty));
                        cmd.Parameters.Add(new SqlParameter("activationCode", activationCode));
                        cmd.Parameters.Add(new SqlParameter("timeZone", timeZone ?? string.Empty));
                        // Each duplicate check is one flag of importDuplicateOptions: with Email
                        // and FirstLastName set, the first two checks are true and the other two
                        // false.
                        cmd.Parameters.Add(new SqlParameter("checkDuplicateEmails", importDuplicateOptions.HasFlag(ImportDuplicateOptions.Email)));
                        cmd.Parameters.Add(new SqlParameter("checkDuplicateFirstLastName", importDuplicateOptions.HasFlag(ImportDuplicateOptions.FirstLastName)));
                        cmd.Parameters.Add(new SqlParameter("checkDuplicateFirstLetterLastName", importDuplicateOptions.HasFlag(ImportDuplicateOptions.FirstLetterOfFirstLastName)));
                        cmd.Parameters.Add(new SqlParameter("checkDuplicateSoundex", importDuplicateOptions.HasFlag(ImportDuplicateOptions.FirstLastNameSoundex)));

                        conn.Open();
                        return (int)cmd.ExecuteScalar();
                    }
                }
            }
            catch (SqlException e)
            {
                if (e.Number == 50002)
                {
                    throw new PanelistDuplicationException((ImportDuplicateOptions)e.State);
                }
                throw;
            }
        }

        /// <summary>
        /// Returns every item row of one attribute definition as id/value pairs, or an empty list
        /// when there are none.
        /// </summary>
        public List<PanelistAttributeDefinitionItemData> GetAttributeDefinitionItems(int attributeDefinitionId)
        {
            List<PanelistAttributeDefinitionItemData> listOfAttributeDefinitions = new List<PanelistAttributeDefinitionItemData>();
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetAttributeDefinitionItems", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("attributeDefinitionId", attributeDefinitionId));

                    conn.Open();
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            listOfAttributeDefinitions.Add(new PanelistAttributeDefinitionItemData(reader.GetInt32(0), reader.GetString(1)));
                        }
                    }
                }
            }
            return listOfAttributeDefinitions;
        }

        /// <summary>
        /// Passes a new panel-source connection and the values, with 0 as the last argument, to
        /// PanelQuery, which performs the write.
        /// </summary>
        public void UpdateOrCreatePanelistAttribute(int panelistId, int attributeDefinitionId, string value)
        {
            PanelQuery.UpdatePanelistAttribute(panelDataSource.GetSqlConnection(), panelistId, attributeDefinitionId, value, 0);
        }

        public void UpdatePanelistProperty(int panelistId, string propertyName, object value)
        {
            // A null value is sent as an empty string.
            PanelQuery.UpdatePanelistProperty(panelDataSource.GetSqlConnection(), panelistId, propertyName, value ?? string.Empty, 0);
        }

        /// <summary>
        /// Same hand-off as above: a new panel-source connection is given to PanelQuery.
        /// </summary>
        public void CreatePanelistVersion(int panelistId, PanelistVersionChange change, int userId)
        {
            PanelQuery.CreatePanelistVersion(panelDataSource.GetSqlConnection(), panelistId, change, userId);
        }

        /// <summary>
        /// Two-step lookup. The panel database gives the activation-email template id and sender
        /// fields for this panel and language. Then, only if that id is positive, the project
        /// database supplies the subject and HTML body from columns 2 and 3. With no template
        /// found, the DTO comes back with sender and body fields as the constructor left them.
        /// </summary>
        public PanelistEmailDTO GetEmailTemplateInfo(int panelId, string language)
        {
            var dto = new PanelistEmailDTO();

            int emailTemplateId = 0;
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetPanelEmailTemplate", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("panelId", panelId));
                    cmd.Parameters.Add(new SqlParameter("emailTemplateType", EmailTemplateType.ActivationEmail));
                    cmd.Parameters.Add(new SqlParameter("language", language));

                    conn.Open();
                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            emailTemplateId = reader.GetInt32(0);
                            // A null sender address or display name becomes an empty string.
                            dto.FromEmail = !reader.IsDBNull(1) ? reader.GetString(1) : string.Empty;
                            dto.FromDiplayName = !reader.IsDBNull(2) ? reader.GetString(2) : string.Empty;
                        }
                    }
                }
            }

            // emailTemplateId stays 0 when the first query found no row, which skips the second
            // query.
            if (emailTemplateId > 0)
            {
                using (SqlConnection conn = projectDataSource.GetSqlConnection())
                {
                    using (SqlCommand cmd = new SqlCommand("VX_sp_GetEmailTemplate", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add(new SqlParameter("id", emailTemplateId));

                        conn.Open();
                        using (var reader = cmd.ExecuteReader())
                        {
                            if (reader.Read())
                            {
                                dto.Subject = reader.GetString(2);
                                dto.HtmlBody = reader.GetString(3);
                            }
                        }
                    }
                }
            }

            return dto;
        }

        /// <summary>
        /// A missing row makes ExecuteScalar return null, which is reported as 0 points; otherwise
        /// the first column is cast straight to int.
        /// </summary>
        public int GetPanelistPoints(int panelistId)
        {
            using (SqlConnection conn = panelDataSource.GetSqlConnection())
            {
                using (SqlCommand cmd = new SqlCommand("VSE_sp_GetPanelistPoints", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add(new SqlParameter("panelistId", panelistId));

                    conn.Open();
                    object result = cmd.ExecuteScalar();

                    if (result != null)
                        return (int)result;

                    return 0;
                }
            }
        }
    }
}
