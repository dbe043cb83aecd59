using System.Collections.Generic;
using System.Data;
using Torrira.Data;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Importation;
using CommandCenter.API.Enums;
using Torrira.Resources.ResourceManager;
using Torrira.Service;
using Torrira.DTS.Adaptor;
using System.Linq;
using Torrira.Common.String;
using Torrira.Framework.Configuration;

namespace CommandCenter.WebAPI.Helpers {
	/// <summary>
	/// <c>ImportationMappingHelper</c> is a utility class designed to facilitate the mapping of fields during data import processes. 
	/// This helper class provides methods for generating mapping data for various types of imports,
	/// including CSV and Access databases, and supports multiple question types and system-defined fields.
	/// </summary>
	/// <remarks>
	/// The primary functionality of <c>ImportationMappingHelper</c> lies in mapping source data fields to target system fields,
	/// both for custom questions and predefined system information like LanguageID, OriginalPhoneNumber, RespondentID, etc.
	/// </remarks>
	public class ImportationMappingHelper {
		/// <summary>
		/// The prefix for the respondent ID system information field.
		/// </summary>
		private const string DolQ = "$Q";

		/// <summary>
		/// The prefix for interviewer-related system information fields.
		/// </summary>
		private const string DolI = "$I";

		private const string DolIn = "$IN";

		/// <summary>
		/// The prefix for language-related system information fields.
		/// </summary>
		private const string DolL = "$L";

		/// <summary>
		/// The prefix for the phone number system information field.
		/// </summary>
		private const string DolN = "$N";

		private const string DolX = "$X";

		/// <summary>
		/// The prefix for dialer mode system information fields.
		/// </summary>
		private const string DolDm = "$G";

		/// <summary>
		/// The prefix for call cycle system information fields.
		/// </summary>
		private const string DolCycle = "$CLCA";

		/// <summary>
		/// The prefix for manual dialer system information fields.
		/// </summary>
		private const string DolMd = "$MD";

