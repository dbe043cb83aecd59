/*
 * Converts a lot command file into a DTSRemoteExportTask. ConvertToTask resets the shared fields
 * and hands the file to a LotFileReader, whose OnCommandFound event calls ProcessCommand for each
 * command it reports. ProcessCommand dispatches on the command id to helpers that parse the
 * argument text and write into taskConfiguration or adaptorName. After reading, an adaptor name
 * must have been set by a *TY command with a known value, or by *XML or *SAV, or the conversion
 * throws.
 */
using System;
using System.IO;
using System.Data;
using Torrira.DTS;
using Torrira.DTS.Adaptor;
using Torrira.Parser;
using Torrira.Common.DateAndTime;

namespace Torrira.Lot.DTS
{
	public class ExtractionLotConverter
	{
		/// <summary>
		/// Replaced at the start of each ConvertToTask call and filled in by the command handlers
		/// as the reader raises commands.
		/// </summary>
		private DTSBaseExportTaskConfiguration taskConfiguration;
		/// <summary>
		/// Stays null unless a *TY, *XML or *SAV command sets it, and a null value at the end makes
		/// ConvertToTask throw.
		/// </summary>
		private string adaptorName;
		private string taskName;

		/// <summary>
		/// The argument is uppercased and trimmed, so "txt" and " TXT " both select TXT, and "1" is
		/// accepted as TXT too. Unknown values leave adaptorName as it was, so an earlier type
		/// command still counts.
		/// </summary>
		private void ExtractAdaptorName(string _args)
		{
			switch (_args.ToUpper().Trim())
			{
				case "1":
				case "TXT":
					adaptorName = "Torrira.DTS.Adaptor.TXT";
					break;

				case "XML":
					adaptorName = "Torrira.DTS.Adaptor.XML";
					break;

				case "SAV":
					adaptorName = "Torrira.DTS.Adaptor.SAV";
					break;
			}
		}

		/// <summary>
		/// The first character picks the respondent case: 1 used, 2 completed, 3 not completed, 4
		/// not completed and unused, 5 all. A non-digit first character, or an empty argument where
		/// Substring throws, falls back to 5. A digit outside 1 to 5, such as 0, matches no case
		/// and leaves RespondentCase unchanged.
		/// </summary>
		private void ExtractFilter(string _args)
		{
			int filterTypeString;
			try
			{
				if (!Int32.TryParse(_args.Substring(0, 1), out filterTypeString))
				{
					filterTypeString = 5;
				}
			}
			catch
			{
				filterTypeString = 5;
			}
			switch (filterTypeString)
			{
				case 1:
					taskConfiguration.DataFilter.RespondentCase = RespondentFilterParameters.CaseEnumeration.used;
					break;
				case 2:
					taskConfiguration.DataFilter.RespondentCase = RespondentFilterParameters.CaseEnumeration.completed;
					break;
				case 3:
					taskConfiguration.DataFilter.RespondentCase = RespondentFilterParameters.CaseEnumeration.notCompleted;
					break;
				case 4:
					taskConfiguration.DataFilter.RespondentCase = RespondentFilterParameters.CaseEnumeration.notCompleted_and_unused;
					break;
				case 5:
					taskConfiguration.DataFilter.RespondentCase = RespondentFilterParameters.CaseEnumeration.all;
					break;
			}
			// Everything after the first character becomes the filter equation, so "2Q1=3" gives
			// completed cases with equation "Q1=3".
			if (_args.Length > 1)
				taskConfiguration.DataFilter.Equation = _args.Substring(1);
		}

		/// <summary>
		/// The first four characters are the year, the next two the month and the next two the day,
		/// and any further characters are ignored. Text that is too short or not numeric, or an
		/// impossible value such as month 13, returns Tools.EmptyDateTime() instead of throwing.
		/// </summary>
		private DateTime ConvertLotDateString(string _dateString)
		{
			try
			{
				int year = Convert.ToInt32(_dateString.Substring(0, 4));
				int month = Convert.ToInt32(_dateString.Substring(4, 2));
				int day = Convert.ToInt32(_dateString.Substring(6, 2));
				return new DateTime(year, month, day);
			}
			catch
			{
				return Tools.EmptyDateTime();
			}
		}


