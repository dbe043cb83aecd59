/*
 * Reads respondent call history and answers from an XML source, building on the base XML reader,
 * which receives the file name and import configuration and supplies the positioned xmlReader.
 * Each override acts only when the reader sits on the element it expects. A "Historic" element
 * becomes one call added to the respondent, along with the "Response" children inside it. A
 * standalone "Response" element is written straight onto the respondent. Attribute names are fixed
 * strings, and XML attribute lookup is case-sensitive.
 */
using System;
using Torrira.DTS.Adaptor.XML;
using Torrira.DTS.Configuration;
using Torrira.Service;

namespace Torrira.DTS.Adaptor.CommandCenter
{
    public class Reader : XML.Reader
    {

        #region Private Attributes


        /// <summary>
        /// History attributes parsed here without a null check (call number, call date, duration,
        /// pause time and wait time) are required. A missing or non-numeric value throws and stops
        /// this respondent's import.
        /// </summary>
        private const string HISCALLNUMBER_ATTRIBUTE = "hiscallnumber";
        private const string HISRESULT_ATTRIBUTE = "hisresult";
        private const string HISCALLDATE_ATTRIBUTE = "hiscalldate";
        private const string HISCALLDURATION_ATTRIBUTE = "hiscallduration";
        private const string HISINTERVIEWER_ATTRIBUTE = "hisinterviewer";
        private const string HISWAITTIME_ATTRIBUTE = "hiswaittime";
        private const string HISPAUSETIME_ATTRIBUTE = "hispausetime";
        private const string HISSTARTQUESTION_ATTRIBUTE = "hisstartquestion";
        private const string HISENDQUESTION_ATTRIBUTE = "hisendquestion";
        private const string COLLECTMODE_ATTRIBUTE = "collectMode";

        /// <summary>
        /// These attributes are optional and fall back to "", 0 or DateTime.MinValue when absent.
        /// Their mixed casing, such as "DialingMode" and "NextCallBack", must match the XML
        /// exactly.
        /// </summary>
        private const string HISPHONE_ATTRIBUTE = "hisphone";
        private const string DIALINGMODE_ATTRIBUTE = "DialingMode";
        private const string NOTES_ATTRIBUTE = "Notes";
        private const string HISTIMESLOT_ATTRIBUTE = "hisTimeSlot";
        private const string HISCASERESULT_ATTRIBUTE = "hisCaseResult";
        private const string NEXTCALLBACK_ATTRIBUTE = "NextCallBack";


        /// <summary>
        /// The rpsmatrix and rpsmention attributes give the row and column of an answer, and each
        /// defaults to 1 when missing or not a number.
        /// </summary>
        private const string RESPONSEQUESTION_ATTRIBUTE = "rpsquestion";
        private const string RESPONSEMATRIX_ATTRIBUTE = "rpsmatrix";
        private const string RESPONSEMENTION_ATTRIBUTE = "rpsmention";
        private const string RESPONSECONTENT_ATTRIBUTE = "rpscontent";
        private const string RESPONSEOPENEND_ATTRIBUTE = "rpsopened";

        #endregion

        #region Construtor



        /// <summary>
        /// Forwards the source file name and import configuration to the base reader; this class
        /// adds no state of its own.
        /// </summary>
        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config): base( _sourceFileName, _config)
        {
        }

        #endregion

        #region Public Methods


