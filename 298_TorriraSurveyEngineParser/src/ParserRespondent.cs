/*
 * Wraps one IParserRespondentProvider and turns the parser's calls into reads and writes on that
 * provider, keeping no answers of its own. Most readers treat row 0 as row 1 before asking for an
 * answer, and return "" or 0 when no answer or mention exists. Two nested adapters implement the
 * legacy and MISAREN respondent interfaces by forwarding each member to the same public methods,
 * so both parsers get identical row handling and value conversion. The As_ methods build a new
 * adapter on each call. The MISAREN adapter adds a dialing mode that lives only in that adapter
 * instance.
 */
using System;
using System.Collections;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using MISAREN.ExpressionParser;

namespace Torrira.SurveyEngine.Parser
{
    /// <summary>
    /// Adapts one IParserRespondentProvider to the respondent contracts of both expression parsers,
    /// so the legacy and MISAREN evaluators read and write the same answers through one set of rules.
    /// </summary>
    public class ParserRespondent
    {
        /// <summary>
        /// TestCodeIsPartOfAnswer compares this code ignoring case, so "wr" also matches; on a
        /// match it runs the no-answer test instead of matching mention values.
        /// </summary>
        public const string WITHOUT_RESPONSE_CODE_FLAG = "WR";

        /// <summary>
        /// Every answer, row and quota query goes through this provider; nothing is cached in this
        /// class.
        /// </summary>
        private IParserRespondentProvider respondentProvider;

        public ParserRespondent(IParserRespondentProvider _respondentProvider)
        {
            respondentProvider = _respondentProvider;
        }

        public Boolean BelongToQuotaCell(int _stratum)
        {
            return respondentProvider.RespondentBelongsToStratum(_stratum);
        }


        /// <summary>
        /// Returns the raw mention value at _answerIndex with no date or numeric conversion, unlike
        /// the two-argument overload; a missing answer or mention gives "".
        /// </summary>
        public string GetAnswer(string _variableName, int _row, int _answerIndex)
        {
            // Row 0 is read as the first row, e.g. (Q1, 0, 2) reads mention 2 of row 1.
            if (_row == 0)
            {
                _row = 1;
            }

            Answer answer = respondentProvider.GetAnswer(_variableName, _row);

            if (answer != null)
            {
                Mention mention = answer.GetMention(_answerIndex);

                if (mention != null)
                {
                    return mention.Value;
                }
            }

            return "";
        }


        /// <summary>
        /// Reads only the first mention and converts it for the parser, so date and numeric answers
        /// come back in parser form; a missing answer or mention gives "".
        /// </summary>
        public string GetAnswer(string _variableName, int _row)
        {
            if (_row == 0)
            {
                _row = 1;
            }

            Answer answer = respondentProvider.GetAnswer(_variableName, _row);

            

            if (answer != null)
            {
                Mention mention = answer.GetFirstMention();

                if (mention != null)
                {
                    return ConvertMentionValueForParser(_variableName, mention);
                }
            }

            return "";
        }


        /// <summary>
        /// Ensures that the mention value can be understood by the survey parser. The source values (as recorded when answered) aren't
        /// necessarily usable by the parser (and vice versa).
        /// Also formats DATE values, as they are stored as long, even though it isn't the correct format for the parser to understand.
        /// </summary>
        private string ConvertMentionValueForParser(string variableName, Mention mention)
        {
            // The variable's data type and variable type decide which conversion applies.
            IVariable variable = respondentProvider.VariableDataProvider.GetVariable(variableName);
            //apply special rules if we're dealing with a date
            if (variable.DataTypeEnum == VariableDataType.Date)
            {
                // The date check runs first, so a date variable never reaches the numeric parse
                // below.
                return new Evsano.API.SurveyEngine.DateTimeAnswerConverter(variable).ConvertAnswerToTorriraParserDateFormat(mention).ToString();
            }

            //get numeric value if this is a numeric/mn/sgrid variable
            if (variable.DataTypeEnum == VariableDataType.Numeric || variable.VariableTypeEnum == VariableType.MultiNumerical)
            {
                // Parses with the invariant culture, allowing exponents, thousands separators and
                // a trailing sign, then writes the number back with double.ToString(), which uses
                // the current culture; e.g. "1,234.50" gives 1234.5 and "5-" gives -5.
                if (double.TryParse(mention.Value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowTrailingSign | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out double numericValue))
                {
                    return numericValue.ToString();
                }
            }

            // Text that fails the numeric parse, and every other variable type, passes through
            // unchanged.
            return mention.Value;
        }