		/// <summary>
		/// Retrieves a list of mapping questions based on the specified project ID, data type set (DTS), and question type.
		/// </summary>
		/// <param name="projectId">The ID of the project to retrieve questions for.</param>
		/// <param name="dtsType">The type of DTS to filter questions by.</param>
		/// <param name="questionType">The type of questions to filter by.</param>
		/// <param name="language">The language in which to translate the questions.</param>
		/// <returns>A list of mapping questions filtered by the specified parameters.</returns>
		public static List<Question> GetMappingQuestions(int projectId, DtsTypes dtsType, QuestionTypesEnum questionType, string language) {
			var questionnaire = QuestionnaireManager.GetQuestionnaireForProject(projectId);
			var systemVariables = new List<Question>();
			int id = 0;
			if (questionType == QuestionTypesEnum.All || questionType == QuestionTypesEnum.Systems) {
				// Add general system variables
				systemVariables = GetSystemQuestionList(ref id);
			}
			else if (questionType == QuestionTypesEnum.ScreeningBoundary) {
				systemVariables.Add(new Question { Name = DolN, Id = ++id, ParentId = 1 });
			}
			else if (questionType == QuestionTypesEnum.DispositionCodeblocks) {
				var translationMgr = InternationalService.Instance.RessourceManagerInstance;
				systemVariables.Add(new Question { Name = $"$A ({translationMgr.GetStringTranslated("##Global_CallCount##", language)})", Id = ++id, ParentId = 1 });
				systemVariables.Add(new Question { Name = $"$I ({translationMgr.GetStringTranslated("##Global_Interviewer##", language)})", Id = ++id, ParentId = 1 });
				systemVariables.Add(new Question { Name = $"$N ({translationMgr.GetStringTranslated("##Global_Phone##", language)})", Id = ++id, ParentId = 1 });
				systemVariables.Add(new Question { Name = $"$Q ({translationMgr.GetStringTranslated("##Global_RespondentId##", language)})", Id = ++id, ParentId = 1 });
				systemVariables.Add(new Question { Name = $"$Z ({translationMgr.GetStringTranslated("##Global_TimeZone##", language)})", Id = ++id, ParentId = 1 });
			}

			if (dtsType == DtsTypes.FixedLengthExtended
				&& questionType != QuestionTypesEnum.All
				&& questionType != QuestionTypesEnum.Systems) {
				systemVariables.Add(new Question { Name = DolIn, Id = ++id, ParentId = 1 });
				systemVariables.Add(new Question { Name = DolDm, Id = ++id, ParentId = 1 });
			}

			// Add project questions
			systemVariables.AddRange(
				questionnaire.QuestionList.Select(question => new Question {
					Name = question.Alias,
					Id = ++id,
					ParentId = 1,
					IsQuestion = true
				}).ToList()
			);
			return systemVariables;
		}

		/// <summary>
		/// Retrieves a list of system questions and assigns unique IDs to each.
		/// </summary>
		/// <param name="id">Reference to the starting ID which will be incremented for each system question added.</param>
		/// <returns>A list of system questions with assigned unique IDs.</returns>
		/// <remarks>
		/// This method retrieves a predefined list of system variables and assigns unique IDs to each. 
		/// These IDs are critical for mapping system variables during data import processes.
		/// </remarks>
		public static List<Question> GetSystemQuestionList(ref int id) {
			return new List<Question>() {
				new Question { Name = DolI, Id = ++id, ParentId = 1 },
				new Question { Name = DolL, Id = ++id, ParentId = 1 },
				new Question { Name = DolN, Id = ++id, ParentId = 1, IsPersonalInformation = true },
				new Question { Name = DolQ,   Id = ++id, ParentId = 1 },
				new Question { Name = DolX,  Id = ++id, ParentId = 1 },
				new Question { Name = DolCycle, Id = ++id, ParentId = 1 },
				new Question { Name = DolMd, Id = ++id, ParentId = 1 },
				new Question { Name = DolIn, Id = ++id, ParentId = 1 },
				new Question { Name = DolDm, Id = ++id, ParentId = 1 },
			};
		}

		/// <summary>
		/// Retrieves the mapping data for the specified import mapping request.
		/// </summary>
		/// <param name="projectId">The ID of the project for which to retrieve the mapping data.</param>
		/// <param name="importationFieldMappingRequest">The mapping request containing the source file details and data type.</param>
		/// <param name="questions">The list of available questions to map against.</param>
		/// <returns>A <see cref="DataTable"/> containing the mapping data.</returns>
		public static DataTable GetMappingDataDataTable(int projectId, ImportationFieldMappingRequest importationFieldMappingRequest, List<Question> questions) {
			return ConvertToDataTable(GetMappingData(projectId, importationFieldMappingRequest, questions));
		}

		/// <summary>
		/// Retrieves a list of ImportationFieldMappingHelper objects.
		/// </summary>
		/// <param name="projectId">The ID of the project.</param>
		/// <param name="importationFieldMappingRequest">The request object for importing field mappings.</param>
		/// <param name="questions">The list of questions.</param>
		/// <returns>A list of ImportationFieldMappingHelper objects.</returns>
		public static List<ImportationFieldMappingHelper> GetMappingData(int projectId, ImportationFieldMappingRequest importationFieldMappingRequest, List<Question> questions) {
			var fields = new List<ImportationFieldMappingHelper>();
			var accessTableFields = new List<string>();
			switch (importationFieldMappingRequest.DtsType) {
				case DtsTypes.CSVDelimited:
					accessTableFields = GetCSVFields(importationFieldMappingRequest.FilePath, importationFieldMappingRequest.Delimiter, true);
					break;
				case DtsTypes.Access:
					accessTableFields = DtsServiceHelper.Instance.GetTableFields(importationFieldMappingRequest.FilePath, importationFieldMappingRequest.SelectedSourceValue);
					break;
			}

			if (accessTableFields != null && accessTableFields.Any()) {
				fields = GetMappingFields(accessTableFields, questions);
			}

			return fields;
		}

		/// <summary>
		/// Retrieves the mapping fields in XML format for the specified project, DTS type, and question type.
		/// </summary>
		/// <param name="projectId">The ID of the project.</param>
		/// <param name="dtsType">The DTS type.</param>
		/// <param name="questionType">The question type.</param>
		/// <param name="language">The language.</param>
		/// <returns>The mapping fields in XML format.</returns>
		public static DTSImportationDataMapCollection GetMappingFieldsXML(int projectId, DtsTypes dtsType, QuestionTypesEnum questionType, string language) {
			var mapping = new DTSImportationDataMapCollection();
			foreach (var question in GetMappingQuestions(projectId, dtsType, QuestionTypesEnum.Systems, language)) {
				var mapField = new DTSImportationDataMap(question.Name, question.Name, !question.IsQuestion);
				if (mapField.IsSystemInformation) {
					switch (mapField.InterviewerFieldName) {
						case DolI:
							mapField.SourceFieldName = "ResIntervCall";
							break;
						case DolL:
							mapField.SourceFieldName = "ResLanguage";
							break;
						case DolN:
							mapField.SourceFieldName = "ResPhone";
							break;
						case DolQ:
							mapField.SourceFieldName = "ResRespondent";
							break;
						case DolCycle:
							mapField.SourceFieldName = "CyclePhoneNumber";
							break;
						case DolMd:
							mapField.SourceFieldName = "ManualDialing";
							break;
						default:
							mapField.SourceFieldName = "RpsContent";
							break;
					}
				}

				mapping.Add(mapField);
			}

			return mapping;
		}

		/// <summary>
		/// Retrieves a list of field names from a CSV file.
		/// </summary>
		/// <param name="fileName">The name of the CSV file.</param>
		/// <param name="delimitor">The delimiter used in the CSV file.</param>
		/// <param name="firstLineContainsHeader">Indicates whether the first line of the CSV file contains field names.</param>
		/// <returns>A list of field names.</returns>
		public static List<string> GetCSVFields(string fileName, string delimitor, bool firstLineContainsHeader) {
			var fieldNames = new List<string>();
			string lineString = string.Empty;
			try {
				if (!fileName.ToUpper().EndsWith(".CSV") && !fileName.ToUpper().EndsWith(".TXT")) {
					return null;
				}

				using (System.IO.StreamReader file = new System.IO.StreamReader(fileName, true)) {
					lineString = file.ReadLine();
				}

				if (!string.IsNullOrEmpty(lineString)) {
					string[] fields = Tools.SplitQuotedEx(lineString, delimitor);
					if (firstLineContainsHeader) {
						fieldNames.AddRange(fields.ToList());
					}
					else {
						for (int i = 1; i <= fields.Length; i++) {
							fieldNames.Add("Field" + i.ToString());
						}
					}
				}
			}
			catch (System.Exception) {
			}

			return fieldNames;
		}

		/// <summary>
		/// Retrieves the mapping fields based on the specified access table fields and questions.
		/// </summary>
		/// <param name="accessTableFields">The list of access table fields.</param>
		/// <param name="questions">The list of questions.</param>
		/// <returns>A list of <see cref="ImportationFieldMappingHelper"/> representing the mapping fields.</returns>
		public static List<ImportationFieldMappingHelper> GetMappingFields(List<string> accessTableFields, List<Question> questions) {
			return GetMappingFieldList(accessTableFields, questions);
		}

		/// <summary>
		/// Retrieves a list of mapping fields based on the provided fields and questions.
		/// </summary>
		/// <param name="fields">The list of source fields.</param>
		/// <param name="questions">The list of mapped variables.</param>
		/// <returns>A list of <see cref="ImportationFieldMappingHelper"/> objects representing the mapping fields.</returns>
		private static List<ImportationFieldMappingHelper> GetMappingFieldList(List<string> fields, List<Question> questions) {
			var values = new List<ImportationFieldMappingHelper>();
			int i = 0;
			foreach (string name in fields) {
				var variable = GetFieldAutoMappingVariable(name, questions);
				bool isMapped = true;
				if (variable == null) {
					variable = new Question();
					isMapped = false;
				}

				values.Add(new ImportationFieldMappingHelper {
					Position = i + 1,
					SourceColumn = i,
					SourceLength = name.Length,
					SourceFieldName = name,
					InterviewerFieldName = variable.Name,
					IsQuestion = variable.IsQuestion,
					IsMapped = isMapped
				});
				i++;
			}

			return values;
		}

		/// <summary>
		/// Retrieves the variable mapping for a field based on its name.
		/// </summary>
		/// <param name="fieldName">The name of the field to be auto mapped.</param>
		/// <param name="questions">The list of questions.</param>
		/// <returns>The variable mapping for the field.</returns>
		public static Question GetFieldAutoMappingVariable(string fieldName, List<Question> questions) {
			return questions.Where(v => v.Name.ToLower().Equals(fieldName.ToLower()) || v.Name.ToLower().Replace("$", "").Equals(fieldName.ToLower())).FirstOrDefault();
		}

		/// <summary>
		/// Converts a collection of objects to a DataTable.
		/// </summary>
		/// <typeparam name="T">The type of objects in the collection.</typeparam>
		/// <param name="list">The collection of objects to convert.</param>
		/// <returns>A DataTable representing the converted objects.</returns>
		public static DataTable ConvertToDataTable<T>(IEnumerable<T> list) {
			DataTable mapDataTable = new DataTable();
			if (list != null && list.Any()) {
				System.Reflection.PropertyInfo[] propertyInfos = typeof(T).GetProperties();
				foreach (var propertyInfo in propertyInfos) {
					mapDataTable.Columns.Add(new DataColumn(propertyInfo.Name, System.Nullable.GetUnderlyingType(propertyInfo.PropertyType) ?? propertyInfo.PropertyType));
				}

				foreach (var item in list) {
					object[] columnValues = new object[propertyInfos.Length];
					for (int i = 0; i < propertyInfos.Length; i++) {
						columnValues[i] = propertyInfos[i].GetValue(item);
					}

					mapDataTable.Rows.Add(columnValues);
				}
			}

			return mapDataTable;
		}

		public class ImportationFieldMappingHelper {
			public ImportationFieldMappingHelper() {
				Position = 1;
				SourceLength = 1;
				SourceColumn = 0;
				SourceFieldName = "";
				InterviewerFieldName = "";
				IsQuestion = false;
				IsMapped = false;
			}

			public int Position {
				get; set;
			}

			public int SourceLength {
				get; set;
			}

			public int SourceColumn {
				get; set;
			}

			public string SourceFieldName {
				get; set;
			}

			public string InterviewerFieldName {
				get; set;
			}

			public bool IsQuestion {
				get; set;
			}

			public bool IsMapped {
				get; set;
			}
		}
	}
}
