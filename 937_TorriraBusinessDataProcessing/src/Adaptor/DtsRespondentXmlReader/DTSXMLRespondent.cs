using Evsano.Data;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader
{
    /// <summary>
    /// Simple class to hold the attributes values of an xml node.
    /// </summary>
    public class DTSXMLAttribute
    {
        #region Fields (2) 

        string name;
        string value;

        #endregion Fields 

        public DTSXMLAttribute(string _name, string _value)
        {
            name = _name;
            value = _value;
        }
        #region Properties (2) 

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        #endregion Properties 
    }



    /// <summary>
    /// Simple class to hold the response dataline of a respondent.
    /// It represent the information of a mention in a matrix of a question.
    /// </summary>
    public class DTSXMLMention
    {
        #region Fields (3) 

        string name;
        string rpsContent;
        string rpsOpenEnd;

        #endregion Fields 

        /// <summary>
        /// Default empty constructor
        /// </summary>
        public DTSXMLMention() { }

        /// <summary>
        /// Constructor for Mention. Fill name, content and openend fields for the
        /// question, matrix, mention path.
        /// </summary>
        /// <param name="_name"></param>
        /// <param name="_rpsContent"></param>
        /// <param name="_rpsOpenEnd"></param>
        public DTSXMLMention(string _name, string _rpsContent, string _rpsOpenEnd)
        {
            name = _name;
            rpsContent = _rpsContent;
            rpsOpenEnd = _rpsOpenEnd;
        }

        #region Properties (3) 

        /// <summary>
        /// Name property.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Content of the mention.
        /// </summary>
        public string RpsContent
        {
            get { return rpsContent; }
            set { rpsContent = value; }
        }

        /// <summary>
        /// Open end value.
        /// </summary>
        public string RpsOpenEnd
        {
            get { return rpsOpenEnd; }
            set { rpsOpenEnd = value; }
        }

        #endregion Properties 
    }

    /// <summary>
    /// Represents a matrix in response of a respondent
    /// </summary>
    public class DTSXMLMatrix
    {
        #region Fields (2) 

        int index;
        Dictionary<int, DTSXMLMention> mentions = new Dictionary<int, DTSXMLMention>();

        #endregion Fields 

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="_index"></param>
        public DTSXMLMatrix(int _index)
        {
            index = _index;
        }

        #region Properties (2) 

        /// <summary>Index in  the matrix <para />
        /// (the plus 1's are due to pipe and subpipe sequence index beginning at 0 while response export xml beginning at 1.
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        public Dictionary<int, DTSXMLMention> Mentions
        {
            get { return mentions; }
        }

        #endregion Properties 
    }

    /// <summary>
    /// Simple class holding all the matrixes of a response for one question.
    /// </summary>
    public class DTSXMLQuestionResponse
    {
        #region Fields (2) 

        string questionLabel;
        Dictionary<int, DTSXMLMatrix> matrixs = new Dictionary<int, DTSXMLMatrix>();

        #endregion Fields 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_questionLabel"></param>
        public DTSXMLQuestionResponse(string _questionLabel)
        {
            questionLabel = _questionLabel;
        }

        #region Properties (2) 

        /// <summary>
        /// The question.
        /// </summary>
        public string QuestionLabel
        {
            get { return questionLabel; }
            set { questionLabel = value; }
        }
        public Dictionary<int, DTSXMLMatrix> Matrixs
        {
            get { return matrixs; }
        }

        #endregion Properties 
    }

    /// <summary>
    /// Represent a respondent extracted from an xml output response export.
    /// It holds all the attributes of that respondent and all the reponse
    /// he provided for the questions.
    /// </summary>
    public class DTSXMLRespondent
    {
        #region Fields (5) 

        /// <summary>
        /// Attribute and question keys are compared without regard to case, so "CaseId" and
        /// "caseid" are the same key.
        /// </summary>
        Dictionary<string, DTSXMLAttribute> attributes = new Dictionary<string, DTSXMLAttribute>(StringComparer.InvariantCultureIgnoreCase);
        Dictionary<string, DTSXMLQuestionResponse> questionResponses = new Dictionary<string, DTSXMLQuestionResponse>(StringComparer.InvariantCultureIgnoreCase);
        DTSRespondent baserespondent = new DTSRespondent();

        #endregion Fields 

        #region Properties (5) 

        /// <summary>
        /// Handle the calls made by the respondent.
        /// </summary>
        public int CallCount
        {
            get { return baserespondent.CallCount; }
        }

        /// <summary>
        /// Dictionarry of the respondent's attributes.
        /// </summary>
        public Dictionary<string, DTSXMLAttribute> Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        /// <summary>
        /// Dictionary of the respondent's response for a question.
        /// </summary>
        public Dictionary<string, DTSXMLQuestionResponse> QuestionResponses
        {
            get { return questionResponses; }
        }

        /// <summary>
        /// Acuity 4.0 Base respondent instance
        /// </summary>
        public DTSRespondent BaseRespondent
        {
            get { return baserespondent; }
        }

        #endregion Properties 

        #region Methods (3) 

        /// <summary>
        /// Add a response data line.
        /// </summary>
        /// <param name="_rpsquestion"></param>
        /// <param name="_rpsmatrix"></param>
        /// <param name="_rpsmention"></param>
        /// <param name="_rpscontent"></param>
        /// <param name="_rpsopened"></param>
        public void AddResponse(string _rpsquestion, int _rpsmatrix, int _rpsmention, string _rpscontent, string _rpsopened)
        {
            DTSXMLQuestionResponse questionResponse;
            // Responses are stored as question -> matrix -> mention. A repeated
            // question/matrix/mention triple keeps the first content; later duplicates are
            // ignored.
            if (this.QuestionResponses.ContainsKey(_rpsquestion))
            {
                questionResponse = this.QuestionResponses[_rpsquestion];
            }
            else
            {
                questionResponse = new DTSXMLQuestionResponse(_rpsquestion);
                this.questionResponses.Add(_rpsquestion, questionResponse);
            }

            DTSXMLMatrix matrix = null;
            if (questionResponse.Matrixs.ContainsKey(_rpsmatrix))
            {
                matrix = questionResponse.Matrixs[_rpsmatrix];
            }
            else
            {
                matrix = new DTSXMLMatrix(_rpsmatrix);
                questionResponse.Matrixs.Add(_rpsmatrix, matrix);
            }

            DTSXMLMention mention = null;
            if (matrix.Mentions.ContainsKey(_rpsmention))
            {
                mention = matrix.Mentions[_rpsmention];
            }
            else
            {
                // The mention is named after the question, not after its matrix or mention index.
                mention = new DTSXMLMention(_rpsquestion, _rpscontent, _rpsopened);
                matrix.Mentions.Add(_rpsmention, mention);
            }
        }

        /// <summary>
        /// Obtain a value for a call. Acting like a Respondent/Export/Historic reader
        /// but at a speicifc call index. (like a respondent being called 25 times and response export
        /// being executed while being transferred into the destination, always giving the last call value)
        /// </summary>
        /// <param name="_var"></param>
        /// <param name="_callIndex"></param>
        /// <param name="_dateFormat"></param>
        /// <returns></returns>
        public string GetValueForCall(DTSExportVariable _var, int _callIndex, string _dateFormat = null)
        {
            try
            {
                // Call values come from the suffixed per-call attributes, e.g. call 2 reads
                // hiscalldate2. A missing key throws and is swallowed, giving an empty string.
                if (_var is DTSExportVariableLastCallDate)
                {
                    DateTime getDate;
                    if (DateTime.TryParse(this.Attributes["hiscalldate" + _callIndex.ToString()].Value, out getDate))
                    {
                        if (string.IsNullOrWhiteSpace(_dateFormat))
                        {
                            return getDate.ToString("yyyyMMdd");
                        }
                        else
                        {
                            return getDate.ToString(_dateFormat);
                        }
                    }
                    return String.Empty;
                }

                if (_var is DTSExportVariableLastCallStartTime)
                {
                    DateTime getDate;
                    if (DateTime.TryParse(this.Attributes["hiscalldate" + _callIndex.ToString()].Value, out getDate))
                    {
                        return getDate.ToString("HH:mm:ss");
                    }
                    return String.Empty;
                }

                if (_var is DTSExportVariableLastCallWeekDay)
                {
                    DateTime getDate;
                    if (DateTime.TryParse(this.Attributes["hiscalldate" + _callIndex.ToString()].Value, out getDate))
                    {
                        // Weekday is 1-based from Sunday, e.g. Sunday gives 1 and Saturday gives
                        // 7.
                        return (((int)getDate.DayOfWeek) + 1).ToString();
                    }
                    return String.Empty;
                }

                if (_var is DTSExportVariableCallDurationInMinutes)
                {
                    double getDouble;
                    if (double.TryParse(this.Attributes["hiscallduration" + _callIndex.ToString()].Value, out getDouble))
                    {
                        // Seconds are rounded to whole minutes with banker's rounding, e.g. 90 s
                        // gives 2 and 150 s gives 2.
                        return Math.Round(getDouble / 60).ToString();
                    }
                    return String.Empty;
                }

                if (_var is DTSExportVariableCallCount)
                    return _callIndex.ToString();

                if (_var is DTSExportVariableCallDurationInSeconds)
                    return this.Attributes["hiscallduration" + _callIndex.ToString()].Value;

                if (_var is DTSExportVariableLastQuestionFilled)
                {
                    return this.Attributes["hisendquestion" + _callIndex.ToString()].Value;
                }

                if (_var is DTSExportVariableLastCallResult)
                {
                    return this.Attributes["hisresult" + _callIndex.ToString()].Value;
                }

                if (_var is DTSExportVariableOfflineUser)
                {
                    return this.Attributes["UserName" + _callIndex.ToString()].Value;
                }

                // Any other variable falls back to the respondent attribute of the same name, or
                // an empty string if there is none.
                if (this.Attributes.ContainsKey(_var.Name))
                    return this.Attributes[_var.Name].Value;
            }
            catch { }
            return String.Empty;
        }   // GetValueForCall()

        /// <summary>
        /// Gets a value. Like a Respondent/Export reader will provide.
        /// </summary>
        /// <param name="_var"></param>
        /// <returns></returns>
        public string GetValue(DTSExportVariable _var)
        {
            try
            {
                if (this.Attributes.ContainsKey(_var.Name))
                    return this.Attributes[_var.Name].Value;
            }
            catch { }

            return String.Empty;
        }   // GetValue()

        #endregion Methods 
    }
}
