/*
 * Byte-backed pop-up display styles from 0 to 3, with Dialog as zero.
 */
namespace Evsano.API.Enums
{
    public enum DistributionPopUpType : byte
    {
        Dialog               = 0,
        NotificationBarTop   = 1,
        NotificationBarBottom= 2,
        Link                 = 3
    }
}
