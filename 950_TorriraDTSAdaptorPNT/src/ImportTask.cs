/*
 * Imports a PNT project file into a project: first the respondents, then the project's settings.
 * Execute finds the extracted .ins file and opens it once to collect the call-back result codes
 * and priorities used to set respondent priority. It then runs the respondent importer through a
 * Reader and calls ImportProjectSettings, which opens the file again and copies field options,
 * quotas, call-back rules, shifts, calendar, time slots, call history, notes and imported fields
 * into the project tables. Each settings step loads the project's current rows into a DataSet,
 * changes or rebuilds them from the PNT objects, and saves them back. A final pass swaps
 * interviewer names for agent ids. ExecutePreview uses the same field mapping and Reader but only
 * returns a preview DataSet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Torrira.PNT;
using Torrira.Data;
using Torrira.Common.String;
using Torrira.Common.Monitoring;
using Torrira.Service;
using Torrira.Data.BusinessProcess;
using Torrira.Common.DataAccessLayer;
using Torrira.DTS.Configuration;



namespace Torrira.DTS.Adaptor.PNT
{
    /// <summary>
    /// Import task for the "PNT" format. The overridden Execute and ExecutePreview are the entry
    /// points; every private import step reads config.ProjectId, config.UserId and
    /// config.UserTimeZone from the base class state.
    /// </summary>
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        /// <summary>
        /// Extension searched among the extracted files in Execute and ExecutePreview; when such a
        /// file exists, its path replaces the source file name passed in.
        /// </summary>
        const string PNTFORMATEXTENSION = ".ins";
        /// <summary>
        /// Column names of the key/value settings tables filled for quotas, call-back settings and
        /// field options. INSIDENT holds the setting name, which the switch statements upper-case
        /// before matching, and INSVALUE receives the imported value.
        /// </summary>
        const string INSVALUE_ELMT = "INSVALUE";
        const string INSIDENT_ELMT = "INSIDENT";
        /// <summary>
        /// Removes every stored call of one respondent in the project, so that the inserts that
        /// follow replace that respondent's history instead of adding to it.
        /// </summary>
        const string DeleteCallHistoric = "delete from historic where projectId=@projectId and HisRespondent=@HisRespondent";
        /// <summary>
        /// Writes one call of a respondent; HisCallNumber is the call's 1-based index within the
        /// PNT respondent, and ProjectId ties the row to the current project.
        /// </summary>
        const string InsertCallHistoric = @"insert into historic  
	(HisRespondent,HisCallNumber,HisInterviewer,HisResult,HisCallDate,HisCallDuration,HisStartQuestion,HisEndQuestion,HisWait,HisPause,ProjectId) 
 values  
	(@HisRespondent,@HisCallNumber,@HisInterviewer,@HisResult,@HisCallDate,@HisCallDuration,@HisStartQuestion,@HisEndQuestion,@HisWait,@HisPause,@ProjectId) ";
        /// <summary>
        /// Removes all notes of one respondent in the project; ImportNotesRespondent runs it only
        /// when notes are to be replaced on duplicates.
        /// </summary>
        const string  DeleteRespondentNote = "delete from Note where projectId=@projectId and NotRespondent=@NotRespondent";
        /// <summary>
        /// Writes one respondent note together with who modified it and when, so each imported note
        /// records config.UserId and the import time.
        /// </summary>
        const string InsertRespondentNote = @"insert into Note  
	(NotRespondent,NotDateTime,NotInterv,NotQuestion,NotMatrix,NotNote,projectId,modifiedBy,modified) 
 values  
	(@NotRespondent,@NotDateTime,@NotInterv,@NotQuestion,@NotMatrix,@NotNote,@projectId,@modifiedBy,@modified) ";

        /// <summary>
        /// Each read calls GetProjectDbClient again with the config.ProjectId of that moment, so
        /// config must already be set before any database step runs.
        /// </summary>
        private VxDbClient DBClient => DataAccess.GetProjectDbClient(config.ProjectId);

        public ImportTask() : base()
        {
        }

        /// <summary>
        /// Format name reported to the DTS framework for this task.
        /// </summary>
        public override string SupportedFormat
        {
            get
            {
                return "PNT";
            }
        }


        /// <summary>
        /// Opens the PNT file a second time and runs the settings imports that the config flags
        /// enable, in a fixed order: field options, quotas, call-back rules with calendar, time
        /// slots, call history, notes, then imported fields. The finally block closes the COM
        /// project even when a step throws. Exceptions from every step except field options
        /// propagate to Execute.
        /// </summary>
        public void ImportProjectSettings(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            // Creates the PNT project COM object from its registered CLSID; Open must succeed
            // before any property of the project is read.
            PNTProject pntProject = (PNTProject)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("132AFDAF-58E4-4985-9F35-42E8B08D2411")));
            pntProject.Open(_sourceFileName);
            PNTRespondentFilterFactory pntRespondentFilterFactory = new PNTRespondentFilterFactory(_config);
            // The respondent filter built from the config is set before any step runs, so it is in
            // place for the respondent loops in the call history and notes steps.
            pntProject.SetRespondentFilter(pntRespondentFilterFactory.CreatePNTRespondentFilter());
            try
            {
                if (_config.ImportFieldOptions)
                {
                    // A failure while importing field options is caught and dropped here, so the
                    // remaining steps still run.
                    try
                    {
                        ImportFieldOptions(pntProject);
                    }
                    catch (Exception) { }
                }

                if (_config.ImportQuotas)
                {
                    // Quotas are overwritten only when the working project has no active
                    // interviewing sessions; otherwise a message is stored and the quota step is
                    // skipped.
                    if (AssertNoAgentsInCurrentProject())
                    {
                        ImportQuotaSettings(pntProject);
                    }
                    else
                    {
                        // Execute later finds this non-empty SUCCESS_MESSAGE and prefixes it with
                        // "Importation end with success but ".
                        config.SetParameter("SUCCESS_MESSAGE", "Import quotas was skip because the project was alive!");
                    }

                }

                if (_config.ImportCallBackSettings)
                {
                    // The calendar import is tied to the call-back flag; there is no separate
                    // option for it.
                    ImportCallBackSettings(pntProject);
                    ImportCalendar(pntProject);
                }

                if (_config.ImportTimeSlots)
                {
                    ImportTimeSlots(pntProject);
                }

                if (_config.ImportCallHistory)
                {
                    // Call history is rewritten only when duplicates are set to update call
                    // history, since that method deletes each respondent's existing history first.
                    if (_config.DuplicateRecordNumbersOption.Equals(DuplicateRecordNumbersOptions.UpdateCallHistory))
                    {
                        ImportCallHistoryForDuplicateRespondent(pntProject);
                    }

                }

                if (_config.ImportRespondentNotes)
                {
                    // With UpdateCallHistory, existing notes of each respondent are deleted before
                    // re-insert; with any other option, notes are appended.
                    bool updateOnDuplicate = _config.DuplicateRecordNumbersOption.Equals(DuplicateRecordNumbersOptions.UpdateCallHistory);
                    ImportNotesRespondent(pntProject, updateOnDuplicate);
                }
                if (_config.ImportAllFields)
                {
                    ImportImportedVariables(pntProject);
                }
            }
            finally
            {
                // Releases the PNT file whether the steps succeed or throw.
                pntProject.Close();
            }
        }

        /// <summary>
        /// Loads GlobalQuotas, QuotasSettings and Stratum for the project, overwrites the flags and
        /// global quota, rebuilds every stratum from the PNT file, and saves the three tables. It
        /// then appends one schedule row per enabled weekday of each PNT quota schedule, saves
        /// them, and starts a recompute of quotas for the project's questionnaire.
        /// </summary>
        private void ImportQuotaSettings(PNTProject _pntProject)
        {
            QuotasDefinition quotasDefinitions = new QuotasDefinition();
            DataSet data = new DataSet();
            quotasDefinitions.FillGlobalQuotas((uint)config.ProjectId, data, "GlobalQuotas");
            quotasDefinitions.FillQuotasSettings((uint)config.ProjectId, data, "QuotasSettings");
            quotasDefinitions.FillStratum((uint)config.ProjectId, data, "Stratum");
            PNTQuotaSettings pntQuotaSettings = _pntProject.QuotaSettings;
            // Only the four known setting names are changed; rows with any other INSIDENT keep the
            // value they were loaded with. Booleans are stored through Tools.BoolToNumericString.
            foreach (DataRow row in data.Tables["QuotasSettings"].Rows)
                switch (row[INSIDENT_ELMT].ToString().ToUpper())
                {
                    case "QUOTASACTIFS": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pntQuotaSettings.Active); break;
                    case "QUOTASSMOOTH": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pntQuotaSettings.Smooth); break;
                    case "QUOTASMODEREPLICATE": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pntQuotaSettings.Replicate); break;
                    case "QUOTASINPURCENT": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pntQuotaSettings.QuotaInPercentage); break;
                }

            // The global quota goes into column index 1 of the first row, and only when the table
            // has a row.
            if (data.Tables["GlobalQuotas"].Rows.Count != 0) data.Tables["GlobalQuotas"].Rows[0][1] = pntQuotaSettings.GlobalQuota;
            // The loaded strata are passed to DeleteAllRows and the table is then refilled from
            // the PNT strata; the update below receives the table in that state.
            Torrira.Common.Sql.Tools.DeleteAllRows(data.Tables["Stratum"]);
            // PNT collections are 1-based, so strata are read from 1 to QuotaStrataCount
            // inclusive, and that index becomes QtStratum.
            for (int i = 1; i <= _pntProject.QuotaStrataCount; i++)
            {
                // A COM instance is created from the CLSID and then passed as an out argument to
                // GetQuotaStrata, which assigns the variable.
                PNTQuotaStrata pntQuotaStrata = (PNTQuotaStrata)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("C7CE68DA-4A12-4D6E-B9F6-83C3A5CA042E")));
                _pntProject.GetQuotaStrata(i, out pntQuotaStrata);
                DataRow row = data.Tables["Stratum"].NewRow();
                row["QtStratum"] = i;
                // The PNT criterion text is turned into this system's criterion syntax by
                // PNTCC3Improvements before it is stored.
                string quotacriterion = PNTCC3Improvements.ConvertQuotaCriterion(pntQuotaStrata.Criterion);
                row["QtCriterion"] = quotacriterion;
                row["QtLabel"] = pntQuotaStrata.Label;
                row["QtQuota"] = pntQuotaStrata.Quota;
                row["QtGroup"] = pntQuotaStrata.Group;
                row["QtSchedule"] = pntQuotaStrata.Schedule;
                row["QtStatus"] = pntQuotaStrata.Status;
                row["QtWeight"] = pntQuotaStrata.Weight;
                // Online, frequency and unused counters start at zero for every imported stratum.
                row["QtOnline"] = 0;
                row["QtFrequence"] = 0;
                row["QtUnused"] = 0;
                // The percentage is the stratum quota over the global quota, times 100: quota 50
                // with a global quota of 200 gives 25. When either value is 0 the percentage is
                // set to 0, which also avoids dividing by zero.
                double globalQuota = (double)data.Tables["GlobalQuotas"].Rows[0]["QtQuota"];
                if (globalQuota != 0 && pntQuotaStrata.Quota != 0)
                {
                    row["QtQuotaPercentage"] = (pntQuotaStrata.Quota / globalQuota) * 100;
                }
                else
                {
                    row["QtQuotaPercentage"] = 0;
                }

                data.Tables["Stratum"].Rows.Add(row);
            }

            // Global quotas, settings and strata are saved in that order, all with the same
            // project id and user.
            quotasDefinitions.UpdateGlobalQuotas((uint)config.ProjectId, data, "GlobalQuotas");
            quotasDefinitions.UpdateQuotasSettings((uint)config.ProjectId, config.UserId, data, "QuotasSettings");
            quotasDefinitions.UpdateStratum((uint)config.ProjectId, config.UserId, data, "Stratum");
            var quotaSchedule = new QuotasSchedule();
            // Loads the project's schedules into the Schedules table with isOlg set; the rows
            // built below are added to it without clearing it first.
            quotaSchedule.FillSchedulesUnmodified((uint)config.ProjectId, data, "Schedules", isOlg: true);
            int schNumber = 0;
            for (int j = 1; j <= _pntProject.QuotaScheduleCount; j++)
            {
                PNTQuotaSchedule pntQuotaSchedule = (PNTQuotaSchedule)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("F38FCC4A-E078-4E61-83EE-678043AE1A01")));
                _pntProject.GetQuotaSchedule(j, out pntQuotaSchedule);

                // Days are numbered 1 to 7, and each enabled day of each schedule adds its own
                // row. schNumber keeps counting across schedules: a first schedule on days 2 and 4
                // gives rows 1 and 2, and a second one on day 6 gives row 3.
                for (int z = 1; z <= 7; z++)
                {
                    if (pntQuotaSchedule.GetDayOfWeek(z))
                    {
                        schNumber++;
                        DataRow row = data.Tables["Schedules"].NewRow();
                        row["SchNumber"] = schNumber;
                        row["SchAction"] = pntQuotaSchedule.Action;
                        // ExecuteAt is read as a time in the user's time zone and stored in UTC.
                        row["SchTime"] = InternationalService.Instance.UserDateTimeToUTCDateTime(pntQuotaSchedule.ExecuteAt, config.UserTimeZone);
                        row["SchLabel"] = pntQuotaSchedule.Label;
                        row["SchWeekDay"] = z;
                        data.Tables["Schedules"].Rows.Add(row);
                    }
                }
            }
            quotaSchedule.UpdateUnmodified(config.ProjectId, config.UserId, data, "Schedules", config.UserTimeZone);
            // Runs after every quota table is saved, because it builds the quota calculation from
            // the stored definitions.
            QuotasCalculator.GenerateQuotasCalculationStoreProcAndRecomputeThreaded(config.UserId, config.ProjectId, QuestionnaireManager.GetQuestionnaireForProject(config.ProjectId));

        }

        /// <summary>
        /// For each respondent in the PNT file, deletes the stored history under its zero-padded
        /// record number, then inserts one row per PNT call. The whole loop sits in one try, so any
        /// exception ends the import for all remaining respondents and is not reported.
        /// </summary>
        private void ImportCallHistoryForDuplicateRespondent(PNTProject _pntProject)
        {
            try
            {
                for (int id = 1; id <= _pntProject.RespondentCount; id++)
                {
                    // These locals only receive GetCallDetails' out values; their starting values
                    // are never written.
                    DateTime callDate = DateTime.Now;
                    int interviewDuration = 0;
                    string interviewer = String.Empty;
                    string callResult = String.Empty;
                    string startQuestion = String.Empty;
                    string endQuestion = String.Empty;
                    int waitingTime = 0;
                    int pauseTime = 0;

                    PNTRespondent pntRespondent = _pntProject.GetRespondent(id);

                    // Record numbers are left-padded with zeros to 10 characters to match the
                    // stored respondent key: "123" becomes "0000000123". Longer values are kept
                    // unchanged.
                    string recordNumber = pntRespondent.RecordNo.PadLeft(10, '0');

                    VxDbParameter[] ish = new VxDbParameter[]{
                        new VxDbParameter(VxDbType.String, "@projectId",config.ProjectId),
                        new VxDbParameter(VxDbType.String, "@HisRespondent",recordNumber)
                    };
                    // Delete runs before the inserts, so importing the same file twice leaves one
                    // copy of each call.
                    DBClient.ExecuteNonQuery(DeleteCallHistoric, ish);
                    for (int callId = 1; callId <= pntRespondent.CallCount; callId++)
                    {
                        // Fills all call fields through out parameters for the 1-based call index;
                        // calls run from 1 to CallCount.
                        pntRespondent.GetCallDetails(callId, out callDate, out interviewDuration, out interviewer, out callResult, out startQuestion, out endQuestion, out pauseTime, out waitingTime);

                        VxDbParameter[] parameters = new VxDbParameter[]{
                                new VxDbParameter(VxDbType.String, "@projectId",config.ProjectId),
                                new VxDbParameter(VxDbType.String, "@HisRespondent",recordNumber),
                                new VxDbParameter(VxDbType.String, "@HisCallNumber",callId),
                                new VxDbParameter(VxDbType.String, "@HisInterviewer",interviewer),
                                new VxDbParameter(VxDbType.String, "@HisResult",callResult),
                                new VxDbParameter(VxDbType.String, "@HisCallDate",callDate),
                                new VxDbParameter(VxDbType.String, "@HisCallDuration",interviewDuration),
                                new VxDbParameter(VxDbType.String, "@HisDataType",0),
                                new VxDbParameter(VxDbType.String, "@HisStartQuestion",startQuestion),
                                new VxDbParameter(VxDbType.String, "@HisEndQuestion",endQuestion),
                                new VxDbParameter(VxDbType.String, "@HisMonitoring",0),
                                new VxDbParameter(VxDbType.String, "@HisDialerLine",0),
                                new VxDbParameter(VxDbType.String, "@HisWait",waitingTime),
                                new VxDbParameter(VxDbType.String, "@HisPause",pauseTime),
                                new VxDbParameter(VxDbType.String, "@HisFileReference",""),
                                new VxDbParameter(VxDbType.String, "@HisPreviousCallDate",pntRespondent.LastCallDate),
                                new VxDbParameter(VxDbType.String, "@HisLifeState",""),
                                
                            };
                        // One insert per call, each with its own parameter array.
                        DBClient.ExecuteNonQuery(InsertCallHistoric, parameters);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// For each respondent, optionally deletes its stored notes and then inserts every non-null
        /// PNT note under the zero-padded record number. A failed insert is dropped and the next
        /// note is tried. Any other exception ends the loop for all remaining respondents without
        /// being reported.
        /// </summary>
        private void ImportNotesRespondent(PNTProject _pntProject, bool _updateOnDuplicate)
        {
            try
            {
                for (int id = 1; id <= _pntProject.RespondentCount; id++)
                {
                    PNTRespondent pntRespondent = _pntProject.GetRespondent(id);

                    string recordNumber = pntRespondent.RecordNo.PadLeft(10, '0');

                    if (_updateOnDuplicate)
                    {
                        var ish = new VxDbParameter[]{
                        new VxDbParameter(VxDbType.String, "@projectId",config.ProjectId),
                        new VxDbParameter(VxDbType.String, "@NotRespondent",recordNumber)
                        };
                        DBClient.ExecuteNonQuery(DeleteRespondentNote, ish);
                    }

                    // Notes are read by 1-based index up to NotesCount; GetNote may return null,
                    // and such entries are skipped.
                    for (int id2 = 1; id2 <= pntRespondent.NotesCount; id2++)
                    {
                        PNTRespondentNote pntRespondentNote = pntRespondent.GetNote(id2);

                        if (pntRespondentNote != null)
                        {
                            // Notes with no interviewer are stored under "ADMIN".
                            string interviewer = "ADMIN";
                            DateTime notDateTime = DateTime.Now;

                            if (pntRespondentNote.Interviewer != null)
                            {
                                interviewer = pntRespondentNote.Interviewer;
                            }
                            // The note's own date always replaces the DateTime.Now placeholder set
                            // just above.
                            notDateTime = pntRespondentNote.Date;

                            VxDbParameter[] parameters = new VxDbParameter[]{
                                new VxDbParameter(VxDbType.String, "@NotRespondent",recordNumber),
                                new VxDbParameter(VxDbType.String, "@NotDateTime",notDateTime),
                                new VxDbParameter(VxDbType.String, "@NotInterv",interviewer),
                                new VxDbParameter(VxDbType.String, "@NotQuestion",pntRespondentNote.Question),
                                new VxDbParameter(VxDbType.String, "@NotMatrix",pntRespondentNote.Matrix),
                                new VxDbParameter(VxDbType.String, "@NotNote",pntRespondentNote.Text),
                                new VxDbParameter(VxDbType.String, "@projectId",config.ProjectId),
                                new VxDbParameter(VxDbType.String, "@collectMode",0),
                                new VxDbParameter(VxDbType.String, "@modifiedBy",config.UserId),
                                new VxDbParameter(VxDbType.String, "@modified",DateTime.Now)
                            };

                            // Each insert has its own catch, so one bad note does not stop the
                            // other notes of the respondent.
                            try
                            {
                                DBClient.ExecuteNonQuery(InsertRespondentNote, parameters);
                            }

                            catch (Exception) { }

                        }
                    }
                }
            }
            catch (Exception) { }
        }



        /// <summary>
        /// Collects (ResultCode, Priority) pairs from every call-back rule whose priority is at
        /// least the fresh-sample priority. Pairs with a null code and exact repeats are skipped.
        /// With fresh priority 4 and rules (A,5), (A,5) and (B,3), the result is [(A,5)]. Returns
        /// null when no project is given and an empty list when no rule qualifies.
        /// </summary>
        private List<KeyValuePair<string, int>> GetCodeResultAndPriorityToUpdateRespondents(PNTProject _pntProject)
        {
            List<KeyValuePair<string, int>> listCodeResultAndPriority = new List<KeyValuePair<string, int>>();

            if (_pntProject != null)
            {
                int freshSamplePriority = _pntProject.CallBackRuleSettings.PriorityOfFreshSample;
                for (int id = 1; id <= _pntProject.CallBackRuleCount; id++)
                {
                    PNTCallBackRule pntCallBackRule = (PNTCallBackRule)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("CC1C557D-0040-4744-8672-3193B9CA6B55")));
                    _pntProject.GetCallBackRule(id, out pntCallBackRule);
                    // Uses the same threshold as the priority shift in ImportCallBackSettings.
                    if (pntCallBackRule.Priority >= freshSamplePriority)
                    {
                        KeyValuePair<string, int> codeResultAdnPriority = new KeyValuePair<string, int>(pntCallBackRule.ResultCode, pntCallBackRule.Priority);
                        // Contains compares both the code and the priority, so one code with two
                        // different qualifying priorities adds two entries.
                        if (pntCallBackRule.ResultCode != null && !listCodeResultAndPriority.Contains(codeResultAdnPriority))
                        {
                            listCodeResultAndPriority.Add(codeResultAdnPriority);
                        }
                    }
                }
                return listCodeResultAndPriority;
            }
            else
            {
                return null;
            }
        }



        #region import

        /// <summary>
        /// Overwrites the call-back settings, rebuilds every call-back rule, then rebuilds the
        /// shifts, each time loading the project's DataSet, changing it and saving it back. Rules
        /// and shifts are numbered by their 1-based index in the PNT file.
        /// </summary>
        private void ImportCallBackSettings(PNTProject _pntProject)
        {
            PNTCallBackRuleSettings pntCallBackRuleSettings = _pntProject.CallBackRuleSettings;
            int freshSamplePriority = pntCallBackRuleSettings.PriorityOfFreshSample;
            CallBackRule callBackRule = new CallBackRule();
            DataSet data = new DataSet();
            callBackRule.FillRules((uint)config.ProjectId, config.UserId, data, "Rules");
            callBackRule.FillRulesSettings((uint)config.ProjectId, config.UserId, data, "Settings");
            // Only the four known setting names are changed; the two counts are stored as plain
            // number strings and the two flags through BoolToNumericString.
            foreach (DataRow row in data.Tables["Settings"].Rows)
            {
                switch (row[INSIDENT_ELMT].ToString().ToUpper())
                {
                    case "CYCLE TEL NUMBER": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pntCallBackRuleSettings.CyclePhoneNumbers); break;
                    case "CIRCULAR TEL CYCLE": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pntCallBackRuleSettings.CircularPhoneCycle); break;
                    case "MAX WAVES": row[INSVALUE_ELMT] = pntCallBackRuleSettings.MaximumWaves.ToString(); break;
                    case "PRIORITY OF FRESH": row[INSVALUE_ELMT] = pntCallBackRuleSettings.PriorityOfFreshSample.ToString(); break;
                }
            }
            callBackRule.UpdateRulesSettings((uint)config.ProjectId, config.UserId, data, "Settings");

            // The loaded rules are passed to DeleteAllRows before the table is refilled, so the
            // saved set holds the rules built from the PNT file.
            Torrira.Common.Sql.Tools.DeleteAllRows(data.Tables["Rules"]);
            for (int i = 1; i <= _pntProject.CallBackRuleCount; i++)
            {
                PNTCallBackRule pntCallBackRule = (PNTCallBackRule)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("CC1C557D-0040-4744-8672-3193B9CA6B55")));
                _pntProject.GetCallBackRule(i, out pntCallBackRule);
                DataRow row = data.Tables["Rules"].NewRow();
                row["RulNumber"] = i;
                row["RulConsecutive"] = pntCallBackRule.Consecutive;
                row["RulDelay"] = pntCallBackRule.Delay;
                row["RulUnit"] = pntCallBackRule.DelayType;
                row["RulWaveInc"] = pntCallBackRule.IncrementWave;
                row["RulCallBack"] = pntCallBackRule.IsCallBack;
                row["RulInterviewer"] = pntCallBackRule.InterviewerId;
                row["RulCount"] = pntCallBackRule.Occurence;
                // Rules at or above the fresh-sample priority move up by one, but never past 9.
                // With fresh priority 5, a rule at 5 becomes 6, a rule at 9 stays 9, and a rule at
                // 3 stays 3.
                if (pntCallBackRule.Priority >= freshSamplePriority)
                {
                    if (pntCallBackRule.Priority < 9)
                    {
                        row["RulPriority"] = pntCallBackRule.Priority + 1;
                    }
                    else
                    {
                        row["RulPriority"] = pntCallBackRule.Priority;
                    }

                }
                else
                {
                    row["RulPriority"] = pntCallBackRule.Priority;
                }
                row["RulPriorityType"] = pntCallBackRule.PriorityType;
                row["RulResult"] = pntCallBackRule.ResultCode;
                // Each rule row carries the project, the importing user and the UTC time of the
                // import.
                row["projectId"] = config.ProjectId;
                row["modifiedBy"] = config.UserId;
                row["modified"] = System.DateTime.UtcNow;
                data.Tables["Rules"].Rows.Add(row);
            }
            callBackRule.UpdateRules((uint)config.ProjectId, config.UserId, data, "Rules");

            // Shifts are loaded and saved in the user's time zone, and the table is refilled from
            // the PNT shifts after DeleteAllRows.
            CallBackShift callBackShift = new CallBackShift();
            callBackShift.Fill((uint)config.ProjectId, data, "Shifts", currentTZ: config.UserTimeZone);
            Torrira.Common.Sql.Tools.DeleteAllRows(data.Tables["Shifts"]);
            for (int i = 1; i <= _pntProject.ShiftCount; i++)
            {
                PNTShift pntShift = (PNTShift)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("48B0A7A4-42F5-4491-98AB-F66F333D2FBE")));
                _pntProject.GetShift(i, out pntShift);
                DataRow row = data.Tables["Shifts"].NewRow();
                row["ShiShift"] = i;
                row["ShiWeekDay"] = pntShift.DayOfTheWeek;
                row["ShiStartTime"] = pntShift.StartTime;
                row["ShiEndTime"] = pntShift.EndTime;
                data.Tables["Shifts"].Rows.Add(row);
            }
            callBackShift.Update((uint)config.ProjectId, config.UserId, data, "Shifts", currentTZ: config.UserTimeZone);
        }

        /// <summary>
        /// Appends every PNT time slot to the project's loaded time slots, saves them, and then
        /// counts how many calls of each respondent fell into each slot.
        /// </summary>
        private void ImportTimeSlots(PNTProject _pntProject)
        {

            DataSet data = new DataSet();
            CallBackTimeSlot callBackTimeSlot = new CallBackTimeSlot();
            // Loaded with isOlg set and the user's time zone; these rows are not cleared before
            // the PNT slots are added.
            callBackTimeSlot.FillUnmodified((uint)config.ProjectId, data, "TimeSlots", currentTZ: config.UserTimeZone, isOlg: true);

            for (int i = 1; i <= _pntProject.TimeSlotCount; i++)
            {
                DataRow row = data.Tables["TimeSlots"].NewRow();

                PNTTimeSlot pntTimeSlot = (PNTTimeSlot)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("BE48A6FB-FE1A-4BF8-9E13-7C4D5EF83DFC")));
                _pntProject.GetTimeSlot(i, out pntTimeSlot);
                // TslNumber is the slot's 1-based position in the PNT file, while TslTimeSlot
                // keeps the slot number stored in the PNT file.
                row["TslNumber"] = i;
                row["TslTimeSlot"] = pntTimeSlot.No;
                row["TslWeekDay"] = pntTimeSlot.DayOfTheWeek;
                row["TslStartTime"] = pntTimeSlot.StartTime;
                row["TslEndTime"] = pntTimeSlot.EndTime;

                data.Tables["TimeSlots"].Rows.Add(row);
            }

            // The respondent pass must come after the save, because UpdateTimeSlotHitInfo reloads
            // the time slots from the database.
            callBackTimeSlot.UpdateUnmodified(config.ProjectId, config.UserId, data, "TimeSlots", currentTZ: config.UserTimeZone);
            UpdateRespondentTimeSlotInfos(_pntProject);
        }
        /// <summary>
        /// Reads the stored call history of each PNT respondent by zero-padded record number and
        /// records a slot hit for every call row that has a call date. Respondents with no history
        /// rows are skipped.
        /// </summary>
        private void UpdateRespondentTimeSlotInfos(PNTProject _pntProject)
        {
            if (_pntProject != null && _pntProject.RespondentCount > 0)
            {
                for (int i = 1; i <= _pntProject.RespondentCount; i++)
                {
                    string recordNumber = _pntProject.GetRespondent(i).RecordNo.PadLeft(10, '0');
                    DataSet historyData = Respondents.GetRespondentHistory(recordNumber, config.ProjectId, config.UserTimeZone);
                    if (historyData != null && historyData.Tables.Count > 0 && historyData.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow row in historyData.Tables[0].Rows)
                        {
                            // Checks that the column exists and is non-null before the row's value
                            // is cast to DateTime.
                            if (row.Table.Columns.Contains("hisCallDate") && row["hisCallDate"] != null)
                            {
                                DateTime hisDate = (DateTime)row["hisCallDate"];
                                UpdateTimeSlotHitInfo(recordNumber, hisDate);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reloads the project's time slots and, for each slot whose window holds the call's time
        /// of day, calls sp_SetRespondentInTimeSlot with a counter of 1. A call that lies in
        /// overlapping slots adds a hit to each of them, and a failed procedure call is dropped.
        /// </summary>
        private void UpdateTimeSlotHitInfo(string _respondentNumber, DateTime _callbackDate)
        {
            CallBackTimeSlot callBackTimeSlot = new CallBackTimeSlot();
            DataSet data = new DataSet();
            // The slots are read again for every call date passed in, so the number of queries
            // grows with respondents times calls.
            callBackTimeSlot.Fill((uint)config.ProjectId, data, "TimeSlots", currentTZ: config.UserTimeZone);
            DataTable timeSlotTable = data.Tables["TimeSlots"];
            if (timeSlotTable != null && timeSlotTable.Rows.Count > 0)
            {
                foreach (DataRow row in timeSlotTable.Rows)
                {
                    // Start and end values may come back as DateTime or as text, and text is
                    // parsed with DateTime.Parse.
                    DateTime startTime = row["TslStartTime"] is DateTime ? (DateTime)row["TslStartTime"] : DateTime.Parse(row["TslStartTime"].ToString());
                    DateTime endTime = row["TslEndTime"] is DateTime ? (DateTime)row["TslEndTime"] : DateTime.Parse(row["TslEndTime"].ToString());
                    // Takes the date of the slot's start and the time of day of the call, so only
                    // clock times are compared. With a slot from 09:00 to 12:00 and a call at
                    // 10:30, the built value is 10:30 on the slot's date, which lies between start
                    // and end inclusive, so the slot matches.
                    var timeSlotStart = new DateTime(startTime.Year, startTime.Month, startTime.Day, _callbackDate.Hour, _callbackDate.Minute, _callbackDate.Second);
                    bool flag1 = DateTime.Compare(startTime, timeSlotStart) <= 0;
                    bool flag2 = DateTime.Compare(endTime, timeSlotStart) >= 0;
                    if (flag1 && flag2)
                    {
                        string timeSlot = row["TslTimeSlot"].ToString();
                        try
                        {
                            VxDbParameter[] parameters  =   new VxDbParameter[]
                            {
                                new VxDbParameter(VxDbType.String,"@ProjectId",config.ProjectId),
                                new VxDbParameter(VxDbType.String,"@Respondent",_respondentNumber),
                                new VxDbParameter(VxDbType.String,"@TimeSlot",timeSlot),
                                new VxDbParameter(VxDbType.String,"@Counter",1),
                            };
                            // Passes project, respondent, slot and a counter of 1 to the stored
                            // procedure for each matching slot.
                            DBClient.ExecuteStoredProc("sp_SetRespondentInTimeSlot", parameters);
                        }
                        catch (Exception) { }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the latest call date among a respondent's calls, or DateTime.MinValue when there
        /// are none.
        /// </summary>
        private DateTime GetRespondentLastCallDate(PNTRespondent _respondent)
        {
            DateTime respondentLastCallDate = DateTime.MinValue;
            DateTime callDate = DateTime.Now;
            int interviewDuration = 0;
            string interviewer = String.Empty;
            string callResult = String.Empty;
            string startQuestion = String.Empty;
            string endQuestion = String.Empty;
            int waitingTime = 0;
            int pauseTime = 0;


            for (int callId = 1; callId <= _respondent.CallCount; callId++)
            {
                _respondent.GetCallDetails(callId, out callDate, out interviewDuration, out interviewer, out callResult, out startQuestion, out endQuestion, out pauseTime, out waitingTime);
                // Uses a <= comparison, so a later call with an equal date also replaces the
                // current value; the result is the same either way.
                if (DateTime.Compare(respondentLastCallDate, callDate) <= 0)
                {
                    respondentLastCallDate = callDate;
                }
            }

            return respondentLastCallDate;
        }

        /// <summary>
        /// Replaces the ImportedFields table with the PNT file's imported field definitions,
        /// numbered by their 1-based index.
        /// </summary>
        private void ImportImportedVariables(PNTProject _pntProject)
        {
            // Deletes every row of ImportedFields with no WHERE clause before the inserts.
            DBClient.ExecuteNonQuery("Delete from ImportedFields");
            const string sql = @"INSERT INTO ImportedFields 
   ( IFNumber,     IFQuestion,     IFRecord,      IFPosition,   IFWidth,        IFType,      IFSkipPst,    IFSkipAbst,     IFFieldIsQuest,       IFFieldName,  projectId,      modifiedBy,     modified )
 VALUES 
   ( @IFNumber,	@IFQuestion,    @IFRecord,       @IFPosition,  @IFWidth,       @IFType,      @IFSkipPst,   @IFSkipAbst,    @IFFieldIsQuest,      @IFFieldName, @projectId,     @modifiedBy,    GETUTCDATE() )";

            // One COM instance is created, and each GetImportedField call assigns it again through
            // the out argument.
            PNTImportedFields pNTImportedFields = (PNTImportedFields)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("0B432095-495B-475F-99E3-1396FA9D7973")));

            for (int i = 1; i <= _pntProject.ImportedFieldsCount; i++)
            {
                _pntProject.GetImportedField(i, out pNTImportedFields);
                // A null FieldName is stored as an empty string, and the modified time comes from
                // GETUTCDATE in the statement itself.
                VxDbParameter[] parameters = new VxDbParameter[]
                {
                    new VxDbParameter(VxDbType.String,"@IFNumber", i),
                    new VxDbParameter(VxDbType.String,"@IFQuestion",pNTImportedFields.Question),
                    new VxDbParameter(VxDbType.String,"@IFRecord",pNTImportedFields.Record),
                    new VxDbParameter(VxDbType.String,"@IFPosition",pNTImportedFields.Position),
                    new VxDbParameter(VxDbType.String,"@IFWidth",pNTImportedFields.Width),
                    new VxDbParameter(VxDbType.String,"@IFType",pNTImportedFields.Type),
                    new VxDbParameter(VxDbType.String,"@IFSkipPst",pNTImportedFields.SkipPst),
                    new VxDbParameter(VxDbType.String,"@IFSkipAbst",pNTImportedFields.SkipAbst),
                    new VxDbParameter(VxDbType.String,"@IFFieldIsQuest",pNTImportedFields.FieldIsQuest),
                    new VxDbParameter(VxDbType.String,"@IFFieldName",pNTImportedFields.FieldName??""),
                    new VxDbParameter(VxDbType.String,"@projectId",config.ProjectId),
                    new VxDbParameter(VxDbType.String,"@modifiedBy",config.UserId),
                };
                DBClient.ExecuteNonQuery(sql, parameters);
            }
        }

        /// <summary>
        /// Loads the project calendar, sets its date range and closed weekdays from the PNT file,
        /// collects the disabled dates and saves it all in a single Update.
        /// </summary>
        private void ImportCalendar(PNTProject _pntProject)
        {
            DataSet calendarData = new DataSet();
            var calendar = new CallBackCalendar();
            bool day1 = false;
            DateTime inactiveDate = _pntProject.CalendarStartDate;
            ArrayList disabledDates = new ArrayList();
            bool noMoreDate = true;
            calendar.Fill((uint)config.ProjectId, calendarData);

            // Fill is expected to return at least one CALENDAR row; only the first row is written.
            calendarData.Tables["CALENDAR"].Rows[0]["CALENDARFROM"] = _pntProject.CalendarStartDate;
            calendarData.Tables["CALENDAR"].Rows[0]["CALENDARTO"] = _pntProject.CalendarEndDate;
            // Each weekday 1 to 7 is read into day1 in turn. Disabled days set DAYn to 0, and
            // enabled days keep the value loaded by Fill.
            _pntProject.GetDayOfWeek(1, out day1);
            if (!day1)
                calendarData.Tables["CALENDAR"].Rows[0]["DAY1"] = 0;
            _pntProject.GetDayOfWeek(2, out day1);
            if (!day1)
                calendarData.Tables["CALENDAR"].Rows[0]["DAY2"] = 0;
            _pntProject.GetDayOfWeek(3, out day1);
            if (!day1)
                calendarData.Tables["CALENDAR"].Rows[0]["DAY3"] = 0;
            _pntProject.GetDayOfWeek(4, out day1);
            if (!day1)
                calendarData.Tables["CALENDAR"].Rows[0]["DAY4"] = 0;
            _pntProject.GetDayOfWeek(5, out day1);
            if (!day1)
                calendarData.Tables["CALENDAR"].Rows[0]["DAY5"] = 0;
            _pntProject.GetDayOfWeek(6, out day1);
            if (!day1)
                calendarData.Tables["CALENDAR"].Rows[0]["DAY6"] = 0;
            _pntProject.GetDayOfWeek(7, out day1);
            if (!day1)
                calendarData.Tables["CALENDAR"].Rows[0]["DAY7"] = 0;
            // GetDateDisable takes the flag and the current date by ref. While it leaves the flag
            // true, the returned date is recorded and the next search starts the day after it. The
            // loop ends once the call sets the flag to false, and the search begins at
            // CalendarStartDate.
            while (noMoreDate)
            {
                _pntProject.GetDateDisable(ref noMoreDate, ref inactiveDate);
                if (noMoreDate)
                    disabledDates.Add(inactiveDate.ToString("yyyy-MM-dd"));
                inactiveDate = inactiveDate.AddDays(1);
            }

            calendar.Update((uint)config.ProjectId, config.UserId, calendarData, disabledDates);
        }
        /// <summary>
        /// Replaces interviewer names with agent k_id values in the respondent, historic and rules
        /// tables wherever the name matches an agent object's name. Execute runs it after the
        /// respondent import and ImportProjectSettings, so the rows written by both are covered.
        /// </summary>
        private void UpdateInterviewerIdReferences()
        {
            List<string> ls = new List<string>();

            ls.Add(@" update respondent set resintervcall=agents.k_id from
( select a.k_id,o.name from tblAgents_View a inner join tblObjects_View o on a.k_id=o.k_id ) agents
 where agents.name=resintervcall ");

            ls.Add(@" update historic set hisinterviewer=agents.k_id from
( select a.k_id,o.name from tblAgents_View a inner join tblObjects_View o on a.k_id=o.k_id ) agents
 where agents.name=hisinterviewer ");

            ls.Add(@" update rules set rulinterviewer=agents.k_id from
( select a.k_id,o.name from tblAgents_View a inner join tblObjects_View o on a.k_id=o.k_id ) agents
 where agents.name=rulinterviewer ");
            // The three updates run one after another, each as its own statement.
            foreach (var sqlQuery in ls)
            {
                DBClient.ExecuteNonQuery(sqlQuery.Replace("#systemDatabase#", ""));
            }
        }

        /// <summary>
        /// Loads the project's field option rows and sets the value of every recognised setting
        /// from the PNT field options before saving. Rows with unknown names keep their value.
        /// </summary>
        private void ImportFieldOptions(PNTProject _pntProject)
        {
            PNTFieldOptions pNTFieldOptions = _pntProject.FieldOptions;
            var fieldOptions = new FieldOption();
            DataSet dataSet = new DataSet();
            fieldOptions.Fill((uint)config.ProjectId, config.UserTimeZone, dataSet, "Options");

            foreach (DataRow row in dataSet.Tables["Options"].Rows)
            {
                switch (row[INSIDENT_ELMT].ToString().ToUpper())
                {
                    case "AUTO CLEANING": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AutomaticCleaning); break;
                    case "REVIEW OPEN ENDS": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AllowReviewOpenEnd); break;
                    case "ALLOWED BACKWARDS JUMPS": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AllowBackwardJumps); break;
                    case "ALLOW FORWARD JUMPS": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AllowForwardJumps); break;
                    case "OPEN END VOICE RECORDING": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AllowOpenEndVoiceRecording); break;
                    case "ALLOW LOWER CASE IN OPENEND": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AllowLowerCase); break;
                    case "ALLOW REVIEW": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AllowReview); break;
                    case "DISPLAY ALIAS": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.DisplayAlias); break;
                    // Both this row and "PERMANENT MESSAGE" receive the same MessageToInterviewer
                    // text.
                    case "MESSAGE TO THE INTERVIEWER": row[INSVALUE_ELMT] = pNTFieldOptions.MessageToInterviewer; break;
                    case "VOICE RECORDING DIRECTORY": row[INSVALUE_ELMT] = pNTFieldOptions.VoiceRecordingDirectory; break;
                    case "ALLOW NO ANSWER": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AllowNoAnswer); break;
                    case "AUTOSUBMIT": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AutoSubmit); break;
                    case "AUTO DIALING": row[INSVALUE_ELMT] = Tools.BoolToNumericString(pNTFieldOptions.AutoDialing); break;
                    case "VOICE RECORDING FILE EXTENSION": row[INSVALUE_ELMT] = pNTFieldOptions.VoiceRecordingExtension; break;
                    case "PERMANENT MESSAGE": row[INSVALUE_ELMT] = pNTFieldOptions.MessageToInterviewer; break;
                    // These three settings are matched but left unchanged.
                    case "ACTIVE VOICE CAPTURE": break;
                    case "TPL FILE": break;
                    case "RECORD PATH": break;
                }
            }
            fieldOptions.Update((uint)config.ProjectId, config.UserId, dataSet, "Options");
        }

        #endregion
        //------------------------------------------------------------------------  EXECUTE  ------------------------------------------------------
        #region overrides
        public override void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            // Lets the base class run first, then uses the first extracted .ins file as the source
            // when one exists. Priority data is read and the PNT file closed before respondents
            // are imported, and ImportProjectSettings reopens it afterwards. Any exception after
            // Initialize is stored on the observer instead of being thrown, and the observer
            // always ends with TerminatedOn set and progress at 100.
            base.Execute(_sourceFileName, _respondentImporter, _config, _observer);

            var pntFile = GetFirstExtractedFileWithExtension(PNTFORMATEXTENSION);
            if (pntFile != null)
                _sourceFileName = pntFile;

            // This first open only collects call-back priorities for the respondent importer; the
            // finally block closes it before the Reader opens the same file.
            PNTProject pntProject = (PNTProject)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("132AFDAF-58E4-4985-9F35-42E8B08D2411")));
            pntProject.Open(_sourceFileName);
            try
            {
                // Marks the config so later steps know the data comes from a PNT file.
                _config.IsPNTImportation = true;

                // The list stored in the config is the one
                // GetCodeResultAndPriorityToUpdateRespondents builds: result codes with their
                // priorities at or above the fresh-sample priority.
                if (_config.UpdateRespondentPriorityWithRulesAndFreshSample)
                {
                    List<KeyValuePair<string, int>> listCodeResultAndPriority = GetCodeResultAndPriorityToUpdateRespondents(pntProject);
                    _config.ResultCodeAndPriorityToUpdateRespondents = listCodeResultAndPriority;
                }
            }
            catch (Exception ex)
            {
                observer.Success = false;
                config.SetParameter("SUCCESS_MESSAGE", string.Empty);
                observer.Error = new DTSTaskException(ex.Message, ex);
            }
            finally
            {
                pntProject.Close();
            }

            Reader reader = null;

            // Initialize runs after the priority pass and before any step that reads config,
            // including DBClient.
            Initialize(_config, _observer);
            try
            {
                // With ImportAllFields, any existing mapping is cleared and each questionnaire
                // alias is mapped to itself, then the four system variables are added.
                if (_config.ImportAllFields)
                {
                    _config.ImportationDataMap.Clear();
                    foreach (DBQuestion question in QuestionnaireManager.GetQuestionList(config.ProjectId))
                    {
                        _config.ImportationDataMap.Add(new DTSImportationDataMap(question.Alias, question.Alias));
                    }
                    AddSystemVariableDataInConfig(_config);
                }
                // The Reader reads the respondents from the selected file using the mapping held
                // in the config.
                reader = new Reader(_sourceFileName, _config);
                PNTCC3Improvements.SetConfiguration(config as DTSBaseImportTaskConfiguration, _sourceFileName);
                _respondentImporter.Execute(_config.ProjectId, reader, _config.ImportationDataMap, _config, _observer);

                // Settings are imported only after all respondents are in, so the history, notes
                // and time-slot steps can find the stored respondents.
                this.ImportProjectSettings(_sourceFileName, _config);
                UpdateInterviewerIdReferences();

                observer.Success = true;

                // A message left by an earlier step, such as skipped quotas, is kept and marked as
                // a partial success.
                string messages = config.GetStringParameter("SUCCESS_MESSAGE", string.Empty);
                if (messages != string.Empty)
                {
                    messages = "Importation end with success but " + messages;
                    config.SetParameter("SUCCESS_MESSAGE", messages);
                }
            }
            catch (Exception error)
            {
                observer.Success = false;
                config.SetParameter("SUCCESS_MESSAGE", string.Empty);
                observer.Error = new DTSTaskException(error.Message, error);
            }

            // Runs on both success and failure; the reader is closed only if it was created.
            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100;
            if (reader != null)
                reader.Close();
        }
        /// <summary>
        /// Maps the PNT system fields $Q, $I, $L and $N to the respondent, call interviewer,
        /// language and phone columns.
        /// </summary>
        private void AddSystemVariableDataInConfig(DTSBaseImportTaskConfiguration _importConfig)
        {
            _importConfig.ImportationDataMap.Add(new DTSImportationDataMap("$Q", "ResRespondent"));
            _importConfig.ImportationDataMap.Add(new DTSImportationDataMap("$I", "ResIntervCall"));
            _importConfig.ImportationDataMap.Add(new DTSImportationDataMap("$L", "ResLanguage"));
            _importConfig.ImportationDataMap.Add(new DTSImportationDataMap("$N", "ResPhone"));
        }
        /// <summary>
        /// Builds the same field mapping as Execute and returns the respondent importer's preview
        /// from a Reader on the selected file. No project settings are written. The reader is
        /// closed on both paths, and any error is rethrown wrapped in DTSTaskException.
        /// </summary>
        public override System.Data.DataSet ExecutePreview(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            base.ExecutePreview(_sourceFileName, _respondentImporter, _config);

            var pntFile = GetFirstExtractedFileWithExtension(PNTFORMATEXTENSION);
            if (pntFile != null)
                _sourceFileName = pntFile;

            DataSet result = null;
            Reader reader = null;
            Initialize(_config, null);
            try
            {
                if (_config.ImportAllFields)
                {
                    _config.ImportationDataMap.Clear();
                    foreach (DBQuestion question in QuestionnaireManager.GetQuestionList(config.ProjectId))
                    {
                        _config.ImportationDataMap.Add(new DTSImportationDataMap(question.Alias, question.Alias));
                    }
                    AddSystemVariableDataInConfig(_config);
                }
                reader = new Reader(_sourceFileName, _config);
                PNTCC3Improvements.SetConfiguration(_config, _sourceFileName);
                result = _respondentImporter.ExecutePreview(reader, _config);
                reader.Close();
            }
            catch (Exception error)
            {
                if (reader != null)
                    reader.Close();
                throw new DTSTaskException(error.Message, error);
            }
            return result;
        }
        #endregion

        public struct ResultCodeAndPriority
        {
            private string _resultCode;
            private int priority;
        }

        /// <summary>
        /// Returns false when the project id in the WorkingContainer parameter (default 0) has at
        /// least one active web session, and true otherwise. ImportProjectSettings uses it to
        /// decide whether quotas may be overwritten.
        /// </summary>
        protected bool AssertNoAgentsInCurrentProject()
        {
            try
            {
                var sDef = new SessionsDefinition();
                // The id comes from the WorkingContainer parameter, not from config.ProjectId.
                var projId = config.GetIntParameter("WorkingContainer", 0);
                if (sDef.GetActiveIntWebSessionCountForProject((uint)projId) > 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                // If the session count cannot be read, the project is treated as having no agents,
                // so the quota import goes ahead.
                return true;
            }
        }
    }
}
