/*
 * Turns a DataSet holding Respondent, RespondentCATI, Historic and Response tables into respondent
 * objects, one per Respondent row. Each respondent's child rows are matched by respondent id. The
 * most recent history row supplies the interview, device, location and question-progress fields,
 * and the response rows are grouped into answers. Results are produced lazily, so the DataSet must
 * stay populated until the sequence has been enumerated.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Responses;
using Evsano.API.WebAPI.Definition.Respondent;
using Evsano.Data.SurveyDataModel;
using Microsoft.SqlServer.Server;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Transactions;

namespace Evsano.Data.Facades.Survey
{
    public partial class RespondentFacade : SurveyDataContextFacade
    {
        /// <summary>
        /// Iterator method: nothing is read until the caller enumerates, and every enumeration
        /// builds the objects from the tables again. The four table names and the column names
        /// below must match the DataSet's schema exactly.
        /// </summary>
        private IEnumerable<API.WebAPI.Definition.Respondent.Respondent> FromDataSet(DataSet respondentDataSet)
        {
            foreach (DataRow row in respondentDataSet.Tables["Respondent"].AsEnumerable())
            {
                var respondentId = row.Field<int>("ResRespondent");
                // Only the first CATI row found for the respondent is used; with none,
                // RespondentCati stays null.
                var cati = respondentDataSet.Tables["RespondentCATI"].AsEnumerable()
                    .Where(r => r.Field<int>("respondent") == respondentId)
                    .FirstOrDefault();

                // All three child tables are scanned in full for every respondent row, so the cost
                // grows with respondents times child rows.
                var histories = respondentDataSet.Tables["Historic"].AsEnumerable()
                    .Where(r => (int?)r.Field<int>("HisRespondent") == respondentId)
                    .ToArray();
                // The history with the highest id counts as the latest, e.g. ids 3, 7 and 5 pick
                // 7. With no history, a blank detached row from the same table stands in, so the
                // Field reads below give nulls or column defaults instead of failing on a null
                // row.
                var lastHistory = histories.OrderByDescending(r => r.Field<int>("id")).FirstOrDefault()
                                  ?? respondentDataSet.Tables["Historic"].NewRow(); // so avoid getting a nullrefexception

                // The rows are collected into an array once here, and the Answers grouping below
                // runs over that array.
                var answers = respondentDataSet.Tables["Response"].AsEnumerable()
                    .Where(r => r.Field<int>("RESPONDENT") == respondentId)
                    .ToArray();

                var respondent = new API.WebAPI.Definition.Respondent.Respondent
                {
                    Id = respondentId,
                    ExternalId = row.Field<int?>("CommandCenterId").ToString(), // Just in cansde the ref was null we wouldnt get a 'object reference set...' message there
                    PanelistId = row.Field<int?>("panelistId"),
                    Email = row.Field<string>("ResEmail"),
                    Phone = row.Field<string>("ResPhone"),
                    Language = row.Field<string>("ResLanguageCode"),
                    TimeZone = row.Field<string>("ResTimeZone"),
                    InterviewDateTime = lastHistory.Field<DateTime?>("HisCallDate"),
                    DispositionCode = (DispositionCode?)row.Field<byte?>("ResDisposition"),
                    FirstAnsweredQuestion = lastHistory.Field<string>("HisStartQuestion"),
                    LastAnsweredQuestion = lastHistory.Field<string>("HisEndQuestion"),
                    LastDisplayedQuestion = lastHistory.Field<string>("HisLastDisplayedQuestionName"),
                    Host = lastHistory.Field<string>("HisIp"),
                    Referrer = lastHistory.Field<string>("HisReferrer"),
                    UserAgent = lastHistory.Field<string>("HisUserAgent"),
                    Pin = row.Field<string>("ResPIN"),
                    LastCallDate = row.Field<DateTime?>("ResLastCallDate"),
                    Active = row.Field<bool>("ResActive"),
                    Device = lastHistory == null ? null : new API.WebAPI.Definition.Device
                    {
                        Browser = (DeviceBrowserType?)lastHistory.Field<byte?>("DeviceBrowser"),
                        BrowserVersion = lastHistory.Field<string>("DeviceBrowserVersion"),
                        OS = (DeviceOS?)lastHistory.Field<byte?>("DeviceOs"),
                        OSVersion = lastHistory.Field<string>("DeviceOsVersion"),
                        Type = (DeviceType?)lastHistory.Field<byte?>("DeviceType"),
                    },
                    Histories = histories.Select(history => history.MapToHistory()),
                    Location = lastHistory == null ? new API.WebAPI.Definition.Location() : new API.WebAPI.Definition.Location
                    {
                        Latitude = lastHistory.Field<decimal?>("LocationLatitude"),
                        Longitude = lastHistory.Field<decimal?>("LocationLongitude")
                    },
                    Answers = answers.GroupBy(response => new { QuestionId = response.Field<int>("QUESTION"), VariableName = response.Field<string>("VARIABLENAME") })
                        .Select(answer =>
                        {
                            // One Answer is built per distinct pair of question id and variable
                            // name. LanguageCode takes the greatest string among the group's rows
                            // and Matrix comes from the first row; a group from GroupBy always has
                            // at least one row, so FirstOrDefault here does not return null.
                            Answer torriraAnswer = new Answer
                            {
                                QuestionId = answer.Key.QuestionId,
                                VariableName = answer.Key.VariableName,
                                LanguageCode = answer.Max(x => x.Field<string>("LanguageCode")),
                                Matrix =  answer.FirstOrDefault().Field<int>("MATRIX")
                            };
                            List<Response> responses = new List<Response>();
                            // Columns read as non-nullable types, such as MENTION, PAGE and
                            // REFERENCE_ID, must hold a value in every row, since reading DBNull
                            // as a non-nullable type throws.
                            foreach (DataRow item in answer)
                            {
                                Response response = new Response
                                {
                                    Mention = item.Field<int>("MENTION"),
                                    Type = item.Field<int>("TYPE"),
                                    TextResponse = item.Field<string>("TEXT_RESPONSE"),
                                    ReferenceId = item.Field<int>("REFERENCE_ID"),
                                    ReferenceName = item.Field<string>("REFERENCE_NAME"),
                                    RefEq = item.Field<string>("REF_EQ"),
                                    Page = item.Field<int>("PAGE"),
                                    NumberResponse = item.Field<decimal?>("NUMBER_RESPONSE"),
                                    TimeSpent = item.Field<decimal?>("TIME_SPENT"),
                                    ApproximateSubRespondents = item.Field<int?>("APPROXIMATE_SUBRESPONDENTS"),
                                    SDate = item.Field<DateTime?>("SDATE"),
                                };
                                responses.Add(response);
                            }
                            // Responses within an answer are ordered by Mention, e.g. mentions 2,
                            // 1, 3 come out as 1, 2, 3; the sort runs when Responses is
                            // enumerated.
                            torriraAnswer.Responses = responses.OrderBy(mention => mention.Mention);
                            return torriraAnswer;
                        }),
                    RespondentCati = cati == null ? null : new RespondentCatiDTO
                    {
                        Id = cati.Field<int>("Id"),
                        CallBackDate = cati.Field<DateTime?>("CallBackDate"),
                        ManualDialing = cati.Field<bool>("ManualDialing"),
                    }
                };
                // Answers and Histories are still deferred queries over the arrays above, so they
                // run only when the caller reads them.
                yield return respondent;
            }
        }
    }
}
