/*
 * Reads respondents from a PNT project file one at a time for a DTS import. The constructor opens
 * the project through COM, applies the filter built by PNTRespondentFilterFactory, and captures
 * the call-history and notes flags. Each Read advances a 1-based index, skips records whose
 * RecordNo starts with a backslash, and turns the record into a DTSRespondent that it stores in
 * current. FillRespondent copies system fields, mapped question answers (with TZONE and LANG
 * values converted through PNTCC3Improvements, whose tables SetConfiguration must already have
 * built), result fields, and optionally calls and notes. Close, or any exception inside Read,
 * closes and releases the project.
 */
using System;
using Torrira.PNT;
using Torrira.Service;
using Torrira.DTS.Adaptor;

namespace Torrira.DTS.Adaptor.PNT
{
    public class Reader : DTSRespondentReader
    {

        #region Members
        DTSBaseImportTaskConfiguration config;

        PNTProject pntProject = null;

        private const string TZONEQUESTIONCODE = "TZONE";
        private const string LANGQUESTIONCODE = "LANG";

        private const string RESPONDENT_RESTIMEZONE = "resTimeZone";
        private const string RESPONDENT_RESLANGUAGE = "resLanguage";
        #endregion

        #region Accessors
        /// <summary>
        /// Returns the count of all the respondents
        /// </summary>
        public override int Count
        {
            get
            {
                // The project's RespondentCount, which also counts the backslash records that Read
                // skips.
                return this.pntProject.RespondentCount;
            }
        }
        #endregion

        #region Contructors
        /// <summary>
        /// Leaves the project null, so Read throws and Count fails until the other constructor is
        /// used.
        /// </summary>
        public Reader()
        {
        }
        public override void Close()
        {
            // The null check lets Close run more than once, and also after Read has already
            // released the project.
            if (this.pntProject != null)
            {
                pntProject.Close();
                pntProject = null;
            }

            this.config = null;
        }
        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            this.config = _config;
            this.SourceName = _sourceFileName;

            Type pntExportFile = Type.GetTypeFromCLSID(Guid.Parse("132AFDAF-58E4-4985-9F35-42E8B08D2411"));
            pntProject = (PNTProject)Activator.CreateInstance(pntExportFile);
            pntProject.Open(_sourceFileName);
            
            PNTRespondentFilterFactory pntRespFilter = new PNTRespondentFilterFactory(_config);
            // The filter is applied right after opening and before any respondent is read.
            pntProject.SetRespondentFilter(pntRespFilter.CreatePNTRespondentFilter());
            

            this.importCallHistory = this.config.ImportCallHistory;
            this.importRespondentNotes = this.config.ImportRespondentNotes;

            // the first respondent index is 1
            currentRespondentIndex = 0;
        }
        #endregion

        #region Reader Methods

        private bool importCallHistory;
        private bool importRespondentNotes;
        /// <summary>
        /// Index of the last respondent returned; 0 means none yet, because Read increments before
        /// fetching.
        /// </summary>
        private int currentRespondentIndex;
        

        public override bool Read()
        {
            try
            {
                if (this.pntProject == null)
                {
                    throw new Exception("Null reference to the pnt project, check if you have specified a valid ins file to the reader");
                }
                // With RespondentCount 200, record 25 gives progress 25 / 200 × 100 = 12.5.
                currentRespondentIndex += 1;
                if (this.currentRespondentIndex > this.pntProject.RespondentCount)
                {
                    return false; // we are done
                }

                this.progress = ((double)this.currentRespondentIndex) / ((double)this.pntProject.RespondentCount) * 100;
                // get the respondent
                PNTRespondent pntRespondent = this.pntProject.GetRespondent(this.currentRespondentIndex);
                // Records whose RecordNo begins with a backslash are skipped until a normal record
                // is found or the records run out, which sets progress to 100.
                while (pntRespondent.RecordNo.StartsWith("\\"))
                {
                    currentRespondentIndex += 1;
                    if (this.currentRespondentIndex > this.pntProject.RespondentCount)
                    {
                        this.progress = 100;
                        return false; // we are done
                    }
                    // get the respondent
                    pntRespondent = this.pntProject.GetRespondent(this.currentRespondentIndex);
                }

                DTSRespondent respondent = this.FillRespondent(pntRespondent);

                this.current = respondent;
                return true;
            }
            catch (Exception e)
            {
                // On any failure the project is closed and dropped, so the reader cannot be used
                // again without being rebuilt.
                this.pntProject.Close();
                this.pntProject = null;
                throw e;
            }
        }
        #endregion

