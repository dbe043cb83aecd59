/*
 * Int-backed e-mail kinds from 1 to 9 with 3 skipped; zero has no member.
 */
namespace Evsano.API.Enums
{
    public enum EmailType
    {
        Invitation = 1,
        Reminder   = 2,
        Notification= 4,
        Survey     = 5,
        Email = 6,
        SurveyNotification = 7,
        AdminNotification = 8,
        SupportMessage = 9,
    }
}
