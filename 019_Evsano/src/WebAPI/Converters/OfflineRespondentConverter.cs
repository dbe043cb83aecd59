/*
 * Builds offline respondent results from either query rows or a loaded respondent object. Each has
 * matrix assignments looked up by respondent id and a caller-chosen list of columns. Column
 * variables starting with "$" are system variables, resolved through a fixed mapping to property
 * or column names. Other variables are read either from the respondent's responses or from
 * positional "VariableN" columns. The two `Convert` overloads fill the same fields and differ only
 * in their source.
 */
using Evsano.API.Survey;
using Evsano.API.WebAPI.Definition.Respondent;
using Evsano.Data.SurveyDataModel;
using Evsano.WebAPI.Models.Results;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace Evsano.WebAPI.Converters
{
    public static class OfflineRespondentConverter
    {
        /// <summary>
        /// Maps a system variable token to the property name read by reflection and to the column
        /// name read from a data row. Tokens that start with "$" but are missing here resolve to
        /// null.
        /// </summary>
        private static readonly IDictionary<string, string> systemVariablesMapping = new Dictionary<string, string>
        {
            { "$Q", "Id" },
            { "$PIN", "Pin" },
            { "$LCD", "LastActivity" },
            { "$L", "Language" },
            { "$EMAIL", "Email" },
            { "$PHONE", "Phone" },
            { "$R", "Disposition" },
            { "$APPOINTMENT", "AppointmentDate" }
        };

        /// <summary>
        /// For ordinary variables, all responses whose name matches case-insensitively are joined
        /// with ", ". Two responses "A" and "B" give "A, B", and no match gives null. For a mapped
        /// system variable, the value comes from the respondent property of that name, or null if
        /// there is no such property.
        /// </summary>
        private static object GetRespondentColumnValue(Respondent resp, OfflineRespondentColumnDTO column)
        {
            object value = null;
            if (column.Variable.StartsWith("$"))
            {
                if (systemVariablesMapping.ContainsKey(column.Variable))
                {
                    // get the value from the Respondent Object.
                    var property = resp.GetType().GetProperty(systemVariablesMapping[column.Variable]);
                    if (property != null)
                    {
                        value = property.GetValue(resp);
                    }
                }
            }
            else
            {
                resp.Responses.Where(r => r.VariableName.Equals(column.Variable, StringComparison.InvariantCultureIgnoreCase))
                    .ToList().ForEach((Response rep) =>
                    {
                        if (rep != null)
                            value = $"{value?.ToString()}{(value != null ? ", " : "")}{rep.Content}";
                    });
            }

            return value;
        }

        /// <summary>
        /// Reads the value from a data row. A database null comes back as `DBNull.Value` rather
        /// than null.
        /// </summary>
        private static object GetRespondentColumnValue(DataRow row, OfflineRespondentColumnDTO column)
        {
            object value = null;
            if (column.Variable.StartsWith("$"))
            {
                if (systemVariablesMapping.ContainsKey(column.Variable))
                {
                    // The indexer expects the mapped column name to exist in the row's table.
                    value = row[systemVariablesMapping[column.Variable]];
                }
            }
            else
            {
                // Ordinary variables are located by position, not by name. Position 3 reads column
                // "Variable2". If that column is missing, the value is null.
                string columnName = $"Variable{column.Position - 1}";
                if (row.Table.Columns.Contains(columnName))
                {
                    value = row[columnName];
                }
            }

            return value;
        }

        /// <summary>
        /// Both the outer `Select` and each `Columns` sequence are deferred, so rows are read and
        /// column values computed only when the result is enumerated, and again on every
        /// enumeration.
        /// </summary>
        public static IEnumerable<OfflineRespondent> Convert(DataTable respondents, DataTable matrices, IEnumerable<OfflineRespondentColumnDTO> respondentColumns)
        {
            // `Field<byte>` and `Field<int>`/`Field<bool>` with non-nullable types throw on a
            // database null, so those columns must always hold a value. The nullable fields, such
            // as dates and the offline user id, accept nulls.
            return respondents.AsEnumerable().Select(r => new OfflineRespondent
            {
                Id = r.Field<int>("Id"),
                Pin = r.Field<string>("Pin"),
                Language = r.Field<string>("Language"),
                Disposition = (Evsano.API.Enums.DispositionCode?)r.Field<byte>("Disposition"),
                Email = r.Field<string>("Email"),
                Phone = r.Field<string>("Phone"),
                TimeZone = r.Field<string>("TimeZone"),
                Active = r.Field<bool>("Active"),
                Simulated = r.Field<bool>("Simulated"),
                LastActivity = r.Field<DateTime?>("LastActivity"),
                ModifiedOn = r.Field<DateTime?>("ModifiedOn"),
                OfflineUUID = r.Field<System.Guid?>("OfflineUUID") != null ? r.Field<System.Guid?>("OfflineUUID").ToString() : null,
                OfflineUserId = r.Field<int?>("OfflineUserId"),
                OfflineUserName = r.Field<string>("OfflineUserName"),
                Location = (Evsano.API.Enums.RespondentLocation)r.Field<byte>("Location"),
                AppointmentDate = r.Field<DateTime?>("AppointmentDate"),
                LastAnsweredQuestion = r.Field<string>("LastAnsweredQuestion"),
                MatrixByBlockName = matrices.AsEnumerable().Where(mr => mr.Field<int>("RespondentId") == r.Field<int>("Id"))
                    .ToDictionary(mr => mr.Field<string>("Name"), mr => mr.Field<int>("Matrix")),
                Columns = respondentColumns.Select(c => new OfflineRespondentColumn
                {
                    Title = c.Title,
                    Variable = c.Variable,
                    Value = GetRespondentColumnValue(r, c),
                    VariableType = c.VariableType,
                    DataType = c.DataType
                })
            });
        }

        /// <summary>
        /// Requires the respondent to have a disposition, because `.Value` throws on null. A
        /// respondent counts as simulated when it has a simulation id. The offline user name is
        /// always empty here, and `HasErrors` is taken from the caller.
        /// </summary>
        public static OfflineRespondent Convert(Respondent respondent, DataTable matrices, IEnumerable<OfflineRespondentColumnDTO> respondentColumns, bool hasErrors)
        {
            return new OfflineRespondent
            {
                Id = respondent.Id,
                Pin = respondent.PIN,
                Language = respondent.LanguageCode,
                Disposition = (Evsano.API.Enums.DispositionCode?)respondent.Disposition.Value,
                Email = respondent.Email,
                Phone = respondent.Phone,
                TimeZone = respondent.TimeZone,
                Active = respondent.IsActive,
                Simulated = respondent.SimulationId != null,
                LastActivity = respondent.LastCallDate,
                ModifiedOn = respondent.ModifiedDateTime,
                OfflineUUID = respondent.OfflineUUID != null ? respondent.OfflineUUID.Value.ToString() : null,
                OfflineUserId = respondent.OfflineUserId,
                OfflineUserName = string.Empty,
                Location = (Evsano.API.Enums.RespondentLocation)respondent.Location,
                AppointmentDate = respondent.AppointmentDate,
                LastAnsweredQuestion = respondent.LastCompletedQuestionName,
                MatrixByBlockName = matrices.AsEnumerable().Where(mr => mr.Field<int>("RespondentId") == respondent.Id)
                    .ToDictionary(mr => mr.Field<string>("Name"), mr => mr.Field<int>("Matrix")),
                Columns = respondentColumns.Select(c => new OfflineRespondentColumn
                {
                    Title = c.Title,
                    Variable = c.Variable,
                    Value = GetRespondentColumnValue(respondent, c),
                    VariableType = c.VariableType,
                    DataType = c.DataType
                }),
                HasErrors = hasErrors
            };
        }
    }
}
