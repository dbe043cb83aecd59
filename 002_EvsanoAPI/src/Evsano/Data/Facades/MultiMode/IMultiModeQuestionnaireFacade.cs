using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Multimode questionnaire facade
    /// </summary>
    public interface IMultiModeQuestionnaireFacade
    {
        /// <summary>
        /// Adds variable choice
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="variableName"></param>
        /// <param name="choiceCode"></param>
        /// <param name="choiceDto"></param>
        /// <returns></returns>
        MultiModeChoiceDTO AddVariableChoice(int questionnaireId, string variableName, string choiceCode, MultiModeChoiceDTO choiceDto);

        /// <summary>
        /// Commits changes
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="changeIds"></param>
        void CommitChanges(int questionnaireId, int[] changeIds);

        /// <summary>
        /// Deletes variable choice
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="variableName"></param>
        /// <param name="choiceCode"></param>
        void DeleteVariableChoice(int questionnaireId, string variableName, string choiceCode);

        /// <summary>
        /// Discards changes
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="changeIds"></param>
        void DiscardChange(int questionnaireId, int[] changeIds);

        /// <summary>
        /// Gets specific Change
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="changeId"></param>
        /// <returns></returns>
        MultiModeQuestionnaireChangeDTO GetChange(int questionnaireId, int changeId);

        /// <summary>
        /// Gets the changes for the given questionnaire
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="status">optional status type parameter</param>
        /// <returns></returns>
        DataTableResultDTO GetChanges(DataTableParamsDTO tableParams, int questionnaireId, QuestionnaireChangeStatusType? status = null);

        /// <summary>
        /// Gets the list of interruption codes
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <returns></returns>
        IEnumerable<MultiModeVariableDTO> GetInterruptionCodes(int questionnaireId);

        /// <summary>
        /// Gets the messages for the given questionnaire and language
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        IEnumerable<MultiModeMessageDTO> GetMessages(int questionnaireId, string language);

        /// <summary>
        /// Gets the questionnaire with the specified id
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <returns></returns>
        MultiModeQuestionnaireDTO GetQuestionnaire(int questionnaireId);

        /// <summary>
        /// Gets questionnaire folder for rename.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        FolderDTO GetQuestionnaireFolderForRename(int id);

        /// <summary>
        /// Gets questionnaire folder
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        FolderDTO GetQuestionnaireFolder(int id);

        /// <summary>
        /// Gets the questionnaire folders
        /// </summary>
        /// <returns></returns>
        IEnumerable<FolderDTO> GetQuestionnaireFolders();

        /// <summary>
        /// Returns a list of the questionnaires
        /// </summary>
        /// <returns></returns>
        IEnumerable<MultiModeQuestionnaireDTO> GetQuestionnaires();

        /// <summary>
        /// Returns a list of the questionnaires and respective status in a filtered list
        /// </summary>
        /// <returns></returns>
        DataTableResultDTO<MultiModeQuestionnaireDTO> GetQuestionnaires(DataTableParamsDTO tableParams, int folderId);

        /// <summary>
        /// Gets the questionnaire list
        /// </summary>
        /// <returns></returns>
        IEnumerable<MultiModeQuestionnaireListIemDTO> GetQuestionnaireList();

        /// <summary>
        /// Gets the screen with the specified questionnaireId and screenId
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="screenId"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        MultiModeScreenDTO GetScreen(int questionnaireId, int screenId, string language);

        /// <summary>
        /// Gets the list of screens for the given questionnaire
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <returns></returns>
        IEnumerable<MultiModeScreenDTO> GetScreens(int questionnaireId);
        
        /// <summary>
        /// Gets the specifed variable from the specifed questionnaire
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="variableName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        MultiModeVariableDTO GetVariable(int questionnaireId, string variableName, string language);

        /// <summary>
        /// Gets variable choice
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="variableName"></param>
        /// <param name="choiceCode"></param>
        /// <returns></returns>
        MultiModeChoiceDTO GetVariableChoice(int questionnaireId, string variableName, string choiceCode);

        /// <summary>
        /// Gets the list of variable choices
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="variableName"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        IEnumerable<MultiModeChoiceDTO> GetVariableChoices(int questionnaireId, string variableName, string language = "");

        /// <summary>
        /// Gets the list of variables for the specifed questionnaire
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="language"></param>
        /// <param name="includeSystemVariables"></param>
        /// <param name="openEndQuestionType"></param>
        /// <param name="questionSelectorType"></param>
        /// <param name="onlyQuestions"></param>
        /// <param name="onlySystemVariables"></param>
        /// <param name="excludePiiFromProjectId">If this is set, it will add a filter on to return questions where MetaData1 is not equal to enum Questionnaires for projecs released prior to 8.13</param>
        /// <param name="piiPermissionFiltersOutResults">Whether or not the metadata1 filter applies because user has no PII permission</param>
        /// <param name="dtsType">Optionally can set to Blank or Numeric when getting variables for DTS. MetaData2 variables are omited unless one of these options are selected. This is used when polulating the qritaria grids in DTS</param>
        /// <returns></returns>
        IEnumerable<MultiModeVariableDTO> GetVariables(int questionnaireId, string language, bool includeSystemVariables = false, OpenEndQuestionIncludeType openEndQuestionType = OpenEndQuestionIncludeType.Yes, QuestionSelectorType questionSelectorType = QuestionSelectorType.All, bool onlyQuestions = false, bool onlySystemVariables = false, int excludePiiFromProjectId = 0, bool piiPermissionFiltersOutResults = false, DtsTypes dtsType = DtsTypes.None);

        /// <summary>
        /// Gets the variable names from a questionnaire
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="includeSystemVariables"></param>
        /// <param name="onlyQuestions"></param>
        /// <param name="onlySystemVariables"></param>
        /// <param name="openEndQuestionType"></param>
        /// <param name="questionSelectorType"></param>
        /// <param name="excludePiiFromProjectId">If this is set, it will add a filter on to return questions where MetaData1 is not equal to enum Questionnaires for projecs released prior to 8.13</param>
        /// <param name="piiPermissionFiltersOutResults">Whether or not the metadata1 filter applies because user has no PII permission</param>
        /// <param name="dtsType">Optionally can set to Blank or Numeric when getting variables for DTS. MetaData2 variables are omited unless one of these options are selected. This is used when polulating the qritaria grids in DTS</param>
        /// <returns></returns>
        IEnumerable<MultiModeVariableDTO> GetVariableNames(int questionnaireId, bool includeSystemVariables = false, OpenEndQuestionIncludeType openEndQuestionType = OpenEndQuestionIncludeType.Yes, QuestionSelectorType questionSelectorType = QuestionSelectorType.All, bool onlyQuestions = false, bool onlySystemVariables = false, int excludePiiFromProjectId = 0, bool piiPermissionFiltersOutResults = false, DtsTypes dtsType = DtsTypes.None);

        /// <summary>
        /// Publishes all questionnaires in folder
        /// </summary>
        /// <param name="folderId"></param>
        void StartQuestionnaireFolder(int folderId);

        /// <summary>
        /// Publishes questionnaire
        /// </summary>
        /// <param name="questionnaireId"></param>
        void StartQuestionnaire(int questionnaireId);

        /// <summary>
        /// Stops all questionnaires in folder
        /// </summary>
        /// <param name="folderId"></param>
        void StopQuestionnaireFolder(int folderId);
        
        /// <summary>
        /// Stops questionnaire (cancelled or archived)
        /// </summary>
        /// <param name="questionnaireId"></param>
        void StopQuestionnaire(int questionnaireId);

        /// <summary>
        /// Undiscards changes
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="changeIds"></param>
        void UndiscardChange(int questionnaireId, int[] changeIds);

        /// <summary>
        /// Updates messages for the given questionnaire and language
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="language"></param>
        /// <param name="messages"></param>
        void UpdateMessages(int questionnaireId, string language, IEnumerable<MultiModeMessageDTO> messages);

        /// <summary>
        /// Updates the screen that matches the given questionnaireId, screenId, and language
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="screenId"></param>
        /// <param name="language"></param>
        /// <param name="screen"></param>
        void UpdateScreen(int questionnaireId, int screenId, string language, MultiModeScreenDTO screen);

        /// <summary>
        /// Updates the variable that matches the given questionnaireId, variableName, and language
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <param name="variableName"></param>
        /// <param name="language"></param>
        /// <param name="variable"></param>
        void UpdateVariable(int questionnaireId, string variableName, string language, MultiModeVariableDTO variable);
    }
}
