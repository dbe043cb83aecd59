/*
 * Lets a type expose its UserContainer through one read-only property.
 */
namespace DirectoryServer.ProjectManagement.Module
{
    public interface IUserContainer
    {
        UserContainer UserContainer { get; }
    }

}
