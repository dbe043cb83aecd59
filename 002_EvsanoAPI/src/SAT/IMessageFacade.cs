using System.Collections.Generic;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Facade for system message codes and their localized texts per questionnaire, language and
    /// default set.
    /// </summary>
    public interface IMessageFacade : IEntityFacade<IMessageCode>
    {
        /// <summary>
        /// Gets the text for a system message based on its questionnaire and language.
        /// If the questionnaire is not specified, a default message corresponding to the code parameter
        /// or the empty string will be returned.
        /// </summary>
        /// <param name="questionnaireId">Id of the questionnaire for which to get the text</param>
        /// <param name="messageCode">Message code</param>
        /// <param name="language">The language we want to get</param>
        /// <returns>The localized text</returns>
        string GetMessageText(int questionnaireId, MessageCodeType messageCode, string language);

        /// <summary>
        /// Gets all the messages from the system
        /// </summary>
        /// <returns></returns>
        List<IMessageCode> GetAllMessages();

        /// <summary>
        /// Returns a text per questionnaire, message and language
        /// </summary>
        /// <param name="_questionnaireId">The questionnaire id</param>
        /// <param name="_messageId">The id of the message</param>
        /// <param name="_language">The language</param>
        /// <returns>The text corresponding to the given parameters if it exists, else null</returns>
        ILocalizableText GetTextByMessageAndLanguage(int _questionnaireId, int _messageId, string _language);

        /// <summary>
        /// Gets the messages used in a questionnaire for specified languages together with their default texts in invariant culture.
        /// 
        /// If no message is defined in the questionnaire but a default message is available, the default text will be returned.
        /// The invariant culture version is returned for each message text missing in a given language.
        /// 
        /// If no default message is available it won't be part of the returned collection.
        /// </summary>
        /// <param name="questionnaireId">The questionnaire id</param>
        /// <param name="languages">Languages culture names or null for all supported languages</param>
        /// <returns></returns>
        IEnumerable<IQuestionnaireMessageText> GetTextsForQuestionnaire(int questionnaireId, string[] languages);

        /// <summary>
        /// Copies the translation of the messages to the new language
        /// </summary>
        /// <param name="_clientId">The client id</param>
        /// <param name="_questionnaireId">The questionnaire id</param>
        /// <param name="_oldLanguage">Old language</param>
        /// <param name="_newLanguage">New language</param>
        void CopyTranslatedMessages(int _clientId, int _questionnaireId, string _oldLanguage, string _newLanguage);

        /// <summary>
        /// Gets default system messages text.
        /// The messages are returned in invariant culture when missing on any of the specified languages.
        /// 
        /// Returned texts are always marked as dirty (not saved) and no call to IEntityContext.SaveChanges() is necessary
        /// after using the texts received from this method.
        /// 
        /// Returned texts could be used to save the text to the Questionnaire Context.
        /// </summary>
        /// <param name="languages">The languages culture names or null for all supported languages</param>
        /// <returns>Messages for the specified languages</returns>
        IEnumerable<IDefaultMessageText> GetDefaultMessages(string[] languages);

        /// <summary>
        /// Batch update default messages
        /// </summary>
        /// <param name="messages">Messages</param>
        /// <param name="language">Language</param>
        void BatchUpdateDefaultMessages(Dictionary<string, string> messages, string language);
    }
}
