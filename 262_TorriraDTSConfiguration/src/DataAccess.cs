/*
 * Static entry points that hand out database clients for a project or for the system, and a
 * project's questionnaire, each forwarding to BaseBusinessClass or QuestionnaireManager.
 */
using Torrira.Common.DataAccessLayer;
using Torrira.Data;

namespace Torrira.DTS.Configuration
{
    public class DataAccess
    {
        public DataAccess()
        {
        }

        /// <summary>
        /// Shortcut that passes false for the replication-server flag.
        /// </summary>
        public static VxDbClient GetProjectDbClient(int _projectId)
        {
            return GetProjectDbClient(_projectId, false);
        }

        public static VxDbClient GetProjectDbClient(int _projectId, bool _useReplicationServerIfEnabled)
        {
            return BaseBusinessClass.CreateProjectDbClient(_projectId, _useReplicationServerIfEnabled, true);
        }

        public static VxDbClient GetSystemDbClient()
        {
            return BaseBusinessClass.CreateSystemDbClient();
        }

        public static DBQuestionnaire GetQuestionnaireForProject(int _projectId)
        {
            return QuestionnaireManager.GetQuestionnaireForProject(_projectId);
        }
    }
}
