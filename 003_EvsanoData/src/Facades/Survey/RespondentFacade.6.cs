/*
 * Reads respondents of one survey project from the database into API respondent objects, and
 * writes an incoming API respondent onto a survey data-model respondent entity. GetRespondents
 * passes the ids as a table-valued parameter plus a modification-date filter to a stored
 * procedure, loads its four result sets into a DataSet, maps each Respondent row together with its
 * CATI, history and response rows, and then pads external ids. The mapping and the padding are
 * lazy iterators chained together. CreateOrUpdateRespondentWithResponses creates and saves the
 * entity when none is given, applies the offline synchronization rules, copies fields, then
 * updates responses, CATI, the global quota, history and the offline case assignment. History rows
 * are numbered one above the highest existing call number. All of it works through the shared
 * UnitOfWork, Context, ClientId and SurveyId of the facade.
 */
using Evsano.API.Enums.Client;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition.Respondent;
using Evsano.Data.Panel;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Framework.Extensions;
using Evsano.Model;
using Torrira.Diagnostic;
using Torrira.Notifications.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Security.Cryptography;
using System.Transactions;
using Torrira.A4Panel.Core;
using VR = Evsano.Data.SurveyDataModel.Respondent;
using VRB = Evsano.Data.SurveyDataModel.RespondentBlockMatrix;
using VRC = Evsano.Data.SurveyDataModel.RespondentCATI;
using VRR = Evsano.Data.SurveyDataModel.Response;
using VH = Evsano.Data.SurveyDataModel.Historic;
using Evsano.Data.DataService;
using System.Web;

namespace Evsano.Data.Facades.Survey
{
    public partial class RespondentFacade : SurveyDataContextFacade
    {
        #region Methods

        public IEnumerable<API.WebAPI.Definition.Respondent.Respondent> GetRespondents(int[] ids, DateTime date)
        {
            using (SqlConnection connection = Config.GetProjectDatabaseConnection(ClientId, SurveyId))
            using (SqlCommand command = new SqlCommand("A4S_GetAllRespondentInfosByDateFilter", connection))
            {
                command.CommandType = CommandType.StoredProcedure;
                // The timeout is twice the configured long-operation timeout, so the default of
                // 900 gives 1800 seconds.
                command.CommandTimeout = ((Evsano.Framework.Configuration.IConfiguration)Evsano.Framework.Configuration.ConfigManager.ApplicationConfig).GetInt("SqlLongOperationTimeout", 900) * 2;
                // The single-column id table is sent as a structured (table-valued) parameter, so
                // its shape must match the table type the procedure expects. An empty array sends
                // an empty table.
                command.Parameters.AddWithValue("respondentIds", CreateRespondentIdsTable(ids)).SqlDbType = SqlDbType.Structured;
                // DateTime.MinValue (year 1) lies below the SqlDateTime range, which starts in
                // 1753, so it is mapped to SqlDateTime.MinValue to mean no date filter. Any other
                // date earlier than 1753 fails in the conversion to SqlDateTime.
                command.Parameters.AddWithValue("lastModifiedDate", date == DateTime.MinValue ? (SqlDateTime)SqlDateTime.MinValue : (SqlDateTime)date);
                connection.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    var respondentDataSet = new DataSet();
                    // The names are given to the result sets in the order the procedure returns
                    // them, so the procedure must return Respondent, RespondentCATI, Historic and
                    // Response in that order.
                    respondentDataSet.Load(reader, LoadOption.OverwriteChanges, ["Respondent", "RespondentCATI", "Historic", "Response"]);
                    // The DataSet is fully loaded in memory, so the returned lazy sequence can
                    // still be enumerated after the reader and the connection are disposed. Each
                    // enumeration builds new Respondent objects.
                    return AddExternalIdPadding(TransformRespondentDataTable(respondentDataSet));
                }
            }
        }

        /// <summary>
        /// Builds one row per id, keeping duplicates and order, in a single column named Id.
        /// </summary>
        private DataTable CreateRespondentIdsTable(int[] ids)
        {
            DataTable table = new DataTable();
            table.Columns.Add(new DataColumn("Id"));
            foreach (var id in ids)
            {
                var row = table.NewRow();
                row.SetField(0, id);
                table.Rows.Add(row);
            }
            return table;
        }

