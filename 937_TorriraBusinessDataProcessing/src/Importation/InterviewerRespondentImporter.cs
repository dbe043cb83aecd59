using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Panel;
using Evsano.API.SAT;
using Evsano.API.Surveys;
using Evsano.Data;
using Evsano.Data.SurveyDataModel;
using Evsano.Data.Helpers;
using Evsano.Framework;
using Evsano.Model.Panel;
using Evsano.Model.SurveyData;
using Torrira.Business.DataProcessing.Adaptor;
using Torrira.Diagnostic;
using Torrira.SAT.BLL;

namespace Torrira.Business.DataProcessing.Importation
{
    /// <summary>
    /// The preloaded key lookup, the generated PINs, the duplicate-PIN list and the offline-user
    /// map are filled during a run, and nothing in this class clears them, so they keep their
    /// contents if the same instance runs again.
    /// </summary>
    public class InterviewerRespondentImporter : DTSRespondentImporter
    {
        #region constants

        private const string VOXCOSQLERROR_PINGENERATIONFAILURE = "VOXCOERROR_1001";
        /// <summary>
        /// These unique-index names and invalid-value markers act as message tags. ImportRespondent
        /// puts the case-id and PIN markers at the head of the exceptions it throws,
        /// InsertRespondent searches SqlException text for the PIN index name, and
        /// ProcessRespondent looks for each marker by substring to turn the failure into a
        /// ##ErrorMessage_...## token.
        /// </summary>
        private const string VOXCOSQLERROR_UNIQUECONSTRAINT_CASE_ID_FAILURE = "IX_RespondentCaseId"; // unique index "IX_RespondentCaseId"
        private const string VOXCOSQLERROR_UNIQUECONSTRAINT_PIN_FAILURE = "IX_RespondentPIN";        // unique constraint "IX_RespondentPIN"
        /// <summary>
        /// ProcessRespondent searches exception messages for this text, and only when the
        /// duplicate-email option is OverwriteRecord.
        /// </summary>
        private const string VOXCOSQLERROR_EMAILDUPLICATE = "Duplicate Email";
        private const string VOXCOSQLERROR_CASE_ID_INVALID = "IX_InvalidRespondentCaseId";
        private const string VOXCOSQLERROR_CALL_BACK_DATE_INVALID = "IX_InvalidCallBackDate";
        private const string VOXCOSQLERROR_MANUAL_DIALING_INVALID = "IX_InvalidManualDialing";
        /// <summary>
        /// Open-end variables carry this prefix; UpdateRespondentResponses returns at once for any
        /// mapped name that starts with it.
        /// </summary>
        private const string PREFIXE_OPENENDS = "O_";
        /// <summary>
        /// MatchRespondentResponses appends these suffixes when it rebuilds a column name from a
        /// parsed response: R plus the matrix number for looped blocks, then C (dichotomized) or M
        /// plus the mention number for multi-mention variables. Example: question Q5 in a looped
        /// block, matrix 2, mention 3, dichotomized. A block MaxLoopSize above 1 gives Q5_R2C3. A
        /// MaxLoopSize of 1 adds an extra underscore and gives Q5_R2_C3.
        /// </summary>
        private const string SUFFIXE_MENTION = "M";
        private const string SUFFIXE_CHOIX = "C";
        private const string SUFFIXE_MATRICE = "R";

        #endregion

        #region inner classes

        /// <summary>
        /// One stored respondent loaded by GetExistingRespondentsFromResponse. It holds the
        /// respondent id, the text of the chosen key field (compared with the incoming record's
        /// value, ignoring case) and the location, which must be Server for ProcessRespondent to
        /// update the respondent.
        /// </summary>
        private class RespondentUpdateInfo
        {
            public int Id { get; set; }

            public string UpdateField { get; set; }

            public RespondentLocation Location { get; set; }
        }

        /// <summary>
        /// A panel sample created during this run for one panel. ResolvePanelistIdFromMapping
        /// reuses it for later panelists of the same panel and counts them in Size, and Execute
        /// passes Size on when it finalizes the sample.
        /// </summary>
        private class PanelSample
        {
            public int PanelId { get; set; }
            public int SampleId { get; set; }
            public int Size { get; set; }
        }

        /// <summary>
        /// Id and panel id of one panelist row found by GetPanelistFromMapping.
        /// </summary>
        private class PanelistInfoSample
        {
            public int PanelId { get; set; }
            public int Id { get; set; }
        }

        #endregion

        #region fields

        private int taskId;
        private string taskName;
        private TimeZoneInfo userTimeZone;
        /// <summary>
        /// Number stamped into ResWaveImportNo of every inserted respondent. Insert and
        /// InsertOrUpdate runs get a newly created ImportHistory number; other runs take the
        /// highest stored number. RollBackImportation deletes respondents and history by this
        /// number.
        /// </summary>
        private int importationWaveNo;
        private SqlConnection projectConnection;
        /// <summary>
        /// The open local transaction on projectConnection, or null between a commit and the next
        /// BeginTransaction; CreateCommand enlists every command in it.
        /// </summary>
        private SqlTransaction currentTransaction;
        private Evsano.Model.SurveyData.IUnitOfWork surveyEntities;
        private IReadOnlyDictionary<string, IVariable> variables;
        /// <summary>
        /// PINs already handed out by GenerateRandomPIN. When auto-generation is on, the set is
        /// first seeded with every PIN stored at the start of the run, so a generated value is
        /// neither reused within the run nor equal to one stored when the run began.
        /// </summary>
        private ISet<string> generatedPINs;
        /// <summary>
        /// PINs whose insert hit the unique PIN index. Those records are skipped instead of failing
        /// the run, and FinalizeImportation appends the list to the success message.
        /// </summary>
        private List<string> duplicatePINsList;
        private bool isCati;
        private IQuestionnaireContext questionnaireContext;
        protected VariablesCache variablesCache;
        /// <summary>
        /// Id of the respondent most recently created by ImportRespondent. InsertRespondentCATI,
        /// ApplyRespondentMapping (through InsertRespondent) and CreateRespondentPanelist (through
        /// ProcessRespondent) read it right after the insert, so it must be set before those steps
        /// run.
        /// </summary>
        private int? currentRespondentId;
        /// <summary>
        /// True when $Q is mapped. Respondents are then created with the case number read from the
        /// file instead of an identity value.
        /// </summary>
        private bool insertCaseIds;
        private bool linkSampleToPanel; //true if panelists should be linked to the imported recorded
        private List<PanelSample> panelSamples;
        private ConcurrentDictionary<int, AttributeDefinition[]> panelAttributesCache;
        private SortedSet<string> panelistFieldVariables;
        /// <summary>
        /// Client setting read once in the constructor, with "0" when absent. InsertRespondentCATI
        /// uses it when $MD is blank, so it must parse to 0 or 1 or every such CATI insert fails.
        /// </summary>
        private readonly string defaultManualDialing;
        /// <summary>
        /// Stored respondents keyed by respondent id. GetExistingRespondentsFromResponse fills it
        /// once per run, and GetRespondentRespondentInfo searches it by key value.
        /// </summary>
        private readonly IDictionary<int, RespondentUpdateInfo> existingRespondentsFromResponse = new Dictionary<int, RespondentUpdateInfo>();
        private long _executionTime;
        /// <summary>
        /// _averageTime receives the sum of the per-record ticks measured in InsertRespondent's
        /// finally block, and _countImportedRespondent counts the attempts, successful or not;
        /// dividing the first by the second gives the mean.
        /// </summary>
        private long _countImportedRespondent;
        private long _averageTime;
        /// <summary>
        /// Map from lowercase offline-user label to user id, built on the first record that names
        /// an offline user.
        /// </summary>
        private Dictionary<string, int> groupAssignedOfflineUsers;

        #endregion

        #region SQL

        /// <summary>
        /// Fills the row that CreateCaseIdRespondent has just created for an imported case number.
        /// The Location = 0 filter leaves rows at other locations untouched, and ImportRespondent
        /// writes responses only when exactly one row changes.
        /// </summary>
        private const string updateRespondentSQL = @"UPDATE [Respondent] 
          SET ResLanguageCode=@languageCode, ResTimeZone=@timeZone, ResSeed=@seed, ResWaveNo=@importBatch, ResWaveImportNo=@importationWaveNo, ResActive=@active, ResPIN=@pin, ResEmail=@email, 
              ResPhone=@phone, OfflineUserId=@offlineUserId, AppointmentDate=@appointmentDate, [AccessExpirationDate] = @accessExpirationDate, panelistId=@panelistId, sampleId=@sampleId, modified=GETUTCDATE()
          WHERE ResRespondent=@respondentId AND [Location] = 0";

        /// <summary>
        /// Inserts a respondent with zeroed call counters and completion flags and returns its new
        /// id through SCOPE_IDENTITY. SQL Server reports that id as numeric, hence the decimal cast
        /// in ImportRespondent.
        /// </summary>
        private const string insertRespondentSQL = @"INSERT INTO [Respondent] (ResLanguageCode, ResTimeZone, ResCallCount, ResCompleted, ResSeed, ResCodeResult, ResWaveNo, ResBlocked, ResCall, ResLastCompQuest, ResWaveImportNo, ResActive,
                                    modifiedBy, modified, ResPIN, ResEmail, ResPhone, CreatedBy, ResOnline, ResDisposition, OfflineUserId, AppointmentDate, AccessExpirationDate, panelistId, sampleId)
          VALUES (@languageCode, @timeZone, 0, 0, @seed, '0', @importBatch, 0, 0, 0, @importationWaveNo, @active, @userId, GETUTCDATE(), @pin, @email, @phone, @userId, 0, 0, @offlineUserId, @appointmentDate, @accessExpirationDate, @panelistId,@sampleId)
          SELECT SCOPE_IDENTITY()";

        /// <summary>
        /// Companion row for CATI surveys, keyed by the same respondent id.
        /// </summary>
        private const string insertRespondentCATISQL = @"INSERT INTO [RespondentCATI] (Id, DialingMode, CyclePhoneNumber, PredictiveDialing, Counter, GroupNo, ManualDialing, CallBackDate)
          VALUES (@RespondentId, @DialingMode, @CyclePhoneNumber, @PredictiveDialing, @Counter, @GroupNo, @ManualDialing,@CallBackDate)";

        /// <summary>
        /// Removes every mention of one question within one matrix cell, so a dichotomized question
        /// can be rewritten from scratch.
        /// </summary>
        private const string deleteQuestionResponsesSQL = @"DELETE FROM [Response] WHERE RpsRespondent=@respondentId AND RpsQuestion = @variableName AND RpsMatrix = @matrix";

        private const string updateRespondentResponseSQL = @"UPDATE [Response] SET RpsContent=@content, RpsOpened=(CASE WHEN @openEnd IS NULL THEN RpsOpened ELSE @openEnd END), ImportedValue=@content, modifiedBy=@modifiedBy, modified=GETUTCDATE(), Source=1
                                      WHERE RpsRespondent=@respondentId AND RpsQuestion = @variableName AND RpsMatrix = @matrix AND RpsMention = @mention
                                      IF @@ROWCOUNT = 0 AND @content is not null AND @content <> ''
                                        INSERT INTO [Response] (RpsRespondent, RpsVariableId, RpsQuestion, RpsMatrix, RpsMention, RpsContent, RpsOpened, projectId, modifiedBy, modified, ImportedValue, Source) 
                                        VALUES (@respondentId, -1, @variableName, @matrix, @mention, @content, @openEnd, 0, @modifiedBy, GETUTCDATE(), @content, 1)";

        /// <summary>
        /// Copies the call-history columns carried in the file onto a respondent that has just been
        /// imported.
        /// </summary>
        private const string updateRespondentFromHistoricSQL = @"UPDATE [Respondent] 
          SET ResLastCallDate=@lastCallDate, ResCallCount=@callCount, ResWaveImportNo=resImportationWaveNo, ResDisposition=@disposition, ResCompleted=@isCompleted, ResTimeZone=@timeZone
          WHERE ResRespondent=@respondentId";

        private const string updateAllModifiedRespondentDatesSQL =
              @"
              SELECT resRespondent INTO #resps from Respondent WHERE ResWaveNo=@importBatch 

