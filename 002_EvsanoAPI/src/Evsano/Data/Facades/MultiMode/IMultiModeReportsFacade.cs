using Evsano.API.DTO;
using Evsano.API.Multimedia;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Survey.Reporting;
using System.Collections.Generic;
using ReportDTO = Evsano.API.MultiMode.DTO.ReportDTO;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Multimode reports facade
    /// </summary>
    public interface IMultiModeReportsFacade
    {
        /// <summary>
        /// Creates folder
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parentFolderId"></param>
        void CreateFolder(string name, int parentFolderId);

        /// <summary>
        /// Deletes folder
        /// </summary>
        /// <param name="folderId"></param>
        void DeleteFolder(int folderId);

        /// <summary>
        /// Deletes published item
        /// </summary>
        /// <param name="item"></param>
        void DeletePublishedItem(PublishedItemDTO item);

        /// <summary>
        /// Deletes report
        /// </summary>
        /// <param name="reportId"></param>
        void DeleteReport(int reportId);

        /// <summary>
        /// Gets the folder with the specified id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        ReportFolderDTO GetFolder(int id);

        /// <summary>
        /// Gets folders
        /// </summary>
        /// <returns></returns>
        IEnumerable<ReportFolderDTO> GetFolders();

        /// <summary>
        /// Gets published items
        /// </summary>
        /// <param name="tableParams"></param>
        /// <returns></returns>
        DataTableResultDTO<PublishedItemDTO> GetPublishedItems(DataTableParamsDTO tableParams);

        /// <summary>
        /// Gets the report with the specified questionnaire id
        /// </summary>
        /// <param name="questionnaireId"></param>
        /// <returns></returns>
        ReportDTO GetReport(int questionnaireId);

        /// <summary>
        /// Gets reports
        /// </summary>
        /// <returns></returns>
        IEnumerable<ReportDTO> GetReports();

        /// <summary>
        /// Gets the list of reports
        /// </summary>
        /// <param name="tableParams"></param>
        /// <param name="folderId"></param>
        /// <returns></returns>
        DataTableResultDTO<ReportDTO> GetReports(DataTableParamsDTO tableParams, int folderId);

        /// <summary>
        /// Publishes item
        /// </summary>
        /// <param name="item"></param>
        void PublishItem(PublishedItemDTO item);

        /// <summary>
        /// Updates folder
        /// </summary>
        /// <param name="folderId"></param>
        /// <param name="name"></param>
        /// <param name="parentFolderId"></param>
        void UpdateFolder(int folderId, string name, int parentFolderId);
    }
}