        private IEnumerable<API.WebAPI.Definition.Respondent.Respondent> TransformRespondentDataTable(DataSet respondentDataSet)
        {
            // Each Respondent row becomes one API respondent. Its CATI, history and answer rows
            // are found with DataTable.Select filter expressions on IDResp. Columns read with a
            // direct cast throw if they hold DBNull; the phone call counters default to 0 instead.
            foreach (DataRow row in respondentDataSet.Tables["Respondent"].Rows)
            {
                // Only the Normal and Test states are exposed through State. Any other stored
                // state yields null.
                State state = (State)row["IDState"];
                yield return new API.WebAPI.Definition.Respondent.Respondent()
                {
                    Id = (int)row["IDResp"],
                    ExternalId = row["ExternalID"] != DBNull.Value ? (string)row["ExternalID"] : null,
                    State = state == State.Normal || state == State.Test ? (API.Enums.Client.RespondentState?)state : null,
                    StateEmail = (EmailState)row["EmailState"],
                    StatePhone = (PhoneState)row["PhoneState"],
                    Email = (string)row["Email"],
                    Phone = (string)row["Phone"],
                    CreationDate = row["ResCreationDate"] as DateTime?,
                    LastCallDate = GetLastCallDate(row),
                    Pin = (string)row["PIN"],
                    Active = (bool)row["ResActive"],
                    ModifiedDateTime = row["ResCreationDate"] as DateTime?,
                    NextCallDate = row["ResNextCallDate"] as DateTime?,
                    PhoneMobile = row["PhoneMobile"] as bool?,
                    IVR_CallResult = row["IVR_CallResult"] as int?,
                    CountHomePhoneCall = row["CountHomePhoneCall"] != DBNull.Value ? (int)row["CountHomePhoneCall"] : 0,
                    CountOfficePhoneCall = row["CountOfficePhoneCall"] != DBNull.Value ? (int)row["CountOfficePhoneCall"] : 0,
                    CountMobilePhoneCall = row["CountMobilePhoneCall"] != DBNull.Value ? (int)row["CountMobilePhoneCall"] : 0,
                    CountOtherPhoneCall = row["CountOtherPhoneCall"] != DBNull.Value ? (int)row["CountOtherPhoneCall"] : 0,
                    HasBadEmail = row["HasBadEmail"] as bool?,
                    HasBadPhone = row["HasBadPhone"] as bool?,
                    GMTOffset = (double)row["GMTOffset"],
                    TimeZone = TimeZoneConstants.SupportedTimeZones.FirstOrDefault(tz => tz.OffsetTime == row["IANAName"]?.ToString()).Id,
                    Disposition = (DispositionCode)(byte)row["Disposition"],
                    AccountNumber = row["AccountNumber"] as string,
                    IsCompleted = (bool)row["IsCompleted"],
                    Delivery = new Delivery()
                    {
                        AccountNumber = row["AccountNumber"] as string,
                        BlobName = row["IDFile"] as string,
                        BatchCreationDate = row["BCreationDate"] as DateTime?,
                        Comment = (string)row["DesComment"],
                        Description = (string)row["BDescription"],
                        Id = (int)row["IDBat"]
                    },
                    CATI = respondentDataSet.Tables["RespondentCATI"].Select($"IDResp = {(int)row["IDResp"]}").Select(r => new CATI()
                    {
                        Comment = (string)r["Comment"],
                        CreationDate = (DateTime)r["CreationDate"],
                        Id = (int)r["IDCATI"],
                        RespondentId = (int)r["IDResp"],
                        UserId = (int)r["IDUser"]
                    }).FirstOrDefault(),
                    Historics = CreateHistorics(respondentDataSet.Tables["Historic"].Select($"IDResp = {(int)row["IDResp"]}")),
                    Answers = CreateAnswers(respondentDataSet.Tables["Response"].Select($"IDResp = {(int)row["IDResp"]}")),
                };
            }
        }

