/*
 * Feature identifiers with explicit integer values, so each member's number stays fixed.
 */
namespace Torrira.InformationCenter.Security
{
    public enum Features
    {
        USE_VIC_AS_ADMIN = 0,
        USE_VIC_AS_PUBLISHER = 1,
        USE_REPORTING = 2,
        ViewApplication = 3,
        ImportUser = 4,
        AddPortal = 5,
    }
}
