/*
 * Builds a COSI definition script that describes where each exported variable sits in the data
 * file. CreateFile walks the export variables in order. For each one it calls TransfertParameters,
 * which loads that variable's layout into shared fields. When the variable is usable, it then
 * calls StockCosiVariable, which turns those fields into [Variable] lines and one [PlanSaisie]
 * line, each kept in its own list. GenerateCosiScript writes a header and both sections to the
 * stream through the base class's WriteIndent. The two per-variable calls must stay paired and in
 * this order, because StockCosiVariable reads fields that only TransfertParameters sets.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Collections;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using System.Data.SqlClient;
using System.Collections.Generic;
using Torrira.StateManagement;
using System.Text;
using System.Text.RegularExpressions;

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    public class COSIExport : DefinitionFileExport
    {
        /// <summary>
        /// Per-variable state that TransfertParameters writes and the StockCosiVariable call right
        /// after it reads; each variable overwrites the values of the one before it.
        /// </summary>
        private string variableName;
        private string variableType;
        private int codeWidth;
        private int choiceNumber;
        private int firstFieldPosition;
        private bool dimentionedVariable;
        private string variableTitle;
        /// <summary>
        /// Short question texts of the current variable's occurrences, cleared at the start of
        /// every TransfertParameters call; its Count becomes the [n] dimension in the output.
        /// </summary>
        private ArrayList occuranceList = new ArrayList();
        /// <summary>
        /// Lines of the [Variable] section. Nothing here clears this list or the [PlanSaisie] list,
        /// so they grow with every CreateFile call on the same instance.
        /// </summary>
        private ArrayList variableSectionList = new ArrayList();
        private ArrayList sectionPlanSaisieList = new ArrayList();
        /// <summary>
        /// Column width that PlanSaisie names are padded to; a longer name is written as is, with
        /// no padding.
        /// </summary>
        private int maxVariableLength = 35;
        public COSIExport(IQuestionnaireContext questionnaireContext, VariablesCache variablesCache, DTSTaskConfiguration config, Encoding encoder)
            : base(questionnaireContext, variablesCache, config, encoder)
        {
        }

        /// <summary>
        /// Fills both section lists from the variables, then writes the script; InitializeProject
        /// must run first so the header has the questionnaire name and text lookups have a fallback
        /// language.
        /// </summary>
        public void CreateFile(Stream _output, IEnumerable<ExportVariableInfo> exportVariables, int _clientId, int _projectId, string _destinationFile, int _repondantCount)
        {
           
            int index = 0;
            bool errorInQuestion = false;

            InitializeProject(_clientId, _projectId);

            // Materialised once so entries can be reached by index and the enumerable is not
            // re-enumerated.
            var exportVariableArray = exportVariables.ToArray();
            while (index < exportVariableArray.Count())
            {
                // TransfertParameters always returns index + 1, so the loop visits each entry
                // exactly once, and skipped entries also advance it.
                index = TransfertParameters(index, ref errorInQuestion, exportVariableArray);
                if (errorInQuestion == false)
                {
                    // index - 1 is the entry TransfertParameters just loaded, because index has
                    // already moved past it.
                    StockCosiVariable(index - 1, exportVariableArray);
                }
            }
            GenerateCosiScript(_output, _projectId);
            
        }
        /// <summary>
        /// Writes the header, then every [PlanSaisie] line, a blank separator and every [Variable]
        /// line, in the order the variables were stored.
        /// </summary>
        private void GenerateCosiScript(Stream _output, int _projectId)
        {
            WriteIndent(_output, ";========================================================================");
            WriteIndent(_output, "; Script généré par Torrira Command Center   " + DateTime.Now.ToString());
            WriteIndent(_output, "; Questionnaire: " + questionnaireName);
            WriteIndent(_output, ";========================================================================");

            WriteIndent(_output, "[PlanSaisie]");

            for (int i = 0; i < sectionPlanSaisieList.Count; i++)
            {
                WriteIndent(_output, sectionPlanSaisieList[i].ToString());
            }

            WriteIndent(_output, "");
            WriteIndent(_output, ";========================================================================");
            WriteIndent(_output, "[Variable]");

            for (int i = 0; i < variableSectionList.Count; i++)
            {
                WriteIndent(_output, variableSectionList[i].ToString());
            }
        }
        /// <summary>
        /// Builds the title: the question text cut to 128 characters, then " - " and the additional
        /// label cut to 125 characters. For example, 200 characters of text and a 10-character
        /// label give 128 + 3 + 10 = 141 characters. Both parts are cleaned first, and the joined
        /// result is cleaned again, which trims it.
        /// </summary>
        private string GetVariableText(IVariable variable)
        {
            string labelText = string.Empty;
            string First128 = CleanString(GetQuestionText(variable.Question)?? string.Empty);

            string first125 = CleanString(DataContext.Current.Analyze.GetVariableAdditionalLabel(variable, language));


            if (!string.IsNullOrWhiteSpace(first125))
            {
                labelText = (First128.Length > 128 ? First128.Substring(0,128) : First128) + " - " + (first125.Length > 125 ? first125.Substring(0,125) : first125);
            }
            else
            {
                // Without an additional label, the question text is kept at full length and is not
                // cut to 128.
                labelText = First128;
            }
            return CleanString(labelText);
        }
        /// <summary>
        /// Loads one entry's layout into the shared fields. It sets _errorInQuestion to true for
        /// system variables and for variables that cannot be described. The look-ahead loop only
        /// reads the following entries to collect occurrence labels, and variableIndex is local, so
        /// those entries are still visited by their own later calls.
        /// </summary>
        private int TransfertParameters(int _index, ref bool _errorInQuestion,ExportVariableInfo[] exportVariables)
        {
            bool endOccurance = true;
            occuranceList.Clear();

            ExportVariableInfo exportVariable = exportVariables[_index];

            if(!exportVariable.IsSystemVariable)
            {
                VariableInfo variableInfo = exportVariable.VariableInfo;
                IVariable variable = variableInfo.Variable;
                firstFieldPosition = (exportVariable.DTSVariable).PositionColumn;
                // A zero code width or zero mention count leaves no field to describe, and
                // variables in a looping block are left out, so all three cases are reported as
                // errors and nothing is stored for them.
                if (variableInfo.CodeWidth == 0 || variableInfo.MaxMention == 0 || variable.Question.Block.EnableLooping)
                {
                    _errorInQuestion = true;
                    return _index + 1;
                }

                variableName = variable.Name;
                variableType = FindVariableType(variableInfo);
                codeWidth = variableInfo.CodeWidth;
                choiceNumber = variable.ChoiceList != null ? variable.ChoiceList.Choices.Count() : 0 ;
                // A variable counts as dimensioned when its column position equals its rank
                // position; only then are occurrence labels gathered and a [n] suffix and step
                // written.
                dimentionedVariable = exportVariable.DTSVariable.PositionColumn == exportVariable.DTSVariable.PositionRank;
                variableTitle = GetVariableText(variable);

                if (dimentionedVariable)
                {
                    occuranceList.Add(CleanString(GetQuestionShortText(variable.Question)));
                    endOccurance = false;
                }

                int variableIndex = _index;
                while (!endOccurance)
                {
                    variableIndex++;
                    if (variableIndex > exportVariables.Count()-1)
                    {
                        break;
                    }

                    VariableInfo variableSuite = variablesCache.GetVariableInfo((exportVariable.DTSVariable).Name);
                    if (variableSuite != null)
                    {
                        if (exportVariables[variableIndex].DTSVariable.PositionRecord != exportVariables[1].DTSVariable.PositionRecord)
                        {
                            endOccurance = true;
                            variableIndex--;
                        }
                        else
                        {
                            occuranceList.Add(CleanString(GetQuestionShortText(variableSuite.Variable.Question)));
                        }
                    }
                }
                _errorInQuestion = false;
                return _index + 1;
            }
            _errorInQuestion = true;
            return _index + 1;
        }
        /// <summary>
        /// Picks the COSI type code. More than one mention with choices gives M. One mention with
        /// choices, or with a "$E…" mask, gives S. No choices with a "$R…" mask gives Q, and any
        /// other variable without choices gives L.
        /// </summary>
        private static string FindVariableType(VariableInfo variableInfo)
        {
            IVariable variable = variableInfo.Variable;
            int ChoiceNumber = 0;
            string mask = variable.Question.GetSetting<string>("ValidationMask") ?? string.Empty;
            
            if (variable.ChoiceList != null)
            {
                ChoiceNumber = variable.ChoiceList.Choices.Count();
            }

            if (variableInfo.MaxMention > 1 && ChoiceNumber > 0)
            {
                return "M";
            }
            if (variableInfo.MaxMention == 1)
            {
                if (ChoiceNumber > 0 || MaskType(mask) == "ENTIER")
                {
                    return "S";
                }
            }
            if (ChoiceNumber == 0)
            {
                if (MaskType(mask) == "REEL")
                {
                    return "Q";
                }
                else
                {
                    return "L";
                }
            }
            // Reached only when there are choices and MaxMention is below 1.
            return "X";
        }
        /// <summary>
        /// Classifies a validation mask by its first two characters: "$E5" gives ENTIER, "$R"
        /// followed by more characters gives REEL. A mask of two characters or fewer, such as "$E"
        /// alone, gives AUTRE.
        /// </summary>
        private static string MaskType(string _mask)
        {
            string maskBinded;
            if (_mask.Length > 2)
            {
                maskBinded = _mask.Substring(0, 2);
            }
            else
            {
                maskBinded = "";
            }
            if (maskBinded == "$E")
            {
                maskBinded = "ENTIER";
            }
            else if (maskBinded == "$R")
            {
                maskBinded = "REEL";
            }
            else
            {
                maskBinded = "AUTRE";
            }
            return maskBinded;
        }
        /// <summary>
        /// Returns "" for null or blank input; otherwise it rewrites and strips the text as below
        /// and trims the result.
        /// </summary>
        private string CleanString(string _textString)
        {
            string tmpTextString = "";
            if (!string.IsNullOrWhiteSpace(_textString))
            {
                // Double quotes become ^ because titles are written inside double quotes on the V
                // line, and tabs become spaces.
                tmpTextString = _textString.Replace("\"", "^").Replace("\t", " ");

                
                // Removes brace-enclosed segments that have at least one character inside, e.g.
                // "Age {Q1} ans" becomes "Age  ans".
                Regex r = new Regex(@"{.[^}]*}");
                tmpTextString = r.Replace(tmpTextString, "");

                if (stripHtml)
                {
                    tmpTextString = DefinitionFileExport.StripHTMLFromText(tmpTextString);
                }
            }
            return tmpTextString.Trim();
        }
        /// <summary>
        /// Writes one variable's lines from the fields TransfertParameters set: a V line (name,
        /// type, interval, title), an F line (position), O lines for occurrences, an L list of
        /// choices and a blank line. It then adds the matching PlanSaisie entry.
        /// </summary>
        private void StockCosiVariable(int _index, ExportVariableInfo[] exportVariables)
        {
            ExportVariableInfo exportVariable = exportVariables[_index];

            if (!exportVariable.IsSystemVariable)
            {
                VariableInfo variableInfo = exportVariable.VariableInfo;
                IVariable variable = variableInfo.Variable;
                variableType = FindVariableType(variableInfo);
                int variableWidth = variableInfo.CodeWidth;
                string variableInterval;
                string variablePosition;
                string dimentionAndQuantity;

                if (!dimentionedVariable)
                {
                    dimentionAndQuantity = "";
                }
                else
                {
                    // With three occurrence labels the suffix is "[3]", so a variable named Q5 is
                    // written as Q5[3].
                    dimentionAndQuantity = "[" + occuranceList.Count.ToString() + "]";
                }


                // L gets its width as the interval. S or Q without choices gets an empty interval.
                // All other variables get the numeric range of their choice codes. choiceNumber
                // counts every choice, including those with blank values.
                if (variableType == "L")
                {
                    variableInterval = variableWidth.ToString();
                }

                else if (((variableType == "S") && (choiceNumber == 0))
                    || ((variableType == "Q") && (choiceNumber == 0)))
                {
                    variableInterval = "";
                }
                else
                {
                    variableInterval = GetInterval(variable);
                }
                

                // Examples for a start column of 10: S with width 3 gives "(10-12"; M with width 1
                // and 4 mentions gives "(10 *4"; M with width 2 and 3 mentions gives "(10-11 * 3".
                variablePosition = "(" + firstFieldPosition.ToString();
                if (variableType == "M" && variableWidth <= 1)
                {
                    variablePosition += " *" + variableInfo.MaxMention.ToString();
                }
                else if (variableType == "M" && variableWidth > 1)
                {
                    variablePosition += "-" + (firstFieldPosition + variableWidth - 1).ToString() + " * " + variableInfo.MaxMention.ToString();
                }
                else
                {
                    variablePosition += "-" + (firstFieldPosition + variableWidth - 1).ToString();
                } 

                // The step is the distance between occurrences. For M it spans all mentions, so
                // width 2 with 3 mentions gives "Pas=6"; other types step by their width.
                if (dimentionedVariable)
                {
                    variablePosition += " / Pas=";
                    if (variableType == "M")
                    {
                        variablePosition += (variableInfo.MaxMention * variableWidth).ToString();
                    }
                    else
                    {
                        variablePosition += variableWidth.ToString();
                    }
                }
                variablePosition += ")";

                // Spaces are removed from the interval here, so "1 - 5" is written as S(1-5),
                // while the L line below keeps "1 - 5".
                variableSectionList.Add("V = " + variableName + dimentionAndQuantity + " " + variableType + "(" + variableInterval.Replace(" ", "") + ") \"" + variableTitle + "\"");
                variableSectionList.Add("F = Saisie" + variablePosition);

                if (dimentionedVariable)
                {
                    variableSectionList.Add("O =");
                    for (int i = 0; i < occuranceList.Count; i++)
                    {
                        variableSectionList.Add("     " + string.Format("{0}" + occuranceList.Count.ToString().Length.ToString() + " ", i + 1) + " / " + occuranceList[i]);
                    }
                }

                // Choices with blank values are skipped and the rest are listed by Position, one
                // "value / text" line each.
                if (variable.ChoiceList != null && variable.ChoiceList.Choices.Count() > 0)
                {
                    variableSectionList.Add("L = " + variableInterval);

                    IChoice[] choices = (from c in variable.ChoiceList.Choices.Where(c => !string.IsNullOrWhiteSpace(c.Value)) orderby c.Position select c).ToArray();
                    for (int i = 0; i < choices.Length; i++)
                    {
                        IChoice item = choices[i];
                        string choiceText = GetChoiceText(item)?? string.Empty;
                        if (stripHtml)
                        {
                            choiceText = StripHTMLFromText(choiceText);
                        }
                        // A text starting with "Rebut" is written as a Rebut line without its
                        // code. The text from index 6 on is kept, so "Rebut manquant" becomes
                        // "Rebut / manquant" and plain "Rebut" becomes "Rebut / ".
                        if (choiceText.Length >= 5 && choiceText.StartsWith("Rebut"))
                        {
                            variableSectionList.Add("    Rebut / " + choiceText.Substring(Math.Min(6, choiceText.Length)));
                        }
                        else
                        {
                            variableSectionList.Add("     " + string.Format("{0} ", item.Value) + " / " + choiceText);
                        }
                    }
                }
                // A blank line separates each variable's block in the [Variable] section.
                variableSectionList.Add("");
                // For example, "Q5[3]" padded to 35 columns, followed by "= Saisie(10-12 /
                // Pas=3)".
                sectionPlanSaisieList.Add((variableName + dimentionAndQuantity).PadRight(maxVariableLength) + "= Saisie" + variablePosition);
            }
        }
        /// <summary>
        /// Returns "min - max" over the choice values that parse as integers, ignoring blank and
        /// non-numeric ones: "1", "2", "99" and "x" give "1 - 99".
        /// </summary>
        private static string GetInterval(IVariable variable)
        {
            int minRecue = int.MaxValue;
            int maxRecue = int.MinValue;
            if (variable.ChoiceList != null)
            {
                foreach (IChoice item in variable.ChoiceList.Choices.Where(c => !string.IsNullOrWhiteSpace(c.Value)))
                {
                    int resultMember;

                    if (int.TryParse(item.Value, out resultMember))
                    {
                        if (resultMember < minRecue)
                        {
                            minRecue = resultMember;
                        }
                        if (resultMember > maxRecue)
                        {
                            maxRecue = resultMember;
                        }
                    }
                }

            }
            // When no value parses, both sentinels are still in place and the interval becomes "0
            // - 0".
            if (minRecue == int.MaxValue)
            {
                minRecue = 0;
            }
            if (maxRecue == int.MinValue)
            {
                maxRecue = 0;
            }
            if (maxRecue < minRecue)
            {
                maxRecue = minRecue;
            }

            return minRecue.ToString() + " - " + maxRecue.ToString();
        }

    }
}
