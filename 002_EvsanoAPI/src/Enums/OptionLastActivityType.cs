/*
 * Activity period choices stored as a byte, numbered 0 to 6 in declaration order.
 */
namespace Evsano.API.Enums
{
    public enum OptionLastActivityType : byte
    {
        Today = 0,
        CurrentMonth = 1,
        Custom = 2,
        Always = 3,
        LastMonth = 4,
        Manual = 5,
        ThisMonth = 6,
    }
}
