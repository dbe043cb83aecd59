/*
 * Declares the project modes and the deployment types.
 */
namespace DirectoryServer.ProjectManagement
{
    /// <summary>
    /// Members take the implicit values 0 to 3 in order, so inserting a member shifts every later
    /// value.
    /// </summary>
    public enum ProjectModes
    {
        PROJECT_MODE_CAPI,
        PROJECT_MODE_CATI,
        PROJECT_MODE_CAWI,
        PROJECT_MODE_PRONTO
    }
    /// <summary>
    /// Values are explicit and listed out of order. No member has 9 or 10, and ACD is 99.
    /// </summary>
    public enum projectDeploymentType
    {
        Predictive = 1,
        NonPredictive = 2,
        Preview = 3,
        IVR = 6,
        IVRMMOutbound = 11,
        IVRMMInbound = 12,
        Hybrid = 14,
        ACD = 99,
        ListCleaning = 16,
        Blend = 7,
        Expert = 4,
        Monitoring = 8,
        RemoteAgent = 5,
        RemoteAgentOutbound = 13,
        Manual = 15
    }

}
