/*
 * Gives a survey control what it needs to render and validate one question: settings and choices
 * through its two base interfaces, plus the respondent, device, language, theme, variables and
 * answers, error state, recalls, randomization, logic and respondent file handling. Only
 * IsLogicEvaluationExecutedServerSide and TimeZoneProvider can be set through the interface.
 */
using Evsano.API.Entities;
using Evsano.API.ListRandomization;
using Evsano.API.SurveyEngine;
using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Settings = Evsano.API.Settings;
using Evsano.Data.Facades.Licensing;


namespace Evsano.API
{
    public interface IControlDataProvider : ISettingProvider, IChoiceProvider
    {
        bool IsQuestionNameRendered { get; }
        bool IsQuestionLabelRendered { get; }
        bool IsLogicEvaluationExecutedServerSide {get; set;}
        string RenderLanguage { get; }
        ITimeZoneProvider TimeZoneProvider { get; set; }

        IRespondent CurrentRespondent { get;  }

        Device Device { get; }

        int GetQuestionId();

        string GetQuestionName();

        IQuestionType GetQuestionType();

        IBaseQuestionTypeStyle GetQuestionStyle(int styleId);

        string GetQuestionTypeName();

        string GetShortText();

        string GetText();
        
        string GetTitle();

        ILogicProvider Logic { get; }

        bool IsServerSideSkipped { get; }
        
        ILocalizableText GetThemeText(string name);

        object GetThemeProperty<TValue>(Expression<Func<ITheme, TValue>> selector);

        /// <summary>
        /// Both flags default to false, so a call with no arguments gets the behaviour chosen by
        /// false.
        /// </summary>
        IEnumerable<IVariable> GetVariables(bool performEliminationOnVariable = false, bool useForDisplayOrderCalculator = false);

        Answer GetAnswer(IVariable variable);

        AnswerRequired AnswerRequired { get; }

        int CurrentMatrix { get; }

        bool UseS2 { get; }

        string GetSpecialAttributeTag(IChoice choice);

        bool OutputJavascriptValidations { get; }
       
        /// <summary>
        /// The mode defaults to RecallMode.Text when it is omitted.
        /// </summary>
        string ApplyRecalls(string text, RecallMode mode = RecallMode.Text);

        /// <summary>
        /// Error state is queried at question level, per variable and as a count, and the messages
        /// come from the two error message getters.
        /// </summary>
        bool HasErrors();

        bool VariableHasErrors(IVariable variable);

        int ErrorCount();

        IEnumerable<string> GetQuestionErrorMessages();

        IEnumerable<string> GetVariableErrorMessages(IVariable variable);

        string GetDefaultErrorMessage(MessageCodeType code);

        IEnumerable<IQuestionSetting> GetQuestionSettings(string name);

        IEnumerable<ITranslatableQuestionSetting> GetQuestionTranslatableSettings(string name);

        /// <summary>
        /// Works on any element type that implements IRandomizable and takes its rules from
        /// RandomizationOptions.
        /// </summary>
        IEnumerable<T> Randomize<T>(IEnumerable<T> enumerable, RandomizationOptions options) where T : IRandomizable;

        IEnumerable<int> GetEliminationPosition(IEnumerable<string> variableNames);

        IEnumerable<int> GetRowsPositions();

        IEnumerable<int> GetColumnsPositions();


        /// <summary>
        /// Both take a delegate rather than a value, so the provider decides when the fetch runs.
        /// </summary>
        Answer ExecuteGetAnswer(Func<Answer> getFunction);
        Mention ExecuteGetFirstMention(Func<Mention> getFunction);

        /// <summary>
        /// Each variable's file has a path and a temporary path, with one save call and a separate
        /// delete for each location; a link also needs the file name.
        /// </summary>
        string GetRespondentFilePath(IVariable variable);

        string GetRespondentTempFilePath(IVariable variable);

        string GetRespondentFileLink(IVariable variable, string fileName);

        void SaveRespondentFile(IVariable variable);

        void DeleteRespondentFile(IVariable variable);

        void DeleteRespondentTempFile(IVariable variable);

        IFileUploadValidator GetFileUploadValidator(IVariable variable);

        bool ExecuteLogic(ISkipLogic logic);

        bool RenderChoiceAsImage(string choiceType);
        ISkipLogic GetHideIfLogic(string variableName);
    }
}
