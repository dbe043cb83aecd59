/*
 * Delivery outcomes for SMS distribution history, fixed to the explicit numeric values 6 through
 * 9.
 */
using System.Web;

namespace Evsano.WebAPI.Models.Definition.Distribution
{
    public enum CreateSmsDistributionHistoryStatus
    {
        Delivered = 6,
        Bounced = 7,
        Dropped = 8,
        Blocked = 9
    }
}
