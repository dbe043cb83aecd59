/*
 * Social network choices in a byte, with two members valued 0 and 1.
 */
namespace Evsano.API.Enums
{
    public enum SocialMediaType: byte
    {
        Facebook = 0,
        Twitter = 1
    }
}
