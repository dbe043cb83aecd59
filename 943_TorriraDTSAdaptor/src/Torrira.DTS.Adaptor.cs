namespace Torrira.DTS.Adaptor
{
    using System;
    using System.Data;
    using System.IO;
    using System.Xml;
    using System.Xml.Xsl;
    using System.Xml.XPath;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using Torrira.Common;
    using Torrira.Common.Logging;
    using Torrira.DTS.Adaptor.DtsRespondentXmlReader.Extensions;
    using Torrira.DTS.Adaptor.DtsRespondentXmlReader;

    /// <summary>
    /// Enumeration of readers for Dts files to import
    /// </summary>
    [Flags]
    public enum DtsTypes
    {
        /// <summary>
        /// Convert Dts using the Csv reader
        /// </summary>
        Csv = 1,
        /// <summary>
        /// Convert Dts using the CsvEx reader
        /// </summary>
        CsvEx = 2,
        /// <summary>
        /// Convert Dts using the XML reader
        /// </summary>
        Xml = 3,
        /// <summary>
        /// Convert Dts using the SAV reader
        /// </summary>
        Sav = 4,
        /// <summary>
        /// Convert Dts using the TXT reader
        /// </summary>
        Txt = 5,
        /// <summary>
        /// Convert Dts using the interviewers database
        /// </summary>
        InterviewerSql = 6,
        /// <summary>
        /// DTS SPC override
        /// </summary>
        Pnt = 7,
        /// <summary>
        /// DTS SPSS override
        /// </summary>
        CommandCenter = 8,
        /// <summary>
        /// DTS from Access databases
        /// </summary>
        Access = 9,
        RespondentGenerator = 10,
        /// <summary>
        /// DTS using open-dend responses
        /// </summary>
        OpendendCsv = 11,
        MarketSight = 13,
        Seq = 12
    }
    
    /// <summary>
    /// <para>Enumeration of possibles options in the case of duplicate record Numbers (Ids) detection during an importation</para>
    /// <para>
    /// <see cref="DuplicateRecordNumbersOptions.Ignore"/>: duplicate Id will not be imported
    /// </para>
    /// <para>
    /// <see cref="DuplicateRecordNumbersOptions.Update"/>: duplicate Id will replace old data with same id
    /// </para>
    /// <para>
    /// <see cref="DuplicateRecordNumbersOptions.Abort"/>: the importation will be aborted
    /// </para>    
    /// </summary>
    [Flags]
    public enum DuplicateRecordNumbersOptions
    {
        /// <summary>
        /// Duplicate Ids will not be imported
        /// </summary>
        Ignore = 0,
        /// <summary>
        /// Duplicate Ids will replace old data with same id
        /// </summary>
        Update = 1,
        /// <summary>
        /// Importation will be aborted
        /// </summary>
        Abort = 2,
        // Names the interviewer project import (947) gives them.
        IgnoreAndUpdateDuplicateRecords = Ignore,
    }

    /// <summary>
    /// <para>Enumeration of possibles options in the case of Duplicate Phone Numbers detection during an importation</para>
    /// <para>
    /// <see cref="DuplicatePhoneNumbersOptions.Ignore"/>: duplicate phone numbers will be ignored
    /// </para>
    /// <para>
    /// <see cref="DuplicatePhoneNumbersOptions.Allow"/>: duplicate phone numbers will be imported
    /// </para>
    /// <para>
    /// <see cref="DuplicatePhoneNumbersOptions.Abort"/>: the importation will be aborted
    /// </para>
    /// </summary>
    [Flags]
    public enum DuplicatePhoneNumbersOptions
    {
        /// <summary>
        /// Duplicated phone numbers will not be imported
        /// </summary>
        Ignore = 0,
        /// <summary>
        /// All phone numbers will be imported, even duplicates
        /// </summary>
        Allow = 1,
        /// <summary>
        /// Importation will be aborted
        /// </summary>
        Abort = 2,
        // Other names the interviewer importers (955) give these options: the ignored duplicates
        // are written in a file.
        WriteInFile = Ignore,
    }
        

    /// <summary>
    /// <para>Interface for export task</para>
    /// <para>
    /// Every Exportation Task must implement this interface
    /// </para>
    /// </summary>
    public interface IDTSExportTask : IDTSTask
    {
        /// <summary>
        /// Execute the Exportation Task
        /// </summary>
        /// <param name="_sourceFileName">the source file used for templates</param>
        /// <param name="_output">the exportation stream output</param>
        /// <param name="_config">the exportation configuration parameter</param>
        /// <param name="_observer">the exportation task observer, use to track progression, abortion, exception, successes</param>
        void Execute( string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer);

        /// <summary>
        /// Return the Exportation Configuration used by the Exportation Task
        /// </summary>
        DTSBaseExportTaskConfiguration ExportTaskConfiguration { get; }

    }

    /// <summary>
    /// <para>Interface for import task</para>
    /// <para>
    /// Every Importation Task must implement this interface
    /// </para>
    /// </summary>
    public interface IDTSImportTask : IDTSTask
    {
        /// <summary>
        /// Execute the Importation Task
        /// </summary>
        /// <param name="_sourceFileName">the source file to import, raw data</param>
        /// <param name="_respondentImporter">the Respondent Importer, store the Dts Respondent to the database</param>
        /// <param name="_config">the importation configuration parameter</param>
        /// <param name="_observer">the importation task observer, use to track progression, abortion, exception, successes</param>
        void Execute( string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer);

        /// <summary>
        /// Return a data set for use in the preview panel in the interface
        /// </summary>
        /// <param name="_sourceFileName">the source file to import, raw data</param>
        /// <param name="_respondentImporter">the Respondent Importer, store the Dts Respondent to the database</param>
        /// <param name="_config">the importation configuration parameter</param>
        /// <returns>a dataSet containing preview data</returns>
        DataSet ExecutePreview( string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config);

        /// <summary>
        /// Return the Importation Configuration used by the Importation Task
        /// </summary>
        DTSBaseImportTaskConfiguration ImportTaskConfiguration { get; }
    }

    /// <summary>
    /// Interface for Respondent Storage in the database
    /// </summary>
    public interface IDTSRespondentSet
    {
        /// <summary>
        /// Return a list of ids of every record in the storage
        /// </summary>
        IEnumerable<int> GetIds();

        /// <summary>
        /// Add a Dts Xml Respondent in the database
        /// </summary>
        /// <param name="respondent">the dts xml respondent to add in the database</param>
        /// <returns>true if it successfully added, false otherwise</returns>
        bool Add(DtsRespondentXmlReader.DTSXMLRespondent respondent);
    }

    /// <summary>
    /// Interface for Importation and Exportation Task
    /// </summary>
    public interface IDTSTask
    {
        /// <summary>
        /// File Format supported by the current importation / exportation
        /// </summary>
        string SupportedFormat { get; }
    }

    /// <summary>
    /// Interface for Importation and Exportation Task Observer
    /// </summary>
    public interface IDTSTaskObserver
    {
        /// <summary>
        /// Title of the current importation / exportation
        /// </summary>
        string Title { get; }
        /// <summary>
        /// User Id used in the current impotation / exportation
        /// </summary>
        int UserId { get; }
        /// <summary>
        /// Project Id used in the current impotation / exportation
        /// </summary>
        int ProjectId { get; }
        /// <summary>
        /// Return the start time of the traited importation / exportation
        /// </summary>
        DateTime CreatedOn { get; }
        /// <summary>
        /// Return the end time of the traited importation / exportation
        /// </summary>
        DateTime TerminatedOn { get; }
        /// <summary>
        /// if the importation / exportation successed, return true, false otherwise
        /// </summary>
        bool Success { get; }
        /// <summary>
        /// if the importation / exportation is still active, return true, false otherwise
        /// </summary>
        bool Active { get; }
        /// <summary>
        /// if at least one error occured, return the exception from the last error
        /// </summary>
        DTSTaskException Error { get; }
        /// <summary>
        /// if the importation / exportation has been aborted True, false otherwise
        /// </summary>
        bool Aborted { get; }
        /// <summary>
        /// for use in ui, the progress percentage of the importation / exportation
        /// </summary>
        double ProgressPercentage { get; }

        /// <summary>
        /// Abort the importation / exportation
        /// </summary>
        void Abort();
    }

    /// <summary>
    /// Importation Progression Delegate, define a procedure for notify progress
    /// </summary>
    /// <param name="_importer">the importer</param>
    /// <param name="_currentRecord">the current record progresse</param>
    /// <param name="_recordCount">the record count</param>
    public delegate void ImportationProgressDelegate(DTSRespondentImporter _importer, int _currentRecord, int _recordCount);
}


