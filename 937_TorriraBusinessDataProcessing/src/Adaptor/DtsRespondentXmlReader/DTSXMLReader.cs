/*
 * Streams an XML file of respondents one at a time and hands each to the OnRespondentRead
 * subscribers before the next one is read. Read opens the file on its first call and then loops on
 * FillRespondent, which moves the shared XmlTextReader to the next Respondent element. From that
 * element it copies the attributes, renaming system-variable SQL field names, puts the Response
 * children into the respondent's response tree, and records each Historic child both as
 * rank-suffixed attributes and as a call on BaseRespondent. When a time zone was found, stored UTC
 * times are converted to the user's local time. Read does not throw: it reports failures through
 * Status and LastException, and it reports progress from the stream position.
 */
using Evsano.API;
using Evsano.Data;
using Evsano.Utilities;
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;


namespace Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader
{
    /// <summary>
    /// Handler of DTSXMLReader.OnRespondentRead: gets each respondent as it is read.
    /// </summary>
    public delegate void RespondentReadDelegate(DTSXMLRespondent respondent);

    /// <summary>
    /// Respondent Export XML Reader.
    /// The necessity for an Acuity XML reader is here (instead
    /// of plain XMLDataReader), it's that XmlDataReader does
    /// not help reading attribute values.
    /// </summary>
    public class DTSXMLReader
    {

        #region Fields (7)

        /// <summary>
        /// Byte length of the source stream, taken when the file is opened. A value of zero or less
        /// makes Read finish at once as Done.
        /// </summary>
        double fileLength;
        /// <summary>
        /// Set only by Read's catch, together with the Error status.
        /// </summary>
        System.Exception lastException;
        double progress;
        string sourceFileName;
        /// <summary>
        /// Holds Reading, the first enum member, until Read sets Done or Error.
        /// </summary>
        DTSXMLReaderStatus status;
        /// <summary>
        /// The stream and the XML reader are both created on the first Read call and share one
        /// position. FillRespondent depends on that position staying between calls.
        /// </summary>
        System.IO.StreamReader xmlFile;
        System.Xml.XmlTextReader xmlReader;
        /// <summary>
        /// Null when the id given to the constructor was not found. The connection and historic
        /// conversions check for null and are skipped. The callbackdate, appointmentdate and
        /// accessexpiration conversions are not checked, so ConvertTimeFromUtc throws and their
        /// catch leaves the value as it was.
        /// </summary>
        System.TimeZoneInfo userTimeZone;
        /// <summary>
        /// Filled by the first GetSurveyEngineUrl call and returned by every later call, whatever
        /// survey id that call passes.
        /// </summary>
        string surveyUrl;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Parameterless constructor, does nothing.
        /// </summary>
        private DTSXMLReader()
        {
        }

        /// <summary>
        /// Constructor, with only the source file name needed.
        /// The source file has to be Acuity XML file.
        /// </summary>
        /// <param name="_sourceFileName"></param>
        public DTSXMLReader(string _sourceFileName, string _userTimeZone)
        {
            // Only the name is stored here. The file is not opened until Read.
            sourceFileName = _sourceFileName;
			try
			{
				// FindSystemTimeZoneById throws for an unknown or null id. The catch turns that
				// into a null zone instead of a failed construction.
				userTimeZone = TimeZoneInfo.FindSystemTimeZoneById(_userTimeZone);
			}
			catch { userTimeZone = null; }
        }

        #endregion Constructors

        #region Enums (1)

        /// <summary>
        /// Enumeration of the reader statuses.
        /// </summary>
        public enum DTSXMLReaderStatus
        {
            /// <summary>
            /// Still reading, no error
            /// </summary>
            Reading,
            /// <summary>
            /// Everything is finish.
            /// </summary>
            Done,
            /// <summary>
            /// A problem occurs.
            /// </summary>
            Error
        }

        #endregion Enums

        #region Delegates and Events (1)

        // Events (1) 
        /// <summary>
        /// Event handler.
        /// When a respondent is read, the event is fired.
        /// </summary>
        public event RespondentReadDelegate OnRespondentRead;

