/*
 * Sends interviewer respondent preview and import calls to one of two importers, picked on each
 * call by the UseBulkAsDefaultImporter option: false picks InterviewerRespondentImporterStandard
 * and true picks InterviewerRespondentImporterBulk. Each override creates a new instance and
 * passes its arguments on unchanged, so no state is kept between calls.
 */
using System.Data;
using Torrira.DTS.Adaptor;

namespace Torrira.DTS.Importation
{
    /// <summary>
    /// The dts interviewer respondent importer.
    /// </summary>
    public class InterviewerRespondentImporter : DTSRespondentImporter
    {
        /// <summary>
        ///  Default Constructor
        /// </summary>
        public InterviewerRespondentImporter()
        {
        }

        /// <summary>
        /// The execute preview.
        /// </summary>
        /// <param name="_respondentReader">The _respondent reader.</param>
        /// <param name="_options">The _options.</param>
        /// <returns>The <see cref="DataSet"/>.</returns>
        public override DataSet ExecutePreview(DTSRespondentReader _respondentReader, DTSBaseImportTaskConfiguration _options)
        {
            // Both Execute overloads use the same flag test, so for the same options the preview
            // comes from the importer that Execute would use. A null _options throws here before
            // any importer is created.
            if (!_options.UseBulkAsDefaultImporter)
            {
                var i = new InterviewerRespondentImporterStandard();
                return i.ExecutePreview(_respondentReader, _options);

            }

            // Reached only when the flag is true.
            var instance = new InterviewerRespondentImporterBulk();
            return instance.ExecutePreview(_respondentReader, _options);
        }

        /// <summary>
        /// The execute.
        /// </summary>
        /// <param name="_projectId">The _project id.</param>
        /// <param name="_respondentReader">The _respondent reader.</param>
        /// <param name="_dataMapping">The _data mapping.</param>
        /// <param name="_options">The _options.</param>
        /// <param name="_observer">The _observer.</param>
        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer)
        {
            if (!_options.UseBulkAsDefaultImporter)
            {
                var i = new InterviewerRespondentImporterStandard();
                i.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer);
                // Without this return the bulk importer would also run and import the same
                // respondents a second time.
                return;
            }

            var instance = new InterviewerRespondentImporterBulk();
            instance.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer);

        }

        /// <summary>
        /// Same dispatch as the overload above, with recomputeQuotas passed unchanged to whichever
        /// importer is chosen.
        /// </summary>
        public override void Execute(int _projectId, DTSRespondentReader _respondentReader, DTSImportationDataMapCollection _dataMapping, DTSBaseImportTaskConfiguration _options, DTSTaskObserver _observer, bool recomputeQuotas)
        {
            if (!_options.UseBulkAsDefaultImporter)
            {
                InterviewerRespondentImporterStandard i = new InterviewerRespondentImporterStandard();
                i.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer, recomputeQuotas);
                return;
            }

            InterviewerRespondentImporterBulk instance = new InterviewerRespondentImporterBulk();
            instance.Execute(_projectId, _respondentReader, _dataMapping, _options, _observer, recomputeQuotas);
        }
    }
}