namespace Torrira.DTS.Adaptor.DtsRespondentXmlReader.Extensions
{
    public static class DTSXMLRespondentExtensions
    {
        public static bool TryGetId(this DTSXMLRespondent respondent, out int id)
        {
            id = 0;
            return respondent.Attributes != null
                && respondent.Attributes.TryGetValue("resRespondent", out var attribute)
                && attribute != null
                && int.TryParse(attribute.Value, out id);
        }
    }
}

namespace Torrira.DTS.Adaptor.DtsRespondentXmlReader
{
    /// <summary>
    /// Define a procedure called when a dts xml respondent is read
    /// </summary>
    public delegate void RespondentReadDelegate(DTSXMLRespondent _respondent);
}

namespace Torrira.DTS.Adaptor.DtsRespondentXmlReader
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// respondent in dtsXmlReader
    /// can be add to a query
    /// </summary>
    public class DTSXMLRespondent
    {
        /// <summary>
        /// Return the call count
        /// </summary>
        public int CallCount
        {
            get { return baserespondent.CallCount; }
        }

        /// <summary>
        /// Return all attributes present in the respondent
        /// </summary>
        public Dictionary<string, DTSXMLAttribute> Attributes
        {
            get { return attributes; }
        }

        /// <summary>
        /// Return all question responses
        /// </summary>
        public Dictionary<string, DTSXMLQuestionResponse> QuestionResponses
        {
            get { return questionResponses; }
        }

        /// <summary>
        /// Return the base respondent
        /// </summary>
        public DTSRespondent BaseRespondent
        {
            get { return baserespondent; }
        }

        /// <summary>
        /// Return the question response associated to the identified call indic
        /// </summary>
        /// <param name="_questionAlias">the question alias</param>
        /// <param name="_callIndex">the call index</param>
        /// <returns></returns>
        public DTSXMLQuestionResponse GetQuestionResponse(string _questionAlias, int _callIndex)
        {
            DTSXMLQuestionResponse lResp = null;

            DTSRespondentCall lCall = baserespondent.GetCall(_callIndex - 1);

            if (lCall != null && lCall.QuestionResponses.ContainsKey(_questionAlias))
                lResp = lCall.QuestionResponses[_questionAlias];

            if (lResp == null && QuestionResponses.ContainsKey(_questionAlias))
                lResp = QuestionResponses[_questionAlias];

            return lResp;
        }

        /// <summary>
        /// Add a response to the xml respondent
        /// </summary>
        /// <param name="_rpsquestion">the question source</param>
        /// <param name="_rpsmatrix">the matrix sequence</param>
        /// <param name="_rpsmention">the mention sequence</param>
        /// <param name="_rpscontent">the content of the response</param>
        /// <param name="_rpsopened">if it is, true, false otherwise</param>
        public void AddResponse(string _rpsquestion, long _rpsmatrix, int _rpsmention, string _rpscontent, string _rpsopened)
        {
            DTSXMLQuestionResponse lQuestionResponse;
            if (QuestionResponses.ContainsKey(_rpsquestion))
            {
                lQuestionResponse = QuestionResponses[_rpsquestion];
            }
            else
            {
                lQuestionResponse = new DTSXMLQuestionResponse(_rpsquestion);
                questionResponses.Add(_rpsquestion, lQuestionResponse);
            }

            DTSXMLMatrix lMatrix = null;
            if (lQuestionResponse.Matrixs.ContainsKey(_rpsmatrix))
            {
                lMatrix = lQuestionResponse.Matrixs[_rpsmatrix];
            }
            else
            {
                lMatrix = new DTSXMLMatrix(_rpsmatrix);
                lQuestionResponse.Matrixs.Add(_rpsmatrix, lMatrix);
            }

            DTSXMLMention lMention = null;
            if (lMatrix.Mentions.ContainsKey(_rpsmention))
            {
                lMention = lMatrix.Mentions[_rpsmention];
            }
            else
            {
                lMention = new DTSXMLMention(_rpsquestion, _rpscontent, _rpsopened);
                lMatrix.Mentions.Add(_rpsmention, lMention);
            }
        }

        /// <summary>
        /// Return the value of the variable associated to the identified call
        /// </summary>
        /// <param name="_var">the variable</param>
        /// <param name="_callIndex">the call index</param>
        /// <returns>the value of the variable in the identified call</returns>
        public string GetValueForCall(DTSExportVariable _var, int _callIndex)
        {
            try
            {
                if (_var is DTSExportVariableAgentId)
                {
                    return Attributes["hisinterviewer" + _callIndex.ToString()].Value;
                }
                else if (_var is DTSExportVariableAgentUserName)
                {
                    var agentUserName = Attributes["hisinterviewername" + _callIndex.ToString()].Value;
                    if (string.IsNullOrEmpty(agentUserName))
                    {
                        agentUserName = Attributes[_var.Name].Value;
                    }
                    return agentUserName;
                }
                else if (_var is DTSExportVariableLastCallDate)
                {
                    return Attributes["hiscalldate" + _callIndex.ToString()].Value;
                }
                else if (_var is DTSExportVariableLastCallWeekDay)
                {
                    DateTime d;
                    if (DateTime.TryParse(Attributes["hiscalldate" + _callIndex.ToString()].Value, out d))
                    {
                        return ((int)d.DayOfWeek + 1).ToString();
                    }
                    else return "";
                }
                else if (_var is DTSExportVariableLastCallStartTime)
                {
                    DateTime d;
                    if (DateTime.TryParse(Attributes["hiscalldate" + _callIndex.ToString()].Value, out d))
                    {
                        return d.ToString("HH:mm");
                    }
                    else return "";
                }
                else if (_var is DTSExportVariableCallDurationInSeconds)
                {
                    return Attributes["hiscallduration" + _callIndex.ToString()].Value;
                }
                else if (_var is DTSExportVariableCallDurationInMinutes)
                {
                    Double d;
                    if (Double.TryParse(Attributes["hiscallduration" + _callIndex.ToString()].Value, out d))
                    {
                        return Math.Round(d / 60).ToString();
                    }
                    else return "";
                }
                else if (_var is DTSExportVariableLastQuestionFilled)
                {
                    return Attributes["resLastCompQuest"].Value;
                }
                else if (_var is DTSExportVariableCallCount)
                {
                    return _callIndex.ToString();
                }
                else if (_var is DTSExportVariableLastCallResult)
                {
                    return Attributes["hisresult" + _callIndex.ToString()].Value;
                }
                else if (_var is DTSExportVariableCaseResult)
                {
                    return Attributes["hisCaseResult" + _callIndex.ToString()].Value;
                }
                else if (_var is DTSExportVariablePhoneNo)
                {
                    var phone = Attributes["hisphone" + _callIndex.ToString()].Value;
                    if (phone != null && phone.Trim().Length > 0)
                        return phone;
                    else
                        return Attributes[_var.Name].Value;
                }
                else if (_var is DTSExportVariableCallNote)
                {
                    var Note = Attributes["Notes" + _callIndex.ToString()].Value;
                    if (Note != null && Note.Trim().Length > 0)
                    {
                        return Note;
                    }
                    return "";
                }
                else if (_var is DTSExportVariableDialingMode)
                {
                    return Attributes.ContainsKey("DialingMode" + _callIndex.ToString()) ? Attributes["DialingMode" + _callIndex.ToString()].Value : Attributes[_var.Name].Value;
                }

                return Attributes[_var.Name].Value;
            }
            catch
            {
                return "";
            }
        }

        private Dictionary<string, DTSXMLAttribute> attributes = new Dictionary<string, DTSXMLAttribute>();
        private Dictionary<string, DTSXMLQuestionResponse> questionResponses = new Dictionary<string, DTSXMLQuestionResponse>();
        private DTSRespondent baserespondent = new DTSRespondent();
    }
}

namespace Torrira.DTS.Adaptor.DtsRespondentXmlReader
{
    using System.Collections.Generic;

    /// <summary>
    /// Define a question in dts xml context
    /// </summary>
    public class DTSXMLQuestionResponse
    {
        /// <summary>
        /// Constructor requiring the question alias
        /// </summary>
        /// <param name="_questionLabel">the question alias</param>
        public DTSXMLQuestionResponse( string _questionLabel )
        {
            questionLabel = _questionLabel;
        }

        /// <summary>
        /// Return of set the question alias for the question
        /// </summary>
        public string QuestionLabel
        {
            get { return questionLabel; }
            set { questionLabel = value; }
        }
        
        /// <summary>
        /// Return the matrixs associated with the question
        /// </summary>
        public Dictionary<long, DTSXMLMatrix> Matrixs
        {
            get { return matrixs; }
        }

        string questionLabel;
        Dictionary<long, DTSXMLMatrix> matrixs = new Dictionary<long, DTSXMLMatrix>();
    }

}
