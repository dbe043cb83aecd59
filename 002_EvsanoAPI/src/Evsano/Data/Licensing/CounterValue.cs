/*
 * Holds an integer counter value plus an unlimited flag, with constructors setting either, both or
 * neither.
 */
namespace Evsano.Data.Licensing
{
    public class CounterValue
    {
        public int Value { get; set; }
        public bool IsUnlimited { get; set; }
        
        public CounterValue()
        {
            Value = 0;
            IsUnlimited = false;
        }

        public CounterValue(int value)
        {
            // IsUnlimited keeps its default of false.
            Value = value;
        }

        public CounterValue(bool isUnlimited)
        {
            // Value keeps its default of 0.
            IsUnlimited = isUnlimited;
        }

        public CounterValue(int value, bool isUnlimited)
        {
            Value = value;
            IsUnlimited = isUnlimited;
        }
    }
} 