        #endregion Delegates and Events

        #region Methods (8)

        // Public Methods (3) 

        /// <summary>
        /// Read the source file. Everytime a respondent is read
        /// it's sent back (through a raised event OnRespondentRead)
        /// and the destination applies the respondent treatment.
        /// </summary>
        public void Read()
        {
            // With no observer there is no abort check and no progress or case count is reported.
            Read(null);
        }

        /// <summary>
        /// Read the source file. Everytime a respondent is read
        /// it's sent back (through a raised event OnRespondentRead)
        /// and the destination applies the respondent treatment.
        /// </summary>
        public void Read(DTSTaskObserver observer)
        {
            DTSXMLRespondent respondent = null; ;

            try
            {
                int waitCounter = 0;
                // The file is opened only when no stream exists yet.
                if (xmlFile == null)
                {
                    xmlFile = new StreamReader(sourceFileName);
                    xmlReader = new XmlTextReader(xmlFile);
                    // With a null resolver, external DTDs and entities referenced by the file are
                    // not fetched.
                    xmlReader.XmlResolver = null;
                    fileLength = xmlFile.BaseStream.Length;
                }

                // An empty file is marked Done at 100% without reading any respondent.
                if (fileLength <= 0)
                {
                    status = DTSXMLReaderStatus.Done;
                    progress = 100;
                    if (observer != null)
                        observer.ProgressPercentage = 100;
                    xmlReader.Close();
                    xmlFile.Close();
                    return;
                }

                // Read first respondent
                respondent = FillRespondent();

                // Counts the respondents handed out. It is reported as CaseCount after the loop,
                // including when an abort stopped it early.
                int nbRespondents = 0;
                // FillRespondent returns null once no further Respondent element remains.
                while (respondent != null)
                {
                    // If task has been stopped
                    if (observer != null && observer.Aborted)
                        break;
                    // Raise the event for respondent read
                    if (OnRespondentRead != null)
                        OnRespondentRead(respondent);

                    // Progress indicators
                    long fullpathLenght = xmlFile.BaseStream.Length;
                    long fullpathPosition = xmlFile.BaseStream.Position;
                    // The percentage is position over length. For example, 5,000 of 20,000 bytes
                    // gives 25. BaseStream.Position counts what the StreamReader has buffered, so
                    // the figure can run ahead of the respondent just parsed.
                    progress = ((double)fullpathPosition / (double)(fullpathLenght)) * (double)100;

                    if (observer != null)
                        observer.ProgressPercentage = progress;

                    // Read next respondent
                    respondent = FillRespondent();

                    // After every 301 respondents the counter resets and the thread sleeps for 1
                    // ms, which lets other threads run during a long file.
                    waitCounter++;
                    nbRespondents++;
                    if (waitCounter > 300)
                    {
                        System.Threading.Thread.Sleep(1);
                        waitCounter = 0;
                    }
                }

                if (observer != null)
                    observer.CaseCount = nbRespondents;

                // This point is reached both after the last respondent and after an abort. Both
                // paths then end as Done at 100%.
                xmlReader.Close();
                xmlFile.Close();
            }
            catch (Exception ex)
            {
                // Any exception ends the read here, whether from opening the file, parsing, an
                // attribute collision or an event handler. Progress keeps its last value instead
                // of becoming 100.
                status = DTSXMLReaderStatus.Error;
                lastException = ex;
                return;
            }

            status = DTSXMLReaderStatus.Done;
            progress = 100;
            if (observer != null)
                observer.ProgressPercentage = progress;
        }

