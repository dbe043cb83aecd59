/*
 * Lists data transfer adaptor kinds. Each member from Csv onward carries a Description attribute
 * holding an adaptor identifier string. None, value zero, carries no Description, so code that
 * reads the attribute for None gets no result.
 */
using System.ComponentModel;

namespace CommandCenter.API.Enums
{
    public enum DtsTypes
    {
        None = 0,
        [Description("TORRIRA.DTS.ADAPTOR.CSV")]
        Csv = 1,
        [Description("TORRIRA.DTS.ADAPTOR.CSVEX")]
        CsvEx = 2,
        [Description("TORRIRA.DTS.ADAPTOR.XML")]
        Xml = 3,
        [Description("TORRIRA.DTS.ADAPTOR.SAV")]
        Sav = 4,
        [Description("TORRIRA.DTS.ADAPTOR.TXT")]
        Txt = 5,
        [Description("TORRIRA.DTS.ADAPTOR.INTERVIEWERSQL")]
        InterviewerSql = 6,
        [Description("TORRIRA.DTS.ADAPTOR.PNT")]
        Pnt = 7,
        [Description("TORRIRA.DTS.ADAPTOR.COMMANDCENTER")]
        CommandCenter = 8,
        [Description("TORRIRA.DTS.ADAPTOR.ACCESS")]
        Access = 9,
        [Description("TORRIRA.DTS.ADAPTOR.RESPONDENTGENERATOR")]
        RespondentGenerator = 10,
        [Description("TORRIRA.DTS.ADAPTOR.OPENEND")]
        OpendendCsv = 11,
        [Description("TORRIRA.DTS.ADAPTOR.SEQ")]
        Seq = 12,
        /// <summary>
        /// MarketSight's description keeps mixed case, unlike the upper-case text of the others.
        /// </summary>
        [Description("TORRIRA.DTS.ADAPTOR.MarketSight")]
        MarketSight = 13
    }
}
