/*
 * Runs an import for a client and project by handing a Reader built from the configuration to the
 * respondent importer, and records the outcome on the observer. Execute and ExecutePreview follow
 * the same order: the base method, then Initialize, then a new Reader over the configured source
 * file. Execute imports through the configuration's data map, while ExecutePreview returns the
 * importer's DataSet instead.
 */
using System;
using System.Data;
 
namespace Torrira.Business.DataProcessing.Adaptor.SAV
{
    /// <summary>
    /// Import task
    /// </summary>
    public class ImportTask : DTSBaseImportTask, IDTSImportTask, IDTSTask
    {
        public override string SupportedFormat
        {
            get
            {
                return "";
            }
        }

        public override void Execute(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config, DTSTaskObserver observer)
        {
            base.Execute(clientId, projectId, respondentImporter, config, observer);
            // Base execution and Initialize both run before the Reader is constructed, so the
            // source file is only opened after that setup.
            this.Initialize(clientId, projectId, config, observer);
 
            try
            {
                // execute import tasks
                respondentImporter.Execute(clientId, projectId, new Reader(config), config.ImportationDataMap, config,  observer, true, null);
                // Success is set only when the importer returns without throwing.
                observer.Success = true;
            }
            catch (Exception e)
            {
                observer.Success = false;
                // The exception is wrapped for the observer and then rethrown, so callers still
                // see the original failure.
                observer.Error = new DTSTaskException(e.Message, e);
                throw;
            }
            finally
            {
                // Runs on success and failure alike, so the observer always ends at 100 percent
                // with a termination time, even after an error.
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100d;
            }
        }

        public override DataSet ExecutePreview(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config)
        {
            base.ExecutePreview(clientId, projectId, respondentImporter, config);
            // Preview passes a null observer, so no progress or outcome is recorded.
            this.Initialize(clientId, projectId, config, null);
            try
            {
                // execute import tasks
                return respondentImporter.ExecutePreview(clientId, projectId, new Reader(config), config);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DTSBaseImportTaskConfiguration ImportTaskConfiguration
        {
            get { return null; }
        }
    }
}
