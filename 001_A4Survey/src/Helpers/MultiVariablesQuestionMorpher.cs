using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using MelviVio.Web.Controls;
using MelviVio.Web.Controls.Grids;

namespace A4Survey.Helpers
{
    /// <summary>
    /// MultiVariablesQuestionMorpher Implementation.
    /// </summary>
    public class MultiVariablesQuestionMorpher : BaseQuestionMorpher
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="context"></param>
        public MultiVariablesQuestionMorpher(IQuestionnaireContext context)
        {
            this.context = context;
        }

        public override void MorphToType(IQuestion question, IQuestionType type)
        {
            // The target type decides the path. Conversion to a single-variable type keeps one
            // variable and deletes the rest.
            if (type.IsSingleVariable)
            {
                MorphToSingleVariableQuestion(question, type);
            }
            else
            {
                MorphToMultiVariablesQuestion(question, type);
            }
        }

        /// <summary>
        /// Morphs current multi-variables question to a single variable question.
        /// All variables except first one are deleted,
        /// first variable is restructured to match the new question type
        /// </summary>
        /// <param name="question"></param>
        /// <param name="type"></param>
        private void MorphToSingleVariableQuestion(IQuestion question, IQuestionType type)
        {
            IVariable firstVariable = null;
            // The type is assigned before the conversion, although ConvertVariableType reads only
            // the type passed to it and the question's settings.
            question.Type = type;

            // The first non-label variable survives. If there is none, firstVariable is null,
            // ConvertVariableType returns at once, and every non-label variable is deleted.
            firstVariable = question.Variables.Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader).FirstOrDefault();
            ConvertVariableType(firstVariable, question, type);
            // Label variables are never deleted or converted here.
            var variablesToDelete = question.Variables.Where(v => v != firstVariable && v.VariableTypeEnum != VariableType.GridColumnHeader).ToArray();

            foreach (var variable in variablesToDelete)
            {
                // Skip logic attached to a variable is deleted before the variable itself, so no
                // skip logic remains pointing at a removed variable.
                if (variable.SkipLogic != null)
                {
                    context.SkipLogics.Delete(variable.SkipLogic);
                }
                context.Variables.Delete(variable.Id);
            }

