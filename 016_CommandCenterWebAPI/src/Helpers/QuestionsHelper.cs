/*
 * Builds the system variables offered for a question selector type. System takes the DTS export
 * system-information set, filtered by DTS type. ScreenOutcomeCodeblocks reuses the import-mapping
 * system questions. Any other selector gets a fixed list of general system variables.
 * GetPIISystemVariables narrows any of these sets to the names flagged as personal information.
 */
using System.Collections.Generic;
using System.Linq;
using Torrira.Data;
using CommandCenter.API.Enums;
using Torrira.DTS.Adaptor;

namespace CommandCenter.WebAPI.Helpers {
	public static class QuestionsHelper {
		/// <summary>
		/// dtsType only matters in the System branch; the default Auto keeps the call-note variable
		/// but drops the record line number.
		/// </summary>
		public static IEnumerable<Variable> GetSystemVariables(QuestionSelectorType questionSelectorType, DtsTypes dtsType = DtsTypes.Auto) {
			var variables = new List<Variable>();
			if (questionSelectorType == QuestionSelectorType.System) {
				var systemVariables = new DTSExportVariables();
				systemVariables.AddAllSystemInformationVariables();

				// Cast throws if the populated set holds an item that is not a
				// DTSExportSystemInformationVariable.
				var systemVariablesList = systemVariables.Cast<DTSExportSystemInformationVariable>().ToList();

				foreach (DTSExportVariable systemVariable in systemVariablesList) {
					// Record line numbers make sense only for fixed-length layouts, so every other
					// type, including Auto, skips them.
					if (systemVariable is DTSExportVariableRecordLineNumber && dtsType != DtsTypes.FixedLength) {
						continue;
					}

					// The call note is left out of the list for Torrira transcript exports.
					if (systemVariable is DTSExportVariableCallNote && dtsType == DtsTypes.TorriraTranscript) {
						continue;
					}

					variables.Add(new Variable {
						DollarName = systemVariable.Alias,
						Name = systemVariable.Name,
						DisplayName = systemVariable.DisplayName,
						IsPersonalInformation = systemVariable.IsPersonalInformation
					});
				}
			}
			else if (questionSelectorType == QuestionSelectorType.ScreenOutcomeCodeblocks) {
				// Add screen outcome codeblocks
				int id = 0;
				// The ids written through ref are dropped; only the names and the PII flag carry
				// over, and of these questions only $N is flagged as personal.
				var systemVariables = ImportationMappingHelper.GetSystemQuestionList(ref id);
				variables = systemVariables.Select(x => new Variable {
					DollarName = x.Name,
					Name = x.Name,
					DisplayName = x.Name,
					IsPersonalInformation = x.IsPersonalInformation
				}).ToList();
			}
			else {
				// Add general system variables
				variables.Add(new SystemVariableProjectName());
				// Entries are returned in the order they are added here.
				variables.Add(new SystemVariableRecordNo());
				variables.Add(new SystemVariableAgentUserName());
				variables.Add(new SystemVariablePhoneNo());
				variables.Add(new SystemVariableLanguage());
				variables.Add(new SystemVariableLastCallDate());
				variables.Add(new SystemVariableLastCallWeekDay());
				variables.Add(new SystemVariableLastCallStartTime());
				variables.Add(new SystemVariableCallDurationInSeconds());
				variables.Add(new SystemVariableCallDurationInMinutes());
				variables.Add(new SystemVariableLastQuestionFilled());
				variables.Add(new SystemVariableCallCount());
				variables.Add((new SystemVariableLastCallResult()));
				variables.Add(new SystemVariablePriority());
				variables.Add(new SystemVariableRecordLineNumber());
				variables.Add(new SystemVariableStatusQuota());
				variables.Add(new SystemVariableCallBackDate());

			}

			return variables;
		}

		/// <summary> 
		/// Retrieves a list of Personally Identifiable Information (PII) system variables based on the specified admin variable type.
		/// </summary>
		/// <param name="questionSelectorType">The type of admin variable to retrieve. </param>
		/// <returns>A list of strings representing the names of PII system variables.</returns>
		public static IEnumerable<string> GetPIISystemVariables(QuestionSelectorType questionSelectorType) {
			// Runs with the default Auto DTS type and returns Name, not DollarName, of each
			// flagged variable.
			return GetSystemVariables(questionSelectorType)
				.Where(variable => variable.IsPersonalInformation)
				.Select(variable => variable.Name);
		}
	}
}
