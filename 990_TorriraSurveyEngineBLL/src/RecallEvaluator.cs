using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Data.Facades.Survey;
using Evsano.Data.Helpers;
using Evsano.Framework.Configuration;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL;
using Torrira.SurveyEngine.BLL.TestMode;
using Torrira.SurveyEngine.Parser;

using AggregatedValue = System.Object[];
using RecallAggregatedValue = System.Object[];
using RecallEnumerableValue = System.Object[];
using Torrira.SurveyEngine.BLL.Recalls;
namespace Torrira.SurveyEngine.BLL
{
    /// <summary>
    /// Evaluate recalls
    /// </summary>
    public class RecallEvaluator:IRecallEvaluator
    {
        #region Members and Properties
        private static readonly Recalls.RegularExpressions.QuestionVariableExtractor questionVariableRegex = new Recalls.RegularExpressions.QuestionVariableExtractor();
        private static readonly Recalls.RegularExpressions.SystemVariableExtractor systemVariableRegex = new Recalls.RegularExpressions.SystemVariableExtractor();
        private static readonly Recalls.RegularExpressions.VariablePropertyExtractor propertyRegex = new Recalls.RegularExpressions.VariablePropertyExtractor();
        private static readonly Recalls.RegularExpressions.RemoveSafetyChar removeSafetyCharRegex = new Recalls.RegularExpressions.RemoveSafetyChar();
        private static readonly Recalls.RegularExpressions.AddSafetyChar addSafetyCharRegex = new Recalls.RegularExpressions.AddSafetyChar();
        /// <summary>
        /// Shown with the offending expression (brackets stripped) in place of the recalled value
        /// once the nesting guard trips.
        /// </summary>
        private static readonly String InfiniteLoopRecursiveCallMessage = "ERROR: \"{0}\" caused an infinite recall.";
        /// <summary>
        /// On the 100th nested call without a reset, the guard trips and the warning text is
        /// returned.
        /// </summary>
        private static readonly Int32 MaxRecursiveCall = 100;
        /// <summary>
        /// Per-instance state, so one evaluator should not be shared across threads while recalls
        /// are being resolved.
        /// </summary>
        private Int32 recursiveCallCount = 0;

        private RecallMode DefaultMode { get; set; }

        /// <summary>
        /// Gets the respondent currently answering the survey if any is, otherwise null.
        /// </summary>
        public virtual ISurveyRespondent Respondent { get { return Context.RespondentContext.Current.Session.Respondent; } }

        /// <summary>
        /// Gets the respondent data manager for the survey undergoing evaluation.
        /// </summary>
        public virtual IRespondentDataManager RespondentDataManager { get { return Project.Respondents.DataManager; } }

        /// <summary>
        /// Gets the current project.
        /// </summary>
        public virtual IProject Project { get { return BLL.Context.RespondentContext.Current.Project; } }

        /// <summary>
        /// Gets the application configuration.
        /// </summary>
        public virtual IConfigService ApplicationConfig { get { return ConfigManager.ApplicationConfig; } }

        /// <summary>
        /// Gets the runtime <see cref="TimeZoneInfo"/> of this respondent.
        /// </summary>
        public virtual TimeZoneInfo RespondentTimeZone
        {
            get
            {
                // Falls back to UTC when the respondent has no time zone id or the id is unknown
                // or invalid on this machine.
                if (!string.IsNullOrWhiteSpace(Respondent.TimeZone))
                {
                    try
                    {
                        return TimeZoneInfo.FindSystemTimeZoneById(Respondent.TimeZone);
                    }
                    catch (TimeZoneNotFoundException) { }
                    catch (InvalidTimeZoneException) { }
                }
                return TimeZoneInfo.Utc; // assume the default time zone of UTC
            }
        }
        #endregion

        /// <summary>
        /// Create a new instance of <see cref="RecallEvaluator"/> using <see cref="RecallMode"/>.Normal as default.
        /// </summary>
        public RecallEvaluator() : this(RecallMode.Normal) {}

        /// <summary>
        /// Create a new instance of <see cref="RecallEvaluator"/> with a default mode to use on variables if no mode is specified explicitly.
        /// </summary>
        /// <param name="mode">The mode to use when no other is specified.</param>
        public RecallEvaluator(RecallMode mode)
        {
            DefaultMode = mode;
        }

