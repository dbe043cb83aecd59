/*
 * Directory item exposing read-write CaseServerNo, CaseServerID, InterviewerGroup and
 * PhoneNoFieldName values.
 */
namespace DirectoryServer
{
    public interface IVxCaseServer : IDirectoryItem
    {
        uint CaseServerNo { get; set; }
        uint CaseServerID { get; set; }
        uint InterviewerGroup { get; set; }
        string PhoneNoFieldName { get; set; }
    }
}
