/*
 * Reads respondent note rows from the first table of a DataSet into Note objects, trimming the
 * note text and reading the last four fields through SafeRead.
 */
using System;
using CommandCenter.API.Definition.Respondents;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.Respondents
{
    public class NotesConverter : DataTableConverter
    {
        public static IEnumerable<Note> Convert(DataSet ds)
        {
            // Deferred Select; NotNote is trimmed, so "  text  " becomes "text", and a null
            // NotNote throws NullReferenceException when enumerated.
            return ds.Tables[0].Rows.Cast<DataRow>().Select(
                row => new Note
                {
                    RespondentId = row.Field<string>("NotRespondent"),
                    DateTime = row.Field<DateTime>("NotDateTime"),
                    Interviewer = row.Field<string>("NotInterv"),
                    InterviewerName = row.Field<string>("NotInterviewerName"),
                    Question = row.Field<string>("NotQuestion"),
                    Matrix = row.Field<long>("NotMatrix"),
                    RespondentNote = row.Field<string>("NotNote").Trim(),
                    ProjectId = row.SafeRead<int>("projectId"),
                    CollectMode = row.SafeRead<int>("qtstratum"),
                    ModifiedBy = row.SafeRead<int>("qtstratum"),
                    ModifiedDate = row.SafeRead<DateTime>("qtstratum"),
                });
        }
    }
}