        /// <summary>
        /// Trims the external id and left-pads it with zeros to 10 characters, so " 123 " becomes
        /// "0000000123". Ids already 10 or more characters long keep their length. A
        /// whitespace-only id is left as it was, untrimmed, and a null id stays null.
        /// </summary>
        private IEnumerable<API.WebAPI.Definition.Respondent.Respondent> AddExternalIdPadding(IEnumerable<API.WebAPI.Definition.Respondent.Respondent> respondents)
        {
            foreach (var respondent in respondents)
            {
                if (respondent.ExternalId != null)
                {
                    string externalId = respondent.ExternalId.Trim();
                    if (!string.IsNullOrEmpty(externalId))
                        respondent.ExternalId = externalId.PadLeft(10, '0');
                }
                yield return respondent;
            }
        }

        /// <inheritdoc cref="CreateOrUpdateRespondentWithResponses(API.WebAPI.Definition.Respondent.Respondent, SurveyDataModel.Respondent, bool, bool, int, out bool, IPanelDataCache, DateTime?, bool, bool)" />
        public virtual SurveyDataModel.Respondent CreateOrUpdateRespondentWithResponses(API.WebAPI.Definition.Respondent.Respondent apiRespondent, SurveyDataModel.Respondent respondent,
            bool autoSynchronizePanelData, bool createHistory, int userId, IPanelDataCache panelDataCache = null, DateTime? creationDate = null, bool isOffline = false, bool force = false)
        => CreateOrUpdateRespondentWithResponses(apiRespondent, respondent, autoSynchronizePanelData, createHistory, userId, out _, panelDataCache, creationDate, isOffline, force);

