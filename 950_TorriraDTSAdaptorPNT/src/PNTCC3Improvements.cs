/*
 * Builds static lookup tables that map the language and time-zone choice codes of a PNT project to
 * those of the CC3 questionnaire of the import's project, then uses them to rewrite values.
 * SetConfiguration must run first: it opens the PNT project through COM, fetches the
 * questionnaire, fills both tables while the project is open, and closes the project. The nested
 * singleton converter keeps no state of its own and reads the outer class's static tables to
 * convert single time zones, language codes, language indexes, and the TZONE/LANG values inside
 * quota criterion strings, while the internal static wrappers forward to it. When a table is
 * missing or empty, each conversion returns its input unchanged, and because the tables are shared
 * static state, a later SetConfiguration with a file name rebuilds them for every caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Torrira.DTS.Adaptor.PNT
{
    public static class PNTCC3Improvements
    {
        /// <summary>
        /// CC3 questionnaire looked up from the configuration's ProjectId in SetConfiguration, or
        /// null when no configuration was given; its presence decides whether the builders pair PNT
        /// codes with CC3 codes or copy the PNT codes as they are.
        /// </summary>
        private static Torrira.Data.DBQuestionnaire curCC3ProjectQuestionnaire;
        private static DTSBaseImportTaskConfiguration importConfiguration;
        /// <summary>
        /// PNT project opened and closed inside SetConfiguration; the table builders and the code
        /// readers use it only while it is open there.
        /// </summary>
        private static Torrira.PNT.PNTProject pntProject;
        /// <summary>
        /// Keyed by a 1-based row number that follows the enumeration order of the PNT LANG
        /// choices; each value holds the PNT code as Key and either the paired CC3 code or, in the
        /// fallback case, the PNT choice index as Value.
        /// </summary>
        private static Dictionary<int, KeyValuePair<string, string>> languageCodeConversionTable = null;
        /// <summary>
        /// Keyed by the PNT time zone choice code as a string; the value is the paired CC3 choice
        /// code, or the same PNT code when there is nothing to pair with.
        /// </summary>
        private static Dictionary<string, string> timeZonesCodeConversionTable = null;

        private const string CRITERIA = "QtCriterion";
        /// <summary>
        /// Alias used to find the time zone question in both the PNT project and the CC3
        /// questionnaire, and, upper-cased, to spot time zone variables at the end of criterion
        /// segments.
        /// </summary>
        private const string TZONEQUESTION = "TZONE";
        private const string LANGQUESTION = "LANG";
        /// <summary>
        /// Column names read from each row of the DataTable that DBQuestionnaire.GetLanguageCodes
        /// returns.
        /// </summary>
        private const string LANGCODE = "LangCode";
        private const string LANGTEXT = "text";

        /// <summary>
        /// This method will create the conversion table, this method should be called right after the conversion initialization and after assign
        /// a pnt and cc3 project to this class
        /// </summary>
        /// 

        private static void CreateLanguageCodesConversionTable()
        {
            // Without a PNT project nothing is rebuilt and the table keeps whatever value it had
            // before.
            if (pntProject != null)
            {
                languageCodeConversionTable = new Dictionary<int, KeyValuePair<string, string>>();
                Dictionary<string, string> dicPntLangCodes = GetPNTLangCodes(pntProject);
                if (curCC3ProjectQuestionnaire != null)
                {
                    // When both sides have codes, the pairing is by position: the nth PNT code is
                    // matched with the nth CC3 code in the order the CC3 dictionary enumerates,
                    // and PNT codes left over once the CC3 codes run out map to themselves.
                    Dictionary<string, string> dicCC3LangCodes = GetCC3LangCodes(curCC3ProjectQuestionnaire);
                    if (dicPntLangCodes != null && dicPntLangCodes.Count > 0)
                    {
                        if (dicCC3LangCodes != null && dicCC3LangCodes.Count > 0)
                        {
                            // Example: PNT codes E, F, S and CC3 codes en, fr give rows 1:(E,en),
                            // 2:(F,fr), 3:(S,S); a PNT code is never dropped, but extra CC3 codes
                            // are ignored.
                            IEnumerator enCC3LangCodes = dicCC3LangCodes.GetEnumerator();

                            // Row numbers start at 1 so they line up with the 1-based PNT choice
                            // indexes that ConvertPNTLanguageCodeByIndex looks up.
                            int tableRowCounter = 0;
                            foreach (string curPntLangCode in dicPntLangCodes.Keys)
                            {
                                tableRowCounter++;
                                string CC3LangCode = curPntLangCode;
                                if (enCC3LangCodes.MoveNext())
                                {
                                    KeyValuePair<string, string> kvp = (KeyValuePair<string, string>)enCC3LangCodes.Current;
                                    CC3LangCode = kvp.Key.ToString();
                                }

                                KeyValuePair<string, string> dicTableRow = new KeyValuePair<string, string>(curPntLangCode, CC3LangCode);
                                languageCodeConversionTable.Add(tableRowCounter, dicTableRow);
                            }
                        }
                        else
                        {
                            // the CC3 project questionnaire does not have a language setup defined 
                            // so we gonna import the language code as is 
                            int tableRowCounter = 0;
                            // Here the Value is the 1-based choice index text that GetPNTLangCodes
                            // stored, so a table built this way maps E to "1"; if the
                            // questionnaire exists but PNT has no codes, the table stays empty.
                            foreach (KeyValuePair<string, string> curKey in dicPntLangCodes)
                            {
                                tableRowCounter++;
                                KeyValuePair<string, string> dicTableRow = new KeyValuePair<string, string>(curKey.Key, curKey.Value);
                                languageCodeConversionTable.Add(tableRowCounter, dicTableRow);
                            }
                        }
                    }
                }
                else
                {
                    // we dont have a cc3 project to convert against 
                    int tableRowCounter = 0;
                    // GetPNTLangCodes always returns a dictionary, so this loop runs even when the
                    // PNT LANG question is missing and simply adds no rows.
                    foreach (KeyValuePair<string, string> curKey in dicPntLangCodes)
                    {
                        tableRowCounter++;
                        KeyValuePair<string, string> dicTableRow = new KeyValuePair<string, string>(curKey.Key, curKey.Value);
                        languageCodeConversionTable.Add(tableRowCounter, dicTableRow);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the time zone table with the same positional pairing as the language table, but
        /// keyed by the PNT code itself. Example: PNT choices 1, 2, 3 and CC3 choices 05, 06 give
        /// 1→05, 2→06, 3→3.
        /// </summary>
        private static void CreateTZoneCodesConversionTable()
        {
            if (pntProject != null)
            {
                timeZonesCodeConversionTable = new Dictionary<string, string>();
                Dictionary<string, string> dicPntTZoneCodes = GetPNTTimeZonesCodes(pntProject);
                if (curCC3ProjectQuestionnaire != null)
                {
                    Dictionary<string, string> dicCC3TZoneChoices = GetCC3TimeZonesCodes(curCC3ProjectQuestionnaire);
                    if (dicPntTZoneCodes != null && dicPntTZoneCodes.Count > 0)
                    {
                        if (dicCC3TZoneChoices != null && dicCC3TZoneChoices.Count > 0)
                        {
                            IEnumerator enCC3Choices = dicCC3TZoneChoices.GetEnumerator();
                            // Keys come from a dictionary, so they are already distinct and Add
                            // here cannot meet a duplicate.
                            foreach (string curPntTZoneCode in dicPntTZoneCodes.Keys)
                            {
                                string CC3TZoneCode = curPntTZoneCode;
                                if (enCC3Choices.MoveNext())
                                {
                                    KeyValuePair<string, string> kvp = (KeyValuePair<string, string>)enCC3Choices.Current;
                                    CC3TZoneCode = kvp.Key.ToString();
                                }

                                timeZonesCodeConversionTable.Add(curPntTZoneCode, CC3TZoneCode);
                            }
                        }
                        else
                        {
                            // the CC3 project questionnaire does not have a Time Zone setup defined 
                            // then we gonna save the CC3 value as the same value of the PNT
                            foreach (string curKey in dicPntTZoneCodes.Keys)
                            {
                                // GetPNTTimeZonesCodes stores each code as its own value, so this
                                // fallback builds an identity mapping such as 3→3.
                                string curValue = null;
                                dicPntTZoneCodes.TryGetValue(curKey, out curValue);
                                timeZonesCodeConversionTable.Add(curKey, curValue);
                            }
                        }
                    }
                }
                else
                {
                    // we dont have a cc3 project to convert against
                    // then we gonna save the CC3 value as the same value of the PNT
                    foreach (string curKey in dicPntTZoneCodes.Keys)
                    {
                        string curValue = null;
                        dicPntTZoneCodes.TryGetValue(curKey, out curValue);
                        timeZonesCodeConversionTable.Add(curKey, curValue);
                    }
                }
            }
        }

        /// <summary>
        /// This method will use the pnt project and get all the time zone codes defined in its TZONE question
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetPNTTimeZonesCodes(Torrira.PNT.PNTProject _pntProjectToUse)
        {
            // The result is never null: it is empty when the project is null, the TZONE question
            // is missing, or reading fails.
            Dictionary<string, string> dicTimeZoneCodes = new Dictionary<string, string>();
            if (_pntProjectToUse != null)
            {
                // get the time zone choices 
                try
                {
                    // The index is treated as "not found" when it comes back from the lookup still
                    // equal to -1.
                    int questionIndex = -1;
                    pntProject.GetQuestionIndex(TZONEQUESTION, out questionIndex);
                    if (questionIndex != -1)
                    {
                        Torrira.PNT.PNTQuestion questTimeZone = pntProject.GetQuestion(questionIndex);
                        if (questTimeZone != null && questTimeZone.ChoiceCount > 0)
                        {
                            // PNT choice indexes run from 1 to ChoiceCount inclusive, unlike the
                            // 0-based CC3 choices read in GetCC3TimeZonesCodes.
                            for (int curChoiceIndex = 1; curChoiceIndex <= questTimeZone.ChoiceCount; curChoiceIndex++)
                            {
                                string tzoneChoiceCode = null;
                                questTimeZone.GetChoiceCode(curChoiceIndex, out tzoneChoiceCode);
                                // A repeated code makes Add throw; the empty catch below swallows
                                // it and the codes collected up to that point are returned.
                                dicTimeZoneCodes.Add(tzoneChoiceCode, tzoneChoiceCode);
                            }
                        }
                    }
                }
                catch (Exception)
                { }
            }
            return dicTimeZoneCodes;
        }

        private static Dictionary<string, string> GetCC3TimeZonesCodes(Torrira.Data.DBQuestionnaire _cc3Questionnaire)
        {
            // Never returns null; each CC3 TZONE choice code is stored as both key and value.
            Dictionary<string, string> dicTimeZoneCodes = new Dictionary<string, string>();
            if (_cc3Questionnaire != null)
            {
                Torrira.Data.DBQuestion questTimeZone = _cc3Questionnaire.GetQuestionByAlias(TZONEQUESTION);
                if (questTimeZone != null && questTimeZone.ChoiceCount > 0)
                {
                    // CC3 choices are 0-based, so the loop stops before ChoiceCount.
                    for (int curChoiceIndex = 0; curChoiceIndex < questTimeZone.ChoiceCount; curChoiceIndex++)
                    {
                        string tzoneChoiceCode = questTimeZone.GetChoiceCode(curChoiceIndex);
                        string tzoneChoiceValue = tzoneChoiceCode;
                        // No try block here, so a repeated CC3 choice code throws out of this
                        // method and on through SetConfiguration.
                        dicTimeZoneCodes.Add(tzoneChoiceCode, tzoneChoiceValue);
                    }
                }
            }
            return dicTimeZoneCodes;
        }


        /// <summary>
        /// This method will use the pnt project and get all the language codes defined in its LANG question
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetPNTLangCodes(Torrira.PNT.PNTProject _pntProjectToUse)
        {
            // Never returns null; keys are the PNT LANG choice codes and values are their 1-based
            // choice positions as text.
            Dictionary<string, string> dicLanguageCodes = new Dictionary<string, string>();
            if (_pntProjectToUse != null)
            {
                // get the language codes
                try
                {
                    int questionIndex = -1;
                    // Any failure in finding or reading the LANG question, including a repeated
                    // choice code, is swallowed by the catch below, leaving whatever codes were
                    // added.
                    pntProject.GetQuestionIndex(LANGQUESTION, out questionIndex);
                    Torrira.PNT.PNTQuestion questTimeZone = pntProject.GetQuestion(questionIndex);
                    if (questTimeZone != null && questTimeZone.ChoiceCount > 0)
                    {
                        for (int curChoiceIndex = 1; curChoiceIndex <= questTimeZone.ChoiceCount; curChoiceIndex++)
                        {
                            string langChoiceCode = null;
                            questTimeZone.GetChoiceCode(curChoiceIndex, out langChoiceCode);
                            // Example: if the third choice has code S, the entry is ("S", "3").
                            dicLanguageCodes.Add(langChoiceCode, curChoiceIndex.ToString());
                        }
                    }
                }
                catch (Exception)
                { }
            }
            return dicLanguageCodes;
        }
        private static Dictionary<string, string> GetCC3LangCodes(Torrira.Data.DBQuestionnaire _cc3Questionnaire)
        {
            // Maps each row's language code column to its text column; a repeated language code
            // makes Add throw out of this method.
            Dictionary<string, string> dicLanguageCodes = new Dictionary<string, string>();
            if (_cc3Questionnaire != null)
            {
                DataTable dtLanguageCodes = _cc3Questionnaire.GetLanguageCodes();
                if (dtLanguageCodes != null && dtLanguageCodes.Rows.Count > 0)
                {
                    for (int curRowIndex = 0; curRowIndex < dtLanguageCodes.Rows.Count; curRowIndex++)
                    {
                        string langCode = dtLanguageCodes.Rows[curRowIndex][LANGCODE].ToString();
                        string langValue = dtLanguageCodes.Rows[curRowIndex][LANGTEXT].ToString();
                        dicLanguageCodes.Add(langCode, langValue);
                    }
                }
            }
            return dicLanguageCodes;
        }

        /// <summary>
        /// This method get a Boolea value indicating if the question exists in the cc3 questionnaire design
        /// </summary>
        /// <returns></returns>
        private static bool ExistsQuestionInCC3Questionnaire(string _questionAlias)
        {
            // False when no questionnaire was loaded as well as when the alias is not found in it.
            return (curCC3ProjectQuestionnaire != null && curCC3ProjectQuestionnaire.GetQuestionByAlias(_questionAlias) != null);
        }

        /// <summary>
        /// This mehod get a integer value indicating the value of the Time Zone converted to CC3 value
        /// </summary>
        /// <param name="_timeZone"></param>
        /// <returns></returns>
        internal static int ConvertPNTTimeZone(int _timeZone)
        {
            return PNTCC3Converter.Instance.ConvertPNTTimeZone(_timeZone);

        }


        /// <summary>
        /// This method get a string value indicating the Language Code converted to CC3 value (this using the
        /// languge code (pnttext)
        /// </summary>
        /// <param name="_langCode"></param>
        /// <returns></returns>
        internal static string ConvertPNTLanguageCode(string _langCode)
        {
            // Example: with a row (E, eng) the converter returns "eng" and the truncation below
            // leaves "en"; results of two characters or fewer pass through, and a null code
            // reaches Length and throws.
            string strNewLangCode = PNTCC3Converter.Instance.ConvertPNTLanguageCode(_langCode);

            if (strNewLangCode.Length > 2)
            {
                strNewLangCode = strNewLangCode.Substring(0, 2);
            }

            return strNewLangCode;
        }

        /// <summary>
        /// This method get a integer value indicating the Language Code converted to CC3 value (this using the
        /// language index
        /// </summary>
        /// <param name="_langCodeIndex"></param>
        /// <returns></returns>
        internal static int ConvertPNTLanguageCodeByIndex(int _langCodeIndex)
        {
            return PNTCC3Converter.Instance.ConvertPNTLanguageCodeByIndex(_langCodeIndex);
        }

        internal static string ConvertQuotaCriterion(string _criterion)
        {
            // Forwards to the singleton, which rewrites only the TZONE and LANG values inside the
            // criterion.
            return PNTCC3Converter.Instance.ConvertCritera(_criterion);
        }

        /// <summary>
        /// Must run before any conversion so the tables exist; with a null file name it does
        /// nothing and earlier tables stay in place.
        /// </summary>
        internal static void SetConfiguration(DTSBaseImportTaskConfiguration _config, string _srcFileName)
        {
            if (_srcFileName != null)
            {
                // The PNT project is a COM object created from a fixed CLSID and opened on the
                // source file.
                Type insFile = Type.GetTypeFromCLSID(Guid.Parse("132AFDAF-58E4-4985-9F35-42E8B08D2411"));
                pntProject = (Torrira.PNT.PNTProject)Activator.CreateInstance(insFile);
                pntProject.Open(_srcFileName);
                try
                {
                    // The questionnaire has to be set before the tables are built, because the
                    // builders choose positional pairing only when it is non-null; the finally
                    // block closes the project even if the lookup or a builder throws.
                    importConfiguration = _config;
                    if (importConfiguration != null)
                    {
                        curCC3ProjectQuestionnaire = Torrira.Data.QuestionnaireManager.GetQuestionnaireForProject(importConfiguration.ProjectId);
                    }
                    else
                    {
                        curCC3ProjectQuestionnaire = null;
                    }

                    // now create the conversion tables
                    PNTCC3Improvements.CreateLanguageCodesConversionTable();
                    PNTCC3Improvements.CreateTZoneCodesConversionTable();
                }
                finally
                {
                    pntProject.Close();
                }
            }
        }

        #region PNTCC3Converter Class
        /// <summary>
        /// Lazily created singleton with double-checked locking; it keeps no state and reads the
        /// outer class's static tables and questionnaire.
        /// </summary>
        public class PNTCC3Converter
        {
            /// <summary>
            /// volatile keeps the unlocked first null check from seeing a reference before the
            /// object is fully constructed.
            /// </summary>
            private static volatile PNTCC3Converter instance = null;
            private static object syncRoot = new Object();

            private PNTCC3Converter()
            { }

            public static PNTCC3Converter Instance
            {
                get
                {
                    if (instance == null)
                    {
                        lock (syncRoot)
                        {
                            if (instance == null)
                            {
                                instance = new PNTCC3Converter();
                            }
                        }
                    }
                    return instance;
                }
            }

            /// <summary>
            /// Splits the criterion on "=", keeps the first segment unchanged, and for each later
            /// segment whose preceding segment ends with TZONE or LANG (trailing spaces and case
            /// ignored), replaces the first code in it. Example with tables 3→05 and E→en:
            /// "TZONE=(3) AND LANG=E" splits into ["TZONE", "(3) AND LANG", "E"], then becomes
            /// "TZONE=(05) AND LANG=en".
            /// </summary>
            public string ConvertCritera(string _oldCritera)
            {
                string[] spliter = new string[] { "=" };
                Dictionary<int, KeyValuePair<string, string>> dicCriteria = new Dictionary<int, KeyValuePair<string, string>>();
                string[] arrConditions = _oldCritera.Split(spliter, StringSplitOptions.None);
                // Split always returns at least one element, so a criterion with no "=" comes back
                // as its single segment, unchanged.
                if (arrConditions.Length > 0)
                {
                    string curValue = arrConditions[0];
                    KeyValuePair<string, string> endValue = new KeyValuePair<string, string>(curValue, curValue);
                    dicCriteria.Add(0, endValue);
                    for (int curConditionIndex = 0; curConditionIndex < arrConditions.Length - 1; curConditionIndex++)
                    {
                        // The variable test uses the original, unconverted text of the previous
                        // segment.
                        string curVariable = arrConditions[curConditionIndex];
                        curValue = null;
                        if ((curConditionIndex + 1) < arrConditions.Length)
                        {
                            curValue = arrConditions[curConditionIndex + 1];
                        }

                        bool bIsTimeZoneQuestion = curVariable.TrimEnd().ToUpper().EndsWith(TZONEQUESTION.ToUpper());
                        bool bIsLanguageQuestion = curVariable.TrimEnd().ToUpper().EndsWith(LANGQUESTION.ToUpper());
                        if (bIsTimeZoneQuestion || bIsLanguageQuestion)
                        {
                            // Only the first letter or digit starts a code; characters before it,
                            // such as an opening bracket, stay in place.
                            for (int curValueIndex = 0; curValueIndex < curValue.Length; curValueIndex++)
                            {
                                // check if this current position is a valid letter or number
                                if (Char.IsLetterOrDigit(curValue[curValueIndex]))
                                {
                                    int startIndex = curValueIndex;
                                    // The code runs up to the first ')' after its start, if any;
                                    // otherwise up to the next space, otherwise to the end of the
                                    // segment. In "(3) AND LANG" the code starts at index 1, the
                                    // bracket is at 2, and the length is 1.
                                    int endIndex = curValue.IndexOf(')', startIndex);
                                    int Length = 0;
                                    string strCurFieldValue = null;
                                    if (endIndex != -1)
                                    {
                                        // the next possible character is a bracket so we search back 
                                        // for the last letter or digit 
                                        Length = endIndex - 1 - startIndex + 1;
                                        strCurFieldValue = curValue.Substring(startIndex, Length);
                                    }
                                    else
                                    {
                                        // the next possible character is a white space
                                        int iWhiteSpacePos = curValue.IndexOf(' ', startIndex);
                                        if (iWhiteSpacePos != -1)
                                        {
                                            Length = iWhiteSpacePos - 1 - startIndex + 1;
                                            strCurFieldValue = curValue.Substring(startIndex, Length);
                                        }
                                        else
                                        {
                                            strCurFieldValue = curValue.Substring(startIndex);
                                            Length = curValue.Length - startIndex;
                                        }
                                    }

                                    string strCurFieldValueConverted = null;
                                    if (bIsTimeZoneQuestion)
                                    {
                                        // A time zone code must parse as an integer, or int.Parse
                                        // throws; the converted number is left-padded to two
                                        // digits, so 5 becomes "05".
                                        int oldTimeZone = int.Parse(strCurFieldValue);
                                        strCurFieldValueConverted = ConvertPNTTimeZone(oldTimeZone).ToString();
                                        if (strCurFieldValueConverted.Length < 2)
                                        {
                                            strCurFieldValueConverted = strCurFieldValueConverted.PadLeft(2, '0');
                                        }
                                    }
                                    else if (bIsLanguageQuestion)
                                    {
                                        strCurFieldValueConverted = ConvertPNTLanguageCode(strCurFieldValue);
                                    }

                                    // Removes the old code and inserts the converted one at the
                                    // same index, so the text around it is kept.
                                    string strNewValue = curValue.Remove(startIndex, Length);
                                    strNewValue = strNewValue.Insert(startIndex, strCurFieldValueConverted);
                                    endValue = new KeyValuePair<string, string>(curValue, strNewValue);
                                    // If a TZONE or LANG segment holds no letter or digit, no
                                    // entry is added for it, and that segment does not appear in
                                    // the rebuilt string.
                                    dicCriteria.Add(curConditionIndex + 1, endValue);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            endValue = new KeyValuePair<string, string>(curValue, curValue);
                            dicCriteria.Add(curConditionIndex + 1, endValue);
                        }
                    }
                }

                if (dicCriteria.Count > 0)
                {
                    // now construct the string criteria and return it
                    string strConverCriteria = string.Empty;
                    int curItemCount = 0;
                    // Entries are joined with "=" in the order the dictionary enumerates its
                    // values, with no separator after the last one.
                    foreach (KeyValuePair<string, string> curConvertedItem in dicCriteria.Values)
                    {
                        curItemCount++;
                        strConverCriteria = strConverCriteria + curConvertedItem.Value;
                        if (curItemCount < dicCriteria.Values.Count)
                        {
                            strConverCriteria = strConverCriteria + spliter[0];
                        }
                    }

                    return strConverCriteria;
                }
                return _oldCritera;
            }

            public int ConvertPNTTimeZone(int _timeZone)
            {
                // Looks up the decimal text of the integer, so 3 is looked up as "3"; a PNT code
                // stored as "03" would not match, and the input is returned. A matched CC3 code
                // must parse as an integer, so "05" comes back as 5 and callers pad it again.
                if (timeZonesCodeConversionTable != null && timeZonesCodeConversionTable.Count > 0)
                {
                    string cc3Value = null;
                    timeZonesCodeConversionTable.TryGetValue(_timeZone.ToString(), out cc3Value);
                    if (cc3Value != null)
                    {
                        return int.Parse(cc3Value);
                    }
                    return _timeZone;
                }
                return _timeZone;
            }

            public int ConvertPNTLanguageCodeByIndex(int _langIndex)
            {
                KeyValuePair<string, string> langCodeConversion = new KeyValuePair<string, string>();
                // Looks up the row at the 1-based PNT choice index and passes that row's Key to
                // GetLanguageIndex; a result of 0 is treated as not found, and the input index is
                // returned, as it is also when no row or no questionnaire exists.
                if (languageCodeConversionTable != null && languageCodeConversionTable.TryGetValue(_langIndex, out langCodeConversion))
                {
                    string cc3LanguageCode = langCodeConversion.Key;
                    if (curCC3ProjectQuestionnaire == null)
                    {
                        return _langIndex;
                    }
                    int cc3languageIndex = curCC3ProjectQuestionnaire.GetLanguageIndex(cc3LanguageCode);
                    return (cc3languageIndex == 0) ? _langIndex : cc3languageIndex;

                }
                return _langIndex;
            }

            public string ConvertPNTLanguageCode(string _pntLang)
            {
                // Linear scan that returns the Value of the first row whose Key equals the input
                // (ordinal, case-sensitive), otherwise the input itself; with a fallback table, E
                // maps to the index text "1".
                if (languageCodeConversionTable != null && languageCodeConversionTable.Count > 0)
                {
                    string cc3Value = null;
                    foreach (KeyValuePair<string, string> kvp in languageCodeConversionTable.Values)
                    {
                        if (kvp.Key.Equals(_pntLang))
                        {
                            cc3Value = kvp.Value;
                            break;
                        }
                    }

                    if (cc3Value != null)
                    {
                        return cc3Value;
                    }
                    return _pntLang;
                }
                return _pntLang;
            }

        } // Singleton class definition		
        #endregion
    }
}