              UPDATE Response SET modified=GETUTCDATE() 
              WHERE RpsRespondent in (select resRespondent from #resps) 

              UPDATE Respondent SET modified=GETUTCDATE(), ResWaveNo=0 WHERE resRespondent in (select resRespondent from #resps)

              DROP TABLE #resps
              ";


        #endregion

        public IEnumerable<IVariable> Variables { get { return variables.Values; } }
        public int ImportationWaveNumber { get { return importationWaveNo; } }
        private string updatedQuestionsForWhereIn = "";

        /// <summary>
        /// Sets up only what does not depend on the run; the connection, questionnaire context and
        /// real variable dictionary are set later by Execute.
        /// </summary>
        public InterviewerRespondentImporter(int taskId, string taskName, string userTimeZone)
        {
            this.taskId = taskId;
            this.taskName = taskName;
            this.variables = new Dictionary<string, IVariable>();
            this.duplicatePINsList = new List<string>();

            // An unknown time zone id leaves userTimeZone null, and the date helpers then keep
            // dates as parsed instead of converting them to UTC.
            try
            {

                this.userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(userTimeZone);
            }

            catch
            {
                this.userTimeZone = null;
            }

            this.generatedPINs = new HashSet<string>();

            // The setting is read once, so a change made during a run has no effect until the next
            // importer is created.
            defaultManualDialing = DataContext.Current.Configuration.GetClientSetting("RespondentImportDefaultManualDialing", "0");
        }

        /// <summary>
        /// Panel linking is on only when a link type is chosen and the run is exactly Insert.
        /// InsertOrUpdate and Update runs never link, and panelSamples then stays null;
        /// UpdateRespondentsFromPanel and Execute's cleanup both test for that null.
        /// </summary>
        private void InitializeLinkSampleToPanel()
        {
            this.linkSampleToPanel = this.options.LinkPanelistType != LinkPanelistType.DoNotLink && this.options.ImportationType == ImportationType.Insert;
            
            if (this.linkSampleToPanel)
            {
                this.panelSamples = new List<PanelSample>();

                // The field set must exist before any record is processed, which is why this runs
                // during Execute's setup.
                this.SetPanelistFieldVariables();

                this.panelAttributesCache = new ConcurrentDictionary<int, AttributeDefinition[]>();
            }
        }

        /// <summary>
        /// Records which of the five standard panelist field names exist as variables in the
        /// questionnaire (survey id ProjectId, version argument 0), building a new set on each
        /// call.
        /// </summary>
        private void SetPanelistFieldVariables()
        {
            this.panelistFieldVariables = new SortedSet<string>();

            var questionnaire = DataContext.Current.Questionnaire.Get(this.ProjectId, 0);

            if (questionnaire.GetVariableByName("GENDER") != null)
                this.panelistFieldVariables.Add("GENDER");

            if (questionnaire.GetVariableByName("FIRSTNAME") != null)
                this.panelistFieldVariables.Add("FIRSTNAME");

            if (questionnaire.GetVariableByName("LASTNAME") != null)
                this.panelistFieldVariables.Add("LASTNAME");

            if (questionnaire.GetVariableByName("DATEOFBIRTH") != null)
                this.panelistFieldVariables.Add("DATEOFBIRTH");

            if (questionnaire.GetVariableByName("USERNAME") != null)
                this.panelistFieldVariables.Add("USERNAME");
        }
 
        /// <summary>
        /// Example: record 30 of 120 reports 12.5 percent.
        /// </summary>
        private void DoImportationProgress(double _currentRecord, double _recordCount)
        {
            // allocate 50% of the import time to create the .sql files
            observer.ProgressPercentage = (_currentRecord / _recordCount) * 100 / 2;
        }

        /// <summary>
        /// Used when the reader cannot report a record count; a reader progress of 60 becomes 30
        /// percent.
        /// </summary>
        private void DoImportationProgress(double _absoluteProgress)
        {
            // allocate 50% of the import time to create the .sql files
            observer.ProgressPercentage = (_absoluteProgress) / 2;
        }

        /// <summary>
        /// Returns 0 for a name that is not a questionnaire variable. ApplyRespondentMapping then
        /// takes the whole raw value as a single code instead of slicing it.
        /// </summary>
        private int GetQuestionCodeWidth(string _questionAlias)
        {
            IVariable currentVar;

            if (!this.variables.TryGetValue(_questionAlias, out currentVar))
            {
                return 0;
            }

            return this.questionnaireContext.Variables.GetVariableCodeWidthForExtraction(currentVar, questionnaireLanguage);
        }

        /// <summary>
        /// Returns 1 for an unknown name so that at least one mention is written. The caller also
        /// raises a known variable's MaxMention of 0 to 1.
        /// </summary>
        private int GetQuestionMaxAnswers(string _questionAlias)
        {
            IVariable currentVar;
            if (!this.variables.TryGetValue(_questionAlias, out currentVar))
            {
                return 1;
            }

            return currentVar.MaxMention;
        }

        /// <summary>
        /// SqlClient rejects a command on a connection that has a pending local transaction unless
        /// the command is given that transaction, so every command built here is enlisted whenever
        /// one is open.
        /// </summary>
        private SqlCommand CreateCommand(CommandType type, string text)
        {
            SqlCommand cmd = projectConnection.CreateCommand();
            cmd.CommandType = type;
            cmd.CommandText = text;

            if (this.currentTransaction != null)
                cmd.Transaction = this.currentTransaction;

            return cmd;
        }

        /// <summary>
        /// Order matters. The open transaction is rolled back and cleared first, so the delete
        /// below runs without a transaction and commits on its own. The ImportHistory row was saved
        /// before Execute began the transaction, so it is removed explicitly. Respondents of this
        /// wave with ResDisposition 1 are kept.
        /// </summary>
        private void RollBackImportation()
        {
            if (this.currentTransaction != null)
            {
                this.currentTransaction.Rollback();
                this.currentTransaction = null;
            }

            // Remove wave import
            foreach (var item in surveyEntities.ImportHistories.Where(x => x.Number == this.importationWaveNo).ToArray())
            {
                this.surveyEntities.ImportHistories.Remove(item);
            }

            this.surveyEntities.SaveChanges();

            // Remove Respondent
            using (SqlCommand cmd = CreateCommand(CommandType.Text, @"DELETE FROM Respondent WHERE ResWaveImportNo = @WaveImportNumber AND ResDisposition <> 1 "))
            {
                cmd.Parameters.AddWithValue("@WaveImportNumber", this.importationWaveNo);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Uses this run's client, project, user and task.
        /// </summary>
        private int InsertImportationWave(string sourceName)
        {
            return InsertImportationWave(this.ClientId, this.ProjectId, sourceName, options.UserId, options.TaskId);
        }

        public override int InsertImportationWave(int clientId, int projectId, string sourceName, DTSBaseImportTaskConfiguration options)
        {
            return InsertImportationWave( clientId,  projectId,  sourceName, options.UserId,  options.TaskId);
        }

        /// <summary>
        /// Creates the survey-data context if there is none yet, so the public overload also works
        /// before Execute. The Number returned is read from the entity after SaveChanges.
        /// </summary>
        private int InsertImportationWave(int clientId, int projectId, string sourceName, int userId, int taskId )
        {
            var importWave = new ImportHistory
            {
                DateTime = DateTime.Now,
                FileName = Path.GetFileName(sourceName) ?? "",
                ModifiedBy = userId,
                TaskId = taskId,
            };

            if (this.surveyEntities == null)
                this.surveyEntities = DataContext.Config.GetSurveyDataEntities(clientId, projectId);
            
            surveyEntities.ImportHistories.Add(importWave);
            surveyEntities.SaveChanges();

            return importWave.Number;
        }

        /// <summary>
        /// Draws candidates from the configured mask until one is not yet in generatedPINs. The
        /// retry limit is checked before the uniqueness test, so the first 50 candidates are tried
        /// and the 51st draw throws the mask error before it is checked.
        /// </summary>
        private string GenerateRandomPIN()
        {
            var pin = string.Empty;
            int counter = 0;
            var rand = new Random();

            do
            {
                // A new Random is created on every call and passed to the mask generator.
                pin = RespondentHelper.GeneratePIN(options.PINGenerationMASK, rand);

                if (counter++ >= 50)
                {
                    throw new ApplicationException(Resources.ErrorMessages.PINMaskGenerationError);
                }
            }
            while (generatedPINs.Contains(pin));

            generatedPINs.Add(pin);

            return pin;
        }

        /// <summary>
        /// Creates one respondent and its dependent rows inside the current transaction, in this
        /// order: duplicate checks, the respondent row, the CATI row, the responses and, when
        /// enabled, the call history. Every step after the respondent row relies on
        /// currentRespondentId set there.
        /// </summary>
        private void ImportRespondent(DTSRespondent dtsRespondent, string language, TimeZoneInfo timeZone, int seed, string PIN, string email, string phone, string appointmentDate, string accessExpiration, int? offlineUserId, int? panelistId, int? sampleId)
        {
            var active = !options.ImportAsInactiveSample;

            // Unless duplicates are set to Ignore, email uniqueness is checked against all
            // respondents; id 0 turns off the self-exclusion. InsertRespondent handles the
            // resulting DuplicateEmailException according to the same option.
            if (options.DuplicateEmailsOption != DuplicateEmailsOptions.Ignore && !string.IsNullOrWhiteSpace(email))
            {
                if (EmailExists(0, email))
                {
                    throw new DuplicateEmailException(email);
                }
            }

            if (!string.IsNullOrWhiteSpace(PIN))
            {
                if (PinExists(0, PIN))
                {
                   // The PIN index name heads the message so that ProcessRespondent can turn it
                   // into the duplicate-PIN token.
                   throw new InterviewerRespondentImporterException(VOXCOSQLERROR_UNIQUECONSTRAINT_PIN_FAILURE + " Duplicate pin numbers are not allowed.");
                }
            }

            int caseId = 0;
            string strCaseId;

            // With case numbers mapped, $Q must be an unused positive integer. "42" passes, while
            // "", "abc", "0" or "-3" raise the invalid-case marker, and a number already stored
            // raises the duplicate marker.
            if (insertCaseIds)
            {
                strCaseId = dtsRespondent.GetValue("$Q");
                if (string.IsNullOrEmpty(strCaseId) || !int.TryParse(strCaseId, out caseId) || caseId <= 0)
                {
                    throw new InterviewerRespondentImporterException(VOXCOSQLERROR_CASE_ID_INVALID + " Case Id is invalid.");
                }

                // The existence check receives currentTransaction, so it also sees case numbers
                // inserted earlier in the uncommitted batch.
                if (DataContext.Current.Respondent[this.ProjectId].RespondentExists(projectConnection, strCaseId, currentTransaction))
                {
                    throw new InterviewerRespondentImporterException(VOXCOSQLERROR_UNIQUECONSTRAINT_CASE_ID_FAILURE + " Duplicate record number.");
                }
            }
          
            bool updateRespondentResponses = true;
            // An offline user id of 0 is stored as NULL.
            offlineUserId = offlineUserId == 0 ? null : offlineUserId;

            if (this.insertCaseIds)
            {
                if (caseId > 0)
                {
                    // Case-number path. A respondent row with the given number is created first
                    // and then filled by updateRespondentSQL; if that update does not change
                    // exactly one row, the responses are not written.
                    this.currentRespondentId = DataContext.Current.Respondent[this.ProjectId].CreateCaseIdRespondent(this.projectConnection, options.UserId, caseId, null, this.currentTransaction);

                    using (SqlCommand cmdUpdRes = CreateCommand(CommandType.Text, updateRespondentSQL))
                    {
                        cmdUpdRes.Parameters.AddWithValue("respondentId", this.currentRespondentId.Value);
                        cmdUpdRes.Parameters.AddWithValue("languageCode", language);
                        // A respondent without a resolved time zone gets an empty time zone id.
                        cmdUpdRes.Parameters.AddWithValue("timeZone", timeZone?.Id ?? String.Empty);
                        cmdUpdRes.Parameters.AddWithValue("seed", seed);
                        cmdUpdRes.Parameters.AddWithValue("importationWaveNo", this.importationWaveNo);
                        cmdUpdRes.Parameters.AddWithValue("active", active);
                        cmdUpdRes.Parameters.AddWithValue("pin", PIN);
                        cmdUpdRes.Parameters.AddWithValue("email", email);
                        cmdUpdRes.Parameters.AddWithValue("phone", phone);
                        cmdUpdRes.Parameters.AddWithValue("importBatch", this.taskId);
                        cmdUpdRes.Parameters.AddWithValue("offlineUserId", !offlineUserId.HasValue ? DBNull.Value : (object)offlineUserId);
                        cmdUpdRes.Parameters.AddWithValue("appointmentDate", appointmentDate ?? (object)DBNull.Value);
                        cmdUpdRes.Parameters.AddWithValue("accessExpirationDate", accessExpiration ?? (object)DBNull.Value);
                        cmdUpdRes.Parameters.AddWithValue("panelistId", !panelistId.HasValue ? DBNull.Value : (object)panelistId);
                        cmdUpdRes.Parameters.AddWithValue("sampleId", !sampleId.HasValue ? DBNull.Value : (object)sampleId);
                        updateRespondentResponses = cmdUpdRes.ExecuteNonQuery() == 1;
                    }
                }
            }
            else
            {
                // Identity path: the insert returns the new id, which becomes currentRespondentId.
                using (SqlCommand cmdInsRes = CreateCommand(CommandType.Text, insertRespondentSQL))
                {
                    cmdInsRes.Parameters.AddWithValue("languageCode", language);
                    cmdInsRes.Parameters.AddWithValue("timeZone", timeZone?.Id ?? String.Empty);
                    cmdInsRes.Parameters.AddWithValue("seed", seed);
                    cmdInsRes.Parameters.AddWithValue("importationWaveNo", this.importationWaveNo);
                    cmdInsRes.Parameters.AddWithValue("active", active);
                    cmdInsRes.Parameters.AddWithValue("userId", options.UserId);
                    cmdInsRes.Parameters.AddWithValue("pin", PIN);
                    cmdInsRes.Parameters.AddWithValue("email", email);
                    cmdInsRes.Parameters.AddWithValue("phone", phone);
                    cmdInsRes.Parameters.AddWithValue("importBatch", this.taskId);
                    cmdInsRes.Parameters.AddWithValue("offlineUserId", !offlineUserId.HasValue ? DBNull.Value : (object)offlineUserId);
                    cmdInsRes.Parameters.AddWithValue("appointmentDate", appointmentDate ?? (object)DBNull.Value);
                    cmdInsRes.Parameters.AddWithValue("accessExpirationDate", accessExpiration ?? (object)DBNull.Value);
                    cmdInsRes.Parameters.AddWithValue("panelistId", !panelistId.HasValue ? DBNull.Value : (object)panelistId);
                    cmdInsRes.Parameters.AddWithValue("sampleId", !sampleId.HasValue ? DBNull.Value : (object)sampleId);
                    // SCOPE_IDENTITY arrives boxed as decimal, so it is unboxed as decimal before
                    // the int conversion; unboxing straight to int would throw
                    // InvalidCastException.
                    decimal result = (decimal)cmdInsRes.ExecuteScalar();
                    this.currentRespondentId = (int)result;
                }
            }

            if (isCati)
            {
                // The CATI row needs the respondent id just set, so it must follow the respondent
                // insert.
                this.InsertRespondentCATI(dtsRespondent, timeZone);
            }

            if (updateRespondentResponses)
            {
                // A null variable name makes MatchRespondentResponses consider every parsed
                // response without filtering by column name.
                this.UpdateRespondentResponses(dtsRespondent, this.currentRespondentId.Value, options.UserId, null);
            }

            if (options.ImportCallHistory)
            {
                // Call history overwrites counters set by the insert, so it runs last.
                ImportRespondentHistory(dtsRespondent, this.currentRespondentId.Value, options.FreshSamplePriority, timeZone);
            }
        }

        /// <summary>
        /// Inserts the CATI companion row with fixed dialing defaults and takes the call-back date
        /// and the manual-dialing flag from the record.
        /// </summary>
        private void InsertRespondentCATI(DTSRespondent dtsRespondent, TimeZoneInfo timeZone)
        {
            using (SqlCommand cmdInsertRespondentCATI = CreateCommand(CommandType.Text, insertRespondentCATISQL))
            {
                cmdInsertRespondentCATI.Parameters.AddWithValue("RespondentId", this.currentRespondentId.Value);

                var calldBackDate = dtsRespondent.GetValue("$CALLBACKDATE");
                string formatedCallBackDate = null;
                

                // A non-blank call-back date is parsed with invariant culture and converted to UTC
                // in the record's time zone, or in the user's when the record has none. A parse
                // failure is rethrown as the invalid call-back message, with the original as inner
                // exception.
                if (!string.IsNullOrWhiteSpace(calldBackDate))
                {
                    try
                    {
                        formatedCallBackDate = GetFormatedDate(calldBackDate, timeZone);

                    }
                    catch (Exception ex)
                    {
                        throw new InterviewerRespondentImporterException(Resources.ErrorMessages.InvalidCallBackDate, ex);
                    }

                    if (formatedCallBackDate == null)
                    {
                        throw new InterviewerRespondentImporterException(Resources.ErrorMessages.InvalidCallBackDate);
                    }
                }

                // A blank call-back date is stored as NULL.
                cmdInsertRespondentCATI.Parameters.AddWithValue("CallBackDate", (object)formatedCallBackDate ?? DBNull.Value);
                cmdInsertRespondentCATI.Parameters.AddWithValue("DialingMode", 0);
                cmdInsertRespondentCATI.Parameters.AddWithValue("CyclePhoneNumber", 1);
                cmdInsertRespondentCATI.Parameters.AddWithValue("PredictiveDialing", 0);
                cmdInsertRespondentCATI.Parameters.AddWithValue("Counter", 0);
                cmdInsertRespondentCATI.Parameters.AddWithValue("GroupNo", 0);

                // A blank $MD falls back to the client default. The value must parse to 0 or 1, so
                // "2", "-1" or "yes" fail the record.
                var manualDialing = dtsRespondent.GetValue("$MD");
                int manualDialingValue;
                if (!int.TryParse(string.IsNullOrWhiteSpace(manualDialing) ? defaultManualDialing : manualDialing, out manualDialingValue) || manualDialingValue > 1 || manualDialingValue < 0)
                {
                    throw new InterviewerRespondentImporterException(Resources.ErrorMessages.InvalidManualDialing);
                }

                cmdInsertRespondentCATI.Parameters.AddWithValue("ManualDialing", manualDialingValue);
                cmdInsertRespondentCATI.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Import respondent and update its column
        /// </summary>
        /// <param name="_resLanguage"></param>
        /// <param name="_dataMapping"></param>
        /// <param name="_respondent"></param>
        /// <param name="_resSeed"></param>
        /// <param name="_resPIN"></param>
        /// <param name="_resEmail"></param>
        /// <param name="_resTimeZone"></param>
        /// <param name="_resPhone"></param>
        /// <param name="appointment"></param>
        /// <param name="accessExpiration"></param>
        /// <param name="offLineUserId"></param>
        /// <param name="panelistId"></param>
        /// <param name="sampleId"></param>
        /// <returns>The importation status</returns>
        private bool InsertRespondent(String _resLanguage, DTSImportationDataMapCollection _dataMapping, DTSRespondent _respondent, int _resSeed, string _resPIN, string _resEmail, TimeZoneInfo _resTimeZone, string _resPhone, string appointment, string accessExpiration, int? offLineUserId, int? panelistId, int? sampleId)
        {
            // Start time for the per-record timing that the finally block adds to the totals.
            DateTime importationStart = System.DateTime.Now;
            this._executionTime = (System.DateTime.Now - importationStart).Ticks;
            //Generate PIN
            if (this.options.AutoGeneratePIN)
            {
                _resPIN = GenerateRandomPIN();
            }

            // Returns true when the respondent and its mapped columns were written; false means
            // the record was skipped without failing the run.
            try
            {
                this.ImportRespondent(_respondent, _resLanguage, _resTimeZone, _resSeed, _resPIN, _resEmail, _resPhone, appointment, accessExpiration, offLineUserId, panelistId, sampleId);
                this.ApplyRespondentMapping(_dataMapping, _respondent, this.currentRespondentId.Value);

                return true;
            }
            catch (DuplicateEmailException)
            {
                // A duplicate email skips the record only under SkipRecord; any other option lets
                // the exception propagate to the caller.
                if(this.options.DuplicateEmailsOption == DuplicateEmailsOptions.SkipRecord)
                    return false;
                else
                    throw;
            }
            catch (SqlException mess)
            {
                // A SqlException naming the unique PIN index, compared ignoring case, records the
                // PIN and skips the record while the import goes on. Any other SqlException is
                // wrapped with its message so ProcessRespondent can inspect the text.
                if (mess.Message.ToUpper().Contains(VOXCOSQLERROR_UNIQUECONSTRAINT_PIN_FAILURE.ToUpper()))
                {
                    duplicatePINsList.Add(_resPIN);

                    // Do not throws error
                }
                else if (mess.Number == 50000)
                {
                    throw new InterviewerRespondentImporterException(mess.Message, mess);
                }
                else
                {
                    throw new InterviewerRespondentImporterException(mess.Message, mess);
                }

                return false;

            }
            finally // basic performance tracker
            {
                // Runs for successes, skips and failures alike, so _countImportedRespondent counts
                // attempts.
                long timer = (System.DateTime.Now - importationStart).Ticks;
                this._averageTime += timer;
                this._countImportedRespondent++;
            }
        }

        /// <summary>
        /// Writes every question column of the mapping for one respondent. Each question first goes
        /// through UpdateRespondentResponses; when the record carries parsed responses nothing more
        /// is done, otherwise the raw value of each row is cut into mention codes here.
        /// </summary>
        private void ApplyRespondentMapping(DTSImportationDataMapCollection mapping, DTSRespondent dstRespondent, int respondentId)
        {
            string interviewerSourceFieldName;
            for (int i = 0; i < mapping.Count; i++)
            {
                DTSImportationDataMap item = mapping[i];

                interviewerSourceFieldName = item.InterviewerFieldName;
                if (item.IsQuestion)
                {
                    // Checks whether the parsed response list has any entry at all, so the answer
                    // is the same for every mapping item.
                    bool respHasResponses = dstRespondent.Responses.GetEnumerator().MoveNext();
                    this.UpdateRespondentResponses(dstRespondent, respondentId, options.UserId, interviewerSourceFieldName);
                    if (respHasResponses)
                    {
                        continue;
                    }

                    // Rows run from 1 to the highest row stored for the field; a row with no value
                    // leaves its stored responses untouched.
                    int maxRow = dstRespondent.GetMaxRowForKey(interviewerSourceFieldName);
                    int maxMention = 1;
                    for (int j = 1; j <= maxRow; j++)
                    {
                        // Question not answered
                        var value = dstRespondent.GetValue(interviewerSourceFieldName, j);

                        if (value == null)
                        {
                            continue;
                        }

                        // When a companion "<field>:O" column holds other-specify text, its
                        // entries are split evenly over the rows: 4 entries over 2 rows gives 2
                        // mentions per row. Mention k takes the code at offset k times codeWidth,
                        // and maxMention walks through the other-specify entries in order across
                        // all rows.
                        string otherSourceFieldName = interviewerSourceFieldName + ":O";
                        int mentionCount = dstRespondent.GetEntriesCount(otherSourceFieldName) / maxRow;
                        var codeWidth = GetQuestionCodeWidth(interviewerSourceFieldName);
                        if (mentionCount > 0)
                        {
                            for (int k = 0; k < mentionCount; k++)
                            {
                                string otherValue = dstRespondent.GetValue(otherSourceFieldName, maxMention++);
                                UpdateRespondentResponse(respondentId, options.UserId, interviewerSourceFieldName, j, k + 1, ParseValueForSQL(value, k * codeWidth, codeWidth), otherValue);
                            }
                        }
                        else
                        {
                            // Without other-specify text, the value is sliced into codes of
                            // codeWidth characters, up to the variable's MaxMention. With width 2
                            // and MaxMention 3, "0102" writes mention 1 "01", mention 2 "02" and
                            // mention 3 an empty value, because Remove leaves an empty string
                            // rather than null. The empty value clears any stored third mention
                            // without inserting one.
                            string restRawData = value;
                            int nbMention = 0;
                            int maxAnswers = GetQuestionMaxAnswers(interviewerSourceFieldName);
                            // MaxMention 0 is treated as one mention. On the next line a code
                            // width of 0 becomes int.MaxValue, so the first slice takes the whole
                            // value and any further mentions are written empty.
                            if (maxAnswers == 0) maxAnswers = 1;
                            //just call once, to extract raw value
                            if (codeWidth == 0) codeWidth = int.MaxValue;
                            while (restRawData != null && nbMention < maxAnswers)
                            {
                                UpdateRespondentResponse(respondentId, options.UserId, interviewerSourceFieldName, j, ++nbMention, ParseValueForSQL(restRawData, 0, codeWidth), null);
                                restRawData = restRawData.Remove(0, Math.Min(restRawData.Length, codeWidth));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Results are cached per panel id in panelAttributesCache.
        /// </summary>
        private AttributeDefinition[] GetPanelAttributes(int panelId, int surveyId)
        {
            return this.panelAttributesCache.GetOrAdd(panelId, pId => DataContext.Current.Panel.GetAttributes(panelId).Where(attribute => DataContext.Current.Questionnaire.Get(surveyId,0).GetVariableByName(attribute.Name) != null).ToArray());      
        }

        /// <summary>
        /// Panelist attribute failures are logged and skipped, while failures on the standard
        /// fields propagate.
        /// </summary>
        private bool UpdateResponsesFromPanelist(int surveyId, int respondentId, Panelist panelist, PanelistAttribute[] panelistAttributes, AttributeDefinition[] attributesToUpdate, int userId, DateTime timeStamp)
        {
            DataContext.Current.Respondent.Get(surveyId);

            //update responses with panelist attributes that map to survey variable names
            foreach (var attribute in attributesToUpdate)
            {
                var attributeInformation = panelistAttributes.FirstOrDefault(attr => attr.AttributeDefinitionId == attribute.Id);

                try
                {
                    if (attributeInformation != null)
                        this.UpdateRespondentResponse(respondentId, options.UserId, attribute.Name, 1, 1, attributeInformation.Value, null);
                }
                catch(Exception ex)
                {
                    Logger.Error(ex, "Import Sample from Panelist - Error updating response");
                }
            }

            //update responses with default panelist fields if the survey variable names match
            if(this.panelistFieldVariables.Contains("GENDER"))
            {
                this.UpdateRespondentResponse(respondentId, userId, "GENDER", 1, 1, panelist.Gender.ToValueString(), null);
            }

            if (this.panelistFieldVariables.Contains("FIRSTNAME"))
            {
                this.UpdateRespondentResponse(respondentId, userId, "FIRSTNAME", 1, 1, panelist.FirstName, null);
            }

            if (this.panelistFieldVariables.Contains("LASTNAME"))
            {
                this.UpdateRespondentResponse(respondentId, userId, "LASTNAME", 1, 1, panelist.LastName, null);
            }

            if (this.panelistFieldVariables.Contains("DATEOFBIRTH"))
            {
                this.UpdateRespondentResponse(respondentId, userId, "DATEOFBIRTH", 1, 1, panelist.DateOfBirth.HasValue ? panelist.DateOfBirth.Value.ToString("yyyyMMdd") : "", null);
            }

            if (this.panelistFieldVariables.Contains("USERNAME"))
            {
                this.UpdateRespondentResponse(respondentId, userId, "USERNAME", 1, 1, panelist.UserName == null ? "" : panelist.UserName, null);
            }

            return true;
        }

        /// <summary>
        /// Finds the cached variable behind a mapped column name so that MatchRespondentResponses
        /// can rebuild column names. When a parsed response has exactly the mapped name, that name
        /// is looked up; otherwise the part before the last underscore is used, so "Q5_M2" looks up
        /// "Q5" and "Q5_R2_C3" looks up "Q5_R2".
        /// </summary>
        private void UpdateRespondentResponses(DTSRespondent dtsRespondent, int respondentId, int userId, string variableName)
        {
            bool isDichomotizable = false;
            bool isLoop = false;
            var blockMaxLoopSize = 0;
            VariableInfo variableFromCache = null;

            // Without a name or a cache, all flags stay off and every parsed response is matched
            // as it is.
            if (!string.IsNullOrEmpty(variableName) && this.variablesCache != null)
            {
                if (variableName.StartsWith(PREFIXE_OPENENDS)) // Skip open ends
                {
                    return;
                }

                string matchedQuestion = dtsRespondent.Responses.LastOrDefault(x => variableName.Equals(x.RpsQuestion))?.RpsQuestion;
                var loopNameIdx = variableName.LastIndexOf("_", StringComparison.Ordinal);
                string variableToGetFromCache = string.IsNullOrEmpty(matchedQuestion) && loopNameIdx != -1 ? variableName.Substring(0, loopNameIdx) : matchedQuestion;
               
                // When nothing is found, the flags stay off and the name comparison below uses the
                // response names unchanged.
                variableFromCache = this.variablesCache.GetVariableInfo(variableToGetFromCache);

                if (variableFromCache != null)
                {
                    // Dichotomizing
                    blockMaxLoopSize = variableFromCache.MaxLoopSize;
                    // A question that is not an IBlockItem makes this cast throw
                    // InvalidCastException.
                    isLoop = ((IBlockItem)variableFromCache.Variable.Question).Block.EnableLooping;
                    // Dichotomizing needs both the import option and the variable's own support.
                    isDichomotizable = options.DichotomizedMultiple && variableFromCache.IsDichotomizable;
                }
            }

            MatchRespondentResponses(dtsRespondent, respondentId, variableName, isLoop, blockMaxLoopSize, variableFromCache, isDichomotizable);
        }

        /// <summary>
        /// Rebuilds each parsed response's column name from its question, matrix and mention,
        /// compares it with the mapped name ignoring case, and handles the first response that
        /// matches; the method returns after that one. With a null name, the first parsed response
        /// is the one handled.
        /// </summary>
        private void MatchRespondentResponses(DTSRespondent dtsRespondent, int respondentId, string variableName, bool isLoop, int blockMaxLoopSize, VariableInfo variableFromCache, bool isDichotomize)
        {
            string suffixDichotomizeOutput = isDichotomize ? SUFFIXE_CHOIX : SUFFIXE_MENTION;

            foreach (DTSRespondent.ResResponse item in dtsRespondent.Responses)
            {
                int mention;
                // Non-numeric matrix or mention values become 0.
                int.TryParse(item.RpsMatrix, out int matrix);
                int.TryParse(item.RpsMention, out mention);
                string itemRpsQuestion = item.RpsQuestion;

                if (variableName != null && variableFromCache != null)
                {
                    itemRpsQuestion = string.Concat(itemRpsQuestion, isLoop ? $"_{SUFFIXE_MATRICE}{matrix}" : "");
                    itemRpsQuestion = string.Concat(itemRpsQuestion, blockMaxLoopSize == 1 && variableFromCache.MaxMention > 1 ? "_" : "");
                    itemRpsQuestion = string.Concat(itemRpsQuestion, variableFromCache.MaxMention > 1 ? $"{suffixDichotomizeOutput}{mention}" : "");
                }

                if (variableName != null && !string.Equals(variableName, itemRpsQuestion, StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                string content = "";
                if (!string.IsNullOrEmpty(item.RpsContent))
                {
                    // For dichotomized columns the stored content is the choice value at the
                    // mention's position rather than the raw cell. With choices numbered from 0,
                    // mention 3 picks the choice at position 2; with choices numbered from 1 it
                    // picks position 3. No matching choice yields null, which is written as an
                    // empty value.
                    content = !string.IsNullOrEmpty(variableName) && variableFromCache != null && isDichotomize ? variableFromCache.Variable.ChoiceList.Choices.FirstOrDefault(x => {
                        int minPosVal = variableFromCache.Variable.ChoiceList.Choices.Min(i=> i.Position) == 0 ? mention - 1 : mention;
                        return x.Position.Equals(minPosVal);
                    })?.Value : item.RpsContent;
                }

                if (isDichotomize)
                {
                    
                        int mentionVal = mention;

                        // On the first mention (and, in a loop, only when the matrix is also 1),
                        // all stored mentions of the question in that matrix are deleted, so
                        // choices missing from the new data do not survive. A cell of "0" means
                        // the choice is not selected, and the method returns without writing.
                        if ((!isLoop && mentionVal == 1) || (isLoop && matrix == 1 && mentionVal == 1))
                        {
                            DeleteQuestionResponses(respondentId, item.RpsQuestion, matrix);
                        }
                    if (item.RpsContent.Equals("0"))
                            return;
                }

                // The write uses the response's own question name, not the rebuilt column name.
                UpdateRespondentResponse(respondentId, options.UserId, item.RpsQuestion, matrix, mention, content, item.RpsOpened);
                return;
            }
        }

        /// <summary>
        /// Remove respondent responses
        /// </summary>
        /// <param name="respondentId"></param>
        /// <param name="matrix"></param>
        private void DeleteQuestionResponses(int respondentId, string question, int matrix)
        {
            // Runs in the current transaction, so the deletion is undone along with it.
            using (SqlCommand cmd = CreateCommand(CommandType.Text, deleteQuestionResponsesSQL))
            {
                cmd.Parameters.AddWithValue("respondentId", respondentId);
                cmd.Parameters.AddWithValue("variableName", question);
                cmd.Parameters.AddWithValue("matrix", matrix);
                cmd.ExecuteNonQuery();
            }
        }

        private void UpdateRespondentResponse(int respondentId, int userId, string question, int matrix, int mention, string content, string openEnd)
        {
            using (SqlCommand cmdUpdRes = CreateCommand(CommandType.Text, updateRespondentResponseSQL))
            {
                cmdUpdRes.Parameters.AddWithValue("respondentId", respondentId);
                cmdUpdRes.Parameters.AddWithValue("variableName", question);
                cmdUpdRes.Parameters.AddWithValue("matrix", matrix);
                cmdUpdRes.Parameters.AddWithValue("mention", mention);

                // Empty content and empty open-end text are sent as NULL. A NULL content stops the
                // upsert from inserting a new row, and a NULL open end keeps the stored RpsOpened.
                if (!string.IsNullOrEmpty(content))
                    cmdUpdRes.Parameters.AddWithValue("content", content);
                else
                    cmdUpdRes.Parameters.AddWithValue("content", DBNull.Value);

                if (!string.IsNullOrEmpty(openEnd))
                    cmdUpdRes.Parameters.AddWithValue("openEnd", openEnd);
                else
                    cmdUpdRes.Parameters.AddWithValue("openEnd", DBNull.Value);

                cmdUpdRes.Parameters.AddWithValue("modifiedBy", userId);
                cmdUpdRes.ExecuteNonQuery();
            }
        }

        private void ImportRespondentHistory(DTSRespondent dtsRespondent, int respondentId, int samplePriority, TimeZoneInfo respondentTimeZoneInfo)
        {
            DateTime lastCallDate;
            // A missing or unparsable last call date becomes the shared empty date value.
            if (!DateTime.TryParse(dtsRespondent.GetValue("resLastCallDate"), out lastCallDate))
            {
                lastCallDate = Torrira.Common.DateAndTime.Tools.EmptyDateTime();
            }

            var completed = dtsRespondent.GetValueAsObject("resCompleted", false).ToString();
            // "1" and "0" are mapped to words Convert.ToBoolean accepts; any text other than true
            // or false, in any case, makes the conversion throw FormatException.
            completed = completed == "1" ? "true" : completed == "0" ? "false" : completed;

            using (SqlCommand cmdUpdRes = CreateCommand(CommandType.Text, updateRespondentFromHistoricSQL))
            {
                cmdUpdRes.Parameters.AddWithValue("respondentId", respondentId);
                cmdUpdRes.Parameters.AddWithValue("lastCallDate", lastCallDate);
                // A negative call count is stored as 0.
                cmdUpdRes.Parameters.AddWithValue("callCount", Math.Max(dtsRespondent.CallCount, 0));
                cmdUpdRes.Parameters.AddWithValue("resImportationWaveNo", Convert.ToInt32(dtsRespondent.GetValueAsObject("resWaveNo", 0)));
                // Disposition must fit in a byte. A value such as 300 overflows and non-numeric
                // text fails to convert; neither exception is caught before Execute, so the import
                // ends.
                cmdUpdRes.Parameters.AddWithValue("disposition", Convert.ToByte(dtsRespondent.GetValueAsObject("resDisposition", "0")));
                cmdUpdRes.Parameters.AddWithValue("isCompleted", Convert.ToBoolean(completed));
                // No resolved time zone writes an empty id.
                cmdUpdRes.Parameters.AddWithValue("timeZone", respondentTimeZoneInfo?.Id ?? "");
                cmdUpdRes.ExecuteNonQuery();
            }
        }

        private string GetUpdatedQuestionsForWhereIn()
        {
            if (this.updatedQuestionsForWhereIn == "")
            {
                if (this.dataMapping != null)
                {
                    DTSImportationDataMap dataMap;

                    for (int i = 0; i < this.dataMapping.Count; i++)
                    {
                        dataMap = this.dataMapping[i];

                        if (dataMap.IsQuestion)
                        {
                            if (this.updatedQuestionsForWhereIn != "")
                            {
                                this.updatedQuestionsForWhereIn += ",";
                            }

                            this.updatedQuestionsForWhereIn += "'" + dataMap.InterviewerFieldName + "'";
                        }
                    }
                }

                if (this.updatedQuestionsForWhereIn == "")
                {
                    this.updatedQuestionsForWhereIn = "''";
                }
            }

            return this.updatedQuestionsForWhereIn;
        }

        /// <summary>
        /// Returns the trimmed slice of _codeWidth characters at _substringStartAt when it fits,
        /// the whole untrimmed value when it does not, and an empty string for blank input. With
        /// "0102", start 2 and width 2, the result is "02"; with "010" the slice does not fit and
        /// "010" comes back.
        /// </summary>
        private string ParseValueForSQL(string _value, int _substringStartAt, int _codeWidth)
        {
            if (_value.Trim().Length == 0)
                return String.Empty;

            if (_value.Length >= (_substringStartAt + _codeWidth))
                return _value.Substring(_substringStartAt, _codeWidth).Trim();
            else
                return _value;
        }

        /// <summary>
        /// Finds the interviewer field mapped to a given source column by turning the mapping into
        /// a DataTable and filtering it with the name inside a quoted filter literal. Returns an
        /// empty string when nothing matches or when the table has no SourceFieldName column.
        /// </summary>
        private String GetMappedSourceField(DTSImportationDataMapCollection _dataMapping, string _interviewerSourceFieldName)
        {
            string returnVal = String.Empty;

            string filterQuery = "SourceFieldName = '" + _interviewerSourceFieldName + "'";

            if (_dataMapping != null)
            {
                if (_dataMapping.Count > 0)
                {
                    DataTable dataMapTable = _dataMapping.ToDataTable("Table");

                    if (dataMapTable.Columns.Contains("SourceFieldName"))
                        returnVal = dataMapTable.Select(filterQuery).FirstOrDefault()?["InterviewerFieldName"].ToString() ?? String.Empty;
                }
            }
            return returnVal;
        }
        
        /// <summary>
        /// True when any mapping row targets the given interviewer field; an empty or null mapping
        /// gives false. The DataTable is rebuilt on every call, and the wrappers below are called
        /// for each record.
        /// </summary>
        private bool FieldIsMapped(DTSImportationDataMapCollection _dataMapping, string _interviewerFieldName)
        {
            bool returnVal = false;

            string filterQuery = "InterviewerFieldName = '" + _interviewerFieldName + "'";

            if (_dataMapping != null)
            {
                if (_dataMapping.Count > 0)
                {
                    DataTable dataMapTable = _dataMapping.ToDataTable("Table");

                    if (dataMapTable.Columns.Contains("InterviewerFieldName"))
                        returnVal = dataMapTable.Select(filterQuery).Length != 0;
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Wrappers for the system field tokens that the importer recognises in the mapping.
        /// </summary>
        private bool IsRespondentEmailMapped(DTSImportationDataMapCollection _dataMapping)
        {
            return FieldIsMapped(_dataMapping, "$EMAIL");
        }

        private bool IsRespondentCaseIdlMapped(DTSImportationDataMapCollection _dataMapping)
        {
            return FieldIsMapped(_dataMapping, "$Q");
        }

        private bool IsRespondentAppointmentMapped(DTSImportationDataMapCollection dataMapping)
        {
            return FieldIsMapped(dataMapping, "$APPOINTMENT");
        }

        private bool IsRespondentAccessExpirationMapped(DTSImportationDataMapCollection dataMapping)
        {
            return FieldIsMapped(dataMapping, "$ACCESSEXPIRATION");
        }

        private bool IsRespondentCATIManualDialingMapped(DTSImportationDataMapCollection dataMapping)
        {
            return FieldIsMapped(dataMapping, "$MD");
        }

        private bool IsRespondentCATICallBackDateMapped(DTSImportationDataMapCollection dataMapping)
        {
            return FieldIsMapped(dataMapping, "$CALLBACKDATE");
        }

        /// <summary>
        /// Parses the appointment with invariant culture, treats it as the user's local time when a
        /// user time zone is known, and returns it in the sortable "s" pattern
        /// (yyyy-MM-ddTHH:mm:ss); a blank value gives null. Text that does not parse throws
        /// FormatException out of ProcessRespondent.
        /// </summary>
        private string GetFormatedAppointmentDate(DTSRespondent dtsRespondent)
        {
            var appointmentDate = dtsRespondent.GetValue("$APPOINTMENT");
            if (!string.IsNullOrEmpty(appointmentDate))
            {
                var caseTimeDate = DateTime.Parse(appointmentDate, CultureInfo.InvariantCulture.DateTimeFormat);
                if (userTimeZone != null)
                {
                    // for appointment - we must convert the date to UTC 
                    caseTimeDate = TimeZoneInfo.ConvertTimeToUtc(caseTimeDate, userTimeZone);
                }
                return caseTimeDate.ToString("s", CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// Uses the record's own time zone first, then the user's; with neither, the parsed time is
        /// formatted unchanged.
        /// </summary>
        private string GetFormatedDate (string dateTime, TimeZoneInfo timeZone)
        {
            if (!string.IsNullOrEmpty(dateTime))
            {
                var caseTimeDate = DateTime.Parse(dateTime, CultureInfo.InvariantCulture.DateTimeFormat);
                if (timeZone != null)
                {
                    caseTimeDate = TimeZoneInfo.ConvertTimeToUtc(caseTimeDate, timeZone);
                }
                else if (userTimeZone != null)
                {
                    // user provided time zone - let's use it (should be all that needs to be done on preview)
                    caseTimeDate = TimeZoneInfo.ConvertTimeToUtc(caseTimeDate, userTimeZone);
                }
                return caseTimeDate.ToString("s", CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// Same conversion as the appointment date, using the user's time zone only.
        /// </summary>
        private string GetFormatedAccessExpirationDate(DTSRespondent dtsRespondent)
        {
            var accessExpirationDate = dtsRespondent.GetValue("$ACCESSEXPIRATION");
            if (!string.IsNullOrEmpty(accessExpirationDate))
            {
                var caseTimeDate = DateTime.Parse(accessExpirationDate, CultureInfo.InvariantCulture.DateTimeFormat);
                if (userTimeZone != null)
                {
                    // for appointment - we must convert the date to UTC 
                    caseTimeDate = TimeZoneInfo.ConvertTimeToUtc(caseTimeDate, userTimeZone);
                }
                return caseTimeDate.ToString("s", CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// Counts respondents with this email. A respondentId of 0 searches all rows; any other id
        /// leaves that respondent out, so its own address is not a conflict.
        /// </summary>
        private bool EmailExists(int respondentId, string email)
        {
            using (SqlCommand cmdVerifyEmail = CreateCommand(CommandType.Text, "Select count(1) from respondent WHERE resemail=@email and (@respondentId = 0 or resRespondent != @respondentId)"))
            {
                cmdVerifyEmail.Parameters.AddWithValue("email", email);
                cmdVerifyEmail.Parameters.AddWithValue("respondentId", respondentId);
                int result = (int)cmdVerifyEmail.ExecuteScalar();
                return (result > 0);

            }
        }

        /// <summary>
        /// Verify that the PIN is not already taken
        /// </summary>
        /// <param name="respondentId"></param>
        /// <param name="pin"></param>
        /// <returns></returns>
        private bool PinExists(int respondentId, string pin)
        {
            // Same rule as EmailExists: inserts pass 0, and UpdateRespondent passes the id being
            // updated, so a respondent may keep its own PIN.
            using (SqlCommand cmdVerifyPin = CreateCommand(CommandType.Text, "Select count(1) from respondent WHERE respin=@pin and (@respondentId = 0 or resRespondent != @respondentId)"))
            {
                cmdVerifyPin.Parameters.AddWithValue("pin", pin);
                cmdVerifyPin.Parameters.AddWithValue("respondentId", respondentId);

                return ((int)cmdVerifyPin.ExecuteScalar() > 0);

            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dTSRespondent"></param>
        private string ValidateCallBackDate(DTSRespondent dTSRespondent, TimeZoneInfo timeZone)
        {
            // Returns an empty string when $CALLBACKDATE is blank; otherwise it returns the UTC
            // "s" text, or throws an exception carrying the raw value when the text does not
            // parse.
            var calldBackDate = dTSRespondent.GetValue("$CALLBACKDATE");

            string formatedCallBackDate = String.Empty;

            if (!string.IsNullOrWhiteSpace(calldBackDate))
            {
                try
                {
                    formatedCallBackDate = GetFormatedDate(calldBackDate, timeZone);
                }
                catch (Exception)
                {
                    throw new InterviewerRespondentImporterException("##ErrorMessage_InvalidCallBackDate##:" + calldBackDate);
                }

                if (String.IsNullOrEmpty(formatedCallBackDate))
                {
                    throw new InterviewerRespondentImporterException("##ErrorMessage_InvalidCallBackDate##:" + calldBackDate);
                }
            }

            return formatedCallBackDate;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dTSRespondent"></param>
        /// <returns></returns>
        private int ValidateManualDialing(DTSRespondent dTSRespondent)
        {
            // Unlike InsertRespondentCATI, a blank $MD here counts as 0 rather than the client
            // default; only 0 and 1 are accepted.
            var manualDialing = dTSRespondent.GetValue("$MD");
            
            int manualDialingValue;
            
            if (!int.TryParse(string.IsNullOrWhiteSpace(manualDialing) ? "0" : manualDialing, out manualDialingValue) || manualDialingValue > 1 || manualDialingValue < 0)
            {
                throw new InterviewerRespondentImporterException("##ErrorMessage_InvalidManualDialing##:" + manualDialing);
            }

            return manualDialingValue;
        }

        /// <summary>
        /// Updates a stored respondent matched on the update key. Columns are collected as SET
        /// fragments and sent in one UPDATE, with string values embedded as literals and single
        /// quotes doubled. CATI columns then go in a separate parameterized update. Mapped question
        /// columns are written through ApplyRespondentMapping even when the duplicate-email rule
        /// skipped the row update.
        /// </summary>
        private void UpdateRespondent(int _resRespondent, DTSImportationDataMapCollection _dataMapping, DTSRespondent dtsRespondent, TimeZoneInfo timeZone )
        {
            bool importRandomPin = options.AutoGeneratePIN;
                
            if (_dataMapping.Count == 0)
            {
                //Recupère les informations permettant la
                //génération aléatoire du PIN, dans le cas
                //contraire il se peut que l'éxécution soit appliqué
                //à un sondage non publié
                if (options.AutoGeneratePIN)
                {
                    importRandomPin = options.PINGenerationMASK.Length > 0;
                }
            }

            //If the email address has a duplicate in the database and skip record is set then do not import the record...
            bool isEmailMapped = IsRespondentEmailMapped(dataMapping);
            string respEmail = dtsRespondent.GetValue("$EMAIL");

            // Import the respondent if:
            // 1. We want to import duplicate emails
            // 2. The email is not mapped
            // 3. The email is not a duplicate email
            if ((options.DuplicateEmailsOption == DuplicateEmailsOptions.Ignore) || (!isEmailMapped)
                || (!ResponsdentEmailAlreadyExist(respEmail, dtsRespondent.GetValue(this.options.UpdateResponsesBaseField))))
            {
                // Fragments are joined with commas. The timestamp and resWaveNo (set to the task
                // id, like @importBatch on insert) are always added, so the SET list is never
                // empty.
                ICollection<string> sqlParameter = new LinkedList<string>();

                //Set email
                if (isEmailMapped && respEmail != null)
                {
                    // A mapped email is written even when empty; only null skips it. By contrast,
                    // a blank language, phone or panelist id below leaves the stored value alone.
                    sqlParameter.Add("resEmail='" + respEmail.Replace("'", "''") + "'");
                }

                //Set timestamp
                sqlParameter.Add("modifiedby=" + options.UserId.ToString() + ",modified=GETUTCDATE() ");

                //wave number
                sqlParameter.Add("resWaveNo=" + taskId.ToString());

                // resCompleted is copied only when it reads true or false in any case; "1" or "0"
                // are ignored here, unlike in ImportRespondentHistory. Disposition text must
                // convert to a byte.
                if (options.CanUpdateRecords)
                {
                    string resDisposition = dtsRespondent.GetValue("resDisposition");
                    if (!string.IsNullOrEmpty(resDisposition))
                        sqlParameter.Add("ResDisposition=" + Convert.ToByte(resDisposition, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));

                    string resCompleted = dtsRespondent.GetValue("resCompleted");
                    if (resCompleted.ToUpper().Equals("TRUE") || resCompleted.ToUpper().Equals("FALSE"))
                    {
                        sqlParameter.Add("resCompleted='" + resCompleted + "'");
                    }
                }

                //Set language code
                string language = dtsRespondent.GetValue("$L").ToString();
                if (!string.IsNullOrEmpty(language))
                {
                    sqlParameter.Add("ResLanguageCode='" + language.Replace("'", "''") + "'");
                }
                // Only a resolved time zone is written; without one the stored zone stays.
                if (timeZone != null)
                {
                    sqlParameter.Add("ResTimeZone='" + timeZone.Id.Replace("'", "''") + "'");
                }

                //Set Phone
                string respPhone = dtsRespondent.GetValue("$PHONE").ToString();
                if (!string.IsNullOrEmpty(respPhone))
                {
                    sqlParameter.Add("ResPhone='" + respPhone.Replace("'", "''") + "'");
                }

                //Set PanelistId
                var panelistId = dtsRespondent.GetValue("$PANELISTID").ToString();
                int idPanelist = 0;
                if (!string.IsNullOrEmpty(panelistId) && int.TryParse(panelistId,out idPanelist))
                {
                    sqlParameter.Add("panelistId=" + idPanelist.ToString());
                }


                //Set PIN
                string respPin = dtsRespondent.GetValue("$PIN").ToString();
                // A generated PIN replaces any mapped one; otherwise a non-empty mapped PIN must
                // not belong to another respondent.
                if (importRandomPin)
                {
                    sqlParameter.Add("ResPin='" + GenerateRandomPIN().Replace("'", "''") + "'");
                }
                else if (!string.IsNullOrEmpty(respPin))
                {
                    if (PinExists(_resRespondent, respPin))
                    {
                        throw new System.Exception("IX_RespondentPIN Duplicate pin numbers are not allowed.");
                    }

                    sqlParameter.Add("ResPin='" + respPin.Replace("'", "''") + "'");
                }

                // Returns a ready SET fragment, or an empty string when no offline user is mapped.
                string resOfflineUserId = this.AddOfflineUserId(_dataMapping, dtsRespondent);
                if (!string.IsNullOrEmpty(resOfflineUserId))
                {
                    sqlParameter.Add(resOfflineUserId);
                }

                // A mapped but blank appointment or expiration date is written as NULL, clearing
                // the stored date.
                if (IsRespondentAppointmentMapped(dataMapping))
                {
                    var appointmentString = GetFormatedAppointmentDate(dtsRespondent);
                    sqlParameter.Add(string.Format("AppointmentDate={0}", appointmentString != null ? string.Format("'{0}'", appointmentString) : "null"));
                }

                if (IsRespondentAccessExpirationMapped(dataMapping))
                {
                    var accessExpirationDateString = GetFormatedAccessExpirationDate(dtsRespondent);
                    sqlParameter.Add(string.Format("AccessExpirationDate={0}", accessExpirationDateString != null ? string.Format("'{0}'", accessExpirationDateString) : "null"));
                }

                //Execute SQL
                using (SqlCommand cmdUpdRespondent = CreateCommand(CommandType.Text, "UPDATE respondent SET " + String.Join(",", sqlParameter) + "  WHERE resRespondent='" + _resRespondent.ToString() + "'"))
                {
                    cmdUpdRespondent.ExecuteNonQuery();
                }

                if (this.isCati)
                {
                    // CATI columns are touched only for fields that are mapped and non-empty. The
                    // CASE keeps a stored ManualDialing of 1, so an import can set the flag but
                    // never clear it.
                    StringBuilder updateSqlCATIPanelist = new StringBuilder("UPDATE respondentCATI SET ");
                    Dictionary<string, object> updateParams = new Dictionary<string, object>();

                    //Set Callbackdate
                    if (IsRespondentCATICallBackDateMapped(dataMapping))
                    {
                        var calldBackDate = this.ValidateCallBackDate(dtsRespondent, timeZone);
                        if (!string.IsNullOrEmpty(calldBackDate))
                        {
                            updateSqlCATIPanelist.Append("CallBackDate=@callBackDate,");
                            updateParams.Add("@callBackDate", calldBackDate);
                        }

                    }

                    //Set ManualDialing
                    if (IsRespondentCATIManualDialingMapped(dataMapping))
                    {
                        var manualDialing = ValidateManualDialing(dtsRespondent);
                        
                        updateSqlCATIPanelist.Append("ManualDialing= CASE ManualDialing WHEN 1 THEN 1 ELSE @manualDialing END,");
                        updateParams.Add("@manualDialing", manualDialing);
                    }

                    if (updateParams.Count > 0)
                    {
                        // The trailing comma of the last SET item is removed before the WHERE
                        // clause is appended.
                        if (updateSqlCATIPanelist.ToString().EndsWith(","))
                        {
                            //Remove last Caracter = ','
                            updateSqlCATIPanelist.Remove(updateSqlCATIPanelist.Length - 1, 1);
                        }

                        updateSqlCATIPanelist.Append("  WHERE id=@id");
                        updateParams.Add("@id", _resRespondent);

                        using (SqlCommand cmd = CreateCommand(CommandType.Text, updateSqlCATIPanelist.ToString()))
                        {
                            foreach (var param in updateParams)
                            {
                                cmd.Parameters.AddWithValue(param.Key, param.Value);
                            }

                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }

            if (_dataMapping.Count > 0)
                ApplyRespondentMapping(_dataMapping, dtsRespondent, _resRespondent);
        }

        /// <summary>
        /// Resolves the offline user name into its id
        /// </summary>
        /// <param name="dataMapping">The importation data map</param>
        /// <param name="dtsRespondent">The current respondent</param>
        /// <returns>The offline user id or null</returns>
        /// <exception cref="Exception">When the offline user name cannot be resolved</exception>
        private int? ResolveOffLineUserIdFromMapping(DTSImportationDataMapCollection dataMapping, DTSRespondent dtsRespondent)
        {
            if (FieldIsMapped(dataMapping, "$OFFLINEUSER"))
            {
                string offLineUserName = dtsRespondent.GetValue("$OFFLINEUSER");
                if (!string.IsNullOrEmpty(offLineUserName))
                {
                    // The map is loaded once per run and keyed by lowercase label. When two users
                    // share a label, the first one is kept, and lookups ignore letter case.
                    if (this.groupAssignedOfflineUsers == null)
                    {
                        this.groupAssignedOfflineUsers = DataContext.Current.Survey.GetOfflineUsers(this.ProjectId)
                            .DistinctBy(k => k.Label.ToLowerInvariant())
                            .ToDictionary(key => key.Label.ToLowerInvariant(), value => value.Value);
                    }

                    int offLineUserId;
                    if (this.groupAssignedOfflineUsers.TryGetValue(offLineUserName.ToLowerInvariant(), out offLineUserId))
                    {
                        return offLineUserId;
                    }
                    else
                    {
                        // An unmatched name throws a plain Exception, which is not one of the
                        // exceptions ProcessRespondent translates.
                        throw new Exception(string.Format("$OFFLINEUSER '{0}' could not be matched or is not assigned to the survey", offLineUserName));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the OfflineUserId SET fragment for UpdateRespondent: an empty string when the
        /// field is not mapped (column untouched), OfflineUserId=NULL when it is mapped but blank
        /// or resolves to 0, and the id otherwise.
        /// </summary>
        private string AddOfflineUserId(DTSImportationDataMapCollection dataMapping, DTSRespondent dtsRespondent)
        {
            if (FieldIsMapped(dataMapping, "$OFFLINEUSER"))
            {
                var offLineUserId = this.ResolveOffLineUserIdFromMapping(dataMapping, dtsRespondent);
                if (offLineUserId == 0 || !offLineUserId.HasValue)
                {
                    return "OfflineUserId=NULL";
                }

                return string.Format("OfflineUserId={0}", offLineUserId);
            }
            return string.Empty;
        }

        /// <summary>
        /// Finds the panelist for the record by the configured link field, refuses one already
        /// attached to a respondent, and adds it to this run's sample for its panel, creating and
        /// linking the sample on first use. It returns the panelist id and gives the sample id as
        /// out value. These writes use their own connections to the panel database, outside the
        /// project transaction, so a later rollback does not undo them; Execute deletes the samples
        /// when the run fails.
        /// </summary>
        private int? ResolvePanelistIdFromMapping(DTSImportationDataMapCollection dataMapping, DTSRespondent dtsRespondent, out int sampleId)
        {
            PanelistInfoSample panelist = null;

            var fieldType = string.Empty;
            var fieldValue = string.Empty;

            switch (this.options.LinkPanelistType)
            {
                case LinkPanelistType.LinkByEmail:
                    fieldType = "Email";
                    fieldValue = dtsRespondent.GetValue("$EMAIL");
                    break;

                case LinkPanelistType.LinkByPhone:
                    fieldType = "Phone";
                    fieldValue = dtsRespondent.GetValue("$PHONE");
                    break;

                case LinkPanelistType.LinkByPanelistId:
                    fieldType = "Id";
                    fieldValue = dtsRespondent.GetValue("$PANELISTID");
                    break;

                case LinkPanelistType.LinkByUsername:
                    fieldType = "UserName";
                    // For username linking, the record value comes from the interviewer field
                    // mapped to the source column named UserName; when none is mapped, the value
                    // stays empty.
                    var mappedSourceField =  this.GetMappedSourceField(dataMapping, "UserName");
                    if (!string.IsNullOrEmpty(mappedSourceField))
                        fieldValue = dtsRespondent.GetValue(mappedSourceField);
                    break;
            }

            fieldValue = fieldValue.Trim();
            panelist = this.GetPanelistFromMapping(fieldType, fieldValue);

            // A panelist that is not found, or one already linked, aborts with an
            // ApplicationException naming the looked-up value.
            if (panelist == null)
            {
                throw new ApplicationException(string.Format(Resources.ErrorMessages.ImportSample_PanelistNotFound, fieldValue));
            }

            //verify the panelist isn't already being used in the respondent table
            if (this.RespondentPanelistAlreadyExist(panelist.Id))
            {
                throw new ApplicationException(string.Format(Resources.ErrorMessages.ImportSample_PanelistAlreadyAdded, fieldValue));
            }

            //look to see if I have already imported a panelist from that panel or if this is a new sample
            var panelSample = this.panelSamples.FirstOrDefault(x => x.PanelId == panelist.PanelId);
            // Example: the first panelist from a panel creates a sample of size 1; a second from
            // the same panel raises Size to 2 and reuses the sample id.
            if (panelSample != null)
            {
                panelSample.Size = panelSample.Size + 1;
                sampleId = panelSample.SampleId;
            }   
            else
            {
                string sampleDescription = string.Format("Import task: {0}, Id:{1}", this.taskName, this.taskId);
                // A new sample is created in the panel and linked to this survey as Active before
                // its first panelist is added.
                sampleId = DataContext.Current.Panel.CreateSample(panelist.PanelId, sampleDescription, -1, false, string.Empty, options.UserId);
                DataContext.Current.Panel.CreateLinkSampleToSurvey(panelist.PanelId, sampleId, this.ProjectId, options.ProjectName, SampleStatus.Active);
                panelSample = new PanelSample { PanelId = panelist.PanelId, SampleId = sampleId, Size = 1 };
                this.panelSamples.Add(panelSample);
            }

            this.CreateSamplePanelist(panelSample.SampleId, panelist.Id);

            return panelist.Id;
        }

        /// <summary>
        /// The field name is spliced into the query as a column and the value is passed as a
        /// parameter. Only panelists with status 0 or 6 qualify; when several rows match, the last
        /// one read wins, and null comes back when none match.
        /// </summary>
        private PanelistInfoSample GetPanelistFromMapping(string field, string value)
        {
            PanelistInfoSample panelist = null;

            using (var clientPanelConnection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(this.ClientId)))
            {
                clientPanelConnection.Open();
                using (var cmd = new SqlCommand($"SELECT Id, Panel_Id FROM Panelists WHERE {field} = @value AND Status in (0,6) ", clientPanelConnection))
                {
                    cmd.Parameters.AddWithValue("@value", (object)value ?? string.Empty);

                    using (var reader = cmd.ExecuteReader())
                        if (reader.HasRows)
                        {
                            while (reader.Read())
                            {
                                panelist = new PanelistInfoSample { Id = reader.GetInt32(0), PanelId = reader.GetInt32(1) };
                            }
                        }
                }
            }

            return panelist;
        }

        /// <summary>
        /// Each call opens its own connection to the panel database, so the row is committed on its
        /// own.
        /// </summary>
        private void CreateSamplePanelist(int sampleId, int panelistId)
        {
            using (var clientPanelConnection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(this.ClientId)))
            {
                clientPanelConnection.Open();
                using (var cmd = new SqlCommand($"INSERT INTO SamplePanelist (Samples_Id, Panelists_Id) VALUES ({sampleId}, {panelistId});", clientPanelConnection))
                {
                    cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Same pattern for the respondent link; ProcessRespondent calls it after the insert
        /// attempt.
        /// </summary>
        private void CreateRespondentPanelist(int respondentId, int panelistId, int surveyId)
        {
            using (var clientPanelConnection = new SqlConnection(DataContext.Config.GetClientPanelDBConnectionString(this.ClientId)))
            {
                clientPanelConnection.Open();
                using (var cmd = new SqlCommand($"INSERT INTO PanelistRespondents (SurveyId,PanelistId,RespondentId) VALUES ({surveyId}, {panelistId}, {respondentId});", clientPanelConnection))
                {
                    cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Decides whether an update must be skipped because of the email (true) or may go ahead
        /// (false). For a $Q or $PIN key, the result is false when the row identified by the key
        /// already has this email, and otherwise true only if some respondent uses it. For key 15:
        /// respondent 15 holding the email, or nobody holding it, gives false; respondent 20
        /// holding it gives true. For any other key field no query runs and the answer is true.
        /// </summary>
        private bool ResponsdentEmailAlreadyExist(string _respondentEmail, string _field)
        {
            string SQLStatement = string.Empty;

            switch (this.options.UpdateResponsesBaseField)
            {
                case "$Q":
                    SQLStatement = "SELECT ResRespondent FROM respondent WHERE ResEmail = @email AND ResRespondent = @field";
                    break;
                case "$PIN":
                    SQLStatement = "SELECT ResPin FROM respondent WHERE ResEmail = @email AND ResPin = @field";
                    break;
            }

            // Is respondent allready exist ?
            if (!string.IsNullOrEmpty(SQLStatement))
            {
                using (SqlCommand cmd = CreateCommand(CommandType.Text, SQLStatement))
                {
                    cmd.Parameters.AddWithValue("@email", (object)_respondentEmail ?? string.Empty);
                    cmd.Parameters.AddWithValue("@field", (object)_field ?? string.Empty);

                    object result = cmd.ExecuteScalar();

                    if ((result != null) && (result != DBNull.Value) && (result.ToString() == _field))
                    {
                        return false; // Cancel import
                    }
                    else  // New respondent
                    {

                        // Is Email allready exist ?
                        if ((result == null) || (result == DBNull.Value))
                        {   // Get count of email
                            // The command is reused with new text; its parameters stay attached,
                            // and @field is simply not referenced.
                            cmd.CommandText = "SELECT COUNT(*) FROM Respondent WHERE ResEmail = @email";
                            result = cmd.ExecuteScalar();
                            return (result != null) && (result != null) && (result != DBNull.Value) && ((int)result > 0);
                        }

                        return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// SELECT 1 returns 1 when any respondent already has this panelist id and null when none
        /// does.
        /// </summary>
        private bool RespondentPanelistAlreadyExist(int panelistId)
        {
            using (SqlCommand cmd = CreateCommand(CommandType.Text, $"SELECT 1 FROM Respondent WHERE panelistId = {panelistId}"))
            {
                object result = cmd.ExecuteScalar();
                return (result != null) && (result != DBNull.Value) && ((int)result > 0);
            }
        }
    
        /// <summary>
        /// Loads, once per run, the key value of every respondent stored at location 0 so records
        /// can be matched in memory. $Q, $EMAIL, $PHONE and $PIN read the matching Respondent
        /// column, with $Q using the respondent id itself, so the case number is the id. Any other
        /// name is a question whose first matrix and mention cell is the key. Rows with a NULL key
        /// are skipped, and only the first row per respondent is kept.
        /// </summary>
        private void GetExistingRespondentsFromResponse(string fieldName)
        {
            string ReplaceSQLString;
            bool isGeneralQuestion = false;

            // The token comparison ignores case because the name is upper-cased first.
            switch (fieldName.ToUpper())
            {
                case "$Q":
                    ReplaceSQLString = "SELECT ResRespondent,ResRespondent,Location FROM Respondent WHERE Location = 0";
                    break;

                case "$EMAIL":
                    ReplaceSQLString = "SELECT ResRespondent,ResEMAIL,Location FROM Respondent WHERE Location = 0";
                    break;

                case "$PHONE":
                    ReplaceSQLString = "SELECT ResRespondent,ResPhone,Location FROM Respondent WHERE Location = 0";
                    break;

                case "$PIN":
                    ReplaceSQLString = "SELECT ResRespondent,ResPIN,Location FROM Respondent  WHERE Location = 0";
                    break;

                default:
                    isGeneralQuestion = true;
                    ReplaceSQLString = @"SELECT RpsRespondent,RpsContent,Location FROM Response
                            JOIN Respondent ON RpsRespondent = ResRespondent WHERE RpsQuestion = @FieldName 
                            AND RpsMatrix = 1 AND RpsMention = 1 AND Location = 0";
                    break;
            }

            using (SqlCommand cmd = CreateCommand(CommandType.Text, ReplaceSQLString))
            {
                if (isGeneralQuestion)
                {
                    cmd.Parameters.AddWithValue("@FieldName", fieldName);
                }

                using (SqlDataReader dr = cmd.ExecuteReader())
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            int respondent = dr.GetInt32(0);
                            if (!dr.IsDBNull(1))
                            {
                                if (!existingRespondentsFromResponse.ContainsKey(respondent))
                                {
                                    existingRespondentsFromResponse.Add(respondent, new RespondentUpdateInfo()
                                    {
                                        Id = respondent,
                                        UpdateField = dr[1].ToString(),
                                        Location = (RespondentLocation)dr.GetByte(2)
                                    });
                                }
                            }
                        }
                    }
            }
        }

        /// <summary>
        /// Returns the stored respondent whose key text equals the record's value, ignoring case,
        /// or null for a blank value or no match. The match is by text, so a $Q of "007" parses but
        /// does not find respondent 7.
        /// </summary>
        private RespondentUpdateInfo GetRespondentRespondentInfo(string fieldName, DTSRespondent respondent)
        {
            string seekedValue = respondent.GetValue(fieldName);
            if (seekedValue.Trim().Length == 0)
            {
                return null;
            }

            if (fieldName == "$Q")
            {
                // try to convert to int, case anything goes wrong, let it fail naturally...
                int.Parse(seekedValue);
                // if exception is thrown, it will provide details on the error (no reformatting is required)
            }

            // On the dictionary, FirstOrDefault yields a default pair whose Value is null when
            // nothing matches; the search scans all stored respondents for each record.
            return this.existingRespondentsFromResponse.FirstOrDefault(x => x.Value.UpdateField.Equals(seekedValue, StringComparison.OrdinalIgnoreCase)).Value;
        }


        /// <summary>
        /// Imports or updates one record. It resolves the update target, language, PIN, email,
        /// phone, dates, offline user, panel link and time zone. It then inserts when no stored
        /// respondent matched and the Insert bit is set, or updates when one matched, the Update
        /// bit is set and the respondent is at the Server location. A matched respondent that fails
        /// those update conditions is left alone, and the method returns true on every path.
        /// </summary>
        private bool ProcessRespondent(DTSRespondent respondent)
        {
            RespondentUpdateInfo updateRespondent = null;
            int? respondentIdUpdate = null;

            //Fetch the respondent Update field
            if (this.options.CanUpdateRecords)
            {
                // Matching happens only when updates are allowed; otherwise every record takes the
                // insert branch.
                updateRespondent = this.GetRespondentRespondentInfo(this.options.UpdateResponsesBaseField, respondent);

                if (updateRespondent != null)
                {
                    respondentIdUpdate = updateRespondent.Id;
                }
            }

            //get or set option
            string resLanguage = respondent.GetValue("$L").ToString();

            // A missing language, or a culture name that cannot be resolved, falls back to the
            // questionnaire language.
            if (string.IsNullOrEmpty(resLanguage))
            {
                resLanguage = questionnaireLanguage;
            }
            else
            {
                try
                {
                    if (CultureInfo.GetCultureInfo(resLanguage) == null)
                        resLanguage = questionnaireLanguage;
                }
                catch (CultureNotFoundException)
                {
                    resLanguage = questionnaireLanguage;
                }
               
            }

            string respondentPIN = respondent.GetValue("$PIN");
            string respondentEmail = respondent.GetValue("$EMAIL");
            string resPhone = respondent.GetValue("$PHONE");
            string resTimeZone = respondent.GetValue("$TZONE");

            string formatedAppointmentDate = GetFormatedAppointmentDate(respondent);
            string formatedAccessExpiration = GetFormatedAccessExpirationDate(respondent);
            var offLineUserId = this.ResolveOffLineUserIdFromMapping(this.dataMapping, respondent);

            int panelistId = 0;
            // panelId receives the panelist id returned by ResolvePanelistIdFromMapping, and
            // panelistId receives the sample id through the out parameter; InsertRespondent takes
            // them in that order as panelist and sample. Linking runs before the insert, so the
            // sample rows are already written if the insert then fails.
            int? panelId = this.linkSampleToPanel ? this.ResolvePanelistIdFromMapping(this.dataMapping, respondent, out panelistId) : null;

            TimeZoneInfo importedTimeZoneInfo = null;
            if (!string.IsNullOrEmpty(resTimeZone))
            {
                var searchTimeZone = resTimeZone;
                int temp;
                // A numeric time zone is first translated through
                // TimeZoneInfoHelper.TimeZoneMapping; a value that TryFindSystemTimeZoneById
                // cannot resolve raises the invalid time zone token with the raw text.
                if (int.TryParse(searchTimeZone, out temp))
                {
                    TimeZoneInfoHelper.TimeZoneMapping.TryGetValue(temp, out searchTimeZone);
                }
                if (!TimeZoneInfoHelper.TryFindSystemTimeZoneById(searchTimeZone, out importedTimeZoneInfo))
                {
                    throw new InterviewerRespondentImporterException("##ErrorMessage_InvalidTimeZone##:" + resTimeZone);
                }
            }

            // The Insert flag is tested as a bit, and the Update flag the same way in the else
            // branch.
            if (!respondentIdUpdate.HasValue && (((int)options.ImportationType & ((int)ImportationType.Insert)) == ((int)ImportationType.Insert)))
            {
                // The seed advances before the insert, so a skipped record still uses up a seed
                // number.
                currentSeed++;

                try
                {
                    // onlyImportedRecordsCount counts only records actually written; skipped ones
                    // (duplicate PIN or skipped duplicate email) return false.
                    if (InsertRespondent(resLanguage, dataMapping, respondent, currentSeed, respondentPIN, respondentEmail, importedTimeZoneInfo, resPhone, formatedAppointmentDate, formatedAccessExpiration, offLineUserId, panelId, panelistId))
                        this.onlyImportedRecordsCount++;

                    // The panelist link is created whenever a panelist was resolved, using
                    // currentRespondentId as it stands after the insert attempt.
                    if (panelId != null)
                        this.CreateRespondentPanelist(this.currentRespondentId.Value, panelId.Value, this.ProjectId);
                }
                catch (InterviewerRespondentImporterException exi)
                {
                    // Known markers in the message are turned into ##ErrorMessage_...## tokens
                    // with the offending value and rethrown. A message containing none of them is
                    // not rethrown, so that record is dropped and the loop goes on.
                    if(this.options.DuplicateEmailsOption == DuplicateEmailsOptions.OverwriteRecord && exi.Message.IndexOf(VOXCOSQLERROR_EMAILDUPLICATE) >= 0)
                    {
                        throw new InterviewerRespondentImporterException("##ErrorMessage_DuplicateEmail##:" + respondentEmail);
                    }

                    //Check Duplicate Pin
                    if (exi.Message.IndexOf(VOXCOSQLERROR_UNIQUECONSTRAINT_PIN_FAILURE) >= 0)
                    {
                        throw new InterviewerRespondentImporterException("##ErrorMessage_DuplicatePIN##:" + respondentPIN);
                    }

                    //Check Duplicate Respondent
                    if (exi.Message.IndexOf(VOXCOSQLERROR_UNIQUECONSTRAINT_CASE_ID_FAILURE) >= 0)
                    {
                        throw new InterviewerRespondentImporterException("##ErrorMessage_DuplicateRespondentNumber##:" + respondent.GetValue("$Q"));
                    }

                    //Check Invalid Case Id
                    if (exi.Message.IndexOf(VOXCOSQLERROR_CASE_ID_INVALID) >= 0)
                    {
                        throw new InterviewerRespondentImporterException("##ErrorMessage_InvalidRespondentId##:" + respondent.GetValue("$Q"));
                    }

                    //Check Invalid Call Back Date
                    if (exi.Message.IndexOf(VOXCOSQLERROR_CALL_BACK_DATE_INVALID) >= 0)
                    {
                        throw new InterviewerRespondentImporterException("##ErrorMessage_InvalidCallBackDate##");
                    }

                    //Check Invalid Manual Dialing
                    if (exi.Message.IndexOf(VOXCOSQLERROR_MANUAL_DIALING_INVALID) >= 0)
                    {
                        throw new InterviewerRespondentImporterException("##ErrorMessage_InvalidManualDialing##");
                    }
                }
            }
            else if (respondentIdUpdate.HasValue && 
                    (((int)options.ImportationType & ((int)ImportationType.Update)) == ((int)ImportationType.Update)) &&
                    updateRespondent != null && updateRespondent.Location == RespondentLocation.Server)
            {
                // Updates run only for respondents stored at the Server location.
                UpdateRespondent(respondentIdUpdate.Value, dataMapping, respondent, importedTimeZoneInfo);

                return true;
            }
            return true;
        }

        /// <summary>
        /// Get number of the last import number wave
        /// </summary>
        /// <returns></returns>
        private int GetLastWaveNumber()
        {
            // Returns 0 when ImportHistory is empty.
            using (SqlCommand cmdWaveNumber = CreateCommand(CommandType.Text, "SELECT CAST(COALESCE(MAX(IHNumber),0) AS int) FROM ImportHistory"))
            {
                return (int)cmdWaveNumber.ExecuteScalar();
            }
        }

        /// <summary>
        /// Prepares a run: variables indexed ignoring case, the survey-data context, the opened
        /// project connection and the wave number. The wave row is saved before Execute begins the
        /// transaction, which is why RollBackImportation removes it separately. With
        /// auto-generation on, every stored PIN is loaded into generatedPINs.
        /// </summary>
        private void InitializeImportation(int _clientId, String _sourceName, DTSRespondentReader _respondentReader)
        {
            this.variables = this.questionnaireContext.Variables.GetAllVariables(false, false).ToDictionary(v => v.Name, StringComparer.InvariantCultureIgnoreCase);
            this.surveyEntities = DataContext.Config.GetSurveyDataEntities(ClientId, ProjectId);
            this.projectConnection = DataContext.Config.GetProjectDatabaseConnection(_clientId, ProjectId);
            this.projectConnection.Open();
            if ((options.ImportationType == ImportationType.Insert) || (options.ImportationType == ImportationType.InsertOrUpdate))
            {
                this.importationWaveNo = InsertImportationWave(_sourceName);
            }
            else
            {
                this.importationWaveNo = GetLastWaveNumber();
            }

            //Set GeneratedPIN to add all pin in database
            if (this.options.AutoGeneratePIN)
            {
                foreach (var pin in surveyEntities.Respondents.Select(x => x.PIN))
                {
                    generatedPINs.Add(pin);
                }
            }
        }

        /// <summary>
        /// Pushes each sample created during the run into the survey in batches of at most 1000
        /// panelists, then finalizes it. For 2500 panelists the batches are (0, 1000), (1000, 1000)
        /// and (2000, 500). A failure marks the sample Failed, logs it and rethrows.
        /// </summary>
        private void UpdateRespondentsFromPanel()
        {
            if (this.panelSamples != null)
            {
                ///We have some samples to fill...
                var panelFacade = DataContext.Current.Panel;

                foreach (var panelSample in this.panelSamples)
                {
                    try
                    {

                        var sampleCount = panelFacade.GetSamplePanelistCount(panelSample.PanelId, panelSample.SampleId);
                        if (sampleCount > 0)
                        {
                            int start = 0;
                            int count = 1000;

                            do
                            {
                                if (start + count > sampleCount)
                                {
                                    count = sampleCount - start;
                                }
                                panelFacade.LinkSampleToSurveyBatch(this.ClientId, panelSample.PanelId, panelSample.SampleId, this.ProjectId, options.UserId, true, false, 0, false, null, start, count, true);
                                start += count;
                            } while (start < sampleCount);
                        }

                        panelFacade.FinalizeLinkSampleToSurvey(panelSample.PanelId, panelSample.SampleId, this.ProjectId, DataContext.Current.Survey.GetSurveyName(this.ProjectId));
                    }
                    catch (Exception ex)
                    {
                        panelFacade.UpdateSampleStatus(panelSample.PanelId, panelSample.SampleId, SampleStatus.Failed);
                        Logger.Error(ex);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Ends a run on the project connection. The duplicate-PIN list is appended to
        /// SUCCESS_MESSAGE only for runs without error. Any transaction still open is committed,
        /// including after an error when no rollback ran, as in update-only runs. Panel linking
        /// follows, and then the connection is closed and the survey-data context saved and
        /// disposed.
        /// </summary>
        private void FinalizeImportation(bool _hasError)
        {
            if (!_hasError && (duplicatePINsList.Count > 0))
            {
                StringBuilder errString = new StringBuilder();

                errString.Append(options.GetParameter("SUCCESS_MESSAGE"));
                errString.Append("##ErrorMessage_ImportPINUniqueConstraint## : ");
                errString.Append(string.Join(",", duplicatePINsList.ToArray()));

                options.SetParameter("SUCCESS_MESSAGE", errString.ToString());
            }

            if (this.currentTransaction != null)
            {
                this.currentTransaction.Commit();
                this.currentTransaction = null;
            }

            // Panel samples are pushed only after the project data has been committed, and only
            // when the run had no error.
            if (!_hasError && this.linkSampleToPanel)
                this.UpdateRespondentsFromPanel();

            // These blocks each begin a ReadCommitted transaction and commit it with no command in
            // between; when they finish, currentTransaction is null.
            this.currentTransaction = projectConnection.BeginTransaction(IsolationLevel.ReadCommitted);
            try
            {
                this.currentTransaction.Commit();             this.currentTransaction = null;
            }
            catch(Exception)
            {   
                this.currentTransaction.Rollback();
                throw;
            }
            finally
            {
                this.currentTransaction= projectConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                this.currentTransaction.Commit();
                this.currentTransaction = null;

            }

            //Close connection
            observer.TerminatedOn = DateTime.Now;
            projectConnection.Close();
            if (projectConnection != null)
            {
                projectConnection.Dispose();
            }
            this.projectConnection = null;

            // Saves pending survey-data changes before the context is disposed.
            this.surveyEntities.SaveChanges();

            ((IDisposable)this.surveyEntities).Dispose();
        }

        /// <summary>
        /// Returns the highest stored seed, or 0. ProcessRespondent increments it before each
        /// insert, so a database whose top seed is 40 gets 41, 42 and so on.
        /// </summary>
        private int GetLastSeedRespondent()
        {
            //Get the last seed respondent
            using (SqlCommand cmdMaxSeed = CreateCommand(CommandType.Text, "SELECT ISNULL(MAX(ResSeed),0) ResSeed FROM Respondent"))
            {
                return Convert.ToInt32(cmdMaxSeed.ExecuteScalar());
            }
        }

        /// <summary>
        /// Runs a full import. Order matters: base setup, panel-link setup and case-number
        /// detection, survey type and questionnaire context, wave creation, the PIN mask capacity
        /// check, the transaction, the preload of stored respondents, and the record loop. Any
        /// exception rolls back insert runs and propagates. The finally block always finalizes,
        /// closes the reader, and either finalizes or deletes the panel samples.
        /// </summary>
        public override void Execute(int _clientId, int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer, bool recomputeQuotas, VariablesCache _variablesCache = null)
        {
            base.Execute(_clientId, _projectId, _respondentReader, _dataMapping, _options, _observer, recomputeQuotas);
            this.InitializeLinkSampleToPanel();
            bool _hasError = false;
            insertCaseIds = IsRespondentCaseIdlMapped(dataMapping);

            try
            {
                // isCati decides for the whole run whether RespondentCATI rows are written or
                // updated.
                isCati = DataContext.Get(_clientId).Survey.GetSurvey(_projectId).IsCATI;
                this.questionnaireContext = ContextProvider.GetQuestionnaireContext(_clientId, _projectId, _options.UserId);                

                this.variablesCache = _variablesCache;

                // Create importation wave
                InitializeImportation(this.ClientId, _respondentReader.SourceName, _respondentReader);

                // The expected record count drives progress and the PIN capacity check. An option
                // of 0 with 300 records gives 300, an option of 100 with 300 records gives 100,
                // and a reader reporting 0 records gives 1.
                double numberOfRecordsToImport = Math.Min(options.NumberOfRecordsToImport, _respondentReader.Count);

                if (numberOfRecordsToImport == 0)
                {
                    numberOfRecordsToImport = (double)_respondentReader.Count;
                }

                numberOfRecordsToImport = Math.Max(numberOfRecordsToImport, 1);

                // The header record is skipped only when nothing has been counted yet.
                if (importedRecordsCount == 0 && this.options.SkipFirstRecord)// skip the first record of the datasource
                {
                    _respondentReader.Read();
                }

                // Seeds continue from the highest stored value.
                currentSeed = GetLastSeedRespondent();

                //27-11-2014 PIN MASK Generation test MUST be placed after import wave creation
                //because the transaction wasn't commited at this time and tests will always
                //result in error
                if (this.options.AutoGeneratePIN && numberOfRecordsToImport > 1)
                {
                    // The mask must offer more possibilities than there are records, so a mask
                    // with 100 possibilities is rejected for 100 records.
                    if (RespondentHelper.MaskPossibilitiesCount(this.options.PINGenerationMASK) <= numberOfRecordsToImport)
                    {
                        throw new ApplicationException(Resources.ErrorMessages.PINMaskTooRestrictive);
                    }
                }

                //Starts transaction
                currentTransaction = projectConnection.BeginTransaction();

                // The key lookup is loaded once, after the transaction has begun, so record
                // matching is then done in memory.
                if (options.CanUpdateRecords)
                {
                    GetExistingRespondentsFromResponse(options.UpdateResponsesBaseField);
                }
                // Commit interval: the ceiling of 500 divided by the mapping count, capped at 50.
                // 20 mappings give 25 records per commit; 5 mappings give 100, capped to 50; an
                // empty mapping gives 500, capped to 50.
                int commitNumber = (int)Math.Min(Math.Ceiling(500.0F / (dataMapping.Count > 0 ? dataMapping.Count : 1)), 50.0F);
                // Stops on abort, at end of input, or once NumberOfRecordsToImport records have
                // been processed, where 0 means no limit.
                while (!observer.Aborted && _respondentReader.Read() && ((options.NumberOfRecordsToImport == 0) || (importedRecordsCount < options.NumberOfRecordsToImport)))
                {
                    try
                    {
                        ProcessRespondent(_respondentReader.Current);
                    }
                    catch (InterviewerRespondentImporterException exp)
                    {
                        // Rewrapped with only the message; the original exception is not kept as
                        // inner exception.
                        throw new InterviewerRespondentImporterException(exp.Message);
                    }

                    // Counts every processed record, including skipped and dropped ones.
                    importedRecordsCount++;

                    // Commit transaction regularly to save memory and allow the SQL server to
                    // cache the executed commands and execute them by batch
                    if ((importedRecordsCount % commitNumber == 0))
                    {
                        // After the commit a new transaction must be begun, because CreateCommand
                        // would otherwise hand the committed transaction to the next command,
                        // which SqlClient rejects. The empty begin-and-commit in between has its
                        // exceptions ignored.
                        currentTransaction.Commit();

                        try
                        {
                            currentTransaction = projectConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                            currentTransaction.Commit();
                        }
                        catch
                        {
                        }

                        currentTransaction = projectConnection.BeginTransaction(IsolationLevel.ReadCommitted);
                    }
                    // A reader reporting no count gets its own progress value, which avoids
                    // dividing by an unknown total.
                    if (_respondentReader.Count == 0)
                    {
                        DoImportationProgress(_respondentReader.Progress);
                    }
                    else
                    {
                        DoImportationProgress(importedRecordsCount, numberOfRecordsToImport);
                    }
                }
            }
            catch (Exception )
            {
                _hasError = true;
                // Only insert runs are rolled back this way. RollBackImportation deletes by wave
                // number, so it also removes the wave's respondents already committed by earlier
                // batches, while committed updates remain.
                if ((options.ImportationType == ImportationType.Insert) || (options.ImportationType == ImportationType.InsertOrUpdate))
                {
                    RollBackImportation();
                }

                throw;
            }
            finally
            {
                // The case count reports processed records even when the run failed.
                observer.CaseCount = importedRecordsCount;

                FinalizeImportation(_hasError);

                if (_respondentReader != null)
                    _respondentReader.Close();

                // Samples exist only when linking ran. On error each sample is cleaned from the
                // survey and deleted from its panel; otherwise it is finalized with the number of
                // panelists counted in Size.
                if (this.linkSampleToPanel && this.panelSamples != null && this.panelSamples.Count > 0)
                {
                    //in case of an error cleanup the samples, otherwise finalize the imports
                    if (_hasError)
                    {
                        foreach (var panelSample in this.panelSamples)
                        {
                            // The cleanup call uses the same project and wave arguments on every
                            // pass of the loop.
                            DataContext.Current.Panel.CleanupSurveyPanelists(this.ProjectId, importationWaveNo);
                            DataContext.Current.Panel.DeleteSamples(panelSample.PanelId, new[] { panelSample.SampleId });
                        }
                    }
                    else
                    {
                        foreach (var panelSample in this.panelSamples)
                            DataContext.Current.Panel.FinalizeLinkSampleToSurvey(panelSample.PanelId, panelSample.SampleId, this.ProjectId, options.ProjectName, panelSample.Size);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the preview table: at most the larger of NumberOfRecordsToImport and 10 rows, so
        /// never fewer than 10 when the file has them. Each row holds the mapped columns of one
        /// record, a generated PIN when auto-generation is on, and, when $Q is blank and updates
        /// are allowed, the id of the stored respondent matched on the update key. Nothing is
        /// written to the respondent tables, and the connection and context are disposed in
        /// finally.
        /// </summary>
        public override DataSet ExecutePreview(int _clientId, int _projectId
            , DTSRespondentReader _respondentReader, DTSBaseImportTaskConfiguration _options)
        {
            DataSet dsExportedData = base.ExecutePreview(_clientId, _projectId, _respondentReader, _options);

            DataTable dtFormattedData = dsExportedData.Tables[0];

            // Options are stored on the instance because the PIN and lookup helpers below read
            // them from there.
            options = _options;

            try
            {
                this.surveyEntities = DataContext.Config.GetSurveyDataEntities(ClientId, ProjectId);
                this.projectConnection = DataContext.Config.GetProjectDatabaseConnection(ClientId, ProjectId);
                this.projectConnection.Open();
                // Max, not Min: an option of 3 still previews 10 rows, and an option of 50
                // previews 50.
                int recordsNumber = Math.Max(_options.NumberOfRecordsToImport, 10);

                if (options.SkipFirstRecord)
                {
                    _respondentReader.Read();
                }
                // No transaction is open in preview, so CreateCommand leaves these commands
                // unenlisted.
                if (this.options.CanUpdateRecords)
                {
                    GetExistingRespondentsFromResponse(options.UpdateResponsesBaseField);
                }

                while (_respondentReader.Read() && dtFormattedData.Rows.Count < recordsNumber)
                {
                    DataRow dr = dtFormattedData.NewRow();

                    for (int i = 0; i < dataMapping.Count; i++)
                    {
                        DTSImportationDataMap dataMap = dataMapping[i];

                        if (dtFormattedData.Columns.Contains(dataMap.InterviewerFieldName))
                        {
                            string value = _respondentReader.Current.GetValue(dataMap.InterviewerFieldName);
                            // For CC3 exports, the time zone text is converted with
                            // DTSManager.ConvertCC3TimeZone before it is shown.
                            if (options.ExportationVersion == ExtractionVersion.CC3.ToString() && string.Compare(dataMap.InterviewerFieldName, "$TZONE", true) == 0)
                            {
                                value = DTSManager.ConvertCC3TimeZone(value);
                            }
                            dr[dataMap.InterviewerFieldName] = value;
                        }
                    }

                    //Add Pin
                    if (options.AutoGeneratePIN)
                    {
                        // Preview PINs go into generatedPINs, so they do not repeat within the
                        // preview.
                        dr[options.PINQuestion] = GenerateRandomPIN();
                    }

                    //Get Respondent
                    if (dtFormattedData.Columns.Contains("$Q"))
                    {
                        if ((dr["$Q"] == DBNull.Value) || (dr["$Q"].ToString() == ""))
                        {
                            int? caseId = null;
                            if (this.options.CanUpdateRecords)
                            {
                                // Matching needs the update key as a preview column. When it is
                                // missing, a $-prefixed system name is replaced by its localized
                                // label in brackets for the error message.
                                if (!dtFormattedData.Columns.Contains(options.UpdateResponsesBaseField))
                                {
                                    var updateBaseFieldName = options.UpdateResponsesBaseField;
                                    if (updateBaseFieldName.StartsWith("$"))
                                    {
                                        foreach (var item in DataContext.System.GetSystemVariables())
                                        {
                                            if (updateBaseFieldName == item.DollarName)
                                            {
                                                updateBaseFieldName = string.Format("[{0}]", global::Resources.Types.ResourceManager.GetString(string.Format("DTSSystemVariable_{0}", item.Name.ToUpper())));
                                                break;
                                            }
                                        }
                                    }
                                    throw new InterviewerRespondentImporterException("##ErrorMessage_UpdateKeyNotFoundInDataMapping## " + updateBaseFieldName);
                                }

                                RespondentUpdateInfo resp = this.GetRespondentRespondentInfo(options.UpdateResponsesBaseField, _respondentReader.Current);
                                // No match puts a null case id into the row.
                                caseId = ((resp != null) ? (int?)(resp.Id) : (int?)null);
                                dr["$Q"] = caseId;
                            }
                        }
                    }

                    dtFormattedData.Rows.Add(dr);
                }
            }
            finally
            {
                // Released whether or not the preview loop threw; the reader is closed only after
                // a successful pass.
                this.projectConnection.Dispose();
                this.projectConnection = null;
                ((IDisposable)this.surveyEntities).Dispose();
                this.surveyEntities = null;
            }

            if (_respondentReader != null)
                _respondentReader.Close();

            return dsExportedData;
        }
    }
}
