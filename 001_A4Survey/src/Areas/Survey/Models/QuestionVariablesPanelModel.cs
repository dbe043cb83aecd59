/*
 * Builds the variable list shown for a question. Each variable becomes an item that carries
 * question-level min and max when its name matches the question's name. For the listed grid types,
 * those values are then replaced by the settings of the grid column holding the variable. A final
 * pass labels each variable's type by precedence: computed, then open-end, then discrete, then
 * date-time questions, then the data type's resource name.
 */
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Torrira.SAT.BLL;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionVariablesPanelModel
    {
        #region properties

        public IEnumerable<QuestionVariablesPanelVariableItemModel> Variables { get; set; }

        public Evsano.API.Entities.IQuestion Question { get; set; }

        public string Language { get; set; }
        #endregion

        #region constructor

        public QuestionVariablesPanelModel(Evsano.API.Entities.IQuestion question)
        {
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, question.Block.QuestionnaireId, Context.Current.Session.User.Id, false);
            this.Question = question;
            this.Language = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;

            // ToList builds the items once. Without it each enumeration would create new items,
            // and the min, max and Type assignments below would be lost.
            this.Variables = question.Variables.Select(x => new QuestionVariablesPanelVariableItemModel(question, x)).ToList();

            if (question.Type.Name == "GridTypes" || question.Type.Name == "HybridGrid" || question.Type.Name == "ImageChoiceGrid" || question.Type.Name == "RunningTotal" || question.Type.Name == "StarRatingGrid" || question.Type.Name == "ChoiceGrid")
            {
                // The grid wrapper uses the session language, while Language above uses the
                // questionnaire default.
                GridWrapper gw = new GridWrapper(questionnaireContext, question, Context.Current.Session.Language);
                foreach (QuestionVariablesPanelVariableItemModel item in Variables)
                {
                    VariableColumn col = gw.FindColumnOfVariable(item.Variable);
                    VariableRow row = gw.FindRowOfVariable(item.Variable);
                    // A variable with no column gets null min and max, overwriting any
                    // question-level values set by the item constructor.
                    item.MinValue = col?.GetColumnTypeSettingValue<string>("MinValue");
                    item.MaxValue = col?.GetColumnTypeSettingValue<string>("MaxValue");
                }
            }

            foreach (QuestionVariablesPanelVariableItemModel variable in Variables)
            {
                // Precedence matters: a computed variable with an open end is still labelled
                // computed, and an open-end discrete variable is labelled open-end.
                if (variable.Variable.VariableTypeEnum == VariableType.Computed)
                {
                    variable.Type = Resources.Types.ComputedVariable;
                }
                else
                {
                    if (variable.Variable.HasOpenEnd)
                    {
                        variable.Type = Resources.Labels.OpenEnd; // Set as open-end as variable type
                    }
                    else
                    {
                        if (variable.Variable.VariableTypeEnum == VariableType.Discrete)
                        {
                            variable.Type = Resources.Types.Discrete;
                        }
                        else
                        {
                            if(variable.Variable.Question.Type.Name == "DateTimeAnswer")
                            {
                                variable.Type = Resources.Labels.DateTime;
                            }
                            else
                            {
                                // The data type's enum name is the resource key, and an unknown
                                // key gives a null Type.
                                variable.Type = Resources.Types.ResourceManager.GetString(variable.Variable.DataTypeEnum.ToString());
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }

    public class QuestionVariablesPanelVariableItemModel
    {
        #region properties
        public IVariable Variable { get; set; }

        public string MinValue { get; set; }

        public string MaxValue { get; set; }

        public string Type { get; set; }
        #endregion

        #region constructor

        /// <summary>
        /// The parameterless constructor leaves every property null.
        /// </summary>
        public QuestionVariablesPanelVariableItemModel()
        {

        }

        public QuestionVariablesPanelVariableItemModel(Evsano.API.Entities.IQuestion question, IVariable variable)
        {
            this.Variable = variable;

            // If the variable's name is equal to the question's name, then it contains min/max value semantic
            if (variable.Name.Equals(question.Name))
            {
                this.MinValue = question.GetSetting<string>("MinValue"); // For grid don't use these. Min and max will be specified on each column.
                this.MaxValue = question.GetSetting<string>("MaxValue");
            }
        }
        #endregion
    }
}
