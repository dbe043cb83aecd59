/*
 * Holds one call of a respondent's history and the responses recorded during it. The call's
 * attributes are filled once by the constructor. The responses form a three-level tree of question
 * alias, matrix index and mention index. AddResponse builds any missing level on demand, and
 * DTSXMLReader calls it for each Response element inside a non-empty Historic element. A note on a
 * respondent is kept apart, as a plain set of values with no link to any call.
 */
using System;
using System.Collections.Generic;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// One call of a respondent's history, with the responses given during that call.
    /// </summary>
    public class DTSRespondentCall
    {
        /// <summary>
        /// Keys compare case-sensitively with the default string comparer. QuestionResponses hands
        /// out this same instance, so changes made through it show here.
        /// </summary>
        private readonly Dictionary<string, DTSXMLQuestionResponse> questionResponses = new Dictionary<string, DTSXMLQuestionResponse>();

        /// <summary>
        /// Copies every argument into its property without checks, so any string may be null.
        /// </summary>
        public DTSRespondentCall(int _no, DateTime _callDateTime, int _callDuration, string _callInterviewer, string _callResult,
            string _callStartQ, string _callEndQ, int _callPauseTime, int _callWaitTime, int _collectMode, string _phone,
            int _dialingMode, string _notes, int _hisTimeSlot, string _hisCaseResult, DateTime _nextCallBack)
        {
            No = _no;
            CallDateTime = _callDateTime;
            CallDuration = _callDuration;
            CallInterviewer = _callInterviewer;
            CallResult = _callResult;
            CallStartQ = _callStartQ;
            CallEndQ = _callEndQ;
            CallPauseTime = _callPauseTime;
            CallWaitTime = _callWaitTime;
            CollectMode = _collectMode;
            Phone = _phone;
            DialingMode = _dialingMode;
            Notes = _notes;
            HisTimeSlot = _hisTimeSlot;
            HisCaseResult = _hisCaseResult;
            NextCallBack = _nextCallBack;
        }

        public int No { get; set; }
        public DateTime CallDateTime { get; set; }
        public int CallDuration { get; set; }
        public string CallInterviewer { get; set; }
        public string CallResult { get; set; }
        public string CallStartQ { get; set; }
        public string CallEndQ { get; set; }
        public int CallPauseTime { get; set; }
        public int CallWaitTime { get; set; }
        public int CollectMode { get; set; }
        public string Phone { get; set; }
        public int DialingMode { get; set; }
        public string Notes { get; set; }
        public int HisTimeSlot { get; set; }
        public string HisCaseResult { get; set; }
        public DateTime NextCallBack { get; set; }

        /// <summary>
        /// Responses given during this call, keyed by question alias.
        /// </summary>
        public Dictionary<string, DTSXMLQuestionResponse> QuestionResponses
        {
            get { return questionResponses; }
        }

        /// <summary>
        /// Adds a response of this call; a repeated question/matrix/mention keeps the first one.
        /// </summary>
        public void AddResponse(string _question, long _matrix, int _mention, string _content, string _openEnd)
        {
            DTSXMLQuestionResponse response;
            // Each level is looked up first and created only when absent, so repeated calls for
            // one question share one response and, for one matrix index, one matrix.
            if (!questionResponses.TryGetValue(_question, out response))
            {
                response = new DTSXMLQuestionResponse(_question);
                questionResponses.Add(_question, response);
            }
            DTSXMLMatrix matrix;
            if (!response.Matrixs.TryGetValue(_matrix, out matrix))
            {
                matrix = new DTSXMLMatrix(_matrix);
                response.Matrixs.Add(_matrix, matrix);
            }
            // A repeated mention is dropped. AddResponse("Q1", 1, 1, "3", "") followed by ("Q1",
            // 1, 2, "5", "") gives two mentions under matrix 1. A third call with mention 1 and
            // content "7" leaves "3" in place.
            if (!matrix.Mentions.ContainsKey(_mention))
            {
                // The mention stores the question alias as its Name.
                matrix.Mentions.Add(_mention, new DTSXMLMention(_question, _content, _openEnd));
            }
        }
    }

    /// <summary>
    /// A note written on a respondent.
    /// </summary>
    public class DTSRespondentNote
    {
        /// <summary>
        /// Copies every argument into its property without any check or conversion.
        /// </summary>
        public DTSRespondentNote(DateTime _noteDateTime, string _noteInterv, string _noteQuestion, int _noteMatrix,
            string _noteNote, int _noteCollectMode, int _noteModifiedBy, DateTime _noteModified)
        {
            NoteDateTime = _noteDateTime;
            NoteInterv = _noteInterv;
            NoteQuestion = _noteQuestion;
            NoteMatrix = _noteMatrix;
            NoteNote = _noteNote;
            NoteCollectMode = _noteCollectMode;
            NoteModifiedBy = _noteModifiedBy;
            NoteModified = _noteModified;
        }

        public DateTime NoteDateTime { get; set; }
        public string NoteInterv { get; set; }
        public string NoteQuestion { get; set; }
        public int NoteMatrix { get; set; }
        public string NoteNote { get; set; }
        public int NoteCollectMode { get; set; }
        public int NoteModifiedBy { get; set; }
        public DateTime NoteModified { get; set; }
    }
}
