/*
 * Shared sentinel numbers: functions pass MISSING_VALUE through as an absent result, and
 * INITIAL_VALUE seeds the running minimum of CMN.
 */
namespace MISAREN.ExpressionParser
{
    public class Constants
    {
        public const double MISSING_VALUE = -9.999999E+6;
        public const double INITIAL_VALUE = 9.999998E+6;
    }
}