            if (firstVariable != null)
            {
                //Set variable name as the question's name
                if (context.Variables.GetByName(question.Name) == null)
                {
                    firstVariable.Name = question.Name;
                }
            }
        }

        /// <summary>
        /// Morphs current question to a multi-variables question.
        /// 
        /// If the new question is CardSort, ImageAreaEvaluator, TextHighlighter, HeatMap or Carrousel:
        /// if the current question is Grid question, the rows labels are inserted as the variable text.
        /// variables will respond to the new question type attributes.
        /// all variables share one ChoiceList.
        /// 
        /// If the new question is DrillDown:
        /// same as above, but each variable is associated with its own ChoiceList.
        /// 
        /// if the current question or the new question type is a grid
        /// variables will respond to the new question type attributes and the grid is rebuilt
        ///     
        /// </summary>
        /// <param name="question"></param>
        /// <param name="type"></param>
        private void MorphToMultiVariablesQuestion(IQuestion question, IQuestionType type)
        {
            // The old type is captured before any branch reassigns question.Type.
            // ConstructGridForQuestion needs it to decide between reshaping the existing grid and
            // building a new one.
            IQuestionType oldQuestionType = question.Type;

            if (type.Name == "CardSort" || type.Name == "ImageAreaEvaluator" || type.Name == "TextHighlighter" || type.Name == "HeatMap" || type.Name == "Carrousel")
            {
                // Row labels have to be read while the question is still a grid, before
                // question.Type changes below.
                if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    ExtractRowsLabelsFromGridToVariablesTexts(question);
                }

                question.Type = type;
                ChangeQuestionVariablesType(question, type);
                BindSameChoiceListToQuestionVariables(question);
            }
            else if (type.Name == "DrillDown")
            {
                if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    ExtractRowsLabelsFromGridToVariablesTexts(question);
                }

                question.Type = type;
                ChangeQuestionVariablesType(question, type);
                BindDifferentChoiceListsForQuestionVariables(question);
            }
            else if (question.Type.QuestionTypeGroup.Name == "GridTypes" || type.QuestionTypeGroup.Name == "GridTypes")
            {
                if (type.Name == "StarRatingGrid" || type.Name == "RunningTotal")
                {
                    question.Type = type;
                    ChangeQuestionVariablesType(question, type);
                    // Star rating and running total grids use no choice lists, so each list is
                    // released and deleted once no variable references it.
                    foreach (var variable in question.Variables.Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader))
                    {
                        DisassociateChoiceListFromVariable(variable);
                    }
                    ConstructGridForQuestion(question, oldQuestionType);
                }
                else if (type.Name == "ImageChoiceGrid" || type.Name == "ChoiceGrid" || type.Name == "NetPromoter")
                {
                    question.Type = type;
                    ChangeQuestionVariablesType(question, type);
                    BindSameChoiceListToQuestionVariables(question);
                    ConstructGridForQuestion(question, oldQuestionType);
                }
                else if (type.Name == "HybridGrid")
                {
                    question.Type = type;
                    ChangeQuestionVariablesType(question, type);
                    ConstructGridForQuestion(question, oldQuestionType);
                }
                else if (type.Name == "LookupTable")
                {
                    question.Type = type;
                    // A LookupTable keeps no variables, so all of them are removed, Label
                    // variables included.
                    DeleteQuestionVariables(question);
                }
            }
        }

        /// <summary>
        /// DeleteQuestionVariables
        /// </summary>
        /// <param name="question"></param>
        protected void DeleteQuestionVariables(IQuestion question)
        {
            // ToList takes a snapshot first, so deleting a variable does not change the collection
            // while it is being walked.
            foreach (var variable in question.Variables.ToList())
            {
                context.Variables.Delete(variable);
            }
        }

        /// <summary>
        /// ConstructGridForQuestion
        /// </summary>
        /// <param name="question"></param>
        /// <param name="oldQuestionType"></param>
        protected void ConstructGridForQuestion(IQuestion question, IQuestionType oldQuestionType)
        {
            // An existing grid is reshaped so its labels, positions and HideIf values survive. A
            // question that was not a grid gets a fresh grid instead.
            if (oldQuestionType.QuestionTypeGroup.Name == "GridTypes")
            {
                MorphGridForQuestion(question);
            }
            else
            {
                CreateNewGridForQuestion(question);
            }
        }

        /// <summary>
        /// MorphGridForQuestion
        /// </summary>
        /// <param name="question"></param>
        protected void MorphGridForQuestion(IQuestion question)
        {
            var gridWrapper = new WritableGridWrapper(context, question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);
            IList<Row> rows = new List<Row>();
            IList<Column> columns = new List<Column>();

            // Single-column, single-variable grid types get special handling below: one variable
            // per row and only the first column.
            var choiceColumn = (question.Type.Name == "StarRatingGrid" || question.Type.Name == "ImageChoiceGrid"
                                || question.Type.Name == "ChoiceGrid" || question.Type.Name == "NetPromoter");

            //change types of variables in each row
            foreach (var row in gridWrapper.Rows.OfType<VariableRow>())
            {
                //questions like Star rating grid and image choice grid can't have more than 1 variable in a row so
                //only the first variable of each row is kept.
                var varNames = choiceColumn ?
                    (new[] { gridWrapper.GetRowVariables(row).Select(v => v.Name).ToArray().FirstOrDefault() }) :
                    gridWrapper.GetRowVariables(row).Select(v => v.Name).ToArray();
                rows.Add(new VariableRow
                {
                    LeftLabel = row.LeftLabel,
                    RightLabel = row.RightLabel,
                    OpenEnd = row.OpenEnd,
                    OpenEndRowLabel = row.OpenEndRowLabel,
                    HideIf = row.HideIf,
                    Label = row.Label,
                    Position = row.Position,
                    AnswerRequired = true,
                    VariableNames = varNames
                });
            }
            // Each header row is inserted at index 0, so a text row ends up above the title rows,
            // and the header rows come out in the reverse of their original order.
            foreach (var titleRow in gridWrapper.Rows.OfType<TitleRow>())
            {
                rows.Insert(0, titleRow);
            }
            foreach (var titleRow in gridWrapper.Rows.OfType<TextRow>())
            {
                rows.Insert(0, titleRow);
            }

            //insert columns
            foreach (var colObj in gridWrapper.Columns.OfType<VariableColumn>())
            {
                // HybridGrid and ChoiceGrid keep each column's own type. Every other grid type
                // forces all columns to the one type derived from the question type.
                var type = question.Type.Name == "HybridGrid" || question.Type.Name == "ChoiceGrid" || question.Type.Name == "HybridGrid" ? Column.FromType(colObj.ColumnType) : Column.FromType(GetColumnTypeFromQuestionType(question.Type));
                type.Label = colObj.Label;
                type.Position = colObj.Position;

                if (choiceColumn)
                {
                    type.SetColumnSettingValue("AnswerRequired", true);
                }
                else
                {
                    type.SetColumnSettingValue("AnswerRequired", colObj.AnswerRequired);
                    // HideIf is copied only for multi-column grids. A choice column is rebuilt
                    // without it.
                    type.HideIf = colObj.HideIf;
                }

                columns.Add(type);

                //if the question is a choice question, only the first column is kept
                if (choiceColumn)
                {
                    break;
                }
            }

            gridWrapper.Columns = columns;
            gridWrapper.Rows = rows;
            gridWrapper.Save();
        }

        /// <summary>
        /// Extracts the rows labels and inserts them as variables texts.
        /// </summary>
        /// <param name="question"></param>
        private void ExtractRowsLabelsFromGridToVariablesTexts(IQuestion question)
        {
            var gridWrapper = new GridWrapper(context, question, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);
            // The Text setting of each non-label variable is filled from the label of its grid
            // row. Variables that have no row are left unchanged.
            foreach (var variable in question.Variables.Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader))
            {
                var textSetting = context.Variables.GetSettingDefinition("Text");
                var row = gridWrapper.FindRowOfVariable(variable);
                if (row != null)
                {
                    // LeftLabel is preferred, and Label is used only when LeftLabel is exactly
                    // empty. A null LeftLabel is not empty, so it is passed through as the text.
                    string text = (row.LeftLabel != string.Empty ? row.LeftLabel : row.Label);
                    variable.AddTranslatableSetting(context.Variables.GetSettingDefinition("Text"), context.QuestionnaireVersion.SurveyOption.DefaultLanguage, text);
                }
            }

        }

        /// <summary>
        /// ChangeQuestionVariablesType
        /// </summary>
        /// <param name="question"></param>
        /// <param name="type"></param>
        private void ChangeQuestionVariablesType(IQuestion question, IQuestionType type)
        {
            foreach (var variable in question.Variables.Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader))
            {
                ConvertVariableType(variable, question, type);
            }
        }

        /// <summary>
        /// Binds different ChoiceLists for all variables. Variables without a ChoiceList or sharing one get a new ChoiceList.
        /// </summary>
        /// <param name="question"></param>
        private void BindDifferentChoiceListsForQuestionVariables(IQuestion question)
        {
            // Variables are walked from last to first, so among variables sharing one list, the
            // first one is the last visited. By then it is the only one left with that list and
            // keeps it, while the later ones each get a new list.
            foreach (var variable in question.Variables.Reverse().Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader))
            {
                if (variable.ChoiceList == null || 
                    (variable.ChoiceList != null && question.Variables.Any(v => v.ChoiceList == variable.ChoiceList && v.Id != variable.Id)))
                {
                    var choiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                    // Changes are saved right after the list is created so that it gets an Id and
                    // a Version. These are copied onto the variable next to the navigation
                    // property.
                    context.SaveChanges();
                    variable.ChoiceList = choiceList;
                    variable.ChoiceListId = choiceList.Id;
                    variable.ChoiceListVersion = choiceList.Version;
                }
            }
        }

        /// <summary>
        /// Binds one single ChoiceList to all the variables.
        /// </summary>
        /// <param name="question"></param>
        private void BindSameChoiceListToQuestionVariables(IQuestion question)
        {
            IChoiceList sharedChoiceList = null;
            foreach (var variable in question.Variables.Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader))
            {
                if (variable.ChoiceList != null)
                {
                    if (sharedChoiceList == null)
                    {
                        sharedChoiceList = variable.ChoiceList;
                    }
                    else
                    {
                        // Only the first list found survives. Other lists are unlinked and deleted
                        // once nothing references them, so their choices are lost.
                        DisassociateChoiceListFromVariable(variable);
                    }
                }
            }

            if (sharedChoiceList == null)
            {
                // If no variable had a choice list, a new empty list is created and shared. Unlike
                // in BindDifferentChoiceListsForQuestionVariables, nothing is saved here to assign
                // it an Id first.
                sharedChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
            }

            foreach (var variable in question.Variables.Where(v => v.VariableTypeEnum != VariableType.GridColumnHeader))
            {
                variable.ChoiceList = sharedChoiceList;
            }
        }

    } // End MultiVariablesQuestionMorpher class.
} // End A4Survey.Helpers namespace.
