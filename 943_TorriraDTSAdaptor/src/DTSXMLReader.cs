/*
 * Streams a respondent XML file forward-only and turns each Respondent element into a
 * DTSXMLRespondent handed to OnRespondentRead subscribers. Read opens the file, calls
 * FillRespondent until it returns null, and closes the reader in every case. FillRespondent and
 * ReadCall share one XmlTextReader: each expects it on the element it parses and moves back there
 * with MoveToElement after walking the attributes. Responses nested in a non-empty Historic
 * element go to the call ReadCall returns, all others to the respondent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Torrira.DTS.Adaptor.DtsRespondentXmlReader
{
    /// <summary>
    /// Name and value of an attribute of a respondent node.
    /// </summary>
    public class DTSXMLAttribute
    {
        /// <summary>
        /// Stores the pair as given. FillRespondent passes the attribute's own name, and ReadCall
        /// passes the name with the call rank appended.
        /// </summary>
        public DTSXMLAttribute(string _name, string _value)
        {
            Name = _name;
            Value = _value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// One mention of a response: its content and open-end text.
    /// </summary>
    public class DTSXMLMention
    {
        /// <summary>
        /// Name receives the question alias when DTSRespondentCall.AddResponse builds the mention.
        /// </summary>
        public DTSXMLMention(string _name, string _rpsContent, string _rpsOpenEnd)
        {
            Name = _name;
            RpsContent = _rpsContent;
            RpsOpenEnd = _rpsOpenEnd;
        }

        public string Name { get; set; }
        public string RpsContent { get; set; }
        public string RpsOpenEnd { get; set; }
    }

    /// <summary>
    /// One matrix cell of a response, holding its mentions keyed by mention index.
    /// </summary>
    public class DTSXMLMatrix
    {
        /// <summary>
        /// Keyed by mention index. The getter returns this same dictionary, and
        /// DTSRespondentCall.AddResponse adds to it only when the index is new.
        /// </summary>
        private readonly Dictionary<int, DTSXMLMention> mentions = new Dictionary<int, DTSXMLMention>();

        public DTSXMLMatrix(long _index)
        {
            Index = _index;
        }

        public long Index { get; set; }

        public Dictionary<int, DTSXMLMention> Mentions
        {
            get { return mentions; }
        }
    }

    /// <summary>
    /// Reads the respondent XML written by the XML export
    /// (&lt;Respondent attributes...&gt;&lt;Response rpsquestion rpsmatrix rpsmention rpscontent rpsopened/&gt;
    /// &lt;Historic his... /&gt;&lt;/Respondent&gt;) and raises <see cref="OnRespondentRead"/> for each respondent.
    /// A missing content or open-end reads as empty. Each attribute of the n-th Historic node is
    /// also kept on the respondent as name + n (e.g. hiscalldate2).
    /// </summary>
    public class DTSXMLReader
    {
        /// <summary>
        /// Reading holds from construction until Read ends. The status becomes Finished after the
        /// loop, an abort included, or Error when anything throws.
        /// </summary>
        public enum DTSXMLReaderStatus
        {
            Reading,
            Finished,
            Error,
        }

        private readonly string sourceFileName;
        private StreamReader xmlFile;
        private XmlTextReader xmlReader;
        private DTSXMLReaderStatus status = DTSXMLReaderStatus.Reading;
        private Exception lastException;
        private double progress;

        public DTSXMLReader(string _sourceFileName)
        {
            sourceFileName = _sourceFileName;
        }

        /// <summary>
        /// Raised inside Read's try block, so an exception thrown by a handler stops the reading
        /// and sets the status to Error.
        /// </summary>
        public event RespondentReadDelegate OnRespondentRead;

        public DTSXMLReaderStatus Status { get { return status; } }
        public Exception LastException { get { return lastException; } }
        public double Progress { get { return progress; } }

        public void Read()
        {
            Read(null);
        }

        /// <summary>
        /// Reads the whole file; stops early when the observer is aborted. A failure is kept in
        /// <see cref="LastException"/> with the status Error, and is not thrown.
        /// </summary>
        public void Read(DTSTaskObserver _observer)
        {
            try
            {
                xmlFile = new StreamReader(sourceFileName);
                // A null XmlResolver keeps external DTDs and entities from being fetched.
                // WhitespaceHandling.None drops whitespace nodes, so each Read lands on markup.
                xmlReader = new XmlTextReader(xmlFile) { XmlResolver = null, WhitespaceHandling = WhitespaceHandling.None };
                long length = xmlFile.BaseStream.Length;
                int count = 0;
                DTSXMLRespondent respondent;
                // The abort check runs after a respondent is parsed but before it is raised, so
                // that respondent is neither delivered nor counted.
                while ((respondent = FillRespondent()) != null)
                {
                    if (_observer != null && _observer.Aborted)
                    {
                        break;
                    }
                    OnRespondentRead?.Invoke(respondent);
                    count++;
                    // Position is that of the underlying stream, which the StreamReader fills in
                    // buffered blocks, so the percentage moves in steps. For example, 1000 of 2000
                    // bytes gives 50, and an empty file gives 100.
                    progress = length > 0 ? (double)xmlFile.BaseStream.Position / length * 100 : 100;
                    if (_observer != null)
                    {
                        _observer.ProgressPercentage = progress;
                    }
                }
                if (_observer != null)
                {
                    _observer.CaseCount = count;
                }
                // Also reached after an abort, so the status is then Finished and the progress 100
                // although the file was not read to its end.
                status = DTSXMLReaderStatus.Finished;
                progress = 100;
            }
            catch (Exception ex)
            {
                status = DTSXMLReaderStatus.Error;
                lastException = ex;
            }
            finally
            {
                // Runs after success and failure alike. Close nulls both fields, so a second call
                // does nothing.
                Close();
            }
        }

        public void Close()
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
        /// Reads the next Respondent element, or returns null at the end of the file.
        /// </summary>
        private DTSXMLRespondent FillRespondent()
        {
            // On the first call the reader is still before the document, so this advances to the
            // first Respondent start tag. Later calls start just after the previous respondent.
            while (!(xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "Respondent"))
            {
                if (!xmlReader.Read())
                {
                    return null;
                }
            }

            DTSXMLRespondent respondent = new DTSXMLRespondent();
            // Taken before moving onto the attributes, because a self-closing Respondent element
            // has no end tag and must skip the body loop.
            bool isEmpty = xmlReader.IsEmptyElement;
            for (bool more = xmlReader.MoveToFirstAttribute(); more; more = xmlReader.MoveToNextAttribute())
            {
                respondent.Attributes[xmlReader.Name] = new DTSXMLAttribute(xmlReader.Name, xmlReader.Value);
            }
            xmlReader.MoveToElement();

            // Call that receives the following Response elements; null means they belong to the
            // respondent itself.
            DTSRespondentCall currentCall = null;
            while (!isEmpty && xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name == "Respondent")
                {
                    break;
                }
                // Closing a Historic element sends any later Response back to the respondent.
                if (xmlReader.NodeType == XmlNodeType.EndElement && xmlReader.Name == "Historic")
                {
                    currentCall = null;
                }
                if (xmlReader.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                if (xmlReader.Name == "Response")
                {
                    string question = xmlReader.GetAttribute("rpsquestion");
                    long matrix;
                    // A missing or unparsable rpsmatrix or rpsmention counts as 1, parsed with the
                    // current culture.
                    if (!long.TryParse(xmlReader.GetAttribute("rpsmatrix"), out matrix)) matrix = 1;
                    int mention;
                    if (!int.TryParse(xmlReader.GetAttribute("rpsmention"), out mention)) mention = 1;
                    string content = xmlReader.GetAttribute("rpscontent") ?? string.Empty;
                    string openEnd = xmlReader.GetAttribute("rpsopened") ?? string.Empty;
                    if (currentCall != null)
                    {
                        currentCall.AddResponse(question, matrix, mention, content, openEnd);
                    }
                    else
                    {
                        respondent.AddResponse(question, matrix, mention, content, openEnd);
                    }
                }
                else if (xmlReader.Name == "Historic")
                {
                    currentCall = ReadCall(respondent);
                }
                else if (xmlReader.Name == "Note")
                {
                    DateTime noteDate;
                    // Dates parse with the invariant culture, and a failed parse leaves
                    // DateTime.MinValue. A missing notmatrix leaves 0. Collect mode and
                    // modified-by are always passed as 0.
                    DateTime.TryParse(xmlReader.GetAttribute("notdatetime"), CultureInfo.InvariantCulture, DateTimeStyles.None, out noteDate);
                    int noteMatrix;
                    int.TryParse(xmlReader.GetAttribute("notmatrix"), out noteMatrix);
                    DateTime modified;
                    DateTime.TryParse(xmlReader.GetAttribute("modified"), CultureInfo.InvariantCulture, DateTimeStyles.None, out modified);
                    respondent.BaseRespondent.AddNote(noteDate, xmlReader.GetAttribute("notinterv"), xmlReader.GetAttribute("notquestion"),
                        noteMatrix, xmlReader.GetAttribute("notnote"), 0, 0, modified);
                }
            }
            // Moves past this respondent, so the next call starts after it.
            xmlReader.Read();
            return respondent;
        }

        /// <summary>
        /// Adds the call of a Historic node to the respondent and copies its attributes as
        /// name + call rank. Returns the call when responses may follow inside the node.
        /// </summary>
        private DTSRespondentCall ReadCall(DTSXMLRespondent _respondent)
        {
            // Read before the attribute walk. An empty Historic has no end tag to reset the
            // current call, so null is returned for it.
            bool isEmpty = xmlReader.IsEmptyElement;
            // The rank is one more than the respondent's CallCount before this call is added. With
            // CallCount 1, hiscalldate is copied as hiscalldate2.
            int rank = _respondent.CallCount + 1;
            for (bool more = xmlReader.MoveToFirstAttribute(); more; more = xmlReader.MoveToNextAttribute())
            {
                string name = xmlReader.Name + rank.ToString(CultureInfo.InvariantCulture);
                // An existing key wins, so an attribute already present under that name is kept.
                if (!_respondent.Attributes.ContainsKey(name))
                {
                    _respondent.Attributes.Add(name, new DTSXMLAttribute(name, xmlReader.Value));
                }
            }
            xmlReader.MoveToElement();

            int number, duration, pause, wait, dialingMode, timeSlot;
            // Each number falls back to 0 when absent or unparsable. Attribute names are matched
            // case-sensitively, as DialingMode, Notes and hisCaseResult are spelled here.
            int.TryParse(xmlReader.GetAttribute("hiscallnumber"), out number);
            int.TryParse(xmlReader.GetAttribute("hiscallduration"), out duration);
            int.TryParse(xmlReader.GetAttribute("hispausetime"), out pause);
            int.TryParse(xmlReader.GetAttribute("hiswaittime"), out wait);
            int.TryParse(xmlReader.GetAttribute("DialingMode"), out dialingMode);
            int.TryParse(xmlReader.GetAttribute("histimeslot"), out timeSlot);
            DateTime callDate, nextCallBack;
            DateTime.TryParse(xmlReader.GetAttribute("hiscalldate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out callDate);
            DateTime.TryParse(xmlReader.GetAttribute("hisnextcallback"), CultureInfo.InvariantCulture, DateTimeStyles.None, out nextCallBack);
            _respondent.BaseRespondent.AddCall(number, callDate, duration, xmlReader.GetAttribute("hisinterviewer"),
                xmlReader.GetAttribute("hisresult"), xmlReader.GetAttribute("hisstartquestion"), xmlReader.GetAttribute("hisendquestion"),
                pause, wait, xmlReader.GetAttribute("hisphone"), dialingMode, xmlReader.GetAttribute("Notes"), timeSlot,
                xmlReader.GetAttribute("hisCaseResult"), nextCallBack);
            // Takes index CallCount - 1 of the base respondent, for example index 2 once it holds
            // three calls.
            return isEmpty ? null : _respondent.BaseRespondent.GetCall(_respondent.BaseRespondent.CallCount - 1);
        }
    }
}
