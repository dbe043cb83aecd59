/*
 * Shared helpers for morphers that change a question's type. ConvertVariableType resets a
 * variable's mention count, open-end flag, variable type and data type from the target type's
 * name. ConvertVariableTypeToColumnType looks up a question type for a grid column type and passes
 * it to ConvertVariableType, while GetColumnTypeFromQuestionType maps the other way.
 * CreateNewGridForQuestion builds and saves a new grid layout from the question's variables, and
 * DisassociateChoiceListFromVariable detaches a choice list and deletes it once nothing uses it.
 * Every helper reads the protected context field, so a subclass must set it first; MorphToType
 * does nothing unless overridden.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Resources;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace A4Survey.Helpers
{
    /// <summary>
    /// BaseQuestionMorpher Implementation.
    /// </summary>
    public abstract class BaseQuestionMorpher : IQuestionMorpher
    {
        /// <summary>
        /// context.
        /// </summary>
        protected IQuestionnaireContext context;

        /// <summary>
        /// MorphToType.
        /// </summary>
        /// <param name="question"></param>
        /// <param name="type"></param>
        public virtual void MorphToType(IQuestion question, IQuestionType type)
        {

        }

        /// <summary>
        /// ConvertVariableType.
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="question"></param>
        /// <param name="type"></param>
        protected void ConvertVariableType(IVariable variable, IQuestion question, IQuestionType type)
        {
            // A null variable leaves nothing to convert, so the method returns without changing
            // anything.
            if (variable == null) return;

            // Both fields are reset first, so each branch below only has to raise them. A type
            // that sets neither ends up single mention with no open end.
            variable.MaxMention = 1;
            variable.HasOpenEnd = false;

            // The order of the branches below matters. A Slider counts as numeric only when the
            // variable was already Continuous, because VariableTypeEnum is read before it is
            // overwritten.
            if (type.Name == "OpenEndAnswer")
            {
                variable.VariableTypeEnum = VariableType.Normal;
                variable.HasOpenEnd = true;
                // The floor of 1 keeps a missing, zero or negative MaxCodedAnswers setting from
                // lowering the mention count. A setting of 3 gives MaxMention 3.
                variable.MaxMention = System.Math.Max(1, question.GetSetting<int>("MaxCodedAnswers"));
            }
            else if ((type.Name == "Slider" && variable.VariableTypeEnum == VariableType.Continuous) || type.Name == "StarRatingGrid" || type.Name == "RunningTotal" || type.QuestionTypeGroup.Name == "TextTypes" || type.Name == "FileUpload")
            {
                variable.VariableTypeEnum = VariableType.Continuous;
            }
            else
            {
                variable.VariableTypeEnum = VariableType.Normal;
                // The && pair is evaluated before the conditional operator. A variable the context
                // rejects, or one with no choice list, therefore gets false without Choices being
                // read. Otherwise the flag is true when any choice has a non-zero OpenEnd.
                variable.HasOpenEnd = context.Variables.CanHaveOpenEnd(variable) && variable.ChoiceList != null ? variable.ChoiceList.Choices.Any(c => c.OpenEnd != 0) : false;
                // A Carrousel is multi-answer only when its question's
                // CarrouselChoiceListAnswerType setting matches the CheckBox column type
                // name. Otherwise it stays single mention.
                var isCarrouselMultiple = type.Name == "Carrousel" && variable.Question?.GetSetting<string>("CarrouselChoiceListAnswerType") == ColumnType.CheckBox.ToString();
                if (type.Name == "CheckBox" || type.Name == "ImageSelector" || type.Name == "NumericRanking" || type.Name == "DragDropRanking" || isCarrouselMultiple)
                {
                    // MaxMention is the number of non-exclusive choices, with a floor of 1. Five
                    // choices with one exclusive give 4, while no choice list or only exclusive
                    // choices give 1.
                    variable.MaxMention = System.Math.Max(1, variable.ChoiceList == null ? 0 : variable.ChoiceList.Choices.Count(c => c.Exclusive == false));
                }
            }

            // The data type is chosen after VariableTypeEnum was rewritten above, so this Slider
            // test sees the new value. A Slider reaches Numeric only if it was Continuous on
            // entry, because the first block otherwise set it to Normal.
            if (type.Name == "DateTimeAnswer")
            {
                variable.DataTypeEnum = VariableDataType.Date;
            }
            else if (type.Name == "ImageAreaSelector" || type.Name == "ImageSelector")
            {
                // ImageSelector is also counted as multi-mention above, so such a variable is both
                // multi-mention and Binary.
                variable.DataTypeEnum = VariableDataType.Binary;
            }
            else if (type.Name == "NumericAnswer" || type.Name == "RunningTotal" || (type.Name == "Slider" && variable.VariableTypeEnum == VariableType.Continuous))
            {
                variable.DataTypeEnum = VariableDataType.Numeric;
            }
            else if (type.Name == "FileUpload")
            {
                variable.DataTypeEnum = VariableDataType.File;
            }
            else
            {
                // Every other name falls back to Text, including RadioButton, CheckBox,
                // DropDownList and the types in the TextTypes group.
                variable.DataTypeEnum = VariableDataType.Text;
            }
        }

        /// <summary>
        /// CreateNewGridForQuestion
        /// </summary>
        /// <param name="question"></param>
        protected void CreateNewGridForQuestion(IQuestion question)
        {
            // The wrapper and the row labels below both use the survey's default language.
            var gridWrapper = new WritableGridWrapper(context, question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);
            IList<Row> rows = new List<Row>();
            IList<Column> columns = new List<Column>();

            // Only HybridGrid gets a TitleRow, and it goes ahead of the text row. Its labels are
            // the names of every variable in the question, header variables included.
            if (question.Type.Name == "HybridGrid")
            {
                var variableNames = question.Variables.Select(v => v.Name).ToArray();
                rows.Add(new TitleRow
                {
                    Position = 0,
                    RandomizationDisabled = true,
                    Labels = variableNames
                });
            }

            // The title row and the text row both have Position 0, so their order comes only from
            // the order in which they are added to the list.
            rows.Add(new TextRow
            {
                Position = 0,
                RandomizationDisabled = true,
                UseChoiceTexts = true
            });
            // rank numbers the variable rows from 1 and also supplies the fallback label. For
            // example, the third non-header variable with no Text setting gets the Row resource
            // label followed by 3.
            int rank = 1;
            foreach (var variable in question.Variables.Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader))
            {
                rows.Add(new VariableRow
                {
                    Label = variable.GetTranslatableSetting("Text", context.QuestionnaireVersion.SurveyOption.DefaultLanguage) ?? string.Format("{0} {1}", Labels.Row, rank),
                    Position = rank++,
                    AnswerRequired = true,
                    VariableNames = new[] { variable.Name },
                });
            }

            // One column serves every variable row. Its type comes from the question-type mapping,
            // and the column is placed at Position 0 below.
            var gridColumn = Column.FromType(GetColumnTypeFromQuestionType(question.Type));

            // Color and ImageUrl settings are removed from every choice of each non-header
            // variable that has a choice list, so the rebuilt grid starts without them.
            foreach (var var in question.Variables.Where(v => v.ChoiceList != null && (v.VariableTypeEnum != VariableType.GridColumnHeader)).Select(v => v.ChoiceList.Choices))
            {
                foreach (var choice in var)
                {
                    choice.RemoveSetting("Color");
                    choice.RemoveSetting("ImageUrl");
                }
            }

            gridColumn.Position = 0;
            columns.Add(gridColumn);

            // Only these four types force an answer in the column; any other type keeps the
            // column's default setting.
            if (question.Type.Name == "StarRatingGrid" || question.Type.Name == "ImageChoiceGrid" || question.Type.Name == "ChoiceGrid" || question.Type.Name == "NetPromoter")
            {
                gridColumn.SetColumnSettingValue("AnswerRequired", true);
            }

            // The new columns and rows replace the wrapper's contents, and Save then writes the
            // layout.
            gridWrapper.Columns = columns;
            gridWrapper.Rows = rows;
            gridWrapper.Save();
        }

        /// <summary>
        /// DisassociateChoiceListFromVariable
        /// </summary>
        /// <param name="variable"></param>
        protected void DisassociateChoiceListFromVariable(IVariable variable)
        {
            // A variable with no choice list needs no change.
            if (variable.ChoiceList != null)
            {
                var oldChoiceList = variable.ChoiceList;
                // The link is cleared before the check, and the list is deleted only if its
                // Variables is then empty, so a list still shared with other variables is kept.
                variable.ChoiceList = null;
                if (oldChoiceList.Variables.Count() == 0)
                {
                    context.ChoiceLists.Delete(oldChoiceList);
                }
            }
        }

        /// <summary>
        /// ConvertVariableTypeToColumnType
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="question"></param>
        /// <param name="columnType"></param>
        protected void ConvertVariableTypeToColumnType(IVariable variable, IQuestion question, ColumnType columnType)
        {
            IQuestionType type;

            // Each column type is resolved to a question type by name. StarRating maps to
            // StarRatingGrid, Text maps to TextAnswer, and any unlisted column type falls back to
            // CheckBox.
            switch (columnType)
            {
                case ColumnType.CheckBox:
                    type = context.QuestionTypes.GetByName("CheckBox");
                    break;
                case ColumnType.DropDownList:
                    type = context.QuestionTypes.GetByName("DropDownList");
                    break;
                case ColumnType.ImageSelector:
                    type = context.QuestionTypes.GetByName("ImageSelector");
                    break;
                case ColumnType.NumericAnswer:
                    type = context.QuestionTypes.GetByName("NumericAnswer");
                    break;
                case ColumnType.RadioButton:
                    type = context.QuestionTypes.GetByName("RadioButton");
                    break;
                case ColumnType.Slider:
                    type = context.QuestionTypes.GetByName("Slider");
                    break;
                case ColumnType.StarRating:
                    type = context.QuestionTypes.GetByName("StarRatingGrid");
                    break;
                case ColumnType.Text:
                    type = context.QuestionTypes.GetByName("TextAnswer");
                    break;
                default:
                    type = context.QuestionTypes.GetByName("CheckBox");
                    break;
            }

            // The variable is then reshaped exactly as if its question had been morphed to the
            // looked-up type, with the same mention, open-end and data-type rules.
            ConvertVariableType(variable, question, type);
        }

        /// <summary>
        /// GetColumnTypeFromQuestionType
        /// </summary>
        /// <param name="questionType"></param>
        /// <returns></returns>
        protected ColumnType GetColumnTypeFromQuestionType(IQuestionType questionType)
        {
            ColumnType colType;

            // Several question types share one column type, for example DateTimeAnswer,
            // EmailAddressAnswer and OpenEndAnswer all map to Text. The mapping therefore does not
            // round-trip with ConvertVariableTypeToColumnType. Unlisted types become RadioButton.
            switch (questionType.Name)
            {
                case "CheckBox":
                    colType = ColumnType.CheckBox;
                    break;
                case "RadioButton":
                    colType = ColumnType.RadioButton;
                    break;
                case "DropDownList":
                    colType = ColumnType.DropDownList;
                    break;
                case "Slider":
                    colType = ColumnType.Slider;
                    break;
                case "ImageSelector":
                    colType = ColumnType.ImageSelector;
                    break;
                case "TextAnswer":
                    colType = ColumnType.Text;
                    break;
                case "NumericAnswer":
                    colType = ColumnType.NumericAnswer;
                    break;
                case "DateTimeAnswer":
                    colType = ColumnType.Text;
                    break;
                case "EmailAddressAnswer":
                    colType = ColumnType.Text;
                    break;
                case "OpenEndAnswer":
                    colType = ColumnType.Text;
                    break;
                case "StarRatingGrid":
                    colType = ColumnType.StarRating;
                    break;
                case "RunningTotal":
                    colType = ColumnType.NumericAnswer;
                    break;
                case "ImageChoiceGrid":
                    colType = ColumnType.ImageSelector;
                    break;
                // ChoiceGrid maps to CheckBox columns while ImageChoiceGrid maps to ImageSelector,
                // so the two choice grids produce different column kinds.
                case "ChoiceGrid":
                    colType = ColumnType.CheckBox;
                    break;
                default:
                    colType = ColumnType.RadioButton;
                    break;
            }
            // The result is used for the single column built in CreateNewGridForQuestion.
            return colType;
        }
    } // End BaseQuestionMorpher class.
} // End A4Survey.Helpers namespace.
