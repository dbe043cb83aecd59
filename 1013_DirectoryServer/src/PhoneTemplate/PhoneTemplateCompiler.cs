/*
 * Resolves a phone number against a template in two steps. GetMatchingRule walks the rules in list
 * order and takes the first whose length fits and one of whose conditions matches the start of the
 * number, falling back to the Default rule. GetDialNumber then builds the dial string from that
 * rule's action by substituting $1 to $9 variables and the uppercase letters that stand for
 * positions in the number, merging line groups along the way. Result collects the selected rule
 * and condition, the dial string, the line group text and the template checksum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DirectoryServer.PhoneTemplate
{
    public class PhoneTemplateCompiler
    {
        private PhoneTemplate template;

        /// <summary>
        /// Hidden so a compiler is only built through the constructor that takes a template.
        /// </summary>
        private PhoneTemplateCompiler() { }

        public PhoneTemplateCompiler(PhoneTemplate _templateToTest)
        { 
            template = _templateToTest;
        }

        /// <summary>
        /// Order matters: matching fills SelectedExpression, which the dial step then reads, and
        /// the checksum lets a caller tie the result to the exact template text used.
        /// </summary>
        public Result Execute(string _phoneNumber)
        {
            if (template == null)
            {
                throw new System.Exception("No phone template has been set.");
            }

            Result result = new Result();

            GetMatchingRule(_phoneNumber, result);
            GetDialNumber(_phoneNumber, result.SelectedExpression, result);
            result.Checksum = template.GetCheckSum();
            return result;
        }

        /// <summary>
        /// Same search, but with no Result to record the chosen condition in.
        /// </summary>
        public PhoneTemplateRule GetMatchingRule(string _phoneNumber)
        {
            return GetMatchingRule(_phoneNumber, null);
        }

        /// <summary>
        /// Rules with no conditions are skipped, and a rule Length of 0 accepts any number length.
        /// Only the shorter of the number and the condition is compared, with '?' matching any
        /// character, so condition "06??" matches "0612345", a short number "06" matches condition
        /// "0612", and an empty condition string compares nothing and matches any number.
        /// </summary>
        private PhoneTemplateRule GetMatchingRule(string _phoneNumber, Result _result)
        {
            int lengthToCompare = 0;
            foreach (PhoneTemplateRule rule in template.Rules)
            {
                if (rule.Conditions.Count > 0)
                {
                    if (rule.Length == 0 || (rule.Length == _phoneNumber.Length))
                    {
                        foreach (string condition in rule.Conditions)
                        {
                            lengthToCompare = _phoneNumber.Length > condition.Length ? condition.Length : _phoneNumber.Length;

                            bool isMatch = true;
                            for (int i = 0; i < lengthToCompare; i++)
                            {
                                if (condition[i] != '?' && condition[i] != _phoneNumber[i])
                                {
                                    isMatch = false;
                                    break;
                                }
                            }

                            if (isMatch)
                            {
                                if (_result != null)
                                {
                                    _result.SelectedCondition = condition;
                                    _result.SelectedExpression = rule;
                                }
                                return rule;
                            }
                        }
                    }
                }
            }

            // No rule matched, so the Default rule is used and the condition is recorded as the
            // literal "Default"; this is null when the template has no rule of that name.
            if (_result != null)
            {
                _result.SelectedCondition = "Default";
                _result.SelectedExpression = template.Default;
            }

            return template.Default;
        }

        /// <summary>
        /// Starts from the rule's own line groups and action, then resolves variables before
        /// letters, so letters inside a variable's digits are resolved as positions too. The list
        /// is copied, so merging groups never changes the rule.
        /// </summary>
        public string GetDialNumber(string _phoneNumber, PhoneTemplateRule _rule, Result _result)
        {
            List<int> lineGroup = new List<int>(_rule.AdditionalLineGroup);
            string dialNumber = _rule.Action;

            if (dialNumber == null)
            {
                return "";
            }

            // Each $1 to $9 token is replaced by that variable's digits. Replace swaps every
            // occurrence at once, and a repeated token only merges its line groups again, where
            // duplicates are skipped and first-seen order is kept.
            foreach (Match mc in Regex.Matches(_rule.Action, "([$][1-9])"))
            {
                if (mc.Success)
                {
                    PhoneTemplateVar tVar = template.Variables.GetVariable(mc.Value);
                    dialNumber = dialNumber.Replace(mc.Value, tVar.Digits);

                    foreach (int i in tVar.LineGroupPriority)
                    {
                        if (!lineGroup.Contains(i))
                        {
                            lineGroup.Add(i);
                        }
                    }

                }
            }

            // Scanning right to left, letter A stands for the number's first character, B for the
            // second and so on, and Replace fills every copy of that letter. Action "9ABC" with
            // number "0612" becomes "9061". A letter past the end of the number is deleted at that
            // position only, which leaves the indices still to be visited unchanged.
            int index = 0;
            for (int i = dialNumber.Length - 1; i >= 0; i--)
            {
                if (dialNumber[i] >= 'A' && dialNumber[i] <= 'Z')
                {
                    index = dialNumber[i] - 65;

                    if (index < _phoneNumber.Length)
                    {
                        dialNumber = dialNumber.Replace(dialNumber[i], _phoneNumber[index]);
                    }
                    else
                    {

                        dialNumber = dialNumber.Remove(i, 1);
                    }
                }
            }

            if (_result != null)
            {
                _result.DialNumber = dialNumber;
                // Line groups are stored in the same text form the rule and variable streams use.
                _result.LineGroup = PhoneTemplateLineGroup.GetStreamFormat(lineGroup);
            }

            return dialNumber;
        }

        /// <summary>
        /// Plain holder for Execute's output; SelectedCondition reads "Default" when no rule
        /// condition matched.
        /// </summary>
        public class Result
        {
            private PhoneTemplateRule selectedExpression;
            private string selectedCondition = "";
            private string dialNumber = "";
            private string lineGroup = "";
            private int checkSum;

            public Result()
            {
            }

            public PhoneTemplateRule SelectedExpression { get { return selectedExpression; } set { selectedExpression = value; } }

            public string SelectedCondition { get { return selectedCondition; } set { selectedCondition = value; } }

            public string DialNumber { get { return dialNumber; } set { dialNumber = value; } }

            public string LineGroup { get { return lineGroup; } set { lineGroup = value; } }

            public int Checksum { get { return checkSum; } set { checkSum = value; } }
        }
    }
}
