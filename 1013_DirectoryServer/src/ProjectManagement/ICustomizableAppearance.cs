/*
 * Lets a type expose its AppearanceSettings through one read-only property.
 */
namespace DirectoryServer.ProjectManagement
{
    public interface ICustomizableAppearance
    {
        AppearanceSettings AppearanceSettings { get; }
    }
}