        /// <summary>
        /// Expects the reader to be positioned on a "Historic" element and does nothing on any
        /// other node. _userTimeZone is used only to convert the call date to UTC.
        /// </summary>
        public override void FillRespondentWithCallHistory(DTSRespondent _respondent, int _userTimeZone)
        {
            // Test if there is any historic in this respondent
            if (xmlReader.Name.Equals("Historic"))
            {
                // Get the attributes
                int hisCallNumber = Int32.Parse(xmlReader.GetAttribute(HISCALLNUMBER_ATTRIBUTE));
                string hisResult = xmlReader.GetAttribute(HISRESULT_ATTRIBUTE);

                // Convert the user date to UTC time, because the data is store in UTC time in the DB
                DateTime theDateTime = DateTime.Parse(xmlReader.GetAttribute(HISCALLDATE_ATTRIBUTE));
                // The call date in the file is taken as user local time and converted to UTC, the
                // form stored in the database.
                DateTime hisCallDate = InternationalService.Instance.UserDateTimeToUTCDateTime(theDateTime, _userTimeZone);

                int hisCallDuration = Int32.Parse(xmlReader.GetAttribute(HISCALLDURATION_ATTRIBUTE));
                string hisInterviewer = xmlReader.GetAttribute(HISINTERVIEWER_ATTRIBUTE);
                Int32 hisPauseTime = Int32.Parse(xmlReader.GetAttribute(HISPAUSETIME_ATTRIBUTE));
                Int32 hisWaitTime = Int32.Parse(xmlReader.GetAttribute(HISWAITTIME_ATTRIBUTE));
                string hisStartQuestion = xmlReader.GetAttribute(HISSTARTQUESTION_ATTRIBUTE);
                string hisEndQuestion = xmlReader.GetAttribute(HISENDQUESTION_ATTRIBUTE);
                
                // GetAttribute is called twice, once to test for null and once to parse. An absent
                // collectMode gives 0, but a present non-numeric value throws.
                Int32 hisCollectMode = xmlReader.GetAttribute(COLLECTMODE_ATTRIBUTE) != null? Int32.Parse(xmlReader.GetAttribute(COLLECTMODE_ATTRIBUTE)) : 0;

                string hisPhone = xmlReader.GetAttribute(HISPHONE_ATTRIBUTE) ?? "";
                string dialingMode = xmlReader.GetAttribute(DIALINGMODE_ATTRIBUTE) ?? "";
                int hisTimeSlot = xmlReader.GetAttribute(HISTIMESLOT_ATTRIBUTE) != null ? Int32.Parse(xmlReader.GetAttribute(HISTIMESLOT_ATTRIBUTE)) : 0;
                string hisCaseResult = xmlReader.GetAttribute(HISCASERESULT_ATTRIBUTE) ?? "";
                // When NextCallBack is absent, DateTime.MinValue is formatted in the sortable "s"
                // pattern as "0001-01-01T00:00:00" and parsed back, so the result is
                // DateTime.MinValue.
                DateTime nextCallBack = DateTime.Parse(xmlReader.GetAttribute(NEXTCALLBACK_ATTRIBUTE) ?? DateTime.MinValue.ToString("s"));
                int DMmode;
                // An empty or absent DialingMode means mode 0. Any other text must parse as an
                // integer, or Int32.Parse throws.
                if (dialingMode == "")
                {
                    DMmode = 0;
                }
                else
                {
                    DMmode = Int32.Parse(dialingMode);
                }

                string Notes = xmlReader.GetAttribute(NOTES_ATTRIBUTE) ?? "";

                // Only the values 0, 1, 2, 4 and 8 pass; for example, DialingMode="3" throws. The
                // exception message carries ##-delimited tokens and the offending value.
                if (DMmode != 0 && DMmode != 1 && DMmode != 2 && DMmode != 4 && DMmode != 8)
                {
                    throw new Exception("##InvalidDialingMode## [##Global_History##]:" + DMmode.ToString() + "##InvalidDialingMode_PossibleValue##: 0, 1, 2, 4, 8");
                }


                // Add the values in the respondent
                _respondent.AddCall(hisCallNumber, hisCallDate, hisCallDuration, hisInterviewer, hisResult, hisStartQuestion, hisEndQuestion, hisPauseTime, hisWaitTime, hisCollectMode, hisPhone, DMmode, Notes, hisTimeSlot, hisCaseResult, nextCallBack);

                // Get the Responses
                DTSRespondentCall thisCall = _respondent.GetCall(_respondent.CallCount - 1);

                // A self-closing <Historic/> has no children and no end element. Reading on would
                // never meet the break below and would consume the elements that follow.
                if (!xmlReader.IsEmptyElement)
                {
                    // Walks the Historic subtree, adding each Response's attributes to thisCall,
                    // the call at the last index. The loop exits on the </Historic> end element,
                    // leaving the reader there, or at the end of the document.
                    while (xmlReader.Read())
                    {
                        // In the case of Responses
                        if (xmlReader.Name == "Response")
                        {
                            string rpsQuestion = xmlReader.GetAttribute(RESPONSEQUESTION_ATTRIBUTE);
                            string rpsValue = xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE);
                            string rpsMention = xmlReader.GetAttribute(RESPONSEMENTION_ATTRIBUTE);
                            string rpsContent = xmlReader.GetAttribute(RESPONSECONTENT_ATTRIBUTE);
                            string rpsOpened = xmlReader.GetAttribute(RESPONSEOPENEND_ATTRIBUTE);
                            // Example: rpsmatrix="12" gives row 12, while an absent or non-numeric
                            // value such as "x" gives row 1. The column from rpsmention follows
                            // the same rule.
                            if (!Int64.TryParse(rpsValue, out var rowId))
                            {
                                rowId = 1;
                            }

                            if (!Int32.TryParse(rpsMention, out var colId))
                            {
                                colId = 1;
                            }
                            thisCall.AddResponse(rpsQuestion, rowId, colId, rpsContent, rpsOpened);
                        }


                        // Stop at the end of the Historic element
                        if (xmlReader.Name == "Historic" && xmlReader.NodeType == System.Xml.XmlNodeType.EndElement)
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// Acts only when the reader is on a "Response" element and does not move the reader, so
        /// the caller must advance it. Unlike the history path, the answer is set on the respondent
        /// itself rather than on a call.
        /// </summary>
        public override void FillRespondentResponses(DTSRespondent _respondent)
        {
            // In the case of Responses
            if (xmlReader.Name.Equals("Response"))
            {
                string rpsQuestion = xmlReader.GetAttribute(RESPONSEQUESTION_ATTRIBUTE);
                string rpsValue = xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE);
                string rpsMention = xmlReader.GetAttribute(RESPONSEMENTION_ATTRIBUTE);
                string rpsContent = xmlReader.GetAttribute(RESPONSECONTENT_ATTRIBUTE);
                string rpsOpened = xmlReader.GetAttribute(RESPONSEOPENEND_ATTRIBUTE);

                // Uses the same defaults as the history loop: row and column fall back to 1 when
                // missing or non-numeric. Both parsing blocks must be changed together to keep
                // responses consistent.
                if (!Int64.TryParse(rpsValue, out var rowId))
                {
                    rowId = 1;
                }
                if (!Int32.TryParse(rpsMention, out var colId))
                {
                    colId = 1;
                }
                // rpsQuestion, rpsContent and rpsOpened are passed through as read and are null
                // when their attributes are absent.
                _respondent.SetValue(rpsQuestion, rowId, colId, rpsContent, rpsOpened);

            }

        }

        #endregion
    }
}
