/*
 * Base for text definition-file exporters. The constructor reads the output language and the
 * HTML-stripping flag from the task configuration. InitializeProject then records the
 * questionnaire and its default language, which the text getters fall back to when the selected
 * language has no text. WriteIndent encodes each line with the configured encoding and ends it
 * with CRLF.
 */
using System;
using System.Data;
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
    public class DefinitionFileExport
    {
        private IQuestionnaireContext questionnaireContext;
        protected VariablesCache variablesCache;
        protected DTSTaskConfiguration config;
        protected Encoding outputEncoder;
        protected int clientId;
        protected int questionnaireId;
        /// <summary>
        /// Number of spaces WriteIndent puts before each line; it is 0 unless a subclass sets it.
        /// </summary>
        protected int alinea;
        protected bool stripHtml;
        /// <summary>
        /// Fallback language for text lookups; it stays "EN" until InitializeProject replaces it
        /// with the questionnaire's default.
        /// </summary>
        protected string questionnaireLanguage = "EN";
        protected string questionnaireName = "";
        protected string language = "EN";
        protected const char WHITE_CHAR = ' ';
        protected const string EOL = "\r\n";

        public DefinitionFileExport(IQuestionnaireContext questionnaireContext, VariablesCache variablesCache, DTSTaskConfiguration config, Encoding encoder)
        {
            this.questionnaireContext = questionnaireContext;
            this.variablesCache = variablesCache;
            this.config = config;
            this.outputEncoder = encoder;

            // When the configuration does not set them, the language defaults to "EN" and HTML is
            // kept.
            language = config.GetStringParameter("SelectedLanguage", "EN");
            stripHtml = config.GetBoolParameter("StripHtml", false);
        }

        /// <summary>
        /// Removes every &lt;…&gt; tag, including tags that span line breaks, so
        /// "&lt;b&gt;Oui&lt;/b&gt;" becomes "Oui"; blank input gives "".
        /// </summary>
        public static string StripHTMLFromText(string label)
        {
            if (!string.IsNullOrWhiteSpace(label))
                return Regex.Replace(label, @"<(.|\n)*?>", string.Empty);

            return string.Empty;
        }

        protected string Translate(string value)
        {
            return ApplicationInformation.ResourceManager.Translate(value, language);
        }

        /// <summary>
        /// Must run before GetQuestionText and the other getters use the fallback language, and
        /// before the questionnaire name is written.
        /// </summary>
        protected void InitializeProject(int clientId, int projectId)
        {
            this.clientId = clientId;
            this.questionnaireId = projectId;
            questionnaireLanguage = DataContext.Current.Questionnaire[questionnaireId].GetDefaultLanguage();
            this.questionnaireName = DataContext.Current.Questionnaire[questionnaireId].GetName();
        }

        protected IEnumerable<ExportVariableInfo> GetExportVariables(DTSExportVariables variables)
        {
            return this.variablesCache.GetExportVariables(variables);
        }

        /// <summary>
        /// Tries the selected language, then the questionnaire's default language. It returns null
        /// when the question is null or neither language has text; the short-text and choice
        /// getters follow the same rule.
        /// </summary>
        protected string GetQuestionText(IQuestion question)
        {
            string label = null;
            if (question != null)
            {
                label = question.GetText(language);
                if (label == null)
                {
                    label = question.GetText(questionnaireLanguage);
                }
            }

            return label;
        }

        protected string GetQuestionShortText(IQuestion question)
        {
            string label = null;
            if (question != null)
            {
                label = question.GetShortText(language);
                if (label == null)
                {
                    label = question.GetShortText(questionnaireLanguage);
                }
            }

            return label;
        }

        protected string GetChoiceText(IChoice choice)
        {
            string choiceText = null;
            if (choice != null)
            {
                choiceText = choice.GetText(language);
                if (choiceText == null)
                {
                    choiceText = choice.GetText(questionnaireLanguage);
                }
            }

            return choiceText;
        }

        protected T GetVariableSetting<T>(IVariable variable, string setting)
        {
            return this.questionnaireContext.Variables.GetVariableSetting<T>(variable, setting, questionnaireLanguage);
        }

        protected int GetVariableOpenEndsLength(IVariable variable)
        {
            return this.questionnaireContext.Variables.GetVariableOpenEndsLength(variable, this.questionnaireLanguage);
        }

        protected string GetVariableOpenEndAnswerCode(IVariable variable)
        {
            return this.questionnaireContext.Variables.GetVariableOpenEndAnswerCode(variable, this.questionnaireLanguage);
        }

        /// <summary>
        /// True only for text that parses as a 32-bit integer, so "12" passes and "1.5" or "" fail.
        /// </summary>
        protected bool IsNumeric(string inputData)
        {
            int output;
            return int.TryParse(inputData, out output);
        }

        /// <summary>
        /// A variable counts as numeric only when its data type is Number and every one of its
        /// choice codes is numeric.
        /// </summary>
        protected bool IsNumeric(VariableInfo variableInfo)
        {
            return variableInfo.Variable.DataTypeEnum == VariableDataType.Number && variableInfo.AllNumericChoiceCodes;
        }

        /// <summary>
        /// Writes the indented text and the CRLF as two separate encoded writes to the stream.
        /// </summary>
        protected void WriteIndent(Stream output, string outputString)
        {
            byte[] buffer;
            for (int i = 1; i <= alinea; i++)
            {
                outputString = " " + outputString;
            }
            buffer = outputEncoder.GetBytes(outputString);
            output.Write(buffer, 0, buffer.Length);

            outputString = EOL;
            buffer = outputEncoder.GetBytes(outputString);
            output.Write(buffer, 0, buffer.Length);
        }
    }
}
