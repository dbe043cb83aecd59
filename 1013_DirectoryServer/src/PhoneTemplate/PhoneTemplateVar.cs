/*
 * Value pair for one numbered template variable: the digit string that replaces its $n token and
 * the ordered line group numbers that the compiler appends to a dial result's groups.
 */
using System.Collections.Generic;

namespace DirectoryServer.PhoneTemplate
{
    public class PhoneTemplateVar
    {
        private List<int> lineGroupPriority;
        private string digits = "";

        public PhoneTemplateVar()
        {
            lineGroupPriority = new List<int>();
        }

        /// <summary>
        /// Keeps the given list itself rather than a copy, so later changes the caller makes to it
        /// show through here.
        /// </summary>
        public PhoneTemplateVar(string _digits, List<int> _lineGroupPriority)
        {
            digits = _digits;
            lineGroupPriority = _lineGroupPriority;
        }

        public List<int> LineGroupPriority { get { return lineGroupPriority; } set { lineGroupPriority = value; } }

        public string Digits { get { return digits; } set { digits = value; } }
    }
}
