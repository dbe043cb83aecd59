/*
 * Validates an import's update key and unpacks its source archive so that later steps can pick
 * extracted files by extension. Execute runs ValidateImport first and extracts only when it
 * passes, while ExecutePreview extracts directly. ExtractArchive stores the sorted paths from a
 * .zip in extractedFilesInfo, which GetFirstExtractedFileWithExtension then scans. Every
 * extraction made by one instance uses the same UniqueFileKey.
 */
using Evsano.Data;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Torrira.Util;

namespace Torrira.Business.DataProcessing.Adaptor
{
    /// <summary>
    /// Description résumée de DTSBaseImportTask.
    /// </summary>
    [Serializable()]
    public class DTSBaseImportTask : DTSBaseTask
    {
        #region Variables Privées

        /// <summary>
        /// Paths from the latest .zip extraction; it keeps its previous contents, empty from the
        /// constructor, when the source yields no .zip.
        /// </summary>
        protected List<string> extractedFilesInfo;
        private string uniqueFileKey;
        #endregion

        #region Properties
        /// <summary>
        /// A GUID string made on first read and then reused, so all DecompressFiles calls of one
        /// instance receive the same key.
        /// </summary>
        protected string UniqueFileKey
        {
            get
            {
                if (uniqueFileKey == null)
                {
                    uniqueFileKey = Guid.NewGuid().ToString();
                }
                return uniqueFileKey;
            }
        }
        #endregion

        #region Constructeurs

        /// <summary>
        /// Constructeur
        /// </summary>
        public DTSBaseImportTask()
        {
            extractedFilesInfo = new List<string>();
        }

        #endregion

        #region Méthodes privées

        /// <summary>
        /// A .voa is unpacked beside itself and, if that yields files, the first returned path
        /// becomes the source. The .zip check then applies to that path, so a .voa holding a .zip
        /// leads to two extractions. Both extension checks ignore case.
        /// </summary>
        private void ExtractArchive(string _sourceFileName)
        {
            if (_sourceFileName.ToLower().EndsWith(".voa"))
            {
                List<string> allExtractedVoaFilesPath = Compresser.DecompressFiles(_sourceFileName, Path.GetDirectoryName(_sourceFileName), UniqueFileKey);
                if (allExtractedVoaFilesPath.Count > 0)
                {
                    _sourceFileName = allExtractedVoaFilesPath[0];
                }
            }

            //Si c'est un fichier zip (on decompresse)
            if (_sourceFileName.ToLower().EndsWith(".zip"))
            {
                extractedFilesInfo = new List<string>();
                List<string> allExtractedFilesPath = Compresser.DecompressFiles(_sourceFileName, Path.GetDirectoryName(_sourceFileName), UniqueFileKey);
                // The returned list becomes the field and is sorted in place, which fixes the
                // order the lookup scans.
                extractedFilesInfo = allExtractedFilesPath;
                extractedFilesInfo.Sort();
            }
        }

        /// <summary>
        /// Case-insensitive suffix match over the stored paths in order, e.g. ".TXT" matches
        /// "a.txt"; returns null for a null or empty extension or when nothing matches.
        /// </summary>
        protected string GetFirstExtractedFileWithExtension(string _extension)
        {
            if (!string.IsNullOrEmpty(_extension))
            {
                if (extractedFilesInfo != null && extractedFilesInfo.Count > 0)
                {
                    foreach (string fileInfo in extractedFilesInfo)
                    {
                        if (fileInfo.EndsWith(_extension, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return fileInfo;
                        }
                    }
                }
            }
            return null;
        }


        #endregion

        #region Méthodes publiques

        public virtual void Execute(
            int _clientId,
            int _projectId,
            DTSRespondentImporter _respondentImporter,
            DTSBaseImportTaskConfiguration _config,
            DTSTaskObserver _observer)
        {
            string message = "";
            if (ValidateImport(_clientId, _projectId, _config, out message))
            {
                ExtractArchive(_config.SourceFileName);
            }
            else
            {
                // The observer keeps the error as well as the caller receiving it.
                _observer.Error = new DTSTaskException(message, null);
                throw _observer.Error;
            }
        }

        public virtual DataSet ExecutePreview(int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config)
        {
            // No validation here; the base version extracts and returns null.
            ExtractArchive(_config.SourceFileName);

            return null;
        }

        /// <summary>
        /// Check some variables about update responses
        /// </summary>
        static bool ValidateImport(int _clientId, int _projectId, DTSBaseImportTaskConfiguration _config, out string _message)
        {
            // Only an updatable import keyed on a field other than $Q, $N or PIN is checked. The
            // query counts distinct respondents per answer value and keeps the largest: if
            // respondents 5 and 9 both answered "A", it returns 2 and validation fails.
            if (_config.CanUpdateRecords && _config.UpdateResponsesBaseField != "$Q" && _config.UpdateResponsesBaseField != "$N" && _config.UpdateResponsesBaseField != "PIN")
            {
                string sql = " SELECT MAX(CodeTotal) FROM "
                + " ( "
                + "	SELECT RpsContent , count(RpsContent) as CodeTotal "
                + " 	FROM "
                + " 		(SELECT DISTINCT RpsRespondent, RpsContent FROM Response WHERE RpsQuestion = @BaseField) tt1 "
                + "	GROUP BY RpsContent "
                + " ) tt2 ";
                using (SqlConnection cnn = DataContext.Config.GetProjectDatabaseConnection(_clientId, _projectId))
                {
                    cnn.Open();
                    using (SqlCommand cmd = new SqlCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("@BaseField", _config.UpdateResponsesBaseField);
                        object value = cmd.ExecuteScalar();

                        int count = 0;
                        // With no rows MAX gives NULL, read as DBNull, so the count stays 0 and
                        // the check passes.
                        if (!(value is DBNull))
                            count = (int)value;

                        if (count > 1)
                        {
                            _message = "##ImportUpdateKeyField_NotUnique##";
                            return false;
                        }
                    }
                }
            }

            _message = "";
            return true;
        }

        #endregion
    }
}
