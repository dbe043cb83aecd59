/*
 * Extends the generic XML reader for the EvsanoSurvey export by overriding two callbacks that copy
 * the attributes of the current element onto a DTSRespondent. Each callback acts only when the
 * underlying xmlReader is on the matching element, historicElement for calls and responseElement
 * for answers, and does nothing otherwise. The constants hold the attribute names read from those
 * elements.
 */
using System;
using Torrira.Business.DataProcessing.Adaptor.XML;
using Evsano.API;

namespace Torrira.Business.DataProcessing.Adaptor.EvsanoSurvey
{
    /// <summary>
    /// derived from the standard XML reader
    /// </summary>
    public class Reader : Torrira.Business.DataProcessing.Adaptor.XML.Reader
    {
        const string HISCALLNUMBER_ATTRIBUTE = "hiscallnumber";
        const string HISRESULT_ATTRIBUTE = "hisresult";
        const string HISCALLDATE_ATTRIBUTE = "hiscalldate";
        const string HISCALLDURATION_ATTRIBUTE = "hiscallduration";
        const string HISSTARTQUESTION_ATTRIBUTE = "hisstartquestion";
        const string HISENDQUESTION_ATTRIBUTE = "hisendquestion";

        const string DEVICE_ATTRIBUTE = "devicetype";
        const string DEVICEOS_ATTRIBUTE = "deviceos";
        const string DEVICEOSVERSION_ATTRIBUTE = "deviceosversion";
        const string DEVICEBROWSER_ATTRIBUTE = "devicebrowser";
        const string DEVICEBROWSERVERSION_ATTRIBUTE = "devicebrowserversion";
        const string LOCATIONLONGITUDE_ATTRIBUTE = "locationlongitude";
        const string LOCATIONLATITUDE_ATTRIBUTE = "locationlatitude";

        const string RESPONSEQUESTION_ATTRIBUTE = "rpsquestion";
        const string RESPONSEMATRIX_ATTRIBUTE = "rpsmatrix";
        const string RESPONSEMENTION_ATTRIBUTE = "rpsmention";
        const string RESPONSECONTENT_ATTRIBUTE = "rpscontent";
        const string RESPONSEOPENEND_ATTRIBUTE = "rpsopened";

		public Reader( DTSBaseImportTaskConfiguration _config ) : base(_config)
		{ }

        /// <summary>
        /// Adds one call per history element. The call date is read as local time in the zone with
        /// id _userTimeZone and converted to UTC, so 14:00 in a UTC+2 zone is stored as 12:00. Call
        /// number and duration must be present integers or Int32.Parse throws; device fields fall
        /// back to Unknown; missing coordinates become 0, and present ones are parsed with the
        /// current culture's decimal format.
        /// </summary>
        public override void FillRespondentWithCallHistory(DTSRespondent _respondent, string _userTimeZone)
        {
            if (xmlReader.Name.Equals(historicElement))
            {
                _respondent.AddCall(Int32.Parse(xmlReader.GetAttribute(HISCALLNUMBER_ATTRIBUTE)),
                                   TimeZoneInfo.ConvertTimeToUtc(DateTime.Parse(xmlReader.GetAttribute(HISCALLDATE_ATTRIBUTE)), TimeZoneInfo.FindSystemTimeZoneById(_userTimeZone)),
                                   Int32.Parse(xmlReader.GetAttribute(HISCALLDURATION_ATTRIBUTE)),
                                   xmlReader.GetAttribute(HISRESULT_ATTRIBUTE),
                                   xmlReader.GetAttribute(HISSTARTQUESTION_ATTRIBUTE),
                                   xmlReader.GetAttribute(HISENDQUESTION_ATTRIBUTE),
                                    EnumHelper.SafeParse(xmlReader.GetAttribute(DEVICE_ATTRIBUTE),Evsano.API.DeviceType.Unknown),
                                    EnumHelper.SafeParse(xmlReader.GetAttribute(DEVICEOS_ATTRIBUTE),Evsano.API.DeviceOS.Unknown),
                                    xmlReader.GetAttribute(DEVICEOSVERSION_ATTRIBUTE),
                                   EnumHelper.SafeParse(xmlReader.GetAttribute(DEVICEBROWSER_ATTRIBUTE),Evsano.API.DeviceBrowserType.Unknown),
                                   xmlReader.GetAttribute(DEVICEBROWSERVERSION_ATTRIBUTE),
                                   decimal.Parse(xmlReader.GetAttribute(LOCATIONLONGITUDE_ATTRIBUTE) ?? "0"),
                                   decimal.Parse(xmlReader.GetAttribute(LOCATIONLATITUDE_ATTRIBUTE) ?? "0")
                                                   );
            }
        }

        /// <summary>
        /// Adds one response per response element; the question name is upper-cased so lookups do
        /// not depend on the export's casing, and the other attributes pass through as read, null
        /// when absent.
        /// </summary>
        public override void FillRespondentResponses(DTSRespondent _respondent)
        {
            if (xmlReader.Name.Equals(responseElement))
            {
                string questionName = xmlReader.GetAttribute(RESPONSEQUESTION_ATTRIBUTE);
                string matrix = xmlReader.GetAttribute(RESPONSEMATRIX_ATTRIBUTE);
                string forMention = xmlReader.GetAttribute(RESPONSEMENTION_ATTRIBUTE);
                string content = xmlReader.GetAttribute(RESPONSECONTENT_ATTRIBUTE);
                string openend = xmlReader.GetAttribute(RESPONSEOPENEND_ATTRIBUTE);
                _respondent.AddResponse(questionName.ToUpper(), matrix, forMention, content, openend);
            }
        }

    }
}
