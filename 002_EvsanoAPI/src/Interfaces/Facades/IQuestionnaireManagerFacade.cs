/*
 * Declares questionnaire management: authentication; creating, renaming, deleting, locking and
 * unlocking questionnaires; uploading and downloading content and include files as Streams;
 * managing folders; and paging include files and associated projects through DataTableParamsDTO.
 */
using Evsano.API.DTO;
using System.IO;

namespace Evsano.API.Interfaces.Facades
{
    public interface IQuestionnaireManagerFacade
    {
        bool Authenticate(string username, string password, string context);

        int CreateQuestionnaire(string name, int folderId);

        void RenameQuestionnaire(int id, string name);

        void DeleteQuestionnaire(int id);

        void UpdateQuestionnaire(int id, Stream stream, string filename);

        Stream DownloadQuestionnaire(int questionnaireId);

        void LockQuestionnaire(int questionnaireId);

        void UnlockQuestionnaire(int questionnaireId);

        int CreateQuestionnaireFolder(string name, int parentId);

        DataTableResultDTO GetIncludeFiles(int id, DataTableParamsDTO tableParams);

        void UploadIncludeFile(int id, Stream stream, string filename);

        Stream DownloadIncludeFile(int id, string filename);

        void DeleteIncludeFile(int id, string filename);

        /// <summary>
        /// Folder rename and delete return bool, while the questionnaire counterparts return void.
        /// </summary>
        bool RenameQuestionnaireFolder(int id, string newName);

        bool DeleteQuestionnaireFolder(int id);

        DataTableResultDTO GetAssociatedProjects(int questionnaireId, DataTableParamsDTO tableParams);
    }
}
