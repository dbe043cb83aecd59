using CommandCenter.WebAPI.Utilities;
using System.Collections.Generic;

namespace CommandCenter.WebAPI.Models
{
    /// <summary>Model of the help page's section boundary (Views/Home/HelpBeginEndSection).</summary>
    public class HelpStartSection
    {
        public string CurrentSection { get; set; }
        public string CurrentSectionTitled { get; set; }
        public string LastSection { get; set; }
    }

    /// <summary>Model of the help page's list of custom types (Views/Home/HelpCustomTypes).</summary>
    public class HelpCustomTypes
    {
        public IEnumerable<CustomTypeValues> Types { get; set; }
    }

    /// <summary>Model of the help page's list of result codes (Views/Home/HelpResults).</summary>
    public class HelpResultCodes
    {
        public IEnumerable<HelpResultCode> Results { get; set; }
    }
}
