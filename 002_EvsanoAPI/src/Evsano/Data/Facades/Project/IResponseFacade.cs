/*
 * Declares respondent and response operations for the project set through the inherited ProjectId.
 * It covers browsing, details, history, logs, notes and strata, and editing respondents, responses
 * and notes. It handles activating, deactivating, assigning, pre-assigning, deleting, anonymizing,
 * unflagging and DNC actions, alone or by CaseFilterDTO. It also supports find-and-replace,
 * sorting and case listing, open-end coding and recoding, time zone recomputation and project data
 * reset. Respondent ids are an int in some members and a string in others, so callers must match
 * each signature.
 */
using System.Collections;
using System.Collections.Generic;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.Project
{
    public interface IResponseFacade : IProjectDataContextFacade
    {
        void ActivateRespondents(BrowseActivateParamsDTO browseActivateParams);
        void AddResponseMention(int respondentId, ResponseDTO response);
        /// <summary>
        /// Filter-based bulk actions take a CaseFilterDTO. The single-respondent actions take an
        /// int id.
        /// </summary>
        void AnonymizeFilteredRespondents(CaseFilterDTO caseFilter);
        void AnonymizeRespondent(int respondentId);
        void AssignRespondents(BrowseAssignParamsDTO paramsDTO);
        void BringRespondentToServer(int respondentId);
        string CaseListing(BrowseCaseListingParamsDTO paramsDTO);
        void CreateRespondentRow(int respondentId, ResponseRowDTO response);
        void DeactivateRespondents(BrowseDeactivateParamsDTO browseDeactivateParams);
        void DeleteFilteredRespondents(CaseFilterDTO caseFilter);
        void DeleteRespondent(int respondentId);
        void DNCRespondent(int respondentId);
        /// <summary>
        /// Takes the respondent id as a string and returns a bool. The plural form below runs the
        /// same parameters across respondents.
        /// </summary>
        bool FindAndReplaceRespondent(string respondentId, BrowseFindReplaceParamsDTO paramsDTO);
        bool FindAndReplaceRespondents(BrowseFindReplaceParamsDTO paramsDTO);
        /// <summary>
        /// Paged read with the same find-and-replace parameters as the two methods above.
        /// </summary>
        DataTableResultDTO GetFindAndReplaceRespondents(DataTableParamsDTO tableParams, BrowseFindReplaceParamsDTO paramsDTO);
        /// <summary>
        /// Returns an int count for one question under the given open-end parameters.
        /// </summary>
        int GetNotRecodeCount(string questionName, OpenEndParamsDTO paramsDTO);
        DataTableResultDTO GetOpenEndCodingAnswers(string questionName, DataTableParamsDTO tableParams, OpenEndParamsDTO paramsDTO);
        string ExportOpenEnds(string questionName, OpenEndParamsDTO paramsDTO);
        /// <summary>
        /// Returns an untyped Hashtable. language defaults to 0 when omitted.
        /// </summary>
        Hashtable GetOpenEndCodingKeywords(string questionName, bool notRecoded, int language = 0);
        /// <summary>
        /// Takes a string id and returns a RespondentDTO, while GetRespondent at the end takes a
        /// string and returns a BrowseRespondentDTO.
        /// </summary>
        RespondentDTO GetRespondentDetails(string respondentId);
        DataTableResultDTO GetRespondentHistory(DataTableParamsDTO tableParams, string respondentId);
        DataTableResultDTO GetRespondentLogs(DataTableParamsDTO tableParams, string respondentId);
        DataTableResultDTO GetRespondentNotes(DataTableParamsDTO tableParams, string respondentId);
        /// <summary>
        /// mergeMentions defaults to false and questions to an empty string when omitted. This is
        /// the only typed DataTableResultDTO in this interface.
        /// </summary>
        DataTableResultDTO<ResponseDTO> GetRespondentResponses(DataTableParamsDTO tableParams, string respondentId, bool mergeMentions = false, string questions = "");
        DataTableResultDTO GetRespondents(DataTableParamsDTO tableParams, BrowseParamsDTO paramsDTO);
        IEnumerable<StratasDTO> GetRespondentStratas(string respondentId);
        void ImportOpenEndCoding(string questionName, OpenEndImportParams paramsDTO);
        void PreAssignRespondents(BrowsePreAssignParamsDTO paramsDTO);
        /// <summary>
        /// The question name comes after the DTO here, while the other open-end members take it
        /// first.
        /// </summary>
        void Recode(OpenEndRecodeDTO openEndRecode, string questionName);
        void RecomputeTimeZones();
        void ResetLocation(int respondentId);
        /// <summary>
        /// Takes no arguments, so its scope is the current ProjectId.
        /// </summary>
        void ResetProjectData();
        void ResetRespondent(int respondentId);
        string SortSamples(BrowseSortSampleParamsDTO paramsDTO);
        void UnflagRespondents(CaseFilterDTO caseFilter);
        /// <summary>
        /// Identifies the coding target by question name, a long matrix value and an int respondent
        /// id.
        /// </summary>
        void UpdateOpenEndCoding(string questionName, long matrix, int respondentId, OpenEndCodingDTO openEndCoding);
        void UpdateRespondent(int respondentId, BrowseRespondentDTO respondent);
        /// <summary>
        /// Takes the respondent id as a string, while UpdateRespondent and the other update members
        /// take an int.
        /// </summary>
        void UpdateRespondentDetails(string respondentId, RespondentDTO paramsDTO);
        void UpdateRespondentNote(int respondentId, NoteDTO note);
        void UpdateRespondentResponse(int respondentId, ResponseDTO response);
        void UploadRespondentsToA4S(BrowseUploadToA4SParamsDTO paramsDTO);
        void ValidateDNCSamples();
        BrowseRespondentDTO GetRespondent(string respondentId);
    }
}