        /// <summary>
        /// Row 0 is read as row 1. The piped text comes from the provider's code-to-text lookup for
        /// that row, always at answer index 1.
        /// </summary>
        public string GetAnswerForPiping(string _variableName, int _answerIndex, int _row)
        {
            if (_row == 0)
            {
                _row = 1;
            }
            return respondentProvider.GetAnswerTextFromCode(_variableName, _row, 1);
        }


        /// <summary>
        /// Counts the mentions stored for the row, with row 0 read as row 1; no stored answer gives
        /// 0.
        /// </summary>
        public int GetAnswerCount(String _variable, int _matrixIndex)
        {
            if (_matrixIndex == 0)
            {
                _matrixIndex = 1;
            }

            Answer answer = respondentProvider.GetAnswer(_variable, _matrixIndex);
            if (answer != null)
            {
                return answer.Mentions.Count;
            }

            return 0;
        }


        public int GetHistoryLogCount()
        {
            // The history log count is the respondent's access count.
            return respondentProvider.Respondent.AccessCount;
        }


        public int GetCaseId()
        {
            return respondentProvider.Respondent.Id;
        }


        public string GetCurrentQuestion()
        {
            return respondentProvider.GetCurrentVariableName();
        }


        /// <summary>
        /// The current row is the block matrix position for the variable; 0 is reported as 1, so
        /// expressions always see a row of 1 or more.
        /// </summary>
        public int GetCurrentRow(string _variableName)
        {
            int row = respondentProvider.GetBlockMatrix(_variableName);

            if (row == 0)
            {
                row = 1;
            }

            return row;
        }

        /// <summary>
        /// The value is stored as given; the 0-to-1 mapping applies only when the row is read back.
        /// </summary>
        public void SetCurrentRow(String _variablename, int _value)
        {
            respondentProvider.SetBlockMatrix(_variablename, _value);
        }


        public int GetRowCount(String _variableName)
        {
            return respondentProvider.GetBlockMatrixCount(_variableName);
        }


        /// <summary>
        /// Fixed value, the same for every respondent.
        /// </summary>
        public int GetDataCollectionMode()
        {
            return 2;
        }


        /// <summary>
        /// Returns the same survey id as GetProjectID.
        /// </summary>
        public int GetDatabaseID()
        {
            return respondentProvider.SurveyId;
        }


        /// <summary>
        /// Seconds elapsed since the historic access date, with DateTime.UtcNow as now; e.g. an
        /// access 90.8 s ago gives 90, because the cast truncates.
        /// </summary>
        public int GetInterviewDuration()
        {
            int duration = (int)(DateTime.UtcNow - respondentProvider.Respondent.Historic.AccessDate).TotalSeconds;

            // An access date later than now would give a negative span, so the result is clamped
            // to 0.
            if (duration < 0)
            {
                duration = 0;
            }

            return duration;
        }


        public string GetLanguage()
        {
            return respondentProvider.Respondent.Language;
        }
  
        
        /// <summary>
        /// Goes through the two-argument GetAnswer, so date and numeric conversion happens before
        /// parsing; row 0 is read as row 1.
        /// </summary>
        public double GetNumericAnswer(string _variableName, int _row)
        {
            if (_row == 0)
            {
                _row = 1;
            }

            string str = GetAnswer(_variableName, _row);
            double a = 0;

            // Double.TryParse uses the current culture and leaves a at 0 on failure, so an empty
            // or non-numeric answer reads as 0.
            Double.TryParse(str, out a);

            return a;
        }

        public int GetProjectID()
        {
            return respondentProvider.SurveyId;
        }
        
        /// <summary>
        /// Fixed time zone value of 0, whatever the respondent.
        /// </summary>
        public int GetTimeZone()
        {
            return 0;
        }


