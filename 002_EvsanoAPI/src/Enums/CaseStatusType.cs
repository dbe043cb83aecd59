/*
 * Case status filter; Inactive is zero, while All is 2.
 */
namespace Evsano.API.Enums
{
    public enum CaseStatusType
    {
        All = 2,
        Active = 1,
        Inactive = 0,
        ToBeDeleted = 3,
    }
}
