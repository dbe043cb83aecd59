using System;
using System.Linq;
using System.Web;
using System.Data;
using Evsano.API.Entities;
using Evsano.API.Utilities;
using MelviVio.Web.Controls.Grids;
using MelviVio.Web.Controls.Logic;
using Evsano.API.Exceptions;
using Evsano.Data;

namespace Torrira.SAT.BLL.DataServices
{
    public partial class QuestionnaireDataService
    {
        /// <summary>
        /// Import a Questionnaire defined by the questionnaireTable. Return the import result.
        /// </summary>
        /// <param name="questionnaireTable">Data Table of the questionnaire items</param>       
        public QuestionnaireResult ImportTemplate(DataTable questionnaireTable, QuestionnaireImportMode mode = QuestionnaireImportMode.Overwrite)
        {
            IQuestionnaireVersion version = context.QuestionnaireVersion;
            QuestionnaireResult result = new QuestionnaireResult();

            if (questionnaireTable != null)
            {
                importMode = mode;
                ResetQuestionImportVars();
                InitializeQuestionnaireValues(version, true);
                CheckDataVariablesRequired(questionnaireTable);
                InitializeQuestionnaireLimits();

                useExistingQuestions = mode == QuestionnaireImportMode.AppendNew || mode == QuestionnaireImportMode.Update;
                var overwriteLanguages = importMode == QuestionnaireImportMode.Overwrite;

                foreach (DataRow intervalParameter in GetCleanRowCollection(questionnaireTable))
                {
                    try
                    {
                        QuestionnaireServiceKey key = QuestionnaireServiceKey.QUESTIONNAIRE;
                        if (!Enum.TryParse(intervalParameter.ItemArray.ElementAt(0).ToString().ToUpper(), out key))
                        {
                            continue;
                        }
                        string itemValue = intervalParameter.ItemArray.ElementAt(1).ToString();
#if DEBUG
                        Console.WriteLine(key + ": " + itemValue);
#endif
                        if (itemValue.ToUpper().Contains("_MESSAGE")) continue;

                        if (goToNextQuestion)
                        {
                            if (key == QuestionnaireServiceKey.QUESTION || key == QuestionnaireServiceKey.BLOCK || key == QuestionnaireServiceKey.QUESTIONNAIRE)
                            {
                                goToNextQuestion = false;
                            }
                            else if (key == QuestionnaireServiceKey.PAGEBREAK)
                            {
                                if (currentBlock == null || !(currentBlock.Items.OrderBy(x => x.Position).FirstOrDefault(x => x.Position >= currentPosition) is IQuestion))
                                {
                                    currentPosition++;
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }

                        if (string.IsNullOrEmpty(itemValue) && (key == QuestionnaireServiceKey.BLOCK || key == QuestionnaireServiceKey.QUESTION || IsVariableItem(key)
                            || key == QuestionnaireServiceKey.VARIABLES || key == QuestionnaireServiceKey.CONDITION || key == QuestionnaireServiceKey.SETTING))
                        {
                            continue;
                        }

                        VerifyEndQuestionCreation(key);

                        switch (key)
                        {
                            #region survey definition
                            case QuestionnaireServiceKey.BLOCK:
                                currentQuestion = null;
                                currentBlockHasRandomizations = false;
                                FinalizeBlockRandomization();
                                if (result.ImportedQuestions - nbItemsWhenLastSaved > MAX_PENDING_QUESTIONS)
                                {
                                    nbItemsWhenLastSaved = result.ImportedQuestions;
                                    context.SaveChanges(applySecurity);
                                }
                                ImportBlock(intervalParameter, itemValue, result);
                                break;
                            case QuestionnaireServiceKey.PAGEBREAK:
                                {
                                    var orderedBlockItems = useExistingQuestions ? currentBlock.Items.OrderBy(x => x.Position) : null;
                                    if (currentBlock != null)
                                    {
                                        if (!useExistingQuestions || orderedBlockItems.LastOrDefault(x => x.Position <= currentPosition) is IQuestion && (orderedBlockItems.Count(x => x.Position >= currentPosition) == 0
                                           || orderedBlockItems.FirstOrDefault(x => x.Position >= currentPosition) is IQuestion))
                                        {
                                            currentBlock.AddPageBreak(currentPosition++, true);
                                        }
                                    }
                                }
                                break;
                            case QuestionnaireServiceKey.QUESTION:
                                if (currentBlock == null)
                                {
                                    currentBlock = GetDefaultBlock();
                                }
                                if (maxQuestionsLimit.IsUnlimited || maxQuestionsLimit.Value > NbQuestions())
                                {
                                    try
                                    {
                                        if (ImportQuestion(intervalParameter, itemValue.ToUpper()))
                                        {
                                            if (useExistingQuestions)
                                            {
                                                result.AppendedQuestions.Add(currentQuestion.Name);
                                            }
                                            result.IncrementQuestions();
                                        }
                                    }
                                    catch (TorriraTranslatableException)
                                    {
                                        context.Blocks.Delete(currentBlock, Evsano.API.SAT.IntegrityCheckType.None);
                                        throw new TorriraTranslatableException(Resources.ErrorMessages.QuestionNameInvalidSyntax);
                                    }

                                }
                                else
                                {
                                    result.AddOutOfLicenseItem("Licensing_ErrorImportQuestion", language, itemValue, maxQuestionsLimit.Value);
                                }
                                break;

                            case QuestionnaireServiceKey.AREA:
                            case QuestionnaireServiceKey.CARD:
                            case QuestionnaireServiceKey.DROPDOWN:
                            case QuestionnaireServiceKey.LOOKUP_COLUMN:
                            case QuestionnaireServiceKey.TOKEN:
                                if (currentQuestion != null)
                                {
                                    if (key == QuestionnaireServiceKey.LOOKUP_COLUMN)
                                    {
                                        var lookupTableId = currentQuestion.GetSetting<int?>("LookupTable");
                                        if (!lookupTableId.HasValue)
                                        {
                                            break;
                                        }
                                    }

                                    if (maxVariablesLimit.IsUnlimited || maxVariablesLimit.Value > currentQuestion.Variables.Count())
                                    {
                                        ImportVariable(intervalParameter, itemValue.ToUpper(), key == QuestionnaireServiceKey.DROPDOWN, key == QuestionnaireServiceKey.LOOKUP_COLUMN);
                                    }
                                    else
                                    {
                                        result.AddOutOfLicenseItem("Licensing_ErrorImportVariable", language, currentQuestion.Name, maxQuestionsLimit.Value, itemValue);
                                    }
                                }
                                break;
                            case QuestionnaireServiceKey.VARIABLE:
                                lastVariableName = itemValue;
                                break;
                            case QuestionnaireServiceKey.ANSWER:
                                if (currentChoiceList == null && currentQuestion != null && currentQuestion.Type.QuestionTypeGroup.Name == "TextTypes")
                                {
                                    currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                                    currentVariable.ChoiceList = currentChoiceList;
                                }
                                if (currentQuestion != null && currentChoiceList != null)
                                {
                                    if (maxChoicesLimit.IsUnlimited || maxChoicesLimit.Value > currentChoiceList.Choices.Count())
                                    {
                                        ImportChoice(intervalParameter);
                                    }
                                    else
                                    {
                                        result.AddOutOfLicenseItem("Licensing_ErrorImportChoice", language, currentQuestion.Name, maxQuestionsLimit.Value);
                                    }
                                }
                                break;
                            case QuestionnaireServiceKey.ANSWER_PARENT:
                                if (currentChoiceList != null)
                                {
                                    currentChoiceParent = intervalParameter.ItemArray.ElementAt(4).ToString();
                                }
                                break;
                            case QuestionnaireServiceKey.SETTING:
                                ImportSetting(intervalParameter, itemValue);
                                break;
                            case QuestionnaireServiceKey.SURVEY_PROPERTY:
                                ImportSurveyProperty(intervalParameter, itemValue);
                                break;
                            case QuestionnaireServiceKey.ROW:
                                if (currentQuestion != null && currentQuestionIsGridQuestion)
                                {
                                    ImportRow(intervalParameter);
                                }
                                break;
                            case QuestionnaireServiceKey.VARIABLES:
                                if (currentQuestion != null && currentQuestionIsGridQuestion)
                                {
                                    if (maxVariablesLimit.IsUnlimited || maxVariablesLimit.Value > currentQuestion.Variables.Count())
                                    {
                                        ImportVariableNames(intervalParameter);
                                    }
                                    else
                                    {
                                        result.AddOutOfLicenseItem("Licensing_ErrorImportVariable", language, currentQuestion.Name, maxQuestionsLimit.Value);
                                    }
                                }
                                break;
                            case QuestionnaireServiceKey.COLUMN:
                                if (currentQuestion != null && currentQuestionIsGridQuestion)
                                {
                                    ImportColumn(intervalParameter);
                                }
                                break;
                            #endregion



                            #region logic
                            case QuestionnaireServiceKey.ASKLOGIC:
                            case QuestionnaireServiceKey.SKIPLOGIC:
                            case QuestionnaireServiceKey.EXECUTIONCONDITION:
                            case QuestionnaireServiceKey.OPENENDDISPLAYIF:
                            case QuestionnaireServiceKey.VARIABLELOGIC:
                            case QuestionnaireServiceKey.DISPLAYLOGIC:
                            case QuestionnaireServiceKey.LOOKUP_FILTER:
                                if (currentBlock != null || currentQuestion != null)
                                {
                                    ImportLogic(intervalParameter, key);
                                }
                                break;
                            #endregion

                            #region action
                            case QuestionnaireServiceKey.PRELOADACTION:
                            case QuestionnaireServiceKey.POSTANSWERACTION:
                                if (currentQuestion != null)
                                {
                                    if (maxActionsLimit.IsUnlimited || maxActionsLimit.Value > currentQuestion.PreLoadActions.Count() + currentQuestion.PostAnswerActions.Count())
                                    {
                                        ImportAction(intervalParameter, key);
                                    }
                                    else
                                    {
                                        result.AddOutOfLicenseItem("Licensing_ErrorImportAction", language, currentQuestion.Name);
                                    }
                                }
                                break;
                            #endregion

                            #region action properties
                            case QuestionnaireServiceKey.PROPERTY:
                            case QuestionnaireServiceKey.SELECTION:
                            case QuestionnaireServiceKey.SELECTIONVARIABLE:
                            case QuestionnaireServiceKey.PANELDATA:
                            case QuestionnaireServiceKey.EXECUTESQLVARIABLE:
                                if (currentQuestion != null && currentAction != null)
                                {
                                    ImportActionProperty(intervalParameter, key);
                                }
                                else if (currentSliderStyle != null)
                                {
                                    ImportSliderStyleProperty(intervalParameter, itemValue);
                                }
                                break;
                            #endregion

                            #region action conditions
                            case QuestionnaireServiceKey.CONDITION:
                                if (currentParent == QuestionnaireServiceKey.SKIPLOGIC || currentParent == QuestionnaireServiceKey.ASKLOGIC || currentParent == QuestionnaireServiceKey.EXECUTIONCONDITION
                                    || currentParent == QuestionnaireServiceKey.OPENENDDISPLAYIF || currentParent == QuestionnaireServiceKey.VARIABLELOGIC || currentParent == QuestionnaireServiceKey.LOOKUP_FILTER
                                    || currentParent == QuestionnaireServiceKey.DISPLAYLOGIC)
                                {
                                    ImportLogicCondition(intervalParameter);
                                }
                                break;
                            #endregion

                            #region randomization
                            case QuestionnaireServiceKey.RANDOMIZATION:
                                if (currentParent == QuestionnaireServiceKey.QUESTIONNAIRE)
                                {
                                    ImportRandomizationCondition(intervalParameter, itemValue, null, ref questionnaireRandomizations);
                                }
                                else if (currentBlock != null && currentParent == QuestionnaireServiceKey.BLOCK)
                                {
                                    EnsureEntityPersisted(currentBlock);
                                    ImportRandomizationCondition(intervalParameter, itemValue, currentBlock.Id, ref blockRandomizations);
                                }
                                break;
                            #endregion

                            #region shortcut
                            case QuestionnaireServiceKey.SHORTCUT:
                                if (currentParent == QuestionnaireServiceKey.QUESTIONNAIRE)
                                {
                                    ImportShortcut(intervalParameter, itemValue);
                                }
                                break;
                            #endregion

                            #region languages
                            case QuestionnaireServiceKey.LANGUAGE:
                                if (currentParent == QuestionnaireServiceKey.QUESTIONNAIRE)
                                {
                                    if (overwriteLanguages)
                                    {
                                        overwriteLanguages = false;
                                        foreach (var language in context.QuestionnaireVersion.Languages.ToArray())
                                        {
                                            context.RemoveLanguage(language.Language);
                                        }
                                    }
                                    ImportLanguage(intervalParameter, itemValue.ToLower());
                                }
                                break;
                            #endregion
                            #region SliderStyle
                            case QuestionnaireServiceKey.SLIDER_STYLE:
                                ImportSliderStyle(intervalParameter, itemValue);
                                break;
                            #endregion
                            case QuestionnaireServiceKey.MORE:
                                ImportContinuationOfPreviousRow(intervalParameter, itemValue);
                                break;
                            default:
                                break;
                        }

                        if (key != QuestionnaireServiceKey.SETTING)
                        {
                            if (key == QuestionnaireServiceKey.ANSWER || key == QuestionnaireServiceKey.QUESTION || key == QuestionnaireServiceKey.PAGEBREAK || key == QuestionnaireServiceKey.BLOCK
                                || key == QuestionnaireServiceKey.ROW || key == QuestionnaireServiceKey.COLUMN || key == QuestionnaireServiceKey.AREA || key == QuestionnaireServiceKey.CARD
                                || key == QuestionnaireServiceKey.DROPDOWN || key == QuestionnaireServiceKey.LOOKUP_COLUMN || key == QuestionnaireServiceKey.ANSWER_PARENT || key == QuestionnaireServiceKey.VARIABLE
                                || key == QuestionnaireServiceKey.TOKEN || key == QuestionnaireServiceKey.SKIPLOGIC || key == QuestionnaireServiceKey.ASKLOGIC || key == QuestionnaireServiceKey.EXECUTIONCONDITION
                                || key == QuestionnaireServiceKey.OPENENDDISPLAYIF || key == QuestionnaireServiceKey.VARIABLELOGIC || key == QuestionnaireServiceKey.LOOKUP_FILTER || key == QuestionnaireServiceKey.DISPLAYLOGIC
                                || key == QuestionnaireServiceKey.POSTANSWERACTION || key == QuestionnaireServiceKey.PRELOADACTION || key == QuestionnaireServiceKey.QUESTIONNAIRE)
                            {
                                currentParent = key;
                            }
                        }

                        if (key != QuestionnaireServiceKey.MORE)
                            previousItem = key;
                    }
                    catch (Exception)
                    {
                        Console.WriteLine(intervalParameter.ItemArray.ToString());
                    }
                }

                VerifyEndQuestionCreation(QuestionnaireServiceKey.EMPTY);
                ApplyQuestionnaireGridsSurveyTemplate();
                FinalizeBlockRandomization();
                ApplyQuestionnaireRandomization();
                ApplyQuestionActions(result, true);
                ApplyQuestionnaireLogic(result);
                ApplyUseQuestionSettings();
                ApplyUseVariableSettings();
                ApplyQuestionListSettings();
                ApplyGridListSettings();
                ValidateRespondentLanguageQuestions(false);
                CreateQuestionnaireIndexes();

                //Caution : On does not remove/clean the question setting unreferenced 

                context.SaveChangesForPublicContent(false, true);

                if (projectSettings.IsValueCreated)
                {
                    projectSettings.Value.Save(UserId, true);
                }

                CopyQuestionnaireDefaultTranslatableTexts();

                DataContext.Current.LookupTables.UpdateQuestionnaireReferences(version.Questionnaire.Id, context.Questions.GetAllLookupTableReferences().ToList());
            }

            return result;
        }
    }
}
