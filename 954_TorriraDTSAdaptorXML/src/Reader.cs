/*
 * Streams respondents one at a time out of an XML export. Each Read call advances an XmlTextReader
 * to the next Respondent element and builds a DTSRespondent from its attributes and the Response
 * nodes that follow it, then exposes it as the current record with a byte-based progress figure. A
 * Project element sets the time zone used to convert callback and last-call times to UTC for every
 * respondent read after it. The configured data map decides which system attributes and questions
 * are copied. Parsing stops on the next Respondent start tag, so the following call resumes there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Torrira.DTS.Configuration;
using Torrira.Service;

namespace Torrira.DTS.Adaptor.XML
{
    public class Reader : DTSRespondentReader
    {
        #region Fields

        /// <summary>
        /// Import settings that supply the data map and receive the project time zone; cleared by
        /// Close.
        /// </summary>
        protected DTSBaseImportTaskConfiguration config;

        protected StreamReader xmlFile;

        protected XmlTextReader xmlReader;

        /// <summary>
        /// Byte length captured when the file is first opened; a value of zero makes every Read
        /// return false.
        /// </summary>
        protected double fileLength;

        protected bool importCallHistory;

        private const string projectXMLElement = "Project";

        private const string extractionUserTimeZoneAtttribute = "extractionUserTimeZone";

        protected const string responseElement = "Response";

        protected const string respondentElement = "Respondent";

        protected const string historicElement = "Historic";

        protected const string noteElement = "Note";

        /// <summary>
        /// Attribute names read from each Response element: question alias, answer content, mention
        /// index, open-end marker and matrix row.
        /// </summary>
        private const string RESPONSEQUESTION_ATTRIBUTE = "rpsquestion";

        private const string RESPONSECONTENT_ATTRIBUTE = "rpscontent";

        private const string RESPONSEMENTION_ATTRIBUTE = "rpsmention";

        private const string RESPONSEOPENEND_ATTRIBUTE = "rpsopened";

        private const string RESPONSEMATRIX_ATTRIBUTE = "rpsmatrix";

        /// <summary>
        /// Offset taken from the Project element's extractionUserTimeZone attribute, or 0 when that
        /// attribute is absent; it stays in effect for later respondents until another Project
        /// element is read.
        /// </summary>
        protected int userTimeZone;

        private const string NOTEDATETIME_ATTRIBUTE = "notdatetime";

        private const string NOTEINTERV_ATTRIBUTE = "notinterv";

        private const string NOTEQUESTION_ATTRIBUTE = "notquestion";

        private const string NOTEMODIFIED_ATTRIBUTE = "modified";

        /// <summary>
        /// The respondent field is written as resLastCallDate, while the XML attribute is spelled
        /// ResLastCallDate, so the two names are kept as separate constants.
        /// </summary>
        private const string _lastCallDateField = "resLastCallDate";

        private const string _lastCallDateXMLAttribute = "ResLastCallDate";

        private const string _lastCallStartTimeAttribute = "LastCallStartTime";

        /// <summary>
        /// Lazily built lookup of interviewer field names from the data map; it is null until the
        /// first mapped-response check and is reset by Close.
        /// </summary>
        private Dictionary<string, bool> mappedQuestionList;

        #endregion

        #region Constructors and Destructors
        #region Contructors ------------------------------------------------------------------------

        /// <summary>
        /// Initializes an instance of class Reader
        /// </summary>
        public Reader()
        {
        }

        /// <summary>
        /// Initializes an instance of class Reader
        /// </summary>
        /// <param name="_sourceFileName">Source file</param>
        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            this.SourceName = _sourceFileName;
            this.config = _config;
            // Read from the ImportCallHistory parameter, with true passed as the default.
            this.importCallHistory = config.GetBoolParameter("ImportCallHistory", true);
        }

        #endregion Contructors

        #endregion

        #region Methods
        #region Read Methods -----------------------------------------------------------------------

        /// <summary>
        /// Reads the file
        /// </summary>
        /// <returns>true if success</returns>
        public override bool Read()
        {
            // The file is opened on the first call only; later calls continue from wherever the
            // previous FillRespondent left the reader.
            if (this.xmlFile == null)
            {
                this.xmlFile = new StreamReader(this.SourceName);
                this.xmlReader = new XmlTextReader(this.xmlFile);
                // A null resolver stops the reader from fetching external resources, such as DTDs,
                // that the document references.
                this.xmlReader.XmlResolver = null;
                this.fileLength = this.xmlFile.BaseStream.Length;
                this.current = null;
            }

            // An empty file ends reading at once without any parsing.
            if (this.fileLength <= 0)
            {
                this.current = null;
                return false;
            }

            // read file
            DTSRespondent _respondent = FillRespondent();

            // The position comes from the underlying stream, which StreamReader fills in buffered
            // blocks, so the percentage can run ahead of the parsed node; for example, position
            // 4096 of 16384 bytes gives 25.
            double _length = this.xmlFile.BaseStream.Length;
            double _position = this.xmlFile.BaseStream.Position;
            this.progress = _position / _length * 100.00;

            // A null result means the document ended with no further Respondent element, so
            // current is cleared and reading stops.
            if (_respondent == null)
            {
                this.current = null;
                return false;
            }
            this.current = _respondent;
            return true;
        }

        /// <summary>
        /// Closes the file
        /// </summary>
        public override void Close()
        {
            // The XML reader is closed before the stream it reads from; then the configuration and
            // the question mapping cache are released.
            if (this.xmlReader != null)
            {
                this.xmlReader.Close();
            }

            if (this.xmlFile != null)
            {
                this.xmlFile.Close();
            }
            this.config = null;
            if(this.mappedQuestionList!=null)
            {
                this.mappedQuestionList.Clear();
            }
            this.mappedQuestionList = null;
        }

        /// <summary>
        /// Fills respondent data
        /// </summary>
        /// <returns>the respondent read, or null</returns>
        public DTSRespondent FillRespondent()
        {
            DTSImportationDataMapCollection _datamap = config.ImportationDataMap;
            DTSRespondent _respondent = null;
            bool _isRespondent = true;            
            // Walks nodes until a respondent has been collected and the reader stands on the next
            // Respondent start tag, or until the document ends; the result is null only when no
            // Respondent element remained.
            while (_isRespondent)
            {
                // End tags are skipped so that the name checks below see only start and other
                // nodes; otherwise an end tag named Project or Respondent would be treated as a
                // new one.
                if (this.xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    _isRespondent = this.xmlReader.Read();
                    continue;
                }

                if (this.xmlReader.Name.Equals(projectXMLElement))
                {
                    string _userXmlProjectCheck = this.xmlReader.GetAttribute(extractionUserTimeZoneAtttribute);
                    if (!string.IsNullOrEmpty(_userXmlProjectCheck))
                    {
                        // int.Parse throws on a non-numeric value, which stops this read; the
                        // parsed offset is also copied into config.UserTimeZone.
                        this.userTimeZone = int.Parse(_userXmlProjectCheck);
                    }
                    else
                    {
                        this.userTimeZone = 0;
                    }
                    config.UserTimeZone = this.userTimeZone;
                }
                else if (this.xmlReader.Name == respondentElement)
                {
                    // reads respondent data
                    _respondent = new DTSRespondent();
                    // Fixed system fields are copied from respondent attributes, always at row 1
                    // and mention 1; several attribute names differ in case from the field names,
                    // and a missing attribute passes null.
                    _respondent.SetValue("resCompleted", 1, 1, this.xmlReader.GetAttribute("ResCompleted"), "");
                    _respondent.SetValue("resCallCount", 1, 1, this.xmlReader.GetAttribute("resCallCount"), "");
                    _respondent.SetValue("resWaveNo", 1, 1, this.xmlReader.GetAttribute("resWaveNo"), "");
                    _respondent.SetValue("resCodeResult", 1, 1, this.xmlReader.GetAttribute("resCodeResult"), "");
                    _respondent.SetValue("resTimeZone", 1, 1, this.xmlReader.GetAttribute("ResTimeZone"), "");
                    _respondent.SetValue("IntLevel", 1, 1, this.xmlReader.GetAttribute("IntLevel"), "");
                    _respondent.SetValue("resPriority", 1, 1, this.xmlReader.GetAttribute("ResPriority"), "");
                    _respondent.SetValue("resTimeSlot", 1, 1, this.xmlReader.GetAttribute("ResTimeSlot"), "");
                    _respondent.SetValue("RestrictionOverride", 1, 1, this.xmlReader.GetAttribute("RestrictionOverride"), "");
                    _respondent.SetValue("ResLastCompQuest", 1, 1, this.xmlReader.GetAttribute("resLastCompQuest"), "");
                    _respondent.SetValue("CyclePhoneNumber", 1, 1, this.xmlReader.GetAttribute("CyclePhoneNumber"), "");
                    _respondent.SetValue("ManualDialing", 1, 1, this.xmlReader.GetAttribute("ManualDialing"), "");         
                    string _callbackDate;
                    _callbackDate = this.xmlReader.GetAttribute("ResCallbackDate");
                    if (_callbackDate != null && _callbackDate != string.Empty)
                    {
                        // The callback date is parsed with the current culture, shifted from the
                        // project user time zone to UTC, and stored in the sortable
                        // yyyy-MM-ddTHH:mm:ss form.
                        DateTime _dt = DateTime.Parse(_callbackDate);
                        DateTime _convertedDateTime = InternationalService.Instance.UserDateTimeToUTCDateTime(_dt, this.userTimeZone);
                        _respondent.SetValue("resCallBackDate", 1, 1, _convertedDateTime.ToString("s"), "");
                    }                    
                    string _responseLastCallDateTime;
                    _responseLastCallDateTime = this.xmlReader.GetAttribute(_lastCallDateXMLAttribute);
                    if (_responseLastCallDateTime != null && _responseLastCallDateTime != string.Empty)
                    {
                        // The last call date must be at least eight characters in yyyyMMdd order;
                        // it is split 4/2/2 and rejoined with hyphens, and a shorter value throws
                        // from Substring.
                        string _year = _responseLastCallDateTime.Substring(0, 4);
                        string _month = _responseLastCallDateTime.Substring(4, 2);
                        string _day = _responseLastCallDateTime.Substring(6, 2);

                        string d = string.Format("{0}-{1}-{2}", _year, _month, _day);
                        string _startTime = this.xmlReader.GetAttribute(_lastCallStartTimeAttribute);
                        // The start time is appended after a space; if that attribute is missing,
                        // the string holds only the date and trailing spaces, which parses as
                        // midnight of that day.
                        DateTime _dt = DateTime.Parse(string.Format("{0} {1} ", d, _startTime));
                        DateTime _convertedDateTime = InternationalService.Instance.UserDateTimeToUTCDateTime(_dt, this.userTimeZone);
                        _respondent.SetValue(_lastCallDateField, 1, 1, _convertedDateTime.ToString("s"), "");
                    }
                    else
                    {
                        // A missing last call date still writes an empty value, so the field is
                        // always present on the respondent.
                        _respondent.SetValue(_lastCallDateField, 1, 1, string.Empty, "");
                    }

                    foreach (DTSImportationDataMap _map in _datamap)
                    {
                        // Four special interviewer names have their source attribute overwritten
                        // here, on the shared map objects, before the lookup; for example, $N
                        // always reads the ResPhone attribute.
                        if (_map.InterviewerFieldName.Equals("$Q"))
                        {
                            _map.SourceFieldName = "resRespondent";
                        }
                        if (_map.InterviewerFieldName.Equals("$N"))
                        {
                            _map.SourceFieldName = "ResPhone";
                        }
                        if (_map.InterviewerFieldName.Equals("$IN"))
                        {
                            _map.SourceFieldName = "ResIntervCallName";
                        }
                        if (_map.InterviewerFieldName.Equals("$G"))
                        {
                            _map.SourceFieldName = "DialingMode";
                        }
                        // MoveToAttribute returns false for an absent attribute, so unmatched
                        // system fields are left unset; when it succeeds, the reader sits on that
                        // attribute and Value holds its text.
                        if (_map.IsSystemInformation && this.xmlReader.MoveToAttribute(_map.SourceFieldName))
                        {
                            _respondent.SetValue(_map.InterviewerFieldName, 1, 1, this.xmlReader.Value, "");
                        }
                    }

                    // Child nodes are consumed until the next Respondent start tag; Response,
                    // Historic and Note nodes are dispatched as they appear.
                    while (this.xmlReader.Read())
                    {
                        if (this.xmlReader.Name == responseElement)
                        {
                            // read responses
                            foreach (DTSImportationDataMap _map in _datamap)
                            {
                                if (_map.IsQuestion)
                                {
                                    // get question from question list
                                    string _questionAlias = this.xmlReader.GetAttribute(RESPONSEQUESTION_ATTRIBUTE);
                                    // Only map entries whose interviewer name equals the
                                    // rpsquestion alias receive this answer.
                                    if (_questionAlias != null && _questionAlias == _map.InterviewerFieldName)
                                    {                                    
                                        long _row = 1;
                                        if (this.xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE) != null)
                                        {
                                            // An rpsmatrix that is present but non-numeric makes
                                            // TryParse set the row to 0, not 1; the mention below
                                            // behaves the same way.
                                            long.TryParse(this.xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE), out _row);
                                        }
                                        int _mention = 1;
                                        if (this.xmlReader.GetAttribute(RESPONSEMENTION_ATTRIBUTE) != null)
                                        {
                                            int.TryParse(this.xmlReader.GetAttribute(RESPONSEMENTION_ATTRIBUTE), out _mention);
                                        }
                                        string _content = null;
                                        string _openendContent = null;
                                        string _questionContent = this.xmlReader.GetAttribute(RESPONSECONTENT_ATTRIBUTE);
                                        if (_questionContent != null)
                                        {
                                            _content = _questionContent;
                                        }
                                        if (this.xmlReader.GetAttribute(RESPONSEOPENEND_ATTRIBUTE) != null)
                                        {
                                            _openendContent = _questionContent;
                                        }

                                        // Nothing is written unless rpscontent is present, since
                                        // both values are taken from that attribute.
                                        if (_content != null || _openendContent != null)
                                        {
                                            _respondent.SetValue(_map.InterviewerFieldName, _row, _mention, _content, _openendContent);
                                        }
                                    }
                                }
                            }

                            // Each Response is also passed to the overridable handler, which does
                            // its own parsing and applies the IsMapped filter.
                            FillRespondentResponses(_respondent);
                        }
                        else if (this.xmlReader.Name.Equals(historicElement))
                        {
                            // read call history
                            FillRespondentWithCallHistory(_respondent, this.userTimeZone);
                        }
                        else if (this.xmlReader.Name.Equals(noteElement))
                        {
                            // read notes
                            FillRespondentWithNotes(_respondent, this.userTimeZone);
                        }

                        // Stopping on the next Respondent start tag leaves the reader there, so
                        // the check below ends this call without reading past it, and the next
                        // Read begins that respondent.
                        if (this.xmlReader.Name == respondentElement && this.xmlReader.NodeType == XmlNodeType.Element)
                        {
                            break;
                        }
                    }
                    if (this.xmlReader.Name == respondentElement && this.xmlReader.NodeType == XmlNodeType.Element)
                    {
                        _isRespondent = false;
                        break;
                    }
                }
                // Reached after a Project element or after the document ends inside a respondent;
                // a false result ends the loop and returns whatever was collected.
                _isRespondent = this.xmlReader.Read();
            }

            return _respondent;
        }

        /// <summary>
        /// Hook for Historic elements; it is empty here, so call history adds nothing unless a
        /// derived reader overrides it.
        /// </summary>
        public virtual void FillRespondentWithCallHistory(DTSRespondent _respondent, int _userTimeZone)
        {
        }

        /// <summary>
        /// Hook for Note elements; it is empty here, so notes add nothing unless a derived reader
        /// overrides it.
        /// </summary>
        public virtual void FillRespondentWithNotes(DTSRespondent _respondent, int _userTimeZone)
        {
        }

        /// <summary>
        /// Writes one Response element's answer when its question alias is mapped. rpsmatrix and
        /// rpsmention default to 1 when absent or non-numeric; for example, rpsmention="2" with no
        /// rpsmatrix gives row 1, mention 2. The rpsopened value is passed as the open-end text.
        /// </summary>
        public virtual void FillRespondentResponses(DTSRespondent _respondent)
        {            
            if (this.xmlReader.Name.Equals(responseElement))
            {                
                string _questionAlias = this.xmlReader.GetAttribute(RESPONSEQUESTION_ATTRIBUTE);
                string _matrixString = this.xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE);
                string _mentionString = this.xmlReader.GetAttribute(RESPONSEMENTION_ATTRIBUTE);
                string _content = this.xmlReader.GetAttribute(RESPONSECONTENT_ATTRIBUTE);
                string _openEnd = this.xmlReader.GetAttribute(RESPONSEOPENEND_ATTRIBUTE);                
                long _row;
                if (!long.TryParse(_matrixString, out _row))
                {
                    _row = 1;
                }
                int _mention;
                if (!int.TryParse(_mentionString, out _mention))
                {
                    _mention = 1;
                }
                if (IsMapped(_questionAlias))
                {
                    _respondent.SetValue(_questionAlias, _row, _mention, _content, _openEnd);
                }                
            }
        }

        private bool IsMapped(string _questionAlias)
        {
            // With an empty data map every question alias is accepted, and the cache is never
            // built.
            if (config.ImportationDataMap.Count == 0)
            {
                return true;
            }
            AssertFieldMapping();
            return this.mappedQuestionList.ContainsKey(_questionAlias);
        }

        private void AssertFieldMapping()
        {
            if (this.mappedQuestionList != null)
            {
                return;
            }
            else
            {
                // The cache is built once from every map entry, system ones included, and a
                // duplicate interviewer name is added only once; later changes to the data map are
                // not seen until Close resets the cache.
                this.mappedQuestionList = new Dictionary<string, bool>();
                foreach (DTSImportationDataMap _map in config.ImportationDataMap)
                {
                    if (!this.mappedQuestionList.ContainsKey(_map.InterviewerFieldName))
                    {
                        this.mappedQuestionList.Add(_map.InterviewerFieldName, true);
                    }
                }
            }
        }

        #endregion
        #endregion
    }
}
