/*
 * Models one version of a questionnaire. It holds the nullable publish date and publisher, the
 * blocks, survey options, languages, localized termination and message texts, theme, and skip
 * logics. It also carries the questionnaire's own question type styles and choice lists. Blocks
 * and choice lists are removed through the version's Delete methods, and languages and message
 * texts are added through its own methods rather than by editing the collections.
 */
using System;
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IQuestionnaireVersion : IEntity, IVersionable
    {
        DateTime? PublishedDate { get; set; }
        int? PublishedBy { get; set; }
        IEnumerable<IBlock> Blocks { get; set; }
        ISurveyOptions SurveyOption { get; set; }
        IEnumerable<IQuestionnaireLanguage> Languages { get; set; }
        ILocalizableTextEnumerable<IQuestionnaireTerminationText> TerminationTexts { get; set; }
        ILocalizableTextEnumerable<IQuestionnaireMessageText> MessageTexts { get; set; }
        ITheme Theme { get; set; }
        IQuestionnaire Questionnaire { get; set; }
        IEnumerable<ISkipLogic> SkipLogics { get; set; }
        IEnumerable<IQuestionnaireQuestionTypeStyle> QuestionnaireQuestionTypeStyles { get; set; } 
        IEnumerable<IChoiceList> ChoiceLists { get; set; }


        /// <summary>
        /// AddBlock returns an IBlock, unlike DeleteBlock, which returns nothing.
        /// </summary>
        IBlock AddBlock(IBlock _block);
        void DeleteBlock(IBlock _block);
        void DeleteChoiceList(IChoiceList _choiceList);
        IQuestionnaireLanguage AddLanguage(string _language);
        /// <summary>
        /// Message texts are keyed by an int id plus a language, matching ErrorMessageId on
        /// IQuestionnaireMessageText.
        /// </summary>
        ILocalizableText SetErrorMessageText(int _errorMessageId, string _language, string _text);
    }
}
