/*
 * Collects the choices a question offers and decides which columns a choice table shows for its
 * question type. The constructor gathers choices from the question's variables that have a choice
 * list. It then sets each Display flag by comparing the type name and its group name against fixed
 * names, and takes the default language from the questionnaire context. Choices stays null when no
 * variable has a choice list.
 */
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionChoicesPanelModel
    {
        #region properties

        public IEnumerable<IChoice> Choices { get; set; }

        public string Language { get; set; }

        public bool DisplayParentColumn { get; set; }

        public bool DisplayDefaultColumn { get; set; }

        public bool DisplayExclusiveColumn { get; set; }

        public bool DisplayFixedColumn { get; set; }

        public bool DisplayImageColumn { get; set; }

        public bool DisplayColorColumn { get; set; }

        public bool DisplayOpenEndColumn { get; set; }

        public bool DisplayHeaderColumn { get; set; }

        #endregion

        #region constructor

        public QuestionChoicesPanelModel(Evsano.API.Entities.IQuestion question)
        {
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, question.Block.QuestionnaireId, Context.Current.Session.User.Id, false);

            // This query is deferred, so Any, First and the foreach below each run it again,
            // filtering out variables without a choice list every time.
            IEnumerable<Evsano.API.Entities.IVariable> variables = question.Variables.Where(x => x.ChoiceList != null);

            string questionTypeName = question.Type.Name;
            string questionCategoryName = question.Type.QuestionTypeGroup.Name;
            // For these two grid types only the first variable's list is used, and lists on the
            // other variables are ignored.
            if (questionTypeName == "ChoiceGrid" || questionTypeName == "ImageChoiceGrid")
            {
                if (variables.Any())
                {
                    this.Choices = variables.First().ChoiceList.Choices;
                }
            }
            else
            {
                // Other types merge every distinct list in variable order. Distinct relies on the
                // list type's equality, so a list reached from several variables is added once
                // only if those references compare equal. Concat keeps the result lazy.
                foreach (IChoiceList choiceList in variables.Select(v => v.ChoiceList).Distinct())
                {
                    if (Choices == null)
                    {
                        Choices = choiceList.Choices;
                    }
                    else
                    {
                        Choices = Choices.Concat(choiceList.Choices);
                    }
                }
            }

            // Example for a Slider: Image is true and OpenEnd is false because Slider is excluded.
            // Parent, Exclusive and Color are false, and Default, Fixed and Header depend only on
            // the group name not being TextTypes.
            this.DisplayParentColumn = questionTypeName == "DrillDown";
            this.DisplayDefaultColumn = questionCategoryName != "TextTypes" && questionTypeName != "CardSort" && questionTypeName != "Carrousel" && questionTypeName != "DragDropRanking";
            this.DisplayExclusiveColumn = questionTypeName == "CheckBox" || questionTypeName == "OpenEndAnswer" || questionTypeName == "ImageAreaSelector";
            this.DisplayFixedColumn = questionCategoryName != "TextTypes" && questionTypeName != "ImageAreaEvaluator" && questionTypeName != "ImageAreaSelector";
            this.DisplayHeaderColumn = questionCategoryName != "TextTypes" && questionTypeName != "ImageAreaEvaluator" && questionTypeName != "ImageAreaSelector" && questionTypeName != "CardSort" && questionTypeName != "Carrousel" && questionTypeName != "DragDropRanking" && questionTypeName != "DrillDown" && questionTypeName != "RespondentLanguage" && questionTypeName != "RespondentTimeZone";
            this.DisplayImageColumn = questionTypeName == "ImageChoiceGrid" || questionTypeName == "ImageSelector" || questionTypeName == "DragDropRanking" || questionTypeName == "Slider";
            this.DisplayColorColumn = questionTypeName == "ImageAreaSelector" || questionTypeName == "ImageAreaEvaluator";
            this.DisplayOpenEndColumn = (questionCategoryName == "ChoiceTypes" && questionTypeName != "ImageAreaSelector" && questionTypeName != "ImageSelector" && questionTypeName != "Slider") || questionTypeName == "DrillDown";

            Language = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;
        }

        #endregion
    }
}
