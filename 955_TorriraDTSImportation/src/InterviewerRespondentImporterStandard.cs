/*
 * Imports respondent records from a DTSRespondentReader into one project's database as a single
 * importation wave, writing each record's respondent row, responses, PIN, call history and
 * history-log entries. Either Execute overload calls InitializeImportation first, which opens the
 * project client, loads the questionnaire, fills the question cache and creates the
 * CaseActionHistory row whose id becomes importationWaveNo. It then reads records in transactions
 * of 200, and sends each to ProcessRespondent. ProcessRespondent picks and checks a respondent
 * number, then calls InsertRespondent or UpdateRespondent according to the duplicate-record
 * option. FinalizeImportation always runs afterwards; only on success does it recalculate the
 * project, run quotas and report duplicate PINs. The progress bar is split in two: the import
 * fills 0–50% and the quota calculation fills 50–100%.
 */
using NLog;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Torrira.Common.Collections;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using Torrira.DTS.Adaptor;
using DtsRespondentXmlReader = Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.DTS.Configuration;
using Torrira.Service;

namespace Torrira.DTS.Importation
{
    /// <summary>
    /// Interviewer implentation of stardard respondent importation
    /// </summary>
    public class InterviewerRespondentImporterStandard : DTSRespondentImporter
    {
        #region Constants
        // Constant declaration
        private const string VOXCOSQLERROR_DUPLICATEPHONENO = "VOXCOERROR_1000";
        /// <summary>
        /// Marker searched for in SqlException messages when the error number is 50000; a match
        /// makes InsertRespondent rethrow the SQL message as an importer exception, which stops the
        /// import under every duplicate-record option except Ignore.
        /// </summary>
        private const string VOXCOSQLERROR_PINGENERATIONFAILURE = "VOXCOERROR_1001";
        /// <summary>
        /// Unique index name on the PIN table. When a SqlException from the PIN insert in
        /// InsertRespondent contains this text (compared upper-cased), the respondent id goes into
        /// duplicatePINsList and the import continues.
        /// </summary>
        private const string VOXCOSQLERROR_UNIQUECONSTRAINT_PIN_FAILURE = "IX_RespondentPIN";
        /// <summary>
        /// Primary key name looked for in 2627 (duplicate key) messages; a match turns the error
        /// into a duplicate respondent number message, with the phone added when one is known.
        /// </summary>
        private const string VOXCOSQLERROR_DUPLICATEREPONDEND = "PK_Respondent";
        /// <summary>
        /// Looked for in the importer exception message under the Ignore duplicate-record option;
        /// that exception is rethrown only when the duplicate-phone option is Abort, and is
        /// otherwise swallowed.
        /// </summary>
        private const string VOXCOSQLERROR_PHONEDUPLICATE = "DuplicatePhoneNumber";

        /// <summary>
        /// Upper bound on the parsed respondent number, checked in ProcessRespondent just before
        /// inserting; reaching it throws the exceed-max-start-number message.
        /// </summary>
        private const long MAX_VALUE_EXPORTATION = 10000000000;
        private const string UpdateResponseSQL = "exec sp_ImportRespondentResponse " +
            " @projectId, @userId, 0, @resRespondent, @question{0}, {1}, {2}, @value{0}, @openEnd{0}, 0, 0, N'Importation', @isNew;";
        private const string UpdateHistoricResponseSQL = "exec VX_sp_InsertHistoricResponse " +
            "@resRespondent, {0}, @question{3}, {1}, {2}, @content{3}, @openEnd{3}, @userId;";
        /// <summary>
        /// Run once per respondent after all of its calls are imported. It copies the record's
        /// call-state fields onto the row and sets resCall to 1 for every respondent that reaches
        /// this step.
        /// </summary>
        private const string UpdateRespondentForCallHistory = "UPDATE respondent SET resLastCallDate=@resLastCallDate, resCallCount=@resCallCount, resCallBackDate=@resCallBackDate, " +
                "resCall=1, resWaveNo=@resWaveNo, resCodeResult=@resCodeResult, resCompleted=@resCompleted, resPriority=@resPriority, resTimeSlot=@resTimeSlot,RestrictionOverride = @RestrictionOverride " +
                "WHERE resrespondent=@resRespondent ;";

        /// <summary>
        /// Positional insert that relies on the RespondentPIN column order: respondent, PIN,
        /// project, user, then timestamp.
        /// </summary>
        private const string InsertRespondentPinSQL = "INSERT INTO RespondentPIN " +
                         "VALUES (@resRespondent, @pin, @projectId, @userId, GETUTCDATE())";
        #endregion

        #region Private members

        /// <summary>
        /// Id returned by VX_Sp_InsertCaseActionHistory for this run. It is stored as
        /// resWaveImportNo on inserted respondents, written to S_VIM, used to tag history details
        /// and quota calculation, and passed to VX_Sp_CancelImportationWave on failure. It is 0
        /// until InitializeImportation creates the history row.
        /// </summary>
        int importationWaveNo = 0;

        /// <summary>
        /// Project questionnaire used for question lookups by alias, language indexes and the INT
        /// choice lookup; loaded in InitializeImportation and ExecutePreview.
        /// </summary>
        DBQuestionnaire questionnaire;

        /// <summary>
        /// Project database client. It is opened in InitializeImportation and set to null in the
        /// Execute finally block, so every helper that uses it works only while an Execute call is
        /// running.
        /// </summary>
        VxDbClient dbClient;

        /// <summary>
        /// Sent to sp_ImportRespondent. It starts from the option value, but processing any TZONE
        /// response clears it, and it stays false for all later records of the run.
        /// </summary>
        bool extractTimeZoneFromAreaCode = false;

        /// <summary>
        /// S_DIM and S_VIM questions of the questionnaire, or null when absent. When present,
        /// AddAutoGeneratedValues writes a date and the wave number to them on each inserted or
        /// updated record.
        /// </summary>
        private DBQuestion sdimQuestion;
        private DBQuestion svimQuestion;

        /// <summary>
        /// Maps a question alias to its DBQuestion and is read for code widths. ExtractQuestions
        /// fills it from the mapped questions plus S_DIM and S_VIM.
        /// </summary>
        private Hashtable questions;
        /// <summary>
        /// Opened on the first duplicate phone ignored in a run; every later ignored phone is
        /// appended, and FinalizeImportation closes it.
        /// </summary>
        private StreamWriter duplicatePhoneNumbersFile;
        /// <summary>
        /// Respondent ids whose explicit PIN insert hit the unique PIN index; listed in the success
        /// message when the run ends without error.
        /// </summary>
        private List<string> duplicatePINsList;
        /// <summary>
        /// cache used for the respondent update, to avoid works when linking the respondent with the importation files
        /// </summary>
        private readonly IDictionary<string, string> _existingRespondentsFromResponse;
        /// <summary>
        /// Trimmed phone numbers already seen. Under the Ignore phone option it is filled from the
        /// database first. RespondentPhoneAlreadyExist adds each new number, so a repeat later in
        /// the same file is also caught. It is cleared at the end of each Execute.
        /// </summary>
        private readonly Dictionary<string, bool> existingResPhone = new Dictionary<string, bool>();
        /// <summary>
        /// Upper-cased user name mapped to user id; built on first use through AgentToIDMap and
        /// reset in InitializeImportation.
        /// </summary>
        private Dictionary<string, int> agentToIDMap;
        private bool isDollarI_Imported = false;
        private bool isDollarIN_Imported = false;

        #region CAPI Extension
        /// <summary>
        /// Cached answer of IsCapiEnabled; null until the first query.
        /// </summary>
        private bool? capiEnabled;
        #endregion

        /// <summary>
        /// Timing accumulators updated in the finally block of InsertRespondent. _averageTime sums
        /// elapsed ticks and _countImportedRespondent counts calls, failed ones included.
        /// </summary>
        private long _executionTime;
        private long _countImportedRespondent;
        private long _averageTime;
        #endregion

        #region Private Method

        #region ProgressReporting

        // Note: The ProgressAtignement parameter is used to differentiate between the respondent importation and
        // the quota calculation. The importation uses 50% of the progress bar and the quota calculation is using the
        // next 50%.

        private void DoImportationProgress(double _currentRecord, double _recordCount)
        {
            // Maps record progress onto the first half of the bar: 30 of 120 records gives (0.25 ×
            // 100) / 2 = 12.5.
            observer.ProgressPercentage = ((_currentRecord / _recordCount) * 100) / 2;
        }

        private void DoImportationProgress(double _absoluteProgress)
        {
            // Used when the reader cannot count its records; the reader's own percentage is
            // halved, so 80 becomes 40.
            observer.ProgressPercentage = (_absoluteProgress / 2);
        }

        private void DoQuotaCalculationProgress(double _currentStrata, double _strataCount)
        {
            // Maps quota strata onto the second half of the bar: 3 of 4 strata gives 50 + 75 / 2 =
            // 87.5.
            observer.ProgressPercentage = 50 + ((_currentStrata / _strataCount) * 100) / 2;
        }

        #endregion

        /// <summary>
        /// Returns 0 for aliases not in the questions cache. Callers that cut content to this width
        /// therefore store an empty value for such aliases, while ExecutePreview skips truncation
        /// when the width is 0.
        /// </summary>
        private int GetQuestionCodeWidth(string _questionAlias)
        {
            object _question = questions[_questionAlias];
            if (_question == null)
                return 0;

            return ((DBQuestion)_question).CodeWidth;
        }

        /// <summary>
        /// Cancels the whole wave on the server by its id. Execute calls it after a failure, except
        /// under UpdateResponsesOnly; batches of 200 that were already committed are handled by
        /// this procedure, not by the transaction rollback.
        /// </summary>
        private void RollBackImportation()
        {
            if (dbClient != null)
                dbClient.ExecuteStoredProc("VX_Sp_CancelImportationWave", new[] { new VxDbParameter(VxDbType.Int, "@importationWaveNo", (object)importationWaveNo) });
        }
        #region Log-debug added for timing and preview. These debug added for diagnosing huge time lag during importation
        /// <summary>
        /// Creates the history row for this run from the user id and the bare file name (the
        /// directory part is dropped). It returns the new action id, which InitializeImportation
        /// uses as importationWaveNo.
        /// </summary>
        private int InsertCaseActionHistory(string _sourceName)
        {
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.InsertCaseActionHistory. Execute VX_Sp_InsertCaseActionHistory Started at {_start}");
            int _actionId = Convert.ToInt32(dbClient.RetrieveScalar("exec VX_Sp_InsertCaseActionHistory @userId, @fileName",
                    new[] { new VxDbParameter("userId", ((DTSTaskConfiguration)options).UserId),
                    new VxDbParameter("fileName", Path.GetFileName(_sourceName)) }));
            TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.InsertCaseActionHistory. Execute VX_Sp_InsertCaseActionHistory Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
            return _actionId;
        }
        #endregion

        /// <summary>
        /// Writes the final importedRecordsCount into the run's history row; it is called only from
        /// the success path of FinalizeImportation.
        /// </summary>
        private void UpdateCaseActionHistory()
        {
            string SqlUpdateCaseActionHistory = ""; 
            SqlUpdateCaseActionHistory = @"UPDATE CaseActionHistory SET ";
            SqlUpdateCaseActionHistory += "  CaseCount = @RecordCount "; 
            SqlUpdateCaseActionHistory += "  WHERE ActionId = @ActionId; ";
            VxDbParameter[] p = new VxDbParameter[]{
                new VxDbParameter(VxDbType.Int, "@ActionId", (object)importationWaveNo),
                new VxDbParameter(VxDbType.Int, "@RecordCount", (object)importedRecordsCount)
            };
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.UpdateCaseActionHistory. Execute UPDATE CaseActionHistory Started at {_start}");
            dbClient.ExecuteNonQuery(SqlUpdateCaseActionHistory, p);
            TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.UpdateCaseActionHistory. Execute UPDATE CaseActionHistory Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
        }

