/*
 * Imports respondents from an EvsanoSurvey export, made of a data XML file and an optional
 * companion file ending in "_structure.xml", and can also import quota definitions from that
 * companion file. Execute picks the data file from the extracted files, derives the structure file
 * name, rebuilds the field map when ImportAllFields is set, runs the respondent importer through
 * Reader, and then calls ImportProjectSettings. ImportProjectSettings passes the structure file to
 * ImportQuotaSettings only when the "ImportQuotas" parameter is true. ExecutePreview finds the
 * data file inside a zip, reads the export version, builds a similar field map and returns the
 * importer's preview DataSet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Torrira.Business.DataProcessing.Quotas;
using Torrira.Common.Sql;
using System.Xml;
using Torrira.SAT.BLL.DataServices;
using System.Data;
using Torrira.SAT.BLL;
using Evsano.API.SAT;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API;
using Evsano.API.Enums;
using System.Collections;


namespace Torrira.Business.DataProcessing.Adaptor.EvsanoSurvey
{
    public class ImportTask : DTSBaseImportTask, IDTSImportTask
	{
        /// <summary>
        /// Suffix that marks the structure file; a data file "a.xml" pairs with "a_structure.xml".
        /// </summary>
        const string XMLSTRUCTUREFILE_EXTENTION = "_structure.xml";

        private const string ZIPFILE_EXTENSION = ".zip";
        private const string XMLFILE_EXTENSION = ".xml";
        
        public ImportTask()
		{
		}

        #region DTSBaseImportTask members

        public override string SupportedFormat
        {
            get { return "EvsanoSurvey"; }
        }

        /// <summary>
        /// Loads the stored global quotas, quota settings and strata into one DataSet, then merges
        /// the structure file into it and writes all three back. Returns without doing anything if
        /// the file is missing or empty; any exception after parsing starts is caught and not
        /// rethrown, so the caller sees no failure.
        /// </summary>
        void ImportQuotaSettings(string _structFileName)
        {

            XmlTextReader xmlreader = null;
            if (!File.Exists(_structFileName))
            {
                return;
            }
            StreamReader stReader = new StreamReader(_structFileName);
            // An empty file is rejected here because XmlDocument.Load would otherwise throw for a
            // missing root element.
            if (stReader.BaseStream.Length <= 0)
            {
                stReader.Close();
                return;
            }
            try
            {

                xmlreader = new XmlTextReader(stReader);
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                xmlreader.XmlResolver = null;
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlreader);

                QuotasDefinition quotaslocal = new QuotasDefinition();
                DataSet quotasds = new DataSet();

                // load all the current definitions needed in order to let DataAdapter do the ADD or UPDATE operation
                quotaslocal.FillGlobalQuotas(ClientId, ProjectId, quotasds, EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table);
                quotaslocal.FillQuotasSettings(ClientId, ProjectId, quotasds, EvsanoSurveyAdaptorSharedInfo.QuotaSettings_Table);
                quotaslocal.FillStratum(ClientId, ProjectId, quotasds, EvsanoSurveyAdaptorSharedInfo.QuotasStratum_Table);
               
                XmlNodeList QtGlobalQtNodes = xmlDoc.SelectNodes(EvsanoSurveyAdaptorSharedInfo.QtGlobalQtXPathString);
                XmlNodeList QtSettingsNodes = xmlDoc.SelectNodes(EvsanoSurveyAdaptorSharedInfo.QtSettingsXPathString);
                XmlNodeList QtStratumNodes = xmlDoc.SelectNodes(EvsanoSurveyAdaptorSharedInfo.QtStratumXPathString);
                
                // Every stored stratum is marked for deletion, so the strata in the file replace
                // the stored set instead of merging with it. The rows are copied to a list first
                // so the loop does not enumerate the collection that Delete changes.
                foreach (DataRow stratumRow in quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.QuotasStratum_Table].Rows.Cast<DataRow>().ToList())
                {
                    stratumRow.Delete();
                }

                // here comes the global quotas definition update
                if (QtGlobalQtNodes.Count > 0)
                {
                    // Only the first GlobalQuotas element is used; each child element name must
                    // match a column name, or the indexer throws and the outer catch ends the
                    // import.
                    DataRow gQuotaRow = quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table].NewRow();
                    XmlNode gQtCol = QtGlobalQtNodes[0];
                    if (gQtCol.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode fieldnode in gQtCol.ChildNodes)
                        {
                            gQuotaRow[fieldnode.Name] = fieldnode.InnerText;
                        }

                        // When a stored row exists, only QtStratum and QtQuota are copied onto it
                        // so the save updates that row; otherwise the new row is added and
                        // inserted.
                        if (quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table].Rows.Count > 0)
                        {
                            quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table].Rows[0]["QtStratum"] = gQuotaRow["QtStratum"];
                            quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table].Rows[0]["QtQuota"] = gQuotaRow["QtQuota"];
                        }
                        else
                        {
                            quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table].Rows.Add(gQuotaRow);
                        }
                    }
                }

                // here comes stratums definition update

                int qtStratumIndex = 1;
                // Strata are renumbered by their order in the file, whatever QtStratum value they
                // carry; three Stratum elements holding 5, 9 and 2 are stored as 1, 2 and 3.
                if (QtStratumNodes.Count > 0)
                {
                    foreach (XmlNode lSchCol in QtStratumNodes)
                    {
                        DataRow qtStratumRow = quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.QuotasStratum_Table].NewRow();

                        foreach (XmlNode fieldnode in lSchCol.ChildNodes)
                        {
                            if (fieldnode.Name.Equals("QtStratum"))
                            {
                                // The running position replaces the file's QtStratum value.
                                qtStratumRow[fieldnode.Name] = qtStratumIndex.ToString();
                            }
                            else if (fieldnode.Name.Equals("QtOnline") || fieldnode.Name.Equals("QtFrequence") || fieldnode.Name.Equals("QtUnused"))
                            {
                                // all the currently imported quotas will be initialized for resetting
                                qtStratumRow[fieldnode.Name] = "0";
                            }
                            else
                            {
                                qtStratumRow[fieldnode.Name] = fieldnode.InnerText;
                            }
                        }

                        quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.QuotasStratum_Table].Rows.Add(qtStratumRow);
                        qtStratumIndex++;
                    }
                }

                // here comes project settings definition update
                if (QtSettingsNodes.Count > 0)
                {
                    // Settings are matched on the INSSECTION and INSIDENT pair: a match updates
                    // the stored row, and anything else is added as a new row.
                    foreach (XmlNode lSchCol in QtSettingsNodes)
                    {
                        DataRow settingsRow = quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.QuotaSettings_Table].NewRow();

                        foreach (XmlNode fieldnode in lSchCol.ChildNodes)
                        {
                            if (fieldnode.Name.Equals("modified"))
                            {
                                // The file's modified value is ignored and the import time in UTC
                                // is stored.
                                settingsRow[fieldnode.Name] = DateTime.UtcNow;
                            }
                            else
                            {
                                settingsRow[fieldnode.Name] = fieldnode.InnerText;
                            }
                        }

                        // Single quotes are doubled as DataTable.Select expressions require; a
                        // value a'b becomes 'a''b' inside the filter.
                        DataRow[] tmprows = quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.QuotaSettings_Table].Select(
                                            string.Concat("INSSECTION = '", settingsRow["INSSECTION"].ToString().Replace("'", "''"), "' AND INSIDENT = '", settingsRow["INSIDENT"].ToString().Replace("'", "''"), "'"));


                        // On a match only INSVALUE and modified change; the other columns read
                        // from the file are dropped along with settingsRow.
                        if (tmprows.Length > 0)
                        {
                            tmprows[0]["INSVALUE"] = settingsRow["INSVALUE"];
                            tmprows[0]["modified"] = DateTime.UtcNow;
                        }
                        else
                        {
                            quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.QuotaSettings_Table].Rows.Add(settingsRow);
                        }
                      
                    }
                }

                // Global quotas are written first, then settings stamped with the importing user,
                // then the stratum table, including its deleted rows, goes to
                // QuotaDataService.Import.
                quotaslocal.UpdateGlobalQuotas(ClientId, ProjectId, quotasds, EvsanoSurveyAdaptorSharedInfo.GlobalQuotas_Table);
                quotaslocal.UpdateQuotasSettings(ClientId, ProjectId, config.UserId, quotasds, EvsanoSurveyAdaptorSharedInfo.QuotaSettings_Table);
                new QuotaDataService().Import(quotasds.Tables[EvsanoSurveyAdaptorSharedInfo.QuotasStratum_Table], ClientId, ProjectId, config.UserId, config.UserLanguage); 
            
                xmlreader.Close();

            }
            catch (XmlException )
            {
                xmlreader.Close();
            }
            catch (Exception )
            {
                xmlreader.Close();
            }
        }

        /// <summary>
        /// Gate for the quota import; the file check is repeated here because the method is public.
        /// </summary>
        public void ImportProjectSettings(string _structureFileName)
        {
            if (!File.Exists(_structureFileName))
            {
                return;
            }

            // The parameter defaults to false, so quotas are imported only when a configuration
            // sets it.
            if (config.GetBoolParameter("ImportQuotas", false))
            {
                this.ImportQuotaSettings(_structureFileName);
            }
        }

		#region DTSImportTask members
    
		public override void Execute( int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config, DTSTaskObserver _observer )
		{
			base.Execute (_clientId, _projectId,_respondentImporter, _config, _observer );
            
            // 1st search for exported xml
            string searchString = XMLFILE_EXTENSION;
        
            // sort the string array
            if (this.extractedFilesInfo.Count > 0) this.extractedFilesInfo.Sort();
            // After the sort, the first file ending in ".xml" that is not a structure file becomes
            // the source; extracted "a.xml" and "a_structure.xml" give "a.xml". If none matches,
            // SourceFileName keeps the uploaded name.
            foreach (string _fileinfo in this.extractedFilesInfo)
            {
                // the validity is the case insensitivity check
                bool valid = (_fileinfo.ToLower().EndsWith(XMLSTRUCTUREFILE_EXTENTION));
                if( _fileinfo.ToLower().EndsWith(searchString) && !valid) {
                    _config.SourceFileName = _fileinfo;
                    break;
                }
            }

            string quotasFileName = string.Empty;

            // For a data file the structure name is derived from it: "x\a.xml" becomes
            // "x\a_structure.xml". LastIndexOf is case-sensitive here, so a name ending in ".XML"
            // leaves quotasFileName empty and quotas are skipped.
            if (!_config.SourceFileName.ToLower().Trim().EndsWith(XMLSTRUCTUREFILE_EXTENTION))
            {
                int _locIndex = _config.SourceFileName.LastIndexOf(searchString);
                if (_locIndex > -1)
                {
					quotasFileName = _config.SourceFileName.Substring(0, _locIndex) + XMLSTRUCTUREFILE_EXTENTION ;
                }
            } else // scenario when uploading non zip file
            {
                // When the upload is the structure file itself, the two names swap roles:
                // "a_structure.xml" becomes the quotas file and "a.xml" the respondent source.
                quotasFileName = _config.SourceFileName;
                int _locIndex = _config.SourceFileName.LastIndexOf(XMLSTRUCTUREFILE_EXTENTION);
				_config.SourceFileName = _config.SourceFileName.Substring(0, _locIndex) + XMLFILE_EXTENSION ;
         
            }

            // Quotas are imported later only if the derived file actually exists on disk.
            bool bQuotasAvailable = (quotasFileName != string.Empty && File.Exists(quotasFileName));

			Reader adaptorReader = null;
            
            Initialize(_clientId, _projectId, _config, _observer);

			try
			{
                // With ImportAllFields the map is rebuilt from scratch: fixed system fields first,
                // then every questionnaire variable mapped to a column of the same name.
                if (_config.ImportAllFields)
                {
                    _config.ImportationDataMap.Clear();

                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$Q", "resrespondent"));

					// The language column name depends on the export version; Acuity3 exports use
					// LANG.
					if ( config.ExportationVersion == ExtractionVersion.Acuity3.ToString() )
					{
						_config.ImportationDataMap.Add(new DTSImportationDataMap("$L", "LANG"));
					}
					else
					{
						_config.ImportationDataMap.Add(new DTSImportationDataMap( "$L", "reslanguage"));
					}
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$TZONE", "restimezone"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$EMAIL", "resemail"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$PHONE", "resphone"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$PIN", "respin"));

					using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(ClientId, ProjectId, _config.UserId, false))
					{
					    IList<IVariable> variables = context.Variables.GetAllVariables(false,false,false).ToList();
					    if ((variables != null)&&(variables.Count > 0))
					    {
					        foreach (IVariable variable in variables)
					        {
					            _config.ImportationDataMap.Add(new DTSImportationDataMap(variable.Name, variable.Name));
					        }
					    }
					}
                }

				adaptorReader = new Reader(_config);
				// Respondents are imported before quotas, so an exception here skips the quota
				// import.
				_respondentImporter.Execute( ClientId, ProjectId, adaptorReader, _config.ImportationDataMap, _config, _observer, true, null );

                if (bQuotasAvailable)
                {
                    this.ImportProjectSettings(quotasFileName);
                }

				// Success is set only when both imports return; the quota step swallows its own
				// errors and cannot clear it.
				observer.Success			= true;
			}
			catch ( Exception err )
			{
				// The failure is recorded on the observer and then rethrown with its stack trace
				// intact.
				observer.Success			= false;																							
				observer.Error				= new DTSTaskException( err.Message, err );
				throw;
			}
			finally
			{
				// Runs on success and failure alike, so the observer always ends at 100 percent
				// with an end time, and the reader is closed.
				observer.TerminatedOn		= DateTime.Now;
				observer.ProgressPercentage	= 100;

				if ( adaptorReader != null )
				{
					adaptorReader.Close();
				}
			}
		}

		/// <summary>
		/// Preview of the import: resolves the data file, reads the export version and asks the
		/// importer for a preview DataSet, leaving the data unchanged.
		/// </summary>
		public override DataSet ExecutePreview( int _clientId, int _projectId, DTSRespondentImporter _respondentImporter, DTSBaseImportTaskConfiguration _config  )
		{
			base.ExecutePreview (_clientId, _projectId,_respondentImporter, _config );
            // in the case there's a zip file the extracted files will be found in extractedFilesInfo
            // go back in the files inside and read the newly explested xml file instead

            if (_config.SourceFileName.ToLower().EndsWith(ZIPFILE_EXTENSION))
            {
                if (this.extractedFilesInfo.Count > 0)
                {
                    int idx = 0;

                    string lastInfo = this.extractedFilesInfo[idx];
                    // Skips entries that are not ".xml" or that contain the structure suffix. If
                    // none qualifies, the loop stops at the last entry and that name is used; for
                    // "a_structure.xml" and "b.txt" the source becomes "b.txt".
                    while (!lastInfo.EndsWith(XMLFILE_EXTENSION) || lastInfo.Contains(XMLSTRUCTUREFILE_EXTENTION))
                    {
                        idx++;
                        if (idx < this.extractedFilesInfo.Count)
                        {
                            lastInfo = this.extractedFilesInfo[idx];
                        }
                        else
                            break;

                    }
                    _config.SourceFileName = lastInfo;
                }
                else
                {
                    // A zip that yields no extracted files is rejected with a message token.
                    throw (new Exception("##ErrorMessage_EmptyArchiveFile##"));
                }
            }
			

            DataSet dsReturn = null;
			Reader adaptReader = null;
			
            Initialize (_clientId, _projectId, _config, null );

			try
			{
				adaptReader = new Reader(_config);

				// The export version is taken from the file itself before the field map is built.
				_config.ExportationVersion = adaptReader.ReadVesion();

                if (_config.ImportAllFields)
                {
                    // Unlike Execute, the preview map has no "$Q" to resrespondent entry.
                    _config.ImportationDataMap.Clear();

					if ( config.ExportationVersion == ExtractionVersion.Acuity3.ToString() )
					{
						_config.ImportationDataMap.Add(new DTSImportationDataMap("$L", "LANG"));
					}
					else
					{
						_config.ImportationDataMap.Add(new DTSImportationDataMap("$L", "reslanguage"));
					}
					_config.ImportationDataMap.Add(new DTSImportationDataMap("$TZONE", "restimezone"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$EMAIL", "resemail"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$PHONE", "resphone"));
                    _config.ImportationDataMap.Add(new DTSImportationDataMap("$PIN", "respin"));

					using (IQuestionnaireContext context = ContextProvider.GetQuestionnaireContext(ClientId, ProjectId, _config.UserId, false))
					{
					    IList<IVariable> variables = context.Variables.GetAllVariables(false,false,false).ToList();
					    if ((variables != null)&&(variables.Count > 0))
					    {
					        foreach (IVariable variable in variables)
					        {
					            _config.ImportationDataMap.Add(new DTSImportationDataMap(variable.Name, variable.Name));
					        }
					    }
					}
                }
				dsReturn = _respondentImporter.ExecutePreview( ClientId, ProjectId, adaptReader, _config );
			}
			catch ( Exception )
			{
				// Rethrown unchanged; the finally block still closes the reader.
				throw;
			}
			finally
			{
				if ( adaptReader != null )
				{
					adaptReader.Close();
				}
			}

			return dsReturn;
		}

		#endregion

		#endregion
	}
}
