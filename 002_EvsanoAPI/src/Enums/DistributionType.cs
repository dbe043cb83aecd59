/*
 * Byte-backed distribution kinds numbered 0 to 14 without gaps; Email is zero, so it is the
 * default value.
 */
namespace Evsano.API.Enums
{
    public enum DistributionType : byte
    {
        Email = 0,
        EmailReminder = 1,
        PopUp = 2,
        Facebook = 3,
        Twitter = 4,
        SMS = 5,
        Weblink = 6,
        CopyChildCreated = 7,
        Distribution = 8,
        Reminder = 9,
        Respondent = 10,
        SocialMedia = 11,
        TaskInvitation = 12,
        TriggerSchedule = 13,
        Variant = 14,
    }
}