		/// <summary>
		/// Accepts "H:m" or compact "HHmm" and "HH" forms. For example, "0930" gives 9:30, "14"
		/// gives 14:00 and "7:5" gives 7:05. A single character runs neither branch and yields
		/// 0:00. Out-of-range values such as "25:00" make the constructor throw, which returns
		/// Tools.EmptyDateTime(). The date part is always fixed at year 1, January 1.
		/// </summary>
		private DateTime ConvertLotTimeString(string _timeString)
		{
			string[] items = _timeString.Split(':');
			int hours = 0;
			int minutes = 0;
			try
			{
				if (items.Length == 1)
				{
					if (items[0].Length >= 4)
					{
						hours = Convert.ToInt32(_timeString.Substring(0, 2));
						minutes = Convert.ToInt32(_timeString.Substring(2, 2));
					}
					else if (items[0].Length >= 2)
					{
						hours = Convert.ToInt32(_timeString.Substring(0, 2));
					}
				}
				else if (items.Length >= 2)
				{
					hours = Convert.ToInt32(items[0]);
					minutes = Convert.ToInt32(items[1]);
				}
				return new DateTime(1, 1, 1, hours, minutes, 0);
			}
			catch
			{
				return Tools.EmptyDateTime();
			}
		}

		/// <summary>
		/// Empty tokens from repeated spaces are skipped. The first real token sets the start date,
		/// the second sets the end date, and any later tokens are ignored. A single token sets only
		/// the start.
		/// </summary>
		private void ExtractDateFilter(string _args)
		{
			string[] split = _args.ToUpper().Trim().Split(' ');
			int i = 1;
			foreach (string tmp in split)
			{
				if (tmp.Length > 0)
				{
					if (i == 1)
					{
						taskConfiguration.DataFilter.LastCallDateTime.SetStartDate(ConvertLotDateString(tmp));
						i++;
					}
					else
					{
						taskConfiguration.DataFilter.LastCallDateTime.SetEndDate(ConvertLotDateString(tmp));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Uses the same token rules as ExtractDateFilter, but feeds the start and end times.
		/// </summary>
		private void ExtractTimeFilter(string _args)
		{
			string[] split = _args.ToUpper().Trim().Split(' ');
			int i = 1;
			foreach (string tmp in split)
			{
				if (tmp.Length > 0)
				{
					if (i == 1)
					{
						taskConfiguration.DataFilter.LastCallDateTime.SetStartTime(ConvertLotTimeString(tmp));
						i++;
					}
					else
					{
						taskConfiguration.DataFilter.LastCallDateTime.SetEndTime(ConvertLotTimeString(tmp));
						break;
					}
				}
			}
		}

		/// <summary>
		/// Each space-separated token is either a single result code, added as uppercased text, or
		/// an inclusive range "A-B". For ranges, the project's interruption code table is loaded
		/// once, on the first range, and every row from A's position to B's position is added in
		/// table order. If B's row comes before A's, the loop adds nothing.
		/// </summary>
		private void ExtractCallResultsFilter(string _args)
		{
			string[] split = _args.ToUpper().Trim().Split(' ');
			DataTable result = null;
			foreach (string tmp in split)
			{
				if (tmp.IndexOf('-') >= 0)
				{
					string[] codeRange = tmp.Split('-');
					if (result == null)
					{
						result = Torrira.Data.QuestionnaireManager.GetProjectInterruptionCodes(taskConfiguration.ProjectId);
					}
					var start = result.Rows.Find(codeRange[0]);
					var end = result.Rows.Find(codeRange[1]);
					int iStart = result.Rows.IndexOf(start);
					int iEnd = result.Rows.IndexOf(end);
					for (int i = iStart; i <= iEnd; i++)
					{
						taskConfiguration.DataFilter.ResultCodes.Add((string)result.Rows[i]["Code"]);
					}
				}
				else
				{
					taskConfiguration.DataFilter.ResultCodes.Add(tmp);
				}
			}
		}

		/// <summary>
		/// Each recognised token sets one bool export parameter, and unknown tokens are ignored.
		/// ProcessCommand can set the same parameters through standalone commands such as *SPS.
		/// </summary>
		private void ExtractDefinitionFiles(string _args)
		{
			string[] split = _args.ToUpper().Trim().Split(' ');

			foreach (string tmp in split)
			{
				switch (tmp)
				{
					case ("SPS"):
						taskConfiguration.SetBoolParameter("SPS", true);
						break;

					case ("VAR"):
						taskConfiguration.SetBoolParameter("StatXp", true);
						break;
					case ("QAX"):
						taskConfiguration.SetBoolParameter("QuantumAxix", true);
						break;
					case ("XSL"):
						taskConfiguration.SetBoolParameter("TripleSXML", true);
						break;
					case ("SCT"):
						taskConfiguration.SetBoolParameter("COSI", true);
						break;
					case ("SSS"):
						taskConfiguration.SetBoolParameter("TripleS", true);
						break;
					case ("SAS"):
						taskConfiguration.SetBoolParameter("SAS", true);
						break;
				}
			}
		}

		/// <summary>
		/// The argument has the shape "name record column". For example, "Q5 2 10" gives name Q5,
		/// record 2 and column 10. A record or column that is not numeric defaults to 1.
		/// </summary>
		private void ExtractVariable(string _args, bool _isSystemVariable)
		{
			string name = "";
			int column = 0;
			int record = 0;
			int pos = _args.IndexOf(' ');
			name = _args.Substring(0, pos);
			_args = _args.Substring(pos).Trim();
			pos = _args.IndexOf(' ');
			try
			{
				if (!int.TryParse(_args.Substring(0, pos), out record))
				{
					record = 1;
				}
			}
			catch
			{
				record = 1;
			}
			_args = _args.Substring(pos).Trim();
			try
			{
				if (!int.TryParse(_args, out column))
				{
					column = 1;
				}
			}
			catch
			{
				column = 1;
			}
			DTSExportVariable expVariable;
			//System variable
			if (_isSystemVariable)
			{
				expVariable = GetSystemVariableFromName(name);
			}
			//Question
			else
			{
				expVariable = new DTSExportVariable(name, name);
			}
			// System variable numbers with no mapping give null, and no variable is added for
			// them.
			if (expVariable != null)
			{
				expVariable.PositionColumn = column;
				expVariable.PositionRecord = record;
				taskConfiguration.ExportVariables.AddVariable(expVariable);
			}
		}

		/// <summary>
		/// Maps system variable numbers "1" to "13" to export variable types, and "14" or any other
		/// text returns null.
		/// </summary>
		private DTSExportVariable GetSystemVariableFromName(string _name)
		{
			switch (_name)
			{
				case ("1"):
					return new DTSExportVariableProjectName();
				case ("2"):
					return new DTSExportVariableRecordNo();
				case ("3"):
					return new DTSExportVariableAgentId();
				case ("4"):
					return new DTSExportVariablePhoneNo();
				case ("5"):
					return new DTSExportVariableLanguage();
				case ("6"):
					return new DTSExportVariableLastCallDate();
				case ("7"):
					return new DTSExportVariableLastCallWeekDay();
				case ("8"):
					return new DTSExportVariableLastCallStartTime();
				case ("9"):
					return new DTSExportVariableCallDurationInSeconds();
				case ("10"):
					return new DTSExportVariableCallDurationInMinutes();
				case ("11"):
					return new DTSExportVariableLastQuestionFilled();
				case ("12"):
					return new DTSExportVariableCallCount();
				case ("13"):
					return new DTSExportVariableLastCallResult();
				case ("14"):
					return null;
				default:
					return null;
			}
		}

		private void ExtractSystemVariable(string _args)
		{
			ExtractVariable(_args.Trim(), true);
		}

		private void ExtractQuestion(string _args)
		{
			ExtractVariable(_args.Trim(), false);
		}

		/// <summary>
		/// Commands are handled in file order, so a later *TY, *XML, *SAV or *TX overwrites an
		/// earlier one. *PN, *DI and *ML are accepted and ignored, and unknown ids fall through
		/// without error.
		/// </summary>
		private void ProcessCommand(object _sender, string _commandId, string _args)
		{
			switch (_commandId)
			{
				case ("*PN"):
				case ("*DI"):
				case ("*ML"):
					break;
				case ("*TY"):
					ExtractAdaptorName(_args);
					break;
				case ("*TX"):
					taskConfiguration.OutputFileName = _args;
					break;
				case ("*FI"):
					ExtractFilter(_args);
					break;
				case ("*OU"):
					// *OU and *CA ignore their arguments, and each only switches its parameter on.
					taskConfiguration.SetBoolParameter("IncludeOpenEnds", true);
					break;
				case ("*CA"):
					taskConfiguration.SetBoolParameter("IncludeCallHistory", true);
					break;
				case ("*DA"):
					ExtractDateFilter(_args);
					break;
				case ("*DF"):
					ExtractDefinitionFiles(_args);
					break;
				case ("*SY"):
					ExtractSystemVariable(_args);
					break;
				case ("*QU"):
					ExtractQuestion(_args);
					break;
				case ("*RE"):
					ExtractCallResultsFilter(_args);
					break;
				case ("*HR"):
					ExtractTimeFilter(_args);
					break;

				case ("*XML"):
					adaptorName = "Torrira.DTS.Adaptor.XML";
					break;
				case ("*SAV"):
					adaptorName = "Torrira.DTS.Adaptor.SAV";
					break;
				case ("*SPS"):
					taskConfiguration.SetBoolParameter("SPS", true);
					break;
				case ("*SAS"):
					taskConfiguration.SetBoolParameter("SAS", true);
					break;
				case ("*SSS"):
					taskConfiguration.SetBoolParameter("TripleS", true);
					break;
				case ("*VAR"):
					taskConfiguration.SetBoolParameter("StatXp", true);
					break;
				case ("*QAX"):
					taskConfiguration.SetBoolParameter("QuantumAxix", true);
					break;
				case ("*SCT"):
					taskConfiguration.SetBoolParameter("COSI", true);
					break;
			}
		}

		/// <summary>
		/// convert a *lot file to a <code>DTSRemoteExportTask</code>
		/// </summary>
		/// <param name="_filename"></param>
		/// <returns>DTSRemoteExportTask</returns>
		public DTSRemoteExportTask ConvertToTask(string _filename, int _projectId)
		{
			// Fresh state on each call keeps settings from a previously converted file out of this
			// task.
			taskConfiguration = new DTSBaseExportTaskConfiguration();
			taskConfiguration.ProjectId = _projectId;
			adaptorName = null;

			this.taskName = Path.GetFileNameWithoutExtension(_filename);
			LotFileReader fileReader = new LotFileReader();
			// The handler is attached to a new reader on each call, so subscriptions do not pile
			// up across conversions.
			fileReader.OnCommandFound += new LotCommandFoundDelegate(ProcessCommand);
			fileReader.Execute(_filename);
			// A file with no recognised adaptor command is rejected here.
			if (adaptorName == null)
			{
				throw new Exception("##Global_InvalidLotFile##");
			}
			DTSRemoteExportTask task = new DTSRemoteExportTask(adaptorName, taskConfiguration, this.taskName, false);
			return task;
		}

	}
}
