using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Torrira.Business.DataProcessing.Adaptor.XML
{
    /// <summary>
    /// This class allows to read files stored in xml format from ddf file schema.
    /// </summary>
    public class Reader : DTSRespondentReader
    {
        /// <summary>
        /// Name of the element that contains the full xml file.
        /// </summary>
        private const string projectXMLElement = "Project";

        /// <summary>
        /// name of the attribute that specifies the time zone of the interviewing entry user.
        /// </summary>
        private const string extractionUserTimeZoneAtttribute = "extractionUserTimeZone";

        /// <summary>
        /// Name of the attribute that specifies the qde version.
        /// </summary>
        private const string exportationVersionAttribute = "extractionVersion";

        /// <summary>
        /// name of the xml element containing the question answers.
        /// </summary>
        protected const string responseElement = "Response";

        /// <summary>
        /// name of the xml element containing the respondent data.
        /// </summary>
        protected const string respondentElement = "Respondent";

        /// <summary>
        /// Name of the xml element containing the historic of calls of the respondent.
        /// </summary>
        protected const string historicElement = "Historic";

        /// <summary>
        /// Name of the xml element containing the notes of the respondent
        /// </summary>
        protected const string noteElement = "Note";

        /// <summary>
        /// Name of the attribute that contains the question alias in the response element
        /// </summary>
        private const string RESPONSEQUESTION_ATTRIBUTE = "rpsquestion";

        /// <summary>
        /// name of the attribute that contains the answer value of the respondent.
        /// </summary>
        private const string RESPONSECONTENT_ATTRIBUTE = "rpscontent";

        /// <summary>
        /// Name of the attribute that contains the list of mentions associated to the current response.
        /// </summary>
        private const string RESPONSEMENTION_ATTRIBUTE = "rpsmention";

        /// <summary>
        /// Name of the attribute that contains the opened end field of the current response.
        /// </summary>
        private const string RESPONSEOPENEND_ATTRIBUTE = "rpsopened";

        /// <summary>
        /// Name of the attribute that contains the index of the matrix.
        /// </summary>
        private const string RESPONSEMATRIX_ATTRIBUTE = "rpsmatrix";

        /// <summary>
        /// Suffix appended to a question alias to build the field name that holds its open-end
        /// text, e.g. "Q1" gives "Q1:O".
        /// </summary>
        private const string RESPONSEOPENENDATTR_SUFIX = ":O";

        /// <summary>
        /// Time zone of the interviewing entry user
        /// </summary>
        protected string userTimeZone;

        /// <summary>
        /// Mapping dts variable name to use for last call date.
        /// </summary>
        private const string _lastCallDateField = "resLastCallDate";

        /// <summary>
        /// Attribute name to use in exported data file for last call date.
        /// </summary>
        private const string _lastCallDateXMLAttribute = "ResLastCallDate";

        /// <summary>
        /// Attribute name to use in exported data file for last call time.
        /// </summary>
        private const string _lastCallStartTimeAttribute = "LastCallStartTime";

        /// <summary>
        /// The original configuration parameters.
        /// </summary>
        protected DTSBaseImportTaskConfiguration config;

        /// <summary>
        /// Source file to open and read in.
        /// </summary>
        protected StreamReader xmlFile;

        /// <summary>
        /// Xml Text Reader on the source file.
        /// </summary>
        protected XmlTextReader xmlReader;

        /// <summary>
        /// Length of the input file.
        /// </summary>
        protected double fileLength;

        /// <summary>
        /// Boolean indicating if we have to import the call history to.
        /// </summary>
        protected bool importCallHistory;

        /// <summary>
        /// Number of respondents in the source file.
        /// </summary>
        public override int Count
        {
            // Counting walks the whole file with the shared reader and then closes it, so a later
            // Read() reopens the file and starts from the top. The total is cached in
            // nbRespondent; a file with no respondents is recounted on every access.
            get
            {
                if (nbRespondent == 0)
                {
                    // The reader is only opened here when no read is in progress; if Read()
                    // already opened it, counting continues from the current position and then
                    // closes the reader under it.
                    if (xmlFile == null)
                    {
                        xmlFile = new StreamReader(SourceName);
                        xmlReader = new XmlTextReader(xmlFile);
                        // A null resolver stops the reader from fetching external entities or DTDs
                        // named in the file.
                        xmlReader.XmlResolver = null;
                        fileLength = xmlFile.BaseStream.Length;
                    }
                    // An empty file is reported as zero respondents without parsing, since the XML
                    // reader would throw on a document with no root.
                    if (fileLength <= 0)
                    {
                        current = null;
                        return 0;
                    }
                    bool haveData = true;
                    while (haveData)
                    {
                        // Closing tags share their name with the opening tag, so they are skipped
                        // to count each respondent only once.
                        if (xmlReader.NodeType == XmlNodeType.EndElement)
                        {
                            haveData = xmlReader.Read();
                            continue;
                        }

                        if (xmlReader.Name == respondentElement)
                        {
                            nbRespondent += 1;
                        }
                        haveData = xmlReader.Read();
                    }
                    Close();
                }
                return nbRespondent;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Reader()
        {
        }

        /// <summary>
        /// Overloaded constructor
        /// </summary>
        /// <param name="_config">Task configuration.</param>
        public Reader(DTSBaseImportTaskConfiguration _config)
        {
            // Validates the path before anything is stored, so a bad configuration fails at
            // construction rather than on the first read.
            AssertSourceFilePathIsValide(_config.SourceFileName);
            config = _config;
            SourceName = config.SourceFileName;
            // Call history is imported unless the task configuration turns it off.
            importCallHistory = config.GetBoolParameter("ImportCallHistory", true);
        }

        /// <summary>
        /// This method is to be used when importing from Qde Older Version 5.6.0
        /// Reads only the version from first node and returns.
        /// </summary>
        /// <returns>Version as a string</returns>
        public string ReadVesion()
        {
            // Opens its own reader when none is open; it always closes the reader afterwards, so
            // the next Read() starts from the top of the file.
            if (xmlFile == null)
            {
                xmlFile = new StreamReader(SourceName);
                xmlReader = new XmlTextReader(xmlFile);
                xmlReader.XmlResolver = null;
                fileLength = xmlFile.BaseStream.Length;
                current = null;
            }
            if (fileLength <= 0)
            {
                current = null;
                return "";
            }
            bool haveData = true;
            string Version = string.Empty;
            while (haveData)
            {
                // Only the opening Project tag carries the version attribute; its closing tag is
                // skipped.
                if (xmlReader.Name.Equals(projectXMLElement))
                {
                    if (xmlReader.NodeType == XmlNodeType.EndElement)
                    {
                        haveData = xmlReader.Read();
                        continue;
                    }
                    string exportationVersion = xmlReader.GetAttribute(exportationVersionAttribute);
                    // A Project element without a version stops the scan and returns an empty
                    // string, because later elements never hold it.
                    if (string.IsNullOrEmpty(exportationVersion))
                    {
                        //Version is mandatory, hence we want to stop parsing logic
                        break;
                    }
                    else
                    {
                        Version = exportationVersion;
                        break;
                    }
                }
                haveData = xmlReader.Read();
            }
            Close();
            return Version;
        }

        /// <summary>
        /// Read one respondent from the file.
        /// </summary>
        /// <returns>true if at least one respondent is read, false otherwise</returns>
        public override bool Read()
        {
            // The file is opened lazily on the first call; each later call continues from where
            // the previous respondent stopped.
            if (xmlFile == null)
            {
                xmlFile = new StreamReader(SourceName);
                xmlReader = new XmlTextReader(xmlFile);
                xmlReader.XmlResolver = null;
                fileLength = xmlFile.BaseStream.Length;
                current = null;
            }
            if (fileLength <= 0)
            {
                current = null;
                return false;
            }
            DTSRespondent respondent = FillRespondent();
            // Progress is the byte position of the underlying stream over its length, so it runs
            // ahead of parsing by whatever the stream reader has buffered.
            double position = xmlFile.BaseStream.Length;
            double rem = xmlFile.BaseStream.Position;
            progress = ((rem / position) * 100);
            if (respondent == null)
            {
                current = null;
                return false;
            }
            else
            {
                current = respondent;
                return true;
            }
        }

        /// <summary>
        /// Close the reader on the file.
        /// </summary>
        public override void Close()
        {
            if (xmlReader != null)
            {
                xmlReader.Close();
                xmlReader = null;
            }
            if (xmlFile != null)
            {
                xmlFile.Close();
                xmlFile = null;
            }
        }

        /// <summary>
        /// Read and fill one respondent from the data base.
        /// </summary>
        /// <returns>The respondent read, or null if none is left.</returns>
        public DTSRespondent FillRespondent()
        {
            // Walks the XML until one whole Respondent has been consumed. It returns null once the
            // end of the file is reached without finding another respondent.
            DTSImportationDataMapCollection respondentMap = config.ImportationDataMap;
            DTSRespondent respondent = null;
            bool data = true;
            while (data)
            {
                if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    data = xmlReader.Read();
                    continue;
                }
                // The Project element comes before the respondents and sets the user time zone and
                // export version used for every respondent after it.
                if (xmlReader.Name.Equals(projectXMLElement))
                {
                    string projectUserTimeZone = xmlReader.GetAttribute(extractionUserTimeZoneAtttribute);
                    if (!string.IsNullOrEmpty(projectUserTimeZone))
                    {
                        //CamV5.2 onward the user's time zone will not be a number
                        userTimeZone = projectUserTimeZone;
                    }
                    else
                    {
                        userTimeZone = "";
                    }

                    string exportationVersion = xmlReader.GetAttribute(exportationVersionAttribute);
                    if (!string.IsNullOrEmpty(exportationVersion))
                    {
                        config.ExportationVersion = exportationVersion;
                    }
                    // The && binds tighter than ||, so for version 4.2 the zone is converted even
                    // when it is not numeric; for 5.6.0 and 5.6.1 it is converted only when it
                    // parses as an integer.
                    int value;
                    if (config.ExportationVersion == ExtractionVersion.Version_4_2.ToString() || (config.ExportationVersion == ExtractionVersion.Version_5_6_0.ToString() || config.ExportationVersion == ExtractionVersion.Version_5_6_1.ToString()) &&
                        int.TryParse(userTimeZone, out value))
                    {
                        //If Extraction Version is before 5.6.5 and UTZ was a number. However V4.2 has UTZ number but extraction version not exists.
                        userTimeZone = DTSManager.ConvertCC3TimeZone(userTimeZone);
                    }
                    // The resolved zone is pushed back into the configuration so that later stages
                    // use the same value.
                    config.UserTimeZone = userTimeZone;
                }
                else if (xmlReader.Name == respondentElement)
                    {
                        respondent = new DTSRespondent();

                        string ResCompleted;
                        // Each attribute is looked up with its capitalised name first and falls
                        // back to the lower-case spelling, because exports differ in casing.
                        ResCompleted = string.IsNullOrEmpty(xmlReader.GetAttribute("ResCompleted")) ? xmlReader.GetAttribute("rescompleted") : xmlReader.GetAttribute("ResCompleted");

                        string resDisposition;
                        resDisposition = string.IsNullOrEmpty(xmlReader.GetAttribute("resDisposition")) ? xmlReader.GetAttribute("resdisposition") : xmlReader.GetAttribute("resDisposition");
                        respondent.Add("resCompleted", ResCompleted);
                        respondent.Add("resCallCount", xmlReader.GetAttribute("resCallCount"));
                        respondent.Add("resWaveNo", xmlReader.GetAttribute("resWaveNo"));
                        respondent.Add("resDisposition", resDisposition);
                        string timeZone = xmlReader.GetAttribute("ResTimeZone");
                        //In CC3 timezones were with the same number as CC4 TimeId 
                        //Here for previous version we convert CC3 timezones to CC4 timezone number to match the conversion we did with CC4
                        if (config.ExportationVersion == ExtractionVersion.Version_4_2.ToString())
                        {
                            // For 4.2 exports the respondent's zone is replaced by the converted
                            // user zone, not taken from its own ResTimeZone attribute.
                            timeZone = DTSManager.ConvertCC3TimeZone(userTimeZone);
                        }
                        respondent.Add("$TZONE", timeZone);

                        string resLanguage;
                        resLanguage = string.IsNullOrEmpty(xmlReader.GetAttribute("ResLanguage")) ? xmlReader.GetAttribute("reslanguage") : xmlReader.GetAttribute("ResLanguage");
                        respondent.Add("$L", resLanguage);

                        string ResEmail;
                        ResEmail = string.IsNullOrEmpty(xmlReader.GetAttribute("ResEmail")) ? xmlReader.GetAttribute("resemail") : xmlReader.GetAttribute("ResEmail");
                        respondent.Add("$EMAIL", ResEmail);

                        string ResPhone;
                        ResPhone = string.IsNullOrEmpty(xmlReader.GetAttribute("ResPhone")) ? xmlReader.GetAttribute("resphone") : xmlReader.GetAttribute("ResPhone");
                        respondent.Add("PHONE", ResPhone);

                        string resPin;
                        resPin = string.IsNullOrEmpty(xmlReader.GetAttribute("ResPIN")) ? xmlReader.GetAttribute("respin") : xmlReader.GetAttribute("ResPIN");
                        respondent.Add("$PIN", resPin);

                        string panelistId;
                        panelistId = !string.IsNullOrEmpty(xmlReader.GetAttribute("panelistId")) ? xmlReader.GetAttribute("panelistId") : xmlReader.GetAttribute("panelistid");
                        respondent.Add("$PANELISTID", panelistId);

                        string appointmentDate;
                        appointmentDate = string.IsNullOrEmpty(xmlReader.GetAttribute("AppointmentDate")) ? xmlReader.GetAttribute("appointmentdate") : xmlReader.GetAttribute("AppointmentDate");
                        if (!string.IsNullOrEmpty(appointmentDate))
                        {
                            // The appointment is read as local time in the user's zone and stored
                            // as UTC. An unknown zone id, or an empty one when Project gave none,
                            // makes FindSystemTimeZoneById throw.
                            DateTime result = TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(appointmentDate), TimeZoneInfo.FindSystemTimeZoneById(userTimeZone));
                            respondent.Add("$APPOINTMENT", result.ToString());
                        }

                        string resLastCallDate;
                        resLastCallDate = xmlReader.GetAttribute(_lastCallDateXMLAttribute);
                        if (resLastCallDate != null && resLastCallDate != string.Empty)
                        {
                            // The date is expected as yyyyMMdd, e.g. "20240115" becomes
                            // "2024-01-15". Shorter values throw on Substring.
                            string resLastCallDateFormat = string.Format("{0}-{1}-{2}", resLastCallDate.Substring(0, 4), resLastCallDate.Substring(4, 2), resLastCallDate.Substring(6, 2));

                            string resLastCallStartTime = xmlReader.GetAttribute(_lastCallStartTimeAttribute);

                            // The date and start time are joined and parsed as one local value,
                            // then converted to UTC in the user's zone. If the start time is
                            // missing, the result is midnight.
                            DateTime result = TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(string.Format("{0} {1} ", resLastCallDateFormat, resLastCallStartTime)), TimeZoneInfo.FindSystemTimeZoneById(userTimeZone));
                            respondent.Add(_lastCallDateField, result.ToString());
                        }
                        else
                        {
                            // The field is always added, even as an empty string, so every
                            // respondent has the same keys.
                            respondent.Add(_lastCallDateField, string.Empty);
                        }

                        foreach (DTSImportationDataMap dataMap in respondentMap)
                        {
                            // The mapping object is changed in place, so the new source name also
                            // applies to every later respondent and to any other user of this map.
                            if (dataMap.InterviewerFieldName.Equals("$Q"))
                            {
                                //this mapping is specific to the VCC export reader
                                dataMap.SourceFieldName = "resRespondent";
                            }
                            // MoveToAttribute moves the reader onto the attribute on success; the
                            // later Read() moves it back to content.
                            if (dataMap.IsSystemInformation && xmlReader.MoveToAttribute(dataMap.SourceFieldName))
                            {
                                // In 4.2 exports, language comes from the LANG response handled
                                // below, so the attribute mapping is ignored.
                                if (config.ExportationVersion == ExtractionVersion.Version_4_2.ToString() && dataMap.InterviewerFieldName == "$L")
                                {
                                    continue;
                                }
                                respondent.Add(dataMap.InterviewerFieldName, xmlReader.Value);
                            }
                        }
                        // Reads the child elements of this respondent until the next Respondent
                        // opening tag or the end of the file.
                        while (xmlReader.Read())
                        {
                            if (xmlReader.Name == responseElement)
                            {
                                foreach (DTSImportationDataMap dataMap in respondentMap)
                                {
                                    if (dataMap.IsQuestion)
                                    {
                                        string questionAlias = xmlReader.GetAttribute(RESPONSEQUESTION_ATTRIBUTE);
                                        if (questionAlias != null && questionAlias == dataMap.InterviewerFieldName)
                                        {
                                            // Matrix index defaults to 1 when the attribute is
                                            // absent or not a number. A failed TryParse sets it to
                                            // 0.
                                            int matrixIndex = 1;
                                            if (xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE) != null)
                                                int.TryParse(xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE), out matrixIndex);

                                            string value = xmlReader.GetAttribute(RESPONSECONTENT_ATTRIBUTE);
                                            if (value != null)
                                            {
                                                //specials treatment for language - in cc4 language is not stored with the other responses
                                                if (config.ExportationVersion == ExtractionVersion.Version_4_2.ToString()
                                                    && string.Compare(dataMap.InterviewerFieldName, "LANG") == 0)
                                                {
                                                    respondent.SetValue("$L", matrixIndex, value);
                                                    continue;
                                                }
                                                else
                                                {
                                                    // When the same question is mapped more than once,
                                                    // each repeat takes the next free index. For
                                                    // example, if slot 1 is taken, the value goes into
                                                    // slot 2.
                                                    if (respondent.ContainsHashKey(dataMap.InterviewerFieldName, matrixIndex))
                                                    {
                                                        // if the question has been mapped several time, we add a new entry to the hashtable
                                                        for (; respondent.ContainsHashKey(dataMap.InterviewerFieldName, matrixIndex); matrixIndex++)
                                                        { }
                                                        respondent.SetValue(dataMap.InterviewerFieldName, matrixIndex, value);
                                                    }
                                                    else
                                                    {
                                                        respondent.SetValue(dataMap.InterviewerFieldName, matrixIndex, value);
                                                    }
                                                }
                                            }
                                            //open end
                                            string openEnd = xmlReader.GetAttribute(RESPONSEOPENEND_ATTRIBUTE);
                                            if (openEnd != null)
                                            {
                                                string iFieldName = dataMap.InterviewerFieldName + RESPONSEOPENENDATTR_SUFIX;
                                                // Open ends are appended after any existing entries;
                                                // the first one gets index 1.
                                                int Index = respondent.GetEntriesCount(iFieldName) + 1;
                                                respondent.SetValue(iFieldName, Index, openEnd);
                                            }
                                        }
                                    }
                                }
                                // Runs after the mapped loop, so each Response is recorded both by
                                // index and as a raw response.
                                FillRespondentResponses(respondent);
                            }
                            else if (xmlReader.Name.Equals(historicElement))
                            {
                                FillRespondentWithCallHistory(respondent, userTimeZone);
                            }
                            else if (xmlReader.Name.Equals(noteElement))
                            {
                                FillRespondentWithNotes(respondent, userTimeZone);
                            }
                            // The next respondent's opening tag ends this one. The reader is left
                            // on that tag, so the following call begins with it.
                            if (xmlReader.Name == respondentElement && xmlReader.NodeType == XmlNodeType.Element)
                                break;
                        }
                        // Stopping here keeps the outer loop from calling Read() past the next
                        // respondent's start tag.
                        if (xmlReader.Name == respondentElement && xmlReader.NodeType == XmlNodeType.Element)
                        {
                            data = false;
                            break;
                        }
                    }
                data = xmlReader.Read();
            }
            return respondent;
        }

        /// <summary>
        /// Fill respondent call historic.
        /// Must be overloaded by the reader subclass.
        /// </summary>
        /// <param name="_respondent">Respondent data</param>
        /// <param name="_userTimeZone">Interviewing time zone</param>
        public virtual void FillRespondentWithCallHistory(DTSRespondent _respondent, string _userTimeZone)
        {
        }

        /// <summary>
        /// Fill the respondent with notes.
        /// Must be overloaded by the subclassing.
        /// </summary>
        /// <param name="_respondent">Respondent data</param>
        /// <param name="_userTimeZone">Interviewing time zone.</param>
        public virtual void FillRespondentWithNotes(DTSRespondent _respondent, string _userTimeZone)
        {
        }

        /// <summary>
        /// Read and fill in one response.
        /// Can be called more than once sequentially.
        /// </summary>
        /// <param name="_respondent">HashTable dedicated to the respondent data.</param>
        public virtual void FillRespondentResponses(DTSRespondent _respondent)
        {
            // Records the raw attributes of the current Response element. Missing attributes are
            // passed on as null.
            if (xmlReader.Name.Equals(responseElement))
            {
                string questionAlias = xmlReader.GetAttribute(RESPONSEQUESTION_ATTRIBUTE);
                string matrixIndex = xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE);
                string mention = xmlReader.GetAttribute(RESPONSEMENTION_ATTRIBUTE);
                string value = xmlReader.GetAttribute(RESPONSECONTENT_ATTRIBUTE);
                string openEnd = xmlReader.GetAttribute(RESPONSEOPENEND_ATTRIBUTE);
                if (IsMapped(questionAlias))
                {
                    _respondent.AddResponse(questionAlias, matrixIndex, mention, value, openEnd);
                }
            }
        }

        /// <summary>
        /// List of mapped question indexed by their alias
        /// </summary>
        private Dictionary<string, bool> mappedQuestionList;

        /// <summary>
        /// Test if a question is in the data map
        /// </summary>
        /// <param name="_questionAlias">question's alias</param>
        /// <returns>true if the question is mapped or if the number of mapped variable is 0</returns>
        private bool IsMapped(string _questionAlias)
        {
            // An empty data map means no filtering, so every question counts as mapped.
            if (config.ImportationDataMap.Count == 0)
            {
                return true;
            }
            AssertFieldMapping();
            return mappedQuestionList.ContainsKey(_questionAlias);
        }

        /// <summary>
        /// Assert that question has been succesfully cached.
        /// Load one time only
        /// </summary>
        private void AssertFieldMapping()
        {
            // The lookup is built once from the data map and reused for the life of this reader;
            // later changes to the map are not seen.
            if (mappedQuestionList == null)
            {
                mappedQuestionList = new Dictionary<string, bool>();
                foreach (DTSImportationDataMap dataMap in config.ImportationDataMap)
                {
                    // do not care about duplicated question name since we have a variable mapped several time, but only one time the same variable.
                    if (!mappedQuestionList.ContainsKey(dataMap.InterviewerFieldName))
                    {
                        mappedQuestionList.Add(dataMap.InterviewerFieldName, true);
                    }
                }
            }
        }
    }
}
