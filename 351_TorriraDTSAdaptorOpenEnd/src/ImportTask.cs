/*
 * Imports an OPEN.CSV file back into a project database. Reader turns each data line into a
 * respondent, and each response becomes one call to sp_UpdateRespondentResponse, preceded by an
 * insert of the respondent if it does not yet exist. All lines run inside one transaction, which
 * is committed at the end or rolled back on the first error; that error is then stored on the
 * observer. ExecutePreview hands the same kind of Reader to the importer without writing anything.
 */
using System;
using Torrira.DTS.Configuration;
using System.Text;
using Torrira.Common.DataAccessLayer;
using System.IO;
using System.Data;

namespace Torrira.DTS.Adaptor.OpenEnd
{
    /// <summary>
    /// Summary description for ImportTask.
    /// </summary>
    public class ImportTask : DTSBaseImportTask
    {
		
        /// <summary>
        /// Arguments are project, user, a zero, respondent id, question alias, matrix index,
        /// mention index, content, open-end text, two zeros and the source name. Text values go
        /// into quoted literals, so they are escaped first.
        /// </summary>
        private const string SQL_UpdateResponse = "exec sp_UpdateRespondentResponse {0},{1},{2},'{3}','{4}',{5},{6},N'{7}',N'{8}',{9},{10},N'{11}';";
        public const string ImportationSource = "Importation";


        private int currentLanguage;

        public ImportTask()
        {
        }	
        public override string SupportedFormat
        {
            get
            {
                return "OPEN.CSV";
            }
        }
			
        public override void Execute(string _sourceFileName, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer)
        {
            base.Execute(_sourceFileName , _respondentImporter , _config , _observer);

            base.Initialize(_config , _observer);
            
            // A path that does not exist locally is retried as the same file name under the
            // configured file server path.
            if (!File.Exists(_sourceFileName))
            {
                _sourceFileName = Path.Combine(_config.FileServerPath,Path.GetFileName(_sourceFileName));
            }

            // Language written into new respondent rows; defaults to 0.
            currentLanguage = config.GetIntParameter("CurrentImportLanguage", 0);

            VxDbClient dbClient = Configuration.DataAccess.GetProjectDbClient(_config.ProjectId);
            
            dbClient.PersistableConnection = true;
            try
            {
                dbClient.BeginTransaction();
                StringBuilder strBuilder = new StringBuilder(); 

                Reader responseReader = new Reader(_sourceFileName , _config);
				while (responseReader.Read() == true)
				{
					observer.ProgressPercentage = responseReader.Progress;                
					
					// "$Q" holds the respondent id taken from the file's second column by Reader.
					string currResId = responseReader.Current.GetValue("$Q", "");

					//prepend zeros
					if (currResId.Length < 10)
					{
						// For example, "123" becomes "0000000123"; ids of ten or more characters
						// are unchanged.
						currResId = currResId.PadLeft(10, '0');
					}

					DTSResponse[] responseList = System.Linq.Enumerable.ToArray(responseReader.Current.GetResponses(true));

					foreach (DTSResponse rsp in responseList)
					{
						strBuilder.Append(string.Format(SQL_UpdateResponse,
							_config.ProjectId,_config.UserId,
							0,
							EscapeSql(currResId),
							EscapeSql(rsp.QuestionAlias),
							rsp.MatrixIndex , rsp.MentionIndex , rsp.Content.Replace("'" , "''") , rsp.Openend.Replace("'" , "''") , 0 , 0 , ImportationSource) + "\r\n");
					}

					// A line with no responses runs no SQL. Otherwise the respondent insert is put
					// first so the row exists before the updates, and the builder is cleared for
					// the next line.
					if (strBuilder.Length > 0)
					{
						strBuilder.Insert(0 , this.GetInsertRespondentSqlQuery(currResId));
						dbClient.ExecuteNonQuery(strBuilder.ToString());
						strBuilder.Length = 0;
					}
				}
                dbClient.CommitTransaction();
                observer.Success = true;
            }
            catch (Exception ex)
            {
                // Rollback undoes every line imported so far, not only the failing one.
                dbClient.RollBackTransaction();
                observer.Success = false;
                observer.Error = new DTSTaskException(ex.Message, ex);
            }

            dbClient.CloseConnection();

            observer.TerminatedOn = DateTime.Now;
            observer.ProgressPercentage = 100;
        }

        private static string EscapeSql(string _value)
        {
            if (_value == null)
                return null;

            return _value.Replace("'", "''");
        }
			
        /// <summary>
        /// Builds an IF NOT EXISTS block that inserts a respondent row only when the id is new. It
        /// uses the current language, the user's time zone and id, the project id and the current
        /// UTC time. The id is also written to ResSeed, and ResCompleted is set to 1.
        /// </summary>
        private string GetInsertRespondentSqlQuery(string _respondentId)
        {
            _respondentId = EscapeSql(_respondentId);

            return @"IF NOT EXISTS (SELECT ResRespondent FROM dbo.respondent WHERE ResRespondent = '" + _respondentId + @"' ) BEGIN 
    INSERT INTO dbo.respondent
    (
        ResRespondent, 
        ResLanguage, 
        ResTimeZone, 
        ResCallbackDate,
        ResIntervCall, 
        ResTimeSlot, 
        ResCallCount, 
        ResLastCallDate,
        ResVersion, 
        ResPriority, 
        ResCompleted, 
        ResConfidPhone,
        ResSeed, 
        Resphone, 
        ResCodeResult,
        ResWaveNo, 
        ResBlocked, 
        ResCompPredictive,
        ResCall, 
        ResMonitored, 
        ResLastCompQuest,
        ResPreviousCallDate,
        ResWaveImportNo,
        projectid,
        modifiedby,
        modified,
        collectmode
    )
    VALUES
    (
        '" + _respondentId + @"', 
        " + currentLanguage.ToString() + @",
        " + config.UserTimeZone.ToString() + @",
        0,
        " + config.UserId.ToString() + @",
        0,
        0,
        null,
        null,
        0,
        1,
        null,
        '" + _respondentId + @"',
        null,
        null,
        0,
        0,
        0,
        0,
        0,
        0,
        null,
        0,
        " + config.ProjectId.ToString() + @",
        " + config.UserId.ToString() + @",
        GETUTCDATE(), 
        0
    )
END ";


            }
            
			/// <summary>
			/// Builds a preview through the importer and rethrows any failure wrapped in
			/// DTSTaskException; no observer is passed to Initialize.
			/// </summary>
			public override System.Data.DataSet ExecutePreview(string _sourceFileName , DTSRespondentImporter _respondentImporter , DTSBaseImportTaskConfiguration _config)
			{
				base.ExecutePreview(_sourceFileName , _respondentImporter , _config);
            
				base.Initialize(_config , null);
            
				try
				{
					return _respondentImporter.ExecutePreview(new Reader(_sourceFileName , _config) , _config);
				}
				catch(Exception ex)
				{
					throw new DTSTaskException(ex.Message , ex);
				}
			}
    }
}
