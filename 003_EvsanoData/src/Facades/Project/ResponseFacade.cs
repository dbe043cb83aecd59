/*
 * Reads and changes a project's respondents, their responses, notes, history, change logs and
 * open-end coding by building REST paths under projects/{ProjectId} and sending them with the
 * inherited Token through CommandCenterProxy. Each method makes exactly one proxy call and keeps
 * no state of its own. Reads come back in one of three ways: as data-table pages, as JSON
 * deserialized here (with null for an empty body), or as a value the proxy returns directly.
 * Writes are PUT, POST or DELETE calls whose results are not returned, except where the method
 * returns a string, bool or int from the proxy.
 */
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;
using Evsano.Model;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

namespace Evsano.Data.Facades.Project
{
    public class ResponseFacade : ProjectDataContextFacade, IResponseFacade
    {
        /// <summary>
        /// The context goes to the base facade, and the ProjectId and Token used in every path and
        /// call below are inherited from it.
        /// </summary>
        public ResponseFacade(MultiModeContext context) : base(context) { }

        /// <summary>
        /// The respondentId is a string here and in the other read methods, but an int in most
        /// write methods. The bool is interpolated with C# formatting, so mergeMentions false
        /// yields "?mergementions=False". The questions value, empty by default, goes to the proxy
        /// as a separate argument rather than into the path.
        /// </summary>
        public DataTableResultDTO<ResponseDTO> GetRespondentResponses(DataTableParamsDTO tableParams, string respondentId, bool mergeMentions = false, string questions = "")
        {
            // This is the only method that returns the generic DataTableResultDTO<ResponseDTO>.
            // The other data-table reads return the non-generic type.
            return CommandCenterProxy.ExecuteDataTableRequest<ResponseDTO>($"projects/{ProjectId}/respondents/{respondentId}/responses/?mergementions={mergeMentions}", Token, tableParams, questions);
        }

        public void UpdateRespondentResponse(int respondentId, ResponseDTO response)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/responses/", Token, response);
        }

        public void AddResponseMention(int respondentId, ResponseDTO response)
        {
            // This POSTs to the "mention" sub-path of the same responses resource that
            // UpdateRespondentResponse PUTs to.
            CommandCenterProxy.ExecutePostRequest<ResponseDTO>($"projects/{ProjectId}/respondents/{respondentId}/responses/mention", Token, response);
        }

        public void CreateRespondentRow(int respondentId, ResponseRowDTO response)
        {
            CommandCenterProxy.ExecutePostRequest<ResponseRowDTO>($"projects/{ProjectId}/respondents/{respondentId}/responses/row", Token, response);
        }

        public DataTableResultDTO GetRespondentHistory(DataTableParamsDTO tableParams, string respondentId)
        {
            // HistoricDTO is the row type the proxy is asked for, but the caller receives the
            // non-generic DataTableResultDTO.
            return CommandCenterProxy.ExecuteDataTableRequest<HistoricDTO>($"projects/{ProjectId}/respondents/{respondentId}/history/", Token, tableParams);
        }

        public RespondentDTO GetRespondentDetails(string respondentId)
        {
            string serverResponded = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/respondents/{respondentId}/details/", Token);
            // A null or empty body becomes null instead of reaching Json.NET. A non-empty body
            // that is not valid JSON still throws from DeserializeObject.
            if (string.IsNullOrEmpty(serverResponded)) { return null; }
            return JsonConvert.DeserializeObject<RespondentDTO>(serverResponded);

        }

