/*
 * Enumerates every MatrixIndex of a grid with the given level lengths, in row-major order with the
 * last level varying fastest. For lengths (2, 3) it yields "1-1", "1-2", "1-3", "2-1" and so on,
 * six entries. Entry k therefore has Position k+1.
 */
using System.Collections.Generic;
using System.Collections;

namespace Torrira.Reporting
{
    public class MatrixList : IEnumerable
    {
        System.Collections.Generic.List<MatrixIndex> list = new List<MatrixIndex>();
        public MatrixList( int[] _levelLengths )
        {
            this.Init( _levelLengths );
        }
        private void Init( int[] _levelLengths )
        {
            GenerateMatrixes( 1, _levelLengths );
        }

        /// <summary>
        /// Recurses one level at a time, appending "-i" to the prefix, and creates an index only at
        /// the last level. A length of 0 at any level produces no entries. A single level makes
        /// strings such as "2", which the MatrixIndex constructor parses as a packed value that
        /// reads back as level value 2.
        /// </summary>
        private void GenerateMatrixes( int _level, int[] _levelLengths, string _baseMatrixValue = "" )
        {
            for ( int i = 1; i <= _levelLengths[_level - 1]; i++ )
            {
                string matrixValue = _baseMatrixValue + ( string.IsNullOrEmpty( _baseMatrixValue ) ? "" : "-" ) + i.ToString();
                if ( _level < _levelLengths.Length )
                {
                    this.GenerateMatrixes( _level + 1, _levelLengths, matrixValue );
                }
                else
                {
                    list.Add( new MatrixIndex( matrixValue, _levelLengths ) );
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
            private set { list[_index] = value;  }
        }
        public IEnumerator GetEnumerator()
        {
            return list.GetEnumerator();
        }
    }
}
