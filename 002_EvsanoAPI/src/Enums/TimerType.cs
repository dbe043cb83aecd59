/*
 * Timer direction in a byte: CountUp is 0 and the default, CountDown is 1.
 */
namespace Evsano.API.Enums
{
    public enum TimerType : byte
    {
        CountUp = 0,
        CountDown = 1
    }
}
