/*
 * Manages lookup table questions, where each column row of a lookup becomes a text variable. When
 * the "active" flag is sent, the update reads the lookup name and the row list, requires both for
 * an active table, and records whether the table name changed. With rows present, it requires a
 * visible row and ensures a valid sort column. It then creates or reuses one variable per row with
 * fixed text type and column settings, saves, and validates the filter logic against the row
 * variables. Finally it deletes variables for rows no longer sent before the base update.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Model.SAT;
using Evsano.Model.SAT.Converters;
using Evsano.Model.SAT.DTO;
using Newtonsoft.Json;
using Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using MelviVio.Web.Controls.Mobile;
using MelviVio.Web.Controls.Standard;

namespace MelviVio.Web.Controls.Manager
{
    /// <summary>
    /// Question manager for lookup table questions, built on the multi-variable helpers.
    /// </summary>
    public class LookupTable : MultiVariableQuestionManager
    {

        #region Properties

        /// <summary>
        /// Set during an update that sends "active": true when the submitted lookup name differs
        /// from the question's stored "Name" setting.
        /// </summary>
        public bool TableReferenceChange
        {
            get;
            set;
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Control used for standard rendering.
        /// </summary>
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new Standard.LookupTable();
        }

        protected override IWebSurveyControl CreateMobileControl()
        {
            return new Standard.LookupTable();
        }

        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            // Fetch lookup + rows
            IEnumerable<LocalizedLookupRowDTO> rows = null;
            // Stays empty unless both "LookupTable" and "Name" settings are sent.
            string lookupName = string.Empty;
            // Stays false when "active" is not sent, which skips all row, sort, filter and
            // deletion handling below.
            bool lookupHasRows = false;

            // First secion forrm settings manager
            if (settings.ContainsKey("active"))
            {
                // Validations
                bool active = Convert.ToBoolean(settings["active"]);

                // The name is only taken when the "LookupTable" key is also present.
                if (settings.ContainsKey("LookupTable") && settings.ContainsKey("Name"))
                {
                    // Fetch lookup name
                    lookupName = Convert.ToString(settings["Name"]);
                }

                if (settings.ContainsKey("lookupVariables"))
                {
                    // The rows are parsed with a context-aware converter, and the raw JSON key is
                    // removed before the base update.
                    rows = JsonConvert.DeserializeObject<IEnumerable<LocalizedLookupRowDTO>>((string)settings["lookupVariables"], new JsonLookupRowConverter(context));
                    settings.Remove("lookupVariables");
                }

                lookupHasRows = rows != null && rows.Count() > 0;
                // An active table needs both a name and at least one row; an inactive one may have
                // neither.
                if (active)
                {
                    if (string.IsNullOrEmpty(lookupName) || !lookupHasRows)
                    {
                        throw new ApplicationException(ErrorMessages.TableIsRequired);
                    }
                }
                // When no name was read, the empty string is compared, so any stored name counts
                // as a change.
                TableReferenceChange = lookupName != question.GetSetting<string>("Name");
            }


            // Rows only exist here when "active" was sent with a non-empty "lookupVariables".
            if (lookupHasRows)
            {
                // There must be at least one visible row
                if (!rows.Any(x => x.Visible)) throw new ApplicationException(ErrorMessages.VisibleRowRequired);

                // Sort variable shouldnt be null
                bool sortColumnSent = settings.ContainsKey("SortColumn");
                // Uses the sent sort column, or the stored one when none was sent.
                string sortValue = sortColumnSent ? (string)settings["SortColumn"] : question.GetSetting<string>("SortColumn");
                // Square brackets are stripped before a case-insensitive match, so "[City]"
                // matches column "city"; a missing or unmatched value falls back to the first
                // visible row's column.
                if (string.IsNullOrEmpty(sortValue) || !rows.Any(x => x.ColumnName.Equals(sortValue.Replace("[", "").Replace("]", ""), StringComparison.OrdinalIgnoreCase)))
                {
                    // The earlier visible-row check guarantees that First finds a row here.
                    string visibleColumnName = rows.First(x => x.Visible).ColumnName;
                    if (sortColumnSent)
                    {
                        // A sent but invalid sort column is overwritten in place.
                        settings["SortColumn"] = visibleColumnName;
                    }
                    else
                    {
                        // custom apis dont send this.
                        settings.Add("SortColumn", rows.First(x => x.Visible).ColumnName);
                        // When no sort was sent, both the column and an ascending direction are
                        // added to the settings.
                        settings.Add("SortDirection", "asc");
                    }
                }

                // Variable names of the rows
                IEnumerable<string> columnNames = rows.Select(x => x.Name.ToUpper());

                // The "MaxAllowedAnswers" key must be present, since the indexer throws otherwise;
                // an empty value gives 1, else its number becomes every row variable's MaxMention.
                int addedVariables = string.IsNullOrEmpty((string)settings["MaxAllowedAnswers"]) ? 1 : Convert.ToInt32(settings["MaxAllowedAnswers"]);
                // One-based row position used for default names.
                int number = 1;
                // The name list above is evaluated lazily, so names assigned in this loop appear
                // in later uses of it for filter validation and deletion.
                foreach (LocalizedLookupRowDTO localizedVariableRowDTO in rows)
                {
                    // Validate column name an variable name
                    if (!string.IsNullOrWhiteSpace(localizedVariableRowDTO.Name))
                    {
                        // A name used by more than one row, ignoring case, is rejected.
                        CheckVariableNameUnique(context, localizedVariableRowDTO.Name, columnNames);
                    }
                    else
                    {
                        // Example: for question "Q7", an unnamed second row becomes "Q7_2".
                        localizedVariableRowDTO.Name = string.Format("{0}_{1}", question.Name, number);
                    }

                    // Create new variables per row
                    if (!string.IsNullOrWhiteSpace(localizedVariableRowDTO.Name))
                    {
                        // Create new variable, specific for lookup columns
                        IVariable variable = CreateOrUpdateVariable(context, question, localizedVariableRowDTO.Id, localizedVariableRowDTO.Name, string.Empty, overwrite: true);

                        // Fixed settings
                        variable.VariableType = (byte)VariableType.Text;
                        // Every row variable gets the same MaxMention taken from the
                        // question-level maximum.
                        variable.MaxMention = addedVariables;

                        // Column name, text, visibility, searchability and width are stored per
                        // variable in the given language.
                        SetVariableSetting(context, variable, language, "ColumnName", localizedVariableRowDTO.ColumnName);
                        SetVariableSetting(context, variable, language, "Text", localizedVariableRowDTO.Text);
                        SetVariableSetting(context, variable, language, "Visible", localizedVariableRowDTO.Visible);
                        SetVariableSetting(context, variable, language, "Searchable", localizedVariableRowDTO.Searchable);
                        SetVariableSetting(context, variable, language, "Width", localizedVariableRowDTO.Width);
                    }
                    // The counter advances for every row, so default names follow row position.
                    number++;
                }

                // Save data

                context.SaveChanges();

                // Validate filter is selected for all conditions
                bool filterSent = settings.ContainsKey("Filter");
                // Uses the sent filter, or the stored one when none was sent.
                string filterValue = filterSent ? settings["Filter"].ToString() : question.GetSetting<string>("Filter");
                if (!string.IsNullOrEmpty(filterValue))
                {
                    // The filter JSON is parsed with a converter built without a context.
                    JsonSkipLogicConverter skipLogicconverter = new JsonSkipLogicConverter(null);
                    ISkipLogic skipLogic = JsonConvert.DeserializeObject<ISkipLogic>(filterValue, skipLogicconverter);
                    // Both branches validate the filter against the row variables, binding each
                    // condition to its variable.
                    if (!filterSent)
                    {
                        ValidateFilter(context, skipLogic, columnNames);
                    }
                    else
                    {
                        // Only a sent filter is written back, now carrying the resolved variable
                        // ids, and its raw key is removed so the base update does not store the
                        // unvalidated text.
                        ValidateFilter(context, skipLogic, columnNames);
                        context.Questions.SetSetting(question, "Filter", JsonConvert.SerializeObject(skipLogic, skipLogicconverter));
                        settings.Remove("Filter");
                    }
                }

                // Delete variables that has been removed
                DeleteRemovedVariables(context, question, columnNames);
            }
            // The base update runs with the remaining settings in every case.
            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }

        /// <summary>
        /// Resolves each filter condition's variable by name within the questionnaire and rebinds
        /// the condition to it, mutating the skip logic in place. A condition whose variable is
        /// missing or, when names are given, not among them throws with its one-based position; for
        /// example, a failing third condition reports "#3".
        /// </summary>
        private void ValidateFilter(IQuestionnaireContext context, ISkipLogic sl, IEnumerable<string> columnNames = null)
        {
            int conditionCount = 1;
            foreach (ISkipLogicCondition slc in sl.SkipLogicConditions)
            {
                // The lookup is by name across the whole questionnaire, not just this question.
                IVariable variable = context.Variables.GetByName(context.QuestionnaireId, slc.VariableToEvaluate.Name);

                // Variable belongs to the other question
                if (variable != null && columnNames != null && !columnNames.Contains(variable.Name))
                {
                    // A variable outside the given names is treated as not found.
                    variable = null;
                }

                if (variable == null)
                {
                    throw new ApplicationException(string.Format(ErrorMessages.LogicVariable, Labels.Filter, "#" + conditionCount));
                }
                else
                {
                    // The condition is bound both to the variable object and to its id.
                    slc.VariableToEvaluate = variable;
                    slc.VariableToEvaluateId = variable.Id;
                }
                conditionCount++;
            }
        }
        #endregion
    }
}
