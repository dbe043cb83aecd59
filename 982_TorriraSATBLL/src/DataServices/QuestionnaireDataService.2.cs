/*
 * Builds a questionnaire version's structure from a table in which each row holds a type key in
 * its first column and a text in its second. The rows are read in order, and instance fields such
 * as the current block, question, variable, choice list, action and parent row type carry context
 * from one row to the next. Questions, variables, choices and actions are checked against
 * licensing limits before they are added, and any that exceed a limit are recorded in the result
 * instead. Grids, randomizations, actions, logic and list settings are applied only after the last
 * row, and lookup table references are updated last.
 */
using Evsano.API.Entities;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Data.Licensing;
using Resources;
using System;
using System.Data;
using System.Linq;

namespace Torrira.SAT.BLL.DataServices
{
    /// <summary>
    /// Provides methods to import questionnaire definition from a data source.
    /// </summary>
    public partial class QuestionnaireDataService
    {
        /// <summary>
		/// Imports the structure of a questionnaire from a data source view.
		/// </summary>
		/// <param name="questionnaireTable">The questionnaire information table (from a Import Entity).</param>
		/// <param name="version">The questionnaire version which will be imported.</param>
		/// <param name="mode">The import mode: overwrite or append.</param>
		/// <returns>The result of the import.</returns>
		public QuestionnaireResult Import(DataTable questionnaireTable, IQuestionnaireVersion version, QuestionnaireImportMode mode)
		{
            // When the table is null, this new result is returned unchanged, and no import state
            // is reset or initialized.
            QuestionnaireResult result = new QuestionnaireResult();
            if (questionnaireTable != null)
			{
                // The mode is stored on the instance so the helper methods can read it. The reset,
                // the version values, the required-column check and the limits are all set up
                // here, before any row is read.
                importMode = mode;
                ResetQuestionImportVars(true);
                InitializeQuestionnaireValues(version, true, false);
                CheckDataVariablesRequired(questionnaireTable);
                InitializeQuestionnaireLimits();
                // AppendNew and Update both reuse existing questions. Overwrite sets this to
                // false, so page breaks are added without checking existing items, and appended
                // question names are not recorded.
                useExistingQuestions = mode == QuestionnaireImportMode.AppendNew || mode == QuestionnaireImportMode.Update;
                //in overwrite mode, the existing languages are removed once, when the first language is read
                bool performLanguageOverwrite = importMode == QuestionnaireImportMode.Overwrite;


                // Rows come from GetCleanRowCollection, not straight from the table. Each row is
                // read relative to the state that earlier rows left behind, so the row order of
                // the table decides where every item ends up.
                foreach (DataRow row in this.GetCleanRowCollection(questionnaireTable))
                {
                    // This start value is overwritten by TryParse. A row whose upper-cased first
                    // column doesn't parse as a key is skipped entirely and changes neither
                    // currentParent nor previousItem. TryParse also accepts numeric strings.
                    QuestionnaireServiceKey rowType = QuestionnaireServiceKey.QUESTIONNAIRE;
                    if (Enum.TryParse(row.ItemArray.ElementAt(0).ToString().ToUpper(), out rowType))
                    {
                        // A DBNull cell gives an empty string here, which the text test below
                        // treats as missing text for the types that need it.
                        string text = row.ItemArray.ElementAt(1).ToString();

                        // Check if block and questions we already have in the questionnaire
                        if (goToNextQuestion) // the last row changed the behavior to go to next question (on for next row)
                        {
                            // While an earlier row has set goToNextQuestion, the next QUESTION,
                            // BLOCK or QUESTIONNAIRE row clears the flag and is processed. Other
                            // rows are skipped, except a PAGEBREAK when there is a current block
                            // and the first existing item at or after currentPosition is a
                            // question.
                            if (rowType == QuestionnaireServiceKey.QUESTION || rowType == QuestionnaireServiceKey.BLOCK || rowType == QuestionnaireServiceKey.QUESTIONNAIRE)
                                goToNextQuestion = false;
                            else if (rowType != QuestionnaireServiceKey.PAGEBREAK || currentBlock == null || !(currentBlock.Items.OrderBy(x => x.Position).FirstOrDefault(x => x.Position >= currentPosition) is IQuestion))
                            {
                                // A skipped page break still advances currentPosition, so the
                                // position keeps counting past it.
                                if (rowType == QuestionnaireServiceKey.PAGEBREAK)
                                    currentPosition++;
                                continue;
                            }
                        }

                        // Empty text is accepted for most row types. BLOCK, QUESTION, variable
                        // items, VARIABLES, CONDITION and SETTING rows with empty text are
                        // ignored. For example, a QUESTION row with a blank name never reaches the
                        // switch and leaves currentParent and previousItem unchanged.
                        if (!string.IsNullOrEmpty(text) || (rowType != QuestionnaireServiceKey.BLOCK && rowType != QuestionnaireServiceKey.QUESTION && !IsVariableItem(rowType) && rowType != QuestionnaireServiceKey.VARIABLES && rowType != QuestionnaireServiceKey.CONDITION
                            && rowType != QuestionnaireServiceKey.SETTING))
                        {
                            // It is called with the incoming type for every accepted row, before
                            // that row's case can replace currentQuestion or currentBlock.
                            VerifyEndQuestionCreation(rowType);
                            switch (rowType)
                            {
                                case QuestionnaireServiceKey.BLOCK:
                                    currentQuestion = null;  // Need to reset it for the next question located in this new block
                                    currentBlockHasRandomizations = false;  // Reset for the new block too

                                    // Implement block randomization of the previous block, no more details known now
                                    FinalizeBlockRandomization();

                                    // This flushes memory once more than MAX_PENDING_QUESTIONS
                                    // questions have been imported since the last save. For
                                    // example, with a limit of 100 and the last save at 0, the
                                    // save happens on the first block row after ImportedQuestions
                                    // reaches 101.
                                    if (result.ImportedQuestions - nbItemsWhenLastSaved > MAX_PENDING_QUESTIONS)
                                    {
                                        nbItemsWhenLastSaved = result.ImportedQuestions;
                                        context.SaveChanges(applySecurity);  // to release the memory
                                    }

                                    // The previous block's randomization has already been
                                    // finalized above, before the new block becomes current.
                                    this.ImportBlock(row, text, result);
                                    break;
                                case QuestionnaireServiceKey.PAGEBREAK:
                                    // This is null unless existing questions are reused. The
                                    // short-circuit on !useExistingQuestions on the next line
                                    // keeps it from being dereferenced.
                                    var existingBlockItems = (useExistingQuestions && currentBlock != null) ? currentBlock.Items.OrderBy(x => x.Position) : null;
                                    // In reuse modes, a break is added only when the last item at
                                    // or before currentPosition is a question and either nothing
                                    // lies at or after it or the first such item is a question.
                                    // For example, with questions at positions 0 and 1 and
                                    // currentPosition 1, a break is added at 1 and currentPosition
                                    // becomes 2.
                                    if (currentBlock != null && ((!useExistingQuestions) || (existingBlockItems.LastOrDefault(x => x.Position <= currentPosition) is IQuestion && (existingBlockItems.Count(x => x.Position >= currentPosition) == 0 || existingBlockItems.FirstOrDefault(x => x.Position >= currentPosition) is IQuestion))))
                                        currentBlock.AddPageBreak(currentPosition++, true);
                                    //only add pagebreaks if in update mode and that the current page isn't already pagebroken
                                    break;
                                case QuestionnaireServiceKey.QUESTION:
                                    // A question that appears before any BLOCK row is placed in
                                    // the default block.
                                    if (currentBlock == null)
                                        currentBlock = GetDefaultBlock();

                                    // The limit is compared with NbQuestions(). For example, with
                                    // a limit of 50 and 50 questions, 50 > 50 is false, so the row
                                    // is only recorded as out of license and currentQuestion is
                                    // not replaced.
                                    if (maxQuestionsLimit.IsUnlimited || maxQuestionsLimit.Value > NbQuestions())
                                    {
                                        try
                                        {
                                            // The question name is passed in upper case. Only a
                                            // true return counts the question, records its name
                                            // and can trigger a save.
                                            if (ImportQuestion(row, text.ToUpper()))
                                            {
                                                if (useExistingQuestions)
                                                {
                                                    // In AppendNew or Update mode, the name of each
                                                    // imported question is listed in the result.
                                                    result.AppendedQuestions.Add(currentQuestion.Name);
                                                }
                                                // This is the same periodic flush as for blocks. It
                                                // is checked before the counter is incremented, so
                                                // the comparison uses the count without this
                                                // question.
                                                if (result.ImportedQuestions - nbItemsWhenLastSaved > MAX_PENDING_QUESTIONS)
                                                {
                                                    nbItemsWhenLastSaved = result.ImportedQuestions;
                                                    context.SaveChanges(applySecurity);  // to release the memory
                                                }
                                                result.IncrementQuestions();  // Add 1 to the number of questions imported
                                            }
                                        }
                                        catch (TorriraTranslatableException)
                                        {
                                            // On a translatable error, the entire current block is
                                            // deleted from the context. The original message is
                                            // replaced by the question-name syntax error.
                                            context.Blocks.Delete(currentBlock);
                                            throw new TorriraTranslatableException(Resources.ErrorMessages.QuestionNameInvalidSyntax);
                                        }
                                    }
                                    else
                                    {
                                        // The row text, which is the question name, is recorded
                                        // together with the limit value.
                                        result.AddOutOfLicenseItem("Licensing_ErrorImportQuestion", language, text, maxQuestionsLimit.Value);
                                    }
                                    break;
                                case QuestionnaireServiceKey.AREA:
                                case QuestionnaireServiceKey.CARD:
                                case QuestionnaireServiceKey.DROPDOWN:
                                case QuestionnaireServiceKey.LOOKUP_COLUMN:
                                case QuestionnaireServiceKey.TOKEN:
                                    // Variable-type rows are ignored when no question is current.
                                    if (currentQuestion != null)
                                    {
                                        // A LOOKUP_COLUMN row is dropped unless the current
                                        // question has a LookupTable setting.
                                        if (rowType == QuestionnaireServiceKey.LOOKUP_COLUMN && !currentQuestion.GetSetting<int?>("LookupTable").HasValue)
                                        {
                                            break;
                                        }

                                        // The limit applies per question. It is compared with the
                                        // number of variables the current question already has.
                                        if (maxVariablesLimit.IsUnlimited || maxVariablesLimit.Value > currentQuestion.Variables.Count())
                                            ImportVariable(row, text.ToUpper(),
                                                           rowType == QuestionnaireServiceKey.DROPDOWN, rowType == QuestionnaireServiceKey.LOOKUP_COLUMN);
                                        else
                                        {
                                            result.AddOutOfLicenseItem("Licensing_ErrorImportVariable", language, currentQuestion.Name, maxQuestionsLimit.Value, text);
                                        }
                                    }
                                    break;
                                case QuestionnaireServiceKey.VARIABLE:
                                    // A VARIABLE row only remembers its text, as it stands, for
                                    // the rows that follow.
                                    lastVariableName = text;
                                    break;
                                case QuestionnaireServiceKey.ANSWER:
                                    // For a question in the TextTypes group that has no choice
                                    // list yet, the first ANSWER row creates a list in the current
                                    // version and attaches it to currentVariable.
                                    if (currentChoiceList == null && currentQuestion != null && currentQuestion.Type.QuestionTypeGroup.Name == "TextTypes")
                                    {
                                        currentChoiceList = context.ChoiceLists.CreateChoiceList(context.QuestionnaireVersion);
                                        currentVariable.ChoiceList = currentChoiceList;
                                    }

                                    if (currentQuestion != null && currentChoiceList != null)
                                    {
                                        // The choice limit is counted per choice list, not per
                                        // question.
                                        if (maxChoicesLimit.IsUnlimited || maxChoicesLimit.Value > currentChoiceList.Choices.Count())
                                            ImportChoice(row);
                                        else
                                        {
                                            result.AddOutOfLicenseItem("Licensing_ErrorImportChoice", language, currentQuestion.Name, maxQuestionsLimit.Value);
                                        }
                                    }
                                    break;
                                case QuestionnaireServiceKey.ANSWER_PARENT:
                                    if (currentChoiceList != null)
                                        currentChoiceParent = row.ItemArray.ElementAt(4).ToString();
                                    break;
                                case QuestionnaireServiceKey.SETTING:
                                    this.ImportSetting(row, text);
                                    break;
                                case QuestionnaireServiceKey.SURVEY_PROPERTY:
                                    this.ImportSurveyProperty(row, text);
                                    break;
                                case QuestionnaireServiceKey.ROW:
                                    // ROW, VARIABLES and COLUMN rows apply only to a current grid
                                    // question. Otherwise they are ignored.
                                    if (currentQuestion != null && currentQuestionIsGridQuestion)
                                        ImportRow(row);
                                    break;
                                case QuestionnaireServiceKey.VARIABLES:
                                    if (currentQuestion != null && currentQuestionIsGridQuestion)
                                    {
                                        if (maxVariablesLimit.IsUnlimited || maxVariablesLimit.Value > currentQuestion.Variables.Count())
                                            ImportVariableNames(row);
                                        else
                                        {
                                            result.AddOutOfLicenseItem("Licensing_ErrorImportVariable", language, currentQuestion.Name, maxQuestionsLimit.Value);
                                        }
                                    }
                                    break;
                                case QuestionnaireServiceKey.COLUMN:
                                    if (currentQuestion != null && currentQuestionIsGridQuestion)
                                        ImportColumn(row);
                                    break;
                                case QuestionnaireServiceKey.ASKLOGIC:
                                case QuestionnaireServiceKey.SKIPLOGIC:
                                case QuestionnaireServiceKey.EXECUTIONCONDITION:
                                case QuestionnaireServiceKey.OPENENDDISPLAYIF:
                                case QuestionnaireServiceKey.VARIABLELOGIC:
                                case QuestionnaireServiceKey.DISPLAYLOGIC:
                                case QuestionnaireServiceKey.LOOKUP_FILTER:
                                    // Logic rows need a current block or question. Otherwise they
                                    // are dropped.
                                    if (currentBlock != null || currentQuestion != null)
                                        ImportLogic(row, rowType);
                                    break;
                                case QuestionnaireServiceKey.PRELOADACTION:
                                case QuestionnaireServiceKey.POSTANSWERACTION:
                                    if (currentQuestion != null)
                                    {
                                        // Pre-load and post-answer actions share one limit. For
                                        // example, with a limit of 3 and two pre-load actions plus
                                        // one post-answer action, 3 > 3 is false, so the new
                                        // action is only recorded.
                                        if (maxActionsLimit.IsUnlimited || (maxActionsLimit.Value > (currentQuestion.PreLoadActions.Count() + currentQuestion.PostAnswerActions.Count())))
                                            ImportAction(row, rowType);
                                        else
                                        {
                                            result.AddOutOfLicenseItem("Licensing_ErrorImportAction", language, currentQuestion.Name);
                                        }
                                    }
                                    break;
                                case QuestionnaireServiceKey.PROPERTY:
                                case QuestionnaireServiceKey.SELECTION:
                                case QuestionnaireServiceKey.SELECTIONVARIABLE:
                                case QuestionnaireServiceKey.PANELDATA:
                                case QuestionnaireServiceKey.EXECUTESQLVARIABLE:
                                    // These rows go to the current action when both a question and
                                    // an action are current. Otherwise they go to a current slider
                                    // style, and if neither applies they are ignored.
                                    if (currentQuestion != null && currentAction != null)
                                    {
                                        ImportActionProperty(row, rowType);
                                    }
                                    else if (currentSliderStyle != null)
                                    {
                                        ImportSliderStyleProperty(row, text);
                                    }
                                    break;
                                case QuestionnaireServiceKey.CONDITION:
                                    // currentParent is only moved by the types listed after the
                                    // switch. CONDITION is not one of them, so several CONDITION
                                    // rows after one SKIPLOGIC row all attach to it. An ANSWER row
                                    // in between would make the later conditions be ignored.
                                    if (currentParent == QuestionnaireServiceKey.SKIPLOGIC || currentParent == QuestionnaireServiceKey.ASKLOGIC
                                        || currentParent == QuestionnaireServiceKey.EXECUTIONCONDITION
                                        || currentParent == QuestionnaireServiceKey.OPENENDDISPLAYIF || currentParent == QuestionnaireServiceKey.VARIABLELOGIC
                                        || currentParent == QuestionnaireServiceKey.LOOKUP_FILTER || currentParent == QuestionnaireServiceKey.DISPLAYLOGIC)
                                        ImportLogicCondition(row);
                                    break;
                                case QuestionnaireServiceKey.RANDOMIZATION:
                                    // Questionnaire-level randomizations pass no block id.
                                    // Block-level ones first make sure the block is persisted and
                                    // then pass its Id.
                                    if (currentParent == QuestionnaireServiceKey.QUESTIONNAIRE)
                                        ImportRandomizationCondition(row, text, null, ref this.questionnaireRandomizations);
                                    else if (currentBlock != null && this.currentParent == QuestionnaireServiceKey.BLOCK)
                                    {
                                        this.EnsureEntityPersisted(this.currentBlock);
                                        ImportRandomizationCondition(row, text, this.currentBlock.Id, ref this.blockRandomizations);
                                    }
                                    break;
                                case QuestionnaireServiceKey.SHORTCUT:
                                    if (currentParent == QuestionnaireServiceKey.QUESTIONNAIRE)
                                    {
                                        this.ImportShortcut(row, text);
                                    }
                                    break;
                                case QuestionnaireServiceKey.LANGUAGE:
                                    if (currentParent == QuestionnaireServiceKey.QUESTIONNAIRE)
                                    {
                                        //BF: only overwrite languages when the first one is read; we need pivot because it directly
                                        //writes to database
                                        if (performLanguageOverwrite)
                                        {
                                            performLanguageOverwrite = false;
                                            // ToArray takes a snapshot of the languages, so
                                            // removing them does not change the collection being
                                            // enumerated.
                                            foreach (var language in context.QuestionnaireVersion.Languages.ToArray())
                                            {
                                                context.RemoveLanguage(language.Language);
                                            }
                                        }

                                        // The language text is lower-cased before it is imported.
                                        ImportLanguage(row, text.ToLower());
                                    }
                                    break;
                                case QuestionnaireServiceKey.SLIDER_STYLE:
                                    this.ImportSliderStyle(row, text);
                                    break;
                                case QuestionnaireServiceKey.MORE:
                                    ImportContinuationOfPreviousRow(row, text);
                                    break;
                            }

                            //cannot do so in the "continuation of previous row" portion since that'll mess it up
                            if (rowType != QuestionnaireServiceKey.SETTING)
                            {
                                // Only the types listed here become currentParent. SETTING rows
                                // are excluded outright, and unlisted types such as CONDITION,
                                // RANDOMIZATION, LANGUAGE or MORE leave it as it was. For example,
                                // a RANDOMIZATION row after a BLOCK row still sees BLOCK as its
                                // parent.
                                if (rowType == QuestionnaireServiceKey.ANSWER || rowType == QuestionnaireServiceKey.QUESTION || rowType == QuestionnaireServiceKey.PAGEBREAK || rowType == QuestionnaireServiceKey.BLOCK
                                    || rowType == QuestionnaireServiceKey.ROW || rowType == QuestionnaireServiceKey.COLUMN || rowType == QuestionnaireServiceKey.AREA || rowType == QuestionnaireServiceKey.CARD || rowType == QuestionnaireServiceKey.DROPDOWN
                                    || rowType == QuestionnaireServiceKey.LOOKUP_COLUMN || rowType == QuestionnaireServiceKey.ANSWER_PARENT || rowType == QuestionnaireServiceKey.VARIABLE || rowType == QuestionnaireServiceKey.TOKEN
                                    || rowType == QuestionnaireServiceKey.SKIPLOGIC || rowType == QuestionnaireServiceKey.ASKLOGIC || rowType == QuestionnaireServiceKey.EXECUTIONCONDITION || rowType == QuestionnaireServiceKey.OPENENDDISPLAYIF || rowType == QuestionnaireServiceKey.VARIABLELOGIC
                                    || rowType == QuestionnaireServiceKey.LOOKUP_FILTER || rowType == QuestionnaireServiceKey.DISPLAYLOGIC
                                    || rowType == QuestionnaireServiceKey.POSTANSWERACTION || rowType == QuestionnaireServiceKey.PRELOADACTION || rowType == QuestionnaireServiceKey.QUESTIONNAIRE)
                                    // Check questionnaire too because the first about description is QUESTIONNAIRE
                                    currentParent = rowType;
                            }
                            // previousItem therefore still names the row that a MORE continuation
                            // extends.
                            if (rowType != QuestionnaireServiceKey.MORE) // don't change the last saved type if it is a continuation of the previous row
                                previousItem = rowType;
                        }
                    }
                }

                VerifyEndQuestionCreation(QuestionnaireServiceKey.EMPTY); // to be sure it will save the current question since each row contains the previous row name
                // Grids, the last block's randomization, questionnaire randomization, actions,
                // logic, list settings and respondent language checks run in this order only after
                // every row has been read.
                this.ApplyQuestionnaireGrids();
                // Implement the block randomization of the last block
                FinalizeBlockRandomization();

                this.ApplyQuestionnaireRandomization();

                // The result is passed to the action and logic steps, so they can add their
                // outcomes to it.
                this.ApplyQuestionActions(result, false);
                this.ApplyQuestionnaireLogic(result, false);

                this.ApplyUseQuestionSettings();
                this.ApplyUseVariableSettings();
                this.ApplyQuestionListSettings();
                this.ApplyGridListSettings();
                ValidateRespondentLanguageQuestions(false);

                // Indexes are created before the single save below, which writes everything not
                // flushed during the loop.
                this.CreateQuestionnaireIndexes();

                this.context.SaveChanges(applySecurity);
                // projectSettings is lazy, so the settings are saved only if something read them
                // during this import.
                if (this.projectSettings.IsValueCreated)
                {
                    projectSettings.Value.Save(UserId, false);
                }

                //BF: copy the values from survey to translatable text if not existing
                //must do this before creating lookup tables because some lookup table names are defined at "Survey" level
                CopyQuestionnaireDefaultTranslatableTexts();

                //BF: do this last so we don't create lookup tables prematurely
                DataContext.Current.LookupTables.UpdateQuestionnaireReferences(version.Questionnaire.Id, (from x in this.context.Questions.GetAllLookupTableReferences()
                                                                                                           select x as IQuestionSetting).ToList());
            }
			// For a null table, this is the empty result created at the start.
			return result;
		}
	}
}
