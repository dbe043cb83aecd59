/*
 * Quota arithmetic actions numbered 0 to 7; Addition and Add are distinct numbers.
 */
namespace Evsano.API.Enums
{
    public enum QuotaActionStatus
    {
        Equal = 0,
        Addition = 1,
        Subtract = 2,
        Multiplication = 3,
        Divide = 4,
        Add = 5,
        Delete = 6,
        Multiply = 7,
    }
}
