/*
 * Copies one questionnaire version from the survey source unit of work into reporting entities in
 * the destination unit of work. Transform finds or adds the "SAT" report source, builds the report
 * questionnaire with its languages, then CreateQuestions walks the source questions and calls the
 * variable, choice and text builders for each one. Grid questions get report rows and columns with
 * labels per language; other questions get one row per matched variable. The methods share
 * instance fields (the report source, the questionnaire being built and a running question
 * position), so Transform must run first, and calls on one instance are not independent. Changes
 * are saved in batches, each followed by a DetachEntities call on the EF unit of work.
 */
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.Model;
using Evsano.Model.ReportingClient;
using Torrira.SAT.DAL.Entities;
using MelviVio.Web.Controls;
using Torrira.SurveyEngine.BLL;
using Torrira.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Torrira.Task.Business.Reporting
{
    public class SurveyToReportingModelTransformer
    {
        /// <summary>
        /// Name of the report source that every questionnaire handled here is attached to;
        /// Transform looks it up or adds it.
        /// </summary>
        private const string SAT_SOURCE_IDENTIFIER = "SAT";
        public Evsano.API.SAT.IUnitOfWork Source { get; set; }
        public Evsano.Model.ReportingClient.IUnitOfWork Destination { get; set; }
        /// <summary>
        /// Set by Transform; every report question, variable and choice gets this source together
        /// with the Id of its source entity as SourceKey.
        /// </summary>
        private ReportSource ReportingSourceType { get; set; }
        /// <summary>
        /// Running position across the whole questionnaire, shared with CreateVariables. Example:
        /// question A gets 1, its other-specify question gets 2, and the next question gets 3.
        /// </summary>
        private int currentQuestionPosition;
        /// <summary>
        /// Report questionnaire under construction; its Languages decide which per-language texts
        /// are created everywhere below.
        /// </summary>
        private ReportQuestionnaire reportingQuestionnaire;
        /// <summary>
        /// Entity names passed to DetachEntities after each batch of 50 questions.
        /// </summary>
        SortedSet<string> excludedEntitiesForCreateQuestions = new SortedSet<string> { "ReportSource", "ReportQuestionnaire", "ReportQuestionnaireLanguage" };
        /// <summary>
        /// Entity names passed to DetachEntities after each batch of 500 choices. This list also
        /// names ReportQuestion and ReportVariable, because a choice batch can be saved while a
        /// question and its variables are still being built.
        /// </summary>
        SortedSet<string> excludedEntitiesForCreateChoices = new SortedSet<string> { "ReportSource", "ReportQuestionnaire", "ReportQuestionnaireLanguage", "ReportQuestion", "ReportVariable" };
        

        public SurveyToReportingModelTransformer(Evsano.API.SAT.IUnitOfWork source, Evsano.Model.ReportingClient.IUnitOfWork destination)
        {
            Source = source;
            Destination = destination;
        }


        /// <summary>
        /// With a null questionnaire, the report source is only looked up or added, and no
        /// SaveChanges runs in this method.
        /// </summary>
        public void Transform(IQuestionnaireVersion questionnaire)
        {
            // Reset so question positions start at 1 for every questionnaire transformed by the
            // same instance.
            this.currentQuestionPosition = 0;

            // SingleOrDefault throws if more than one source carries this name.
            ReportingSourceType = Destination.ReportSources.SingleOrDefault(o => o.Name == SAT_SOURCE_IDENTIFIER);

            if (ReportingSourceType == null)
            {
                var repositoryReportSource = new ReportSource { Name = SAT_SOURCE_IDENTIFIER };
                ReportingSourceType = repositoryReportSource;
                Destination.ReportSources.Add(repositoryReportSource);
            }

            if (questionnaire != null)
            {
                // DefaultLanguage starts as the current culture's two-letter code, such as "en",
                // and is replaced by the survey option's default language when one exists.
                reportingQuestionnaire = new ReportQuestionnaire { Source = ReportingSourceType, SourceKey = questionnaire.Id, DefaultLanguage = CultureInfo.CurrentCulture.TwoLetterISOLanguageName };

                if (questionnaire.SurveyOption != null)
                {
                    reportingQuestionnaire.DefaultLanguage = questionnaire.SurveyOption.DefaultLanguage;
                }

                // A questionnaire with no languages gets no question, choice, row, column or
                // variable texts, since every text loop iterates this collection.
                foreach (var language in questionnaire.Languages)
                {
                    var repositoryReportQuestionnaireLanguage = new ReportQuestionnaireLanguage { Language = language.Language, Questionnaire = reportingQuestionnaire };
                    reportingQuestionnaire.Languages.Add(repositoryReportQuestionnaireLanguage);
                }

                // Added before CreateQuestions, so the first batch save also persists the
                // questionnaire and its languages.
                this.Destination.ReportQuestionnaires.Add(reportingQuestionnaire);
                this.CreateQuestions(questionnaire);
            }
        }

        private void CreateQuestions(IQuestionnaireVersion questionnaire)
        {
            // Questions are ordered by block position, then by position within the block, and this
            // order becomes their report positions.
            var questions = Source.BlockItems.OfType<Torrira.SAT.DAL.Entities.Question>().Where(question => question.Block.QuestionnaireId == questionnaire.Id).OrderBy(question => question.Block.Position)
                .ThenBy(question => question.Position).ToArray();
            // Counts questions to drive batch saving; it is separate from currentQuestionPosition,
            // which also counts other-specify questions.
            int i = 1;
            foreach (var question in questions)
            {
                // Type stores the question type's Id.
                var repositoryReportQuestion = new ReportQuestion { Questionnaire = reportingQuestionnaire, QuestionnaireId = reportingQuestionnaire.Id, Name = question.Name, Position = ++this.currentQuestionPosition, Type = question.Type.Id, Source = this.ReportingSourceType, SourceKey = question.Id };

                this.Destination.ReportQuestions.Add(repositoryReportQuestion);
                // Variables must exist before the grid and setting-text steps below, because those
                // steps match report variables by name.
                CreateVariables(question, repositoryReportQuestion);

                foreach (var questionnaireLanguage in this.reportingQuestionnaire.Languages)
                {
                    // A missing text falls back to the default language, and br tags become new
                    // lines in question texts.
                    repositoryReportQuestion.QuestionTexts.Add(new ReportQuestionText { Language = questionnaireLanguage.Language, Text = StripHtmlTags(GetTextWithDefaultValue(question.GetText, questionnaireLanguage.Language), true) });
                }

                if (question.Type.QuestionTypeGroup.Name == "GridTypes")
                {
                    this.ExtractColumnAndRowInformation(question, repositoryReportQuestion);
                }
                else
                {
                    this.ExtractVariableSettingTexts(question, repositoryReportQuestion);
                }

                // Post-increment saves after the 50th, 100th and later questions.
                if (i++ % 50 == 0)
                {
                    this.Destination.SaveChanges();
                    ((Evsano.Model.ReportingClient.EFUnitOfWork)this.Destination).DetachEntities(this.excludedEntitiesForCreateQuestions);
                }
            }
            // Saves the remainder, including the whole set when there are fewer than 50 questions.
            this.Destination.SaveChanges();
        }

        /// <summary>
        /// Builds report variables and choices for one question and creates a separate report
        /// question for each Other variable.
        /// </summary>
        private void CreateVariables(Torrira.SAT.DAL.Entities.Question question, ReportQuestion reportingQuestion)
        {
            // A null Variables collection is treated as empty.
            var variables = question.Variables ?? Enumerable.Empty<Torrira.SAT.DAL.Entities.Variable>();
            // Evaluated lazily when the second loop runs.
            var otherSpecifies = variables.Where(v => v.VariableTypeEnum == VariableType.Other);

            // Keeps non-Other variables that have a choice list, have no open end, or belong to an
            // OpenEndAnswer question, ordered by Id.
            foreach (var variable in variables.Where(v => (v.ChoiceList != null || !v.HasOpenEnd || v.Question.Type.Name == "OpenEndAnswer") && v.VariableTypeEnum != VariableType.Other).OrderBy(x => x.Id))
            {
                var reportingVariable = new ReportVariable { Name = variable.Name, Source = ReportingSourceType, Type = variable.VariableType, SourceKey = variable.Id, MaxMention = variable.MaxMention };
                reportingQuestion.Variables.Add(reportingVariable);
                CreateChoices(variable, reportingVariable);
            }

            // Each Other variable becomes its own report question named from the parent and
            // variable names, for example "Q5-Q5oth". It takes the next position and uses the
            // parent question's Id as SourceKey. It gets no Type and no question texts, and its
            // variable is not added to the parent question's Variables, so the grid and setting
            // steps never see it.
            foreach (var otherSpecified in otherSpecifies)
            {
                var reportingQuestionForOtherSpecified = new ReportQuestion
                {
                    Questionnaire = this.reportingQuestionnaire,
                    QuestionnaireId = this.reportingQuestionnaire.Id,
                    Name = string.Join("-", question.Name, otherSpecified.Name),
                    Position = ++this.currentQuestionPosition,
                    Source = ReportingSourceType,
                    SourceKey = question.Id
                };
                var reportingVariableForOtherSpecified = new ReportVariable { Name = otherSpecified.Name, Source = ReportingSourceType, Type = otherSpecified.VariableType, SourceKey = otherSpecified.Id, MaxMention = otherSpecified.MaxMention };
                CreateChoices(otherSpecified, reportingVariableForOtherSpecified);
                reportingQuestionForOtherSpecified.Variables.Add(reportingVariableForOtherSpecified);
                this.Destination.ReportQuestions.Add(reportingQuestionForOtherSpecified);
            }
        }

        /// <summary>
        /// Adds choices to a report variable, either loaded through ChoiceBLL or taken from the
        /// variable's choice list; the two branches test opposite ChoiceListId conditions.
        /// </summary>
        private void CreateChoices(Torrira.SAT.DAL.Entities.Variable variable, ReportVariable reportingVariable)
        {
            // Becomes 1 when an opened default choice holds position 0, so a source choice at
            // position 1 is stored at position 2.
            var reportingPositionCount = 0;

            // Open-end variables get a single default choice ahead of any listed choices.
            if (variable.VariableTypeEnum != VariableType.Other && variable.Question.Type.Name == "OpenEndAnswer")
            {
                this.CreateOpenedDefaultChoice(variable, reportingVariable);
                reportingPositionCount = 1;
            }

            // Applies when there is no choice list and EnforceFromQuestionLibrary returns true for
            // the variable type; the case is logged with the survey and variable keys.
            if(variable.ChoiceListId == null && variable.VariableType.EnforceFromQuestionLibrary())
            {
                Torrira.Diagnostic.Logger.Info($"Variable missing ChoiceList: Survey Id {this.reportingQuestionnaire.SourceKey}, Variable Id {reportingVariable.SourceKey} Variable Name {variable.Name}");

                // Choices are requested in Position, then Id, order.
                var choices = new ChoiceBLL().GetMany(null, true, variable, $"{nameof(Torrira.SAT.DAL.Entities.Choice.Position)}, {nameof(Torrira.SAT.DAL.Entities.Choice.Id)}");
                int count = 1;
                foreach (var choice in choices)
                {
                    var repositoryChoice = new ReportChoice { Name = choice.Value, Variable = reportingVariable, Position = choice.Position + reportingPositionCount, Source = this.ReportingSourceType, SourceKey = choice.Id };
                    reportingVariable.Choices.Add(repositoryChoice);

                    foreach (var questionnaireLanguage in this.reportingQuestionnaire.Languages)
                    {
                        var text = new ReportChoiceText { Language = questionnaireLanguage.Language, Text = StripHtmlTags(GetTextWithDefaultValue(choice.GetText, questionnaireLanguage.Language), false), Choice = repositoryChoice };
                        repositoryChoice.ChoiceTexts.Add(text);
                    }

                    // Saves after every 500 choices of this variable.
                    if (count++ % 500 == 0)
                    {
                        this.Destination.SaveChanges();
                        ((Evsano.Model.ReportingClient.EFUnitOfWork)this.Destination).DetachEntities(this.excludedEntitiesForCreateChoices);
                    }
                }
            }

            // Uses the choice list's own order; positions come from each choice plus the offset.
            if (variable.ChoiceListId != null)
            {

                var i = 1;
                foreach (var choice in variable.ChoiceList.Choices)
                {
                    var repositoryChoice = new ReportChoice { Name = choice.Value, Variable = reportingVariable, Position = choice.Position + reportingPositionCount, Source = this.ReportingSourceType, SourceKey = choice.Id };
                    reportingVariable.Choices.Add(repositoryChoice);

                    foreach (var questionnaireLanguage in this.reportingQuestionnaire.Languages)
                    {
                        var text = new ReportChoiceText { Language = questionnaireLanguage.Language, Text = StripHtmlTags(GetTextWithDefaultValue(choice.GetText, questionnaireLanguage.Language), false), Choice = repositoryChoice };
                        repositoryChoice.ChoiceTexts.Add(text);
                    }

                    if (i++ % 500 == 0)
                    {
                        this.Destination.SaveChanges();
                        ((Evsano.Model.ReportingClient.EFUnitOfWork)this.Destination).DetachEntities(this.excludedEntitiesForCreateChoices);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the position-0 choice for an open-end variable. It is named by the question's
        /// AnswerCode setting, or "0" when that is null, and uses the variable's Id as SourceKey
        /// because no source choice exists.
        /// </summary>
        private void CreateOpenedDefaultChoice(Torrira.SAT.DAL.Entities.Variable variable, ReportVariable reportingVariable)
        {
            var openedChoiceName = variable.Question.GetSetting<string>("AnswerCode") ?? "0";
            var repositoryChoice = new ReportChoice { Name = openedChoiceName, Variable = reportingVariable, Position = 0, Source = this.ReportingSourceType, SourceKey = variable.Id };
            reportingVariable.Choices.Add(repositoryChoice);

            foreach (var questionnaireLanguage in this.reportingQuestionnaire.Languages)
            {
                // The same unstripped name serves as the text in every language.
                var text = new ReportChoiceText { Language = questionnaireLanguage.Language, Text = openedChoiceName, Choice = repositoryChoice };
                repositoryChoice.ChoiceTexts.Add(text);
            }
        }

        /// <summary>
        /// Makes one retry with the questionnaire default language; the result can still be null or
        /// empty if both lookups return nothing.
        /// </summary>
        private string GetTextWithDefaultValue(System.Func<string, string> GetTextFunction, string language)
        {
            var text = GetTextFunction(language);
            if (string.IsNullOrEmpty(text))
            {
                text = GetTextFunction(reportingQuestionnaire.DefaultLanguage);
            }
            return text;
        }

        /// <summary>
        /// The default-language grid fixes the rows and columns, keyed by the grid's own Position
        /// and renumbered from 0 in report order. Only VariableRow and VariableColumn items count.
        /// </summary>
        private void ExtractColumnAndRowInformation(Torrira.SAT.DAL.Entities.Question question, ReportQuestion reportingQuestion)
        {
            var gridWrapper = new GridWrapper(new DefaultControlDataProvider(question, this.reportingQuestionnaire.DefaultLanguage));
            var rowCounter = 0;
            var rowIndex = new Dictionary<int, ReportRow>();

            foreach (var row in gridWrapper.Rows.OfType<MelviVio.Web.Controls.Grids.VariableRow>())
            {
                var repositoryRow = new ReportRow { Question = reportingQuestion, Position = rowCounter++ };
                rowIndex.Add(row.Position, repositoryRow);
                this.Destination.ReportRows.Add(repositoryRow);
            }

            var columnCounter = 0;
            var columnIndex = new Dictionary<int, ReportColumn>();
            foreach (var column in gridWrapper.Columns.OfType<MelviVio.Web.Controls.Grids.VariableColumn>())
            {
                var repositoryColumn = new ReportColumn { Question = reportingQuestion, Position = columnCounter++ };
                columnIndex.Add(column.Position, repositoryColumn);
                this.Destination.ReportColumns.Add(repositoryColumn);
            }

            foreach (var language in this.reportingQuestionnaire.Languages.Select(x => x.Language))
            {
                // The grid is rebuilt per language for labels. The indexer lookups below expect
                // each language's grid to have the same row and column positions as the
                // default-language grid.
                var alternateGridWrapper = new GridWrapper(new DefaultControlDataProvider(question, language));

                foreach (var row in alternateGridWrapper.Rows.OfType<MelviVio.Web.Controls.Grids.VariableRow>())
                {
                    var repositoryRow = rowIndex[row.Position];

                    ReportRowText repositoryRowtext = new ReportRowText { Language = language, Row = repositoryRow, Text = StripHtmlTags(row.LeftLabel ?? string.Empty, false) };
                    this.Destination.ReportRowTexts.Add(repositoryRowtext);

                    foreach (var column in alternateGridWrapper.Columns.OfType<MelviVio.Web.Controls.Grids.VariableColumn>())
                    {
                        // The variable name comes from the row's VariableNames at the column's
                        // position and is matched case-insensitively; the match can be null.
                        var variable = reportingQuestion.Variables.FirstOrDefault(o => o.Name.Equals(row.VariableNames[column.Position], StringComparison.InvariantCultureIgnoreCase));
                        
                        var rowVariableText = StripHtmlTags(row.LeftLabel ?? string.Empty, false);
                        var columnVariableText = StripHtmlTags(column.Label ?? string.Empty, false);
                        // Example: row "Price" and column "Good" give "Price - Good"; with an
                        // empty row label only "Good" is used, and with an empty column label only
                        // the row label is used.
                        if (!string.IsNullOrWhiteSpace(columnVariableText))
                        {
                            if (!string.IsNullOrWhiteSpace(rowVariableText))
                            {
                                rowVariableText = $"{rowVariableText} - {columnVariableText}";
                            }else{
                                rowVariableText = columnVariableText;
                            }
                        }

                        var repositoryVariableText = new ReportVariableText { Language = language, Variable = variable, Text = rowVariableText };
                        this.Destination.ReportVariableTexts.Add(repositoryVariableText);
                    }
                }

                foreach (var column in alternateGridWrapper.Columns.OfType<MelviVio.Web.Controls.Grids.VariableColumn>())
                {
                    var repositoryColumn = columnIndex[column.Position];
                    var repositoryColumnText = new ReportColumnText { Language = language, Column = repositoryColumn, Text = StripHtmlTags(column.Label ?? string.Empty, false) };
                    this.Destination.ReportColumnTexts.Add(repositoryColumnText);
                }
            }

            // Links each matched report variable to its row and column; names with no matching
            // variable are skipped.
            foreach (var row in gridWrapper.Rows.OfType<MelviVio.Web.Controls.Grids.VariableRow>())
            {
                foreach (var column in gridWrapper.Columns.OfType<MelviVio.Web.Controls.Grids.VariableColumn>())
                {
                    var variable = reportingQuestion.Variables.FirstOrDefault(o => o.Name.Equals(row.VariableNames[column.Position], StringComparison.InvariantCultureIgnoreCase));
                    if (variable != null)
                    {
                        variable.Row = rowIndex[row.Position];
                        variable.Column = columnIndex[column.Position];
                    }
                }
            }
        }

        /// <summary>
        /// Creates one row per report variable whose name matches a source variable
        /// case-insensitively. Row positions count only matches, starting at 0.
        /// </summary>
        private void ExtractVariableSettingTexts(Torrira.SAT.DAL.Entities.Question question, ReportQuestion reportingQuestion)
        {
            var rowCounter = 0;
            foreach (var reportingVariable in reportingQuestion.Variables)
            {
                var repositoryVariable = question.Variables.FirstOrDefault(v => string.Equals(v.Name, reportingVariable.Name, StringComparison.InvariantCultureIgnoreCase));
                if (repositoryVariable != null)
                {
                    var repositoryRow = new ReportRow { Position = rowCounter++, Question = reportingQuestion };
                    this.Destination.ReportRows.Add(repositoryRow);

                    foreach (var language in this.reportingQuestionnaire.Languages.Select(x => x.Language))
                    {
                        // Uses the translatable "Text" setting for the language, falling back to
                        // the "Name" setting when it is blank.
                        var text = repositoryVariable.GetTranslatableSetting("Text", language);
                        if (string.IsNullOrWhiteSpace(text))
                        {
                            text = repositoryVariable.GetSetting<string>("Name");
                        }

                        text = StripHtmlTags(text, false);
                        var repositoryRowText = new ReportRowText { Row = repositoryRow, Language = language, Text = text };
                        // The row text can stay null, but the variable text is set to an empty
                        // string instead.
                        var repositoryVariableTextr = new ReportVariableText { Variable = reportingVariable, Language = language, Text = text ?? string.Empty };
                        this.Destination.ReportRowTexts.Add(repositoryRowText);
                        this.Destination.ReportVariableTexts.Add(repositoryVariableTextr);
                    }

                    reportingVariable.Row = repositoryRow;
                }
            }
        }

        /// <summary>
        /// Null or whitespace input is returned unchanged.
        /// </summary>
        private string StripHtmlTags(string input, bool generateNewLines)
        {
            if (!string.IsNullOrWhiteSpace(input))
            {
                // Removes a script element only when its content contains no '<' character,
                // matching across lines and in any case.
                input = Regex.Replace(input, "<script[^<]*</script>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);

                // replace br tag with new line if asked
                if (generateNewLines)
                {
                    input = Regex.Replace(input, "<br[^>]*>", Environment.NewLine, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                }

                input = StringHelper.StripHtmlTags(input);
                // Decoding runs after the tags are stripped, so escaped markup such as "&lt;b&gt;"
                // stays as literal text and is not removed.
                input = WebUtility.HtmlDecode(input);
            }

            return input;
        }
    }
}
