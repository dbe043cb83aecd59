/*
 * Changes a survey question's type in place and adjusts its data variable to fit the new type.
 * MorphToType chooses one of two paths from the target type's IsSingleVariable flag. Both paths
 * first assign the new type, then take as the main variable the first variable that is not a
 * timer. The multi-variable path then uses the new type's name, and sometimes the previous type,
 * to decide the next step. It either converts the variable into a grid column of a chosen kind and
 * builds a grid, converts it as a plain variable, or deletes it through the questionnaire context.
 */
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Torrira.Resources;
using MelviVio.Web.Controls.Grids;
using ColumnType = MelviVio.Web.Controls.Grids.ColumnType;


namespace A4Survey.Helpers
{
    public class SingleVariableQuestionMorpher : BaseQuestionMorpher
    {
        public SingleVariableQuestionMorpher(IQuestionnaireContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Routing depends only on the target type. The question's current type is read later, and
        /// only on the multi-variable path.
        /// </summary>
        public override void MorphToType(IQuestion question, IQuestionType type)
        {
            if (type.IsSingleVariable)
            {
                MorphToSingleVariableQuestion(question, type);
            }
            else
            {
                MorphToMultiVariablesQuestion(question, type);
            }
        }

        private void MorphToSingleVariableQuestion(IQuestion question, IQuestionType type)
        {
            question.Type = type;
            // Timer variables are never chosen for conversion. If only timers exist, null is
            // passed on as it is.
            IVariable mainVariable = question.Variables.Where(v => v.VariableTypeEnum != VariableType.Timer).FirstOrDefault();
            ConvertVariableType(mainVariable, question, type);
        }

        private void MorphToMultiVariablesQuestion(IQuestion question, IQuestionType type)
        {
            ColumnType newColumnType;
            // The previous type is saved before Type is overwritten, because ChoiceGrid and
            // HybridGrid choose their column kind from it.
            var previousType = question.Type;
            question.Type = type;
            IVariable mainVariable = question.Variables.Where(v => v.VariableTypeEnum != VariableType.Timer).FirstOrDefault();
            // With no non-timer variable there is nothing to convert, but the new Type assigned
            // above stays in place.
            if (mainVariable == null)
            {
                return;
            }
            // Dispatch uses the type's name string. A name not listed here leaves the variable
            // untouched apart from the new type.
            switch (question.Type.Name)
            {
                case "ImageChoiceGrid":
                case "ChoiceGrid":
                    // ChoiceGrid gives a RadioButton column when leaving RadioButton and a CheckBox
                    // column otherwise. ImageChoiceGrid always gives an ImageSelector column.
                    newColumnType = question.Type.Name.Equals("ChoiceGrid")
                        ? (previousType.Name == "RadioButton" ? ColumnType.RadioButton : ColumnType.CheckBox)
                        : ColumnType.ImageSelector;
                    // In each grid case the variable is converted to a column first, and only then
                    // is the grid created for the question.
                    ConvertVariableTypeToColumnType(mainVariable, question, newColumnType);
                    CreateNewGridForQuestion(question);
                    break;
                case "NetPromoter":
                    newColumnType = ColumnType.RadioButton;
                    ConvertVariableTypeToColumnType(mainVariable, question, newColumnType);
                    CreateNewGridForQuestion(question);
                    break;
                case "HybridGrid":
                    // HybridGrid derives the column kind from the type being left, rather than
                    // using a fixed kind.
                    newColumnType = GetColumnTypeFromQuestionType(previousType);
                    ConvertVariableTypeToColumnType(mainVariable, question, newColumnType);
                    CreateNewGridForQuestion(question);
                    break;
                case "RunningTotal":
                    newColumnType = ColumnType.NumericAnswer;
                    ConvertVariableTypeToColumnType(mainVariable, question, newColumnType);
                    CreateNewGridForQuestion(question);
                    break;
                case "ImageAreaEvaluator":
                    // Non-grid targets keep the variable as a variable and convert it to the new
                    // type without building a grid.
                    ConvertVariableType(mainVariable, question, question.Type);
                    break;
                case "StarRatingGrid":
                    // StarRatingGrid converts the variable by question type rather than column
                    // kind, yet still builds a grid.
                    ConvertVariableType(mainVariable, question, question.Type);
                    CreateNewGridForQuestion(question);
                    break;
                case "DrillDown":
                    ConvertVariableType(mainVariable, question, question.Type);
                    break;
                case "Carrousel":
                case "CardSort":
                    ConvertVariableType(mainVariable, question, question.Type);
                    break;
                case "LookupTable":
                    // LookupTable keeps no main variable, so it is deleted through the
                    // questionnaire context instead of being converted.
                    context.Variables.Delete(mainVariable);
                    break;
                case "TextHighlighter":
                case "HeatMap":
                    ConvertVariableType(mainVariable, question, question.Type);
                    break;
            }
        }
    }
}
