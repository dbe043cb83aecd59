/*
 * Enumerations naming applications, features, case locations, agent sort orders and container
 * types.
 */
namespace Torrira.Data
{

    public enum Applications
    {
        CAPI
    }


    public enum Features
    {
        CaseGrid
    }

    public enum CaseLocations
    {
        CAPIClient,
        Server
    }

    public enum AgentsOrderBy
    {
        K_IdASC,
        UserNameASC,
        UserNameDESC
    }

    public enum ContainerTypes
    {
        Portals,
        Reports2
    }
}
