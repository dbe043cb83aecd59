/*
 * Whether a quota action applies to selected rows (0) or to all rows.
 */
namespace Evsano.API.Enums
{
    public enum QuotaApplyStatus
    {
        SelectedRows = 0,
        AllRows = 1
    }
}
