/*
 * Converts line-group numbers to and from a text form where each number sits in square brackets,
 * such as "[1][3]", and lists the fixed range of line numbers 1 to 9. Every member is static and
 * the constructor is private, so the class is never instantiated. Parse reads what GetStreamFormat
 * writes, so a list survives a round trip.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DirectoryServer.PhoneTemplate
{
    /// <summary>
    /// Phone templates stores a IVR objects per line.
    /// Each line has a unique ID associated to itself.
    /// Line info includes
    /// -The group settings
    /// -Time of day, Holidays
    /// -IVRMMConnection
    /// </summary>
    public class PhoneTemplateLineGroup
    {
        public const int FIRST_LINE_NUMBER = 1;
        public const int LAST_LINE_NUMBER = 9;

        /// <summary>
        /// Private so that the static members are the only way in.
        /// </summary>
        private PhoneTemplateLineGroup() { }

        #region Functionnality
        public static List<int> GetLineNumbers()
        {
            List<int> lineGroups=new List<int>();

            for (int i = FIRST_LINE_NUMBER; i <= LAST_LINE_NUMBER; i++)
            {
                lineGroups.Add(i);
            }

            return lineGroups;       
        }

        public static List<int> Parse(string _additionalLineGroup)
        {
            // Regex.Split keeps captured groups as separate items, so "[1][3]" splits into "",
            // "1", "", "3", "" and the loop yields [1, 3]. Text outside brackets that parses as a
            // number is also kept: "5[2]" gives [5, 2]. An empty "[]" captures "" and is skipped.
            // Values are not checked against FIRST_LINE_NUMBER..LAST_LINE_NUMBER here.
            string[] splitResult = Regex.Split(_additionalLineGroup, @"[\[]([0-9]*)[\]]");
            int tmpInt;

            List<int> lineGroups = new List<int>();

            foreach (string item in splitResult)
            {
                if (item != string.Empty && int.TryParse( item, out tmpInt))
                    lineGroups.Add(tmpInt);
            }

            return lineGroups;
        }
        
        public static string GetStreamFormat(int _lineNumber)
        {
            return @"[" + _lineNumber.ToString() + "]";
        }

        /// <summary>
        /// Concatenates the bracketed form of each entry in list order: [1, 3] gives "[1][3]", and
        /// an empty list gives "".
        /// </summary>
        public static string GetStreamFormat(List<int> _lineGroups)
        {
            string finalString="";

            foreach (int lineGroup in _lineGroups)
            {
                finalString += GetStreamFormat(lineGroup);
            }

            return finalString;
        }
        #endregion
    }
}
