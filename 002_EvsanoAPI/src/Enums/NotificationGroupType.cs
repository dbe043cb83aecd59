/*
 * Notification groups: Licence (0) and Acuity (1).
 */
namespace Evsano.API.Enums
{
    public enum NotificationGroupType
    {
        Licence = 0,
        Acuity = 1,
    }
}
