/*
 * Names DTS adaptor formats. Every member except None carries a Description holding an adaptor
 * identifier, which can be read through DescriptionAttribute. None is 0, Csv is 1, and the rest
 * count on to Seq at 12.
 */
namespace Evsano.API.Projects
{
    using System.ComponentModel;

    public enum DtsTypes
    {
        None=0,
        [Description("TORRIRA.DTS.ADAPTOR.CSV")]
        Csv=1,
        [Description("TORRIRA.DTS.ADAPTOR.CSVEX")]
        CsvEx,
        [Description("TORRIRA.DTS.ADAPTOR.XML")]
        Xml,
        [Description("TORRIRA.DTS.ADAPTOR.SAV")]
        Sav,
        [Description("TORRIRA.DTS.ADAPTOR.TXT")]
        Txt,
        [Description("TORRIRA.DTS.ADAPTOR.INTERVIEWERSQL")]
        InterviewerSql,
        [Description("TORRIRA.DTS.ADAPTOR.PNT")]
        Pnt,
        [Description("TORRIRA.DTS.ADAPTOR.COMMANDCENTER")]
        CommandCenter,
        [Description("TORRIRA.DTS.ADAPTOR.ACCESS")]
        Access,
        /// <summary>
        /// The Description reads RESPONDENTGENERATOR although the member is CaseGenerator, so
        /// matching by description needs that string.
        /// </summary>
        [Description("TORRIRA.DTS.ADAPTOR.RESPONDENTGENERATOR")]
        CaseGenerator,
        [Description("TORRIRA.DTS.ADAPTOR.OPENEND")]
        OpendendCsv,
        [Description("TORRIRA.DTS.ADAPTOR.SEQ")]
        Seq
    }
}
