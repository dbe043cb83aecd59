/*
 * Imports respondents from a delimited text file through this namespace's Reader, either as a full
 * import reported on an observer or as a preview DataSet. Both paths run the base task and
 * initialise. They then give the importer a new Reader built from the configuration, together with
 * the configured column map; the full import passes no variable cache.
 */
using System;
using Torrira.Business.DataProcessing.DTS.Adaptor;

namespace Torrira.Business.DataProcessing.Adaptor.MarketSight
{
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
    {
        #region Constructor
        public ImportTask() { }
        #endregion

        #region Methods
        public override string SupportedFormat
        {
            get { return ""; }
        }

        public override void Execute(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config, DTSTaskObserver observer)
        {
            base.Execute(clientId, projectId, respondentImporter, config, observer);

            Initialize(clientId, projectId, config, observer);

            try
            {
                // The reader is built inside the try, so an invalid source path is also recorded
                // on the observer before being rethrown.
                respondentImporter.Execute(clientId, projectId, new Reader(config), config.ImportationDataMap, config, observer, true, null);
                observer.Success = true;
            }
            catch (Exception ex)
            {
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
                throw;
            }
            finally
            {
                // Termination time and 100% progress are set whether the import succeeded or
                // failed.
                observer.TerminatedOn = DateTime.Now;
                observer.ProgressPercentage = 100.00;
            }
        }
        public override System.Data.DataSet ExecutePreview(int clientId, int projectId, DTSRespondentImporter respondentImporter, DTSBaseImportTaskConfiguration config)
        {
            base.ExecutePreview(clientId, projectId, respondentImporter, config);

            // The preview runs without an observer.
            Initialize(clientId, projectId, config, null);

            try
            {
                return respondentImporter.ExecutePreview(clientId, projectId, new Reader(config), config);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public DTSBaseImportTaskConfiguration ImportTaskConfiguration
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
