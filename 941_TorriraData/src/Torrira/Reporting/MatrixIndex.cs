/*
 * Packs up to four 1-based coordinates, one per level, into a single long. Each level takes one
 * base-10000 digit and level 1 is the most significant: levels (2, 3) pack to 2*10000 + 3 = 20003.
 * LevelCount is the number of entries in levelLengths, so the lengths must be set before values
 * can be stored or read. Position turns the coordinates into a 1-based row-major index inside the
 * grid whose sizes are the level lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Torrira.Reporting
{
    public class MatrixIndex
    {
        const int LevelMaxValue = 10000;
        const int MaxLevelCount = 4;
        const char StringSperator = '-';
        public long Value { get; private set; }
        public int LevelCount { get { return levelLengths.Count; } }


        /// <summary>
        /// Maps each 1-based level to its length, the size of that dimension. Its entry count also
        /// defines LevelCount.
        /// </summary>
        Dictionary<int, int> levelLengths = new Dictionary<int, int>();

        /// <summary>
        /// Without lengths, adds one zero-length level per base-10000 digit. 20003 gives two levels
        /// (20003, then 2, then 0), and a value of 0 gives no levels.
        /// </summary>
        public MatrixIndex( long _value, int[] _levelLengths = null )
        {
            this.Value = _value;
            if ( _levelLengths == null || _levelLengths.Length == 0 )
            {
                int i = 1;
                while ( _value > 0 )
                {
                    levelLengths.Add( i, 0 );
                    i++;
                    _value /= LevelMaxValue;
                }
            }
            else
            {
                this.SetLevelLengths( _levelLengths );
            }
        }

        /// <summary>
        /// A plain number such as "20003" is taken as the packed value. Text such as "2-3" is split
        /// on '-' into level values, and it throws if any part is not an integer. Lengths are set
        /// before the values because SetLevelValue only writes levels up to LevelCount.
        /// </summary>
        public MatrixIndex( string _value, int[] _levelLengths = null )
        {
            long lValue = 0;
            if ( long.TryParse( _value, out lValue ) )
            {
                this.Value = lValue;
                this.SetLevelLengths( _levelLengths );
            }
            else
            {
                int[] levelValues = Array.ConvertAll<string, int>( _value.Split( StringSperator ), input =>
                {
                    int intValue = 0;
                    if ( !int.TryParse( input, out intValue ) )
                    {
                        throw new Exception( "Level values must be integers" );
                    }
                    return intValue;
                } );
                this.SetLevelLengths( _levelLengths );
                this.SetLevelValues( levelValues );
            }
        }

        /// <summary>
        /// Lengths are set first for the same reason. With no lengths, LevelCount is 0 and Value
        /// stays 0.
        /// </summary>
        public MatrixIndex( int[] _levelValues, int[] _levelLengths = null )
        {
            this.SetLevelLengths( _levelLengths );
            this.SetLevelValues( _levelValues );
        }

        private void SetLevelValues( int[] _levelValues )
        {
            for ( int i = 0; i < _levelValues.Length; i++ )
            {
                SetLevelValue( i + 1, _levelValues[i] );
            }
        }

        private void SetLevelLengths( int[] _levelLengths )
        {
            if ( _levelLengths != null && _levelLengths.Length > 0 )
            {
                for ( int i = 0; i < _levelLengths.Length; i++ )
                {
                    levelLengths.Add( i + 1, _levelLengths[i] );
                }
            }
        }
        public int GetLevelLength( int level )
        {
            if ( levelLengths.ContainsKey( level ) )
            {
                return levelLengths[level];
            }
            return 0;
        }

        public int FullLength
        {
            get
            {
                if ( levelLengths.Count < LevelCount )
                {
                    throw new Exception( "All level lengths must be known to calculate current Full Length. You must call SetLevelLength on each level to feed them." );
                }

                int fullLength = 1;
                foreach ( int levelLength in levelLengths.Values )
                {
                    fullLength *= levelLength;
                }
                return fullLength;
            }
        }

        /// <summary>
        /// For lengths (2, 3) and values (2, 3): level 1 adds (2-1)*3 = 3 and level 2 adds (3-1)*1
        /// = 2, so the position is 1+3+2 = 6. This is also FullLength, the last cell.
        /// </summary>
        public int Position
        {
            get
            {
                if ( levelLengths.Count < LevelCount )
                {
                    throw new Exception( "All level lengths must be known to calculate current position. You must call SetLevelLength on each level to feed them." );
                }

                int position = 1;
                for ( int iLevel = 1; iLevel <= LevelCount; iLevel++ )
                {
                    int multiplier = 1;
                    for ( int i = iLevel + 1; i <= LevelCount; i++ )
                    {
                        multiplier *= GetLevelLength( i );
                    }
                    int coordinate = GetLevelValue( iLevel ) - 1;
                    position += ( coordinate * multiplier );
                }
                return position;
            }
        }


        /// <summary>
        /// Shifts the target digit down to the lowest place and takes it modulo 10000. For 20003,
        /// level 1 gives 20003/10000 = 2 and level 2 gives 20003 % 10000 = 3. Levels beyond
        /// LevelCount read as 0.
        /// </summary>
        public int GetLevelValue( int _level )
        {
            if ( _level <= 0 )
            {
                throw new Exception( "Levels are 1-based. Received 0 as level" );
            }

            if ( _level > LevelCount )
            {
                return 0;
            }
            else
            {

                long firstShift = ShiftRightToLevel( _level, Value );
                return Convert.ToInt32( firstShift % LevelMaxValue );
            }
        }

        /// <summary>
        /// Rebuilds Value from scratch, taking the new value at the target level and the current
        /// value at every other level. Value is assigned only after the loop, so the other levels
        /// are read from the old value. A level above LevelCount but at most four matches no loop
        /// step, so it is not stored.
        /// </summary>
        public void SetLevelValue( int level, int value )
        {
            if ( level <= 0 )
            {
                throw new Exception( "Levels are 1-based. Received 0 as level" );
            }

            if ( level > MaxLevelCount )
            {
                throw new Exception( "Level cannot be higher than " + MaxLevelCount.ToString() );
            }

            long newValue = 0;
            for ( int i = 1; i <= LevelCount; i++ )
            {
                if ( i == level )
                {
                    newValue += ShiftLeftToLevel( level, value );
                }
                else
                {
                    newValue += ShiftLeftToLevel( i, GetLevelValue( i ) );
                }
            }
            Value = newValue;
        }

        public override string ToString()
        {
            return ToString( StringSperator.ToString() );
        }
        /// <summary>
        /// Joins the level values from level 1 to LevelCount with the separator, so (2, 3) prints
        /// "2-3".
        /// </summary>
        public string ToString( string _seperator, bool _seperatorPrecedesValue = false )
        {
            StringBuilder output = new StringBuilder();
            for ( int i = 1; i <= LevelCount; i++ )
            {
                if ( i > 1 )
                {
                    output.Append( _seperator );
                }
                output.Append( GetLevelValue( i ).ToString() );
            }
            return output.ToString();
        }

        /// <summary>
        /// Divides by 10000^(LevelCount - level) and floors the result. The last level needs no
        /// shift.
        /// </summary>
        private long ShiftRightToLevel( int level, long value )
        {
            if ( level == LevelCount )
            {
                return value;
            }
            double divideBy = Math.Pow( LevelMaxValue, LevelCount - level );
            return Convert.ToInt64( Math.Floor( ( value / divideBy ) ) );
        }
        private long ShiftLeftToLevel( int level, long value )
        {
            double multiplyBy = Math.Pow( LevelMaxValue, LevelCount - level );
            return Convert.ToInt64( value * multiplyBy );
        }
    }
}
