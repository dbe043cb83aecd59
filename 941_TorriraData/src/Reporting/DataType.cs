/*
 * Maps a report type name to the ReportTypes enum by comparing names without regard to case, and
 * falls back to Frequency.
 */
using System;
using Torrira.Common.DataAccessLayer;

namespace Torrira.Data.Reporting
{
	public class DataType
	{
		public enum ReportTypes
		{
			Frequency = 0,
			Individual = 1,
			Verbatim = 2
		}

		public static ReportTypes GetReportType(string _name)
		{
			if (_name != null)
			{
				if (_name.ToUpper() == ReportTypes.Frequency.ToString().ToUpper())
					return ReportTypes.Frequency;
				else if (_name.ToUpper() == ReportTypes.Individual.ToString().ToUpper())
					return ReportTypes.Individual;
				else if (_name.ToUpper() == ReportTypes.Verbatim.ToString().ToUpper())
					return ReportTypes.Verbatim;
			}
			// Null or unmatched names, such as "summary", reach this line and give Frequency, so
			// callers never get an error.
			return ReportTypes.Frequency;
		}
	}
}