        /// <summary>
        /// Returns null when apiRespondent is null. Otherwise it returns the created or updated
        /// entity. hasErrors is set only when a new offline respondent was saved but a later step
        /// failed; in every other case a failure is rethrown.
        /// </summary>
        public virtual SurveyDataModel.Respondent CreateOrUpdateRespondentWithResponses(API.WebAPI.Definition.Respondent.Respondent apiRespondent, SurveyDataModel.Respondent respondent,
            bool autoSynchronizePanelData, bool createHistory, int userId, out bool hasErrors, IPanelDataCache panelDataCache = null, DateTime? creationDate = null, bool isOffline = false, bool force = false)
        {
            bool isNewRespondent = false;
            hasErrors = false;

            if (apiRespondent == null)
                return null;
            // A null creationDate becomes the current UTC time, and DateTime.MinValue becomes
            // SqlDateTime.MinValue so it can be stored. Any other value is kept as given.
            creationDate = creationDate.HasValue ? (creationDate == DateTime.MinValue ? (DateTime)SqlDateTime.MinValue : creationDate) : DateTime.UtcNow;
            if (respondent == null)
            {
                // Checks that the survey's respondent license counter allows one more before
                // anything is created.
                Context.License.Assert(LicenseCounterType.MaxRespondents, 1, SurveyId);
                respondent = new SurveyDataModel.Respondent()
                {
                    CodeResult = ((byte)0).ToString(CultureInfo.InvariantCulture),
                    Disposition = 0,
                    IsActive = true,
                    CreationDate = creationDate,
                    ModifiedDateTime = creationDate,
                };
                // A new offline respondent belongs to the sending user. It acquires a license when
                // it is completed or when at least 5 displayed questions were answered. For
                // example, 7 answers of which 3 are excluded variable types count as 4, so the
                // respondent acquires one only if completed.
                if (isOffline)
                {
                    respondent.OfflineUserId = userId;
                    respondent.Location = (byte)SurveyDataAccessLocation.Offline;
                    if (!string.IsNullOrEmpty(apiRespondent.OfflineUUID))
                        respondent.OfflineUUID = Guid.Parse(apiRespondent.OfflineUUID);
                    int nbrAnswered = apiRespondent.DisplayedAnsweredQuestionsCount ?? GetCountDisplayedAnsweredQuestions(apiRespondent.Answers);
                    respondent.AcquiredLicense = (apiRespondent.DispositionCode == API.Enums.DispositionCode.Completed) || nbrAnswered >= 5;
                }

                UnitOfWork.Respondents.Add(respondent);
                // Saving here gives the new respondent its database id, which the PIN duplicate
                // check, the case assignment manager and the log messages below use.
                UnitOfWork.SaveChanges();
                isNewRespondent = true;

                if (createHistory)
                    // this keeps the respondent entity up to date since the trigger will update RespondentActivitySummaries
                    respondent.RespondentActivitySummary = UnitOfWork.RespondentActivitySummaries.FirstOrDefault(r => r.RespondentId == respondent.Id);

            }
            else
            {
                // For an existing respondent, offline data is applied only when no other user
                // holds it, or when force is set.
                if (isOffline)
                {
                    //Existing synch respondent (no sync conflict)  => previous synch from browser
                    if (respondent.Location == (byte)SurveyDataAccessLocation.Synchronized)
                    {
                        // A synchronized respondent still held by this user is released, and the
                        // offline payload is dropped.
                        if (respondent.OfflineUserId == userId)
                        {
                            respondent.OfflineUserId = null;
                            UnitOfWork.SaveChanges();
                        }
                        return respondent; //Ignore offline respondent from browser
                    }

                    //Modified offline respondent => New offline from browser or previous synch from mobile
                    if (respondent.OfflineUserId == null || respondent.OfflineUserId == 0)
                        respondent.Location = (byte)SurveyDataAccessLocation.Synchronized;
                    else if (respondent.OfflineUserId != userId && !force) //  ID AND UUID
                        return respondent;

                    // AcquiredLicense is only ever switched on here, never cleared.
                    int nbrAnswered = apiRespondent.DisplayedAnsweredQuestionsCount ?? GetCountDisplayedAnsweredQuestions(apiRespondent.Answers);
                    respondent.AcquiredLicense = respondent.AcquiredLicense || (apiRespondent.DispositionCode == API.Enums.DispositionCode.Completed)
                        || nbrAnswered >= 5;
                }
            }

            try
            {
                // The completion state is captured before the incoming disposition overwrites it,
                // because UpdateRespondentResponses needs the previous value.
                bool wasCompleted = respondent.IsCompleted;

                // True when completion flips in either direction. For example, a stored Completed
                // disposition with an incoming Partial gives true, and the global quota is later
                // decremented.
                bool completionChanged = apiRespondent.DispositionCode != API.Enums.DispositionCode.Completed &&
                    (int?)respondent.Disposition == (int)API.Enums.DispositionCode.Completed ||
                    apiRespondent.DispositionCode == API.Enums.DispositionCode.Completed &&
                    (int?)respondent.Disposition != (int)API.Enums.DispositionCode.Completed;

                // Blank incoming email or phone values never erase stored ones.
                if (!string.IsNullOrWhiteSpace(apiRespondent.Email))
                    respondent.Email = apiRespondent.Email;
                if (!string.IsNullOrWhiteSpace(apiRespondent.Phone))
                    respondent.Phone = apiRespondent.Phone;

                // The appointment is clamped into the SqlDateTime range so the save cannot fail on
                // out-of-range dates.
                respondent.AppointmentDate = apiRespondent.Appointment ?? respondent.AppointmentDate;
                if (respondent.AppointmentDate < (DateTime)SqlDateTime.MinValue)
                    respondent.AppointmentDate = (DateTime)SqlDateTime.MinValue;

                if (respondent.AppointmentDate > (DateTime)SqlDateTime.MaxValue)
                    respondent.AppointmentDate = (DateTime)SqlDateTime.MaxValue;
                if (apiRespondent.Language != null)
                    respondent.LanguageCode = apiRespondent.Language;

                respondent.TimeZone = apiRespondent.TimeZone ?? respondent.TimeZone;

                respondent.LastCallDate = apiRespondent.InterviewDateTime ?? respondent.LastCallDate;
                // ModifiedDateTime only moves forward. An older creationDate leaves a newer stored
                // value in place.
                respondent.ModifiedDateTime = respondent.ModifiedDateTime == null || creationDate > respondent.ModifiedDateTime ? creationDate : respondent.ModifiedDateTime;
                respondent.ModifiedBy = userId;

                if (apiRespondent.DispositionCode != null)
                {
                    respondent.IsCompleted = apiRespondent.DispositionCode == API.Enums.DispositionCode.Completed;
                    // CodeResult stores the numeric disposition as text, for example "3" for code
                    // 3.
                    respondent.CodeResult = ((byte)apiRespondent.DispositionCode).ToString();
                    respondent.Disposition = (byte)apiRespondent.DispositionCode;
                }

                // A PIN already used by another respondent is replaced by an empty string instead
                // of being rejected.
                if (!string.IsNullOrWhiteSpace(apiRespondent.Pin))
                    respondent.PIN = ValidateDuplicatePin(respondent.Id, apiRespondent.Pin) ? apiRespondent.Pin : string.Empty;
                if (apiRespondent.Active.HasValue)
                    respondent.IsActive = apiRespondent.Active.Value;

                // The last-question fields are reset on every call and set again only when the API
                // respondent names a question.
                respondent.LastCompletedQuestionId = null;
                respondent.LastCompletedQuestionName = "";

                if (!string.IsNullOrEmpty(apiRespondent.LastAnsweredQuestion))
                {
                    var mainQuestionnaire = Context.Questionnaire.Get(SurveyId);
                    var publishedQuestionnaire = Context.Questionnaire.Get(SurveyId, mainQuestionnaire.GetPublishedVersion());
                    // If the name is not found in the published questionnaire, the error is
                    // logged, the id stays null, and the name is still stored.
                    try
                    {
                        respondent.LastCompletedQuestionId = publishedQuestionnaire.GetQuestionIdByName(apiRespondent.LastAnsweredQuestion);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, "Unable to get last answered question id for respondent id {0}", respondent.Id);
                    }
                    respondent.LastCompletedQuestionName = apiRespondent.LastAnsweredQuestion;
                }

                // Only a positive integer external id is copied, so "0000000123" gives 123.
                // Non-numeric values, zero and negative values leave CommandCenterId unchanged.
                if (int.TryParse(apiRespondent.ExternalId, out var externalId) && externalId > 0)
                    respondent.CommandCenterId = externalId;

                if (isOffline)
                    UpdateRespondentBlockMatrices(apiRespondent, respondent);

                UpdateRespondentResponses(isNewRespondent, respondent, apiRespondent.Answers, userId, autoSynchronizePanelData, wasCompleted, ResponseSourceType.Offline, panelDataCache);
                UpdateRespondentCati(respondent, apiRespondent.RespondentCati);

                // Adds 1 to the global quota when the respondent becomes completed and subtracts 1
                // when it stops being completed.
                if (completionChanged)
                    IncrementGlobalQuota(apiRespondent.DispositionCode == API.Enums.DispositionCode.Completed ? 1 : -1);

                if (createHistory)
                {
                    // When history is created, LastCallDate is taken from the interview time, or
                    // falls back to the normalized creationDate.
                    respondent.LastCallDate = apiRespondent.InterviewDateTime ?? creationDate;
                    try
                    {
                        CreateRespondentHistoric(apiRespondent, respondent, userId);
                    }
                    catch (Exception e)
                    {
                        // A history failure does not stop the update; only a new offline
                        // respondent reports it through hasErrors.
                        if (isOffline && isNewRespondent)
                            hasErrors = true;
                        Logger.Error(e, "Unable to add history for respondent id {0}", respondent.Id);
                    }
                    if (isOffline && apiRespondent.InterviewDateTime == null)
                        Logger.Warning("InterviewDateTime sent by VMO for respondent id {0} is null. UTCNow will be used for ResLastCallDate.", respondent.Id);
                }
                if (isOffline)
                {
                    // Call the case assignment manager to determine if based on QDB case assignment dynamic variables if it has to be excluded
                    // (used for multi user loop and for wrong answers)
                    var caseAssignmentManager = new CaseAssignmentManager(ClientId, SurveyId, true);
                    var evaluateResult = caseAssignmentManager.Evaluate(respondent.Id);
                    // An Undefined location from the case assignment leaves the respondent's owner
                    // and location as they are.
                    if (evaluateResult.Location != SurveyDataAccessLocation.Undefined)
                    {
                        respondent.OfflineUserId = evaluateResult.OfflineUserId;
                        respondent.Location = (byte)evaluateResult.Location;
                    }
                }
                // Writes the database id back onto the API object so the caller can see it.
                apiRespondent.Id = respondent.Id;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                // A new offline respondent is already saved at this point, so it is returned with
                // hasErrors set rather than thrown.
                if (isOffline && isNewRespondent)
                {
                    hasErrors = true;
                    Logger.Error(e, "VMO respondent created with errors. Respondent id {0}", respondent.Id);
                }
                else throw;
            }
            finally
            {
                // Runs on success and on failure alike, including for updates of existing
                // respondents, which made no license assertion.
                Context.License.SendNotifications(LicenseCounterType.MaxRespondents, SurveyId);
            }

