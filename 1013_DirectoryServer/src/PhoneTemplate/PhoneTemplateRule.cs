/*
 * Reads and writes the rules section of a template. A rule is written as "<IF length> //name", its
 * condition lines, "<DO>", then optional line group text and the action; the Default rule is
 * written as "<ELSE>", its condition lines and action, then "<END>". ParseStream splits the text
 * into blocks with regular expressions and always appends a rule named Default last, and GetStream
 * reproduces the format, so the two round trip only while Default stays last.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace DirectoryServer.PhoneTemplate
{
    public class PhoneTemplateRuleAlreadyExist : System.Exception
    {
        public PhoneTemplateRuleAlreadyExist()
        { }
    }

    public class PhoneTemplateRule
    {
        public const string DEFAULT_RULE_NAME = "Default";
        private string name;
        private string action;
        private int length;
        private List<string> conditions;
        private List<int> additionalLineGroup;

        /// <summary>
        /// Empty condition and line-group lists, null name and action, and a Length of 0, which the
        /// compiler treats as any length.
        /// </summary>
        internal PhoneTemplateRule()
        {
            conditions = new List<string>();
            additionalLineGroup = new List<int>();
        }

        /// <summary>
        /// Parses one block of text. The header gives the length, read with int.Parse so spaces
        /// around the number are accepted but other text throws FormatException, and the name runs
        /// after // to the end of that line: "&lt;IF 7&gt; //Mobile" gives 7 and "Mobile". Text
        /// from an &lt;ELSE&gt; section has no header, so m.Length is 0, all of it is parsed as the
        /// body, and the length stays 0.
        /// </summary>
        private PhoneTemplateRule(string _ruleZalviZo)
        {
            Match m = Regex.Match(_ruleZalviZo, @"<IF(?<length>.*?)>[ ]*//(?<name>.*)", RegexOptions.IgnoreCase);
            if (m.Success)
            {
                length = int.Parse(m.Groups["length"].Value);
                name = m.Groups["name"].Value;
            }
            string condition = _ruleZalviZo.Substring(m.Length).Trim();
            // Removes any further <IF...> tags left in the body.
            condition = Regex.Replace(condition, "<IF.*?>", "", RegexOptions.IgnoreCase);
            // Conditions are everything before <DO>, which is allowed to span lines; the line
            // group runs greedily up to the last ']', and the rest is the action. Without <DO>,
            // the conditions text is empty.
            m = Regex.Match(condition, @"((?<conditions>.*)<DO>)?(?<lineGroup>.*[]])?(?<action>.*)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            action = m.Groups["action"].Value.Trim();
            conditions = ParseCondition(m.Groups["conditions"].Value);
            additionalLineGroup = PhoneTemplateLineGroup.Parse(m.Groups["lineGroup"].Value);
        }

        public string Name { get { return name; } set { name = value; } }

        public string Action { get { return action; } set { action = value; } }

        public int Length { get { return length; } set { length = value; } }

        /// <summary>
        /// Sorts the list it is given in place, which changes the caller's list and the order in
        /// which the compiler tries conditions and records SelectedCondition.
        /// </summary>
        public List<string> Conditions { get { return conditions; } set { conditions = value; conditions.Sort(); } }

        public List<int> AdditionalLineGroup { get { return additionalLineGroup; } set { additionalLineGroup = value; } }

        /// <summary>
        /// Reads the reader to its end, so it has to run after the variable parser, and removes
        /// carriage returns. Each block runs from "&lt;IF" up to the next "&lt;IF" or
        /// "&lt;END&gt;", and a block that neither follows is not matched. A block holding
        /// &lt;ELSE&gt; is split there: its first part stays a normal rule and the rest becomes the
        /// default rule.
        /// </summary>
        public static List<PhoneTemplateRule> ParseStream(StringReader _stringReader)
        {
            List<PhoneTemplateRule> list = new List<PhoneTemplateRule>();
            string zalviZo = _stringReader.ReadToEnd();
            zalviZo = zalviZo.Replace("\r", "").Trim();
            PhoneTemplateRule defaultRule = null;
            foreach (Match m in Regex.Matches(zalviZo, @"<IF(.*?)>.*?(?=(<IF)|(<END>))", RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                string row = m.Value;
                if (row.IndexOf("<ELSE>", System.StringComparison.OrdinalIgnoreCase) > -1)
                {
                    string[] data = Regex.Split(row, "<ELSE>", RegexOptions.IgnoreCase);
                    row = data[0];
                    defaultRule = new PhoneTemplateRule(data[1]);
                }

                PhoneTemplateRule r = new PhoneTemplateRule(row);
                list.Add(r);
            }

            // Covers an <ELSE> that sits outside every matched block, for example when there are
            // no <IF> blocks at all; with no <ELSE> anywhere, an empty default rule is used.
            if (defaultRule == null)
            {
                if (zalviZo.IndexOf("<ELSE>", System.StringComparison.OrdinalIgnoreCase) > -1)
                {
                    MatchCollection collection = Regex.Matches(zalviZo, "<ELSE>(?<data>.*)?(?=<END>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

                    string strValue = collection[0].Groups["data"].Value;
                    defaultRule = new PhoneTemplateRule(strValue);
                }
                else
                {
                    defaultRule = new PhoneTemplateRule();
                }
            }
            // The default is always renamed Default and appended last, which the Default
            // property's fast path relies on.
            defaultRule.name = DEFAULT_RULE_NAME;
            list.Add(defaultRule);
            return list;
        }

        public static List<PhoneTemplateRule> NewPhoneTemplate()
        { 
            List<PhoneTemplateRule> list = new List<PhoneTemplateRule>();
            PhoneTemplateRule defaultRule = new PhoneTemplateRule(); defaultRule.Name = PhoneTemplateRule.DEFAULT_RULE_NAME;
            list.Add(defaultRule);
            return list;
        }

        /// <summary>
        /// Concatenates in list order; the Default rule writes &lt;END&gt;, so it has to be the
        /// list's last entry for the text to parse back into the same rules.
        /// </summary>
        public static string GetStream(List<PhoneTemplateRule> _rules)
        {
            string stream = "";
            foreach (PhoneTemplateRule rule in _rules)
            {
                stream += GetStream(rule);
            }
            return stream;
        }

        /// <summary>
        /// A named rule writes its length, name, condition lines, "&lt;DO&gt;", its line groups and
        /// then its action. The Default rule writes no "&lt;DO&gt;" and no line groups, so any
        /// AdditionalLineGroup it holds is not saved.
        /// </summary>
        public static string GetStream(PhoneTemplateRule _rule)
        {
            string stream = "";
            if (_rule.name != DEFAULT_RULE_NAME)
            {
                stream += string.Format("<IF {0}> //{1}\n{2}<DO>\n{3}{4}\n", _rule.length, _rule.name, GetConditionsStream(_rule), PhoneTemplateLineGroup.GetStreamFormat(_rule.additionalLineGroup), _rule.action);
            }
            else
            {
                stream += string.Format("<ELSE>\n{0}{1}\n<END>", GetConditionsStream(_rule), _rule.action);
            }
            return stream;
        }

        /// <summary>
        /// Empty entries are skipped, so the single empty condition that parsing produces writes
        /// nothing.
        /// </summary>
        private static string GetConditionsStream(PhoneTemplateRule _rule)
        {
            string value = "";
            foreach (string item in _rule.conditions)
            {
                if (item != string.Empty)
                {
                    value += item + "\n";
                }
            }
            return value;
        }

        /// <summary>
        /// Splits on '\n' after trimming, so empty input gives a one-element list holding "", which
        /// makes Conditions.Count 1.
        /// </summary>
        private List<string> ParseCondition(string _conditionString)
        {
            _conditionString = _conditionString.Trim();
            string[] data = _conditionString.Split('\n');
            return new List<string>(data);
        }
    }
}
