/*
 * Unit of work for the client reporting database, with one repository per reporting entity type.
 * These cover questionnaires and their languages; questions, choices, variables, rows and columns,
 * each paired with its own text-entity repository; and report sources, configurations, section and
 * object configurations and filter conditions. It adds no operations of its own, so writes are
 * committed through the inherited SaveChanges.
 */
using Lorvelin.Model.ClientReportingDatabase;

namespace Evsano.Model.ReportingClient
{
    /// <summary>
    /// Entity types come from the Lorvelin root namespace, which is spelled differently from this
    /// interface's Evsano namespace. The spelling must match exactly for these references to
    /// resolve.
    /// </summary>
    public interface IUnitOfWork : Evsano.Model.IUnitOfWork
    {
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportChoice> ReportChoices { get; }
		/// <summary>
		/// Each Text entity sits in its own repository apart from the entity it is named after, so
		/// ReportChoiceTexts stands next to ReportChoices, and questions, columns, rows and
		/// variables are split the same way.
		/// </summary>
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportChoiceText> ReportChoiceTexts { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportQuestionnaire> ReportQuestionnaires { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportQuestion> ReportQuestions { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportQuestionText> ReportQuestionTexts { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportVariable> ReportVariables { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportConfigurationFilter> ReportConfigurationFilters { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportConfiguration> ReportConfigurations { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportSectionConfiguration> ReportSectionConfigurations { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportSource> ReportSources { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportQuestionnaireLanguage> ReportQuestionnaireLanguages { get; }
		/// <summary>
		/// ResponseFilterCondition is the only entity here without the Report prefix the other
		/// entity names carry.
		/// </summary>
		IRepository<Lorvelin.Model.ClientReportingDatabase.ResponseFilterCondition> ResponseFilterConditions { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportColumn> ReportColumns { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportColumnText> ReportColumnTexts { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportRow> ReportRows { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportRowText> ReportRowTexts { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportVariableText> ReportVariableTexts { get; }
		IRepository<Lorvelin.Model.ClientReportingDatabase.ReportObjectConfiguration> ReportObjectConfigurations { get; }
    }
}