        /// <summary>
        /// Adds one detail row under the wave for a respondent, with mode "Inserted" or "Updated"
        /// as passed by ProcessRespondent after a successful insert or update.
        /// </summary>
        private void UpdateCaseActionHistoryDetail(string _resNumber,string _mode)
        {
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.UpdateCaseActionHistoryDetail. Execute VX_Sp_InsertCaseActionHistoryDetail Started at {_start}");
            dbClient.ExecuteStoredProc("VX_Sp_InsertCaseActionHistoryDetail",
                            new[] { new VxDbParameter(VxDbType.Int, "@ActionId", (object)importationWaveNo),
                            new VxDbParameter(VxDbType.VarChar, "@Mode", _mode),
                            new VxDbParameter(VxDbType.VarChar, "@CaseId", _resNumber),
                            new VxDbParameter(VxDbType.Int, "@UserId", (object)((DTSTaskConfiguration)options).UserId) });

           TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.UpdateCaseActionHistoryDetail. Execute VX_Sp_InsertCaseActionHistoryDetail Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
        }
        /// <summary>
        /// Process the duplicate phone number
        /// </summary>
        /// <param name="_resRespondent"></param>
        /// <param name="_resPhone"></param>
        private void ProcessDuplicatePhoneNo(string _resRespondent, string _resPhone)
        {
            // Abort stops the import by throwing a message built from ## tokens, the phone and the
            // respondent id. Ignore records the phone in a text file and lets the caller skip the
            // record. Any other option does nothing here.
            if (options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.Abort)
            {
                throw new InterviewerRespondentImporterException("##DuplicatePhoneNumber##"
                + " ##PhoneNo##:" + _resPhone
                + " ##Respondent##:" + _resRespondent);
            }
            else if (options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.Ignore)
            {
                if (duplicatePhoneNumbersFile == null)
                {
                    // File name: the project's exported-files directory, then
                    // "DuplicatePhoneNumbers", then the current time in the user's time zone as
                    // yyyyMMddHHmmss, then ".txt".
                    string nameOfFile = SystemConfiguration.ExportedFilesDirectoryForObject(((DTSTaskConfiguration)options).ProjectId)
                            + @"\" + "DuplicatePhoneNumbers" +
                        InternationalService.Instance.NowToUserDateTime(((DTSTaskConfiguration)options).UserTimeZone).ToString("yyyyMMddHHmmss") + ".txt";

                    // Opened in overwrite mode and kept open, so every duplicate of the run goes
                    // into one file.
                    duplicatePhoneNumbersFile = new StreamWriter(nameOfFile, false);
                }
                duplicatePhoneNumbersFile.Write(_resPhone + "\r\n");
            }
        }

        /// <summary>
        /// Générer un PIN aléatoire
        /// </summary>
        /// <param name="_resRespondent"></param>
        private void ImportRandomPIN(string _resRespondent)
        {

            // The server procedure generates the PIN from PINGenerationMASK and files it against
            // PINQuestion; no PIN value is sent from here.
            VxDbParameter[] p = new VxDbParameter[]{
                new VxDbParameter(VxDbType.Int, "@projectId", (object)((DTSTaskConfiguration)options).ProjectId),
                new VxDbParameter(VxDbType.Int, "@userId", (object)((DTSTaskConfiguration)options).UserId),
                new VxDbParameter(VxDbType.VarChar, "@resRespondent", _resRespondent),
                new VxDbParameter(VxDbType.VarChar, "@mask", options.PINGenerationMASK),
                new VxDbParameter(VxDbType.VarChar, "@pinQuestion", options.PINQuestion)
            };
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRandomPIN. Execute sp_ImportRandomPIN Started at {_start}");
            dbClient.ExecuteStoredProc("sp_ImportRandomPIN", p);
            TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRandomPIN. Execute sp_ImportRandomPIN Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
        }

        /// <summary>
        /// Replaces only null; an empty string is passed through unchanged.
        /// </summary>
        private string IsNull(string _value, string _isNullValue)
        {
            return _value ?? _isNullValue;
        }

        /// <summary>
        /// Inserts one new respondent in up to four steps. First it calls sp_ImportRespondent, then
        /// it sends all responses as one batched command. When ImportCallHistory is set, it next
        /// writes each call with its historic responses, and last it copies the call-state fields
        /// onto the respondent row. All of these run inside the transaction that Execute has open.
        /// </summary>
        private void ImportRespondent(DTSRespondent _respondent, string _resRespondent, int _resLanguage, int _resTimeZone, string _resIntervCall,
          bool _resConfidPhone, string _resPhone, int _resSeed, int _dialingMode, int _intLevel, string _resCodeResult)
        {

            // SQL dirty fix... we cannot pass a null to the reader
            if (_resIntervCall == null)
                _resIntervCall = "";

            // new priority if any
            string newResCodeResult = _respondent.GetValue("resCodeResult", "") ?? "";
            // The record's own priority applies only when it carries a result code. A blank or
            // whitespace result code replaces it with FreshSamplePriority, and that value is also
            // what the call-history update writes later.
            int newRespPriority = _respondent.GetIntValue("resPriority", 0);

            if (newResCodeResult.Trim().Equals(string.Empty))
                newRespPriority = options.FreshSamplePriority; //if no result code set, set it to Fresh Sample Priority.

            // Several arguments apply fallbacks. A time zone of 0 falls back to the record's
            // resTimeZone, and dialing mode -1 (no $G) is sent as 0. $CLCA defaults to true and is
            // sent as 1, and CheckPhoneForDuplicate is true unless duplicates are allowed.
            VxDbParameter[] p = new VxDbParameter[]{
                new VxDbParameter("@projectId", ((DTSTaskConfiguration)options).ProjectId),
                new VxDbParameter("@userId", ((DTSTaskConfiguration)options).UserId),
                new VxDbParameter("@resRespondent", _resRespondent),
                new VxDbParameter("@resLanguage", _resLanguage),
                new VxDbParameter("@resTimeZone", _resTimeZone == 0 ?  _respondent.GetIntValue("resTimeZone", 0) : _resTimeZone),
                new VxDbParameter("@resIntervCall", IsNull(_resIntervCall, "")),
                new VxDbParameter("@resConfidPhone", _resConfidPhone),
                new VxDbParameter("@resPhone", IsNull(_resPhone, "")),
                new VxDbParameter("@resPriority", newRespPriority),
                new VxDbParameter("@resWaveImportNo", importationWaveNo),
                new VxDbParameter("@resActive", !options.ImportAsInactiveSample ? 1 : 0),
                new VxDbParameter("@ExtractTimeZoneFromAreaCode", extractTimeZoneFromAreaCode),
                new VxDbParameter("@CheckPhoneForDuplicate", (options.DuplicatePhoneNumbersOption != DuplicatePhoneNumbersOptions.Allow)), /*also check if phone already exists*/
                new VxDbParameter("@resSeed", _resSeed),
                new VxDbParameter("@resCodeResult", _resCodeResult),
                new VxDbParameter("@DialingMode",(_dialingMode == -1 ? 0:_dialingMode)),
                new VxDbParameter("@IntLevel",_intLevel),
                new VxDbParameter("@ResLastCompQuest", _respondent.GetIntValue("ResLastCompQuest", 0)),
                new VxDbParameter("@CyclePhoneNumber", _respondent.GetBoolValue("$CLCA", true) ? 1 : 0),
                new VxDbParameter("@ManualDialing", _respondent.GetIntValue("$MD", 0))
            };
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute dbo.sp_ImportRespondent Started at {_start}.");
            dbClient.ExecuteStoredProc("dbo.sp_ImportRespondent", p);
            TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute dbo.sp_ImportRespondent Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
            #region Importing Responses
            // Every response goes into one command, so a respondent costs one round trip for its
            // responses however many there are.
            if (_respondent.ResponsesCount > 0)
            {
                VxDbCommand updateResponsesCommand = new VxDbCommand();
                List<DTSResponse> responses = _respondent.GetResponses(true);
                for (int i = 0; i < responses.Count; i++)
                {
                    GenerateResponseSQLStatementWithMention(updateResponsesCommand, _resRespondent, responses[i]);
                }

                // The command stays empty when every response was skipped as blank, and then
                // nothing is executed.
                if (updateResponsesCommand.CommandText.Length > 0)
                {
                    updateResponsesCommand.Parameters.AddWithValue("projectId", ((DTSTaskConfiguration)options).ProjectId);
                    updateResponsesCommand.Parameters.AddWithValue("userId", ((DTSTaskConfiguration)options).UserId);
                    updateResponsesCommand.Parameters.AddWithValue("resRespondent", _resRespondent);
                    // isNew is true here and false in UpdateRespondent, which is how the shared
                    // procedure tells an insert from an update.
                    updateResponsesCommand.Parameters.AddWithValue("isNew", true);
                    _start = DateTime.UtcNow;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute updateResponsesCommand) Started at {_start}.");
                    dbClient.ExecuteNonQuery(updateResponsesCommand);
                    _duration = DateTime.UtcNow - _start;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute updateResponsesCommand) Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");


                }
            }
            #endregion Importing Responses

            #region Importing Call History
            //update respondent call status
            DateTime resLastCallDate;
            // A missing or unparseable date becomes the EmptyDateTime value instead of failing the
            // record.
            if (!DateTime.TryParse(_respondent.GetValue("resLastCallDate", ""), out resLastCallDate))
                resLastCallDate = Torrira.Common.DateAndTime.Tools.EmptyDateTime();

            DateTime resCallBackDate;
            if (!DateTime.TryParse(_respondent.GetValue("resCallBackDate", ""), out resCallBackDate))
                resCallBackDate = Torrira.Common.DateAndTime.Tools.EmptyDateTime();
            int RestrictionOverride = _respondent.GetIntValue("RestrictionOverride", 0);