        /// <summary>
        /// Numeric text is converted and padded to two digits, so "3" with a table entry 3→05
        /// returns "05"; text that does not parse is returned unchanged.
        /// </summary>
        private string ConvertPNTTimeZone(string _timeZone)
        {
            int intTimeZoneValue = -1;
            // check if we can convert it to a ineteger
            if (int.TryParse(_timeZone, out intTimeZoneValue))
            {
                intTimeZoneValue = ConvertPNTTimeZone(intTimeZoneValue);
                return intTimeZoneValue.ToString().PadLeft(2,'0');
            }
            else
            {
                return _timeZone;
            }
        }

        private int ConvertPNTTimeZone(int _timeZone)
        {
            return PNTCC3Improvements.ConvertPNTTimeZone(_timeZone);
        }

        private string ConvertPNTLANG(string _lang)
        {// device PNT to CC3
            // The result is cut to its first two characters; the null check here comes after
            // PNTCC3Improvements, which has already read the length of the result.
            string strNewLangCode = PNTCC3Improvements.ConvertPNTLanguageCode(_lang);
            if (strNewLangCode != null && strNewLangCode.Length >2)
            {
                strNewLangCode = strNewLangCode.Substring(0,2);
            }
            return strNewLangCode;
        }

        private int ConvertPNTLANG(int _langIndex)
        {
            return PNTCC3Improvements.ConvertPNTLanguageCodeByIndex(_langIndex);
        }

