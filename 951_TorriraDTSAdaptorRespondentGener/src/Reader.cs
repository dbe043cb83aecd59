using System;
using Torrira.DTS.Adaptor;

namespace Torrira.DTS.Adaptor.RespondentGenerator
{
	/// <summary>
	/// Summary description for Reader.
	/// </summary>
	public class Reader : DTSRespondentReader
	{
		private int seed;
		private int recordCount;
		/// <summary>
		/// Initializes a new instance of the Reader class.
		/// </summary>
		public Reader()
		{
			this.seed = 0;
		}

		/// <summary>
		/// Initializes a new instance of the Reader class.
		/// </summary>
		/// <param name="_recordCount">The _record count.</param>
		public Reader(int _recordCount):this()
		{
			recordCount = _recordCount;
		}

		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public override int Count { get{ return recordCount;}}
		/// <summary>
		/// Reads this instance.
		/// </summary>
		/// <returns>Boolean</returns>
		public override bool Read()
		{
			// Ends once seed reaches the count; a count of zero yields nothing. A negative count
			// never matches, so reading never ends.
			if (this.seed == recordCount)
			{
				// Clears current so nothing is left pointing at the last respondent after the end.
				this.current = null;
				return false;
			}
			this.seed++; 
			// Each call yields a fresh, empty respondent; with a count of 3, Read returns true
			// three times, then false.
			this.current = new DTSRespondent();
			return true;
		}
	}
}