        /// <summary>
        /// Substitute the recall expressions in the specified value by their respective value.
        /// </summary>
        /// <param name="value">the specified value</param>
        /// <returns>the recalled value with recall expressions substituted; otherwise, null if null was passed.</returns>
        public virtual string TransformRecalls(string value)
        {
            // Uses the mode chosen at construction, Normal unless another was passed.
            return TransformRecalls(value, DefaultMode);
        }

        /// <summary>
        /// Walks the object graph the JSON deserializer produces and replaces strings in place.
        /// Arrays and dictionaries are changed in place rather than copied, and numbers, booleans
        /// and nulls pass through untouched.
        /// </summary>
        private object TransformRecallsOnJson(object value, RecallMode mode)
        {
            if (value is object[])
            { // DOT NET JSERIALIZER JSON
                object[] array = (object[])value;
                for (int index = 0; index < array.Length; ++index)
                    array[index] = TransformRecallsOnJson(array[index], mode);
            }
            else if (value is Dictionary<string, object>)
            { // DOT NET JSERIALIZER JSON
                Dictionary<string, object> dictionnary = (Dictionary<string, object>)value;
                // Keys are copied first because assigning to a dictionary while enumerating its
                // live key collection throws.
                foreach (String key in dictionnary.Keys.ToArray())
                    dictionnary[key] = TransformRecallsOnJson(dictionnary[key], mode);
            }
            else if (value is string)
            {
                value = this.TransformRecalls((string)value, mode);
            }

            return value;
        }

        /// <summary>
        /// Substitute the recall expressions in the specified value by their respective value
        /// then apply the type converter for the specified type ; catching and throwing exceptions
        /// when recall expressions could not be substituted with a valide expression accepted by the converter.
        /// </summary>
        /// <typeparam name="T">The specified type to convert the expression after recalling it.</typeparam>
        /// <param name="value">the specified value</param>
        /// <param name="mode">The recall mode used by the recall evaluator to format recalled values.</param>
        /// <returns>an instance of <typeparamref name="T"/>, either the specified value after
        /// being recalled then converted; or the result of the type converter on failed conversion.</returns>
        /// <remarks>In cases where exceptions are thrown by the converter, null is returned. It is consumer's
        /// responsability to handle null results without breaking and explaining the user how it was unable to
        /// recall the received input.</remarks>
        public virtual T ConvertAndTransformRecalls<T>(string value, RecallMode mode)
        {
            // A null input yields default(T): null for reference types, zero or false for value
            // types.
            if (value == null)
                return default(T);
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
                // Types with a string converter (numbers, dates, enums, etc.) are recalled as
                // plain text and parsed with the invariant culture. Anything else is treated as
                // JSON, so recalls only replace string leaves and the structure is kept.
                if (converter.CanConvertFrom(typeof(string)))
                    return (T)converter.ConvertFromInvariantString(this.TransformRecalls(value, mode));
                return Evsano.Utilities.Serialization.ConvertJsonObject<T>(this.TransformRecallsOnJson(Evsano.Utilities.Serialization.DeserializeJsonObject((string)value), mode));
            }
            catch (Exception e)
            {
                // Any failure, either in recalling or in converting, is logged at debug level and
                // swallowed, so callers must handle default(T).
                Logger.Debug(String.Format("Unable to cast type. value={0}; expected type={1}; exceptiontrace={2}", value, typeof(T).ToString(), e.ToString()));
                return default(T);
            }
        }


