/*
 * Holds template variables $1 to $9 in an array indexed directly by variable number, with slot 0
 * never returned. The stream form is one line with the number, then one line of optional line
 * group text ending in ']' followed by the digits. ParseStream stops at the first line that is not
 * a number from 1 to 9, and GetStream always writes all nine entries and then blank lines, which
 * end the section before the rules.
 */
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace DirectoryServer.PhoneTemplate
{
    public class PhoneTemplateVarCollection
    {
        /// <summary>
        /// Size 10 so that variable number i maps straight to index i.
        /// </summary>
        private PhoneTemplateVar[] _variables = new PhoneTemplateVar[10];

        /// <summary>
        /// Creates an empty variable for each number from PhoneTemplateLineGroup.GetLineNumbers;
        /// any number of 10 or more would throw IndexOutOfRangeException here.
        /// </summary>
        internal PhoneTemplateVarCollection()
        {
            System.Collections.Generic.List<int> tempList = PhoneTemplateLineGroup.GetLineNumbers();
            foreach (int i in tempList)
            {
                _variables[i] = new PhoneTemplateVar();
            }
        }

        /// <summary>
        /// One row per slot that is set, in GetLineNumbers order, with the name written as "$" plus
        /// the number.
        /// </summary>
        public DataTable GetDataTable()
        {
            DataTable dt = new DataTable("PhoneTemplateVariables");
            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn("Var"),
                new DataColumn ("Digits"),
                new DataColumn ("LineGroupPriotrity")});
            System.Collections.Generic.List<int> tempList = PhoneTemplateLineGroup.GetLineNumbers();

            foreach (int i in tempList)
            {
                PhoneTemplateVar v = _variables[i];
                if (v != null)
                {
                    dt.Rows.Add(new object[] {
                    "$" + i,
                    v.Digits,
                    PhoneTemplateLineGroup.GetStreamFormat(v.LineGroupPriority) });
                }
            }
            return dt;
        }

        /// <summary>
        /// Drops the first character without checking what it is, so "$3" gives variable 3; text
        /// that does not parse as an int throws InvalidDataException.
        /// </summary>
        public PhoneTemplateVar GetVariable(string _id)
        {
            int id = 0;
            if (!int.TryParse(_id.Remove(0, 1), out id))
            {
                throw new System.IO.InvalidDataException("Format should be : $X, where x is any number");
            }
            return GetVariable(id);
        }

        /// <summary>
        /// Accepts only 1 to 9; a slot that was never filled returns null.
        /// </summary>
        public PhoneTemplateVar GetVariable(int _index)
        {
            if (_index <= 0 || _index > 9)
            {
                throw new System.ArgumentOutOfRangeException("_index", "Index should be between 1 and 9");
            }
            return _variables[_index];
        }

        /// <summary>
        /// Each pass reads a number line and then its payload line. Everything up to and including
        /// the last ']' in the payload is line group text and the rest is digits. The loop stops on
        /// the first line that is not 1 to 9, such as the blank line GetStream writes after
        /// variable 9, or on the reader's end, and it leaves the reader positioned just after that
        /// line for the rule parser.
        /// </summary>
        public static PhoneTemplateVarCollection ParseStream(StringReader _zalviZo)
        {
            PhoneTemplateVarCollection collection = new PhoneTemplateVarCollection();
            string vars = _zalviZo.ReadLine();
            for (int i = -1; int.TryParse(vars, out i) && (i >= 1) && (i <= 9); vars = _zalviZo.ReadLine())
            {
                Match m = Regex.Match(_zalviZo.ReadLine(), "(?<lineGroup>.*[]])?(?<digits>.*)");
                PhoneTemplateVar v = new PhoneTemplateVar();
                v.LineGroupPriority = new System.Collections.Generic.List<int>(PhoneTemplateLineGroup.Parse(m.Groups["lineGroup"].Value));
                v.Digits = m.Groups["digits"].Value;
                collection._variables[i] = v;
            }
            return collection;
        }

        public static string GetStream(PhoneTemplateVarCollection _variables)
        {
            return _variables.GetStream();
        }

        /// <summary>
        /// Always writes numbers 1 to 9. A null slot writes an empty payload line, which
        /// ParseStream reads back as an empty variable rather than null. The trailing blank lines
        /// end the variable section on reparse.
        /// </summary>
        public string GetStream()
        {
            string stream = "";
            for (int i = 1; i <= 9; i++)
            {
                if (_variables[i] != null)
                {
                    stream += i.ToString() + "\n" + PhoneTemplateLineGroup.GetStreamFormat(_variables[i].LineGroupPriority) + _variables[i].Digits + "\n";
                }
                else
                {
                    stream += i.ToString() + "\n\n";
                }
            }
            stream += "\n\n\n\n";
            return stream;
        }
    }
}
