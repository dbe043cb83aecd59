/*
 * Replaces bracketed lookup tokens in message content with values for one recipient.
 * ReplaceLookupFields makes two regex passes over the content. The first pass handles question
 * tokens such as [Q1] or [#Q1.Text], reads their values from the recipient's data row, and can
 * translate them or reformat them as dates using the piping variables. The second pass handles
 * system tokens of the form [$Variable], which come from system variable definitions, survey data
 * or custom survey properties. Any token that resolves to nothing is replaced by an empty string,
 * and GetQuestionVariables uses the same question pattern to list the names a text refers to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Security;
using Torrira.Diagnostic;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.SurveyDataModel;
using Evsano.Framework.Configuration;
using Evsano.Utilities;

namespace Torrira.EmailManagement.Business
{

    #region LookupFieldParser
    public class LookupFieldParser
    {
        #region Attribute

        #region Regex Constants
        /// <summary>
        /// Matches a .Format(...) suffix whose parentheses may be literal or URL-encoded as %28 and
        /// %29; the DATEFORMAT class allows only letters, spaces, commas, colons, hyphens and
        /// slashes, so a format containing dots or digits does not match.
        /// </summary>
        private const string DATE_FORMAT_VALUE = "(\\.Format)(\\(|%28)(?<DATEFORMAT>[a-zA-Z \\,\\:\\-\\/]+)(\\)|%29)"; // '(\.Format)(\(|%28)(<DATEFORMAT>[a-zA-Z \,\:\-\/]+)(\)|%29)'
        private const string PROPERTY_NAME_VALUE = "(\\.{1}(?<NAME>[_a-z0-9\\-]+))"; // '(.)NAMEPROPERTY'
        /// <summary>
        /// System tokens start with '$', e.g. [$Survey.Name] gives VARIABLE 'Survey' and NAME
        /// 'Name'; '$' is not a word character, so the question pattern never matches these and
        /// they survive the first pass.
        /// </summary>
        private const string LOOKUP_FIELD_MATCH_SYSTEM_VARIABLE = "\\[\\$(?<VARIABLE>[\\w]+)((" + PROPERTY_NAME_VALUE + "))?\\]"; // '\[\$(<VARIABLE>[\w]+)(NAMEPROPERTY)?\]'
        /// <summary>
        /// Question tokens are an optional '#', a word name, an optional .Format(...), then an
        /// optional .Property with an optional .Lang(code); for [#Q1.Text.Lang(fr)] VARIABLE is
        /// 'Q1', PROPERTY 'Text' and LANG 'fr'.
        /// </summary>
        private const string LOOKUP_FIELD_MATCH_QUESTION_VARIABLE = "\\[\\#?(?<VARIABLE>[\\w]+)((" + DATE_FORMAT_VALUE + "))?(\\.{1}(?<PROPERTY>[\\w]+){1}(\\.{1}(Lang\\((?<LANG>[\\w]+)\\)){1})?)?\\]";
        #endregion

        #region Regex groupname
        private const string LOOKUP_FIELD_MATCH_GROUP = "VARIABLE";
        private const string LOOKUP_FIELD_DATEFORMAT_MATCH_GROUP = "DATEFORMAT";
        private const string LOOKUP_FIELD_PROPERTY_MATCH_GROUP = "PROPERTY";
        private const string LOOKUP_FIELD_PROPERTY_LANG_MATCH_GROUP = "LANG";
        #endregion

        #region Program variable constants
        private const string LOOKUP_FIELD_QUESTION_VARIABLE_PROPERTY_TEXT = "TEXT";
        private const string LOOKUP_FIELD_QUESTION_VARIABLE_PROPERTY_OPEN_END = "OPENEND";
        private const string LOOKUP_FIELD_NAME_PROPERTY_TEXT = "NAME";
        private const string LOOKUP_FIELD_SURVEY_PROPERTY_TEXT = "SURVEY";

        /// <summary>
        /// Set by ConvertDateToRespondentTimeZone from the profile of the distribution's last
        /// modifier, then reused for later respondents on this instance who have no time zone of
        /// their own; nothing shown here resets it.
        /// </summary>
        private TimeZoneInfo UserTimeZone { get; set; }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Question tokens are replaced before system tokens, and the second pass scans the whole
        /// result, so a value inserted by the first pass is changed again only if it contains a
        /// [$...] token. Null or empty content gives an empty string. addQuestionSuffix changes
        /// recipient lookups to 'VARIABLE_' + name, while encryptTokens and isForEmail only shape
        /// the survey and unsubscribe links.
        /// </summary>
        public string ReplaceLookupFields(string content, DataInfo recipient, int clientId, int surveyId, int taskId, int distributionId, int respondentId, IEnumerable<IVariable> pipingVariables, IEnumerable<SurveyPropertyDTO> customProperties, string defaultLanguage, bool addQuestionSuffix, bool encryptTokens = true, bool isForEmail = true)
        {
            if (string.IsNullOrEmpty(content))
            {
                return string.Empty;
            }

            Func<Match, string> replaceSurveyVariables = (match) =>
            {
                var variable = match.Groups[LOOKUP_FIELD_MATCH_GROUP].Value;
                var defaultLanguageColumnRecipient = recipient["ResLanguageCode"];
                var property = match.Groups[LOOKUP_FIELD_PROPERTY_MATCH_GROUP].Value;
                var comesFromDefaultLanguageColumn = match.Groups[LOOKUP_FIELD_PROPERTY_LANG_MATCH_GROUP].Value != string.Empty;
                // The language for Text lookups is the explicit .Lang(...) code if present,
                // otherwise the recipient's ResLanguageCode column, otherwise null, which disables
                // the property branch below.
                var language = comesFromDefaultLanguageColumn ? match.Groups[LOOKUP_FIELD_PROPERTY_LANG_MATCH_GROUP].Value : (defaultLanguageColumnRecipient != null ? recipient["ResLanguageCode"].ToString() : null);
                // With addQuestionSuffix, token [Q1] reads the recipient field 'VARIABLE_Q1', but
                // the unprefixed name is still used to find the piping variable.
                var variableName = addQuestionSuffix ? "VARIABLE" + "_" + variable : variable;

                var parsedVar = ExtractData(recipient, variableName);
                // [endif] has no recipient value but is written back as a literal marker instead
                // of being erased like other unresolved tokens.
                if (variable == "endif")
                    parsedVar = "[endif]";

                // An empty value is returned as is, so unresolved tokens disappear from the
                // content; properties and formats apply only to a non-empty value.
                if (parsedVar != string.Empty)
                {
                    // Property and format are exclusive: with a property and a known language any
                    // format is ignored, and without a language the format branch is tried
                    // instead.
                    if (property != string.Empty && language != null)
                    {
                        // Property names other than TEXT and OPENEND leave the raw value.
                        switch (property.ToUpper())
                        {
                            case LOOKUP_FIELD_QUESTION_VARIABLE_PROPERTY_TEXT:
                                // Text maps a stored choice code to its label, e.g. value '2'
                                // becomes the label of choice 2; null means no matching variable
                                // or choice, so the code stays.
                                parsedVar = ExtractTranslatableVariableChoiceLabel(variable, parsedVar, language, defaultLanguage, pipingVariables) ?? parsedVar;
                                break;
                            case LOOKUP_FIELD_QUESTION_VARIABLE_PROPERTY_OPEN_END:
                                // OpenEnd reads the companion field '<name>.OpenEnd', e.g.
                                // 'VARIABLE_Q1.OpenEnd'; ExtractData gives an empty string when
                                // that field is missing, so the token then renders empty.
                                var expandedValue = string.Concat(variableName, ".OpenEnd");
                                parsedVar = ExtractData(recipient, expandedValue) ?? parsedVar;
                                break;
                        }
                    }
                    else if (match.Groups[LOOKUP_FIELD_DATEFORMAT_MATCH_GROUP].Success)
                    {
                        // Reformats a value containing '/' or '-' with the token's format; null
                        // (not a Date variable or unparseable) keeps the raw text.
                        parsedVar = ExtractDateVariableFormat(variable, parsedVar, match.Groups[LOOKUP_FIELD_DATEFORMAT_MATCH_GROUP].Value, pipingVariables) ?? parsedVar;
                    }
                }

                return parsedVar;
            };
            Func<Match, string> replaceSystemVariables = (match) =>
            {
                var variable = match.Groups[LOOKUP_FIELD_MATCH_GROUP].Value;
                string parsedVar = null;
                // A name with a system variable definition is handled here; only names with no
                // definition fall through to the SURVEY.<property> branch.
                var systemVariable = DataContext.System.GetSystemVariable(variable);
                if (systemVariable != null)
                {
                    if (!string.IsNullOrEmpty(systemVariable.SqlFieldName))
                    {
                        // Variables backed by a data column read it from the recipient row; the
                        // access expiration date is treated as UTC and converted to the
                        // respondent's zone.
                        parsedVar = ExtractData(recipient, systemVariable.SqlFieldName);
                        if (systemVariable.SqlFieldName == "AccessExpirationDate")
                        {
                            parsedVar = ConvertDateToRespondentTimeZone(parsedVar, clientId, surveyId, distributionId, respondentId);
                        }
                    }
                    else if (systemVariable is SystemVariableProjectName)
                    {
                        parsedVar = DataContext.Get(clientId).Survey.GetSurveyName(surveyId);
                    }
                    else if (systemVariable is SystemVariableProjectUrl)
                    {
                        var surveyLink = DataContext.Get(clientId).Survey.GetSurveyLink(surveyId);
                        // The st value is either the encrypted survey token or, with encryptTokens
                        // off, a URL-encoded semicolon list of client, survey, 0, PIN,
                        // distribution and respondent.
                        var encryptedToken = encryptTokens
                            ? Encrypter.GetEncryptedSurveyToken(clientId, surveyId, taskId, ExtractData(recipient, "resPIN"), distributionId, respondentId, "")
                            : System.Web.Security.AntiXss.AntiXssEncoder.UrlEncode(string.Format("{0};{1};{2};{3};{4};{5}", clientId, surveyId, 0, ExtractData(recipient, "resPIN"),
                                distributionId,
                                respondentId));

                        parsedVar = string.Format("{0}?st={1}", surveyLink, encryptedToken);
                    }
                    else if (systemVariable is SystemVariableProjectUrlParams)
                    {
                        // The parameter-only form encrypts the token whatever encryptTokens says.
                        var encryptedToken = Encrypter.GetEncryptedSurveyToken(clientId, surveyId, taskId, ExtractData(recipient, "resPIN"), distributionId, respondentId, "");
                        parsedVar = string.Format("st={0}", encryptedToken);
                    }
                    else if (systemVariable is SystemVariableUnsubscribeUrl)
                    {
                        var surveyLink = ConfigManager.ApplicationConfig.GetString("Unsubscribe_Url");
                        // Unencrypted unsubscribe tokens list client, survey, respondent and task,
                        // in that order, separated by semicolons.
                        var encryptedToken = encryptTokens ? Encrypter.GetEncryptedUnsubscribeToken(clientId, surveyId, respondentId, taskId) : string.Format("{0};{1};{2};{3}", clientId, surveyId, respondentId, taskId);

                        // The trailing flag is uemail=1 for email content and usms=1 otherwise.
                        parsedVar = $"{surveyLink}?st={encryptedToken}&{(isForEmail ? "uemail" : "usms")}=1";
                    }
                    else if (systemVariable is SystemVariableUnsubscribeUrlParams)
                    {
                        var encryptedToken = Encrypter.GetEncryptedUnsubscribeToken(clientId, surveyId, respondentId, taskId);
                        parsedVar = string.Format("st={0}", encryptedToken);
                    }
                }
                else if (variable.Equals(LOOKUP_FIELD_SURVEY_PROPERTY_TEXT, StringComparison.OrdinalIgnoreCase) && match.Groups[LOOKUP_FIELD_NAME_PROPERTY_TEXT].Success)
                {
                    var surveyProperty = match.Groups[LOOKUP_FIELD_NAME_PROPERTY_TEXT].Value;
                    if (surveyProperty.Equals("ID", StringComparison.OrdinalIgnoreCase))
                    {
                        parsedVar = surveyId.ToString();
                    }
                    else if (surveyProperty.Equals("Name", StringComparison.OrdinalIgnoreCase))
                    {
                        parsedVar = DataContext.Get(clientId).Survey.GetSurveyName(surveyId);
                    }
                    else if (surveyProperty.Equals("Description", StringComparison.OrdinalIgnoreCase))
                    {
                        parsedVar = DataContext.Get(clientId).Survey.GetSurveyDescription(surveyId);
                    }
                    else
                    {
                        SurveyPropertyDTO customProperty = null;
                        if (customProperties != null && customProperties.Count() > 0 &&
                            (customProperty = customProperties.FirstOrDefault(x => x.Name.Equals(surveyProperty, StringComparison.OrdinalIgnoreCase))) != null)
                        {
                            parsedVar = customProperty.Value;
                        }
                    }
                }
                // Unresolved system tokens, including unknown survey properties, become empty
                // strings.
                return parsedVar ?? string.Empty;
            };

            // IgnoreCase lets [q1.text] and [Q1.TEXT] match alike; the property switch upper-cases
            // for the same reason.
            content = Regex.Replace(content, LOOKUP_FIELD_MATCH_QUESTION_VARIABLE, new MatchEvaluator(replaceSurveyVariables), RegexOptions.IgnoreCase);
            content = Regex.Replace(content, LOOKUP_FIELD_MATCH_SYSTEM_VARIABLE, new MatchEvaluator(replaceSystemVariables), RegexOptions.IgnoreCase);

            return content;
        }

        /// <summary>
        /// Lists distinct question variable names without any 'VARIABLE_' prefix or property; null
        /// sources count as empty, and Distinct compares case-sensitively, so 'Q1' and 'q1' both
        /// appear.
        /// </summary>
        public IEnumerable<string> GetQuestionVariables(params string[] sources)
        {
            return sources.SelectMany(source => Regex.Matches(source ?? string.Empty, LOOKUP_FIELD_MATCH_QUESTION_VARIABLE, RegexOptions.IgnoreCase).Cast<Match>()).Select(match => match.Groups[LOOKUP_FIELD_MATCH_GROUP].Value).Distinct();
        }

        #region Private Methods

        /// <summary>
        /// Scans recipient keys for a case-insensitive match and returns the first one holding a
        /// non-null, non-DBNull value as text; a missing field, an empty field name or any
        /// exception gives an empty string.
        /// </summary>
        private string ExtractData(DataInfo _recipient, string _field)
        {
            try
            {
                if (string.IsNullOrEmpty(_field))
                {
                    return string.Empty;
                }

                foreach (string fld in _recipient.Keys)
                {
                    if (string.Compare(fld, _field, true) == 0 && _recipient[fld] != DBNull.Value && _recipient[fld] != null)
                    {
                        return _recipient[fld].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null when the variable is not found, has no choice list or no choice matches, so
        /// the caller keeps the raw code.
        /// </summary>
        private static string ExtractTranslatableVariableChoiceLabel(string variableName, string choiceValue, string language, string defaultLanguage, IEnumerable<IVariable> pipingVariables)
        {
            string translatableString = null;

            var variable = pipingVariables.Where(v => v.Name.ToUpper() == variableName.ToUpper()).FirstOrDefault();

            if (variable != null && variable.ChoiceList != null)
            {
                IChoice choice = null;
                var choiceSymbols = new[] { choiceValue };

                // Multi-mention answers may hold several codes separated by spaces, e.g. '3 7';
                // they are split and tried in order, and the first code with a matching choice
                // supplies the label.
                if (variable.MaxMention > 1 && choiceValue.Trim().IndexOf(" ") != -1)
                {
                    choiceSymbols = choiceValue.Split(new[] { ' ' });
                }

                int i = 0;
                while (choice == null && i != choiceSymbols.Length)
                {
                    choice = variable.ChoiceList.Choices.Where(c => c.Value == choiceSymbols[i]).FirstOrDefault();
                    i++;
                }

                if (choice != null)
                {
                    // The label falls back from the requested language to the default language,
                    // then to the raw value.
                    translatableString = choice.GetText(language) ?? (choice.GetText(defaultLanguage) ?? choiceValue);
                }
            }

            return translatableString;
        }

        private string ExtractDateVariableFormat(string variableName, string value, string format, IEnumerable<IVariable> pipingVariables)
        {
            string dateVariable = null;

            var variable = pipingVariables.Where(v => v.Name.ToUpper() == variableName.ToUpper()).FirstOrDefault();

            // Only Date-typed variables are reformatted, and only values containing '/' or '-', so
            // plain numbers are left alone.
            if (variable != null && (variable.DataTypeEnum == VariableDataType.Date))
            {
                if (value.Contains('/') || value.Contains('-'))
                {
                    DateTime dateTimeValue;
                    // Parsing tries the token's format exactly, then the invariant culture, then
                    // the current culture.
                    if (DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dateTimeValue) ||
                        DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.NoCurrentDateDefault, out dateTimeValue) ||
                        DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out dateTimeValue))
                    {
                        // NoCurrentDateDefault makes a time-only string parse onto the minimum
                        // date in year 1; such results are rejected, so only real dates are
                        // reformatted.
                        if (dateTimeValue.Date != new DateTime(1, 1, 1))
                        {
                            dateVariable = dateTimeValue.ToString(format);
                        }
                    }
                }
            }

            return dateVariable;
        }

        /// <summary>
        /// Treats the stored date as UTC and converts it to the respondent's zone, chosen in this
        /// order: the respondent's own TimeZone, the cached UserTimeZone, then the zone of the user
        /// who last modified the distribution, which is then cached. If the text does not parse,
        /// the respondent is not found or no zone is found, the input is returned unchanged; the
        /// output uses DateTime.ToString in the current culture.
        /// </summary>
        private string ConvertDateToRespondentTimeZone(string date, int clientId, int surveyId, int distributionId, int respondentId)
        {
            var strDate = date;
            DateTime parsedDate;
            if (!string.IsNullOrWhiteSpace(strDate) && DateTime.TryParse(strDate, out parsedDate))
            {
                TimeZoneInfo timeZoneInfo = null;

                Respondent respondent = null;
                var entitiesSurveyData = DataContext.Config.GetSurveyDataEntities(clientId, surveyId);
                if (entitiesSurveyData != null)
                {
                    respondent = entitiesSurveyData.Respondents.FirstOrDefault(x => x.Id == respondentId);
                }

                if (respondent != null)
                {
                    if (!string.IsNullOrWhiteSpace(respondent.TimeZone))
                    {
                        timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(respondent.TimeZone);
                    }
                    else if (UserTimeZone != null)
                    {
                        timeZoneInfo = UserTimeZone;
                    }
                    else
                    {
                        var entitiesClient = DataContext.Config.GetClientEntities(clientId);
                        if (entitiesClient != null)
                        {
                            var distribution = entitiesClient.Distributions.FirstOrDefault(x => x.Id == distributionId);
                            if (distribution != null)
                            {
                                if (distribution.ModifiedBy.HasValue)
                                {
                                    var user = DataContext.System.GetUser(clientId, distribution.ModifiedBy.Value);
                                    if (user != null && !string.IsNullOrWhiteSpace(user.TimeZoneName))
                                    {
                                        UserTimeZone = TimeZoneInfo.FindSystemTimeZoneById(user.TimeZoneName);
                                        timeZoneInfo = UserTimeZone;
                                    }
                                }
                            }
                        }
                    }
                }

                if (timeZoneInfo != null)
                {
                    strDate = TimeZoneInfo.ConvertTimeFromUtc(parsedDate, timeZoneInfo).ToString();
                }
            }
            return strDate;
        }
        #endregion

        #endregion

    }
    #endregion
}
