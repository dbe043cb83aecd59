using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;

namespace Torrira.Business.DataProcessing.Adaptor
{
	/// <summary>
	/// Base for respondent importers. Each Execute or preview call resets the shared state (ids,
	/// mapping, options, counters, observer), so one instance handles one import at a time.
	/// </summary>
	public abstract class DTSRespondentImporter
	{
		protected int currentSeed;
		protected int importedRecordsCount;
		protected int onlyImportedRecordsCount;
		protected DTSBaseImportTaskConfiguration options;
		protected DTSImportationDataMapCollection dataMapping;
		protected DTSTaskObserver observer;

		/// <summary>
		/// Gets or sets client id.
		/// </summary>
		public int ClientId { get; protected set; }

		/// <summary>
		/// Gets or sets project id.
		/// </summary>
		public int ProjectId { get; protected set; }

		/// <summary>
		/// Gets number of respondents imported.
		/// </summary>
		public long ImportedRecordsCount => importedRecordsCount;

		/// <summary>
		/// Gets number of respondents imported where responses were uploaded.
		/// </summary>
		public int OnlyImportedRecordsCount => onlyImportedRecordsCount;

		/// <summary>
		/// Insert new import wave.
		/// </summary>
		/// <param name="options">
		/// List of options used for importation task configuration.
		/// </param>
		/// <returns>
		/// Wave id.
		/// </returns>
		public abstract int InsertImportationWave(int clientId, int projectId, string sourceName, DTSBaseImportTaskConfiguration options);

		protected string questionnaireLanguage = "EN";
		protected bool recomputeQuotas = true;

		/// <summary>
		/// Main DTS method. It will transfer the respondent from the source to the destination using the respondentReader
		/// interface and the list of DTSImportationDataMap. This list is the configuration table between the
		/// source and the destination. The task configuration contains other general data needed for the transfer.
		/// </summary>
		/// <param name="clientId">Current client id.</param>
		/// <param name="projectId">Current project id.</param>
		/// <param name="respondentReader">Interface used to read respondents from source.</param>
		/// <param name="dataMapping">Map the source to the destination fields.</param>
		/// <param name="options">Task configuration data.</param>
		/// <param name="observer">Task observer used to retrieve the task status.</param>
		/// <param name="recomputeQuotas">Indicate whether to recompute quotas or not.</param>
		/// <param name="variablesCache">Object containing cached variables informations to speed up the import process.</param>
		public virtual DataSet ExecutePreview(int _clientId, int _projectId, DTSRespondentReader _respondentReader, DTSBaseImportTaskConfiguration _options)
		{
			// Preview runs with no task options and no observer; only the mapping and the
			// questionnaire's default language are loaded.
			ClientId = _clientId;
			ProjectId = _projectId;
			dataMapping = _options.ImportationDataMap;
			options = null;
			importedRecordsCount = 0;
			observer = null;
			questionnaireLanguage = DataContext.Current.Questionnaire[_projectId, 0].GetDefaultLanguage();
			var set = new DataSet();
			var dt = set.Tables.Add("ImportationPreview");
			// The new table has no columns yet, so this equals dataMapping.Count and the preview
			// gets one column per mapping entry.
			var nbColumns = dataMapping.Count - dt.Columns.Count;
			for (int i = 0; i < dataMapping.Count && i < nbColumns; i++)
			{
				// With auto-generation on, a blank destination name takes the source field name,
				// so this changes the shared mapping entry and not only the preview.
				if (string.IsNullOrWhiteSpace(dataMapping[i].InterviewerFieldName) && _options.AutoGenerateQuestions)
				{
					dataMapping[i].InterviewerFieldName = dataMapping[i].SourceFieldName;
				}
				dt.Columns.Add(dataMapping[i].InterviewerFieldName);
			}

			// The PIN column is added only if no mapped column already has that name; DataTable
			// column names are matched without regard to case.
			if (_options.AutoGeneratePIN && dt.Columns.IndexOf(_options.PINQuestion) == -1)
			{
				dt.Columns.Add(_options.PINQuestion);
			}

			return set;
		}

		public virtual void Execute(int _clientId, int _projectId, DTSRespondentReader _respondentReader,
			DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options,
			DTSTaskObserver _observer, bool recomputeQuotas, VariablesCache _variablesCache = null)
		{
			ClientId = _clientId;
			ProjectId = _projectId;
			dataMapping = _dataMapping;
			options = _options;
			importedRecordsCount = 0;
			onlyImportedRecordsCount = 0;
			observer = _observer;
			this.recomputeQuotas = recomputeQuotas;
			// The language must be set before CreateUnmappedVariables, which exports the library
			// question in this language.
			questionnaireLanguage = DataContext.Current.Questionnaire[_projectId, 0].GetDefaultLanguage();
			// Hidden questions are created only when auto-generation is on and at least one
			// mapping entry has no destination name.
			if (_options.AutoGenerateQuestions && dataMapping.OfType<DTSImportationDataMap>().Any(q => string.IsNullOrWhiteSpace(q.InterviewerFieldName)))
			{
				this.CreateUnmappedVariables();
			}
		}