            // import call history
            if (options.ImportCallHistory)
            {
                // update call history
                for (int c = 0; c < _respondent.CallCount; c++)
                {
                    DTSRespondentCall call = _respondent.GetCall(c);
                    // Replaces the call's interviewer name with a user id when $IN is mapped and
                    // the name is known; otherwise the value stays as read.
                    ResolveInterviewerId(call);

                    // A null start or end question is sent as "0".
                    string startQ = (call.CallStartQ == null ? "0" : call.CallStartQ);
                    string endQ = (call.CallEndQ == null ? "0" : call.CallEndQ);


                    // Every call of the respondent gets the same previous-call date, the
                    // respondent's resLastCallDate, not the date of the call before it.
                    DateTime hisPreviousCallDate = Convert.ToDateTime(resLastCallDate);
                    // Positional procedure call: the order of placeholders and inline literals
                    // must match the procedure's parameter list.
                    string CommandText = "exec sp_UpdateRespondentHistory " +
                                   "@projectId, @collectMode, @resRespondent, @callNo, @callInterviewer, @callResult, @callDateTime, @callTimeSlot," +
                                   "@callDuration, 0, @startQ, @endQ, 0, 0, @callWaitTime, @callPauseTime,'', @previousCallDate, '', @phone, @dialingMode, N'0', @notes, " +
                                   "NULL, NULL, @nextCallBack, 1, @caseResult;";
                    VxDbParameter[] parameters = new VxDbParameter[]{
                          new VxDbParameter("projectId", ((DTSTaskConfiguration)options).ProjectId),
                          new VxDbParameter("collectMode", call.CollectMode),
                          new VxDbParameter("resRespondent", _resRespondent),
                          new VxDbParameter("callNo", call.No),
                          new VxDbParameter("callInterviewer", call.CallInterviewer),
                          new VxDbParameter("callResult", call.CallResult),
                          new VxDbParameter("callDateTime", call.CallDateTime.ToString("s")),
                          new VxDbParameter("callTimeSlot", call.HisTimeSlot),
                          new VxDbParameter("callDuration", call.CallDuration),
                          new VxDbParameter("startQ", startQ),
                          new VxDbParameter("endQ", endQ),
                          new VxDbParameter("callWaitTime", call.CallWaitTime),
                          new VxDbParameter("callPauseTime", call.CallPauseTime),
                          new VxDbParameter("previousCallDate", hisPreviousCallDate.ToString("s")),
                          new VxDbParameter("phone", call.Phone),
                          new VxDbParameter("dialingMode", call.DialingMode),
                          new VxDbParameter("notes", call.Notes),
                          new VxDbParameter("nextCallBack", (call.NextCallBack == DateTime.MinValue) ? "" : call.NextCallBack.ToString("s")),
                          new VxDbParameter("caseResult", call.HisCaseResult)
                       };
                    _start = DateTime.UtcNow;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute sp_UpdateRespondentHistory Started at {_start}.");
                    dbClient.ExecuteNonQuery(CommandText, parameters);
                    _duration = DateTime.UtcNow - _start;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute sp_UpdateRespondentHistory Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
                    #region multiple insert historic responses 

                    // Historic responses of one call are collected into a single batch of
                    // VX_sp_InsertHistoricResponse statements.
                    StringBuilder respondentHistoryUpdate = new StringBuilder();
                    List<VxDbParameter> respondentHistoryUpdateParameters =
                    new List<VxDbParameter>(new[]{
                            new VxDbParameter("resRespondent", _resRespondent),
                            new VxDbParameter("userId", ((DTSTaskConfiguration)options).UserId)
                    });

                    // Counts only the mentions that are kept, so parameter suffixes stay unique
                    // and contiguous within the call's batch.
                    int cnt = 0;
                    foreach (KeyValuePair<string, DtsRespondentXmlReader.DTSXMLQuestionResponse> questionResponse in call.QuestionResponses)
                    {
                        foreach (KeyValuePair<long, DtsRespondentXmlReader.DTSXMLMatrix> matrix in questionResponse.Value.Matrixs)
                        {
                            foreach (KeyValuePair<int, DtsRespondentXmlReader.DTSXMLMention> mention in matrix.Value.Mentions)
                            {
                                string content = mention.Value.RpsContent.Trim();
                                // Mentions whose trimmed content is "-", "--" or "---" are not
                                // written as historic responses.
                                if (content.Trim() != "-" && content.Trim() != "--" && content.Trim() != "---")
                                {
                                    respondentHistoryUpdateParameters.Add(new VxDbParameter("content" + cnt, content));
                                    respondentHistoryUpdateParameters.Add(new VxDbParameter("openEnd" + cnt, mention.Value.RpsOpenEnd));
                                    respondentHistoryUpdateParameters.Add(new VxDbParameter("question" + cnt, questionResponse.Key));
                                    respondentHistoryUpdate.AppendFormat(UpdateHistoricResponseSQL, call.No, matrix.Key, mention.Key, cnt);
                                    cnt++;
                                }
                            }
                        }
                    }

                    // Runs only when at least one mention was kept.
                    if (respondentHistoryUpdate.Length > 0)
                    {

                        _start = DateTime.UtcNow;
                        LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute Collection of VX_sp_InsertHistoricResponse Started at {_start}.");
                        dbClient.ExecuteQuery(respondentHistoryUpdate.ToString(), respondentHistoryUpdateParameters.ToArray());
                        _duration = DateTime.UtcNow - _start;
                        LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute Collection of VX_sp_InsertHistoricResponse Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
                    }

                    #endregion
                }
                // Runs once after the call loop whenever ImportCallHistory is set, even for a
                // record with no calls. It writes the record's call count, wave, dates, completion
                // flag, time slot and the priority chosen above.
                p = new VxDbParameter[]{
                        new VxDbParameter("resRespondent", _resRespondent, System.Data.SqlDbType.VarChar),
                        new VxDbParameter(VxDbType.Text, "@resLastCallDate",resLastCallDate.ToString("s")),
                        new VxDbParameter(VxDbType.Text, "@resCallBackDate",resCallBackDate.ToString("s")),
                        new VxDbParameter(VxDbType.Int, "@resCallCount",_respondent.GetIntValue("resCallCount", 0)),
                        new VxDbParameter(VxDbType.Int, "@resWaveNo",_respondent.GetIntValue("resWaveNo", 0)),
                        new VxDbParameter(VxDbType.Text, "@resCodeResult",newResCodeResult),
                        new VxDbParameter(VxDbType.Int, "@resPriority",newRespPriority),
                        new VxDbParameter(VxDbType.Text,"@resCompleted",_respondent.GetBoolValue("resCompleted", false)),
                        new VxDbParameter(VxDbType.Int,"@resTimeSlot",_respondent.GetIntValue("resTimeSlot",0)),
                        new VxDbParameter(VxDbType.Int, "@RestrictionOverride",RestrictionOverride)
                    };
                _start = DateTime.UtcNow;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute UpdateRespondentForCallHistory Started at {_start}");
                dbClient.ExecuteQuery(UpdateRespondentForCallHistory, p);
                _duration = DateTime.UtcNow - _start;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ImportRespondent.Execute UpdateRespondentForCallHistory Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
            }
            #endregion Importing Call History 
        }

        /// <summary>
        /// Appends one response statement to a shared batch command. The parameter label is the
        /// command text length before the append, so it is unique: the first statement gets "0" and
        /// the next gets the length of the first. Blank content is skipped unless
        /// ImportBlankResponse is set, and content longer than the question's code width is cut to
        /// that width.
        /// </summary>
        private void GenerateResponseSQLStatementWithMention(VxDbCommand updateRespondentCommand,
          string _resRespondent, DTSResponse _dtsResponse)
        {
            if (!options.ImportBlankResponse && string.IsNullOrEmpty(_dtsResponse.Content))
                return;

            string openend = _dtsResponse.Openend;

            string content = _dtsResponse.Content ?? "";

            string valueLabel = updateRespondentCommand.CommandText.Length.ToString();

            int questionCodeWidth = GetQuestionCodeWidth(_dtsResponse.QuestionAlias);
            // Truncate the content if it is too long
            if (content.Length > questionCodeWidth)
                content = content.Substring(0, questionCodeWidth);
            string resResponseStatement = String.Format(UpdateResponseSQL, valueLabel, _dtsResponse.MatrixIndex, _dtsResponse.MentionIndex);
            updateRespondentCommand.CommandText += resResponseStatement;
            updateRespondentCommand.Parameters.AddWithValue("question" + valueLabel, _dtsResponse.QuestionAlias);
            updateRespondentCommand.Parameters.AddWithValue("value" + valueLabel, content);
            updateRespondentCommand.Parameters.AddWithValue("openEnd" + valueLabel, openend);
        }

        /// <summary>
        /// Delegates to the common string helper for doubling single quotes.
        /// </summary>
        private string EscapeQuoteInString(string _value)
        {
            return Torrira.Common.String.Tools.EscapeSQLSingleQuote(_value);
        }

        /// <summary>
        /// Inserts one new respondent and returns true. It returns false when the phone is a local
        /// duplicate and the Ignore phone option lets the record be skipped. It builds time zone,
        /// language, result code, interview level and PIN from the mapped fields, then calls
        /// ImportRespondent and adds the PIN. SQL errors come back as
        /// InterviewerRespondentImporterException. Example: a 2627 error naming the respondent key
        /// becomes the duplicate respondent number message.
        /// </summary>
        private bool InsertRespondent(string _resRespondent, int _resLanguage, string _resIntervCall, bool _resConfidPhone, string _resPhone,
            DTSImportationDataMapCollection _dataMapping, DTSRespondent _respondent, DBQuestionnaire _questionnaire, int _resSeed, int _dialingMode)
        {
            var startDate = DateTime.Now;

            try
            {
                int timeZone = 0; // no tz given in file
                int resTimeSlot = 0;
                int intLevel = 0;
                string sRes = "";
                bool autoCreatePin = options.AutoGeneratePIN;
                string pin = "";

                // Despite its name, this flag only means duplicate phones are not allowed, and it
                // gates the local duplicate-phone check.
                bool importFirstMentionPin = options.DuplicatePhoneNumbersOption != DuplicatePhoneNumbersOptions.Allow;

                // Check duplicate phone
                if (importFirstMentionPin
                    && IsRespondentPhoneNumberMapped(_dataMapping)
                    && RespondentPhoneAlreadyExist(_resPhone))
                { ProcessDuplicatePhoneNo(_resRespondent, _resPhone); return false; }


                // Walks the mapping in order, so values from a later mapped field replace those
                // from an earlier one.
                for (int mapIndex = 0; mapIndex < _dataMapping.Count; mapIndex++)
                {
                    DTSImportationDataMap map = _dataMapping[mapIndex];

                    string mappedInterviewerFieldName = map.InterviewerFieldName;

                    if (map.IsQuestion)
                    {
                        if (options.AutoGeneratePIN && mappedInterviewerFieldName == options.PINQuestion)
                            autoCreatePin = options.PINGenerationMASK.Length > 0;
                        else
                        {

                            int responseIndex = 0;
                            // A new dictionary per mapped field, so the first-value-wins rule in
                            // ProcessInterviewerField applies within one field's responses only.
                            Dictionary<string, object> keyValueRespondentData = new Dictionary<string, object>();
                            foreach (var _dtsResponse in _respondent.GetResponses(mappedInterviewerFieldName))
                            {
                                responseIndex++;
                                ProcessInterviewerField(_dtsResponse, keyValueRespondentData);

                                // hold the value for the PIN
                                if (_dtsResponse.Content != null && _dtsResponse.QuestionAlias == options.PINQuestion)
                                {
                                    // Only the first response of the PIN question is kept as the
                                    // PIN, cut to the question's code width.
                                    if (responseIndex == 1)
                                    {
                                        int questionCodeWidth = GetQuestionCodeWidth(_dtsResponse.QuestionAlias);
                                        pin = _dtsResponse.Content.Length > questionCodeWidth
                                               ? _dtsResponse.Content.Substring(0, questionCodeWidth)
                                               : _dtsResponse.Content;

                                        if (options.PINQuestion.Length > 0)
                                            mappedInterviewerFieldName = options.PINQuestion;
                                    }

                                }
                            }


                            // These keys are present only when the current field's responses
                            // included TZONE, LANG, S_RES or an S_RES-derived level.
                            if (keyValueRespondentData.ContainsKey("ResTimeZone"))
                                timeZone = (int)keyValueRespondentData["ResTimeZone"];

                            if (keyValueRespondentData.ContainsKey("ResLanguage"))
                                _resLanguage = (int)keyValueRespondentData["ResLanguage"];

                            if (keyValueRespondentData.ContainsKey("ResCodeResult"))
                            {
                                sRes = (string)keyValueRespondentData["ResCodeResult"];
                                // The S_RES value is also written to the record as resCodeResult,
                                // where ImportRespondent reads it to choose between the record's
                                // priority and the fresh sample priority.
                                _respondent.SetValue("resCodeResult", 1, 1, sRes, "");
                            }

                            if (keyValueRespondentData.ContainsKey("IntLevel"))
                                intLevel = (int)keyValueRespondentData["IntLevel"];

                            // Runs once for each question mapping processed, setting S_DIM and
                            // S_VIM to the same values each time.
                            AddAutoGeneratedValues(_respondent);
                        }
                    }

                    else if (!options.AutoGeneratePIN && mappedInterviewerFieldName == options.PINQuestion)
                        pin = _respondent.GetValue(mappedInterviewerFieldName, "");

                }

                try
                {

                    // With call history, the record's $I, $N, $L and resTimeZone override what was
                    // worked out above; each falls back to the current value when absent.
                    if (options.ImportCallHistory)
                    {
                        _resIntervCall = _respondent.GetValue("$I", _resIntervCall);
                        _resPhone = _respondent.GetValue("$N", _resPhone);
                        _resLanguage = _respondent.GetIntValue("$L", _resLanguage);
                        timeZone = _respondent.GetIntValue("resTimeZone", timeZone);
                    }

                    // The record's own IntLevel replaces the level looked up from S_RES whenever
                    // it is present.
                    intLevel = _respondent.GetIntValue("IntLevel", intLevel);
                    resTimeSlot = _respondent.GetIntValue("resTimeSlot", resTimeSlot);
                    _executionTime = DateTime.Now.Ticks - startDate.Ticks;
                    ImportRespondent(_respondent, _resRespondent, _resLanguage, timeZone, _resIntervCall, _resConfidPhone, _resPhone, _resSeed, _dialingMode,
                        intLevel, sRes);

                    //if pin was imported in #IsQuestion mapping or #PIN mapping
                    if (!string.IsNullOrEmpty(pin))
                    {
                        try
                        {
                            DateTime _start = DateTime.UtcNow;
                            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.InsertRespondent. Execute InsertRespondentPinSQL Started at {_start}");
                            dbClient.ExecuteQuery(InsertRespondentPinSQL,
                                                    new[] { new VxDbParameter("resRespondent", _resRespondent),
                                                    new VxDbParameter("pin", pin),
                                                    new VxDbParameter("projectId", ((DTSTaskConfiguration)options).ProjectId),
                                                    new VxDbParameter("userId", ((DTSTaskConfiguration)options).UserId) });
                            TimeSpan _duration = DateTime.UtcNow - _start;
                            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.InsertRespondent. Execute InsertRespondentPinSQL Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
                        }
                        catch (SqlException sex)
                        {
                            if (sex.Message.ToUpper().Contains(VOXCOSQLERROR_UNIQUECONSTRAINT_PIN_FAILURE.ToUpper()))
                            {
                                duplicatePINsList.Add(_resRespondent);
                            }
                        }
                    }
                    // Auto-generation runs after any explicit PIN, through the server-side
                    // procedure.
                    if (autoCreatePin)
                    {
                        ImportRandomPIN(_resRespondent);
                    }

                    return true;
                }
                catch (SqlException sex)
                {

                    // 50000 is the SQL Server number for a message raised without a message id,
                    // which is how the procedures report the duplicate-phone and PIN-generation
                    // markers.
                    if (sex.Number == 50000)
                    {
                        if (sex.Message.IndexOf(VOXCOSQLERROR_DUPLICATEPHONENO) >= 0)
                        {
                            ProcessDuplicatePhoneNo(_resRespondent, _resPhone);
                            // Steps the auto-numbering counter back by one. Because the error
                            // number is not 2627, the else branch below still rethrows the message
                            // as an importer exception.
                            currentRecordNo -= 1;
                        }
                        else if (sex.Message.IndexOf(VOXCOSQLERROR_PINGENERATIONFAILURE) >= 0)
                        {
                            throw new InterviewerRespondentImporterException(sex.Message, sex);
                        }
                    }
                    // 2627 is SQL Server's primary-key or unique-constraint violation.
                    if (sex.Number == 2627)
                    {
                        if (sex.Message.IndexOf(VOXCOSQLERROR_DUPLICATEREPONDEND) >= 0)
                        {
                            if (!string.IsNullOrEmpty(_resPhone))
                                throw new InterviewerRespondentImporterException("##DuplicateRespondentNumber## ##Respondent##:" + _resRespondent + " ##PhoneNo##:" + _resPhone, sex);
                            else
                                throw new InterviewerRespondentImporterException("##DuplicateRespondentNumber## ##Respondent##:" + _resRespondent, sex);
                        }
                        else
                        {
                            throw new InterviewerRespondentImporterException(sex.Message, sex);
                        }

                    }
                    else
                    {
                        throw new InterviewerRespondentImporterException(sex.Message, sex);
                    }
                }

            }
            finally
            {
                // Runs whether the insert succeeded, was skipped or threw, so the timing totals
                // include every attempt.
                long span = DateTime.Now.Ticks - startDate.Ticks;
                _averageTime += span;
                _countImportedRespondent += 1;
                if (_countImportedRespondent % 500 == 0)
                {
                    new DateTime(_averageTime / _countImportedRespondent).TimeOfDay.TotalMilliseconds.ToString();
                }
            }
        }

        /// <summary>
        /// Whitespace-only input gives an empty string. Otherwise it takes _codeWidth characters
        /// from _substringStartAt when enough characters exist and returns the value unchanged when
        /// not. ("ABCDEF", 2, 3) gives "CDE", while ("ABC", 2, 3) gives "ABC".
        /// </summary>
        private string ParseValueForSQL(string _value, int _substringStartAt, int _codeWidth)
        {
            if (_value.Trim().Length == 0)
                return string.Empty;

            if (_value.Length >= _substringStartAt + _codeWidth)
                return _value.Substring(_substringStartAt, _codeWidth);

            return _value;
        }

        /// <summary>
        /// Automatically generate values for questions
        /// </summary>
        /// <param name="_respondent"></param>
        private void AddAutoGeneratedValues(DTSRespondent _respondent)
        {
            // Writes the auto values straight into the record, where later code reads them like
            // any imported response.
            if (sdimQuestion != null)
            {
                string sdimValue = string.Empty;

                // The code width picks the date format from the local clock: 2 gives day only, 4
                // month and day, 6 a two-digit year with month and day, and 8 or any other width a
                // four-digit year.
                switch (sdimQuestion.CodeWidth)
                {
                    case 2: sdimValue = DateTime.Now.ToString("dd"); break;
                    case 4: sdimValue = DateTime.Now.ToString("MMdd"); break;
                    case 6: sdimValue = DateTime.Now.ToString("yyMMdd"); break;
                    case 8: sdimValue = DateTime.Now.ToString("yyyyMMdd"); break;
                    default: sdimValue = DateTime.Now.ToString("yyyyMMdd"); break;
                }


                _respondent.SetValue("S_DIM", 1, 1, sdimValue, "");
            }

            if (svimQuestion != null)
            {
                // S_VIM receives the wave number as text, so every record of one run shares the
                // same value.
                _respondent.SetValue("S_VIM", 1, 1, importationWaveNo.ToString(), "");
            }
        }





        /// <summary>
        /// Checks whether any mapping row has the given interviewer field name. It turns the
        /// mapping into a DataTable and filters it with a quoted expression on each call. A null or
        /// empty mapping, or a table without that column, gives false.
        /// </summary>
        private bool FieldIsMapped(DTSImportationDataMapCollection _dataMapping, string _interviewerFieldName)
        {
            bool isMapped = false;
            string dataMappingFilter = "InterviewerFieldName = '" + _interviewerFieldName + "'";
            if (_dataMapping != null && _dataMapping.Count > 0)
            {
                DataTable oDataTBL = _dataMapping.ToDataTable("Table");
                if (((oDataTBL != null) && (oDataTBL.Columns.Contains("InterviewerFieldName"))) &&
                   (oDataTBL.Select(dataMappingFilter).Length > 0))
                {
                    isMapped = true;
                }
            }
            return isMapped;
        }

        /// <summary>
        /// $N is the respondent phone field; its mapping decides whether duplicate-phone checks run
        /// at all.
        /// </summary>
        private bool IsRespondentPhoneNumberMapped(DTSImportationDataMapCollection _dataMapping)
        {
            return FieldIsMapped(_dataMapping, "$N");
        }

        /// <summary>
        /// Updates an existing respondent. It collects response and PIN statements into one batch
        /// command, builds an UPDATE of the respondent row from only the values actually provided,
        /// then runs the row update, the batch and any PIN auto-generation, in that order.
        /// Respondents that are not on the server, when that concept is enabled, are left
        /// untouched.
        /// </summary>
        private void UpdateRespondent(string _resRespondent, int _resLanguage, DTSImportationDataMapCollection _dataMapping, DTSRespondent _respondent, int _dialingMode)
        {

            if (IsRespondentOnServer(_resRespondent) == false)
                return;

            int timeZone = 0; // no tz given in file

            string resPhone = null;

            bool autoCreatePin = options.AutoGeneratePIN;

            int language = _resLanguage;
            string lastResCodeResult = null;
            int intLevel = -1;

            VxDbCommand updateRespondentCommand = new VxDbCommand();

            // With an empty mapping, the else branch would do nothing, so only the auto-PIN
            // decision is made.
            if (_dataMapping.Count == 0 && options.AutoGeneratePIN)
                autoCreatePin = options.PINGenerationMASK.Length > 0;

            else
            {
                Dictionary<string, object> keyValueRespondentData = new Dictionary<string, object>();

                bool hasMapping = false;
                for (int mapIndex = 0; mapIndex < _dataMapping.Count; mapIndex++)
                {
                    DTSImportationDataMap map = _dataMapping[mapIndex];
                    string mappedInterviewerFieldName = map.InterviewerFieldName;
                    int responseIndex = 0;
                    // is it a question?
                    if (map.IsQuestion)
                    {

                        foreach (var _dtsResponse in _respondent.GetResponses(mappedInterviewerFieldName))
                        {
                            responseIndex++;
                            ProcessInterviewerField(_dtsResponse, keyValueRespondentData);

                            // Responses with null content write nothing, not even a PIN.
                            if (_dtsResponse.Content != null)
                            {
                                // Check for auto generate pin
                                if (options.AutoGeneratePIN && mappedInterviewerFieldName == options.PINQuestion)
                                {
                                    autoCreatePin = (options.PINGenerationMASK.Length > 0);
                                }
                                else
                                {
                                    // The first response of the PIN question becomes a PIN upsert
                                    // and is still written as a response. The continue, which
                                    // skips writing it as a response, is reached only when
                                    // PINQuestion is empty.
                                    if (mappedInterviewerFieldName == options.PINQuestion && responseIndex == 1)
                                    {
                                        AddRespondentPinUpdate(updateRespondentCommand,
                                            _dtsResponse.Content,
                                            ((DTSTaskConfiguration)options).ProjectId,
                                            ((DTSTaskConfiguration)options).UserId,
                                            _resRespondent);

                                        if (options.PINQuestion.Length > 0)
                                            mappedInterviewerFieldName = options.PINQuestion;
                                        else
                                            continue;
                                    }

                                    // Every other non-null response becomes a response statement;
                                    // hasMapping records that the batch needs its shared
                                    // parameters.
                                    GenerateResponseSQLStatementWithMention(updateRespondentCommand, _resRespondent, _dtsResponse);

                                    hasMapping = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A non-question $N mapping supplies the new phone; without it resPhone
                        // stays null and the phone column is not updated.
                        if (mappedInterviewerFieldName == "$N")
                            resPhone = _respondent.GetValue(mappedInterviewerFieldName, "");

                        if (!options.AutoGeneratePIN && mappedInterviewerFieldName == options.PINQuestion)
                            AddRespondentPinUpdate(updateRespondentCommand, _respondent.GetValue(mappedInterviewerFieldName, ""),
                                ((DTSTaskConfiguration)options).ProjectId, ((DTSTaskConfiguration)options).UserId,
                                _resRespondent);
                    }

                }

                // Shared parameters are added only when response statements exist; PIN statements
                // carry their own uniquely named parameters.
                if (hasMapping)
                {
                    updateRespondentCommand.Parameters.AddWithValue("@projectId", ((DTSTaskConfiguration)options).ProjectId);
                    updateRespondentCommand.Parameters.AddWithValue("@userId", ((DTSTaskConfiguration)options).UserId);
                    updateRespondentCommand.Parameters.AddWithValue("@resRespondent", _resRespondent);
                    updateRespondentCommand.Parameters.AddWithValue("@isNew", false);
                }

                if (keyValueRespondentData.ContainsKey("ResTimeZone"))
                    timeZone = (int)keyValueRespondentData["ResTimeZone"];

                if (keyValueRespondentData.ContainsKey("ResLanguage"))
                    language = (int)keyValueRespondentData["ResLanguage"];

                if (keyValueRespondentData.ContainsKey("ResCodeResult"))
                    lastResCodeResult = (string)keyValueRespondentData["ResCodeResult"];

                if (keyValueRespondentData.ContainsKey("IntLevel"))
                    intLevel = (int)keyValueRespondentData["IntLevel"];

                AddAutoGeneratedValues(_respondent);

            }

            // Same duplicate-phone check as on insert; Abort throws inside
            // ProcessDuplicatePhoneNo, and Ignore logs the phone and skips the whole update.
            if (options.DuplicatePhoneNumbersOption != DuplicatePhoneNumbersOptions.Allow
              && IsRespondentPhoneNumberMapped(_dataMapping)
              && RespondentPhoneAlreadyExist(resPhone))
            {
                ProcessDuplicatePhoneNo(_resRespondent, resPhone);
                return;
            }

            // Only parameters added before the SET list is built become updated columns. projectId
            // is always added, so the list is never empty. Time zone is added only above 0,
            // language only at 0 or more (-1 means not given), phone only when mapped, and dialing
            // mode only when $G was present.
            VxDbParameters updateParameters = new VxDbParameters();
            updateParameters.Add("projectId", ((DTSTaskConfiguration)options).ProjectId);
            if (timeZone > 0) updateParameters.Add("resTimeZone", timeZone);
            if (language >= 0) updateParameters.Add("resLanguage", language);
            if (resPhone != null) updateParameters.Add("resPhone", resPhone);
            if (_dialingMode != -1) updateParameters.Add("DialingMode", _dialingMode);

            // Under the Update duplicate-record option, priority is always written: the record's
            // value, or 0 when it is blank. The result code is written only when present, and
            // resCompleted only when it is literally true or false in any case.
            if (options.DuplicateRecordNumbersOption == DuplicateRecordNumbersOptions.Update)
            {
                bool NewRespPriority = (_respondent.GetValue("resPriority", "") != null && !_respondent.GetValue("resPriority", "").Trim().Equals(string.Empty));
                updateParameters.Add("resPriority", (NewRespPriority) ? _respondent.GetIntValue("resPriority", 0) : 0);

                // Update the respondent result code if the import file provides one
                string respResultCode = _respondent.GetValue("resCodeResult", (string)null);
                if (respResultCode != null) updateParameters.Add("resCodeResult", respResultCode);

                string respCompleted = _respondent.GetValue("resCompleted", "");
                if (respCompleted.ToUpper().Equals("TRUE") || respCompleted.ToUpper().Equals("FALSE"))
                    updateParameters.Add("resCompleted", respCompleted);
            }

            // In UpdateResponsesOnly mode the respondent's active flag is left as it is.
            if (!options.UpdateResponsesOnly)
                updateParameters.Add("ResActive", !options.ImportAsInactiveSample ? 1 : 0);

            // The S_RES-derived result code is used only when the record did not provide
            // resCodeResult directly.
            if (!updateParameters.Contains("resCodeResult") && lastResCodeResult != null)
                updateParameters.Add("ResCodeResult", lastResCodeResult);

            if (intLevel > -1)
                updateParameters.Add("IntLevel", intLevel);

            // Turns each added parameter into a column assignment, for example projectId and
            // resLanguage give "projectId=@projectId,resLanguage=@resLanguage".
            string updateStatement =
              String.Join(",",
                (from VxDbParameter updateParam in updateParameters
                 select updateParam.ParameterName + "=@" + updateParam.ParameterName)
              .ToArray()
              );

            updateParameters.Add("ResWaveImportNo", importationWaveNo);
            // resRespondent and userId are added after the SET list is built, so they appear only
            // in the WHERE clause and in modifiedby.
            updateParameters.Add(new VxDbParameter("resRespondent", _resRespondent, System.Data.SqlDbType.VarChar));
            updateParameters.Add("userId", ((DTSTaskConfiguration)options).UserId);

            string respondentCommandText = "update respondent set " + updateStatement + ", modifiedby=@userId, modified=GETUTCDATE()" +
                                           " where resRespondent=@resRespondent";

            // The respondent row is updated before the response and PIN batch, both inside the
            // caller's transaction.
            dbClient.ExecuteQuery(respondentCommandText, updateParameters.ToArray());
            dbClient.ExecuteNonQuery(updateRespondentCommand);

            if (autoCreatePin)
                ImportRandomPIN(_resRespondent);
        }

        /// <summary>
        /// Appends an update-then-insert for the respondent's PIN: if the UPDATE touches no row, a
        /// new PIN row is inserted. Its parameter names are fixed, so a second call on the same
        /// command would add the same names again.
        /// </summary>
        private void AddRespondentPinUpdate(VxDbCommand updateRespondentCommand, string pin, int projectId, int userId, string resRespondent)
        {
            // update respondent pin table
            updateRespondentCommand.CommandText += "update respondentpin" +
            " set rsppin=@pinUpdatePIN,projectId=@pinUpdateProjectId, modifiedby=@pinUpdateModifiedBy, modified=GETUTCDATE()" +
            " where rsprespondent=@pinUpdateRspRespondent" +
            " if @@rowcount = 0" +
            // was not updated so insert new record in respondent pin?
            " insert into RespondentPIN values(@pinUpdateRspRespondent, @pinUpdatePIN, @pinUpdateProjectId, @pinUpdateModifiedBy, GETUTCDATE()) ";

            updateRespondentCommand.Parameters.AddWithValue("pinUpdatePIN", pin);
            updateRespondentCommand.Parameters.AddWithValue("pinUpdateProjectId", projectId);
            updateRespondentCommand.Parameters.AddWithValue("pinUpdateModifiedBy", userId);
            updateRespondentCommand.Parameters.AddWithValue("pinUpdateRspRespondent", resRespondent);
        }


        /// <summary>
        /// Returns true only for a number already seen in this run or pre-cached from the database.
        /// A first sighting is stored and returns false, so "5551234" passes once and a later "
        /// 5551234 " is a duplicate. Empty or all-blank numbers are never duplicates.
        /// </summary>
        private bool RespondentPhoneAlreadyExist(string respondentPhoneNumber)
        {
            respondentPhoneNumber = respondentPhoneNumber.Trim();
            if (string.IsNullOrEmpty(respondentPhoneNumber))
                return false;

            if (existingResPhone.ContainsKey(respondentPhoneNumber))
                return true;

            existingResPhone.Add(respondentPhoneNumber, true);
            return false;
        }

        /// <summary>
        /// Reads the respondent's location column; IsRespondentOnServer compares it to "Server".
        /// </summary>
        private const string IsRespondentOnServerSQL = "SELECT location FROM Respondent WHERE ResRespondent = @respondent";


        /// <summary>
        /// When the CAPI setting is off, every respondent counts as on the server and can be
        /// updated. When it is on, only those whose location equals "Server", ignoring case, are
        /// updated.
        /// </summary>
        private bool IsRespondentOnServer(string respondent)
        {
            if (IsCapiEnabled() == false)
                return true;

            return dbClient.RetrieveScalar(IsRespondentOnServerSQL,
                new[] { new VxDbParameter("respondent", respondent, System.Data.SqlDbType.VarChar) }).ToString().Equals("Server", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Pulls special values out of a response into the dictionary, keeping the first value per
        /// key. S_RES gives the result code plus its interview level, TZONE gives a time zone
        /// number (0 if not numeric), and LANG gives a language number or the questionnaire's index
        /// for a language name.
        /// </summary>
        private void ProcessInterviewerField(DTSResponse _response, Dictionary<string, object> _keyValueRespondentData)
        {
            switch (_response.QuestionAlias)
            {
                case "S_RES":
                    {
                        string sRes = _response.Content;

                        if (!_keyValueRespondentData.ContainsKey("ResCodeResult"))
                            _keyValueRespondentData.Add("ResCodeResult", sRes);

                        int iIntLevel = ProcessIntLevelLookup(sRes);

                        if (!_keyValueRespondentData.ContainsKey("IntLevel"))
                            _keyValueRespondentData.Add("IntLevel", iIntLevel);
                    }
                    break;
                case "TZONE":
                    {
                        // A TZONE response turns area-code time zone extraction off for the rest
                        // of the run, not just for this record.
                        extractTimeZoneFromAreaCode = false;
                        string sTZone = _response.Content;
                        int timeZone = 0;
                        if (!int.TryParse(sTZone, out timeZone))
                            timeZone = 0;

                        if (!_keyValueRespondentData.ContainsKey("ResTimeZone"))
                            _keyValueRespondentData.Add("ResTimeZone", timeZone);
                    }
                    break;
                case "LANG":
                    {
                        string sLang = _response.Content;
                        int resLanguage = 0;
                        if (!int.TryParse(sLang, out resLanguage))
                            resLanguage = questionnaire.GetLanguageIndex(sLang);

                        if (!_keyValueRespondentData.ContainsKey("ResLanguage"))
                            _keyValueRespondentData.Add("ResLanguage", resLanguage);

                        _response.Content = sLang;
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the interview level the questionnaire's INT question gives for a result code, or
        /// 0 when there is no INT question.
        /// </summary>
        private int ProcessIntLevelLookup(string _sres)
        {
            int intLevel = 0;
            DBQuestion _question = questionnaire.GetQuestionByAlias("INT");

            if (_question == null)
            {
                return intLevel;
            }
            return _question.GetChoiceIntLevel(_sres);
        }
        /// <summary>
        /// Used in UpdateResponsesOnly mode to fill the lookup from respondent id to the value of
        /// the base field. $Q uses the id itself, $N the phone, and $PIN the PIN. Any other field
        /// uses that question's first-matrix, first-mention response content. GetRespondentRecNo
        /// then finds a record's respondent by value.
        /// </summary>
        private void GetExistingRespondentsFromResponse(string _fieldName)
        {
            VxDbParameter[] parameters = null;

            string sql = string.Empty;
            switch (_fieldName.ToUpper())
            {
                case "$Q":
                    sql = "SELECT ResRespondent,ResRespondent FROM Respondent";
                    break;
                case "$N":
                    sql = "SELECT ResRespondent,Resphone FROM Respondent";
                    break;
                case "$PIN":
                    sql = "SELECT RspRespondent,RspPIN FROM RespondentPIN";
                    break;
                default:
                    sql = "SELECT RpsRespondent,RpsContent FROM Response WHERE RpsQuestion = @question AND RpsMatrix = 1 AND RpsMention = 1 AND RpsType = 0";
                    parameters = new VxDbParameter[] { new VxDbParameter("question", _fieldName) };
                    break;
            }

            using (VxDataReader reader = dbClient.ExecuteReader(sql, parameters))
            {
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Rows with a null id or value are skipped, and for a repeated id the
                        // first row read is kept.
                        if (!reader.IsDBNull(0) && !reader.IsDBNull(1))
                        {
                            var _seekedValue = reader.GetString(0);
                            if (!_existingRespondentsFromResponse.ContainsKey(_seekedValue))
                                _existingRespondentsFromResponse.Add(_seekedValue, reader.GetString(1));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Finds the existing respondent whose base-field value equals the record's trimmed value,
        /// by a linear scan of the cached map. For $Q the value is padded to 10 digits, so "42" is
        /// matched as "0000000042". It returns "" when the record has no value or no match.
        /// </summary>
        private string GetRespondentRecNo(string _fieldName, DTSRespondent _respondent)
        {
            var _seekedValue = _respondent.GetValue(_fieldName, "").Trim();

            if (_seekedValue.Length == 0)
                return "";

            if (_fieldName == "$Q")
            {
                _seekedValue = _seekedValue.Replace("'", "''").PadLeft(10, '0');
            }

            string respondent = _existingRespondentsFromResponse.FirstOrDefault(x => x.Value == _seekedValue).Key;

            if (!string.IsNullOrEmpty(respondent))
                return respondent;

            return "";
        }
        /// <summary>
        /// Handles one record. It checks that mapped questions exist, applies the priority rule,
        /// and chooses the respondent number. It validates the number and dialing mode, reports the
        /// number to the sequence, then updates or inserts according to the options. It returns
        /// false only when an update-only record matches no respondent; Execute counts a record as
        /// imported only on true.
        /// </summary>
        private bool ProcessRespondent(DTSRespondent _respondent)
        {
            DateTime _processStart = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ProcessRespondent Started at {_processStart.ToString()}.");
            #region Validate Questions exist in the preview/importconfig file

            // Checked for every record: any mapped question alias missing from the questionnaire
            // stops the import with the list of missing aliases.
            var _missingQuestions = dataMapping.Cast<DTSImportationDataMap>()
                    .ToList()
                    .Where(x =>
                        (!string.IsNullOrWhiteSpace(x.InterviewerFieldName)
                        && x.IsQuestion && (questionnaire.GetQuestionByAlias(x.InterviewerFieldName) == null))
                    );
            if (_missingQuestions != null && _missingQuestions.Any())
            {
                throw new InterviewerRespondentImporterException("Questions: " + string.Join(",", _missingQuestions.Select(x => x.InterviewerFieldName)) + " were not found in the questionnaire.");
            }
            #endregion

            #region Rule to update priority

            List<KeyValuePair<string, int>> rules = null;

            // In this mode, when the record's (result code, priority) pair is one of the
            // configured rules, its priority goes up by one. For example, a rule ("X", 2) turns a
            // record with code X and priority 2 into priority 3.
            if (options.IsPNTImportation)
            {
                if (options.UpdateRespondentPriorityWithRulesAndFreshSample)
                {
                    rules = options.ResultCodeAndPriorityToUpdateRespondents;

                    if (rules != null && rules.Count > 0)
                    {
                        int currentPriority = int.Parse(_respondent.GetIntValue("resPriority", 0).ToString());
                        var currentResultCode = _respondent.GetValue("resCodeResult", "");
                        if (currentResultCode != null)
                        {
                            var key = new KeyValuePair<string, int>(currentResultCode.ToString(), currentPriority);
                            if (rules.Contains(key))
                            {
                                int next = currentPriority + 1;
                                _respondent.SetValue("resPriority", 1, 1, next.ToString(), "");
                            }
                        }


                    }
                }

            }

            #endregion

            #region Respondent record number (Mapping the values to the StartNumberingRespondentAt number)

            // A non-"0" StartNumberingRespondentAt always means automatic numbering. Otherwise
            // update-only mode looks the respondent up and skips records with no match. A normal
            // import uses the file's $Q, and falls back to automatic numbering when $Q is empty.
            string recNo = "";

            if (options.StartNumberingRespondentAt != "0")
            {
                recNo = "";
            }
            else if (options.UpdateResponsesOnly)
            {
                recNo = GetRespondentRecNo(options.UpdateResponsesBaseField, _respondent);
                if (string.IsNullOrEmpty(recNo))
                    return false;
            }
            else
            {
                recNo = _respondent.GetValue("$Q", "");
            }

            #endregion

            #region Respondent's definition

            string resLanguage = _respondent.GetValue("$L", "").ToString();

            string resRespondent;

            if (recNo.Length > 0)
                resRespondent = recNo;
            else
            {
                // The counter is set up on the first automatically numbered record and then
                // increases by one per record. If ResolveStartingRecordNo returns 120, records get
                // "120", "121" and so on.
                if (currentRecordNo == 0)
                    currentRecordNo = ResolveStartingRecordNo();

                resRespondent = currentRecordNo.ToString();
                currentRecordNo += 1;
            }

            // Adds the configured offset and pads to 10 digits: "15" with an offset of 1000
            // becomes "0000001015". A non-numeric number makes long.Parse throw here.
            if (options.AddValueToRecordNumber > 0)
            {
                long numberRecordValue = long.Parse(resRespondent);
                if ((numberRecordValue + options.AddValueToRecordNumber) <= Int64.MaxValue)
                {
                    numberRecordValue += options.AddValueToRecordNumber;
                }
                resRespondent = numberRecordValue.ToString().PadLeft(10, '0');
            }


            // The number must parse as a long and stay below Int32.MaxValue; otherwise the record
            // fails with the invalid-id message.
            if (!Int64.TryParse(resRespondent, out long checkMaxNumberRecord))
            {
                throw new InterviewerRespondentImporterException("##DTS_InvalidRespondentId## " + resRespondent);
            }

            if (checkMaxNumberRecord >= Int32.MaxValue)
            {
                throw new InterviewerRespondentImporterException("##DTS_InvalidRespondentId## " + resRespondent);
            }

            // We should update unless records from importation respondents are lower
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ProcessRespondent.Execute VX_SP_VerifyAndUpdateSequence Started at {_start}.");
            // Every number, whether read from the file or generated, is reported to the Respondent
            // sequence procedure before the insert or update.
            dbClient.ExecuteStoredProc("VX_SP_VerifyAndUpdateSequence",
                    new[] { new VxDbParameter(VxDbType.VarChar, "@name", "Respondent"),
                    new VxDbParameter(VxDbType.BigInt, "@sequence", (object)Int64.Parse(resRespondent)) });
            TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ProcessRespondent.Execute VX_SP_VerifyAndUpdateSequence Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");

            int resLang;

            // A numeric $L is used as is, and any other text is looked up as a language name. An
            // empty $L gives -1 in update-only mode, so the language column is left alone, and 1
            // otherwise.
            if (resLanguage.Length > 0)
            {
                if (!int.TryParse(resLanguage, out resLang))
                    resLang = questionnaire.GetLanguageIndex(resLanguage);
            }
            else resLang = options.UpdateResponsesOnly ? -1 : 1;

            var DialingMode = _respondent.GetValue("$G", "");

            // Only an empty value, 0, 3 or 8 is accepted for $G; anything else stops the import
            // with the invalid dialing mode message.
            if (DialingMode != "0" && DialingMode != "3" && DialingMode != "8" && DialingMode != "")
            {
                throw new InterviewerRespondentImporterException("##InvalidDialingMode## :" + DialingMode + " ##Respondent##:" + resRespondent + "##InvalidDialingMode_PossibleValue##: 0, 3");
            }

            // -1 stands for no $G value; ImportRespondent sends it as 0 and UpdateRespondent
            // leaves the column unchanged.
            int dialingMode = (DialingMode == "" ? -1 : dialingMode = int.Parse(DialingMode));

            #endregion

            // Update-only mode always updates and always reports success, even when
            // UpdateRespondent skips the respondent.
            if (options.UpdateResponsesOnly)
            {
                _start = DateTime.UtcNow;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ProcessRespondent calling UdateRespondent at {_start.ToString()}.");
                UpdateRespondent(resRespondent.PadLeft(10, '0'), resLang,
                    dataMapping, _respondent, dialingMode);
                return true;
            }

            ResolveInterviewerId(_respondent);

            var resIntervCall = _respondent.GetValue("$I", "");
            var resPhone = _respondent.GetValue("$N", "");
            // The phone is confidential only when $X is exactly "1".
            var resConfidPhone = _respondent.GetValue("$X", "") == "1";
            // Respondent ids are stored padded to 10 digits: "42" becomes "0000000042".
            string _RespondentID = resRespondent.PadLeft(10, '0');

            if (checkMaxNumberRecord >= MAX_VALUE_EXPORTATION)
                throw new InterviewerRespondentImporterException("##Global_ExceedMaxStartNumber##");


            // The seed increases for every record that gets this far, even if its insert is later
            // skipped.
            currentSeed += 1;

            // Abort lets insert errors propagate and stop the import. Ignore swallows importer
            // errors unless the duplicate-phone option is Abort and the message names a phone
            // duplicate. Update checks whether the id exists, then updates or inserts.
            switch (options.DuplicateRecordNumbersOption)
            {

                case DuplicateRecordNumbersOptions.Abort:
                    if (InsertRespondent(_RespondentID, resLang, resIntervCall, resConfidPhone, resPhone,
                        dataMapping, _respondent, questionnaire, currentSeed, dialingMode))
                    {
                        //Update the History for the given Respondent 
                        UpdateCaseActionHistoryDetail(_RespondentID, "Inserted");
                    }
                    break;
                case DuplicateRecordNumbersOptions.Ignore:
                    try
                    {
                        _start = DateTime.UtcNow;
                        LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ProcessRespondent InsertRespondent and UpdateCaseActionHistoryDetail at {_start.ToString()}.");
                        if (InsertRespondent(_RespondentID, resLang, resIntervCall, resConfidPhone, resPhone,
                          dataMapping, _respondent, questionnaire, currentSeed, dialingMode))
                        {
                            //Update the History for the given Respondent 
                            UpdateCaseActionHistoryDetail(_RespondentID, "Inserted");
                        }

                        _duration = DateTime.UtcNow - _start;
                        LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ProcessRespondent InsertRespondent and UpdateCaseActionHistoryDetail Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
                    }
                    catch (InterviewerRespondentImporterException ex)
                    {
                        if (options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.Abort)
                        {
                            if (ex.Message.IndexOf(VOXCOSQLERROR_PHONEDUPLICATE) >= 0)
                            {
                                throw ex;
                            }
                        }
                    }
                    break;
                case DuplicateRecordNumbersOptions.Update:
                    if (IsRespondentIDExist(_RespondentID))
                    {
                        UpdateRespondent(_RespondentID, resLang,
                            dataMapping, _respondent, dialingMode);
                        //Update the History for the given Respondent 
                        UpdateCaseActionHistoryDetail(_RespondentID, "Updated");
                    }
                    else
                    {
                        if (InsertRespondent(_RespondentID, resLang, resIntervCall, resConfidPhone, resPhone,
                             dataMapping, _respondent, questionnaire, currentSeed, dialingMode))
                        {
                            //Update the History for the given Respondent 
                            UpdateCaseActionHistoryDetail(_RespondentID, "Inserted");
                        }
                    }
                    break;

            }


            TimeSpan _totalDuration = DateTime.UtcNow - _processStart;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ProcessRespondent ResRespondent {_RespondentID} Ended at {DateTime.UtcNow.ToString()} Duration: {_totalDuration.ToString()}");
            return true;
        }

        #region Interviewer ID resolution

        /// <summary>
        /// For old projects, we do not have the interviewer ID saved, so we have to compare the Interviewer name with the database name
        /// and set the proper ID. For new project, the ID will be in the imported file.
        /// </summary>
        /// <param name="_respondent">Respondent that contains an Interviewer ID to resolve</param>
        private void ResolveInterviewerId(DTSRespondent _respondent)
        {
            var id = ResolveInterviewerId(_respondent.GetValue("$IN", ""));
            if (id != null)
                _respondent.SetValue("$I", 1, 1, id, "");
        }

        /// <summary>
        /// For old projects, we do not have the interviewer ID saved, so we have to compare the Interviewer name with the database name
        /// and set the proper ID. For new project, the ID will be in the imported file.
        /// </summary>
        /// <param name="_call">Respondent call that contains an Interviewer ID to resolve</param>
        private void ResolveInterviewerId(DTSRespondentCall _call)
        {
            // Same resolution for a call, where the interviewer field itself holds the name and is
            // overwritten with the id.
            var id = ResolveInterviewerId(_call.CallInterviewer);
            if (id != null)
                _call.CallInterviewer = id;
        }
        /// <summary>
        /// For old projects, we do not have the interviewer ID saved, so we have to compare the Interviewer name with the database name
        /// and set the proper ID. For new project, the ID will be in the imported file.
        /// </summary>
        /// <param name="_interviewerName">Interviewer name</param>
        /// <returns>Interviewer ID</returns>
        private string ResolveInterviewerId(string _interviewerName)
        {
            // Resolution is active only when $IN is mapped. The name is trimmed and upper-cased to
            // match the map's keys, and null tells the caller to keep the original value.
            if (isDollarIN_Imported)
            {
                string normalizedInterviewerName = _interviewerName.Trim().ToUpperInvariant();
                if (AgentToIDMap.ContainsKey(normalizedInterviewerName))
                    return AgentToIDMap[normalizedInterviewerName].ToString();
            }

            return null;
        }

        /// <summary>
        /// Fills the map on first access, so the agent query runs at most once per run.
        /// </summary>
        private Dictionary<string, int> AgentToIDMap
        {
            get
            {
                if (agentToIDMap == null)
                {
                    FillAgentToIDMap();
                }

                return agentToIDMap;
            }
        }

        /// <summary>
        /// Uses the system database, not the project one: it gets the project's context id, then
        /// lists that context's agents. Names are upper-cased, and when two agents share a name the
        /// first id is kept.
        /// </summary>
        private void FillAgentToIDMap()
        {
            VxDbClient dbClient = DataAccess.GetSystemDbClient();
            VxDbParameter[] param = new VxDbParameter[] { new VxDbParameter(VxDbType.Int, "@objectId", (object)((DTSTaskConfiguration)options).ProjectId) };

            Int32 iContextId = (Int32)dbClient.RetrieveScalarStoredProc("VX_sp_GetObjectContext", param);

            agentToIDMap = new Dictionary<string, int>();

            VxDbParameter[] param2 = new VxDbParameter[] { new VxDbParameter(VxDbType.Int, "@iContextId", (object)iContextId) };
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.FillAgentToIDMap Execute VX_SP_GetAgents Started at {_start}");
            DataSet ds = dbClient.ExecuteStoredProc("VX_sp_GetAgents", param2);
            TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.FillAgentToIDMap Execute VX_SP_GetAgents Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                int id = (int)row["k_id"];
                string agentName = ((string)(row["UserName"] ?? "")).ToUpperInvariant();
                if (!agentToIDMap.ContainsKey(agentName))
                    agentToIDMap.Add(agentName, id);
            }
        }
        #endregion

        /// <summary>
        /// A numeric, non-zero StartNumberingRespondentAt is returned as is. Otherwise update-only
        /// mode takes the lowest existing respondent number, and a normal import takes the highest
        /// plus one (500 gives 501) or 1 for 0. Any database error gives 1.
        /// </summary>
        private long ResolveWaveNo()
        {

            long startAtRecord;
            if (!long.TryParse(options.StartNumberingRespondentAt, out startAtRecord) || startAtRecord == 0)
            {
                try
                {
                    if (options.UpdateResponsesOnly)
                    {
                        startAtRecord = Convert.ToInt64(dbClient.RetrieveScalar("select min(resrespondent) from respondent"));
                    }
                    else
                    {
                        startAtRecord = Convert.ToInt64(dbClient.RetrieveScalar("select max(resrespondent) from respondent"));
                        if (startAtRecord == 0)
                        {
                            startAtRecord = 1;
                        }
                        else
                        {
                            startAtRecord += 1;
                        }
                    }
                }
                catch
                {
                    startAtRecord = 1;
                }

            }

            return startAtRecord;
        }

        /// <summary>
        /// Gives the first automatic respondent number. A numeric, non-zero start option is used
        /// and pushed to the Respondent sequence. Otherwise update-only mode takes the lowest
        /// existing number, and a normal import takes the next sequence value. If that query fails,
        /// it starts at 1 and pushes 1 to the sequence.
        /// </summary>
        private long ResolveStartingRecordNo()
        {

            long startAtRecord;
            if (!long.TryParse(options.StartNumberingRespondentAt, out startAtRecord) || startAtRecord == 0)
            {
                try
                {
                    if (options.UpdateResponsesOnly)
                    {
                        startAtRecord = Convert.ToInt64(dbClient.RetrieveScalar("select min(resrespondent) from respondent"));
                    }
                    else
                    {
                        startAtRecord = Convert.ToInt64(dbClient.RetrieveScalar("DECLARE @RetValue bigint; exec @RetValue = VX_SP_GetSequence 'Respondent'; select @RetValue;"));
                    }
                }
                catch
                {
                    startAtRecord = 1;
                    DateTime _start = DateTime.UtcNow;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ResolveStartingRecordNo. Execute VX_SP_VerifyAndUpdateSequence Started at {_start}");
                    dbClient.ExecuteStoredProc("VX_SP_VerifyAndUpdateSequence",
                            new[] { new VxDbParameter(VxDbType.VarChar, "@name", "Respondent"),
                            new VxDbParameter(VxDbType.BigInt, "@sequence", (object)startAtRecord) });
                    TimeSpan _duration = DateTime.UtcNow - _start;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ResolveStartingRecordNo. Execute VX_SP_VerifyAndUpdateSequence Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
                }
            }
            else
            {
                DateTime _start = DateTime.UtcNow;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ResolveStartingRecordNo. Execute VX_SP_VerifyAndUpdateSequence Started at {_start}");
                dbClient.ExecuteStoredProc("VX_SP_VerifyAndUpdateSequence",
                           new[] { new VxDbParameter(VxDbType.VarChar, "@name", "Respondent"),
                           new VxDbParameter(VxDbType.BigInt, "@sequence", (object)startAtRecord) });
                TimeSpan _duration = DateTime.UtcNow - _start;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.ResolveStartingRecordNo. Execute VX_SP_VerifyAndUpdateSequence Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");

            }

            return startAtRecord;
        }

        /// <summary>
        /// Queried once per instance: CAPI counts as enabled only when the project's enablecapi
        /// page value is exactly "true". Any query error caches false.
        /// </summary>
        private bool IsCapiEnabled()
        {
            if (!capiEnabled.HasValue)
            {
                try
                {
                    VxDbParameter[] p = {
                        new VxDbParameter(VxDbType.Int, "@projectId", (object)((DTSTaskConfiguration)options).ProjectId)
                    };

                    capiEnabled = Convert.ToString(dbClient.RetrieveScalar(@"select p.StaticValue from tblpages p inner join tblObjects o on p.k_Id = o.ParentId where o.k_Id = @projectId and p.name = 'enablecapi'", p)) == "true";
                }
                catch
                {
                    capiEnabled = false;
                }
            }

            return capiEnabled.Value;
        }

        /// <summary>
        /// An empty id never exists; otherwise a single existence query returns 1 or 0.
        /// </summary>
        private bool IsRespondentIDExist(string _respondentID)
        {
            if (String.IsNullOrEmpty(_respondentID))
            {
                return false;
            }

            string sql = "if exists(Select top 1 *  from respondent where resrespondent = @respondentID) select 1 else select 0";

            return Convert.ToInt32(dbClient.RetrieveScalar(sql, new[] { new VxDbParameter("respondentID", _respondentID, System.Data.SqlDbType.VarChar) })) > 0;

        }

        /// <summary>
        /// Caches the DBQuestion of each mapped question alias found in the questionnaire, for
        /// code-width lookups. Hashtable.Add throws on a key already present, so a repeated alias
        /// in the mapping fails here.
        /// </summary>
        private void ExtractQuestions()
        {
            for (int i = 0; i < dataMapping.Count; i++)
            {
                if (dataMapping[i].IsQuestion == true)
                {
                    DBQuestion question = questionnaire.GetQuestionByAlias(dataMapping[i].InterviewerFieldName);

                    if (question != null)
                    {
                        string key = dataMapping[i].InterviewerFieldName;
                        questions.Add(key, question);
                    }
                }
            }

            // S_DIM and S_VIM are cached even when not mapped, because AddAutoGeneratedValues
            // writes them and response truncation needs their widths.
            if (sdimQuestion != null && !questions.ContainsKey("S_DIM"))
                questions.Add("S_DIM", sdimQuestion);

            if (svimQuestion != null && !questions.ContainsKey("S_VIM"))
                questions.Add("S_VIM", svimQuestion);
        }

        /// <summary>
        /// Fills the phone cache from every non-null, non-blank phone already in the project,
        /// trimmed, using a separate project client that is disposed after reading.
        /// </summary>
        private void CacheExistingResphone(int _projectId)
        {
            LogManager.GetLogger("Import").Info($"InterviewerRespondentImporterStandard.CacheExistingResphone START");
            VxDbClient dbClient = DataAccess.GetProjectDbClient(_projectId);
            DateTime _start = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.CacheExistingResphone. Execute SELECT Resphone FROM Respondent Started at {_start}");
            using (VxDataReader reader = dbClient.ExecuteReader("SELECT Resphone FROM Respondent WHERE Resphone IS NOT NULL"))
            {
                TimeSpan _duration = DateTime.UtcNow - _start;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.CacheExistingResphone. Execute SELECT Resphone FROM Respondent Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
                if (!reader.HasRows)
                {
                    LogManager.GetLogger("Import").Info($"InterviewerRespondentImporterStandard.CacheExistingResphone END    No phone number founds, cache is empty!");
                    return;
                }

                while (reader.Read())
                {
                    string phoneNumber = reader.GetString(0);
                    if (!string.IsNullOrWhiteSpace(phoneNumber))
                    {
                        phoneNumber = phoneNumber.Trim();
                        if (!existingResPhone.ContainsKey(phoneNumber))
                            existingResPhone.Add(phoneNumber, true);
                    }
                }
            }

            dbClient.Dispose();
            LogManager.GetLogger("Import").Info($"InterviewerRespondentImporterStandard.CacheExistingResphone END    {existingResPhone.Count} phone numbers are in cache!");
        }
        #endregion

        #region Protected Method

        /// <summary>
        /// Check information before launching importation
        /// </summary>
        private int InitializeImportation(string _sourceName, int _projectId, DTSRespondentReader _respondentReader)
        {
            // Order matters here. The client must exist before the phone cache and history row are
            // created, and the questionnaire and S_DIM/S_VIM must be loaded before
            // ExtractQuestions reads them.
            dbClient = DataAccess.GetProjectDbClient(_projectId);

            // Existing phones are pre-cached only under Ignore. Under Abort the local check sees
            // only repeats within the file, and the server checks the rest through
            // CheckPhoneForDuplicate.
            if (options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.Ignore)
            {
                CacheExistingResphone(_projectId);
            }

            // The agent map is rebuilt for each run, in case agents changed.
            if (agentToIDMap != null)
            {
                agentToIDMap.Clear();
                agentToIDMap = null;
            }

            extractTimeZoneFromAreaCode = options.ExtractTimeZoneFromAreaCode;

            importationWaveNo = 0;

            questionnaire = DataAccess.GetQuestionnaireForProject(_projectId);


            sdimQuestion = questionnaire.GetQuestionByAlias("S_DIM");
            svimQuestion = questionnaire.GetQuestionByAlias("S_VIM");

            ExtractQuestions();

            int recordsCount;
            // The count only drives the progress bar. It is the requested number of records, or
            // the reader's count, and update-only mode uses 1000 as its default and its cap.
            if (options.NumberOfRecordsToImport > 0)
            {
                recordsCount = options.NumberOfRecordsToImport;
                if (options.UpdateResponsesOnly && recordsCount > 1000)
                    recordsCount = 1000;
            }
            else if (options.UpdateResponsesOnly)
                recordsCount = 1000;
            else
                recordsCount = _respondentReader.Count;

            // The wave id has to exist before any respondent is processed, since inserts, S_VIM
            // and history details all use it.
            importationWaveNo = InsertCaseActionHistory(_sourceName);

            // Optional task parameter that turns off all constraints on the response table during
            // the import; FinalizeImportation turns them back on, error or not.
            if (((DTSTaskConfiguration)options).GetBoolParameter("DisableConstraintForImport", false) == true)
                dbClient.ExecuteNonQuery("ALTER TABLE dbo.response NOCHECK CONSTRAINT ALL");

            return recordsCount;
        }

        /// <summary>
        /// Release object and calculate from administration
        /// </summary>
        private void FinalizeImportation(bool _hasError)
        {
            // Constraints are switched back on before anything else, including after a failed run.
            if (((DTSTaskConfiguration)options).GetBoolParameter("DisableConstraintForImport", false) == true)
                dbClient.ExecuteNonQuery("ALTER TABLE dbo.response CHECK CONSTRAINT ALL");

            if (duplicatePhoneNumbersFile != null)
                duplicatePhoneNumbersFile.Close();

            // Follow-up work runs only after a successful run. It sets ResCall, writes the case
            // count, and recalculates the project. It then validates against the do-not-call list,
            // recalculates quotas when asked, and reports duplicate PINs.
            if (!_hasError)
            {
                SetResCallValue();

                UpdateCaseActionHistory();

                new Torrira.Data.CalculateProject().Start(((DTSTaskConfiguration)options).ProjectId, new Torrira.Common.Monitoring.SessionsDefinition(), true, true);

                // Do not call listing validator
                if (options.ValidateWithDoNotCallList)
                    DoNotCallListValidator.ValidateSampleWithDoNotCallList(((DTSTaskConfiguration)options).UserId,
                      ((DTSTaskConfiguration)options).ProjectId);

                // Quotas are recalculated only when quotas were not imported, recomputeQuotas is
                // true and this is not an update-only run. Progress goes through
                // DoQuotaCalculationProgress into the second half of the bar.
                if (!((DTSTaskConfiguration)options).GetBoolParameter("ImportQuotas", false)
                    && (recomputeQuotas == true)
                    && (options.UpdateResponsesOnly == false))
                {
                    // Calculate quota management
                    QuotasCalculator.CalculateQuotas(((DTSTaskConfiguration)options).UserId, ((DTSTaskConfiguration)options).ProjectId,
                      questionnaire, importationWaveNo, DoQuotaCalculationProgress);
                }

                // The duplicate-PIN notice and the list of respondent ids are appended to any
                // existing success message.
                if (duplicatePINsList.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(((DTSTaskConfiguration)options).GetParameter("SUCCESS_MESSAGE"));
                    sb.Append("##DTS_ImportPIN_UniqueConstraint## : ");
                    sb.Append(string.Join(",", duplicatePINsList.ToArray()));
                    ((DTSTaskConfiguration)options).SetParameter("SUCCESS_MESSAGE", sb.ToString());
                }

                sdimQuestion = null;
                svimQuestion = null;
            }

            // set the end date & time
            observer.TerminatedOn = DateTime.Now;
        }

        /// <summary>
        /// For this wave's respondents, ResCall becomes 0 when ResCallCount is 0 and 1 otherwise.
        /// </summary>
        private void SetResCallValue()
        {
            DateTime _start = DateTime.UtcNow;

            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.SetResCallValue. Execute UPDATE respondent Started at {_start}");
            dbClient.ExecuteNonQuery("UPDATE respondent SET ResCall=case ResCallCount when 0 then 0 else 1 end WHERE ResWaveImportNo=@waveNo",
                new[] { new VxDbParameter("waveNo", importationWaveNo) });
            TimeSpan _duration = DateTime.UtcNow - _start;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.SetResCallValue. Execute UPDATE respondent Ended at {DateTime.UtcNow.ToString()} Duration: {_duration.ToString()}");
        }
        #endregion
        #region Public Method
        /// <summary>
        /// Only the three collections that outlive a single call are created here; the database
        /// client, questionnaire and wave are set up per Execute.
        /// </summary>
        public InterviewerRespondentImporterStandard()
          : base()
        {
            questions = new Hashtable();
            duplicatePINsList = new List<string>();
            _existingRespondentsFromResponse = new Dictionary<string, string>();
        }

        /// <summary>
        /// Preview method
        /// </summary>
        /// <param name="_respondentReader">The respondent reader</param>
        /// <param name="_options">The options of the preview</param>
        /// <returns></returns>
        public override DataSet ExecutePreview(DTSRespondentReader _respondentReader, DTSBaseImportTaskConfiguration _options)
        {
            // The base class builds the preview DataSet. This override reads up to 10 records into
            // its first table, one column per mapped field, and cuts each value to the question's
            // code width when that width is known.
            DataSet ds = base.ExecutePreview(_respondentReader, _options);

            var dt = ds.Tables[0];

            this.options = _options;

            VerifyImportedFields();

            if (options.SkipFirstRecord == true)
                _respondentReader.Read();

            questionnaire = DataAccess.GetQuestionnaireForProject(((DTSTaskConfiguration)_options).ProjectId);

            ExtractQuestions();

            // Read runs before the row-count test, so one record past the tenth is read before the
            // loop stops; the reader is closed right after.
            while (_respondentReader.Read() == true && dt.Rows.Count < 10)
            {
                DataRow _row = dt.NewRow();

                for (int i = 0; i < dataMapping.Count; i++)
                {
                    DTSImportationDataMap map = dataMapping[i];

                    string respondentResponseContent = _respondentReader.Current.GetValue(map.InterviewerFieldName, "");
                    int questionCodeWidth = GetQuestionCodeWidth(map.InterviewerFieldName);
                    if (respondentResponseContent.Length > questionCodeWidth && questionCodeWidth > 0)
                    {
                        respondentResponseContent = respondentResponseContent.Substring(0, questionCodeWidth);
                    }


                    _row[map.InterviewerFieldName] = respondentResponseContent;
                }

                dt.Rows.Add(_row);
            }

            if (_respondentReader != null)
                _respondentReader.Close();

            return ds;
        }

        private void VerifyImportedFields()
        {
            foreach (DTSImportationDataMap map in options.ImportationDataMap)
            {
                if (isDollarI_Imported && isDollarIN_Imported)
                    break;

                if (map.InterviewerFieldName == "$I")
                    isDollarI_Imported = true;

                if (map.InterviewerFieldName == "$IN")
                    isDollarIN_Imported = true;
            }
        }

        /// <summary>
        /// Execute the importation
        /// </summary>
        /// <param name="_projectId"></param>
        /// <param name="_respondentReader"></param>
        /// <param name="_dataMapping"></param>
        /// <param name="_options"></param>
        /// <param name="_observer"></param>
        /// <remarks>This version of the method does not perform the calculation of quotas before calculation of stratas and statistics</remarks>
        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer)
        {
            // In this overload a record counts as imported only when ProcessRespondent returns
            // true, errors are logged, and the finally block frees less state than the quota-aware
            // overload.
            var startdate = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Started.");
            base.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer);
            bool hasError = false;
            try
            {
                VerifyImportedFields();
                int recordsCount = InitializeImportation(_respondentReader.SourceName, _projectId, _respondentReader);
                // Never 0, so the progress division is always defined.
                int recordCount = (recordsCount == 0) ? 1 : recordsCount;
                // The header record is skipped only when nothing has been imported yet.
                if (importedRecordsCount == 0 && options.SkipFirstRecord == true)
                    _respondentReader.Read();

                bool hasOpenTransaction = false;

                // Seeds continue from the highest ResSeed already stored, or 0 on an empty table.
                currentSeed = GetLastSeedRespondent();

                // The lookup map must be loaded before the loop, since GetRespondentRecNo reads
                // only the cache.
                if (options.UpdateResponsesOnly)
                    GetExistingRespondentsFromResponse(options.UpdateResponsesBaseField);

                // Stops on user abort, at the end of the reader, or after NumberOfRecordsToImport
                // records, where 0 means no limit.
                while (observer.Aborted == false && _respondentReader.Read() && (options.NumberOfRecordsToImport == 0
                || importedRecordsCount < options.NumberOfRecordsToImport))
                {
                    // Records are committed in batches: a transaction opens before the first
                    // record of a batch and commits when the imported count reaches a multiple of
                    // 200. If a skipped record leaves the count on a multiple of 200, that record
                    // is committed on its own.
                    if (!hasOpenTransaction)
                    {
                        hasOpenTransaction = true;
                        dbClient.BeginTransaction();
                    }

                    try
                    {
                        if (ProcessRespondent(_respondentReader.Current))
                            importedRecordsCount++;

                        // Gives up the time slice briefly every 25 imported records.
                        if (importedRecordsCount % 25 == 0)
                            Thread.Sleep(1);

                        if (importedRecordsCount % 200 == 0 && hasOpenTransaction == true)
                        {
                            hasOpenTransaction = false;
                            var startCommitTransaction = DateTime.UtcNow;
                            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Started at {startCommitTransaction}");
                            dbClient.CommitTransaction();
                            TimeSpan _endCommitDuration = DateTime.UtcNow - startCommitTransaction;
                            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Endedat {DateTime.UtcNow.ToString()} Duration: {_endCommitDuration.ToString()}");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only the open batch is rolled back; earlier batches stay committed until
                        // the outer catch cancels the wave.
                        if (hasOpenTransaction)
                        {
                            hasOpenTransaction = false;
                            dbClient.RollBackTransaction();
                        }

                        throw ex;
                    }

                    // Progress uses the reader's own percentage when it cannot count its records.
                    if (_respondentReader.Count == 0)
                        DoImportationProgress(_respondentReader.Progress);
                    else
                        DoImportationProgress(importedRecordsCount, recordCount);
                }

                // Commits the last, partial batch.
                if (hasOpenTransaction)
                {
                    var startCommitTransaction = DateTime.UtcNow;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Started at {startCommitTransaction}");
                    dbClient.CommitTransaction();
                    TimeSpan _endCommitDuration = DateTime.UtcNow - startCommitTransaction;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Endedat {DateTime.UtcNow.ToString()} Duration: {_endCommitDuration.ToString()}");
                }
                return;
            }
            catch (Exception ex)
            {
                LogManager.GetLogger("Import").Error(ex);


                hasError = true;
                // Update-only runs create no wave rows to cancel, so the wave rollback is skipped
                // for them.
                if (!options.UpdateResponsesOnly)
                    RollBackImportation();

                throw ex;
            }
            finally
            {
                // FinalizeImportation always runs, with the error flag; after it the client and
                // reader are closed and the client is set to null.
                FinalizeImportation(hasError);

                if (dbClient != null)
                    dbClient.CloseConnection();

                dbClient = null;
                if (_respondentReader != null)
                    _respondentReader.Close();

                // The phone cache is emptied so the next run on this instance starts fresh.
                if (existingResPhone.Count > 0)
                    existingResPhone.Clear();
                var endDate = DateTime.UtcNow;
                TimeSpan _totalDuration = endDate - startdate;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Ended. Duration: {_totalDuration.ToString()}");
            }
        }

        /// <summary>
        /// Execute the importation
        /// </summary>
        /// <param name="_projectId"></param>
        /// <param name="_respondentReader"></param>
        /// <param name="_dataMapping"></param>
        /// <param name="_options"></param>
        /// <param name="_observer"></param>
        /// <param name="recomputeQuotas">If true, recalculate the quota (first selection) for all respondents, and update the status of the quotas</param>
        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options,
            DTSTaskObserver _observer, bool recomputeQuotas)
        {
            // Unlike the other overload, this one counts every processed record, including skipped
            // update-only records. Its finally block also releases the questionnaire, question
            // cache, PIN list, options and mapping, leaving them null after the run.
            var startdate = DateTime.UtcNow;
            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Started.");
            base.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer, recomputeQuotas);

            bool hasError = false;
            try
            {
                VerifyImportedFields();
                int recordsCount = InitializeImportation(_respondentReader.SourceName, _projectId, _respondentReader);
                int recordCount = (recordsCount == 0) ? 1 : recordsCount;
                if (importedRecordsCount == 0 && options.SkipFirstRecord == true)
                    _respondentReader.Read();

                bool hasOpenTransaction = false;

                currentSeed = GetLastSeedRespondent();

                if (options.UpdateResponsesOnly)
                    GetExistingRespondentsFromResponse(options.UpdateResponsesBaseField);

                while (observer.Aborted == false && _respondentReader.Read() && (options.NumberOfRecordsToImport == 0
                || importedRecordsCount < options.NumberOfRecordsToImport))
                {
                    if (!hasOpenTransaction)
                    {
                        hasOpenTransaction = true;
                        dbClient.BeginTransaction();
                    }

                    try
                    {
                        // The count goes up even when ProcessRespondent returns false.
                        ProcessRespondent(_respondentReader.Current);
                        importedRecordsCount++;
                        if (importedRecordsCount % 25 == 0)
                            Thread.Sleep(1);
                        if (importedRecordsCount % 200 == 0 && hasOpenTransaction == true)
                        {
                            hasOpenTransaction = false;
                            var startCommitTransaction = DateTime.UtcNow;
                            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Started at {startCommitTransaction}");
                            dbClient.CommitTransaction();
                            TimeSpan _endCommitDuration = DateTime.UtcNow - startCommitTransaction;
                            LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Endedat {DateTime.UtcNow.ToString()} Duration: {_endCommitDuration.ToString()}");
                        }
                    }
                    catch (Exception ex)
                    {
                        if (hasOpenTransaction)
                        {
                            hasOpenTransaction = false;
                            dbClient.RollBackTransaction();
                        }

                        throw ex;
                    }

                    if (_respondentReader.Count == 0)
                        DoImportationProgress(_respondentReader.Progress);
                    else
                        DoImportationProgress(importedRecordsCount, recordCount);
                }

                if (hasOpenTransaction)
                {
                    var startCommitTransaction = DateTime.UtcNow;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Started at {startCommitTransaction}");
                    dbClient.CommitTransaction();
                    TimeSpan _endCommitDuration = DateTime.UtcNow - startCommitTransaction;
                    LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Commit Transaction Ended at {DateTime.UtcNow.ToString()} Duration: {_endCommitDuration.ToString()}");
                }
                return;
            }
            catch (Exception ex)
            {
                // Same cleanup as the other overload, except the error is not logged here.
                hasError = true;
                if (!options.UpdateResponsesOnly)
                    RollBackImportation();

                throw ex;
            }
            finally
            {
                FinalizeImportation(hasError);

                if (dbClient != null)
                    dbClient.CloseConnection();

                dbClient = null;
                if (_respondentReader != null)
                    _respondentReader.Close();

                // Releases per-run state; questions and duplicatePINsList become null, so they
                // must be set again before this instance is used for another run.
                questionnaire = null;
                sdimQuestion = null;
                svimQuestion = null;
                if (questions != null)
                    questions.Clear();
                questions = null;

                if (duplicatePINsList != null)
                    duplicatePINsList.Clear();
                duplicatePINsList = null;

                options = null;
                if (dataMapping != null)
                    dataMapping.Clear();
                dataMapping = null;

                if (existingResPhone.Count > 0)
                    existingResPhone.Clear();

                var endDate = DateTime.UtcNow;
                TimeSpan _totalDuration = endDate - startdate;
                LogManager.GetLogger("Import").Debug($"InterviewerRespondentImporterStandard.Execute Ended. Duration: {_totalDuration.ToString()}");
            }
        }

        /// <summary>
        /// Returns the highest stored ResSeed as an int, or 0 when the query gives null or DBNull.
        /// </summary>
        private int GetLastSeedRespondent()
        {
            object result = dbClient.RetrieveScalar(SeedSQL);
            if (result != null && result != DBNull.Value)
            {
                return Convert.ToInt32(result);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// ISNULL makes an empty Respondent table return 0 instead of NULL.
        /// </summary>
        private const string SeedSQL = "SELECT ISNULL(MAX(ResSeed),0) ResSeed FROM Respondent";
        #endregion


    }
}
