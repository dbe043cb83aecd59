using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrira.Data;

namespace Torrira.Business.Questionnaire
{
    /// <summary>
    /// Index of a matrix cell: up to four 1-based levels packed into one number, four decimal
    /// digits per level with level 1 most significant (levels 2, 3 give 20003). This is the
    /// rpsmatrix value of a response.
    /// </summary>
    public class MatrixIndex
    {
        private const long LevelMaxValue = 10000;
        private readonly int[] levelValues;
        private readonly int[] levelLengths;

        public MatrixIndex(int[] _levelValues, int[] _levelLengths = null)
        {
            if (_levelValues == null || _levelValues.Length == 0 || _levelValues.Length > 4)
            {
                throw new ArgumentException("A matrix index has one to four levels.", "_levelValues");
            }
            levelValues = (int[])_levelValues.Clone();
            levelLengths = _levelLengths == null ? new int[_levelValues.Length] : (int[])_levelLengths.Clone();
        }

        /// <summary>
        /// A packed index value (see <see cref="Value"/>), with the lengths of the question's levels.
        /// </summary>
        public MatrixIndex(long _value, int[] _levelLengths)
            : this(Unpack(_value, _levelLengths == null || _levelLengths.Length == 0 ? 1 : _levelLengths.Length), _levelLengths)
        {
        }

        public MatrixIndex(string _value, int[] _levelLengths)
            : this(long.Parse(_value), _levelLengths)
        {
        }

        private static int[] Unpack(long _value, int _levels)
        {
            int[] values = new int[_levels];
            for (int i = _levels - 1; i >= 0; i--)
            {
                values[i] = (int)(_value % LevelMaxValue);
                _value /= LevelMaxValue;
            }
            return values;
        }

        public long Value
        {
            get { return levelValues.Aggregate(0L, (value, level) => value * LevelMaxValue + level); }
        }

        public int LevelCount
        {
            get { return levelValues.Length; }
        }

        /// <summary>
        /// 1-based level value; a level beyond <see cref="LevelCount"/> reads as 0.
        /// </summary>
        public int GetLevelValue(int _level)
        {
            return _level >= 1 && _level <= levelValues.Length ? levelValues[_level - 1] : 0;
        }

        public int GetLevelLength(int _level)
        {
            return _level >= 1 && _level <= levelLengths.Length ? levelLengths[_level - 1] : 0;
        }

        /// <summary>
        /// True for the last cell of the matrix, where every level is at its length.
        /// </summary>
        public bool IsLast
        {
            get { return levelValues.Select((value, i) => value >= levelLengths[i]).All(last => last); }
        }

        /// <summary>
        /// Number of cells of the matrix: the product of the level lengths.
        /// </summary>
        public int FullLength
        {
            get { return levelLengths.Aggregate(1, (length, level) => length * level); }
        }

        /// <summary>
        /// 1-based position of the cell, last level varying fastest: with lengths 2 and 3, the
        /// cell 2-3 is at 6.
        /// </summary>
        public int Position
        {
            get
            {
                int position = 0;
                for (int i = 0; i < levelValues.Length; i++)
                {
                    position = position * levelLengths[i] + levelValues[i] - 1;
                }
                return position + 1;
            }
        }

        /// <summary>
        /// Levels joined by '-', e.g. "2-3".
        /// </summary>
        public override string ToString()
        {
            return string.Join("-", levelValues);
        }

        /// <summary>
        /// With _prefixEachLevel each level is preceded by the prefix ("R2R3"); otherwise the
        /// prefix comes once before "2-3".
        /// </summary>
        public string ToString(string _prefix, bool _prefixEachLevel)
        {
            if (!_prefixEachLevel)
            {
                return _prefix + ToString();
            }
            return string.Concat(levelValues.Select(level => _prefix + level));
        }
    }

    /// <summary>
    /// Every cell index of a question, last level varying fastest. A question that is no matrix
    /// has one index, 1.
    /// </summary>
    public class MatrixList : IEnumerable
    {
        private readonly List<MatrixIndex> list = new List<MatrixIndex>();

        public MatrixList(DBQuestion _question)
            : this(_question.MatrixLength > 0 ? _question.MatrixLengths : new int[] { 1 })
        {
        }

        public MatrixList(int[] _levelLengths)
        {
            Generate(new int[_levelLengths.Length], 0, _levelLengths);
        }

        private void Generate(int[] _values, int _level, int[] _levelLengths)
        {
            for (int i = 1; i <= _levelLengths[_level]; i++)
            {
                _values[_level] = i;
                if (_level + 1 < _levelLengths.Length)
                {
                    Generate(_values, _level + 1, _levelLengths);
                }
                else
                {
                    list.Add(new MatrixIndex(_values, _levelLengths));
                }
            }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public MatrixIndex this[int _index]
        {
            get { return list[_index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