        /// <summary>
        /// True when the provider reports the quotas as met or closed.
        /// </summary>
        public Boolean IsBlockedByQuotas()
        {
            return respondentProvider.AreQuotasMetOrClosed();
        }

        /// <summary>
        /// Builds a new answer holding only this value and hands it to the provider; the row is
        /// used as given, with no 0-to-1 mapping.
        /// </summary>
        public void SetAnswer(string _variableName, int _row, string _value)
        {
            Answer answer = new Answer(respondentProvider.GetVariableIdFromName(_variableName), _variableName, _row, _value);

            respondentProvider.SetAnswer(answer);
        }

        /// <summary>
        /// Adds one mention to the row's answer, and the row is used as given.
        /// </summary>
        public void SetAnswer(string _variableName, int _row, int _mention, string _value)
        {
            var answer = respondentProvider.GetAnswer(_variableName, _row);
            // When the row has no answer, a new Answer is created for the variable's id so the
            // mention has somewhere to go.
            answer = answer != null ? answer : new Answer(respondentProvider.GetVariableIdFromName(_variableName), _variableName, _row, false);
            answer.AddMention(_mention, _value, "");

            // The whole answer, with its earlier mentions, is passed back to the provider to be
            // stored.
            respondentProvider.SetAnswer(answer);
        }