        /// <summary>
        /// Forward the reader to the next respondent in the
        /// source file. It creates and returns an instance
        /// of DtsXmlRespondent class.
        /// </summary>
        /// <returns></returns>
        DTSXMLRespondent FillRespondent()
        {
            // Stays null when the document ends before another Respondent element is reached.
            DTSXMLRespondent respondent = null;
            string historicNode;
            int historicRank;
            // Becomes false either at the end of the document or when the next Respondent start
            // tag has been reached. In that second case the reader stays on the tag for the next
            // call.
            bool ret = true;
            while (ret)
            {
                // search for Respondent node
                if (xmlReader.Name == "Respondent")
                {

                    // Fetched once per respondent. An attribute whose name matches a system
                    // variable's SqlFieldName, ignoring case, is stored under that variable's
                    // Name.
                    var systemVariables = DataContext.System.GetSystemVariables();
                    // create the respondent
                    respondent = new DTSXMLRespondent();
                    // Copy attributes
                    bool ret2 = xmlReader.MoveToFirstAttribute();
                    while (ret2)
                    {
                        string attrName = xmlReader.Name;
                        string attrValue = xmlReader.Value;
                        // Mapping in memory of Export Source Fieldname
                        // If a field name is populated with its Export Source Field Name.
                        foreach (var systemVariable in systemVariables)
                        {
                            // The first matching system variable wins. An attribute that matches
                            // none keeps its XML name.
                            if (String.Compare(systemVariable.SqlFieldName, attrName, true) == 0)
                            {
                                attrName = systemVariable.Name;
                                break;
                            }
                        }
                        // The dictionary ignores case. If a renamed attribute equals a name
                        // already added, Add throws and Read ends with Error.
                        respondent.Attributes.Add(attrName, new DTSXMLAttribute(attrName, attrValue));
                        ret2 = xmlReader.MoveToNextAttribute();
                    }

                    // insert response and history nodes in the respondent.
                    xmlReader.MoveToElement();
                    // Scans the children of this respondent until the next Respondent start tag,
                    // or until the document ends.
                    while (xmlReader.Read())
                    {
                        // A missing rpsmatrix or rpsmention converts to 0. A missing rpsquestion
                        // makes ToUpper throw. Question names are stored in upper case.
                        if (xmlReader.Name == "Response")
                        {
                            // Get the full path to the <Response> node
                            string rpsquestion = xmlReader.GetAttribute("rpsquestion");
                            int rpsmatrix = Convert.ToInt32(xmlReader.GetAttribute("rpsmatrix"));
                            int rpsmention = Convert.ToInt32(xmlReader.GetAttribute("rpsmention"));
                            string rpscontent = xmlReader.GetAttribute("rpscontent");
                            string rpsopened = xmlReader.GetAttribute("rpsopened");
                            respondent.AddResponse(rpsquestion.ToUpper(), rpsmatrix, rpsmention, rpscontent, rpsopened);
                        }
                        // Each attribute is stored under its name plus CallCount + 1. CallCount is
                        // read before the AddCall below, so all attributes of one node share the
                        // same rank. For example, after two calls hiscalldate becomes
                        // hiscalldate3.
                        if (xmlReader.Name == "Historic")
                        {
                            // move to Historic node attributes
                            for (int i = 0; i < xmlReader.AttributeCount; i++)
                            {
                                xmlReader.MoveToAttribute(i);
                                historicNode = xmlReader.Name;
                                historicRank = respondent.CallCount + 1;
                                string name = historicNode + historicRank;
                                string value = xmlReader.Value;
                                // If the rank-suffixed name already exists, the first value is
                                // kept and this one is dropped.
                                if (!respondent.Attributes.ContainsKey(name))
                                {
                                    // The call date is rewritten as local time in yyyy-MM-dd
                                    // HH:mm:ss format. If parsing or conversion fails, the raw
                                    // value is kept.
                                    if (xmlReader.Name == "hiscalldate" && !string.IsNullOrEmpty(value) && userTimeZone != null)
                                    {
                                        try
                                        {
                                            var dtConverted = TimeZoneInfo.ConvertTimeFromUtc(Convert.ToDateTime(value), userTimeZone);
                                            value = dtConverted.ToString("yyyy-MM-dd HH:mm:ss");
                                        }
                                        catch { }
                                    }
                                    respondent.Attributes.Add(name, new DTSXMLAttribute(name, value));
                                }
                            }
                            //Read the Acuity 3 Historic Data
                            respondent.BaseRespondent.AddCall(Convert.ToInt32(xmlReader.GetAttribute("hiscallnumber")),
                                Convert.ToDateTime(xmlReader.GetAttribute("hiscalldate")),
                                Convert.ToInt32(xmlReader.GetAttribute("hiscallduration")),
                                xmlReader.GetAttribute("hisresult"),
                                xmlReader.GetAttribute("hisstartquestion"),
                                xmlReader.GetAttribute("hisendquestion"),
                                EnumHelper.SafeParse<DeviceType>(xmlReader.GetAttribute("devicetype"), default(DeviceType)),
                                EnumHelper.SafeParse<DeviceOS>(xmlReader.GetAttribute("deviceos"), default(DeviceOS)),
                                xmlReader.GetAttribute("deviceosversion"),
                                EnumHelper.SafeParse<DeviceBrowserType>(xmlReader.GetAttribute("devicebrowser"), default(DeviceBrowserType)),
                                xmlReader.GetAttribute("devicebrowserversion"),
                                Decimal.Parse(xmlReader.GetAttribute("locationlongitude") ?? "0", NumberStyles.Number, CultureInfo.InvariantCulture),
                                Decimal.Parse(xmlReader.GetAttribute("locationlatitude") ?? "0", NumberStyles.Number, CultureInfo.InvariantCulture)
                                );
                        }

                        // Stops on the next respondent's start tag so that its attributes are not
                        // consumed here.
                        if (xmlReader.Name == "Respondent" && xmlReader.NodeType == XmlNodeType.Element)
                            break;
                    }
                    // Leaves the reader on that start tag without calling Read again, so the next
                    // FillRespondent call begins at that respondent.
                    if (xmlReader.Name == "Respondent" && xmlReader.NodeType == XmlNodeType.Element)
                    {
                        ret = false;
                        break;
                    }
                }
                // Advances to the next node. A false result at the end of the document ends the
                // search and returns whatever respondent was built.
                ret = xmlReader.Read();
            }


            
            // The yyyyMMdd date and HH:mm:ss time are joined, read as UTC, converted, and split
            // back into the same formats. For example, 23:30:00 UTC in a zone two hours ahead
            // becomes 01:30:00, and the date moves to the next day.
            if (respondent != null && userTimeZone != null)
            {
                try
                {
                    string date = respondent.Attributes.ContainsKey("lastconnectiondate") ? respondent.Attributes["lastconnectiondate"].Value : string.Empty;
                    string time = respondent.Attributes.ContainsKey("lastconnectionstarttime") ? respondent.Attributes["lastconnectionstarttime"].Value : string.Empty;
                    if (!string.IsNullOrEmpty(date) && !string.IsNullOrEmpty(time))
                    {
                        var dtConverted = TimeZoneInfo.ConvertTimeFromUtc(DateTime.ParseExact(date + " " + time, "yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture), userTimeZone);

                        respondent.Attributes["lastconnectiondate"].Value = dtConverted.ToString("yyyyMMdd");
                        respondent.Attributes["lastconnectionstarttime"].Value = dtConverted.ToString("HH:mm:ss");
                        // If lastconnectionweek is absent, the indexer throws after the date and
                        // time have already been rewritten, and the catch keeps those new values.
                        respondent.Attributes["lastconnectionweek"].Value = dtConverted.DayOfWeek.ToValueString();
                    }
                }
                catch { }
            }
            // This block and the two after it run without a null check on respondent or on the
            // zone. The resulting exception is caught and the value stays unchanged.
            try
            {
                string value = respondent.Attributes.ContainsKey("callbackdate") ? respondent.Attributes["callbackdate"].Value : string.Empty;
                if (!string.IsNullOrEmpty(value))
                {
                    var dtConverted = TimeZoneInfo.ConvertTimeFromUtc(DateTime.Parse(value, CultureInfo.InvariantCulture.DateTimeFormat), userTimeZone);
                    // The "s" format writes a sortable yyyy-MM-ddTHH:mm:ss value with no zone
                    // suffix.
                    respondent.Attributes["callbackdate"].Value = dtConverted.ToString("s", CultureInfo.InvariantCulture);
                }
            }
            catch { }

            try
            {
                // Follows the same parse, convert and "s" rewrite as callbackdate.
                string value = respondent.Attributes.ContainsKey("appointmentdate") ? respondent.Attributes["appointmentdate"].Value : string.Empty;
                if (!string.IsNullOrEmpty(value))
                {
                    var dtConverted = TimeZoneInfo.ConvertTimeFromUtc(DateTime.Parse(value, CultureInfo.InvariantCulture.DateTimeFormat), userTimeZone);
                    respondent.Attributes["appointmentdate"].Value = dtConverted.ToString("s", CultureInfo.InvariantCulture);
                }
            }
            catch { }

            try
            {
                // Follows the same parse, convert and "s" rewrite as callbackdate.
                string value = respondent.Attributes.ContainsKey("accessexpiration") ? respondent.Attributes["accessexpiration"].Value : string.Empty;
                if (!string.IsNullOrEmpty(value))
                {
                    var dtConverted = TimeZoneInfo.ConvertTimeFromUtc(DateTime.Parse(value, CultureInfo.InvariantCulture.DateTimeFormat), userTimeZone);
                    respondent.Attributes["accessexpiration"].Value = dtConverted.ToString("s", CultureInfo.InvariantCulture);
                }
            }
            catch { }

            // Add SurveyLink
            if (respondent != null && respondent.Attributes.ContainsKey("surveylink"))
                SetSurveyLink(respondent);
            // Returns null when the end of the document was reached without finding a respondent.
            return respondent;
        }

        /// <summary>
        /// Return the public URL for SurveyEngine
        /// </summary>
        /// <param name="surveyId"></param>
        /// <returns></returns>
        string GetSurveyEngineUrl(int surveyId)
        {
            // Only the first call queries the survey link, because after that surveyUrl is no
            // longer empty.
            if (string.IsNullOrEmpty(surveyUrl))
                surveyUrl = DataContext.Current.Survey.GetSurveyLink(surveyId);
            return surveyUrl;
        }

        /// <summary>
        /// Build the unique link for the survey
        /// </summary>
        void SetSurveyLink(DTSXMLRespondent respondent)
        {
            // The value is split into version;surveyId;token segments. Segments after the third
            // are ignored.
            var link = respondent.Attributes["surveylink"].Value.Split(';');
            int surveyVersion = 0;
            int surveyId = 0;
            int respondentId = 0;

            // The link is rewritten only when there are at least three segments and the version,
            // survey id and caseid all parse as integers. Otherwise it is left as read. A missing
            // caseid makes the indexer throw, and Read ends with Error.
            if (link.Length > 2 && int.TryParse(link[0], out surveyVersion) &&
                int.TryParse(link[1], out surveyId) &&
                int.TryParse(respondent.Attributes["caseid"].Value, out respondentId))
            {
                var token = link[2];
                // The value becomes the engine URL with an st query parameter built by Encrypter
                // from the version, survey id, token and case id.
                respondent.Attributes["surveylink"].Value = string.Format("{0}?st={1}", GetSurveyEngineUrl(surveyId),
                 Evsano.Utilities.Encrypter.GetEncryptedSurveyToken(surveyVersion, surveyId, 0, token, 0, respondentId));
            }
        }

		#endregion Methods

		#region Properties (4)

		/// <summary>
		/// Exception (if any) raised while reading the source file.
		/// </summary>
		public System.Exception LastException
        {
            get { return this.lastException; }
        }

        /// <summary>
        /// Progress (0% to 100%) while reading the source file.
        /// </summary>
        public double Progress
        {
            // Runs from 0 to 100. It reaches 100 only on Done, not when the read ends in Error.
            get { return this.progress; }
        }

        /// <summary>
        /// Status of the reading (e.g.: Still reading, Done, Error)
        /// </summary>
        public DTSXMLReaderStatus Status
        {
            // Reports Reading before Read has been called, as well as while it runs.
            get { return this.status; }
        }

        #endregion Properties
    }
}