        public DataTableResultDTO GetRespondentNotes(DataTableParamsDTO tableParams, string respondentId)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<NoteDTO>($"projects/{ProjectId}/respondents/{respondentId}/notes/", Token, tableParams);
        }

        public void UpdateRespondentNote(int respondentId, NoteDTO note)
        {
            // The note's Question becomes the last path segment, so a null note throws before any
            // request is sent.
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/notes/{note.Question}", Token, note);
        }

        public DataTableResultDTO GetRespondentLogs(DataTableParamsDTO tableParams, string respondentId)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<RespondentModifLogDTO>($"projects/{ProjectId}/respondents/{respondentId}/modifications/", Token, tableParams);
        }

        public IEnumerable<StratasDTO> GetRespondentStratas(string respondentId)
        {
            string serverResponded = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/respondents/{respondentId}/stratas/", Token);
            // The empty-body rule matches GetRespondentDetails: callers get null, not an empty
            // sequence, when the server returns nothing.
            if (string.IsNullOrEmpty(serverResponded)) { return null; }
            return JsonConvert.DeserializeObject<IEnumerable<StratasDTO>>(serverResponded);
        }

        public DataTableResultDTO GetOpenEndCodingAnswers(string questionName, DataTableParamsDTO tableParams, OpenEndParamsDTO paramsDTO)
        {
            // Unlike the respondent reads, this passes the filter object and a trailing true flag
            // to the proxy, the same shape GetRespondents uses.
            return CommandCenterProxy.ExecuteDataTableRequest<OpenEndCodingDTO>($"projects/{ProjectId}/openends/{questionName}/datatable", Token, tableParams, paramsDTO, true);
        }

        public string ExportOpenEnds(string questionName, OpenEndParamsDTO paramsDTO)
        {
            // The export is sent as a PUT, and the proxy's typed result comes back to the caller
            // as a string.
            return CommandCenterProxy.ExecutePutRequest<OpenEndParamsDTO, string>($"projects/{ProjectId}/openends/{questionName}/export", Token, paramsDTO, true);
        }

        public void UpdateOpenEndCoding(string questionName, long matrix, int respondentId, OpenEndCodingDTO openEndCoding)
        {
            // The matrix is a long, so it can carry values beyond int range into the currentMatrix
            // segment.
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/openends/{questionName}/currentMatrix/{matrix}/respondents/{respondentId}", Token, openEndCoding);
        }

        public Hashtable GetOpenEndCodingKeywords(string questionName, bool notRecoded, int language = 0)
        {
            // Both query values use default formatting. For example, notRecoded true with language
            // 0 produces "?notRecoded=True&language=0".
            string serverResponded = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/openends/{questionName}/keywordfilter?notRecoded={notRecoded}&language={language}", Token);
            if (string.IsNullOrEmpty(serverResponded)) { return null; }
            // Json.NET fills an untyped Hashtable, so nested objects or arrays in the body arrive
            // as JToken values, not as typed DTOs.
            return JsonConvert.DeserializeObject<Hashtable>(serverResponded);
        }

        public void Recode(OpenEndRecodeDTO openEndRecode, string questionName)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/openEnds/{questionName}/recode", Token, openEndRecode);
        }

        public int GetNotRecodeCount(string questionName, OpenEndParamsDTO paramsDTO)
        {
            // The filter is POSTed, and the proxy converts the response into the int that is
            // returned.
            return CommandCenterProxy.ExecutePostRequest<OpenEndParamsDTO, int>($"projects/{ProjectId}/openends/{questionName}/notrecoded/count", Token, paramsDTO);
        }


        public void ImportOpenEndCoding(string questionName, OpenEndImportParams paramsDTO)
        {
            CommandCenterProxy.ExecutePostRequest<OpenEndImportParams>($"projects/{ProjectId}/openends/{questionName}/import", Token, paramsDTO);
        }

        public DataTableResultDTO GetRespondents(DataTableParamsDTO tableParams, BrowseParamsDTO paramsDTO)
        {
            // This is the main paged respondent listing. The BrowseParamsDTO filter and the true
            // flag travel alongside the table paging parameters.
            return CommandCenterProxy.ExecuteDataTableRequest<BrowseRespondentDTO>($"projects/{ProjectId}/respondents/datatable", Token, tableParams, paramsDTO, true);
        }

        public void UpdateRespondent(int respondentId, BrowseRespondentDTO respondent)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/", Token, respondent);
        }

        public void ActivateRespondents(BrowseActivateParamsDTO browseActivateParams)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/activate", Token, browseActivateParams);
        }

        public void DeactivateRespondents(BrowseDeactivateParamsDTO browseDeactivateParams)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/deactivate", Token, browseDeactivateParams);
        }

        public void DeleteFilteredRespondents(CaseFilterDTO caseFilter)
        {
            // This is a DELETE that carries a CaseFilterDTO body. Which respondents are removed
            // depends on that filter, not on any id in the path.
            CommandCenterProxy.ExecuteDeleteRequest($"projects/{ProjectId}/respondents/deleteall", Token, caseFilter);
        }

        public void UnflagRespondents(CaseFilterDTO caseFilter)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/unflag", Token, caseFilter);
        }

        public void AssignRespondents(BrowseAssignParamsDTO paramsDTO)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/assign", Token, paramsDTO);
        }

        public void PreAssignRespondents(BrowsePreAssignParamsDTO paramsDTO)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/preassign", Token, paramsDTO);
        }

        public void UploadRespondentsToA4S(BrowseUploadToA4SParamsDTO paramsDTO)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/uploadtoa4s", Token, paramsDTO);
        }

        public void DeleteRespondent(int respondentId)
        {
            // The single-respondent delete has no body. Only the id in the path selects the
            // target.
            CommandCenterProxy.ExecuteDeleteRequest($"projects/{ProjectId}/respondents/{respondentId}", Token);
        }

        public void ResetRespondent(int respondentId)
        {
            // This and the following per-respondent actions are body-less PUTs whose whole meaning
            // is the final path segment.
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/reset", Token);
        }

        public void DNCRespondent(int respondentId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/dnc", Token);
        }

        public void ResetLocation(int respondentId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/reset/location", Token);
        }

        public void BringRespondentToServer(int respondentId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/bringbacktoserver", Token);
        }

        public DataTableResultDTO GetFindAndReplaceRespondents(DataTableParamsDTO tableParams, BrowseFindReplaceParamsDTO paramsDTO)
        {
            // This reads matching rows from the same findreplace path that
            // FindAndReplaceRespondents PUTs to.
            return CommandCenterProxy.ExecuteDataTableRequest<BrowseFindAndReplaceDTO>($"projects/{ProjectId}/respondents/findreplace", Token, tableParams, paramsDTO);
        }

        public bool FindAndReplaceRespondents(BrowseFindReplaceParamsDTO paramsDTO)
        {
            // The bool comes from the proxy's typed PUT result. The per-respondent overload below
            // sends the same parameters, scoped by id.
            return CommandCenterProxy.ExecutePutRequest<BrowseFindReplaceParamsDTO, bool>($"projects/{ProjectId}/respondents/findreplace", Token, paramsDTO);
        }

        public bool FindAndReplaceRespondent(string respondentId, BrowseFindReplaceParamsDTO paramsDTO)
        {
            return CommandCenterProxy.ExecutePutRequest<BrowseFindReplaceParamsDTO, bool>($"projects/{ProjectId}/respondents/{respondentId}/findreplace", Token, paramsDTO);
        }

        public void ValidateDNCSamples()
        {
            // The GET's returned body is discarded, so only the server-side effect of the call
            // matters to callers.
            CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/respondents/validatewithdnc", Token);
        }

        public void RecomputeTimeZones()
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/recomputetimezones", Token);
        }

        public void ResetProjectData()
        {
            // No filter or id is sent, so the request applies at the level of the whole project's
            // respondents path.
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/resetdata", Token);
        }

        public string SortSamples(BrowseSortSampleParamsDTO paramsDTO)
        {
            // The server's reply to the sort is returned as a raw string without deserialization.
            return CommandCenterProxy.ExecutePutRequest<BrowseSortSampleParamsDTO, string>($"projects/{ProjectId}/respondents/sortsample", Token, paramsDTO);
        }

        public void UpdateRespondentDetails(string respondentId, RespondentDTO paramsDTO)
        {
            // This writes back to the same details path that GetRespondentDetails reads.
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/details/", Token, paramsDTO);
        }

        public string CaseListing(BrowseCaseListingParamsDTO paramsDTO)
        {
            // Case listing uses POST, unlike most of the browse actions, and returns the proxy's
            // string result.
            return CommandCenterProxy.ExecutePostRequest<BrowseCaseListingParamsDTO, string>($"projects/{ProjectId}/respondents/caselisting/", Token, paramsDTO);
        }

        public void AnonymizeRespondent(int respondentId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/{respondentId}/anonymize", Token);
        }

        public void AnonymizeFilteredRespondents(CaseFilterDTO caseFilter)
        {
            // This is the filter-based counterpart of AnonymizeRespondent and mirrors the
            // anonymizeall/deleteall pattern of DeleteFilteredRespondents.
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/respondents/anonymizeall", Token, caseFilter);
        }

        public BrowseRespondentDTO GetRespondent(string respondentId)
        {
            string serverResponded = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/respondents/{respondentId}/", Token);
            // This reads the same path that UpdateRespondent PUTs to, and returns null when the
            // body is null or empty.
            if (string.IsNullOrEmpty(serverResponded)) { return null; }
            return JsonConvert.DeserializeObject<BrowseRespondentDTO>(serverResponded);
        }
    }
}