        /// <summary>
        /// Substitute the recall expressions in the specified value by their respective value.
        /// </summary>
        /// <param name="value">the specified value</param>
        /// <param name="mode">The recall mode used by the recall evaluator to format recalled values.</param>
        /// <param name="getRecallMode">The callback method used by the recall evaluator to obtain a new recall mode value according to the variable name. (Default status is null)</param>
        /// <param name="addVariableNameIfBlankValue">Boolean value to determine whether to return variable name in case of blank value</param>
        /// <returns>the recalled value with recall expressions substituted; otherwise, null if null was passed.</returns>
        public virtual string TransformRecalls(string value, RecallMode mode, Func<string, RecallMode, RecallMode> getRecallMode = null, Boolean addVariableNameIfBlankValue = false)
        {
            if (value == null)
                return null;
            // The text is re-scanned until a pass changes nothing, so a recall whose value
            // contains another recall is resolved too. For example, if [Q1] holds "[PNAME]", the
            // first pass gives "[PNAME]" and the second gives the project name.
            string newValue = value;

            // Loop until no modifications are made.
            // This is made to support recursive calls
            do
            {
                value = newValue;

                // Replace system variables by their values
                newValue = systemVariableRegex.Replace(newValue,
                    new MatchEvaluator((match) =>
                    {
                        // System variables are replaced before answers on every pass, so an answer
                        // that yields a system variable is only resolved on the following pass.
                        return this.SystemVariableEvaluator(match, mode);
                    })
                );

                // Replace project variable and question answers by their values
                newValue = questionVariableRegex.Replace(newValue,
                    new MatchEvaluator((match) =>
                    {
                        // The callback's result is written back into the captured mode, so a mode
                        // it returns carries over to every later match in this call and to later
                        // passes, not just this variable.
                        if (getRecallMode != null)
                            mode = getRecallMode(match.Groups["name"].Value, mode);
                        var output = AnswerEvaluator(match, mode);
                        // With addVariableNameIfBlankValue, a blank answer leaves the original
                        // expression text. Because the same expression yields the same blank
                        // again, the loop still ends.
                        return !string.IsNullOrWhiteSpace(output) || !addVariableNameIfBlankValue ? output : match.Value;
                    })
                );

            }
            while (String.Compare(newValue, value) != 0);

            // Remove the temporary regex to protect recursive substitution 
            newValue = removeSafetyCharRegex.Replace(newValue, "[$1]");

            return newValue;
        }

        /// <summary>
        /// Safely substitute the recall expressions in the specified value by their respective value. This safety prevent infinite recursive calls. 
        /// </summary>
        /// <param name="value">the specified value</param>
        /// <param name="mode">The recall mode used by the recall evaluator to format recalled values.</param>
        /// <returns>
        /// A recalled value with recall expressions substituted; 
        /// Or a message containing the name of the input value and warning that the input caused an 
        /// infinite call; otherwise; null if null was passed.
        /// </returns>
        private String TransformRecallsRecursiveSafe(String value, RecallMode mode)
        {
            try
            {
                // The counter is checked before recalling, and the finally block sets it back to
                // zero whatever the outcome.
                if (this.IncrementAndValidateCallThreshold())
                    return String.Format(InfiniteLoopRecursiveCallMessage, Regex.Replace(value, @"\[|\]", ""));
                return TransformRecalls(value, mode);
            }
            finally
            {
                this.ResetRecursiveCallThreshold();
            }

        }

        /// <summary>
        /// Increments the recursiceCallCount by one and resets the recursiveCallCount to 0 
        /// then returns true if recursiveCallCount reaches, or is greater than, the MaxRecursiveCall
        /// defines; otherwise; returns false.
        /// </summary>
        /// <returns>true if current value is equal or greater than maximum allowed; otherwise; false.</returns>
        private Boolean IncrementAndValidateCallThreshold()
        {
            recursiveCallCount++;

            return recursiveCallCount >= MaxRecursiveCall;
        }

        /// <summary>
        /// Resets sets recursiveCallCount to 0.
        /// </summary> 
        private void ResetRecursiveCallThreshold()
        {
            recursiveCallCount = 0;
        }

        /// <summary>
        /// Gets the <see cref="CultureInfo"/> for the current respondent.
        /// </summary>
        private CultureInfo GetRespondentCulture()
        {
            // CultureInfo.GetCultureInfo throws for a name that is not a known culture. A null
            // language uses the thread's current culture.
            return Respondent.Language == null ? CultureInfo.CurrentCulture : CultureInfo.GetCultureInfo(Respondent.Language);
        }

        /// <summary>
        /// Gets the current respondent language.
        /// </summary>
        /// <returns>current respondent laguage; otherwise; empty string.</returns>
        private String GetRespondentLanguage(RecallMode mode)
        {
            if (!string.IsNullOrEmpty(Respondent.Language))
                return mode == RecallMode.Normal ? (GetRespondentCulture().Name) ?? string.Empty : (GetRespondentCulture().DisplayName) ?? string.Empty;

            return string.Empty;
        }

