/*
 * Required SendEmail properties: To is 0 and Body 1 here, but 1 and 5 in SendEmailProperties.
 */
namespace Evsano.API.Enums.Actions
{
    public enum SendEmailRequiredProperties
    {
        To,
        Body
    }
}
