/*
 * Imports respondent records in bulk. Each record becomes Respondent, Response, PIN, call-history
 * and case-action objects in hash sets. These are bulk-copied into temp tables once per batch and
 * merged by VX_SP_BulkImport in one transaction at the end. Execute opens the connection and the
 * wave through InitializeImportation, preloads existing ids, phones, PINs and area codes, and
 * creates the temp tables. ProcessRespondent then routes each record to InsertRespondent or
 * UpdateRespondent, which share the preloaded sets and batch sets, so preloading and SetDefaults
 * must come before the loop. A failure cancels the wave, and FinalizeImportation always runs.
 */
using System;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;

using System.Collections.Generic;
using System.Data.Common;
using Torrira.Common.DataAccessLayer;
using Torrira.Data;
using Torrira.Data.BusinessProcess;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Torrira.Common.Monitoring;
using Torrira.DTS.Adaptor;
using DtsRespondentXmlReader = Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.DTS.Configuration;
using Torrira.Service;

namespace Torrira.DTS.Importation
{
    /// <summary>
    /// Represents the default import implementation for storing respondents.
    /// </summary>
    public class InterviewerRespondentImporterBulk : DTSRespondentImporter
    {

        #region " Constants "

        /// <summary>
        /// Marker strings compared against SqlException message text in InsertRespondent. The
        /// duplicate-phone and PIN-generation codes are looked for when the error number is 50000,
        /// and the respondent primary-key name when it is 2627.
        /// </summary>
        private const string VOXCOSQLERROR_DUPLICATEPHONENO = "VOXCOERROR_1000";
        private const string VOXCOSQLERROR_PINGENERATIONFAILURE = "VOXCOERROR_1001";
        private const string VOXCOSQLERROR_UNIQUECONSTRAINT_PIN_FAILURE = "IX_RespondentPIN";
        private const string VOXCOSQLERROR_DUPLICATEREPONDEND = "PK_Respondent";
        private const string VOXCOSQLERROR_PHONEDUPLICATE = "DuplicatePhoneNumber";
        /// <summary>
        /// Character pools indexed by GenerateRandomPin for the mask letters A, 9 and Z. Indices
        /// come from GetRandomNumber, which starts at 1, so the arguments passed there set the pick
        /// ranges, not the array lengths.
        /// </summary>
        readonly string[] _alpha = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
        /// <summary>
        /// Ten to the tenth, the first 11-digit value. ProcessRespondent rejects a new respondent
        /// id at or above it because ids are stored as zero-padded strings in 10-character columns
        /// such as ResRespondent.
        /// </summary>
        private const long MAX_VALUE_EXPORTATION = 10000000000;
        readonly string[] _alphaNumeric = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
        readonly string[] _numeric = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

        #endregion

        #region " Private members "

        /// <summary>
        /// Batch size read from the task options in Execute. The loop flushes the hash sets when
        /// its accepted-record counter equals this value exactly. With 0 or a negative value, no
        /// flush happens after the first accepted record, so everything goes out in the final
        /// flush.
        /// </summary>
        private int _importedRecordsBatchCount = 0;
        /// <summary>
        /// ActionId returned by VX_Sp_InsertCaseActionHistory during InitializeImportation. It is
        /// stamped on every respondent as ResWaveImportNo, written into S_VIM and used as the
        /// ActionId of case-action details. It also limits SetResCallValue to this wave's rows and
        /// names the wave that VX_Sp_CancelImportationWave removes on failure.
        /// </summary>
        private int importationWaveNo;
        /// <summary>
        /// Loaded from the project in InitializeImportation or ExecutePreview. Language lookups,
        /// the INT level lookup, S_DIM/S_VIM and mapped-question validation all read it.
        /// </summary>
        private DBQuestionnaire questionnaire;
        /// <summary>
        /// Project database connection opened in InitializeImportation and set to null in Execute's
        /// finally block. The temp tables, bulk copies and VX_SP_BulkImport all depend on staying
        /// on this one connection.
        /// </summary>
        private VxDbClient dbClient;
        /// <summary>
        /// Starts as the task option. ProcessInterviewerField clears it as soon as any record
        /// carries a mapped TZONE response, and nothing in the run sets it back, so later records
        /// keep the zone they supply instead of an area-code lookup.
        /// </summary>
        private bool extractTimeZoneFromAreaCode;
        /// <summary>
        /// S_DIM and S_VIM questions from the questionnaire, or null when it has none.
        /// AddAutoGeneratedValues fills their values only when present, and ExtractQuestions
        /// registers them so their code widths can be looked up.
        /// </summary>
        private DBQuestion sdimQuestion;
        private DBQuestion svimQuestion;
        /// <summary>
        /// Maps mapped question aliases, plus S_DIM and S_VIM, to their DBQuestion and is filled by
        /// ExtractQuestions. The Hashtable indexer returns null for a missing key, which
        /// GetQuestionCodeWidth turns into a width of 0.
        /// </summary>
        private Hashtable questions = new Hashtable();
        /// <summary>
        /// Writer for rejected phone numbers. It is created on the first duplicate when the
        /// WriteInFile option is set and closed by FinalizeImportation.
        /// </summary>
        private StreamWriter duplicatePhoneNumbersFile;
        /// <summary>
        /// Joined into the SUCCESS_MESSAGE parameter by FinalizeImportation when it holds any
        /// entries after a successful run.
        /// </summary>
        private List<string> duplicatePINsList = new List<string>();

        // HashSet to hold existing respondents.
        private readonly HashSet<long> _existingRespondents = new HashSet<long>();

        // HashSet to hold existing phone numbers
        private readonly HashSet<string> _existingPhoneNumbers = new HashSet<string>();

        // Keep existing pins
        private HashSet<string> _existingPins = new HashSet<string>();

        // HashSets holding the records to send to the temporary tables
        private HashSet<Pin> _pinsHashSet = new HashSet<Pin>();
        /// <summary>
        /// Like the PIN set declared with it, this set and the following batch sets are replaced
        /// with new empty sets after each flush, so they only ever hold the current batch. The
        /// RemoveWhere calls that replace a respondent's earlier rows therefore reach only rows
        /// still in that batch.
        /// </summary>
        private HashSet<Response> _responsesHashSet = new HashSet<Response>();
        private HashSet<Respondent> _respondentsHashSet = new HashSet<Respondent>();
        private HashSet<Historic> _historicsHashSet = new HashSet<Historic>();
        private HashSet<HistoricResponse> _historicResponsesHashSet = new HashSet<HistoricResponse>();
        private HashSet<CaseActionHistoryDetail> _caseActionHistoryDetailsHashSet = new HashSet<CaseActionHistoryDetail>();
        /// <summary>
        /// Respondent id to field value, filled by GetExistingRespondentsFromResponse for
        /// update-only runs. GetRespondentRecNo searches it by value to find which existing
        /// respondent a record updates.
        /// </summary>
        private readonly IDictionary<string, string> _existingRespondentsFromResponse = new Dictionary<string, string>();
        /// <summary>
        /// Respondent id to phone, filled by FetchExisting only in update-only runs whose base
        /// field is $Q, and only for rows with a non-null phone.
        /// </summary>
        private readonly IDictionary<string, string> _existingRespondentsFromPhone = new Dictionary<string, string>();
        private readonly IDictionary<string, string> _existingRespondentsFromPins = new Dictionary<string, string>();

        /// <summary>
        /// True when the reader has no source name; only the first Execute overload sets it.
        /// GetNewCaseId then numbers cases from the start and add values instead of reading $Q.
        /// </summary>
        private bool _caseGenerator;
        /// <summary>
        /// Decremented by GetNewCaseId to hand out temporary negative ids -1, -2, -3 when no record
        /// number or start value is available.
        /// </summary>
        private long _newCasesCounter = 0;
        /// <summary>
        /// Parsed from StartNumberingRespondentAt at the start of Execute, with blank meaning 0 and
        /// a non-numeric value making Convert.ToInt64 throw. GetNewCaseId post-increments it each
        /// time it uses it as a number.
        /// </summary>
        private long _startNumberingRespondentAt;



        #endregion

        #region Temp Tables

        /// <summary>
        /// Temporary tables (the # prefix) created once per run on the project connection. They
        /// exist only for that session, so each SqlBulkCopy and the final VX_SP_BulkImport must run
        /// on it. Without column mappings, SqlBulkCopy matches source fields to columns by
        /// position, so the field order ObjectDataReader produces for each row class must line up
        /// with the columns listed here.
        /// </summary>
        private const string RespondentTempTable = @"CREATE TABLE #RespondentTemp(
                                                	[ResRespondent] [varchar](10) NOT NULL,
                                                	[ResLanguage] [int] NULL,
                                                	[ResTimeZone] [int] NULL,
                                                	[ResCallbackDate] [datetime] NULL,
                                                	[ResIntervCall] [nvarchar](10) NULL,
                                                	[ResTimeSlot] [int] NOT NULL DEFAULT ((0)),
                                                	[ResCallCount] [int] NULL,
                                                	[ResLastCallDate] [datetime] NULL,
                                                	[ResVersion] [varchar](10) NULL,
                                                	[ResPriority] [int] NULL,
                                                	[ResCompleted] [bit] NULL,
                                                	[ResConfidPhone] [bit] NULL,
                                                	[ResSeed] [float] NULL DEFAULT (rand()),
                                                	[Resphone] [varchar](20) NULL,
                                                	[ResCodeResult] [varchar](2) NULL,
                                                	[ResWaveNo] [int] NULL,
                                                	[ResBlocked] [bit] NULL,
                                                	[ResCompPredictive] [bit] NULL,
                                                	[ResCall] [bit] NULL,
                                                	[ResMonitored] [bit] NULL,
                                                	[ResLastCompQuest] [int] NULL,
                                                	[ResPreviousCallDate] [datetime] NULL,
                                                	[ResWaveImportNo] [int] NULL,
                                                	[projectId] [int] NULL,
                                                	[collectMode] [int] NULL,
                                                	[modifiedBy] [int] NULL,
                                                	[modified] [datetime] NULL,
                                                	[panelistId] [int] NULL,
                                                	[Location] [nvarchar](40) NULL DEFAULT ('Server'),
                                                	[ResActive] [bit] NULL DEFAULT ((1)),
                                                	[DialingMode] [int] NULL DEFAULT ((0)),
                                                	[RestrictionOverride] [bit] NULL DEFAULT ((0)),
                                                	[IntLevel] [int] NULL DEFAULT ((0)),
                                                	[ResNextIntervCall] [nvarchar](10) NULL,
                                                    [CyclePhoneNumber] [bit] NULL,
                                                    [ManualDialing] [int] NULL
                                                    ) ON [PRIMARY];";

