/*
 * Declares questionnaire-level operations that sit outside a single questionnaire version. These
 * cover finding questionnaires and their editable version, listing them, and creating, updating
 * and deleting them. They also cover publishing, restoring and deleting versions, library themes,
 * and categories. The interface extends IDisposable, so callers should dispose it, for example
 * with a using block.
 */
using System;
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Logging;

namespace Evsano.API.SAT
{
    public interface IQuestionnaireManagementContext : IDisposable
    {
        IQuestionTypeFacade QuestionTypes { get; }
        IMessageFacade ErrorMessages { get; }
        IQuestionnaire GetQuestionnaire(int id);
        IQuestionnaire GetQuestionnaireByName(string questionnaireName);
        /// <summary>
        /// The two GetEditQuestionnaire overloads reach the editable version either from an id or
        /// from an already loaded questionnaire instance.
        /// </summary>
        IQuestionnaireVersion GetEditQuestionnaire(int questionnaireId);

        System.Collections.IEnumerable GetQuestionnaireListForDropDown();
        System.Collections.IEnumerable GetQuestionnaireListForDropDown(int[] questionnaireIds);
        /// <summary>
        /// ownerId defaults to null, so callers may omit it.
        /// </summary>
        IEnumerable<IQuestionnaire> GetAllQuestionnaires(int? ownerId = default(int?));

        IQuestionnaireVersion GetEditQuestionnaire(IQuestionnaire questionnaire);

        object GetQuestionnaireDeployInfo(int surveyId);

        IQuestionnaire CreateQuestionnaire(int id, string name, string description, string cultureCode, int clientId, bool useS2, int userId, bool withCopy = false);
        void UpdateQuestionnaire(int id, string name, string description, bool useS2, int userId);
        void DeleteQuestionnaire(int id);

        void DeleteQuestionnaireVersion(IQuestionnaireVersion questionnaire);
        void DeleteQuestionnaireVersions(IEnumerable<IQuestionnaireVersion> versions);
        /// <summary>
        /// Returns only the published version; the overload below also hands back the log entries
        /// through an out parameter.
        /// </summary>
        IQuestionnaireVersion PublishQuestionnaire(int id, int userId);

        IQuestionnaireVersion PublishQuestionnaire(int id, int userId, out IEnumerable<LogEntry> messages);

        /// <summary>
        /// Takes the version to restore as an instance and returns an IQuestionnaireVersion
        /// together with the acting user id.
        /// </summary>
        IQuestionnaireVersion RestoreQuestionnaireVersion(IQuestionnaireVersion restoreVersion, int userId);

        ITheme GetThemeById(int id);

        IEnumerable<ILibraryTheme> GetLibraryThemes(int? ownerId = default(int?));

        IQuestionCategory CreateQuestionCategory(string name);
        IThemeCategory CreateThemeCategory(string name);

        IEnumerable<ICategory> GetAllCategories();
    }
}
