using System;
using System.Data;

namespace Torrira.Business.DataContracts
{
    /// <summary>
    /// The answer of the reporting web services that other Torrira applications call: the time of the
    /// answer, and the error message when the call failed.
    /// </summary>
    [Serializable]
    public class BaseResponseContract
    {
        public string Error { get; set; }
        public DateTime Timestamp { get; set; }
    }

    /// <summary>The projects and project groups the user sees, as tree rows.</summary>
    [Serializable]
    public class GetUserProjectTreeResponse : BaseResponseContract
    {
        [Serializable]
        public class ProjectTreeData
        {
            public DataTable ProjectTree { get; set; } = CreateProjectTree();
        }

        public ProjectTreeData Data { get; set; } = new ProjectTreeData();

        private static DataTable CreateProjectTree()
        {
            DataTable tree = new DataTable("ProjectTree");
            tree.Columns.Add("NodeId", typeof(string));
            tree.Columns.Add("ParentNodeId", typeof(string));
            tree.Columns.Add("Id", typeof(int));
            tree.Columns.Add("ParentId", typeof(int));
            tree.Columns.Add("Name", typeof(string));
            tree.Columns.Add("Type", typeof(string));
            return tree;
        }
    }

    /// <summary>The report folders and reports the user sees, as tree rows.</summary>
    [Serializable]
    public class GetUserReportTreeResponse : BaseResponseContract
    {
        [Serializable]
        public class ReportTreeData
        {
            public DataTable ReportTree { get; set; } = new DataTable("ReportTree");
        }

        public ReportTreeData Data { get; set; } = new ReportTreeData();
    }
}
