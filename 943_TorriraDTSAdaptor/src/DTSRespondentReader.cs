using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Torrira.Business.Questionnaire;

namespace Torrira.DTS.Adaptor
{
	/// <summary>
	/// Base reader with nothing to read: Read returns false and Count is 0 until a subclass
	/// overrides them.
	/// </summary>
	public class DTSRespondentReader
	{
		#region Protected Member Variables

		protected DTSRespondent current;

		protected double progress;
		private string sourceName;
		#endregion

		#region Constructor/Destructor
		/// <summary>
		/// Initializes a new instance of the <see cref="DTSRespondentReader"/> class.
		/// </summary>
		public DTSRespondentReader()
		{
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Reads this instance.
		/// </summary>
		/// <returns></returns>
		public virtual bool Read()
		{
			return false;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the current.
		/// </summary>
		/// <value>The current.</value>
		public virtual DTSRespondent Current
		{
			get{ return this.current; }
		}
		/// <summary>
		/// Gets or sets the name of the source.
		/// </summary>
		/// <value>The name of the source.</value>
		public string SourceName
		{
			get{ return this.sourceName; }
			set{ this.sourceName = value; }
		}
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public virtual int Count
		{
			get{ return 0; }
		}

		/// <summary>
		/// Gets the progress.
		/// </summary>
		/// <value>The progress.</value>
		public double Progress
		{
			get{ return this.progress; }
		}
		#endregion

		#region Public Utilities Methods
		/// <summary>
		/// Closes this instance.
		/// </summary>
		public virtual void Close()
		{
		}

		/// <summary>
		/// Breaks the string.
		/// </summary>
		/// <param name="_value">The value.</param>
		/// <param name="_codeWidth">Width of the _code.</param>
		/// <returns></returns>
		protected static string[] BreakString(string _value, int _codeWidth)
		{
			// A width of zero or less returns the whole value as one piece.
			if (_codeWidth <= 0)
			{
				return new string[] { _value };
			}

			List<string> ret = new List<string>();

			// Splits into pieces of _codeWidth with a shorter last piece; for example "12345" with
			// width 2 gives "12", "34", "5", and "" gives an empty array.
			for (int i = 0; i < _value.Length; i += _codeWidth)
			{
				if (i + _codeWidth < _value.Length)
				{
					ret.Add(_value.Substring(i, _codeWidth));
				}
				else
				{
					ret.Add(_value.Substring(i));
				}
			}

			return ret.ToArray();
		}

		protected internal long GenerateMatrixIndex(int _matrixLevel, int _lastLevelMatrixIndex)
		{
			// Every level is 1 except the last, which takes the given index; for example level 3
			// with index 4 gives {1, 1, 4}. A level below 1 throws.
			var levels = new int[_matrixLevel];
			for (var i = 0; i < _matrixLevel; i++) levels[i] = 1;
			levels[_matrixLevel - 1] = _lastLevelMatrixIndex;
			return new MatrixIndex(levels, levels).Value;
		}
		#endregion
	}
}
