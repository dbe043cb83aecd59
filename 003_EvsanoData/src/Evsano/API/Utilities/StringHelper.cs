using System;
using System.Text.RegularExpressions;

namespace Evsano.API.Utilities
{
    public class StringHelper
    {
        public static string CreateNewName(string name, bool increment = true)
        {
            // "Report_3" becomes "Report_4". "Report" becomes "Report_2". With increment false,
            // "Report_3" becomes "Report_3_2".
            var matches = Regex.Match(name, "_[0-9]+$"); //Get Match for last instance of _ following one or more numbers
            if (!matches.Success || !increment)
                return name + "_2";

            // A suffix too large for Int32, such as "_99999999999", makes Convert.ToInt32 throw
            // OverflowException.
            return name.Substring(0, matches.Index + 1) + (Convert.ToInt32(name.Substring(matches.Index + 1)) + 1).ToString(); //Return string, incremented by 1
        }
    }
}