        private DTSRespondent FillRespondent(PNTRespondent _pntRespondent)
        {
            // System fields $I, $L, $N and resTimeZone are always set first; the $-rows of the map
            // write them again only when ImportAllFields is false.
            DTSImportationDataMapCollection map = this.config.ImportationDataMap;
            DTSRespondent newRespondent = new DTSRespondent();
            if (this.config.ImportAllFields)
            {
                // The record number is zero-padded to ten characters, so "123" becomes
                // "0000000123".
                newRespondent.SetValue("$Q", 1, 1, _pntRespondent.RecordNo.PadLeft(10, '0'), "");
            }

            newRespondent.SetValue("$I", 1, 1, _pntRespondent.AssignedInterviewer, "");
            newRespondent.SetValue("$L", 1, 1, ConvertPNTLANG(_pntRespondent.Language).ToString(), "");
            newRespondent.SetValue("$N", 1, 1, _pntRespondent.PhoneNo, "");
            newRespondent.SetValue(RESPONDENT_RESTIMEZONE, 1, 1, ConvertPNTTimeZone(_pntRespondent.TimeZone).ToString(), "");
            // - Convert the datamap to actual answers
            // - We treat here the 3 variable types: closed codes, opened codes, and numerics
            foreach (DTSImportationDataMap row in map)
            {
                // if the current map item is a question
                if (row.IsQuestion)
                {
                    // check if we have a pnt question for the current interviewerfield name
                    string answer;
                    int questionIndex = -1;
                    // Map rows whose field name is not a PNT question leave the lookup index at -1
                    // and add nothing.
                    pntProject.GetQuestionIndex(row.InterviewerFieldName, out questionIndex);
                    if (questionIndex != -1)
                    {
                        PNTQuestion pntQuestion = this.pntProject.GetQuestion(questionIndex);
                        // iterate thru the questios matrix (if any)
                        int matrixLength = pntQuestion.MatrixLength;
                        // Matrix items are read from 1 to MatrixLength inclusive, and each one
                        // becomes the second argument of SetValue.
                        for (int curMatrixItem = 1; curMatrixItem <= matrixLength; curMatrixItem++)
                        {
                            // get the answer, consider that some answers for closed codes, can span multiple lines, but well be
                            // delimited by a space, we deal with this at the DtsRespondent level
                            _pntRespondent.GetResponse(row.InterviewerFieldName, curMatrixItem, out answer);
                            if (answer == null)
                            {
                                answer = "";
                            }
                            else
                            {
                                // Surrounding whitespace is trimmed, so an answer that is blank or
                                // only spaces sets nothing.
                                answer = answer.Trim();
                            }
                            // if the respondent has an answer, set it to the dts respondent
                            if (!string.IsNullOrEmpty(answer))
                            {

                                // The TZONE and LANG fields are matched regardless of case and are
                                // written as a single converted value in answer slot 1.
                                if (row.InterviewerFieldName.ToUpper().Equals(TZONEQUESTIONCODE.ToUpper()))
                                {
                                    answer = ConvertPNTTimeZone(answer);

                                    newRespondent.SetValue(row.InterviewerFieldName, curMatrixItem, 1, answer, "");
                                }
                                else if (row.InterviewerFieldName.ToUpper().Equals(LANGQUESTIONCODE.ToUpper()))
                                {
                                    answer = ConvertPNTLANG(answer);
                                    if (answer != null && answer.Length > 2)
                                    {
                                        answer = answer.Substring(0, 2);
                                    }

                                    newRespondent.SetValue(row.InterviewerFieldName, curMatrixItem, 1, answer, "");
                                }
                                else
                                {

                                    string openEnd = "";

                                    if (pntQuestion.HasOpenEnd)
                                    {
                                        _pntRespondent.GetOpenEnd(row.InterviewerFieldName, curMatrixItem, out openEnd);
                                        if (openEnd == null)
                                        {
                                            openEnd = "";
                                        }
                                    }
                                    // Multi-answer responses are cut into fixed-width codes; the
                                    // open end goes only with the first answer, and slots left
                                    // null are skipped while answerCounter still advances, so
                                    // every code keeps its position.
                                    string[] answers = GetAnswers(pntQuestion.MaxAnswers, pntQuestion.CodeWidth, answer);
                                    int answerCounter = 1;

                                    foreach (string currentAnswer in answers)
                                    {
                                        if (currentAnswer != null)
                                        {
                                            if (answerCounter == 1)
                                            {
                                                if (pntQuestion.MaxAnswers == 1)
                                                {
                                                    newRespondent.SetValue(row.InterviewerFieldName, curMatrixItem, 1, currentAnswer, openEnd);
                                                }
                                                else
                                                {
                                                    newRespondent.SetValue(row.InterviewerFieldName, curMatrixItem, answerCounter, currentAnswer, openEnd);
                                                }
                                            }
                                            else
                                            {
                                                newRespondent.SetValue(row.InterviewerFieldName, curMatrixItem, answerCounter, currentAnswer, "");
                                            }
                                        }

                                        answerCounter += 1;
                                    }
                                }
                            }
                        }
                    }
                }

                // now for the case we are not using the data map that specifies the fields needed in the output 
                // for the case of Import all fields we are pretty safe and the code will be the same
                else if (!config.ImportAllFields && row.InterviewerFieldName == "$Q")
                {
                    newRespondent.SetValue("$Q", 1, 1, _pntRespondent.RecordNo.PadLeft(10, '0'), "");
                }

                else if (!config.ImportAllFields && row.InterviewerFieldName == "$I")
                {
                    newRespondent.SetValue("$I", 1, 1, _pntRespondent.AssignedInterviewer, "");
                }
                else if (!config.ImportAllFields && row.InterviewerFieldName == "$L")
                {
                    newRespondent.SetValue("$L", 1, 1, ConvertPNTLANG(_pntRespondent.Language).ToString(), "");
                }
                else if (!config.ImportAllFields && row.InterviewerFieldName == "$N")
                {
                    newRespondent.SetValue("$N", 1, 1, _pntRespondent.PhoneNo, "");
                }
            } // end foreach (DTSImportationDataMap row in map)

            // Result, call count, completion flag, priority, wave and time-slot fields are written
            // for every respondent, whatever the map holds.
            newRespondent.SetValue("resCodeResult", 1, 1, _pntRespondent.ResultCode, "");
            newRespondent.SetValue("resCallCount", 1, 1, _pntRespondent.CallCount.ToString(), "");
            newRespondent.SetValue("resCompleted", 1, 1, _pntRespondent.IsCompleted.ToString(), "");


            // Callback dates in or before 1900 are written as 1899-12-30 in sortable form,
            // "1899-12-30T00:00:00"; later dates are converted from the configured user time zone
            // to UTC.
            if (_pntRespondent.CallBackDate.Year <= 1900)
            {
                newRespondent.SetValue("resCallBackDate", 1, 1, new DateTime(1899, 12, 30).ToString("s"), "");
            }
            else
            {
                newRespondent.SetValue("resCallBackDate", 1, 1, InternationalService.Instance.UserDateTimeToUTCDateTime(_pntRespondent.CallBackDate, this.config.UserTimeZone).ToString("s"), "");
            }
            // The last call date is always converted to UTC, with no check on the year.
            newRespondent.SetValue("resLastCallDate", 1, 1, InternationalService.Instance.UserDateTimeToUTCDateTime(_pntRespondent.LastCallDate, this.config.UserTimeZone).ToString("s"), "");
            newRespondent.SetValue("resPriority", 1, 1, _pntRespondent.Priority.ToString(), "");
            newRespondent.SetValue("resWaveNo", 1, 1, _pntRespondent.CallWaveNo.ToString(), "");
            newRespondent.SetValue("resTimeSlot", 1, 1, _pntRespondent.TimeSlotIsActive.ToString(), "");

            // now handle the call history items if needed
            if (importCallHistory)
            {
                // Calls are 1-based up to CallCount; each call's details come from GetCallDetails.
                for (int curCallIndex = 1; curCallIndex <= _pntRespondent.CallCount; curCallIndex++)
                {
                    DateTime dtCallDate;
                    int iWaveNo;
                    string strTimeZoneStamp, strDialStatus, strDialMask, strInterviewer;
                    int iCallStatus, iCallElapsedTime;

                    string strApplicationName = "";
                    int iApplicationCode = -1;

                    string strAttempMode = "";
                    int iTransferCompleted = 0;

                    string strUserSID = "";

                    _pntRespondent.GetCallDetails(curCallIndex, out dtCallDate, out iWaveNo, out strTimeZoneStamp, out strDialStatus, out strDialMask, out strInterviewer, out iCallStatus, out iCallElapsedTime);

                    // convert to the user time zone
                    dtCallDate = InternationalService.Instance.UserDateTimeToUTCDateTime(dtCallDate, this.config.UserTimeZone);
                    // dtCallDate is now in UTC; the application, attempt mode, transfer and user
                    // SID arguments get the fixed defaults declared above, and the last argument
                    // is DateTime.MinValue.
                    newRespondent.AddCall(curCallIndex, dtCallDate, iWaveNo, strTimeZoneStamp, strDialStatus, strDialMask, strInterviewer, iCallStatus, iCallElapsedTime, strApplicationName, iApplicationCode, strAttempMode, iTransferCompleted,strUserSID,DateTime.MinValue);
                }
            }

            if (importRespondentNotes)
            {
                // An exception on any note stops note import for this respondent; notes already
                // added stay on it.
                try
                {
                    for (int curNoteIndex = 1; curNoteIndex <= _pntRespondent.NotesCount; curNoteIndex++)
                    {
                        PNTRespondentNote pntResNote = _pntRespondent.GetNote(curNoteIndex);
                        if (pntResNote != null)
                        {
                            DateTime dtNoteDate = DateTime.Now;
                            if (pntResNote.Date != null)
                            {
                                dtNoteDate = pntResNote.Date;
                            }
                            dtNoteDate = InternationalService.Instance.UserDateTimeToUTCDateTime(pntResNote.Date, this.config.UserTimeZone);
                            // Notes with no interviewer are attributed to "ADMIN"; each note is
                            // stored with the configured user id and the current time.
                            string interviewerName = "ADMIN";
                            if (pntResNote.Interviewer != null)
                            {
                                interviewerName = pntResNote.Interviewer;
                            }


                            newRespondent.AddNote(dtNoteDate, interviewerName, pntResNote.Question, pntResNote.Matrix, pntResNote.Text, 0, this.config.UserId, DateTime.Now);
                        }
                    }

                }
                catch (Exception)
                {
                    // not match for the note parameter, eat the exception
                }
            }
            return newRespondent;
        }

        /// <summary>
        /// Returns exactly _maxAnswers slots. A single-answer question gets the whole value in slot
        /// 0; otherwise the value is cut into _codeWidth pieces, and cutting stops at the first
        /// incomplete piece. Example: 3 answers of width 2 with "01052" gives ["01", "05", null],
        /// and the leftover "2" is dropped.
        /// </summary>
        private static string[] GetAnswers(int _maxAnswers, int _codeWidth, string _value)
        {
            string[] _answers = new string[_maxAnswers];

            if (_maxAnswers == 1)
            {
                _answers[0] = _value;
            }
            else
            {
                int currentCount = 0;
                for (int curCharPosition = 0; curCharPosition < (_codeWidth * _maxAnswers); curCharPosition += _codeWidth)
                {
                    if ((curCharPosition + _codeWidth) > _value.Length)
                    {
                        break;
                    }

                    _answers[currentCount] = _value.Substring(curCharPosition, _codeWidth);
                    currentCount += 1;
                }
            }
            return _answers;
        }
    }

}
