/*
 * Declares the case server's number (int) and id (uint) as separate read-write properties.
 */
namespace DirectoryServer.ProjectManagement.Module
{
    public interface IAutoDialModule
    {
        int CaseServerNo { get; set; }

        uint CaseServerId { get; set; }
    }

}
