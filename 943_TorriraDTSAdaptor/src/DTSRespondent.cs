using System;
using System.Collections.Generic;
using Torrira.Business.Questionnaire;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// Respondent.
    /// </summary>
    public class DTSRespondent
    {
        /// <summary>
        /// Respondent in memory: responses keyed by alias, matrix and mention, plus calls and notes
        /// in the order they were added.
        /// </summary>
        public string ResRespondent { get; set; }
        private readonly List<DTSRespondentCall> calls = new List<DTSRespondentCall>();

        private readonly Dictionary<DTSResponseKey, DTSResponse> responses =
            new Dictionary<DTSResponseKey, DTSResponse>();
        private readonly List<DTSRespondentNote> notes = new List<DTSRespondentNote>();
        List<DTSExportVariable> systemvariables = new List<DTSExportVariable>();

        /// <summary>
        /// Copies the system variables into systemvariables before clearing the temporary
        /// collection, so only the aliases survive for GetResponses(true).
        /// </summary>
        public DTSRespondent()
        {
            DTSExportVariables variables = new DTSExportVariables();
            variables.AddAllSystemInformationVariables();
            foreach (DTSExportVariable systemvariable in variables)
            {
                systemvariables.Add(systemvariable);
            }
            variables.Clear();
        }

        /// <summary>
        /// Obtient une valeur bool
        /// </summary>
        /// <param name="_questionAlias"></param>
        /// <param name="_defaultValue"></param>
        /// <returns></returns>
        public bool GetBoolValue(string _questionAlias, bool _defaultValue)
        {
            string value = GetValue(_questionAlias, "");
            // Maps "1" and "0" to "true" and "false" first, since Boolean.TryParse takes only the
            // words; any other text, such as "yes", falls back to the default.
            value = value == "1" || value == "0" ? value == "1" ? "true" : "false" : value;
            if (!Boolean.TryParse(value, out var b))
            {
                b = _defaultValue;
            }
            return b;
        }

        /// <summary>
        /// Obtient une valeur int
        /// </summary>
        /// <param name="_questionAlias"></param>
        /// <param name="_defaultValue"></param>
        /// <returns></returns>
        public int GetIntValue(string _questionAlias, int _defaultValue)
        {
            // A missing or null response reads as "", which fails to parse and returns the
            // default.
            if (!int.TryParse(GetValue(_questionAlias, ""), out var b))
            {
                b = _defaultValue;
            }
            return b;
        }


        /// <summary>
        /// obtients a value for the response.
        /// </summary>
        /// <param name="_questionAlias">The question identifier.</param>
        /// <param name="_defaultValue">The default value.</param>
        /// <returns></returns>
        public string GetValue(string _questionAlias, string _defaultValue = "")
        {
            // Matrix 1 and mention 1 are the defaults DTSResponse uses, so a plain SetValue(alias,
            // 1, 1, ...) is read back here.
            return GetValue(_questionAlias, 1, 1, _defaultValue);
        }

        /// <summary>
        /// obtients a value for the response.
        /// </summary>
        /// <param name="_questionAlias"></param>
        /// <param name="_matrixIndex"></param>
        /// <param name="_mentionIndex"></param>
        /// <param name="_defaultValue"></param>
        /// <returns></returns>
        public string GetValue(string _questionAlias, long _matrixIndex, int _mentionIndex, string _defaultValue = "")
        {
            // The key is built from the exact alias, so this lookup is case-sensitive, unlike
            // GetResponses(alias).
            DTSResponseKey key = GenerateKey(_questionAlias, _matrixIndex, _mentionIndex);
            if (responses.ContainsKey(key))
            {
                // A stored response whose content is null is treated like no response.
                if (responses[key].Content == null)
                {
                    return _defaultValue;
                }
                return responses[key].Content;
            }
            return _defaultValue;
        }

        /// <summary>
        /// Gets the responses.
        /// </summary>
        /// <param name="_questionAlias">The question alias.</param>
        /// <returns></returns>
        public List<DTSResponse> GetResponses(string _questionAlias)
        {
            List<DTSResponse> respons = new List<DTSResponse>();
            foreach (DTSResponse response in this.responses.Values)
            {
                // Compares against the alias parsed from the key, without regard to case,
                // returning every matrix and mention of that question.
                if (response.Key.QuestionAlias.Equals(_questionAlias, StringComparison.InvariantCultureIgnoreCase))
                {
                    respons.Add(response);
                }
            }
            return respons;
        }
        /// <summary>
        /// Returns the live dictionary, so changes made by the caller alter this respondent.
        /// </summary>
        public Dictionary<DTSResponseKey, DTSResponse> GetResponses()
        {
            return responses;
        }

        /// <summary>
        /// Sets the response value
        /// </summary>
        /// <param name="_questionAlias"></param>
        /// <param name="_matrixIndex"></param>
        /// <param name="_mentionIndex"></param>
        /// <param name="_content"></param>
        /// <param name="_openend"></param>
        public void SetValue(string _questionAlias, long _matrixIndex, int _mentionIndex,
            string _content, string _openend = "")
        {
            // A repeated key overwrites the existing response, so each alias, matrix and mention
            // holds one value.
            DTSResponseKey key = GenerateKey(_questionAlias, _matrixIndex, _mentionIndex);
            DTSResponse response;
            if (!responses.ContainsKey(key))
            {
                response = new DTSResponse(_questionAlias, _matrixIndex, _mentionIndex);
                responses.Add(key, response);
            }
            else
            {
                response = responses[key];
            }

            response.Content = _content;
            // Openend is also overwritten, becoming "" when left out.
            response.Openend = _openend;
        }

        /// <summary>
        /// Generates the key.
        /// </summary>
        /// <param name="_questionAlias">The question alias.</param>
        /// <param name="_matrixIndex">Index of the matrix.</param>
        /// <param name="_mentionIndex">Index of the mention.</param>
        /// <returns></returns>
        static DTSResponseKey GenerateKey(string _questionAlias, long _matrixIndex, int _mentionIndex)
        {
            DTSResponse response = new DTSResponse(_questionAlias, _matrixIndex, _mentionIndex, "", "");
            return response.Key;
        }

        /// <summary>
        /// Adds the note.
        /// </summary>
        /// <param name="_noteDateTime">The note date time.</param>
        /// <param name="_noteInterv">The note interv.</param>
        /// <param name="_noteQuestion">The note question.</param>
        /// <param name="_noteMatrix">The note matrix.</param>
        /// <param name="_noteNote">The note note.</param>
        /// <param name="_noteCollectMode">The note collect mode.</param>
        /// <param name="_noteModifiedBy">The note modified by.</param>
        /// <param name="_noteModified">The note modified.</param>
        public void AddNote(DateTime _noteDateTime, string _noteInterv, string _noteQuestion,
            int _noteMatrix, string _noteNote, int _noteCollectMode, int _noteModifiedBy, DateTime _noteModified)
        {
            this.notes.Add(new DTSRespondentNote(_noteDateTime, _noteInterv, _noteQuestion,
                _noteMatrix, _noteNote, _noteCollectMode, _noteModifiedBy, _noteModified));
        }

        /// <summary>
        /// The responses count.
        /// </summary>
        public int ResponsesCount
        {
            get
            {
                return responses.Count;
            }
        }

        /// <summary>
        /// The notes count.
        /// </summary>
        public int NotesCount
        {
            get
            {
                return this.notes.Count;
            }
        }



        /// <summary>
        /// Gets the responses.
        /// </summary>
        /// <param name="_excludePureSystemVariables">if set to <c>true</c> [_exclude pure system variables].</param>
        /// <returns></returns>
        public List<DTSResponse> GetResponses(bool _excludePureSystemVariables)
        {
            List<DTSResponse> respons = new List<DTSResponse>();
            foreach (var response in this.responses.Values)
            {
                if (_excludePureSystemVariables)
                {
                    var add = false;
                    foreach (var systemvariable in systemvariables)
                    {
                        // A response is kept only when no system variable alias equals its alias,
                        // ignoring case; for example "$I" or "resCallCount" is dropped.
                        if (systemvariable.Alias.Equals(response.QuestionAlias, StringComparison.InvariantCultureIgnoreCase))
                        {
                            add = true;
                            break;
                        }
                    }
                    if (!add)
                    {
                        respons.Add(response);
                    }
                }
                else
                {
                    respons.Add(response);
                }
            }

            return respons;

        }

        /// <summary>
        /// Gets the notes.
        /// </summary>
        /// <returns></returns>
        public List<DTSRespondentNote> GetNotes()
        {
            return notes;
        }

        /// <summary>
        /// Adds the call.
        /// </summary>
        /// <param name="_no">The call number.</param>
        /// <param name="_callDateTime">The call date time.</param>
        /// <param name="_callDuration">The call duration.</param>
        /// <param name="_callInterviewer">The call interviewer.</param>
        /// <param name="_callResult">The call result.</param>
        /// <param name="_callStartQ">The call start question.</param>
        /// <param name="_callEndQ">The call end question.</param>
        /// <param name="_callPauseTime">The call pause time.</param>
        /// <param name="_callWaitTime">The call wait time.</param>
        /// <param name="_hisPhone">The his phone.</param>
        /// <param name="_dialingMode">The dialing mode.</param>
        /// <param name="_notes">The notes.</param>
        /// <param name="_hisTimeSlot">The time slot.</param>
        /// <param name="_hisCaseResult">The case result.</param>
        /// <param name="_nextCallBack">Next call back time.</param>
        public void AddCall(int _no, DateTime _callDateTime, int _callDuration,
        string _callInterviewer, string _callResult, string _callStartQ, string _callEndQ, int _callPauseTime, int _callWaitTime,
        string _hisPhone, int _dialingMode, string _notes, int _hisTimeSlot, string _hisCaseResult, DateTime _nextCallBack)
        {
            // This overload always stores collect mode 0.
            calls.Add(new DTSRespondentCall(_no, _callDateTime,
            _callDuration, _callInterviewer, _callResult, _callStartQ, _callEndQ, _callPauseTime, _callWaitTime, 0,
            _hisPhone, _dialingMode, _notes, _hisTimeSlot, _hisCaseResult, _nextCallBack));
        }

        public void AddCall(int _no, DateTime _callDateTime, int _callDuration,
        string _callInterviewer, string _callResult, string _callStartQ, string _callEndQ, int _callPauseTime, int _callWaitTime,
        int _collectMode, string _hisPhone, int _dialingMode, string _notes, int _hisTimeSlot, string _hisCaseResult, DateTime _nextCallBack)
        {
            calls.Add(new DTSRespondentCall(_no, _callDateTime,
            _callDuration, _callInterviewer, _callResult, _callStartQ, _callEndQ, _callPauseTime, _callWaitTime, _collectMode,
            _hisPhone, _dialingMode, _notes, _hisTimeSlot, _hisCaseResult, _nextCallBack));
        }

        public int CallCount
        {
            get { return calls.Count; }
        }

        /// <summary>
        /// Returns null instead of throwing when the index is out of range.
        /// </summary>
        public DTSRespondentCall GetCall(int _index)
        {
            if (_index < 0 || _index >= calls.Count)
            {
                return null;
            }

            return calls[_index];
        }

    }
}