		/// <summary>
		/// Creates a hidden text question for each unmapped source field that has no question of
		/// that name yet, and points the mapping at it. Entries with no source name, or whose name
		/// already exists as a question, are removed from the mapping.
		/// </summary>
		private void CreateUnmappedVariables()
		{
			using (var context = ContextProvider.GetQuestionnaireContext(this.ClientId, this.ProjectId, options.UserId, false))
			{
				var questionType = context.QuestionTypes.GetByName("TextAnswer");

				const string blockName = "IMPORTED_VARIABLES";
				// All generated questions go into one block. It is created at position 0 after
				// every existing item is moved down, so positions do not collide.
				var block = context.Blocks.GetByName(this.ProjectId, blockName);
				if (block == null)
				{
					//IE2-1051 - IE3 New library import variables and updated import execute to move the block to the top of the questionnaire structure and set the position to 0 to avoid overlapping positions when moving blocks down.
					EntitySortingHelper.MoveDownAllUnder(context.QuestionnaireVersion, 0);
					block = context.Blocks.CreateBlock(blockName, 0);
				}

				// New questions are appended after the block's highest position, or start at 0
				// when the block is empty.
				int position = block.Items.Count() > 0 ? block.Items.Max(o => o.Position) + 1 : 0;

				var dataService = new QuestionnaireDataService(context, options.UserId, false);
				//IE3-4426  Imported variable list is not recognized as unmapped variables during exectution.
				for (int i = dataMapping.Count - 1; i >= 0; i--)
				{
					// The loop runs backwards so RemoveAt(i) does not shift the entries still to
					// be visited.
					DTSImportationDataMap map = dataMapping[i];
					if (string.IsNullOrWhiteSpace(map.InterviewerFieldName))
					{
						string sourceFieldName = map.SourceFieldName;
						if (!string.IsNullOrWhiteSpace(sourceFieldName))
						{
							if (context.Questions.GetByName(this.ProjectId, null, sourceFieldName) == null)
							{
								map.InterviewerFieldName = sourceFieldName;
								// Every generated question is copied from the same library
								// question, so all of them have its text-answer layout.
								var question = ContextProvider.GetPublicContentContext().GetQuestionById(909);
								// Without a header row the name is built from the mapping index,
								// e.g. entry 3 becomes "Question_3". With a header row the source
								// column name is used.
								if (!options.SkipFirstRecord)
								{
									question.Name = $"Question_{i}";
								}
								else
								{
									//For unmapped renaming source column name with question name
									question.Name = sourceFieldName;
								}
								// The question is made inactive so it holds imported data without
								// being asked.
								question.Active = false;
								var questionSet = dataService.ExportSingleQuestion(question.Block?.Questionnaire, question, this.questionnaireLanguage);
								var importedQuestions = dataService.ImportQuestions(questionSet, block, position++);
								var newQuestion = importedQuestions.FirstOrDefault();
								if(newQuestion != null)
								{
									context.AppendChangeLogWithDescription(ChangeLogEventType.Copy, ChangeLogObjectType.Question, newQuestion.Id, newQuestion.Name, $"##ChangeLog_QuestionCopyFromLibrary:{newQuestion.Name};{question.Name}##");
								}
								// Changes are saved per question, so questions created before a
								// failure stay in the questionnaire.
								context.SaveChanges();
								// A mapped entry must stay in the list; only entries that could
								// not be mapped reach RemoveAt.
								continue; // skip the remove
							}
						}
						dataMapping.RemoveAt(i);
					}
				}
			}
		}

		/// <summary>
		/// Main Excel DTS method. It will transfer the respondent from the source to the destination using the respondentReader
		/// interface and the list of DTSImportationDataMap. This list is the configuration table between the
		/// source and the destination. The task configuration contains other general data needed for the transfer.
		/// </summary>
		/// <param name="clientId">Current client id.</param>
		/// <param name="projectId">Current project id.</param>
		/// <param name="respondentReader">Interface used to read respondents from source.</param>
		/// <param name="dataMapping">Map the source to the destination fields.</param>
		/// <param name="options">Task configuration data.</param>
		/// <param name="observer">Task observer used to retrieve the task status.</param>
		/// <param name="recomputeQuotas">Indicate whether to recompute quotas or not.</param>
		public virtual DataSet ExecuteExcelPreview(int _clientId, int _projectId, Excel.Reader _respondentReader, DTSBaseImportTaskConfiguration _options)
		{
			ClientId = _clientId;
			ProjectId = _projectId;
			dataMapping = _options.ImportationDataMap;
			options = null;
			importedRecordsCount = 0;
			observer = null;

			questionnaireLanguage = DataContext.Current.Questionnaire[_projectId, 0].GetDefaultLanguage();
			var set = new DataSet();
			var dt = set.Tables.Add("ImportationPreview");

			// The Excel preview is capped at 10 columns, plus an optional PIN column, whatever the
			// mapping size.
			var nbColumns = 10 - dt.Columns.Count;

			for (int i = 0; i < dataMapping.Count && i < nbColumns; i++)
			{
				var map = dataMapping[i];
				// Unlike the generic preview, blank destination names are not filled from the
				// source name here.
				dt.Columns.Add(map.InterviewerFieldName);
			}
			if (_options.AutoGeneratePIN && dt.Columns.IndexOf(_options.PINQuestion) == -1)
			{
				dt.Columns.Add(_options.PINQuestion);
			}
			return set;
		}

		public virtual void ExecuteExcel(int _clientId, int _projectId, Excel.Reader _respondentReader,
			DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options,
			DTSTaskObserver _observer, bool recomputeQuotas)
		{
			ClientId = _clientId;
			ProjectId = _projectId;
			dataMapping = _dataMapping;
			options = _options;
			importedRecordsCount = 0;
			onlyImportedRecordsCount = 0;
			observer = _observer;
			this.recomputeQuotas = recomputeQuotas;
			questionnaireLanguage = DataContext.Current.Questionnaire[_projectId, 0].GetDefaultLanguage();
		}
	}
}