        /// <summary>
        /// Row 0 is read as row 1. Returns true when any non-null mention value equals the code
        /// ignoring case, e.g. mention "a" matches code "A"; a missing answer gives false, except
        /// for the WR code.
        /// </summary>
        public bool TestCodeIsPartOfAnswer(string _variableName, int _row, string _code)
        {
            if (_row == 0)
            {
                _row = 1;
            }

            // The answer is fetched before the WR check so the no-answer test sees the same row.
            var answer = respondentProvider.GetAnswer(_variableName, _row);

            if (_code.Equals(WITHOUT_RESPONSE_CODE_FLAG, StringComparison.InvariantCultureIgnoreCase))
            {
                return TestResponseWithoutAnswer(_variableName, answer);
            }

            if (answer != null)
            {
                foreach (var _mention in answer.Mentions.Values)
                {
                    if (_mention.Value != null)
                    {
                        if (_mention.Value.Equals(_code, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// True when there is no answer or it has no mentions. False as soon as a mention value
        /// matches a choice in the variable's list, ignoring case. True when every mention lies
        /// outside the list, or when the variable or its choice list is null; e.g. with choices
        /// {1,2}, mentions {"99"} give true and {"2"} give false.
        /// </summary>
        private bool TestResponseWithoutAnswer(string variableName, Answer answer)
        {
            //TestResponseWithoutAnswer is about the WR option we have for choice lists and Multi Numerical Grids

            var result = true;
            //If not answer or nothing was anwered, the legacy parser return True
            if (answer != null && answer.Mentions.Count > 0)
            {
                var variable = respondentProvider.VariableDataProvider.GetVariable(variableName);
                foreach (var _mention in answer.Mentions.Values)
                { 
                    //if we found a mention which is a choice we return false
                    if (variable != null && variable.ChoiceList != null && variable.ChoiceList.Choices.FirstOrDefault(o=>  o.Value.Equals(_mention.Value, StringComparison.InvariantCultureIgnoreCase)) != null)
                    {
                        return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Fixed call wave number of 1.
        /// </summary>
        public int GetCallWaveNo()
        {
            return 1;
        }


        public String GetPhoneNo()
        {
            return respondentProvider.GetPhoneNo();
        }


        public int GetWorkStationNo()
        {
            return respondentProvider.GetWorkStationNo();
        }

        /// <summary>
        /// Puts the respondent's strata into a non-generic ArrayList, the return type both parser
        /// interfaces use.
        /// </summary>
        public ArrayList GetStratumIds()
        {
            return new ArrayList(respondentProvider.Strata.ToArray());
        }

        /// <summary>
        /// Holds only the most recently created legacy adapter; each call replaces it.
        /// </summary>
        private LegacyParser_IRespondent_Implementation legacyRespondent;
        /// <summary>
        /// Builds a new adapter on each call; adapters share no state and all of them read through
        /// this instance.
        /// </summary>
        public uLegacyParser.IRespondent As_uLegacyParser_IRespondent()
        {
            legacyRespondent = new LegacyParser_IRespondent_Implementation(this);
            return legacyRespondent;
        }

        private MISARENParser_IRespondent_Implementation misarenRespondent;
        /// <summary>
        /// A fresh adapter starts with dialing mode 0, so a mode set through an adapter from an
        /// earlier call does not carry over.
        /// </summary>
        public MISAREN.ExpressionParser.IRespondent As_MISARENParser_IRespondent()
        {
            misarenRespondent = new MISARENParser_IRespondent_Implementation(this);
            return misarenRespondent;
        }

        /// <summary>
        /// Forwards every legacy interface member to the outer instance unchanged.
        /// </summary>
        private sealed class LegacyParser_IRespondent_Implementation : uLegacyParser.IRespondent
        {
            ParserRespondent outerParserRespondent;
            public LegacyParser_IRespondent_Implementation(ParserRespondent outerParserRespondent)
            {
                this.outerParserRespondent = outerParserRespondent;
            }

            public bool BelongToQuotaCell(int stratum)
            {
                return outerParserRespondent.BelongToQuotaCell(stratum);
            }

            public string GetAnswer(string variableName, int row, int answerIndex)
            {
                return outerParserRespondent.GetAnswer(variableName, row, answerIndex);
            }

            public string GetAnswer(string variableName, int row)
            {
                return outerParserRespondent.GetAnswer(variableName, row);
            }

            public string GetAnswerForPiping(string variableName, int answerIndex, int row)
            {
                return outerParserRespondent.GetAnswerForPiping(variableName, answerIndex, row);
            }

            public int GetAnswerCount(string variable, int matrixIndex)
            {
                return outerParserRespondent.GetAnswerCount(variable, matrixIndex);
            }

            public int GetHistoryLogCount()
            {
                return outerParserRespondent.GetHistoryLogCount();
            }

            public int GetCaseId()
            {
                return outerParserRespondent.GetCaseId();
            }

            public string GetCurrentQuestion()
            {
                return outerParserRespondent.GetCurrentQuestion();
            }

            public int GetCurrentRow(string variableName)
            {
                return outerParserRespondent.GetCurrentRow(variableName);
            }

            public void SetCurrentRow(string variableName, int value)
            {
                outerParserRespondent.SetCurrentRow(variableName, value);
            }

            public int GetRowCount(string variableName)
            {
                return outerParserRespondent.GetRowCount(variableName);
            }

            public int GetDataCollectionMode()
            {
                return outerParserRespondent.GetDataCollectionMode();
            }

            public int GetDatabaseID()
            {
                return outerParserRespondent.GetDatabaseID();
            }

            public int GetInterviewDuration()
            {
                return outerParserRespondent.GetInterviewDuration();
            }

            public string GetLanguage()
            {
                return outerParserRespondent.GetLanguage();
            }

            public double GetNumericAnswer(string variableName, int row)
            {
                return outerParserRespondent.GetNumericAnswer(variableName, row);
            }

            public int GetProjectID()
            {
                return outerParserRespondent.GetProjectID();
            }

            public int GetTimeZone()
            {
                return outerParserRespondent.GetTimeZone();
            }

            public bool IsBlockedByQuotas()
            {
                return outerParserRespondent.IsBlockedByQuotas();
            }

            public void SetAnswer(string variableName, int row, string value)
            {
                outerParserRespondent.SetAnswer(variableName, row, value);
            }

            public void SetAnswer(string variableName, int row, int mention, string value)
            {
                outerParserRespondent.SetAnswer(variableName, row, mention, value);
            }

            public bool TestCodeIsPartOfAnswer(string variableName, int row, string code)
            {
                return outerParserRespondent.TestCodeIsPartOfAnswer(variableName, row, code);
            }

            public int GetCallWaveNo()
            {
                return outerParserRespondent.GetCallWaveNo();
            }

            public string GetPhoneNo()
            {
                return outerParserRespondent.GetPhoneNo();
            }

            public int GetWorkStationNo()
            {
                return outerParserRespondent.GetWorkStationNo();
            }

            public ArrayList GetStratumIds()
            {
                return outerParserRespondent.GetStratumIds();
            }
        }

        /// <summary>
        /// Forwards the same members as the legacy adapter. It also keeps a dialing mode that is
        /// stored only here and never passed to the provider.
        /// </summary>
        private sealed class MISARENParser_IRespondent_Implementation : MISAREN.ExpressionParser.IRespondent
        {
            ParserRespondent outerParserRespondent;
            /// <summary>
            /// Starts at 0 and changes only through SetDialingMode on this instance.
            /// </summary>
            int dialingMode;

            public MISARENParser_IRespondent_Implementation(ParserRespondent outerParserRespondent)
            {
                this.outerParserRespondent = outerParserRespondent;
                dialingMode = 0;  //default, can be changed by set dialing mode
            }

            public bool BelongToQuotaCell(int stratum)
            {
                return outerParserRespondent.BelongToQuotaCell(stratum);
            }

            public string GetAnswer(string variableName, int row, int answerIndex)
            {
                return outerParserRespondent.GetAnswer(variableName, row, answerIndex);
            }

            public string GetAnswer(string variableName, int row)
            {
                return outerParserRespondent.GetAnswer(variableName, row);
            }

            public string GetAnswerForPiping(string variableName, int answerIndex, int row)
            {
                return outerParserRespondent.GetAnswerForPiping(variableName, answerIndex, row);
            }

            public int GetAnswerCount(string variable, int matrixIndex)
            {
                return outerParserRespondent.GetAnswerCount(variable, matrixIndex);
            }

            public int GetHistoryLogCount()
            {
                return outerParserRespondent.GetHistoryLogCount();
            }

            public int GetCaseId()
            {
                return outerParserRespondent.GetCaseId();
            }

            public string GetCurrentQuestion()
            {
                return outerParserRespondent.GetCurrentQuestion();
            }

            public int GetCurrentRow(string variableName)
            {
                return outerParserRespondent.GetCurrentRow(variableName);
            }

            public void SetCurrentRow(string variableName, int value)
            {
                outerParserRespondent.SetCurrentRow(variableName, value);
            }

            public int GetRowCount(string variableName)
            {
                return outerParserRespondent.GetRowCount(variableName);
            }

            public int GetDataCollectionMode()
            {
                return outerParserRespondent.GetDataCollectionMode();
            }

            public int GetDatabaseID()
            {
                return outerParserRespondent.GetDatabaseID();
            }

            public int GetInterviewDuration()
            {
                return outerParserRespondent.GetInterviewDuration();
            }

            public string GetLanguage()
            {
                return outerParserRespondent.GetLanguage();
            }

            public double GetNumericAnswer(string variableName, int row)
            {
                return outerParserRespondent.GetNumericAnswer(variableName, row);
            }

            public int GetProjectID()
            {
                return outerParserRespondent.GetProjectID();
            }

            public int GetTimeZone()
            {
                return outerParserRespondent.GetTimeZone();
            }

            public bool IsBlockedByQuotas()
            {
                return outerParserRespondent.IsBlockedByQuotas();
            }

            public void SetAnswer(string variableName, int row, string value)
            {
                outerParserRespondent.SetAnswer(variableName, row, value);
            }

            public void SetAnswer(string variableName, int row, int mention, string value)
            {
                outerParserRespondent.SetAnswer(variableName, row, mention, value);
            }

            public bool TestCodeIsPartOfAnswer(string variableName, int row, string code)
            {
                return outerParserRespondent.TestCodeIsPartOfAnswer(variableName, row, code);
            }

            public int GetCallWaveNo()
            {
                return outerParserRespondent.GetCallWaveNo();
            }

            public string GetPhoneNo()
            {
                return outerParserRespondent.GetPhoneNo();
            }

            public int GetWorkStationNo()
            {
                return outerParserRespondent.GetWorkStationNo();
            }

            public ArrayList GetStratumIds()
            {
                return outerParserRespondent.GetStratumIds();
            }

            /// <summary>
            /// Returns the value last set on this adapter, or 0 if none was set.
            /// </summary>
            public int GetDialingMode()
            {
                return dialingMode;
            }

            /// <summary>
            /// Stores the value as given, with no range check, and only for this adapter.
            /// </summary>
            public void SetDialingMode(int value)
            {
                dialingMode = value;
            }
        }
    }
}