            return respondent;
        }

        /// <summary>
        /// A variable counts as excluded when its question type is Description, RespondentMetaData,
        /// Timer or SecuredTemporaryVariable. An unknown variable name, or a variable without a
        /// question, is not excluded.
        /// </summary>
        public bool IsVariableExcludedForMinAnswersCompletion(int surveyId, string variableName)
        {
            var mainQuestionnaire = Context.Questionnaire[surveyId, 0];
            var variable = mainQuestionnaire.GetVariableByName(variableName);
            return variable != null && new[] { "Description", "RespondentMetaData", "Timer", "SecuredTemporaryVariable" }.Contains(variable.Question?.Type.Name);
        }

        /// <summary>
        /// Counts the answers whose variables are not excluded, and treats a null list as zero.
        /// Each answer triggers one questionnaire lookup.
        /// </summary>
        private int GetCountDisplayedAnsweredQuestions(IEnumerable<API.WebAPI.Definition.Respondent.Answer> answers)
        {
            if (answers == null) return 0;
            return answers.Where(a => !IsVariableExcludedForMinAnswersCompletion(SurveyId, a.VariableName))
                          .Count();
        }

        /// <summary>
        /// The existing matrices are cleared first, so a null MatrixByBlockName leaves the
        /// respondent with none. Block names that are missing from the published questionnaire
        /// version are skipped.
        /// </summary>
        private void UpdateRespondentBlockMatrices(API.WebAPI.Definition.Respondent.Respondent apiRespondent, SurveyDataModel.Respondent respondent)
        {
            respondent.RespondentBlockMatrices.Clear();

            if (apiRespondent.MatrixByBlockName == null)
                return;

            var mainQuestionnaire = Context.Questionnaire.Get(SurveyId);
            var publishedQuestionnaire = Context.Questionnaire.Get(SurveyId, mainQuestionnaire.GetPublishedVersion());

            foreach (var matrixByBlock in apiRespondent.MatrixByBlockName)
            {
                var blockId = publishedQuestionnaire.GetBlockIdByName(matrixByBlock.Key);
                if (blockId != null)
                    respondent.RespondentBlockMatrices.Add(new SurveyDataModel.RespondentBlockMatrix() { BlockId = blockId.Value, CurrentMatrix = matrixByBlock.Value });
            }
        }

        /// <summary>
        /// Appends a history row numbered one above the highest CallNumber, or 1 when there is
        /// none, with the current UTC time. It carries over the last row's
        /// PreviousInterviewDateTime and interviewer expression.
        /// </summary>
        private Historic CreateRespondentHistoric(SurveyDataModel.Respondent respondent, API.Enums.DispositionCode disposition)
        {
            int callNumber = 1;
            DateTime? prevInterviewDateTime = null;
            string prevInterviewerExpression = string.Empty;
            var history = respondent.Historics.OrderByDescending(h => h.CallNumber).FirstOrDefault();
            if (history != null)
            {
                callNumber = history.CallNumber + 1;
                prevInterviewDateTime = history.PreviousInterviewDateTime;
                prevInterviewerExpression = string.IsNullOrWhiteSpace(history.InterviewerExpression) ? string.Empty : history.InterviewerExpression;
            }

            var historic = new Historic
            {
                CallNumber = callNumber,
                Result = ((byte)disposition).ToString(),
                InterviewDateTime = DateTime.UtcNow,
                PreviousInterviewDateTime = prevInterviewDateTime,
                InterviewerExpression = prevInterviewerExpression,
                ProjectId = respondent.ProjectId
            };
            respondent.Historics.Add(historic);
            return historic;
        }

        /// <summary>
        /// Builds a history row from the API respondent, then numbers it and saves it inside a
        /// transaction, updating the respondent's call count and total duration.
        /// </summary>
        private void CreateRespondentHistoric(API.WebAPI.Definition.Respondent.Respondent apiRespondent, SurveyDataModel.Respondent respondent, int? userId)
        {
            int duration = 0;
            // The default of New is written onto the API object itself, so the caller sees it
            // afterwards. The respondent's stored disposition is not changed by it.
            if (apiRespondent.DispositionCode == null)
                apiRespondent.DispositionCode = API.Enums.DispositionCode.New;

            // Duration comes from the API history with the highest Number. If that is 0 or
            // missing, a positive CallDuration is used instead.
            var lastHisto = apiRespondent.Histories?.OrderByDescending(h => h.Number)?.FirstOrDefault();
            if (lastHisto != null)
                duration = lastHisto.Duration;
            if(duration == 0 && (apiRespondent.CallDuration != null && apiRespondent.CallDuration > 0))
                duration = apiRespondent.CallDuration.Value;

            // The user name comes from the API respondent's user when one is set, otherwise from
            // userId, otherwise it is empty.
            var history = new Historic
            {
                Result = ((byte)apiRespondent.DispositionCode).ToString(),
                InterviewDuration = duration,
                InterviewDateTime = apiRespondent.InterviewDateTime ?? DateTime.UtcNow,
                StartQuestionName = apiRespondent.FirstAnsweredQuestion,
                EndQuestionName = apiRespondent.LastAnsweredQuestion,
                LastDisplayedQuestionName = apiRespondent.LastAnsweredQuestion,
                Ip = apiRespondent.Host,
                Referrer = apiRespondent.Referrer,
                UserAgent = apiRespondent.UserAgent,
                UserName = apiRespondent.UserId == null
                    ? (userId == null ? string.Empty : Context.User.GetUserName((int)userId))
                    : Context.User.GetUserName((int)apiRespondent.UserId)
            };

            // Device and location values go to both the new history row and the respondent's
            // activity summary, so RespondentActivitySummary must be loaded, as the creating path
            // does after its first save.
            if (apiRespondent.Device != null)
            {
                history.DeviceType = respondent.RespondentActivitySummary.DeviceType = (byte)apiRespondent.Device.Type;
                history.DeviceOs = respondent.RespondentActivitySummary.DeviceOs = (byte)apiRespondent.Device.OS;
                history.DeviceOsVersion = respondent.RespondentActivitySummary.DeviceOsVersion = apiRespondent.Device.OSVersion;
                history.DeviceBrowser = respondent.RespondentActivitySummary.DeviceBrowser = (byte)apiRespondent.Device.Browser;
                history.DeviceBrowserVersion = respondent.RespondentActivitySummary.DeviceBrowserVersion = apiRespondent.Device.BrowserVersion;
            }

            if (apiRespondent.Location != null)
            {
                history.LocationLatitude = respondent.RespondentActivitySummary.LocationLatitude = apiRespondent.Location.Latitude;
                history.LocationLongitude = respondent.RespondentActivitySummary.LocationLongitude = apiRespondent.Location.Longitude;
            }

            // The last call number is read and the new row saved in one ReadCommitted transaction.
            // If SaveChanges throws, the scope is never completed and the work is rolled back.
            using (var scope = new TransactionScope(TransactionScopeOption.Required, new TransactionOptions { IsolationLevel = System.Transactions.IsolationLevel.ReadCommitted }))
            {
                var lastHistory = respondent.Historics.OrderByDescending(h => h.CallNumber).FirstOrDefault();
                string prevInterviewerExpression = string.Empty;
                if (lastHistory != null)
                {
                    history.CallNumber = lastHistory.CallNumber + 1;
                    history.PreviousInterviewDateTime = lastHistory.InterviewDateTime;
                    prevInterviewerExpression = string.IsNullOrWhiteSpace(lastHistory.InterviewerExpression) ? string.Empty : lastHistory.InterviewerExpression;
                }
                else history.CallNumber = 1;

                history.InterviewerExpression = prevInterviewerExpression;
                respondent.Historics.Add(history);
                // CallCount follows the new call number. Duration is the sum over all history
                // rows, so rows of 120 and 300 seconds give 420.
                respondent.CallCount = history.CallNumber;
                respondent.RespondentActivitySummary.Duration = respondent.Historics.Sum(x => x.InterviewDuration);
                UnitOfWork.SaveChanges();
                scope.Complete();
            }
        }
        #endregion
    }
}