        /// <summary>
        /// Gets the value for the specifed system variable name.
        /// </summary>
        /// <param name="name">the specified system variable name.</param>
        /// <param name="mode">The recall mode used by the recall evaluator to format recalled values.</param>
        /// <returns>Gets the value for the specifed system variable name; otherwise; null if no reconized system variable name.</returns>
        private object GetSystemVariable(string name, RecallMode mode)
        {
            // Get the system variable in uppercase without forcing current culture.
            if (!Context.RespondentContext.IsInitialized)
            {
                // Before the respondent context exists, the variable is written back in brackets
                // so the text stays intact for later evaluation.
                return String.Format("[{0}]", name);
            }


            // Names match case-insensitively; ToUpperInvariant avoids culture-specific casing
            // rules.
            switch (name.ToUpperInvariant())
            {
                // Always the culture name, whatever mode the caller asked for.
                case "L": return GetRespondentLanguage(RecallMode.Normal);
                case "UTCDATE": return new DateRecalledValue(DateTime.UtcNow);
                // D and H are the current UTC instant shifted into the respondent's time zone.
                // UTCDATE and UTCTIME are not shifted.
                case "D": return new DateRecalledValue(TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, RespondentTimeZone));
                case "H": return new TimeRecalledValue(TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, RespondentTimeZone));
                case "UTCTIME": return new TimeRecalledValue(TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.Utc));
                // Elapsed time since the respondent's recorded access date, measured against
                // UtcNow.
                case "T": return new TimeSpanRecalledValue(DateTime.UtcNow - Respondent.Historic.AccessDate);
                // In Normal mode the day is numbered from Sunday = 1 (DayOfWeek + 1), so Wednesday
                // gives "4". Other modes give the day name formatted with the thread's current
                // culture.
                case "J": return mode == RecallMode.Normal ? ((int)TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, RespondentTimeZone).DayOfWeek + 1).ToString() : TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, RespondentTimeZone).ToString("dddd");
                case "X": return Project.Settings.Id;
                case "F": return Project.Settings.Id;
                case "EMAIL": return Respondent.Email ?? string.Empty;
                case "PHONE": return Respondent.Phone ?? string.Empty;
                case "PNAME": return Project.Settings.Name ?? string.Empty;
                case "PIN": return Respondent.Pin ?? string.Empty;
                case "DEVICE": return Context.RespondentContext.Current.Session.Device.Type;
                case "ROW": return Context.RespondentContext.Current.CurrentPage.Matrix;
                case "DEVICEOS": return Context.RespondentContext.Current.Session.Device.OS;
                case "DEVICEOSVERSION": return Context.RespondentContext.Current.Session.Device.OSVersion;
                case "DEVICEBROWSER": return Context.RespondentContext.Current.Session.Device.Browser;
                case "DEVICEBROWSERVERSION": return Context.RespondentContext.Current.Session.Device.BrowserVersion;
                case "SURVEY": return Project;
                case "Q": return Respondent.Id;
                case "A": return Respondent.AccessCount;
                case "GEOLOCATION": return GetRecalledGeolocation(Respondent, mode);
                // Non-panelist respondents get 0 for SAMPLEID, PANELISTID and PANELISTPOINTS.
                case "SAMPLEID": return Respondent is IPanelist ? (Respondent as IPanelist).SampleId : 0;
                case "PANELISTID": return Respondent is IPanelist ? (Respondent as IPanelist).PanelistId : 0;
                case "R": return (int)Respondent.DispositionCode;
                case "UNSUBSCRIBEURL": return GetUnsubscribeUrl();
                case "PANELISTPOINTS": return Respondent is IPanelist ? Context.RespondentContext.Current.Project.Panel.GetPanelistPoints(Respondent as IPanelist) : 0;
                case "UNSUBSCRIBEURLPARAMS": return GetUnsubscribeUrlParams();
                case "DISTRIBUTIONID": return Respondent.Historic.DistributionId;
                case "DISTRIBUTIONNAME": return GetDistributionName();
                case "DISTRIBUTIONTYPE": return GetDistributionType();
                // The expiration is treated as UTC and shown in the respondent's zone. When there
                // is none, the result is an empty string.
                case "ACCESSEXPIRATION": return Respondent.AccessExpiration != null ? (object)new DateRecalledValue(TimeZoneInfo.ConvertTimeFromUtc(Respondent.AccessExpiration.Value, RespondentTimeZone)) : String.Empty;
                // Null signals an unknown name, and the caller then keeps the original expression
                // text.
                default: return null;

            }

        }

        private string GetRespondentGeolocation(ISurveyRespondent surveyRespondent, RecallMode mode)
        {
            var surveyResultFacade = DataContext.Current.Respondent[Context.RespondentContext.Current.Session.SurveyId];
            // Test respondents read their geolocation from the project data manager instead of the
            // survey result store.
            if (Context.RespondentContext.Current.Session.Respondent is TestRespondent) return Project.Respondents.DataManager.GetRespondentGeoLoc(surveyRespondent.Id);
            return surveyResultFacade.GetGeolocation(surveyRespondent.Id);
        }

        private String GetRecalledGeolocation(ISurveyRespondent surveyRespondent, RecallMode mode)
        {
            var geolocation = GetRespondentGeolocation(surveyRespondent, mode);
            // A missing geolocation becomes empty text in Normal mode but stays null in other
            // modes.
            if (geolocation == null)
            {
                if (mode != RecallMode.Normal)
                    return null;
                geolocation = string.Empty;
            }

            return geolocation;
        }

        private AnswerRecalledValue GetAnswerVariable(String name, int? matrix)
        {
            // Default to current matrix if none given
            if (!matrix.HasValue)
                matrix = Context.RespondentContext.Current.Session.GetBlockMatrix(Project.GetQuestionnaireDataProvider().GetBlockId(name));

            IVariable variable = Project.GetQuestionnaireDataProvider().GetVariable(name);
            return new AnswerRecalledValue(Project.Respondents.DataManager.GetAnswer(Respondent.Id, variable, matrix.Value), matrix.Value, variable);
        }

        private String GetQuestionTextLabel(String name)
        {
            // Question text in the respondent's language, with HTML tags stripped.
            return Evsano.Utilities.Html.StripHtmlTags(Project.GetQuestionnaireDataProvider().GetVariable(name).Question.Texts.GetText(Respondent.Language), false, false);
        }

        private String EvaluateVariable(object variable, Queue<RecalledValuePropertyDefinition> properties, RecallMode mode)
        {
            // Properties are applied left to right, each one to the value the previous one
            // returned, for example Answers then Text.
            while (properties.Count > 0)
            {
                // Try to recall to its IRecalledValue type
                var recalledValue = variable as IRecalledValue;
                Torrira.SurveyEngine.BLL.Recalls.RecalledValuePropertyDefinition property = properties.Dequeue();

                // If recalled type is not a IRecalledValue, throw an exception explaining the sytem variable
                // is being requested with an invalid property.
                if (recalledValue == null)
                    throw new Torrira.SurveyEngine.BLL.Recalls.InvalidRecallProperty(variable.GetType().Name, property.Name);

                // Evaluate the property
                // Note: The IRecalledValue returned may not be necessarly the same type of initial variable
                // due to inheritage. In such cases, this should return the correct IRecalledValue instance.
                variable = recalledValue.EvaluateProperty(mode, property.Name, property.Parameters);

                // Safely re-transform recalls when requesting the text.
                if (property.Name.Equals("text", StringComparison.InvariantCultureIgnoreCase))
                    variable = TransformRecallsRecursiveSafe(variable.ToString(), mode);
            }

            if (variable is IRecalledValue)
            {
                // In such cases where the recalled IRecalledValue does not implement a text
                // match or could not be resolved, the mode need to be cast as text to call
                // its ToDefaultString equivalent method. Prevent project manager from showing
                // exception inline (GUI_Client^N) since he would be unable to fix the issue.
                if (mode == RecallMode.Indicator)
                    return TransformRecallsRecursiveSafe(((IRecalledValue)variable).ToString(mode), mode);
                return ((IRecalledValue)variable).ToString(mode);
            }
            // A null result becomes an empty string instead of throwing.
            return (variable ?? string.Empty).ToString();
        }
        /// <summary>
        /// Each property keeps at most one parameter, taken from the "param" group. Properties
        /// without it get an empty array.
        /// </summary>
        private Queue<Torrira.SurveyEngine.BLL.Recalls.RecalledValuePropertyDefinition> ExtractProperties(string properties)
        {
            var QueueProperties = new Queue<Torrira.SurveyEngine.BLL.Recalls.RecalledValuePropertyDefinition>();

            // Extract all properties using the capturing regex
            foreach (Match matchProperty in propertyRegex.Matches(properties))
            {
                
                // Add the next property and its parameters to queue in order of appearance ready to call
                // the first property found evaluator implementations.
                QueueProperties.Enqueue(
                    new Torrira.SurveyEngine.BLL.Recalls.RecalledValuePropertyDefinition(
                        matchProperty.Groups["property"].Value,
                        matchProperty.Groups["param"].Success ? new String[] { matchProperty.Groups["param"].Value } : new String[0]
                    )
                );
               
                
            }
            return QueueProperties;
        }

        private string SystemVariableEvaluator(Match match, RecallMode mode)
        {
            try
            {
                // Extract system variable name and properties
                string systemVariableName = match.Groups["name"].Value;
                // Properties of system variables are written as a single "properties" group.
                Queue<RecalledValuePropertyDefinition> properties = ExtractProperties(match.Groups["properties"].Value);

                // Modify the mode if the property .Text has been used.
                if (properties.Any(p => p.Name.ToLowerInvariant() == "text"))
                    mode = RecallMode.Indicator;

                // Get the system variable using the helper method
                object systemValue = GetSystemVariable(systemVariableName, mode);
                if (systemValue != null)
                {
                    String output = null;

                    // Add the Date Format property if an inline DateFormat is specified to the start of the property
                    // list, since this property has priority over other options. Note thate several other properties
                    // method are designed to be able to be called in any order.
                    if (match.Groups["dateformat"].Success)
                        properties.Enqueue(new RecalledValuePropertyDefinition("DateFormat", new String[] { match.Groups["dateformat"].Value }));


                    // When recalling survey project name by itself, append available variables and 
                    // available properties without without the property list, and differenciate
                    // between the available variable names.
                    if (systemValue is IProject && properties.Count == 1)
                    {

                        output = string.Empty;
                        RecalledValuePropertyDefinition matchProperty = properties.First();
                        string propertyName = matchProperty.Name;

                        if (propertyName.Equals("ID", StringComparison.OrdinalIgnoreCase))
                            output = ((IProject)systemValue).Settings.Id.ToString();
                        else if (propertyName.Equals("Name", StringComparison.OrdinalIgnoreCase))
                            output = ((IProject)systemValue).Settings.Name.ToString();
                        else if (propertyName.Equals("Description", StringComparison.OrdinalIgnoreCase))
                            output = ((IProject)systemValue).Settings.Description.ToString();
                        else if (propertyName.Equals("Responses", StringComparison.OrdinalIgnoreCase))
                            output = (GetRespondentResponses(matchProperty.Parameters.FirstOrDefault()));
                        else if (this.Project.GetCustomProperties().Count > 0 && this.Project.GetCustomProperties().ContainsKey(propertyName))
                            output = this.Project.GetCustomProperties()[propertyName];
                    }

                    // Recalled values such as dates and time spans go through property evaluation,
                    // including when no properties are given.
                    if (systemValue is IRecalledValue)
                        output = EvaluateVariable(systemValue, properties, mode);

                    // Escape the evaluated system variable. Use default if output was not set.
                    return this.EscapeInvalidCharacters(output ?? systemValue.ToString());
                }
            }
            catch (InvalidRecallProperty)
            {
                // Returns the full expression in case a property was specified that did not
                // match any reconized properties.
                return match.Value;
            }

            return match.Value;
        }

        private string AnswerEvaluator(Match match, RecallMode mode)
        {

            // Extracting the name of the variable to recall
            string name = match.Groups["name"].Value;

            // Fix for .Respondent/.Respondent.QuestionName issue (Slicing InvalidCastException)
            // To reproduce the problem, enable tagging and try to smileys recalls inside of a .Respondent
            if (!Context.RespondentContext.IsInitialized)
                return match.Value;

            // Check if the variable exists before redirecting to question evaluator since
            // invalid variables where intendended to be ignored. Use default instead of current
            // question language to avoid issues where current question language may differ of
            // of questionnaire langage and not be valid.
            if (Project != null && Project.QuestionnaireFlow.QuestionnaireSequence.VariableExists(name))
            {
                // Setting the VariableData and varType
                IVariable variableData = Project.GetQuestionnaireDataProvider().GetVariable(name);

                // The variable is expected to be this cached entity type, because a direct cast
                // throws for any other IVariable implementation.
                string varType = ((Torrira.SAT.DAL.Entities.Variable)(Torrira.SAT.DAL.Caching.EntityCaching.CachedVariable)variableData)?.Question?.Type?.Name;
                string varSubType = variableData.Question.GetSetting<string>("Type");

                Queue<RecalledValuePropertyDefinition> properties = new Queue<RecalledValuePropertyDefinition>();
                Int32 matrix = 0;
                Int32? matrixIndex = null;

                // Evaluate advanced recall initial matrix if speciifed.
                if (match.Groups["matrix"].Success)
                    matrixIndex = Int32.TryParse(match.Groups["matrix"].Value, out matrix) ? matrix : -1;

                // Evaluate advanced recall aggregation indexing if specified.
                if (match.Groups["index"].Success)
                    properties.Enqueue(new RecalledValuePropertyDefinition("Answers", new String[] { match.Groups["index"].Value }));

                // Extract recall properties defined using the fluent syntax.

                foreach (Capture propertySet in match.Groups["properties"].Captures)
                    foreach (RecalledValuePropertyDefinition prop in ExtractProperties(propertySet.Value))
                        properties.Enqueue(prop);

                // Add the Date Format property if an inline DateFormat is specified to the start of the property
                // list, since this property has priority over other options. Note thate several other properties
                // method are designed to be able to be called in any order.
                if (match.Groups["dateformat"].Success)
                    properties.Enqueue(new RecalledValuePropertyDefinition("DateFormat", new String[] { match.Groups["dateformat"].Value }));

                // Default DateFormat properties if question DateFormat is set to something other than mm/dd/yyyy,
                // and that no properties were explicitly requested. This matches the default answer value in-line
                // format string.
                else if (varType == "DateTimeAnswer" && properties.Count() == 0 && mode == RecallMode.Indicator && checkIfFormatRequiredForDateType(varSubType))
                {
                    string dateformat = variableData.Question.GetSetting<string>("DateFormat");
                    // Due v5 restrictions, may be saved using dots instead of slashes, so always convert
                    // slashes in case it was saved in a invalid manner.
                    properties.Enqueue(new RecalledValuePropertyDefinition("DateFormat", new String[] { string.IsNullOrWhiteSpace(dateformat) ? "MM/dd/yyyy" : dateformat.Replace('.', '/') }));
                }

                // Explicitly set the mode if specifed since .Text, .TextLabel and .Code must be computed
                // using a specific mode than merely relying on current mode. For example, if a user previously
                // would have used the indicator for a specific purpose, these extra properties can explicitly
                // resolve the recall mode to use when accessing the answer value or other answer properties.
                RecallMode printMode = mode;
                
                // Precedence is Code, then Text, then TextLabel, whatever their order in the
                // expression.
                if (properties.FirstOrDefault(p => p.Name.Equals("code", StringComparison.InvariantCultureIgnoreCase)) != null)
                    printMode = RecallMode.Normal;
                else if (properties.FirstOrDefault(p => p.Name.Equals("text", StringComparison.InvariantCultureIgnoreCase)) != null)
                    printMode = RecallMode.Indicator;

                else if (properties.FirstOrDefault(p => p.Name.Equals("textlabel", StringComparison.InvariantCultureIgnoreCase)) != null)
                    return (GetQuestionTextLabel(name));



                // Resolve the variable as an IRecalledValue

                AnswerRecalledValue answerValue = GetAnswerVariable(name, matrixIndex);


                // Blank out secured temporary variables (starting with $) during preview or any other time to prevent
                // providing sensible information since these variables are not respondent specifies
                bool isSecurePreview = answerValue.IsSecuredTemporaryVariable && printMode != RecallMode.TopFooter;

                // If the question was never answered and no matrix was provided then it is not possible to resolve the
                // correct value for specified conditions to use any of the properties, and thus use default method and property values.
                if (answerValue.Answered || !matrixIndex.HasValue)
                {
                    if (!isSecurePreview)
                    {
                        try
                        {
                            // Transform the IRecalledValue into a text-type object
                            string output = EvaluateVariable(answerValue, properties, mode);

                            // Add safety characters to the output before encoding if needed...
                            output = addSafetyCharRegex.Replace(output, RecallRegularExpressions.SAFETY_CHAR_FORMAT);

                            // Always encode outputs into inline usable values.
                            return this.EscapeInvalidCharacters(output);
                        }
                        catch (InvalidRecallPropertyArgument)
                        {
                            // Ignore exceptions from properties mismatching with arguments.
                            // Use default values for a given mode instead of show exceptions that disable surveys.
                        }
                        catch (InvalidRecallProperty)
                        {
                            // Ignore exceptions from properties mismatching with objects.
                            // Use default values for a given mode instead of show exceptions that disable surveys.
                        }
                    }
                }

                // JIRA BUG#8161
                // In case if S2 is ON and expression contains .Text property then return value as null to handle answer piping functionality
                if (Context.RespondentContext.Current.Project.UseS2 && properties.Any(p => new[] { "text", "openend" }.Any(v => p.Name.Equals(v, StringComparison.InvariantCultureIgnoreCase))))
                    return AnswerRecalledValue.GetDefaultValue(RecallMode.Indicator);

                // Return a default value to properly handle edge-cases such as when no answer has been provided, 
                // the return type does not match the required return type to have valid operations, or the value 
                // is not properly requested by using one of the specific properties.
                return AnswerRecalledValue.GetDefaultValue(printMode);
            }
            // JIRA BUG#32340 return match value instead of "" for variable if not exits in questionnaire.
            else
                return match.Value;
        }

        private bool checkIfFormatRequiredForDateType(string type)
        {
            // Case-sensitive match on the question's Type setting.
            if (type == "DateTime" || type == "Date")
                return true;
            return false;
        }
        private string GetDistributionName()
        {
            var distribution = Context.RespondentContext.Current.Project.Respondents.GetCurrentDistributionInfo();
            // Without a current distribution, the name and type are empty strings.
            if (distribution == null)
                return string.Empty;
            return distribution.Name;
        }

        private string GetDistributionType()
        {
            var distribution = Context.RespondentContext.Current.Project.Respondents.GetCurrentDistributionInfo();
            if (distribution == null)
                return string.Empty;
            return distribution.TypeName;
        }

        private string GetUnsubscribeUrl()
        {
            var url = ApplicationConfig.GetString("Unsubscribe_Url");
            var args = GetUnsubscribeUrlParams();
            // The result is the configured URL, then "?", then "st=" plus the token. The URL
            // setting must not already carry a query string.
            return url + "?" + args;
        }

        private string GetUnsubscribeUrlParams()
        {
            // The token is derived from client id, project id and respondent id, so it differs for
            // each respondent.
            var token = Encrypter.GetEncryptedUnsubscribeToken(Project.Settings.ClientId, Project.Settings.Id, Respondent.Id);
            return "st=" + token;
        }

        private string GetRespondentResponses(string variableNames)
        {
            string[] variables = null;
            if (!string.IsNullOrWhiteSpace(variableNames))
                variables = variableNames.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            var respondentResponses = new RespondentResponses(Project, Respondent);
            return respondentResponses.GetJson(variables);
        }

        /// <summary>
        /// Escape invalid characters detected in the specified value.
        /// </summary>
        /// <param name="value">the specified value</param>
        /// <returns>the specified value with invalid characters replaced.</returns>
        protected virtual String EscapeInvalidCharacters(String value)
        {
            // Returns the value unchanged. Subclasses override it to encode output for their
            // target format, and it is applied to every recalled value except TextLabel.
            return value;
        }
    }
}
