/*
 * Keeps a custom question's variables and choices in line with the HTML in its content setting.
 * UpdateQuestion scans the markup for input, textarea and option tags followed by
 * %VARIABLE:CHOICE:OPENEND% placeholders. GetFoundVariables merges the matches into private
 * Variable and Choice records, which then drive how question variables, choice lists, open ends
 * and mention limits are created or updated. Variables and choices no longer in the markup are
 * then deleted, and the base UpdateQuestion runs last in every case. Standard and mobile layouts
 * both use the standard CustomQuestion control.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using Torrira.SurveyEngine.Parser;
using System.Data;
using MelviVio.Web.Controls.Logic;
using System.Web.UI.WebControls;
using Evsano.Framework;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Manager;

namespace MelviVio.Web.Controls.Manager
{
    public class CustomQuestion : MultiVariableQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.CustomQuestion();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Standard.CustomQuestion();
        }

        public override void UpdateQuestion(IQuestionnaireContext _context, IQuestion _question, string _language, string _name, IDictionary<string, object> _settings, IDictionary<string, object> _translatableSettings, int createdBy)
        {
            // Without a content setting, variables are left as they are and only the base update
            // runs.
            if (_translatableSettings.ContainsKey("content"))
            {
                string html = Convert.ToString(_translatableSettings["content"]);

                // Matches a tag name (input with its quoted or bare type captured, textarea, or
                // option) and the first %name:choice:openend% after it; Singleline lets the gap
                // span lines. For example, <input type="checkbox" value="%FRUIT:2:other%"> gives
                // type checkbox, variable FRUIT, choice 2 and openend other.
                string input_ptn = @"<(input.*?type\s*=\s*(?:[""'](?<type>[^""']*?)[""']|(?<type>\S+))|textarea|option).*?%(?<variable>\w+):?(?<choice>\w*):?(?<openend>\w*)%";
                Regex input_re = new Regex(input_ptn, RegexOptions.IgnoreCase | RegexOptions.Singleline);

                IList<Variable> foundVariables = GetFoundVariables(input_re.Matches(html));

                foreach (Variable newVariable in foundVariables)
                {
                    if (!string.IsNullOrWhiteSpace(newVariable.Name))
                    {
                        // Existing variables are matched by name, ignoring case. A missing
                        // variable is created as Categorical when the markup gave it choices,
                        // otherwise as Text.
                        IVariable variable = _question.Variables.FirstOrDefault(v => v.Name.Equals(newVariable.Name, StringComparison.CurrentCultureIgnoreCase));
                        if (variable == null)
                        {
                            VariableType type = newVariable.Choices == null ? VariableType.Text : VariableType.Categorical;

                            variable = _context.Variables.CreateVariable(_question, type, newVariable.Name, VariableDataType.Text, true);
                        }

                        // The open-end flag is cleared first and set again only if some choice in
                        // the markup has an open-end part.
                        variable.HasOpenEnd = false;
                        if (newVariable.Choices != null)
                        {
                            foreach (var choice in newVariable.Choices)
                            {
                                // The choice list is created on first use. An existing choice with
                                // the same value is reused before a new one is added.
                                if (variable.ChoiceList == null)
                                {
                                    variable.ChoiceList = _context.ChoiceLists.CreateChoiceList(_context.QuestionnaireVersion);
                                }
                                IChoice newChoice = variable.ChoiceList.GetByValue(choice.Value);
                                if (newChoice == null)
                                {
                                    newChoice = variable.ChoiceList.AddChoice(choice.Value);
                                }
                                if (choice.HasOpenEnd)
                                {
                                    variable.HasOpenEnd = true;
                                    newChoice.OpenEnd = OpenEndType.Custom;
                                }
                                else
                                {
                                    newChoice.OpenEnd = OpenEndType.None;
                                }
                            }
                            // MaxMention changes only when checkbox choices were counted; other
                            // controls keep their existing limit.
                            if (newVariable.MaxMention > 0)
                            {
                                variable.MaxMention = newVariable.MaxMention;
                            }
                        }
                    }
                }

                // Remove the deleted variable.
                var variablesToRemove = new List<IVariable>();
                var choicesToRemove = new List<IChoice>();
                // OpenEnd-type variables are skipped, so this scan never marks them for removal.
                foreach (IVariable variable in _question.Variables.Where(x => x.VariableTypeEnum != VariableType.OpenEnd))
                {
                    Variable newVariable = foundVariables.FirstOrDefault(v => v.Name.Equals(variable.Name, StringComparison.CurrentCultureIgnoreCase));
                    if (newVariable == null)
                    {
                        variablesToRemove.Add(variable);
                    }
                    else
                    {
                        if (variable.ChoiceList != null)
                        {
                            foreach (var choice in variable.ChoiceList.Choices)
                            {
                                // A stored choice is kept only if the markup lists the same value,
                                // ignoring case. When the markup gave the variable no choices, all
                                // its stored choices are marked for deletion.
                                if (newVariable.Choices?.FirstOrDefault(c => c.Value.Equals(choice.Value, StringComparison.CurrentCultureIgnoreCase)) == null)
                                {
                                    choicesToRemove.Add(choice);
                                }
                            }
                        }
                    }
                }
                // Variable deletion receives the names found in the markup. Choice deletion waits
                // until the scan has finished, so no choice list is changed while it is being
                // enumerated.
                DeleteRemovedVariables(_context, _question, foundVariables.Select(x => x.Name));
                foreach (var choice in choicesToRemove)
                {
                    _context.ChoiceLists.DeleteChoice(choice);
                }

            }
            base.UpdateQuestion(_context, _question, _language, _name, _settings, _translatableSettings, createdBy);
        }

        /// <summary>
        /// Merges matches per variable, ignoring case, and stores names in upper case. A variable's
        /// control type comes from its first match; textarea and option matches have an empty type.
        /// Choices merge by exact value, and a repeated choice takes the open-end flag of its
        /// latest match.
        /// </summary>
        private List<Variable> GetFoundVariables(MatchCollection _matches)
        {
            List<Variable> foundVariables = new List<Variable>();

            foreach (Match match in _matches)
            {
                string variableName = match.Groups["variable"].Value;
                string controlType = match.Groups["type"].Value;

                Variable variable = foundVariables.FirstOrDefault(v => v.Name.Equals(variableName, StringComparison.CurrentCultureIgnoreCase));
                if (variable == null)
                {
                    variable = new Variable
                    {
                        Name = variableName.ToUpper(),
                        ControlType = controlType,
                        MaxMention = 0
                    };

                    foundVariables.Add(variable);
                }

                string choiceValue = match.Groups["choice"].Value;
                if (!string.IsNullOrWhiteSpace(choiceValue))
                {
                    if (variable.Choices == null)
                    {
                        variable.Choices = new List<Choice>();
                    }

                    Choice newChoice = variable.Choices.FirstOrDefault(c => c.Value == choiceValue);
                    if (newChoice == null)
                    {
                        newChoice = new Choice
                        {
                            Value = choiceValue,
                            HasOpenEnd = !string.IsNullOrWhiteSpace(match.Groups["openend"].Value)
                        };
                        variable.Choices.Add(newChoice);

                        // Each distinct checkbox choice adds one to MaxMention, so three checkbox
                        // placeholders for FRUIT give a limit of 3.
                        if (variable.ControlType.Equals("checkbox", StringComparison.CurrentCultureIgnoreCase))
                        {
                            variable.MaxMention++;
                        }
                    }
                    else
                    {
                        newChoice.HasOpenEnd = !string.IsNullOrWhiteSpace(match.Groups["openend"].Value);
                    }
                }
            }

            return foundVariables;
        }

        private class Variable
        {
            public string Name { get; set; }
            public string ControlType { get; set; }
            public int MaxMention { get; set; }
            public List<Choice> Choices { get; set; }
        }
        private class Choice
        {
            public string Value { get; set; }
            public bool HasOpenEnd { get; set; }
        }
    }

}
