/*
 * Wraps the command-center REST routes for questionnaires and their folders, variables, choices,
 * screens, messages and pending changes. Each method builds a relative route, sends it with the
 * shared Token through CommandCenterProxy, and usually deserializes the JSON reply with
 * Newtonsoft.Json. Replies that are null or empty do not reach the deserializer: list calls give
 * an empty sequence, the folder getters give null, and the other single-item getters give a new,
 * empty DTO. Folder and paged questionnaire listings also get a permissions object for the current
 * user, looked up item by item through MultiModeContext.Current.Security.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.Data;
using Evsano.Data.Facades;
using Evsano.Framework;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using ObjectType = Evsano.API.MultiMode.ObjectType;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeQuestionnaireFacade : MultiModeFacade, IMultiModeQuestionnaireFacade
    {
        public MultiModeQuestionnaireFacade(MultiModeContext context) : base(context)
        {
        }

        /// <summary>
        /// Newtonsoft materializes an IEnumerable&lt;T&gt; target as a list, so the permissions set
        /// in the loop stay on the objects that are returned; with an empty reply the loop runs
        /// zero times.
        /// </summary>
        public IEnumerable<FolderDTO> GetQuestionnaireFolders()
        {
            var result = CommandCenterProxy.ExecuteGetRequest("questionnaires/folders/", Token);

            var folders = !string.IsNullOrEmpty(result) ? JsonConvert.DeserializeObject<IEnumerable<FolderDTO>>(result) : Enumerable.Empty<FolderDTO>();
            foreach (var folder in folders)
            {
                // The permissions lookup gets the folder id and two object types, the folder type
                // and the questionnaire type, so the result covers the folder and the
                // questionnaires inside it.
                folder.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(folder.Id, ObjectType.QUESTIONNAIRE_FOLDER, ObjectType.QUESTIONNAIRE);
            }
            return folders;
        }

        /// <summary>
        /// Uses the separate rename route but shares GetQuestionnaireFolder's rule: an empty reply
        /// gives null, not an empty DTO, so callers must null-check.
        /// </summary>
        public FolderDTO GetQuestionnaireFolderForRename(int id)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/folders/{id}/rename", Token);
            return string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<FolderDTO>(result);
        }

        public FolderDTO GetQuestionnaireFolder(int id)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/folders/{id}", Token);
            return string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<FolderDTO>(result);
        }

        public void StartQuestionnaireFolder(int folderId)
        {
            CommandCenterProxy.ExecutePutRequest($"questionnaires/folders/{folderId}/start", Token);
        }

        public void StopQuestionnaireFolder(int folderId)
        {
            CommandCenterProxy.ExecutePutRequest($"questionnaires/folders/{folderId}/stop", Token);
        }

        /// <summary>
        /// Without parameters this returns every questionnaire as one unpaged list; the overload
        /// below pages and filters by folder.
        /// </summary>
        public IEnumerable<MultiModeQuestionnaireDTO> GetQuestionnaires()
        {
            var result = CommandCenterProxy.ExecuteGetRequest("questionnaires/", Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeQuestionnaireDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeQuestionnaireDTO>>(result);
        }

        /// <summary>
        /// The paging, sorting and searching values in tableParams go to ExecuteDataTableRequest;
        /// this method only fixes the folder filter in the query string.
        /// </summary>
        public DataTableResultDTO<MultiModeQuestionnaireDTO> GetQuestionnaires(DataTableParamsDTO tableParams, int folderId)
        {
            var result = CommandCenterProxy.ExecuteDataTableRequest<MultiModeQuestionnaireDTO>($"questionnaires/?folderId={folderId}", Token, tableParams);
            foreach (MultiModeQuestionnaireDTO item in result.Data)
            {
                // Unlike folders, each questionnaire is checked against the questionnaire object
                // type alone, one security lookup per row on the current page.
                item.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(item.Id, ObjectType.QUESTIONNAIRE);
            }

            return result;
        }

        public IEnumerable<MultiModeQuestionnaireListIemDTO> GetQuestionnaireList()
        {
            var result = CommandCenterProxy.ExecuteGetRequest("questionnairelist/", Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeQuestionnaireListIemDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeQuestionnaireListIemDTO>>(result);
        }

        /// <summary>
        /// An empty reply gives a default MultiModeQuestionnaireDTO rather than null, so a missing
        /// questionnaire shows up as default field values such as Id 0.
        /// </summary>
        public MultiModeQuestionnaireDTO GetQuestionnaire(int questionnaireId)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}", Token);
            return string.IsNullOrEmpty(result) ? new MultiModeQuestionnaireDTO() : JsonConvert.DeserializeObject<MultiModeQuestionnaireDTO>(result);
        }

        /// <summary>
        /// Starting and stopping a questionnaire go through the webspaces route with the
        /// questionnaire id, not through the questionnaires route used by the folder methods.
        /// </summary>
        public void StartQuestionnaire(int questionnaireId)
        {
            CommandCenterProxy.ExecutePutRequest($"webspaces/{questionnaireId}/start", Token);
        }

        public void StopQuestionnaire(int questionnaireId)
        {
            CommandCenterProxy.ExecutePutRequest($"webspaces/{questionnaireId}/stop", Token);
        }

        #region Variables
        /// <summary>
        /// Every filter goes into the query string through interpolation, so bools appear as True
        /// or False; openEndQuestionType is cast to int and sent as a number, while
        /// questionSelectorType is sent as its enum name.
        /// </summary>
        public IEnumerable<MultiModeVariableDTO> GetVariables(int questionnaireId, string language, bool includeSystemVariables = false, OpenEndQuestionIncludeType openEndQuestionType = OpenEndQuestionIncludeType.No, QuestionSelectorType questionSelectorType = QuestionSelectorType.All, bool onlyQuestions = false, bool onlySystemVariables = false, int excludePiiFromProjectId = 0, bool piiPermissionFiltersOutResults = false, DtsTypes dtsType = DtsTypes.None)
        {
            // The excludePiiFromProjectId argument is sent under the query key
            // optionsFromProjectId; a value of 0 is sent as is.
            var route = $"questionnaires/{questionnaireId}/questions?includeSystemVariables={includeSystemVariables}&openEndQuestionType={((int)openEndQuestionType)}&language={language}&questionSelectorType={questionSelectorType}&onlyQuestions={onlyQuestions}&onlySystemVariables={onlySystemVariables}&optionsFromProjectId={excludePiiFromProjectId}&piiPermissionFiltersOutResults={piiPermissionFiltersOutResults}";

            // The dtsType key is left out entirely for DtsTypes.None, so the server sees the
            // parameter only when a real type is chosen.
            if (dtsType != DtsTypes.None)
                AddDtsTypeToRoute(dtsType, ref route);

            var result = CommandCenterProxy.ExecuteGetRequest(route, Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeVariableDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeVariableDTO>>(result);
        }

        /// <summary>
        /// Same filter set as GetVariables against the questionnames route, but with no language.
        /// Here openEndQuestionType is interpolated directly and so goes out as its enum name
        /// rather than its number.
        /// </summary>
        public IEnumerable<MultiModeVariableDTO> GetVariableNames(int questionnaireId, bool includeSystemVariables = false, OpenEndQuestionIncludeType openEndQuestionType = OpenEndQuestionIncludeType.No, QuestionSelectorType questionSelectorType = QuestionSelectorType.All, bool onlyQuestions = false, bool onlySystemVariables = false, int excludePiiFromProjectId = 0, bool piiPermissionFiltersOutResults = false, DtsTypes dtsType = DtsTypes.None)
        {
            var route = $"questionnaires/{questionnaireId}/questionnames?includeSystemVariables={includeSystemVariables}&optionsFromProjectId={excludePiiFromProjectId}&piiPermissionFiltersOutResults={piiPermissionFiltersOutResults}&openEndQuestionType={openEndQuestionType}&questionSelectorType={questionSelectorType}&onlyQuestions={onlyQuestions}&onlySystemVariables={onlySystemVariables}";

            if (dtsType != DtsTypes.None)
                AddDtsTypeToRoute(dtsType, ref route);

            var result = CommandCenterProxy.ExecuteGetRequest(route, Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeVariableDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeVariableDTO>>(result);
        }

        /// <summary>
        /// Appends the enum name as one more query pair; because the route already holds a query
        /// string, the pair starts with an ampersand, and the ref parameter lets the caller's route
        /// variable receive the longer string.
        /// </summary>
        private void AddDtsTypeToRoute(DtsTypes dtsType, ref string route)
        {
            var routeAddition = $"&dtsType={dtsType}";
            route += routeAddition;
        }

        public IEnumerable<MultiModeVariableDTO> GetInterruptionCodes(int questionnaireId)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/interruptioncodes", Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeVariableDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeVariableDTO>>(result);
        }

        /// <summary>
        /// Looks up one question by name and language through query parameters rather than a path
        /// segment, and gives an empty DTO when nothing comes back.
        /// </summary>
        public MultiModeVariableDTO GetVariable(int questionnaireId, string variableName, string language)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/questions/question?questionName={variableName}&language={language}", Token);
            return string.IsNullOrEmpty(result) ? new MultiModeVariableDTO() : JsonConvert.DeserializeObject<MultiModeVariableDTO>(result);
        }

        /// <summary>
        /// An empty language, the default, still adds the language key to the query string, just
        /// with no value.
        /// </summary>
        public IEnumerable<MultiModeChoiceDTO> GetVariableChoices(int questionnaireId, string variableName, string language = "")
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/questions/choices?questionName={variableName}&language={language}", Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeChoiceDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeChoiceDTO>>(result);
        }

        /// <summary>
        /// Uses the same choices route as GetVariableChoices but filters by choiceCode instead of
        /// language, and deserializes one choice instead of a list.
        /// </summary>
        public MultiModeChoiceDTO GetVariableChoice(int questionnaireId, string variableName, string choiceCode)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/questions/choices?questionName={variableName}&choiceCode={choiceCode}", Token);
            return string.IsNullOrEmpty(result) ? new MultiModeChoiceDTO() : JsonConvert.DeserializeObject<MultiModeChoiceDTO>(result);
        }

        /// <summary>
        /// Returns the choice object that the proxy's POST call hands back after sending choiceDto;
        /// question and choice code travel in the query string.
        /// </summary>
        public MultiModeChoiceDTO AddVariableChoice(int questionnaireId, string variableName, string choiceCode, MultiModeChoiceDTO choiceDto)
        {
            return CommandCenterProxy.ExecutePostRequest<MultiModeChoiceDTO>($"questionnaires/{questionnaireId}/questions//choices?questionName={variableName}&choiceCode={choiceCode}", Token, choiceDto);
        }

        /// <summary>
        /// Deletes through the singular choice route, while reads and adds use choices.
        /// </summary>
        public void DeleteVariableChoice(int questionnaireId, string variableName, string choiceCode)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"questionnaires/{questionnaireId}/questions/choice?questionName={variableName}&choiceCode={choiceCode}", Token);
        }

        /// <summary>
        /// The question is identified by query parameters, and the whole variable DTO goes as the
        /// PUT body for the given language.
        /// </summary>
        public void UpdateVariable(int questionnaireId, string variableName, string language, MultiModeVariableDTO variable)
        {
            CommandCenterProxy.ExecutePutRequest($"questionnaires/{questionnaireId}/questions/?questionName={variableName}&language={language}", Token, variable);
        }
        #endregion

        #region Screens
        public IEnumerable<MultiModeScreenDTO> GetScreens(int questionnaireId)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/screens", Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeScreenDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeScreenDTO>>(result);
        }

        /// <summary>
        /// Screen text is per language, so the same screenId can return different content for each
        /// language value.
        /// </summary>
        public MultiModeScreenDTO GetScreen(int questionnaireId, int screenId, string language)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/screens/{screenId}?language={language}", Token);
            return string.IsNullOrEmpty(result) ? new MultiModeScreenDTO() : JsonConvert.DeserializeObject<MultiModeScreenDTO>(result);
        }

        public void UpdateScreen(int questionnaireId, int screenId, string language, MultiModeScreenDTO screen)
        {
            CommandCenterProxy.ExecutePutRequest($"questionnaires/{questionnaireId}/screens/{screenId}?language={language}", Token, screen);
        }
        #endregion

        #region Messages
        public IEnumerable<MultiModeMessageDTO> GetMessages(int questionnaireId, string language)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/messages?language={language}", Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<MultiModeMessageDTO>() : JsonConvert.DeserializeObject<IEnumerable<MultiModeMessageDTO>>(result);
        }

        /// <summary>
        /// The whole message collection for one language is sent in a single PUT.
        /// </summary>
        public void UpdateMessages(int questionnaireId, string language, IEnumerable<MultiModeMessageDTO> messages)
        {
            CommandCenterProxy.ExecutePutRequest($"questionnaires/{questionnaireId}/messages?language={language}", Token, messages);
        }
        #endregion

        #region Changes
        /// <summary>
        /// A null status becomes an empty string in the interpolation, so the route ends with
        /// status= and no value; for example questionnaireId 5 with no status gives
        /// questionnaires/5/changes?status=.
        /// </summary>
        public DataTableResultDTO GetChanges(DataTableParamsDTO tableParams, int questionnaireId, QuestionnaireChangeStatusType? status = null)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<MultiModeQuestionnaireChangeDTO>($"questionnaires/{questionnaireId}/changes?status={status}", Token, tableParams);
        }

        public MultiModeQuestionnaireChangeDTO GetChange(int questionnaireId, int changeId)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"questionnaires/{questionnaireId}/changes/{changeId}", Token);
            return string.IsNullOrEmpty(result) ? new MultiModeQuestionnaireChangeDTO() : JsonConvert.DeserializeObject<MultiModeQuestionnaireChangeDTO>(result);

        }

        /// <summary>
        /// Commit, discard and undiscard all POST the id array as the body to their own sub-route
        /// and ignore the proxy's returned value.
        /// </summary>
        public void CommitChanges(int questionnaireId, int[] changeIds)
        {
            CommandCenterProxy.ExecutePostRequest<int[]>($"questionnaires/{questionnaireId}/changes/commit", Token, changeIds);
        }

        public void DiscardChange(int questionnaireId, int[] changeIds)
        {
            CommandCenterProxy.ExecutePostRequest<int[]>($"questionnaires/{questionnaireId}/changes/discard", Token, changeIds);
        }

        public void UndiscardChange(int questionnaireId, int[] changeIds)
        {
            CommandCenterProxy.ExecutePostRequest<int[]>($"questionnaires/{questionnaireId}/changes/undiscard", Token, changeIds);
        }
        #endregion
    }
}
