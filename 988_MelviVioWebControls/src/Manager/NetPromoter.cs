/*
 * Manages a net promoter question shown as a choice grid. When the context uses S2, UpdateQuestion
 * first saves the grid axes itself if exactly one column is sent, keeping the variable row's name
 * unique. For each of the feedback, promoters, passives and detractors settings, it then creates,
 * renames or requires a computed open-end variable. The rest is handed to the grid base manager.
 * The private helpers validate names and create, rename or delete these computed variables, saving
 * the context after each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.MultiMode;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Utilities;
using MelviVio.Web.Controls.Grids;
using Resources;
using Evsano.Utilities;

namespace MelviVio.Web.Controls.Manager
{
	public class NetPromoter : GridQuestionManager
    {
        protected override IWebSurveyControl CreateStandardControl()
        {
            return new MelviVio.Web.Controls.Standard.ChoiceGrid();
        }
        protected override IWebSurveyControl CreateMobileControl()
        {
            return new MelviVio.Web.Controls.Mobile.ChoiceGrid();
        }
        public override void UpdateQuestion(IQuestionnaireContext context, IQuestion question, string language, string name, IDictionary<string, object> settings, IDictionary<string, object> translatableSettings, int createdBy)
        {
            if (context.UseS2)
            {
                // Rows are materialized into an array, so the row edited below is the same object
                // that is saved later. The axes are handled here only for a single column;
                // otherwise both keys stay in settings for the base call.
                if (settings.ContainsKey("rows") && settings.ContainsKey("columns"))
                {
                    JavaScriptSerializer serializer = new JavaScriptSerializer();
                    var axisEntities = serializer.Deserialize<IDictionary<string, object>[]>(settings["rows"].ToString());
                    var rows = axisEntities.Select(row => { return row != null ? Row.FromAxis(new Axis(row)) : null; }).ToArray();
                    axisEntities = serializer.Deserialize<IDictionary<string, object>[]>(settings["columns"].ToString());
                    var columns = axisEntities.Select(column => { return column != null ? Column.FromAxis(new Axis(column)) : null; });
                    if (columns.Count() == 1)
                    {
                        var row = rows.Where(r => r.RowType == RowType.Variable).FirstOrDefault() as VariableRow;
                        if (row != null)
                        {
                            // If the row does not already name the question's name, it is given
                            // that name trimmed and upper-cased, so " nps " becomes "NPS".
                            if (!row.VariableNames.Contains(name))
                            {
                                row.VariableNames = new string[] { name.Trim().ToUpper() };
                            }

                            // While another variable already holds the name, a new name is derived
                            // from it. The loop ends when the name is free or belongs to the row's
                            // own variable, compared by the first variable id.
                            while (context.Variables.GetByName(row.VariableNames[0]) is IVariable variable && variable.Id != row.VariableIds[0])
                            {
                                row.VariableNames = new string[] { row.VariableNames[0].CreateNewName(true) };
                            }
                        }
                        SaveRowsAndColumns(context, question, language, rows, columns);
                        // Removing the axis keys keeps the base UpdateQuestion from receiving axes
                        // that were already saved here.
                        settings.Remove("rows");
                        settings.Remove("columns");
                    }
                }
                // The existing variable is looked up by the name in the question's current
                // setting, not the new value, so a changed name is found under its old name and
                // then renamed.
                if (settings.ContainsKey("FeedbackVariable") && !string.IsNullOrEmpty(settings["FeedbackVariable"].ToString()))
                {
                    var variable = context.Variables.GetByName(question.GetSetting<string>("FeedbackVariable"));
                    if (variable == null)
                    {
                        // This deletes every computed open-end variable of the question, not only
                        // the one for this setting, before the new one is added.
                        CleanComputedVariables(question, context);
                        AddNewVariable("FeedbackVariable", settings, context, question, createdBy);
                    }
                    else if (variable.Name != settings["FeedbackVariable"].ToString())
                    {
                        RenameVariableName("FeedbackVariable", settings, context, variable);
                    }
                }
                else if (settings.ContainsKey("FeedbackVariable"))
                {
                    if (!string.IsNullOrEmpty(translatableSettings[NpsFeedbackQuestionTypes.NpsQuestion.ToString()].ToString()) && string.IsNullOrEmpty(settings["FeedbackVariable"].ToString()))
                    {
                        throw new QuestionVariableNameException(null, false, true);
                    }
                }
                // The promoters, passives and detractors blocks follow the feedback pattern, but
                // only the feedback and promoters blocks clear computed variables before adding.
                if (settings.ContainsKey("PromotersVariable") && !string.IsNullOrEmpty(settings["PromotersVariable"].ToString()))
                {
                    var variable = context.Variables.GetByName(question.GetSetting<string>("PromotersVariable"));
                    if (variable == null)
                    {
                        CleanComputedVariables(question, context);
                        AddNewVariable("PromotersVariable", settings, context, question, createdBy);
                    }
                    else if (variable.Name != settings["PromotersVariable"].ToString())
                    {
                        RenameVariableName("PromotersVariable", settings, context, variable);
                    }
                }
                else if (settings.ContainsKey("PromotersVariable") && !string.IsNullOrEmpty(translatableSettings["PromotersFeedbackQuestion"].ToString()) && string.IsNullOrEmpty(settings["PromotersVariable"].ToString()))
                {
                    throw new QuestionVariableNameException(null, false, true);
                }
                if (settings.ContainsKey("PassivesVariable") && !string.IsNullOrEmpty(settings["PassivesVariable"].ToString()))
                {
                    var variable = context.Variables.GetByName(question.GetSetting<string>("PassivesVariable"));
                    if (variable == null)
                    {
                        AddNewVariable("PassivesVariable", settings, context, question, createdBy);
                    }
                    else if (variable.Name != settings["PassivesVariable"].ToString())
                    {
                        RenameVariableName("PassivesVariable", settings, context, variable);
                    }
                }
                else if (settings.ContainsKey("PassivesVariable") && !string.IsNullOrEmpty(translatableSettings["PassivesFeedbackQuestion"].ToString()) && string.IsNullOrEmpty(settings["PassivesVariable"].ToString()))
                {
                    throw new QuestionVariableNameException(null, false, true);
                }
                if (settings.ContainsKey("DetractorsVariable") && !string.IsNullOrEmpty(settings["DetractorsVariable"].ToString()))
                {
                    var variable = context.Variables.GetByName(question.GetSetting<string>("DetractorsVariable"));
                    if (variable == null)
                    {
                        AddNewVariable("DetractorsVariable", settings, context, question, createdBy);
                    }
                    else if (variable.Name != settings["DetractorsVariable"].ToString())
                    {
                        RenameVariableName("DetractorsVariable", settings, context, variable);
                    }
                }
                else if (settings.ContainsKey("DetractorsVariable") && !string.IsNullOrEmpty(translatableSettings["DetractorsFeedbackQuestion"].ToString()) && string.IsNullOrEmpty(settings["DetractorsVariable"].ToString()))
                {
                    throw new QuestionVariableNameException(null, false, true);
                }
            }

            base.UpdateQuestion(context, question, language, name, settings, translatableSettings, createdBy);
        }
        /// <summary>
        /// Validates the name, then creates a computed variable of the default data type with the
        /// open-end flag set, and saves at once.
        /// </summary>
        private void AddNewVariable(string questionSetting, IDictionary<string, object> settings, IQuestionnaireContext context, IQuestion question, int userId)
        {
            ValidateQuestionVariableNames(settings[questionSetting].ToString(), settings);
            var npsVariable = context.Variables.CreateVariable(question, VariableType.Computed, settings[questionSetting].ToString(), default(VariableDataType), true);
            npsVariable.HasOpenEnd = true;
            context.SaveChanges(true, false);
        }
        /// <summary>
        /// ToList copies the matching variables first, so the deletions do not run against the live
        /// query; one save follows all deletions.
        /// </summary>
        private void CleanComputedVariables(IQuestion currentQuestion, IQuestionnaireContext context)
        {
            foreach (var variable in currentQuestion.Variables.Where(x => x.HasOpenEnd && x.VariableTypeEnum == VariableType.Computed).ToList())
            {
                context.Variables.Delete(variable);
            }
            context.SaveChanges();
        }
        /// <summary>
        /// Applies the same validation as a new variable, then renames and saves immediately.
        /// </summary>
        private void RenameVariableName(string questionSetting, IDictionary<string, object> settings, IQuestionnaireContext context, IVariable variable)
        {
            ValidateQuestionVariableNames(settings[questionSetting].ToString(), settings);
            context.Variables.RenameVariable(variable, settings[questionSetting].ToString());
            context.SaveChanges(true, false);
        }
        /// <summary>
        /// Rejects a name equal to the promoters, passives or detractors label. It then counts
        /// settings values whose text contains the name; the setting itself accounts for one match,
        /// so a second match throws. Because this is a substring test, FeedbackVariable "FB" and
        /// PromotersVariable "NPS_FB" give two matches. It returns true or throws.
        /// </summary>
        private bool ValidateQuestionVariableNames(string variableName, IDictionary<string, object> settings)
        {
            if (variableName == Labels.Promoters || variableName == Labels.Passives || variableName == Labels.Detractors)
            {
                throw new QuestionVariableNameException(variableName, false, false);
            }
            if (settings.Where(x => x.Value != null && x.Value.ToString().Contains(variableName)).Count() > 1)
            {
                throw new QuestionVariableNameException(variableName, true, false);
            }
            return true;
        }
    }
}