        /// <summary>
        /// Staging table for PIN rows: the respondent id string goes into RspRespondent and the
        /// generated or imported PIN into RspPIN.
        /// </summary>
        private const string RespondentPinTempTable = @"CREATE TABLE #RespondentPINTemp(
	                                                [RspRespondent] varchar(10) NOT NULL,
	                                                [RspPIN] nvarchar(100) NULL,
	                                                [ProjectId] int NULL,
	                                                [modifiedBy] int NULL,
	                                                [modified] datetime NULL
                                                    ) ON [PRIMARY];";

        /// <summary>
        /// Staging table for answers, one row per respondent, question, matrix and mention. PIN
        /// answers and the synthetic TZONE answer are staged here too.
        /// </summary>
        private const string ResponseTempTable = @"CREATE TABLE #ResponseTemp(
	                                            [RpsRespondent] [varchar](10) NOT NULL,
	                                            [RpsQuestion] [nvarchar](32) NOT NULL,
	                                            [RpsMatrix] [bigint] NOT NULL,
	                                            [RpsMention] [int] NOT NULL,
	                                            [RpsContent] [nvarchar](100) NULL,
	                                            [RpsOpened] [nvarchar](max) NULL,
	                                            [RpsType] [int] NOT NULL,
	                                            [projectId] [int] NULL,
	                                            [collectMode] [int] NULL,
	                                            [modifiedBy] [int] NULL,
	                                            [modified] [datetime] NULL,
	                                            [Source] [nvarchar](max) NULL,
	                                            [CallId] [int] NULL,
	                                            [QuestionOrder] [int] NULL,
	                                            [ChoiceOrder] [int] NULL
                                            ) ON [PRIMARY];";

        /// <summary>
        /// Staging table for imported call-history rows, filled only when ImportCallHistory is set.
        /// Several NOT NULL columns receive fixed values from ImportRespondent, such as 0 for level
        /// change and IsImported set to 1.
        /// </summary>
        private const string HistoricTempTable = @"CREATE TABLE #HistoricTemp(
	                                            [HisRespondent] [varchar](10) NOT NULL,
	                                            [HisCallNumber] [int] NOT NULL,
	                                            [HisInterviewer] [nvarchar](10) NOT NULL,
	                                            [HisResult] [varchar](2) NOT NULL,
	                                            [HisCallDate] [datetime] NOT NULL,
	                                            [HisTimeSlot] [int] NOT NULL,
	                                            [HisCallDuration] [int] NOT NULL,
	                                            [HisDataType] [int] NULL,
	                                            [HisStartQuestion] [nvarchar](10) NULL,
	                                            [HisEndQuestion] [nvarchar](10) NULL,
	                                            [HisMonitoring] [bit] NULL,
	                                            [HisDialerLine] [int] NULL,
	                                            [HisWait] [int] NOT NULL,
	                                            [HisPause] [int] NOT NULL,
	                                            [HisFileReference] [varchar](120) NULL,
	                                            [HisPreviousCallDate] [datetime] NULL,
	                                            [HisLifeState] [varchar](2) NULL,
	                                            [projectId] [int] NULL,
	                                            [collectMode] [int] NULL,
	                                            [HisPhone] [varchar](20) NULL,
	                                            [DialingMode] [int] NOT NULL,
	                                            [LevelChanged] [bit] NOT NULL,
	                                            [Notes] [nvarchar](max) NULL,
	                                            [RuleId] [int] NULL,
	                                            [ExtRuleId] [int] NULL,
	                                            [NextCallBack] [varchar](50) NULL,
	                                            [IsImported] [bit] NOT NULL,
	                                            [HisCaseResult] [varchar](2) NULL,
	                                            [A4SCallNumber] [int] NULL
                                            ) ON [PRIMARY];";

        /// <summary>
        /// Staging table for the per-call answers taken from each call's QuestionResponses.
        /// </summary>
        private const string HistoricResponseTempTable = @"CREATE TABLE #HistoricResponseTemp(
	                                                    [Respondent] [varchar](10) NOT NULL,
	                                                    [CallId] [int] NOT NULL,
	                                                    [Question] [nvarchar](32) NOT NULL,
	                                                    [Matrix] [bigint] NOT NULL,
	                                                    [Mention] [int] NOT NULL,
	                                                    [Content] [nvarchar](100) NULL,
	                                                    [OpenEnd] [nvarchar](max) NULL,
	                                                    [modifiedBy] [int] NOT NULL,
	                                                    [modified] [datetime] NOT NULL) ON [PRIMARY];";

        /// <summary>
        /// Staging table for the Inserted or Updated detail rows that tie each case to this run's
        /// ActionId.
        /// </summary>
        private const string CaseActionHistoryDetailTempTable = @"CREATE TABLE #CaseActionHistoryDetailTemp(
		                                                        [ActionId]			int NOT NULL,
		                                                        [ActionDetailType]	nvarchar(255) NOT NULL,
		                                                        [CaseId]			varchar(10) NOT NULL,
		                                                        [ModifiedBy]		int NOT NULL,
		                                                        [Modified]			datetime NOT NULL) ON [PRIMARY];";
        #endregion

        #region Table Names
        /// <summary>
        /// Base names for the destination tables. The bulk-copy methods build their temp table
        /// names as [#&lt;name&gt;Temp], and the Respondent name is also passed as the sequence
        /// name to VX_SP_VerifyAndUpdateSequence.
        /// </summary>
        private const string RespondentTableName = "Respondent";
        private const string ResponseTableName = "Response";
        private const string RespondentPinTableName = "RespondentPIN";
        private const string HistoricTableName = "Historic";
        private const string HistoricResponseTableName = "HistoricResponse";
        private const string CaseActionHistoryDetailTableName = "CaseActionHistoryDetail";


        #endregion

        #region Queries - Fetch Existing respondents and Pins 
        /// <summary>
        /// Read with NOLOCK so preloading does not wait on locks held by other sessions; the rows
        /// read may include uncommitted changes.
        /// </summary>
        private const string FetchExistingRespondentsQuery = @"SELECT ResRespondent,ResPhone FROM Respondent WITH (NOLOCK)";
        private const string FetchExistingPinsQuery = @"SELECT RspRespondent,RspPin FROM RespondentPIN WITH (NOLOCK)";
        #endregion


        /// <summary>
        /// Method to fetch the existing respondent from the Respondent table
        /// </summary>
        private void FetchExisting()
        {
            // Loads every existing respondent id, as a number, and every non-null phone into the
            // sets used for duplicate detection. An id that is not numeric makes Convert.ToInt64
            // throw, which stops the run.
            using (var reader = dbClient.ExecuteReader(FetchExistingRespondentsQuery))
            {

                //Return if no rows are present.
                if (!reader.HasRows) return;

                while (reader.Read())
                {
                    _existingRespondents.Add(Convert.ToInt64(reader.GetString(0)));
                    if (!DBNull.Value.Equals(reader[1]))
                    {
                        _existingPhoneNumbers.Add(reader.GetString(1));
                    }
                    // Only update-only runs keyed on $Q build the id-to-phone map, and only from
                    // rows that have a phone.
                    if (options.UpdateResponsesOnly && options.UpdateResponsesBaseField.Equals("$Q", StringComparison.InvariantCultureIgnoreCase) && !DBNull.Value.Equals(reader[1]))
                    {
                        _existingRespondentsFromPhone.Add((reader.GetString(0)), (reader.GetString(1)));
                    }
                }
            }

        }

        /// <summary>
        /// Method to fetch the existing respondent PIN from the RespondentPin table
        /// </summary>
        private void FetchExistingPins()
        {
            using (var reader = dbClient.ExecuteReader(FetchExistingPinsQuery))
            {

                //Return if no rows are present.
                if (!reader.HasRows) return;

                while (reader.Read())
                {
                    {
                        if (!DBNull.Value.Equals(reader[1]))
                        {
                            _existingPins.Add(reader.GetString(1));
                        }

                        //Mapping Respondent Record numbers to PIN numbers for updation
                        if (options.UpdateResponsesOnly && options.UpdateResponsesBaseField.Equals("$N", StringComparison.InvariantCultureIgnoreCase))
                        {
                            _existingRespondentsFromPins.Add((reader.GetString(0)), (reader.GetString(1)));
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Area-code to time-zone table, read once per run and only when area-code extraction is
        /// enabled.
        /// </summary>
        private const string FetchAreaCodeTzQuery = @"SELECT id,Code,Exchange,Timezone FROM AreaCodeTZ";

        /// <summary>
        /// Filled by FetchAreaCodeTz and searched linearly by GetTimeZoneFromAreaCode for every
        /// respondent.
        /// </summary>
        private HashSet<AreaCodeTz> AreaCodeTzHashSet = new HashSet<AreaCodeTz>();

        private void FetchAreaCodeTz()
        {
            using (var reader = dbClient.ExecuteReader(FetchAreaCodeTzQuery))
            {

                // Check if the reader has any rows
                if (!reader.HasRows) return;

                // Iterate through the rows and add them to the HashSet
                while (reader.Read())
                {
                    if (!DBNull.Value.Equals(reader[1]))
                    {
                        // Rows with a null Code are skipped; the other three columns are read as
                        // non-null values.
                        AreaCodeTzHashSet.Add(new AreaCodeTz
                        {
                            Id = reader.GetInt32(0),
                            Code = reader.GetString(1),
                            Exchange = reader.GetString(2),
                            TimeZone = reader.GetInt32(3)
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Determines the time zone name of a telephone number using the Area Code Database (ACD).
        /// </summary>
        /// <param name="resPhone">The phone number to processl</param>
        /// <returns>The name of the time zone in which the phone number is located</returns>
        private int GetTimeZoneFromAreaCode(string resPhone)
        {
            // Strips dashes, finds the first digit and takes the three characters starting there
            // as the area code, so the phone needs at least three characters from its first digit
            // on. For example, "(555)-123-4567" becomes "(555)1234567"; the first digit is at
            // index 1, giving "555".
            var m = Regex.Match(resPhone.Replace("-", ""), @"[0-9]");
            string newResPhone = resPhone.Replace("-", "").Substring(m.Index, 3);

            // Use LINQ to query the HashSet with parentheses to ensure correct operator precedence
            AreaCodeTz matchingAreaCode = AreaCodeTzHashSet.SingleOrDefault(x =>
                x.Code == newResPhone && (x.Exchange == newResPhone || x.Exchange == "***"));

            // Check if a matching AreaCodeTz was found
            if (matchingAreaCode != null)
            {
                // A row matches when its Code equals the three characters and its Exchange equals
                // the same three characters or the wildcard "***". SingleOrDefault throws if more
                // than one row matches and gives null when none does.
                return matchingAreaCode.TimeZone;
            }
            else
            {
                // 0 means no match. ImportRespondent stores it as the time zone and writes it as
                // "00" in the TZONE answer.
                return 0;
            }
        }

        /// <summary>
        /// Method to generate a random number
        /// </summary>
        /// <param name="_maxNumber"></param>
        /// <returns></returns>
        private int GetRandomNumber(int _maxNumber)
        {
            // Draws four bytes from the cryptographic generator and returns 1 + (value mod range),
            // where range is _maxNumber - 1 but at least 1. For _maxNumber 9 the range is 8, so
            // results run from 1 to 8; for 1 or less the result is always 1.
            byte[] rndNumber = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(rndNumber);
            }
            uint range = (uint)Math.Max(_maxNumber - 1, 1);
            return 1 + (int)(BitConverter.ToUInt32(rndNumber, 0) % range);
        }

        /// <summary>
        /// Method to generate a random PIN from the mask
        /// </summary>
        /// <param name="_mask"></param>
        /// <returns></returns>
        private string GenerateRandomPin(string _mask)
        {
            // Builds the PIN one mask character at a time, case-insensitively. A appends a letter
            // from _alpha, 9 a digit from _numeric, Z a character from _alphaNumeric, and $ the
            // 1-based position of the first $ in the mask. Any other character adds nothing, so
            // mask "AA-99" yields four characters and mask "99$" ends in "3".
            string result = "";
            foreach (char c in _mask.ToCharArray(0, _mask.Length))
            {
                switch (c.ToString(CultureInfo.InvariantCulture).ToUpper())
                {
                    case "A":
                        result = result + _alpha[GetRandomNumber(25)];
                        break;
                    case "9":
                        result = result + _numeric[GetRandomNumber(9)];
                        break;
                    case "Z":
                        result = result + _alphaNumeric[GetRandomNumber(36)];
                        break;
                    case "$":
                        result = result + (_mask.IndexOf(c) + 1);
                        break;
                }
            }
            //Return the result;
            return result;

        }

        /// <summary>
        /// Method to import the pins to a list.
        /// </summary>
        /// <param name="_resRespondent"></param>
        private void ImportRandomPIN(string _resRespondent)
        {
            // Tries up to 100 generated PINs against the PINs already known, both from the
            // database and from earlier records of this run. The first unused one is reserved by
            // adding it to that set. If all 100 collide, the whole import fails with an importer
            // exception.
            string randomPin = "";


            for (int a = 0; a < 100; a++)
            {
                randomPin = GenerateRandomPin(options.PINGenerationMASK);
                if (_existingPins.Contains(randomPin))
                    randomPin = "";
                else
                {
                    _existingPins.Add(randomPin);
                    break;
                }
            }

            if (string.IsNullOrEmpty(randomPin))
            {
                Exception e = new Exception("Unable to Generate Pins.");
                throw new InterviewerRespondentImporterException(e.Message, e);
            }

            // For a respondent that already exists, any PIN row queued earlier in this batch is
            // dropped so the batch carries only the new one.
            if (_existingRespondents.Contains(Convert.ToInt64(_resRespondent)))
            {
                _pinsHashSet.RemoveWhere(x => x.ResRespondent == _resRespondent);
            }

            _pinsHashSet.Add(new Pin
            {
                ModifiedBy = options.UserId,
                Modified = DateTime.UtcNow,
                ProjectId = options.ProjectId,
                ResRespondent = _resRespondent,
                RsPin = randomPin
            });



            // When the PIN question is $N, the PIN doubles as the phone. An already-queued
            // Respondent row for an existing id gets the PIN as ResPhone, and any PIN answer
            // queued earlier for that respondent is removed before the new one is added.
            if (options.PINQuestion.Trim().ToUpper() == "$N" && _existingRespondents.Contains(Convert.ToInt64(_resRespondent)))
            {
                var resp = _respondentsHashSet.FirstOrDefault(x => x.ResRespondent == _resRespondent);
                if (resp != null)
                {
                    resp.ResPhone = randomPin;
                    _respondentsHashSet.RemoveWhere(x => x.ResRespondent == _resRespondent);
                    _respondentsHashSet.Add(resp);
                }
                ;
                _responsesHashSet.RemoveWhere(x => x.RpsRespondent == _resRespondent && x.RpsQuestion == options.PINQuestion);
            }


            // The PIN is also stored as the first-matrix, first-mention answer to the PIN
            // question.
            _responsesHashSet.Add(new Response
            {
                RpsRespondent = _resRespondent,
                ProjectId = options.ProjectId,
                ModifiedBy = options.UserId,
                Modified = DateTime.UtcNow,
                RpsQuestion = options.PINQuestion,
                RpsMatrix = 1,
                RpsMention = 1,
                RpsContent = randomPin,
                RpsOpened = null,
                RpsType = 0
            });

        }

        /// <summary>
        /// Method to do the progress during the importation.
        /// </summary>
        /// <param name="_currentRecord"></param>
        /// <param name="_recordCount"></param>
        private void DoImportationProgress(double _currentRecord, double _recordCount)
        {
            // Percentage of records processed; results under 1 are raised by 1 so the bar moves
            // from the start. 3 of 1000 gives 0.3, shown as 1.3; 50 of 1000 gives 5.
            observer.ProgressPercentage = (_currentRecord / _recordCount) * 100 < 1 ? 1 + (_currentRecord / _recordCount) * 100 : (_currentRecord / _recordCount) * 100;
        }
        /// <summary>
        /// Used when the reader cannot give a record count: its read progress is halved, so 80
        /// becomes 40, leaving the upper half of the bar for quota calculation.
        /// </summary>
        private void DoImportationProgress(double _absoluteProgress)
        {
            observer.ProgressPercentage = _absoluteProgress / 2;
        }

        /// <summary>
        /// Callback for QuotasCalculator covering 50 to 100 percent. Stratum 3 of 4 gives 50 + 75 /
        /// 2 = 87.5.
        /// </summary>
        private void DoQuotaCalculationProgress(double _currentStrata, double _strataCount)
        {
            observer.ProgressPercentage = 50 + (_currentStrata / _strataCount) * 100 / 2;
        }

        /// <summary>
        /// Returns the code width of a registered question, or 0 for an alias that ExtractQuestions
        /// did not register.
        /// </summary>
        private int GetQuestionCodeWidth(string _questionAlias)
        {
            DBQuestion question = (DBQuestion)questions[_questionAlias];
            return question == null ? 0 : question.CodeWidth;
        }

        /// <summary>
        /// Asks the database to cancel the whole importation wave by its number. Execute calls it
        /// on failure except in update-only runs, and it does nothing once the connection is gone.
        /// </summary>
        private void RollBackImportation()
        {
            if (dbClient != null)
            {
                dbClient.ExecuteStoredProc("VX_Sp_CancelImportationWave", new[] { new VxDbParameter(VxDbType.Int32, "@importationWaveNo", (object)importationWaveNo) });
            }
        }

        /// <summary>
        /// Creates the case-action history row for this run and returns its id, which becomes
        /// importationWaveNo. The file name is built into the SQL text, so single quotes are
        /// doubled. Path.GetFileName gives null for a null source name, which is sent as an empty
        /// name.
        /// </summary>
        private int InsertCaseActionHistory(string _sourceName)
        {
            string fileName = Path.GetFileName(_sourceName);
            return Convert.ToInt32(dbClient.RetrieveScalar("exec VX_Sp_InsertCaseActionHistory " + options.UserId.ToString() + ",'" + (fileName == null ? "" : fileName.Replace("'", "''")) + "'"));

        }

        /// <summary>
        /// Writes the final imported count into the run's CaseActionHistory row through parameters.
        /// FinalizeImportation calls it only after a successful run.
        /// </summary>
        private void UpdateCaseActionHistory()
        {
            string strQuery = "";

            strQuery = "UPDATE CaseActionHistory SET ";
            strQuery += "  CaseCount = @RecordCount ";
            strQuery += "  WHERE ActionId = @ActionId; ";

            VxDbParameter[] parameters = new VxDbParameter[] {
                new VxDbParameter(VxDbType.Int32, "@ActionId", (object)importationWaveNo),
                new VxDbParameter(VxDbType.Int32, "@RecordCount", (object)importedRecordsCount) };

            dbClient.ExecuteNonQuery(strQuery, parameters);
        }

        /// <summary>
        /// Queues an Inserted or Updated detail for a case; it reaches the database with the rest
        /// of the batch.
        /// </summary>
        private void UpdateCaseActionHistoryDetail(string _resNumber, string _mode)
        {
            _caseActionHistoryDetailsHashSet.Add(new CaseActionHistoryDetail
            {
                ActionId = importationWaveNo,
                ActionDetailType = _mode,
                CaseId = _resNumber,
                ModifiedBy = options.UserId,
                Modified = DateTime.UtcNow
            });

        }

        /// <summary>
        /// Handles a phone number that already exists. Abort throws, ending the whole import.
        /// WriteInFile appends the number and CRLF to a file created on first use in the project's
        /// export folder, named with the user's local time. Other options record nothing, and in
        /// every case that does not throw, the caller still skips the record.
        /// </summary>
        private void ProcessDuplicatePhoneNo(string _resRespondent, string _resPhone)
        {
            if (options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.Abort)
            {
                throw new InterviewerRespondentImporterException("##DuplicatePhoneNumber## ##PhoneNo##:" + _resPhone + " ##Respondent##:" + _resRespondent);
            }
            else if (options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.WriteInFile)
            {
                if (duplicatePhoneNumbersFile == null)
                {
                    // The yyyyMMddHHmmss stamp separates runs to the second, and passing false to
                    // StreamWriter overwrites a file that already has this name.
                    string fileName = SystemConfiguration.ExportedFilesDirectoryForObject(options.ProjectId) + @"\" + "DuplicatePhoneNumbers" + InternationalService.Instance.NowToUserDateTime(options.UserTimeZone).ToString("yyyyMMddHHmmss") + ".txt";
                    duplicatePhoneNumbersFile = new StreamWriter(fileName, false);
                }

                duplicatePhoneNumbersFile.Write(_resPhone + "\x000D\x000A");
            }
        }

        private string IsNull(string _value, string _isNullValue)
        {
            return _value ?? _isNullValue;
        }

        /// <summary>
        /// Builds the Respondent row for a new case and queues its answers and the synthetic TZONE
        /// answer. When call history is imported, it also queues the Historic and HistoricResponse
        /// rows. Mapped values arrive as parameters from InsertRespondent, while fields found only
        /// in the record are read here with defaults.
        /// </summary>
        private void ImportRespondent(DTSRespondent _respondent, string _resRespondent,
            int _resLanguage, int _resTimeZone, string _resIntervCall, bool _resConfidPhone,
            string _resPhone, int _resSeed, int _dialingMode, int _intLevel, string _resCodeResult)
        {
            Respondent respondent = new Respondent();


            if (_resIntervCall == null)
            {
                _resIntervCall = "";
            }

            respondent.DialingMode = _dialingMode;
            respondent.IntLevel = _intLevel;

            // Priority defaults to the record's resPriority, but a record with a blank
            // resCodeResult counts as fresh sample and gets FreshSamplePriority instead. A blank
            // code with resPriority 4 gets the fresh priority; code "03" with resPriority 4 keeps
            // 4.
            string _resCodeResultWithInvitePhone = _respondent.GetValue("resCodeResult", "") ?? "";
            int _resPriorityWithInvitePhone = _respondent.GetIntValue("resPriority", 0);
            if (_resCodeResultWithInvitePhone.Trim().Equals(string.Empty))
            {
                _resPriorityWithInvitePhone = options.FreshSamplePriority;
            }

            respondent.ProjectId = options.ProjectId;
            respondent.ModifiedBy = options.UserId;
            respondent.ResRespondent = _resRespondent;
            respondent.ResLanguage = _resLanguage;
            // The area-code lookup wins when enabled. Otherwise a non-zero mapped TZONE is used,
            // and 0 falls back to the record's resTimeZone field: mapped 5 gives 5, while mapped 0
            // with resTimeZone 7 gives 7.
            respondent.ResTimeZone = extractTimeZoneFromAreaCode ? GetTimeZoneFromAreaCode(_resPhone) : (_resTimeZone == 0 ? _respondent.GetIntValue("resTimeZone", 0) : _resTimeZone);
            respondent.ResIntervCall = "";
            respondent.ResConfidPhone = Convert.ToInt16(_resConfidPhone ? 1 : 0);
            respondent.ResPhone = _resPhone;
            respondent.ResPriority = _resPriorityWithInvitePhone;
            respondent.ResWaveImportNo = importationWaveNo;
            respondent.ResActive = options.ImportAsInactiveSample ? 0 : 1;
            respondent.ResCodeResult = _resCodeResult;
            respondent.ResSeed = _resSeed;
            respondent.Location = "Server";
            respondent.ResLastCompQuest = _respondent.GetIntValue("ResLastCompQuest", 0);
            // $CLCA defaults to true, so a record without it gets CyclePhoneNumber 1.
            respondent.CyclePhoneNumber = Convert.ToInt16(_respondent.GetBoolValue("$CLCA", true) ? 1 : 0);
            respondent.ManualDialing = _respondent.GetIntValue("$MD", 0);

            // Each answer goes through GenerateResponseSqlStatementWithMention, which applies the
            // blank-answer option, width truncation and quote doubling.
            if (_respondent.ResponsesCount > 0)
            {
                foreach (var item in _respondent.GetResponses(true))
                {
                    GenerateResponseSqlStatementWithMention(_resRespondent, item);
                }
            }

            // With area-code extraction on, the derived zone is also stored as a two-digit TZONE
            // answer: zone 5 is written as "05", and no match as "00".
            if (extractTimeZoneFromAreaCode)
            {
                _responsesHashSet.Add(new Response
                {
                    RpsRespondent = _resRespondent,
                    ProjectId = options.ProjectId,
                    ModifiedBy = options.UserId,
                    Modified = DateTime.UtcNow,
                    RpsQuestion = "TZONE",
                    RpsMatrix = 1,
                    RpsMention = 1,
                    RpsContent = GetTimeZoneFromAreaCode(_resPhone).ToString().PadLeft(2, '0'),
                    RpsOpened = null,
                    RpsType = 0
                });
            }


            // Missing or unparseable dates become the shared empty date value rather than failing
            // the record.
            DateTime _resLastCallDate;
            if (!DateTime.TryParse(_respondent.GetValue("resLastCallDate", ""), out _resLastCallDate))
            {
                _resLastCallDate = Torrira.Common.DateAndTime.Tools.EmptyDateTime();
            }

            DateTime _resCallBackDate;
            if (!DateTime.TryParse(_respondent.GetValue("resCallBackDate", ""), out _resCallBackDate))
            {
                _resCallBackDate = Torrira.Common.DateAndTime.Tools.EmptyDateTime();
            }

            int _restrictionOverride = _respondent.GetIntValue("RestrictionOverride", 0);

            if (options.ImportCallHistory)
            {
                // Each call becomes one Historic row. Interviewer names are first mapped to agent
                // ids when $IN is imported.
                for (int i = 0; i < _respondent.CallCount; i++)
                {
                    DTSRespondentCall call = _respondent.GetCall(i);

                    ResolveInterviewerId(call);

                    string callStartQ = call.CallStartQ == null ? "0" : call.CallStartQ;
                    string callEndQ = call.CallEndQ == null ? "0" : call.CallEndQ;
                    // Each call's HisPreviousCallDate is the respondent's resLastCallDate, so
                    // every call of a respondent gets the same value.
                    DateTime HisPreviousCallDate = Convert.ToDateTime(_resLastCallDate);

                    DateTime NextCallBack;
                    // A NextCallBack that does not parse, or parses to year 1 (the DateTime
                    // default), is stored as the empty date.
                    if (!DateTime.TryParse(call.NextCallBack.ToString(), out NextCallBack) || NextCallBack.Year == 1)
                    {
                        NextCallBack = Torrira.Common.DateAndTime.Tools.EmptyDateTime();
                    }

                    _historicsHashSet.Add(new Historic
                    {
                        ProjectId = options.ProjectId,
                        CollectMode = call.CollectMode,
                        HisRespondent = _resRespondent,
                        HisCallNumber = call.No,
                        HisInterviewer = call.CallInterviewer,
                        HisResult = call.CallResult,
                        HisCallDate = call.CallDateTime,
                        HisTimeSlot = call.HisTimeSlot,
                        HisCallDuration = call.CallDuration,
                        HisDataType = 0,
                        HisStartQuestion = callStartQ,
                        HisEndQuestion = callEndQ,
                        HisMonitoring = 0,
                        HisDialerLine = 0,
                        HisWait = call.CallWaitTime,
                        HisPause = call.CallPauseTime,
                        HisFileReference = "",
                        HisPreviousCallDate = HisPreviousCallDate,
                        HisLifeState = "",
                        HisPhone = call.Phone,
                        DialingMode = call.DialingMode,
                        LevelChanged = 0,
                        RuleId = null,
                        ExtRuleId = null,
                        Notes = EscapeQuoteInString(call.Notes),
                        NextCallBack = NextCallBack,
                        IsImported = 1,
                        HisCaseResult = call.HisCaseResult
                    });
                    //Respondent Response
                    foreach (KeyValuePair<string, DtsRespondentXmlReader.DTSXMLQuestionResponse> item in call.QuestionResponses)
                    {
                        foreach (KeyValuePair<long, DtsRespondentXmlReader.DTSXMLMatrix> mat in item.Value.Matrixs)
                        {
                            foreach (KeyValuePair<int, DtsRespondentXmlReader.DTSXMLMention> ment in mat.Value.Mentions)
                            {
                                string m_Content = ment.Value.RpsContent ?? string.Empty;
                                // Mentions whose trimmed content is "-", "--" or "---" are not
                                // imported. Content and open end are quote-escaped before staging.
                                if (m_Content.Trim() != "-" && m_Content.Trim() != "--" && m_Content.Trim() != "---")
                                {
                                    m_Content = EscapeQuoteInString(m_Content);
                                    string m_OpenEnd = ment.Value.RpsOpenEnd ?? string.Empty;
                                    m_OpenEnd = EscapeQuoteInString(m_OpenEnd);
                                    _historicResponsesHashSet.Add(new HistoricResponse
                                    {
                                        Respondent = _resRespondent,
                                        CallId = call.No,
                                        Question = item.Key,
                                        Matrix = mat.Key,
                                        Mention = ment.Key,
                                        Content = m_Content,
                                        OpenEnd = m_OpenEnd,
                                        ModifiedBy = options.UserId,
                                        Modified = DateTime.UtcNow
                                    });
                                }
                            }
                        }

                    }
                }
                // With call history, the respondent's call state is copied from the record, and
                // ResCodeResult is replaced by the record's resCodeResult. InsertRespondent has
                // already written any mapped S_RES code into that field, so the two agree when
                // S_RES is mapped.
                respondent.ResLastCallDate = _resLastCallDate;
                respondent.ResCallbackDate = _resCallBackDate;
                respondent.ResCallCount = _respondent.GetIntValue("resCallCount", 0);
                respondent.ResWaveNo = _respondent.GetIntValue("resWaveNo", 0);
                respondent.ResCodeResult = _resCodeResultWithInvitePhone;
                respondent.ResPriority = _resPriorityWithInvitePhone;
                respondent.ResCompleted = Convert.ToInt16(_respondent.GetBoolValue("resCompleted", false) ? 1 : 0);
                respondent.ResTimeSlot = _respondent.GetIntValue("resTimeSlot", 0);
                respondent.RestrictionOverride = Convert.ToInt16(_restrictionOverride);
                respondent.ResLastCompQuest = _respondent.GetIntValue("ResLastCompQuest", 0);
                respondent.CyclePhoneNumber = Convert.ToInt16(_respondent.GetBoolValue("$CLCA", true) ? 1 : 0);
                respondent.ManualDialing = _respondent.GetIntValue("$MD", 0);
            }
            _respondentsHashSet.Add(respondent);

        }

        /// <summary>
        /// Queues one answer. Blank content is skipped unless ImportBlankResponse is set, in which
        /// case null becomes empty. Content is cut to the question's code width: width 2 turns
        /// "123" into "12", and an alias with no registered width (0) gives an empty string. Single
        /// quotes in content and open end are then doubled.
        /// </summary>
        private void GenerateResponseSqlStatementWithMention(string _resRespondent, DTSResponse _dtsResponse)
        {

            if (!options.ImportBlankResponse && string.IsNullOrEmpty(_dtsResponse.Content))
            {
                return;
            }

            string _openend = _dtsResponse.Openend;

            string _rpsContent;
            string _questionAlias = _dtsResponse.QuestionAlias;
            if (_dtsResponse.Content == null)
            {
                _rpsContent = string.Empty;
            }
            else
            {
                _rpsContent = _dtsResponse.Content;
            }
            int _questionWidth = GetQuestionCodeWidth(_questionAlias);

            if (_questionWidth < _rpsContent.Length)
            {
                _rpsContent = _rpsContent.Substring(0, _questionWidth);
            }

            if (!string.IsNullOrEmpty(_openend) && _openend.Contains("'"))
            {
                _openend = _openend.Replace("'", "''");
            }

            if (!string.IsNullOrEmpty(_rpsContent) && _rpsContent.Contains("'"))
            {
                _rpsContent = _rpsContent.Replace("'", "''");
            }

            // For an existing respondent under the Update option, rows already queued in this
            // batch for the same respondent and question alias are removed before the new row is
            // added.
            if (_existingRespondents.Contains(Convert.ToInt64(_resRespondent)) && options.DuplicateRecordNumbersOption == DuplicateRecordNumbersOptions.Update)
            {
                _responsesHashSet.RemoveWhere(x => x.RpsRespondent == _resRespondent && x.RpsQuestion == _dtsResponse.QuestionAlias);
            }

            // Answers staged here carry CallId 0 and Source "Importation".
            _responsesHashSet.Add(new Response
            {
                ProjectId = options.ProjectId,
                ModifiedBy = options.UserId,
                CollectMode = 0,
                RpsRespondent = _resRespondent,
                RpsQuestion = _dtsResponse.QuestionAlias,
                RpsMatrix = _dtsResponse.MatrixIndex,
                RpsMention = _dtsResponse.MentionIndex,
                RpsContent = _rpsContent,
                RpsOpened = _openend,
                RpsType = 0,
                CallId = 0,
                Source = "Importation",
                Modified = DateTime.UtcNow
            });

        }

        /// <summary>
        /// Delegates to the shared helper that escapes single quotes for SQL text.
        /// </summary>
        private string EscapeQuoteInString(string _value)
        {
            return Torrira.Common.String.Tools.EscapeSQLSingleQuote(_value);
        }

        /// <summary>
        /// Option values and a field-name lookup prepared once by SetDefaults, so per-record code
        /// does not walk the mapping collection.
        /// </summary>
        private bool AutoGeneratePin { get; set; }

        private string PinQuestion { get; set; }

        private Dictionary<string, bool> DataMappingDictionnary { get; set; }

        /// <summary>
        /// Copies the PIN options and builds DataMappingDictionnary, mapping each field name to
        /// whether it is a question and keeping the first entry when a name repeats. It must run
        /// before the first ProcessRespondent call, because InsertRespondent and UpdateRespondent
        /// index the dictionary.
        /// </summary>
        private void SetDefaults()
        {
            AutoGeneratePin = options.AutoGeneratePIN;
            PinQuestion = options.PINQuestion;


            DataMappingDictionnary = new Dictionary<string, bool>();
            for (int i = 0; i < dataMapping.Count; i++)
            {
                DTSImportationDataMap dataMap = dataMapping[i];
                if (!DataMappingDictionnary.ContainsKey(dataMap.InterviewerFieldName))
                {
                    DataMappingDictionnary.Add(dataMap.InterviewerFieldName, dataMap.IsQuestion);
                }
            }

        }

        /// <summary>
        /// Queues a new respondent. It returns false without queuing anything when $N is mapped,
        /// duplicates are not allowed and the phone already exists. Otherwise it gathers the mapped
        /// S_RES, TZONE, LANG and PIN fields, adds auto values, calls ImportRespondent and, if
        /// needed, ImportRandomPIN, and returns true.
        /// </summary>
        private bool InsertRespondent(string _resRespondent, int _resLanguage, string _resIntervCall, bool _resConfidPhone,
            string _resPhone, DTSImportationDataMapCollection _dataMapping,
            DTSRespondent _respondent, DBQuestionnaire _questionnaire, int _resSeed, int _dialingMode)
        {
            DateTime startimportInsertRespondent = DateTime.Now;
            try
            {
                int resTimeZone = 0;
                int intLevel = 0;
                string resCodeResult = "";
                bool autoGeneratePIN = options.AutoGeneratePIN;
                string endUserPinCode = "";
                int _resTimeSlot = 0;


                // Duplicate phones are checked only when $N is mapped; with Allow they are never
                // checked.
                if (!(options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.Allow))
                {
                    if (IsRespondentPhoneNumberMapped(_dataMapping))
                    {
                        if (RespondentAlreadyExist(_resPhone))
                        {
                            ProcessDuplicatePhoneNo(_resRespondent, _resPhone);
                            return false;
                        }
                    }
                }

                // Only responses whose alias is in the mapping are considered.
                // respondentKeyValueData and mentionIndex are created anew for every response, so
                // mentionIndex is 1 after its increment, and the reads after the branch see only
                // what the current alias produced.
                foreach (var kvp in _respondent.GetResponses())
                {

                    int mentionIndex = 0;
                    string _questionAlias;


                    Dictionary<string, object> respondentKeyValueData = new Dictionary<string, object>();

                    if (DataMappingDictionnary.ContainsKey(kvp.Value.QuestionAlias))
                    {
                        bool _isQuestion;
                        _isQuestion = DataMappingDictionnary[kvp.Value.QuestionAlias];
                        _questionAlias = kvp.Value.QuestionAlias;
                        if (_isQuestion == true)
                        {
                            if (AutoGeneratePin && _questionAlias == PinQuestion)
                            {
                                autoGeneratePIN = options.PINGenerationMASK.Length > 0;
                                continue;
                            }
                            else
                            {

                                mentionIndex++;
                                ProcessInterviewerField(kvp.Value, respondentKeyValueData);

                                //Get the content
                                string _dtsResponseContent = kvp.Value.Content;
                                //Return if the content is null
                                if (_dtsResponseContent == null)
                                {
                                    continue;
                                }
                                // A supplied PIN is cut to the question's code width: width 4
                                // turns "123456" into "1234".
                                if (kvp.Value.QuestionAlias == PinQuestion && mentionIndex == 1)
                                {
                                    int questionCodeWidth = GetQuestionCodeWidth(kvp.Value.QuestionAlias);

                                    if (_dtsResponseContent.Length > questionCodeWidth)
                                    {
                                        endUserPinCode = _dtsResponseContent.Substring(0, questionCodeWidth);
                                    }
                                    else
                                    {
                                        endUserPinCode = _dtsResponseContent;
                                    }
                                    _pinsHashSet.Add(new Pin
                                    {
                                        ResRespondent = _resRespondent,
                                        RsPin = endUserPinCode,
                                        ProjectId = options.ProjectId,
                                        ModifiedBy = options.UserId,
                                        Modified = DateTime.UtcNow
                                    });
                                    if (PinQuestion.Length > 0)
                                    {
                                        _questionAlias = PinQuestion;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                            }
                        }
                        else if (!options.AutoGeneratePIN && _questionAlias == options.PINQuestion)
                        {
                            endUserPinCode = _respondent.GetValue(_questionAlias, "");
                            _pinsHashSet.Add(new Pin
                            {
                                ProjectId = options.ProjectId,
                                ModifiedBy = options.UserId,
                                Modified = DateTime.UtcNow,
                                ResRespondent = _resRespondent,
                                RsPin = endUserPinCode
                            });

                        }

                        // Values gathered by ProcessInterviewerField override the defaults, and a
                        // later mapped alias of the same kind replaces an earlier one.
                        if (respondentKeyValueData.ContainsKey("ResTimeZone"))
                        {
                            resTimeZone = (int)respondentKeyValueData["ResTimeZone"];
                        }

                        if (respondentKeyValueData.ContainsKey("ResLanguage"))
                        {
                            _resLanguage = (int)respondentKeyValueData["ResLanguage"];
                        }

                        if (respondentKeyValueData.ContainsKey("ResCodeResult"))
                        {
                            resCodeResult = (string)respondentKeyValueData["ResCodeResult"];
                            // The S_RES code is written back as resCodeResult so that
                            // ImportRespondent's fresh-sample priority rule and its history copy
                            // see the same code.
                            _respondent.SetValue("resCodeResult", 1, 1, resCodeResult);
                        }

                        if (respondentKeyValueData.ContainsKey("IntLevel"))
                        {
                            intLevel = (int)respondentKeyValueData["IntLevel"];
                        }
                        
                    }
                }
                
                try
                {
                    // S_DIM and S_VIM are set on the record before ImportRespondent reads its
                    // answers.
                    AddAutoGeneratedValues(_respondent);
                   
                    // When call history is imported, the record's own $I, $N, $L and resTimeZone
                    // fields take precedence over the mapped and parameter values.
                    if (options.ImportCallHistory)
                    {
                        _resIntervCall = _respondent.GetValue("$I", _resIntervCall);
                        _resPhone = _respondent.GetValue("$N", _resPhone);
                        _resLanguage = _respondent.GetIntValue("$L", _resLanguage);
                        resTimeZone = _respondent.GetIntValue("resTimeZone", resTimeZone);
                    }
                    intLevel = _respondent.GetIntValue("IntLevel", intLevel);
                    _resTimeSlot = _respondent.GetIntValue("resTimeSlot", _resTimeSlot);
                    _executionTime = (DateTime.Now - startimportInsertRespondent).Ticks;
                    ImportRespondent(_respondent, _resRespondent, _resLanguage, resTimeZone,
                        _resIntervCall, _resConfidPhone, _resPhone, _resSeed, _dialingMode, intLevel, resCodeResult);

                    // The PIN is generated after the Respondent row is queued, because for
                    // existing respondents with $N as the PIN question, ImportRandomPIN edits that
                    // queued row.
                    if (autoGeneratePIN)
                    {
                        ImportRandomPIN(_resRespondent);
                    }

                    return true;
                }
                catch (System.Data.SqlClient.SqlException sqle)
                {
                    // Every path through this handler ends in an
                    // InterviewerRespondentImporterException. Number 50000 is what SQL Server
                    // reports for RAISERROR with a message text; on a duplicate-phone marker the
                    // number is first passed to ProcessDuplicatePhoneNo and the record counter is
                    // stepped back. Number 2627 is a primary key or unique constraint violation
                    // and is reported as a duplicate respondent number, with the phone when one is
                    // known.
                    if (sqle.Number == 50000)
                    {
                        if (sqle.Message.IndexOf(VOXCOSQLERROR_DUPLICATEPHONENO) >= 0)
                        {
                            ProcessDuplicatePhoneNo(_resRespondent, _resPhone);
                            currentRecordNo--;
                        }
                        else if (sqle.Message.IndexOf(VOXCOSQLERROR_PINGENERATIONFAILURE) >= 0)
                        {
                            throw new InterviewerRespondentImporterException(sqle.Message, sqle);
                        }
                    }
                    else if (sqle.Number == 2627)
                    {
                        if (sqle.Message.IndexOf(VOXCOSQLERROR_DUPLICATEREPONDEND) >= 0)
                        {
                            if (!string.IsNullOrEmpty(_resPhone))
                            {
                                throw new InterviewerRespondentImporterException("##DuplicateRespondentNumber## ##Respondent##:" + _resRespondent + " ##PhoneNo##:" + _resPhone, sqle);
                            }
                            throw new InterviewerRespondentImporterException("##DuplicateRespondentNumber## ##Respondent##:" + _resRespondent, sqle);
                        }
                        else
                        {
                            throw new InterviewerRespondentImporterException(sqle.Message, sqle);
                        }

                    }
                    throw new InterviewerRespondentImporterException(sqle.Message, sqle);
                }

            }
            finally
            {
                // Adds the elapsed ticks and one processed record to the run's totals, whether the
                // method returned or threw.
                long executionTime = (DateTime.Now - startimportInsertRespondent).Ticks;
                _averageTime += executionTime;
                _countImportedRespondent++;
                if ((_countImportedRespondent % 500) == 0)
                {
                    new DateTime(_averageTime / _countImportedRespondent).TimeOfDay.TotalMilliseconds.ToString();
                }

            }

        }

        /// <summary>
        /// Fills S_DIM with today's local date sized to the question's code width. Width 2 gives
        /// the day; 4 gives month and day; 6 gives two-digit year, month and day; 8 or any other
        /// width gives four-digit year, month and day. S_VIM gets the wave number, each value as
        /// the first matrix and mention.
        /// </summary>
        private void AddAutoGeneratedValues(DTSRespondent _respondent)
        {
            // Date of importation.
            if (sdimQuestion != null)
            {
                string S_DIM = string.Empty;
                switch (sdimQuestion.CodeWidth)
                {
                    case 2:
                        S_DIM = DateTime.Now.ToString("dd");
                        break;
                    case 4:
                        S_DIM = DateTime.Now.ToString("MMdd");

                        break;
                    case 6:
                        S_DIM = DateTime.Now.ToString("yyMMdd");
                        break;

                    case 8:
                        S_DIM = DateTime.Now.ToString("yyyyMMdd");
                        break;
                    default:
                        S_DIM = DateTime.Now.ToString("yyyyMMdd");
                        break;
                }
                _respondent.SetValue("S_DIM", 1, 1, S_DIM);
            }

            // Importation wave number.
            if (svimQuestion != null)
            {
                _respondent.SetValue("S_VIM", 1, 1, importationWaveNo.ToString());
            }
        }

        /// <summary>
        /// Converts the mapping to a DataTable and filters on InterviewerFieldName on each call. It
        /// returns false for a null or empty mapping or when the column is absent.
        /// </summary>
        private bool FieldIsMapped(DTSImportationDataMapCollection _dataMapping, string _interviewerFieldName)
        {
            bool isFound = false;
            string filterExpression = "InterviewerFieldName = '" + _interviewerFieldName + "'";

            if (_dataMapping != null && _dataMapping.Count > 0)
            {
                // extract the datatable from the collection.
                DataTable dataMappingDataTable = _dataMapping.ToDataTable("Table");

                // search for the row related to the interviewer fieldname.
                if (dataMappingDataTable.Columns.Contains("InterviewerFieldName"))
                {
                    isFound = dataMappingDataTable.Select(filterExpression).Length > 0;
                }
            }
            return isFound;
        }

        /// <summary>
        /// Checks whether the phone number field is mapped
        /// </summary>
        /// <param name="_dataMapping"></param>
        /// <returns></returns>
        private bool IsRespondentPhoneNumberMapped(DTSImportationDataMapCollection _dataMapping)
        {
            return FieldIsMapped(_dataMapping, "$N");
        }

        /// <summary>
        /// Queues a partial Respondent row for an existing respondent. It returns without queuing
        /// when the stored location is not Server or when the mapped phone duplicates an existing
        /// one. With no mapping and auto PINs, only the partial row and a new PIN are produced.
        /// Otherwise mapped answers, PINs and S_RES, TZONE and LANG values are gathered as in
        /// InsertRespondent, and auto values are added.
        /// </summary>
        private void UpdateRespondent(string _resRespondent, int _resLanguage, DTSImportationDataMapCollection _dataMapping,
            DTSRespondent _respondent, int _dialingMode)
        {
            if (!IsRespondentOnServer(_resRespondent))
            {
                return;
            }
            if (!(options.DuplicatePhoneNumbersOption == DuplicatePhoneNumbersOptions.Allow))
            {
                if (IsRespondentPhoneNumberMapped(_dataMapping))
                {
                    if (RespondentAlreadyExist(_respondent.GetValue("$N", "")))
                    {
                        ProcessDuplicatePhoneNo(_resRespondent, _respondent.GetValue("$N", ""));
                        return;
                    }
                }
            }
            // These sentinel values mean "leave unchanged": time zone 0, a null phone, a language
            // below 0 and level -1 are never assigned to the row. ProcessRespondent passes
            // language -1 in update-only runs without $L.
            int resTimeZone = 0;
            string resPhone = null;
            string resCodeResult = "";
            bool autoGeneratePIN = options.AutoGeneratePIN;
            int resLanguage = _resLanguage;
            int intLevel = -1;

            if (_dataMapping.Count == 0 && options.AutoGeneratePIN)
            {
                autoGeneratePIN = options.PINGenerationMASK.Length > 0;
            }
            else
            {
                Dictionary<string, object> respondentKeyValueData = new Dictionary<string, object>();

                foreach (var kvp in _respondent.GetResponses())
                {
                    if (DataMappingDictionnary.ContainsKey(kvp.Value.QuestionAlias))
                    {
                        string questionAlias = kvp.Value.QuestionAlias;
                        bool _isQuestion = DataMappingDictionnary[kvp.Value.QuestionAlias];

                        int mentionIndex = 0;
                        if (_isQuestion == true)
                        {
                            mentionIndex++;
                            ProcessInterviewerField(kvp.Value, respondentKeyValueData);
                            //Get the content
                            string _dtsResponseContent = kvp.Value.Content;
                            //Return if the content is null
                            if (_dtsResponseContent == null)
                            {
                                continue;
                            }

                            // With auto PINs, a mapped PIN answer is neither imported nor used; a
                            // fresh PIN is generated later if the mask is non-empty.
                            if (options.AutoGeneratePIN && questionAlias == options.PINQuestion)
                            {
                                autoGeneratePIN = options.PINGenerationMASK.Length > 0;
                            }
                            else
                            {
                                if (questionAlias == options.PINQuestion && mentionIndex == 1)
                                {
                                    if (_existingRespondents.Contains(Convert.ToInt64(_resRespondent)))
                                    {
                                        _pinsHashSet.RemoveWhere(x => x.ResRespondent == _resRespondent);
                                    }
                                    _pinsHashSet.Add(new Pin
                                    {
                                        ResRespondent = _resRespondent,
                                        RsPin = kvp.Value.Content,
                                        ProjectId = options.ProjectId,
                                        ModifiedBy = options.UserId,
                                        Modified = DateTime.UtcNow
                                    });

                                    if (options.PINQuestion.Length > 0)
                                    {
                                        questionAlias = options.PINQuestion;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                //Add the responses
                                GenerateResponseSqlStatementWithMention(_resRespondent, kvp.Value);
                            }
                        }
                        else
                        {
                            //Export the resPhone : to be used in time zone computation.
                            if (questionAlias == "$N")
                            {
                                // A mapped non-question $N supplies the phone set on the queued
                                // row.
                                resPhone = _respondent.GetValue(questionAlias, "");
                            }

                            if (!options.AutoGeneratePIN && questionAlias == options.PINQuestion)
                            {
                                if (_existingRespondents.Contains(Convert.ToInt64(_resRespondent)))
                                {
                                    _pinsHashSet.RemoveWhere(x => x.ResRespondent == _resRespondent);
                                }
                                string endUserPinCode = _respondent.GetValue(questionAlias, "");
                                _pinsHashSet.Add(new Pin
                                {
                                    ResRespondent = _resRespondent,
                                    RsPin = endUserPinCode,
                                    ProjectId = options.ProjectId,
                                    ModifiedBy = options.UserId,
                                    Modified = DateTime.UtcNow
                                });
                            }
                        }
                    }
                }


                if (respondentKeyValueData.ContainsKey("ResTimeZone"))
                {
                    resTimeZone = (int)respondentKeyValueData["ResTimeZone"];
                }

                if (respondentKeyValueData.ContainsKey("ResLanguage"))
                {
                    resLanguage = (int)respondentKeyValueData["ResLanguage"];
                }

                if (respondentKeyValueData.ContainsKey("ResCodeResult"))
                {
                    resCodeResult = (string)respondentKeyValueData["ResCodeResult"];
                }

                if (respondentKeyValueData.ContainsKey("IntLevel"))
                {
                    intLevel = (int)respondentKeyValueData["IntLevel"];
                }
                AddAutoGeneratedValues(_respondent);
            }

            Respondent respondent = new Respondent();

            respondent.ProjectId = options.ProjectId;

            if (resTimeZone > 0)
                respondent.ResTimeZone = resTimeZone;

            if (resLanguage >= 0)
                respondent.ResLanguage = resLanguage;

            if (resPhone != null)
                respondent.ResPhone = resPhone;

            if (_dialingMode != -1)
            {
                respondent.DialingMode = _dialingMode;
            }
            respondent.ModifiedBy = options.UserId;
            respondent.Modified = DateTime.UtcNow;

            // Under the Update option, priority, result code and completion come from the record.
            // A blank resPriority becomes 0, a null resCodeResult leaves the code unset, and
            // resCompleted applies only when it reads TRUE or FALSE in any letter case, so "1" is
            // ignored.
            if (options.DuplicateRecordNumbersOption == DuplicateRecordNumbersOptions.Update)
            {
                bool isPriorityValueSet = _respondent.GetValue("resPriority", "") != null && !_respondent.GetValue("resPriority", "").Trim().Equals(string.Empty);

                respondent.ResPriority = (isPriorityValueSet ? Convert.ToInt32(_respondent.GetValue("resPriority", "")) : 0);

                string resCodeResult1 = _respondent.GetValue("resCodeResult", null);
                if (resCodeResult1 != null)
                    respondent.ResCodeResult = resCodeResult1;

                string _resComp = _respondent.GetValue("resCompleted", "");

                if (_resComp.ToUpper().Equals("TRUE") || _resComp.ToUpper().Equals("FALSE"))
                    respondent.ResCompleted = Convert.ToInt16(_resComp.ToUpper().Equals("TRUE") ? 1 : 0);
            }

            respondent.ResWaveImportNo = importationWaveNo;

            // Active state is set only outside update-only runs: ImportAsInactiveSample gives 0,
            // otherwise 1.
            if (!options.UpdateResponsesOnly)
            {
                int _resActive = 1;
                if (options.ImportAsInactiveSample)
                {
                    _resActive = 0;
                }
                respondent.ResActive = _resActive;
            }

            // A mapped S_RES code applies only when the record gave no resCodeResult.
            if (string.IsNullOrEmpty(respondent.ResCodeResult) && !string.IsNullOrEmpty(resCodeResult))
                respondent.ResCodeResult = resCodeResult;

            if (intLevel > -1)
                respondent.IntLevel = intLevel;

            respondent.ResRespondent = _resRespondent;

            // Replaces any row for this id already queued in the batch.
            if (_existingRespondents.Contains(Convert.ToInt64(_resRespondent)))
            {
                _respondentsHashSet.RemoveWhere(x => x.ResRespondent == _resRespondent);
            }

            _respondentsHashSet.Add(respondent);
            if (autoGeneratePIN)
            {
                ImportRandomPIN(_resRespondent);
            }

        }

        /// <summary>
        /// Check if the phone number already exists.
        /// </summary>
        /// <param name="_respondentPhoneNumber"></param>
        /// <returns></returns>
        private bool RespondentAlreadyExist(string _respondentPhoneNumber)
        {
            // Null or empty phones are never duplicates. The lookup uses only the numbers loaded
            // by FetchExisting.
            return !string.IsNullOrEmpty(_respondentPhoneNumber) && _existingPhoneNumbers.Contains(_respondentPhoneNumber);
        }

        /// <summary>
        /// Checks if the respondent is on server
        /// </summary>
        /// <param name="_respondent"></param>
        /// <returns></returns>
        private bool IsRespondentOnServer(string _respondent)
        {
            // Returns true when the query yields no dataset, table or row, or when the stored
            // location is "Server" in any letter case. Only then may UpdateRespondent change the
            // respondent.
            string isRespondentOnServerQuery;
            isRespondentOnServerQuery = string.Format("SELECT location FROM Respondent WHERE ResRespondent = '{0}'", _respondent);
            DataSet respondentLocation = new DataSet();
            respondentLocation = dbClient.ExecuteQuery(isRespondentOnServerQuery);
            return respondentLocation == null ||
                respondentLocation.Tables.Count <= 0 || respondentLocation.Tables[0].Rows.Count <= 0 ||
                ((string)respondentLocation.Tables[0].Rows[0]["location"]).Equals("Server", StringComparison.InvariantCultureIgnoreCase);

        }

        /// <summary>
        /// Translates interviewer fields into respondent columns. S_RES gives the result code and
        /// the INT question's level for it. TZONE gives a numeric zone (0 when not a number) and
        /// switches off area-code extraction for the rest of the run. LANG gives a number or a
        /// language index looked up by name. Existing keys are kept, so the first value stored
        /// wins.
        /// </summary>
        private void ProcessInterviewerField(DTSResponse _response, Dictionary<string, object> _keyValueRespondentData)
        {
            switch (_response.QuestionAlias)
            {
                case "S_RES":
                    string _sresValue = _response.Content;

                    if (!_keyValueRespondentData.ContainsKey("ResCodeResult"))
                    {
                        _keyValueRespondentData.Add("ResCodeResult", _sresValue);
                    }

                    int _intLevel = ProcessIntLevelLookup(_sresValue);

                    if (!_keyValueRespondentData.ContainsKey("IntLevel"))
                    {
                        _keyValueRespondentData.Add("IntLevel", _intLevel);
                    }
                    break;
                case "TZONE":
                    extractTimeZoneFromAreaCode = false;
                    string _timeZoneNameValue = _response.Content;
                    int _tzoneId = 0;
                    if (!Int32.TryParse(_timeZoneNameValue, out _tzoneId))
                    {
                        _tzoneId = 0;
                    }
                    if (!_keyValueRespondentData.ContainsKey("ResTimeZone"))
                    {
                        _keyValueRespondentData.Add("ResTimeZone", _tzoneId);
                    }

                    break;
                case "LANG":

                    string _langValue = _response.Content;

                    int _langIndex = 0;
                    if (!Int32.TryParse(_langValue, out _langIndex))
                    {
                        _langIndex = questionnaire.GetLanguageIndex(_langValue);
                    }
                    if (!_keyValueRespondentData.ContainsKey("ResLanguage"))
                    {
                        _keyValueRespondentData.Add("ResLanguage", _langIndex);
                    }

                    _response.Content = _langValue;
                    break;
            }


        }

        /// <summary>
        /// The level comes from the INT question's choices; a questionnaire without INT gives 0.
        /// </summary>
        private int ProcessIntLevelLookup(string _sres)
        {
            DBQuestion intQuestion = questionnaire.GetQuestionByAlias("INT");
            if (intQuestion == null)
            {
                return 0;
            }
            return intQuestion.GetChoiceIntLevel(_sres);
        }

        /// <summary>
        /// Loads the update-only base field's value for every existing respondent. $Q maps the id
        /// to itself, $N to the phone, $PIN to the PIN, and any other alias to the first-matrix,
        /// first-mention answer to that question. Rows with a null in either column are skipped,
        /// and the first row per respondent is kept.
        /// </summary>
        private void GetExistingRespondentsFromResponse(string _fieldName)
        {
            string query;
            switch (_fieldName.ToUpper())
            {
                case "$Q":
                    query = "SELECT ResRespondent,ResRespondent FROM Respondent";
                    break;
                case "$N":
                    query = "SELECT ResRespondent,Resphone FROM Respondent";
                    break;
                case "$PIN":
                    query = "SELECT RspRespondent,RspPIN FROM RespondentPIN";
                    break;
                default:
                    query = string.Format(
                        "SELECT RpsRespondent,RpsContent FROM Response WHERE RpsQuestion = '{0}' AND RpsMatrix = 1 AND RpsMention = 1 AND RpsType = 0",
                        _fieldName.Replace("'", "''"));
                    break;
            }
            
            using(var reader = dbClient.ExecuteReader(query))
            {
                //Return if no rows are present.
                if (!reader.HasRows) return;

                while (reader.Read())
                {
                    if (!reader.IsDBNull(0) && !reader.IsDBNull(1))
                    {
                        var key = reader.GetString(0);
                        if (!_existingRespondentsFromResponse.ContainsKey(key))
                        {
                            _existingRespondentsFromResponse.Add(key, reader.GetString(1));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Picks the id for a new record. Without a record number and generator, or with a
        /// generator but neither start nor add value, it returns -1, -2 and so on. With the
        /// generator, start 100 and add 50 give 150, 151; start 100 and add 0 give 100, 101.
        /// Otherwise the record number plus start and add is used, so 42 with add 1000 gives 1042.
        /// A start without an add replaces the record number, so start 500 gives 500, 501.
        /// </summary>
        private long GetNewCaseId(string _recordNumber)
        {
            // If record number empty and not using case generator, or using case generator and start numbering record at is not entered
            if ((string.IsNullOrEmpty(_recordNumber) && !_caseGenerator) || (_caseGenerator && _startNumberingRespondentAt == 0 && options.AddValueToRecordNumber == 0))
            {
                return --_newCasesCounter;
            }

            // If using case generator
            if (_caseGenerator)
            {
                long _offSet = _startNumberingRespondentAt > 0 && options.AddValueToRecordNumber == 0 ? 0 : options.AddValueToRecordNumber;
                return _offSet + _startNumberingRespondentAt++;
            }
            else
            {
                long _resNumber = Convert.ToInt64(_recordNumber.PadLeft(10, '0'));
                _resNumber += _startNumberingRespondentAt + options.AddValueToRecordNumber;

                // If start numbering record at is entered without a value to add
                if (_startNumberingRespondentAt > 0 && options.AddValueToRecordNumber == 0)
                {
                    _resNumber = (long)_startNumberingRespondentAt++;
                }

                return _resNumber;
            }
        }

        /// <summary>
        /// Finds the existing respondent an update-only record targets by looking up the record's
        /// base-field value among the loaded values and returning the first matching id. $Q values
        /// are zero-padded to 10 digits to match stored ids, so "42" finds "0000000042". A blank
        /// value or no match gives 0, which makes ProcessRespondent skip the record.
        /// </summary>
        private long GetRespondentRecNo(string _fieldName, DTSRespondent _respondent)
        {

            string _seekedValue = _respondent.GetValue(_fieldName, "").Trim();

            if (_seekedValue.Trim().Length == 0)
            {
                return 0;
            }

            if (_fieldName == "$Q")
            {
                _seekedValue = _seekedValue.Replace("'", "''");
                _seekedValue = _seekedValue.PadLeft(10, '0');
            }

            string respondentKey = _existingRespondentsFromResponse
                .FirstOrDefault(_x => _x.Value == _seekedValue).Key;

            return Convert.ToInt64(string.IsNullOrEmpty(respondentKey) ? "0" : respondentKey.PadLeft(10, '0'));


        }

        /// <summary>
        /// Run totals summed by InsertRespondent's finally block: elapsed ticks and the number of
        /// records that went through it.
        /// </summary>
        private long _executionTime = 0;
        private long _countImportedRespondent = 0;
        private long _averageTime = 0;

        // MAP ALL $I and $IN values to DB respondent AgentId field.
        private bool ProcessRespondent(DTSRespondent _respondent)
        {
            // Decides what happens to one record and returns whether it counts as imported. It
            // validates the mapped questions and assigns the id, then applies the duplicate-number
            // option and adjusts priority for PNT imports. Finally it resolves language and
            // dialing mode and sends the record to UpdateRespondent or InsertRespondent.
            try
            {
                //Check if the mapped questions exists in the questionnaire
                var nonExistentQuestions = dataMapping.Cast<DTSImportationDataMap>()
                    .ToList()
                    .Where(x => !string.IsNullOrWhiteSpace(x.InterviewerFieldName) &&
                                x.IsQuestion &&
                                questionnaire.GetQuestionByAlias(x.InterviewerFieldName) == null);
                //Throw an error if the question doesnt exists.
                if (nonExistentQuestions != null && nonExistentQuestions.Any())
                {
                    // This check runs for every record: any mapped question alias missing from the
                    // questionnaire fails the whole import, and the message lists the missing
                    // names.
                    throw new InterviewerRespondentImporterException("Questions: " +
                                                                     string.Join(",",
                                                                         nonExistentQuestions
                                                                             .Select(x => x.InterviewerFieldName)) +
                                                                     " were not found in the questionnaire.");
                }

                //Get the new Id
                long resNumber = options.UpdateResponsesOnly
                    ? GetRespondentRecNo(options.UpdateResponsesBaseField, _respondent)
                    : GetNewCaseId(_respondent.GetValue("$Q", ""));
                // Ids whose magnitude reaches Int32.MaxValue are rejected, so 2147483647 fails
                // while 2147483646 passes.
                if (Math.Abs(resNumber) >= Int32.MaxValue)
                {
                    throw new InterviewerRespondentImporterException("##DTS_InvalidRespondentId## " +
                                                                     Math.Abs(resNumber));

                }

                // An update-only record that matched no existing respondent is skipped and not
                // counted.
                if (options.UpdateResponsesOnly && resNumber == 0)
                {
                    return false;
                }

                // Positive ids are stored zero-padded to 10 characters, so 42 becomes
                // "0000000042"; temporary negative ids stay as they are, such as "-3".
                _respondent.ResRespondent = (resNumber > 0
                    ? resNumber.ToString(CultureInfo.InvariantCulture).PadLeft(10, '0')
                    : resNumber.ToString(CultureInfo.InvariantCulture));

                // Existence is decided before the id is added, so a number repeated within the
                // same file counts as existing from its second occurrence; negative ids never do.
                bool isExistingRespondent = resNumber > 0 && _existingRespondents.Contains(Convert.ToInt64(resNumber));
                if (!_existingRespondents.Contains(Convert.ToInt64(resNumber)))
                {
                    _existingRespondents.Add(Convert.ToInt64(resNumber));
                }

                if (options.DuplicateRecordNumbersOption == DuplicateRecordNumbersOptions.Abort
                    & isExistingRespondent &
                    !options.UpdateResponsesOnly)
                {
                    throw new InterviewerRespondentImporterException(
                        "##DuplicateRespondentNumber## ##Respondent##:" + _respondent, new Exception());
                }

                // Under Ignore, an existing respondent is skipped but the method still returns
                // true, so it counts towards importedRecordsCount and the batch counter.
                if (options.DuplicateRecordNumbersOption == DuplicateRecordNumbersOptions.Ignore
                    & isExistingRespondent &
                    !options.UpdateResponsesOnly)
                {
                    return true;
                }

                // For PNT imports with the rule option, a record whose (resCodeResult,
                // resPriority) pair is in the configured list has its priority raised by one. With
                // ("03", 2) in the list, a record with code "03" and priority 2 ends with priority
                // 3.
                if (options.IsPNTImportation && options.UpdateRespondentPriorityWithRulesAndFreshSample)
                {
                    IEnumerable<KeyValuePair<string, int>> resultCodeAndPriorityToUpdateRespondents =
                        options.ResultCodeAndPriorityToUpdateRespondents;
                    if (resultCodeAndPriorityToUpdateRespondents != null &&
                        resultCodeAndPriorityToUpdateRespondents.Count() > 0)
                    {
                        int resPriority = int.Parse(_respondent.GetIntValue("resPriority", 0).ToString());
                        object resCodeResult = _respondent.GetValue("resCodeResult", "");
                        if (resCodeResult != null)
                        {
                            KeyValuePair<string, int> pair =
                                new KeyValuePair<string, int>(resCodeResult.ToString(), resPriority);
                            if (resultCodeAndPriorityToUpdateRespondents.Contains(pair))
                            {
                                int priority = (resPriority + 1);
                                _respondent.SetValue("resPriority", 1, 1, priority.ToString());
                            }
                        }
                    }
                }

                // Language is either a number or a name resolved through the questionnaire. Empty
                // means -1 (leave unchanged) in update-only runs and 1 otherwise.
                string resLanguageStr = _respondent.GetValue("$L", "");
                int resLanguage;
                if (resLanguageStr.Length > 0)
                {
                    if (!Int32.TryParse(resLanguageStr, out resLanguage))
                    {
                        resLanguage = questionnaire.GetLanguageIndex(resLanguageStr);
                    }
                }
                else
                {
                    resLanguage = options.UpdateResponsesOnly ? -1 : 1;
                }

                // Dialing mode must be empty, 0, 3 or 8; empty is treated as 0.
                string dialingModeStr = _respondent.GetValue("$G", "");
                if (!(dialingModeStr == "0" || dialingModeStr == "3" || dialingModeStr == "8" || dialingModeStr == ""))
                {
                    throw new InterviewerRespondentImporterException("##InvalidDialingMode## :" + dialingModeStr +
                                                                     " ##Respondent##:" + _respondent.ResRespondent +
                                                                     "##InvalidDialingMode_PossibleValue##: 0, 3");
                }
                int dialingMode = 0;
                if (dialingModeStr != "")
                {
                    dialingMode = int.Parse(dialingModeStr);
                }

                // Update-only runs never insert; they update the matched respondent and count it.
                if (options.UpdateResponsesOnly)
                {
                    UpdateRespondent(_respondent.ResRespondent.PadLeft(10, '0'), resLanguage, dataMapping, _respondent,
                        dialingMode);
                    return true;
                }

                ResolveInterviewerId(_respondent);

                string resCallIntervStr = _respondent.GetValue("$I", "");
                string resPhonStr = _respondent.GetValue("$N", "");
                bool resConfidPhone = _respondent.GetValue("$X", "") == "1";
                // Checked only on the insert/update path; temporary negative ids always pass.
                if (Convert.ToInt64(_respondent.ResRespondent) >= MAX_VALUE_EXPORTATION)
                {
                    throw new InterviewerRespondentImporterException("##Global_ExceedMaxStartNumber##");
                }

                // The seed goes up by one for every record that reaches this point, starting from
                // the highest stored ResSeed, and is passed to InsertRespondent as the new row's
                // ResSeed.
                currentSeed++;

                // Existing respondents are updated and logged as Updated. New ones are logged as
                // Inserted only when InsertRespondent queued them, but the record counts as
                // imported either way.
                if (isExistingRespondent)
                {
                    UpdateRespondent(_respondent.ResRespondent, resLanguage, dataMapping, _respondent, dialingMode);
                    UpdateCaseActionHistoryDetail(_respondent.ResRespondent, "Updated");
                }
                else if (InsertRespondent(_respondent.ResRespondent, resLanguage, resCallIntervStr, resConfidPhone,
                    resPhonStr, dataMapping, _respondent,
                    questionnaire, currentSeed, dialingMode))
                {
                    UpdateCaseActionHistoryDetail(_respondent.ResRespondent, "Inserted");
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void ResolveInterviewerId(DTSRespondent _respondent)
        {
            string newRespondentValue = ResolveInterviewerId(_respondent.GetValue("$IN", ""));
            if (newRespondentValue != null)
            {
                _respondent.SetValue("$I", 1, 1, newRespondentValue);
            }
        }

        private void ResolveInterviewerId(DTSRespondentCall _call)
        {
            // Same lookup for a single call's interviewer, rewriting CallInterviewer in place.
            string newRespondentValue = ResolveInterviewerId(_call.CallInterviewer);
            if (newRespondentValue != null)
            {
                _call.CallInterviewer = newRespondentValue;
            }
        }

        /// <summary>
        /// Returns the agent id as text for the trimmed, upper-cased name, or null when $IN is not
        /// mapped or the name is unknown.
        /// </summary>
        private string ResolveInterviewerId(string _interviewerName)
        {
            if (isDollarIN_Imported)
            {
                string interviewerName = _interviewerName.Trim().ToUpperInvariant();
                if (AgentToIDMap.ContainsKey(interviewerName))
                {
                    return AgentToIDMap[interviewerName].ToString();
                }
            }
            return null;
        }

        private bool isDollarI_Imported;
        private bool isDollarIN_Imported;

        private Dictionary<string, int> agentToIDMap;
        /// <summary>
        /// Loaded on first use from the system database. InitializeImportation clears it so each
        /// run sees the current agent list.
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
        /// Looks up the project's context in the system database, then loads that context's agents
        /// into a map from upper-cased user name to id, keeping the first id when names repeat.
        /// </summary>
        private void FillAgentToIDMap()
        {
            var mainAccountsDBClient = Torrira.DTS.Configuration.DataAccess.GetSystemDbClient();
	        const string contextIdQuery = "VX_sp_GetObjectContext";
            VxDbParameter[] contextIdQueryParams = new[] { new VxDbParameter(VxDbType.Int32, "@objectId", (object)options.ProjectId) };
            var contextId = (int)mainAccountsDBClient.RetrieveScalarStoredProc(contextIdQuery, contextIdQueryParams);

            agentToIDMap = new Dictionary<string, int>();

			const string interviewersQuery = "VX_sp_GetAgents";
            VxDbParameter[] interviewerParams = new[] { new VxDbParameter(VxDbType.Int32, "@iContextId", (object)contextId) };
            var interviewerTable = mainAccountsDBClient.ExecuteStoredProc(interviewersQuery, interviewerParams).Tables[0];

            foreach (DataRow row in interviewerTable.Rows)
            {
                var id = (int)row["k_id"];
                var agentName = (string)(row["UserName"] ?? "");
                agentName = agentName.ToUpperInvariant();

                if (!agentToIDMap.ContainsKey(agentName))
                    agentToIDMap.Add(agentName, id);
            }
        }

        /// <summary>
        /// Returns the configured start number when it parses to a non-zero value. Otherwise it
        /// returns the lowest stored id in update-only runs, or for imports the highest plus one (1
        /// when the highest is 0), so a highest of 120 gives 121. Any failure while reading or
        /// converting gives 1.
        /// </summary>
        private long ResolveWaveNo()
        {
            long startingNumber;

            if (!Int64.TryParse(options.StartNumberingRespondentAt, out startingNumber) || startingNumber == 0)
            {
                try
                {
                    if (options.UpdateResponsesOnly)
                    {
                        startingNumber =
                            Convert.ToInt64(dbClient.RetrieveScalar("select min(resrespondent) from respondent"));
                    }
                    else
                    {
                        startingNumber =
                            Convert.ToInt64(dbClient.RetrieveScalar("select max(resrespondent) from respondent"));
                        if (startingNumber == 0)
                            startingNumber = 1;
                        else
                            startingNumber++;
                    }
                }
                catch
                {
                    startingNumber = 1;
                }
            }

            return startingNumber;
        }

        /// <summary>
        /// Registers the configured start number with the respondent sequence when it parses. It
        /// then reserves an extra range the size of AddValueToRecordNumber when that is positive,
        /// reserves a range the size of the current respondent batch, and returns the value
        /// VX_SP_GetSequenceRange reports.
        /// </summary>
        private long ResolveStartingRecordNo()
        {
            long importRowCount = _respondentsHashSet.Count;

            if (Int64.TryParse(options.StartNumberingRespondentAt, out long seq))
            {
                dbClient.ExecuteStoredProc("VX_SP_VerifyAndUpdateSequence",
                    new[] { new VxDbParameter(VxDbType.Int32, "@name", (object)RespondentTableName),
                    new VxDbParameter(VxDbType.Int32, "@sequence", (object)seq) });

            }

            if (options.AddValueToRecordNumber > 0)
            {
                // Add Value to Record Number'  field contain value we shall ALWAYS add it to the resNumber
                dbClient.ExecuteNonQuery($@"exec @RetValue = VX_SP_GetSequenceRange 'Respondent',{options.AddValueToRecordNumber};");
            }

            string queryResCount = $@"DECLARE @RetValue bigint; exec @RetValue = VX_SP_GetSequenceRange 'Respondent',{importRowCount}; select @RetValue;";
            return Convert.ToInt64(dbClient.RetrieveScalar(queryResCount));

        }

        /// <summary>
        /// Registers the DBQuestion of every mapped question alias found in the questionnaire, plus
        /// S_DIM and S_VIM when present, so code widths can be looked up by alias.
        /// </summary>
        private void ExtractQuestions()
        {
            for (int i = 0; i < dataMapping.Count; i++)
            {
                if (dataMapping[i].IsQuestion)
                {
                    DBQuestion question = questionnaire.GetQuestionByAlias(dataMapping[i].InterviewerFieldName);
                    if (question != null)
                    {
                        string key = dataMapping[i].InterviewerFieldName;
                        questions.Add(key, question);
                    }
                }
            }

            if (sdimQuestion != null && !questions.ContainsKey("S_DIM"))
            {
                questions.Add("S_DIM", sdimQuestion);
            }

            if (svimQuestion != null && !questions.ContainsKey("S_VIM"))
            {
                questions.Add("S_VIM", svimQuestion);
            }

        }

        /// <summary>
        /// Prepares a run and returns the record count that Execute uses as the progress
        /// denominator. Order matters: first the questionnaire and question widths, then the
        /// project connection, then the case-action row whose id becomes the wave number, all
        /// before any record is processed.
        /// </summary>
        private int InitializeImportation(string _sourceName, int _projectId, DTSRespondentReader _respondentReader)
        {
            agentToIDMap?.Clear();
            agentToIDMap = null; //Force rebuild

            extractTimeZoneFromAreaCode = options.ExtractTimeZoneFromAreaCode;
            importationWaveNo = 0;

            questionnaire = DataAccess.GetQuestionnaireForProject(_projectId);
            sdimQuestion = questionnaire.GetQuestionByAlias("S_DIM");
            svimQuestion = questionnaire.GetQuestionByAlias("S_VIM");
            ExtractQuestions();

            dbClient = DataAccess.GetProjectDbClient(_projectId);

            // In update only mode, at most 1000 records are taken even if the user set a higher number of records to import.
            // Ensure the importer reads only the first 1000 records for the update-only mode.
            int numberOfRecords;
            // A positive record limit is kept but capped at 1000 in update-only runs, so 5000
            // becomes 1000. With no limit, update-only runs use 1000 and imports use the reader's
            // count.
            if (options.NumberOfRecordsToImport > 0)
            {
                numberOfRecords = options.NumberOfRecordsToImport;

                if (options.UpdateResponsesOnly)
                {
                    var maxAllowedRecords = 1000;

                    // If the number of records to import is greater than the max allowed records, only import the max allowed records
                    if (numberOfRecords > maxAllowedRecords)
                        numberOfRecords = maxAllowedRecords;
                }
            }
            else
            {
                if (options.UpdateResponsesOnly)
                {
                    numberOfRecords = 1000;
                }
                else
                {
                    numberOfRecords = _respondentReader.Count;
                }
            }

            importationWaveNo = InsertCaseActionHistory(_sourceName);

            // Optionally suspends constraint checks on the response table for the run.
            // FinalizeImportation turns them back on, and it runs even after a failure.
            if (options.GetBoolParameter("DisableConstraintForImport", false))
            {
                dbClient.ExecuteNonQuery(@"ALTER TABLE dbo.response NOCHECK CONSTRAINT ALL");
            }

            return numberOfRecords;
        }

        /// <summary>
        /// Runs after every run. It always re-enables constraints if they were suspended, closes
        /// the duplicate-phone file and stamps the end time. Only after success does it set
        /// ResCall, store the count, recalculate the project, validate against the do-not-call
        /// list, recompute quotas and append PIN notices.
        /// </summary>
        private void FinalizeImportation(bool _hasError)
        {
            if (options.GetBoolParameter("DisableConstraintForImport", false))
            {
                dbClient.ExecuteNonQuery(@"ALTER TABLE dbo.response CHECK CONSTRAINT ALL");
            }

            if (duplicatePhoneNumbersFile != null)
            {
                duplicatePhoneNumbersFile.Close();
            }

            if (!_hasError)
            {
                SetResCallValue();
                UpdateCaseActionHistory();
                CalculateProject cal = new CalculateProject();
                cal.Start(options.ProjectId, new SessionsDefinition(), true, true);

                if (options.ValidateWithDoNotCallList)
                {
                    Torrira.Data.BusinessProcess.DoNotCallListValidator.ValidateSampleWithDoNotCallList(options.UserId, options.ProjectId);
                }

                // Quotas are recomputed only when recomputeQuotas is set, the ImportQuotas
                // parameter is false and the run is not update-only.
                if ((!options.GetBoolParameter("ImportQuotas", false) && recomputeQuotas) && !options.UpdateResponsesOnly)
                {
                    try
                    {
                        QuotasCalculator.CalculateQuotas(options.UserId, options.ProjectId, questionnaire,
                            importationWaveNo, DoQuotaCalculationProgress);
                    }
                    catch (Exception e)
                    {
                        throw e;
                    }
                }

                // Appends the listed PINs to the existing success message rather than replacing
                // it.
                if (duplicatePINsList.Count > 0)
                {
                    StringBuilder compareCodeResults = new StringBuilder();
                    compareCodeResults.Append(options.GetParameter("SUCCESS_MESSAGE"));
                    compareCodeResults.Append("##DTS_ImportPIN_UniqueConstraint## : ");
                    compareCodeResults.Append(string.Join(",", duplicatePINsList.ToArray()));
                    options.SetParameter("SUCCESS_MESSAGE", compareCodeResults.ToString());
                }


                // Clearing these lets a later run on the same instance reload them from its own
                // questionnaire.
                sdimQuestion = null;
                svimQuestion = null;

            }
            observer.TerminatedOn = DateTime.Now;
        }

        private void SetResCallValue()
        {
            // Sets ResCall to 0 for this wave's rows with ResCallCount 0 and to 1 otherwise; a
            // NULL count matches no WHEN branch and also gives 1.
            dbClient.ExecuteNonQuery("UPDATE respondent SET ResCall=case ResCallCount when 0 then 0 else 1 end WHERE ResWaveImportNo=" + importationWaveNo.ToString());
        }

        #region SQL BULK IMPORT
        /// <summary>
        /// Copies the queued Respondent rows into #RespondentTemp on the project connection. This
        /// happens before Execute begins its transaction, so the copies are not inside it.
        /// </summary>
        private void SendRespondentHashSetToTempTables()
        {
            //Create bulkCopy with client connection
            SqlBulkCopy bulkCopy = new SqlBulkCopy(dbClient.SqlConnectionObject);

            // Table name set to respondent temp
            bulkCopy.DestinationTableName = $"[#{RespondentTableName}Temp]";

            using (IDataReader reader = new ObjectDataReader<Respondent>(_respondentsHashSet))
            {
                bulkCopy.WriteToServer(reader);
            }
        }

        /// <summary>
        /// Copies the queued answers, including PIN and TZONE answers, into #ResponseTemp.
        /// </summary>
        private void SendResponseHashSetToTempTables()
        {
            //Create bulkCopy with client connection
            SqlBulkCopy bulkCopy = new SqlBulkCopy(dbClient.SqlConnectionObject);

            // Table name set to response temp
            bulkCopy.DestinationTableName = $"[#{ResponseTableName}Temp]";

            using (IDataReader reader = new ObjectDataReader<Response>(_responsesHashSet))
            {
                bulkCopy.WriteToServer(reader);
            }
        }

        /// <summary>
        /// Copies the queued PIN rows into #RespondentPINTemp; Execute sends them right after the
        /// respondents.
        /// </summary>
        private void SendRespondentPinHashSetToTempTables()
        {
            //Create bulkCopy with client connection
            SqlBulkCopy bulkCopy = new SqlBulkCopy(dbClient.SqlConnectionObject);

            // Table name set to response temp
            bulkCopy.DestinationTableName = $"[#{RespondentPinTableName}Temp]";

            using (IDataReader reader = new ObjectDataReader<Pin>(_pinsHashSet))
            {
                bulkCopy.WriteToServer(reader);
            }

        }

        /// <summary>
        /// Copies the queued call-history rows into #HistoricTemp; the set is empty unless call
        /// history is imported.
        /// </summary>
        private void SendHistoricHashSetToTempTables()
        {
            //Create bulkCopy with client connection
            SqlBulkCopy bulkCopy = new SqlBulkCopy(dbClient.SqlConnectionObject);

            // Table name set to response temp
            bulkCopy.DestinationTableName = $"[#{HistoricTableName}Temp]";

            using (IDataReader reader = new ObjectDataReader<Historic>(_historicsHashSet))
            {
                bulkCopy.WriteToServer(reader);
            }
        }

        /// <summary>
        /// Copies the queued per-call answers into #HistoricResponseTemp.
        /// </summary>
        private void SendHistoricResponseHashSetToTempTables()
        {
            //Create bulkCopy with client connection
            SqlBulkCopy bulkCopy = new SqlBulkCopy(dbClient.SqlConnectionObject);

            // Table name set to response temp
            bulkCopy.DestinationTableName = $"[#{HistoricResponseTableName}Temp]";

            using (IDataReader reader = new ObjectDataReader<HistoricResponse>(_historicResponsesHashSet))
            {
                bulkCopy.WriteToServer(reader);
            }
        }

        /// <summary>
        /// Copies the Inserted and Updated detail rows into #CaseActionHistoryDetailTemp.
        /// </summary>
        private void SendCaseActionHistoryDetailHashSetToTempTable()
        {
            //Create bulkCopy with client connection
            SqlBulkCopy bulkCopy = new SqlBulkCopy(dbClient.SqlConnectionObject);

            // Table name set to response temp
            bulkCopy.DestinationTableName = $"[#{CaseActionHistoryDetailTableName}Temp]";

            using (IDataReader reader = new ObjectDataReader<CaseActionHistoryDetail>(_caseActionHistoryDetailsHashSet))
            {
                bulkCopy.WriteToServer(reader);
            }

        }

        //This method is used wehn there is no WHERE clause in importation mapping.
        private void VerifyImportedFields()
        {
            foreach (DTSImportationDataMap entry in options.ImportationDataMap)
            {
                if (isDollarI_Imported && isDollarIN_Imported)
                    break;
                if (entry.InterviewerFieldName == "$I")
                    isDollarI_Imported = true;
                if (entry.InterviewerFieldName == "$IN")
                    isDollarIN_Imported = true;
            }
        }

        /// <summary>
        /// Run once per import, inside the transaction, after every batch has been copied into the
        /// temp tables on the same connection.
        /// </summary>
        private const string BulkImport = @"exec VX_SP_BulkImport;";

        #endregion
        #region " Public methods "

        /// <summary>
        /// Builds a preview of at most 10 records. Each mapped field value is read and cut to its
        /// question's code width when that width is known, so width 3 turns "ABCDE" into "ABC",
        /// while unknown aliases stay whole. It honors SkipFirstRecord and closes the reader.
        /// </summary>
        public override System.Data.DataSet ExecutePreview(DTSRespondentReader _respondentReader, Torrira.DTS.Adaptor.DTSBaseImportTaskConfiguration _options)
        {
            DataSet dataSet = base.ExecutePreview(_respondentReader, _options);
            DataTable importationDataTable = dataSet.Tables[0];

            options = _options;
            VerifyImportedFields();

            if (options.SkipFirstRecord)
            {
                _respondentReader.Read();
            }

            questionnaire = DataAccess.GetQuestionnaireForProject(_options.ProjectId);
            ExtractQuestions();
            // The row limit is checked after Read, so reading stops once 10 rows are in the table
            // or the reader runs out.
            while (_respondentReader.Read() && importationDataTable.Rows.Count < 10)
            {
                DataRow row = importationDataTable.NewRow();
                for (int i = 0; i < dataMapping.Count; i++)
                {
                    DTSImportationDataMap map = dataMapping[i];
                    string val = _respondentReader.Current.GetValue(map.InterviewerFieldName, "");

                    int width = GetQuestionCodeWidth(map.InterviewerFieldName);
                    if (val.Length > width && width > 0)
                    {
                        val = val.Substring(0, width);
                    }
                    row[map.InterviewerFieldName] = val;
                }
                importationDataTable.Rows.Add(row);
            }
            if (_respondentReader != null)
                _respondentReader.Close();

            return dataSet;
        }

        /// <summary>
        /// Runs the whole import. After base setup it initializes the run, preloads lookups,
        /// creates the temp tables and calls SetDefaults. It then processes records until the
        /// reader ends, the limit is reached or the observer aborts, flushing the hash sets every
        /// batch. The remainder is flushed and VX_SP_BulkImport runs in a committed transaction; a
        /// failure cancels the wave unless update-only.
        /// </summary>
        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping, Torrira.DTS.Adaptor.DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer)
        {
            // The base call stores the options, observer and mapping that every later step reads.
            base.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer);
            bool hasError = false;
            try
            {
                // Sets the $I/$IN flags before any record needs agent resolution.
                VerifyImportedFields();

                // Counts accepted records since the last flush and is reset to 0 after each flush.
                int batchRecordsCount = 0;
                //Initalize the importation work area.
                int numberOfRecords = InitializeImportation(_respondentReader.SourceName, _projectId, _respondentReader);
                // Guards the progress division: a count of 0 becomes 1.
                int oldNumberOfRecords = numberOfRecords == 0 ? 1 : numberOfRecords;

                // If options to skip the first records and sample has already been importated
                if (importedRecordsCount == 0 && options.SkipFirstRecord)
                    _respondentReader.Read();

                // Flag to know if the transaction has been open
                bool isTransactionOpen = false;

                //If 'resSeed' field not found, set to 0, respondents will not be sorted
                //but wont crash
                currentSeed = GetLastSeedRespondent();

                // Determine if case generator is needed
                _caseGenerator = string.IsNullOrEmpty(_respondentReader.SourceName);

                // Get the batch size for the import batch
                _importedRecordsBatchCount = _options.ImportedRecordsBatchCount;

                //If we don't want to sort records than the existing respondents list it's useless to fetch the exiting IDS in our HashSet
                if (options.DuplicateRecordNumbersOption != DuplicateRecordNumbersOptions.Update ||
                    options.DuplicatePhoneNumbersOption != DuplicatePhoneNumbersOptions.Allow)
                {
                    // Existing ids and phones are loaded unless the run both updates duplicate
                    // record numbers and allows duplicate phones. In that case the sets start
                    // empty and only ids seen in this file are tracked.
                    FetchExisting();
                }

                if (options.AutoGeneratePIN)
                {
                    FetchExistingPins();
                }

                if (extractTimeZoneFromAreaCode)
                {
                    FetchAreaCodeTz();
                }

                if (options.UpdateResponsesOnly)
                {
                    GetExistingRespondentsFromResponse(options.UpdateResponsesBaseField);
                }

                //Store the intial value in temporary variable
                //This will be later be used in calculation
                _startNumberingRespondentAt = Convert.ToInt64(string.IsNullOrEmpty(options.StartNumberingRespondentAt) ? "0" : options.StartNumberingRespondentAt);

                // Create the bulk data table to be used while transferring data
                dbClient.ExecuteNonQuery(
                    RespondentTempTable +
                    ResponseTempTable +
                    RespondentPinTempTable +
                    HistoricTempTable +
                    HistoricResponseTempTable +
                    CaseActionHistoryDetailTempTable
                );

                //Set the default values which will be loaded frequently while processing the record
                SetDefaults();

                // Each pass reads one record; an abort from the observer is noticed before the
                // next read.
                while (!observer.Aborted)
                {
                    // The limit counts only records accepted by ProcessRespondent: with a limit of
                    // 100, reading stops once 100 have been counted, however many were skipped.
                    if (!(_respondentReader.Read() && (options.NumberOfRecordsToImport == 0 || importedRecordsCount < options.NumberOfRecordsToImport)))
                    {
                        break;
                    }

                    try
                    {
                        //Process Respondent and insert into the hashset.
                        //The process respondent should return false if the respondent need not to be inserted
                        if (ProcessRespondent(_respondentReader.Current))
                        {
                            // Both counters advance only for accepted records.
                            importedRecordsCount++;
                            batchRecordsCount++;
                        }

                        /*
                         We take into account the number of batches for the insertion process when _importedRecordsBatchCount = 1
                         A bulk is quite the yield generator on any machine : we don't handle that thus its good like this.
                         */
                        if (batchRecordsCount == _importedRecordsBatchCount)
                        {
                            // Send the objects to the respective sql temp tables
                            SendRespondentHashSetToTempTables();
                            // PINs are sent right after respondents, then answers, call history,
                            // per-call answers and case details.
                            SendRespondentPinHashSetToTempTables();
                            SendResponseHashSetToTempTables();
                            SendHistoricHashSetToTempTables();
                            SendHistoricResponseHashSetToTempTables();
                            SendCaseActionHistoryDetailHashSetToTempTable();
                            // Reinitalize the object collections so that it can initialize with empty collections
                            _pinsHashSet = new HashSet<Pin>();
                            // Each set is replaced rather than cleared once sent. With a batch
                            // size of 500 this happens after every 500 accepted records.
                            _responsesHashSet = new HashSet<Response>();
                            _respondentsHashSet = new HashSet<Respondent>();
                            _historicResponsesHashSet = new HashSet<HistoricResponse>();
                            _historicsHashSet = new HashSet<Historic>();
                            _caseActionHistoryDetailsHashSet = new HashSet<CaseActionHistoryDetail>();
                            batchRecordsCount = 0;

                        }
                    }
                    catch (Exception)
                    {
                        //This is rare case when we will be unable to delete the transactions uptill now
                        //Hence to avoid such scenario, the transaction will be rolled back no matter what happens
                        if (isTransactionOpen)
                        {
                            isTransactionOpen = false;
                            dbClient.RollBackTransaction();
                        }
                        throw;
                    }


                    // If total record count cannot be known, calculate approximate % done using the % of the text file read.
                    if (_respondentReader.Count == 0)
                    {
                        // Readers that report a count of 0 measure progress by how much input has
                        // been read.
                        DoImportationProgress(_respondentReader.Progress);
                    }
                    else
                    {
                        DoImportationProgress(importedRecordsCount, oldNumberOfRecords);
                    }
                }

                //If the bulk is not empty, hash set dump the remaining collections
                if (batchRecordsCount > 0)
                {
                    // Send the objects to the respective sql temp tables
                    SendRespondentHashSetToTempTables();
                    // The last partial batch is sent the same way: with 1234 accepted records and
                    // a size of 500, this sends the final 234.
                    SendRespondentPinHashSetToTempTables();
                    SendResponseHashSetToTempTables();
                    SendHistoricHashSetToTempTables();
                    SendHistoricResponseHashSetToTempTables();
                    SendCaseActionHistoryDetailHashSetToTempTable();
                    // Reinitalize the object collections so that it can initialize with empty collections
                    _pinsHashSet = new HashSet<Pin>();
                    _responsesHashSet = new HashSet<Response>();
                    _respondentsHashSet = new HashSet<Respondent>();
                    _historicResponsesHashSet = new HashSet<HistoricResponse>();
                    _historicsHashSet = new HashSet<Historic>();
                    _caseActionHistoryDetailsHashSet = new HashSet<CaseActionHistoryDetail>();
                    batchRecordsCount = 0;
                }

                // If the transaction is not open, a open the transaction
                if (!isTransactionOpen)
                {
                    // The transaction covers only the merge stored procedure and is committed
                    // right after it.
                    isTransactionOpen = true;
                    dbClient.BeginTransaction();
                }
                dbClient.ExecuteNonQuery(BulkImport);
                if (isTransactionOpen)
                {
                    dbClient.CommitTransaction();
                }
            }
            catch (Exception)
            {

                // Marks the run as failed for FinalizeImportation and cancels the wave's rows
                // unless the run is update-only, then rethrows.
                hasError = true;
                if (!options.UpdateResponsesOnly)
                {
                    RollBackImportation();
                }

                throw;
            }
            finally
            {
                // Always runs: finalizes, closes and drops the connection, and closes the reader.
                FinalizeImportation(hasError);
                if (dbClient != null)
                    dbClient.CloseConnection();
                dbClient = null;
                if (_respondentReader != null)
                    _respondentReader.Close();
            }
        }

        /// <summary>
        /// Same flow as the other overload, except that the quota flag is passed to the base setup
        /// and _caseGenerator is not set here, so it keeps whatever value it already holds.
        /// </summary>
        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping, Torrira.DTS.Adaptor.DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer, bool recomputeQuotas)
        {
            // The base call also records recomputeQuotas, which FinalizeImportation checks before
            // recalculating quotas.
            base.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer, recomputeQuotas);
            bool hasError = false;
            try
            {
                // Agent resolution depends on these flags, so they are set before the first
                // record.
                VerifyImportedFields();

                int batchRecordsCount = 0;
                //Initalize the importation work area.
                int numberOfRecords = InitializeImportation(_respondentReader.SourceName, _projectId, _respondentReader);
                // A zero count is replaced by 1 before it is used as a divisor for progress.
                int oldNumberOfRecords = numberOfRecords == 0 ? 1 : numberOfRecords;

                // If options to skip the first records and sample has already been importated
                if (importedRecordsCount == 0 && options.SkipFirstRecord)
                    _respondentReader.Read();

                // Flag to know if the transaction has been open
                bool isTransactionOpen = false;

                //If 'resSeed' field not found, set to 0, respondents will not be sorted
                //but wont crash
                currentSeed = GetLastSeedRespondent();

                // Get the batch size for the import batch
                _importedRecordsBatchCount = _options.ImportedRecordsBatchCount;

                //If we don't want to sort records than the existing respondents list it's useless to fetch the exiting IDS in our HashSet
                if (options.DuplicateRecordNumbersOption != DuplicateRecordNumbersOptions.Update ||
                    options.DuplicatePhoneNumbersOption != DuplicatePhoneNumbersOptions.Allow)
                {
                    // Loaded under the same condition as in the other overload; these sets feed
                    // the duplicate-number and duplicate-phone checks.
                    FetchExisting();
                }

                if (options.AutoGeneratePIN)
                {
                    // PINs are preloaded only for auto-generation, where they form the collision
                    // set.
                    FetchExistingPins();
                }

                if (extractTimeZoneFromAreaCode)
                {
                    // Area codes are loaded only when extraction is on at the start of the run.
                    FetchAreaCodeTz();
                }

                if (options.UpdateResponsesOnly)
                {
                    // Update-only runs load the base-field values used to find each record's
                    // target respondent.
                    GetExistingRespondentsFromResponse(options.UpdateResponsesBaseField);
                }

                //Store the intial value in temporary variable
                //This will be later be used in calculation
                _startNumberingRespondentAt = Convert.ToInt64(string.IsNullOrEmpty(options.StartNumberingRespondentAt) ? "0" : options.StartNumberingRespondentAt);

                // Create the bulk data table to be used while transferring data
                dbClient.ExecuteNonQuery(
                    RespondentTempTable +
                    ResponseTempTable +
                    RespondentPinTempTable +
                    HistoricTempTable +
                    HistoricResponseTempTable +
                    CaseActionHistoryDetailTempTable
                );

                //Set the default values which will be loaded frequently while processing the record
                SetDefaults();

                // The loop ends on abort, end of input or when the record limit is met.
                while (!observer.Aborted)
                {
                    if (!(_respondentReader.Read() && (options.NumberOfRecordsToImport == 0 || importedRecordsCount < options.NumberOfRecordsToImport)))
                    {
                        break;
                    }

                    try
                    {
                        //Process Respondent and insert into the hashset.
                        //The process respondent should return false if the respondent need not to be inserted
                        if (ProcessRespondent(_respondentReader.Current))
                        {
                            // Skipped update-only records and rejected inserts that
                            // ProcessRespondent reports as false do not advance either counter.
                            importedRecordsCount++;
                            batchRecordsCount++;
                        }

                        /*
                         We take into account the number of batches for the insertion process when _importedRecordsBatchCount = 1
                         A bulk is quite the yield generator on any machine : we don't handle that thus its good like this.
                         */
                        if (batchRecordsCount == _importedRecordsBatchCount)
                        {
                            // Send the objects to the respective sql temp tables
                            SendRespondentHashSetToTempTables();
                            // Sending order matches the other overload: respondents first, then
                            // PINs and the remaining sets.
                            SendRespondentPinHashSetToTempTables();
                            SendResponseHashSetToTempTables();
                            SendHistoricHashSetToTempTables();
                            SendHistoricResponseHashSetToTempTables();
                            SendCaseActionHistoryDetailHashSetToTempTable();
                            // Reinitalize the object collections so that it can initialize with empty collections
                            _pinsHashSet = new HashSet<Pin>();
                            // The sets start empty again, so later RemoveWhere calls only see the
                            // next batch.
                            _responsesHashSet = new HashSet<Response>();
                            _respondentsHashSet = new HashSet<Respondent>();
                            _historicResponsesHashSet = new HashSet<HistoricResponse>();
                            _historicsHashSet = new HashSet<Historic>();
                            _caseActionHistoryDetailsHashSet = new HashSet<CaseActionHistoryDetail>();
                            batchRecordsCount = 0;

                        }
                    }
                    catch (Exception)
                    {
                        //This is rare case when we will be unable to delete the transactions uptill now
                        //Hence to avoid such scenario, the transaction will be rolled back no matter what happens
                        if (isTransactionOpen)
                        {
                            isTransactionOpen = false;
                            dbClient.RollBackTransaction();
                        }
                        throw;
                    }


                    // If total record count cannot be known, calculate approximate % done using the % of the text file read.
                    if (_respondentReader.Count == 0)
                    {
                        // For example, a reader at 60 percent of its input shows 30 percent.
                        DoImportationProgress(_respondentReader.Progress);
                    }
                    else
                    {
                        // For example, 250 of 1000 counted records shows 25 percent.
                        DoImportationProgress(importedRecordsCount, oldNumberOfRecords);
                    }
                }

                //If the bulk is not empty, hash set dump the remaining collections
                if (batchRecordsCount > 0)
                {
                    // Send the objects to the respective sql temp tables
                    SendRespondentHashSetToTempTables();
                    // Sends whatever the final partial batch holds before the merge.
                    SendRespondentPinHashSetToTempTables();
                    SendResponseHashSetToTempTables();
                    SendHistoricHashSetToTempTables();
                    SendHistoricResponseHashSetToTempTables();
                    SendCaseActionHistoryDetailHashSetToTempTable();
                    // Reinitalize the object collections so that it can initialize with empty collections
                    _pinsHashSet = new HashSet<Pin>();
                    _responsesHashSet = new HashSet<Response>();
                    _respondentsHashSet = new HashSet<Respondent>();
                    _historicResponsesHashSet = new HashSet<HistoricResponse>();
                    _historicsHashSet = new HashSet<Historic>();
                    _caseActionHistoryDetailsHashSet = new HashSet<CaseActionHistoryDetail>();
                    batchRecordsCount = 0;
                }

                // If the transaction is not open, a open the transaction
                if (!isTransactionOpen)
                {
                    // The transaction is begun only after every bulk copy has finished.
                    isTransactionOpen = true;
                    dbClient.BeginTransaction();
                }
                // Runs after the last flush, so every staged row is present when it executes.
                dbClient.ExecuteNonQuery(BulkImport);
                if (isTransactionOpen)
                {
                    dbClient.CommitTransaction();
                }
            }
            catch (Exception)
            {
                hasError = true;
                if (!options.UpdateResponsesOnly)
                {
                    // The wave is cancelled only for imports, not for update-only runs.
                    RollBackImportation();
                }

                throw;
            }
            finally
            {
                // Finalization happens before the connection is closed, because the success path
                // still issues queries on it.
                FinalizeImportation(hasError);
                if (dbClient != null)
                    dbClient.CloseConnection();
                dbClient = null;
                if (_respondentReader != null)
                    _respondentReader.Close();
            }
        }
        #endregion

        /// <summary>
        /// Reads the highest stored ResSeed, or 0 for an empty table, converted to int; the column
        /// is float, so fractional seeds are rounded. ProcessRespondent adds one before each use,
        /// so a highest seed of 57 gives the first new record 58.
        /// </summary>
        int GetLastSeedRespondent()
        {
            string sql = string.Empty;
            int seed = 0;
            sql = "SELECT ISNULL(MAX(ResSeed),0) ResSeed FROM Respondent";
            Object obj = dbClient.RetrieveScalar(sql);
            if (obj == null || obj == DBNull.Value)
                seed = 0;
            else
                seed = Convert.ToInt32(obj);
            return seed;
        }
    }
}
