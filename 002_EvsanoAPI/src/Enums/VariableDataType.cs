/*
 * Data types of a variable in a byte, numbered 0 to 11. Numeric (1), Number (6) and Decimal (7)
 * are distinct values.
 */
namespace Evsano.API.Enums
{
    public enum VariableDataType : byte
    {
        Text = 0,
        Numeric = 1,
        Image = 2,
        Date = 3,
        File = 4,
        Base64 = 5,
        Number = 6,
        Decimal = 7,
        None = 8,
        ChoiceList = 9,
        Token = 10,
        Binary = 11
    }
}
