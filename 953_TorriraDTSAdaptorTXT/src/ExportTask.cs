/*
 * Exports respondents from a DTS respondent XML file into a fixed-width text stream, then writes
 * companion definition files for statistics packages. Execute reads the settings, creates the
 * encoder, loads the questionnaire and starts the XML reader. The reader raises an event for each
 * respondent, which OnReadRespondent passes to ExportRespondent. There GetFieldValue and the
 * Format helpers build padded fields, and WriteLine encodes each finished line to the output
 * stream. The encoder, variable list, questionnaire and respondent count are shared instance
 * state, so they are set before reading starts. The definition files are written only after
 * reading, once respondantCount holds the total.
 */
using System;
using System.Text;
using System.Data;
using System.Xml;
using System.IO;
using Torrira.Business.Questionnaire;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.Data;
using System.Collections;

namespace Torrira.DTS.Adaptor.TXT
{
	/// <summary>
	/// Export task implementation for the TXT adaptor.
	/// </summary>
	public class ExportTask : DTSBaseTask, IDTSExportTask
	{
		/// <summary>
		/// Chooses where open-end texts go when IncludeOpenEnds is set; parsed by name from the
		/// OpenEndDisposition parameter.
		/// </summary>
		public enum OpenEndDisposition
		{
			/// <summary>
			/// Each mention's open end is written as its own line after the respondent's record
			/// lines, one line per matrix entry and mention slot.
			/// </summary>
			OnSeparateLine,
			/// <summary>
			/// Open ends are appended inside the variable's own field, after all its answer codes,
			/// each padded to openEndLenght characters.
			/// </summary>
			InTheRecord,
		}

		#region Private member variables
		private string endOfLineDelimitor;
		private string fieldDelimitor;
		private string outputEncoding;
		private bool alwaysEncloseFields;
		private bool callHistoric;
		private string selectedLanguage;
		private bool openEnds;
		private bool tripleS;
		private bool tripleSXML;
		private bool spss;
		private bool sas;
		private bool cosi;
		private bool quantumAxix;
		private bool statXP;
		private bool adl;
		private bool reducedQuestionnaireNumber;
		private bool stripHtml;
		/// <summary>
		/// Read from MaxRecordWidth and used only when the ADL definition file is written.
		/// </summary>
		private int maxRecWidth;
		private DtsRespondentXmlReader.DTSXMLReader dtsXmlReader = null;
		private DBQuestionnaire dBQuestionnaire = null;
		
		/// <summary>
		/// Working copy of the configured export variables; it fixes the order in which fields are
		/// placed on each record.
		/// </summary>
		private ArrayList variablesToExport = new ArrayList();
		
		private Stream outputStream = null;
		private Encoding encoder = null;
		/// <summary>
		/// Incremented once per respondent by ExportRespondent and not reset by Execute; the
		/// definition writers receive it as the respondent total.
		/// </summary>
		private int respondantCount;
		private OpenEndDisposition openEndDisposition;
		/// <summary>
		/// Width in characters of one open-end slot; blank slots and truncated texts both use it.
		/// </summary>
		private int openEndLenght = 0;
	    #endregion

		/// <summary>
		/// Instantiates the task.
		/// </summary>
		public void Execute(string _sourceFileName, Stream _output, DTSBaseExportTaskConfiguration _config, DTSTaskObserver _observer)
		{
			outputStream = _output;
            // The parameter reads below go through the inherited config member rather than
            // _config.
            Initialize(_config, _observer);

            // sets class member variables with config values
            selectedLanguage = config.GetParameter("SelectedLanguage");
            fieldDelimitor = "";
            outputEncoding = config.GetStringParameter("Encoding", System.Text.Encoding.Default.WebName); 
            endOfLineDelimitor = config.GetStringParameter("EOLDelimitor", "\r\n"); 
            alwaysEncloseFields = config.GetBoolParameter("AlwaysEncloseFields", false);
            callHistoric = config.GetBoolParameter("IncludeCallHistory", false);
            openEnds = config.GetBoolParameter("IncludeOpenEnds", false);
            tripleS = config.GetBoolParameter("TripleS", false);
            tripleSXML = config.GetBoolParameter("TripleSXML", false);
            spss = config.GetBoolParameter("SPSS", false);
            sas = config.GetBoolParameter("SAS", false);
            cosi = config.GetBoolParameter("COSI", false);
            adl = config.GetBoolParameter("ADL", false);
            quantumAxix = config.GetBoolParameter("QuantumAxix", false);
            statXP = config.GetBoolParameter("StatXP", false);
            reducedQuestionnaireNumber = config.GetBoolParameter("ReducedQuestionnaireNumber", false);
            stripHtml = config.GetBoolParameter("StripHtml",false);
            maxRecWidth = config.GetIntParameter("MaxRecordWidth", 0);
            
            // The value must name OnSeparateLine or InTheRecord; because this parse is outside the
            // try, an invalid value throws out of Execute instead of being recorded on the
            // observer.
            openEndDisposition = (OpenEndDisposition)Enum.Parse(typeof(OpenEndDisposition), config.GetParameter("OpenEndDisposition"));
            openEndLenght = config.GetIntParameter("OpenEndLenght", 0);

			try
			{
				// An unknown encoding name throws here and is reported through the catch below.
				CreateEncoder();

				// The byte-order mark is written only when the encoding's web name matches UTF-8,
				// and it comes before any record.
				if (outputEncoding == System.Text.Encoding.UTF8.WebName)
				{
					WriteBOM_UTF8(outputStream);
				}
				
				this.dBQuestionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);
				variablesToExport.Clear();
				variablesToExport.AddRange(ExportTaskConfiguration.ExportVariables);
				// Runs before reading so that every record uses the adjusted widths.
				AdjustVariableField();

				dtsXmlReader = new DtsRespondentXmlReader.DTSXMLReader(_sourceFileName);
				// Records are written while Read runs, since each respondent read raises this
				// event.
				dtsXmlReader.OnRespondentRead += this.OnReadRespondent;				
				dtsXmlReader.Read(observer);
            
				// Success depends only on the reader's final status; any other status is reported
				// with the reader's last exception.
				if (dtsXmlReader.Status == DTSXMLReader.DTSXMLReaderStatus.Finished)
				{
                    observer.Success = true;
				}
				else
				{
					observer.Success = false;
					observer.Error = new DTSTaskException(dtsXmlReader.LastException.Message, dtsXmlReader.LastException );
				}
				// Runs after reading so that respondantCount holds the total number of exported
				// respondents.
				WriteDefinitionFile(_sourceFileName,_config);
				dtsXmlReader.Close();
			}
			catch (Exception ex)
			{
				observer.Success = false;
				observer.Error = new DTSTaskException(ex.Message, ex);
			}
			finally
			{
				dtsXmlReader = null;
				variablesToExport.Clear();
				dBQuestionnaire = null;
				encoder = null;
			}
			
			// The caller's stream is flushed and closed here, so it cannot be reused after Execute
			// returns.
			outputStream.Flush();
			outputStream.Close();
			outputStream = null;
			observer.TerminatedOn = DateTime.Now;
		   observer.ProgressPercentage = 100;
		}

		/// <summary>
		/// Forces a field width of 10 on every variable that is both a system information variable
		/// and the project-name variable.
		/// </summary>
		private void AdjustVariableField() 
		{
			for ( int i = 0; i < variablesToExport.Count; i++) 
			{
				DTSExportVariable dtsVar = (DTSExportVariable) variablesToExport[i];
				if ((dtsVar is DTSExportSystemInformationVariable) && (dtsVar is DTSExportVariableProjectName)) 
				{
					dtsVar.FieldLength = 10;
				}
			}
		}

        /// <summary>
        /// For writing the definition file
        /// </summary>
		private void WriteDefinitionFile(string _sourceFileName, DTSBaseExportTaskConfiguration _config)
		{
            string fileName = "";
            #region SPL
            // The .spl file is written on every export; the other definition files depend on their
            // flags. Each name is made by replacing ".xml" in the source name, so "survey.xml"
            // gives "survey.spl".
            SPLExport srlExport = new SPLExport(encoder);
            fileName = _sourceFileName.Replace(".xml", ".spl");
            FileStream SPLFile = new FileStream(fileName, FileMode.Create);

            srlExport.CreateFile(SPLFile, fileName, respondantCount, _config);
            SPLFile.Close();
            #endregion
            #region Triple S
            if (tripleS)
			{
				TripleSExport tripleSExport = new TripleSExport(encoder);
				fileName = _sourceFileName.Replace(".xml", ".SSS");
				FileStream tripleSXMLFile = new FileStream(fileName, FileMode.Create);
				tripleSExport.WriteHeader(tripleSXMLFile, this.ExportTaskConfiguration.ExportVariables);

				tripleSExport.CreateFile(tripleSXMLFile, this.ExportTaskConfiguration.ExportVariables, config.ProjectId, this.selectedLanguage, stripHtml, openEndLenght, openEndDisposition, openEnds);
				tripleSXMLFile.Close();	
			}

			if (this.tripleSXML)
			{
                TripleSExport tripleSExport = new TripleSExport(encoder);
				fileName = _sourceFileName.Replace(".xml", ".SSS.xml");
				
				// The Triple-S XML text is built in memory and parsed into an XmlDocument, so the
				// file is written indented with the chosen encoding.
				StringBuilder sb = new StringBuilder();
				tripleSExport.WriteHeaderXML(sb, this.ExportTaskConfiguration.ExportVariables, config.ProjectId);
				tripleSExport.CreateFileXML(sb, this.ExportTaskConfiguration.ExportVariables, config.ProjectId, this.selectedLanguage, stripHtml, openEndLenght, openEndDisposition, openEnds);
				XmlDocument xml = new XmlDocument();
				xml.LoadXml(sb.ToString());
				sb.Length = 0; // clears string builder
				sb = null;

                XmlDeclaration xmldecl = xml.CreateXmlDeclaration("1.0", encoder.WebName, "yes");

                xmldecl.Encoding = encoder.WebName;
                xmldecl.Standalone = "yes";

                XmlTextWriter xmlWriter = new XmlTextWriter(fileName, encoder);
                
                xmlWriter.Formatting = Formatting.Indented;
                
                // The declaration is not added to the document, so it is written straight to the
                // writer ahead of the document content.
                xmldecl.WriteTo(xmlWriter);
                xml.Save(xmlWriter);
                
                xmlWriter.Flush();
                xmlWriter.Close();	
			}
            #endregion
            #region SPSS
            if (spss)
			{
				SPSSExport spssExport = new SPSSExport(encoder);
				fileName = _sourceFileName.Replace(".xml", ".sps");
				FileStream SPSSFile = new FileStream(fileName, FileMode.Create);
				spssExport.CreateFile(SPSSFile, this.ExportTaskConfiguration.ExportVariables, config.ProjectId, fileName, respondantCount, openEnds, selectedLanguage, stripHtml);
				SPSSFile.Close();	
			}
            #endregion
            #region SAS
            if (sas)
			{
				SASExport sasExport = new SASExport(encoder, config);
				fileName = _sourceFileName.Replace(".xml", ".sas");
				FileStream SASFile = new FileStream(fileName, FileMode.Create);
				sasExport.CreateFile(SASFile, this.ExportTaskConfiguration.ExportVariables, config.ProjectId, fileName, respondantCount, openEnds, selectedLanguage, stripHtml, openEndLenght, openEndDisposition);
				SASFile.Close();	
			}
            #endregion
            #region COSI
            if (cosi)
			{
				COSIExport cosiExport = new COSIExport(encoder);
				fileName = _sourceFileName.Replace(".xml", ".sct");
				FileStream COSIFile = new FileStream(fileName, FileMode.Create);
				cosiExport.CreateFile(COSIFile, this.ExportTaskConfiguration.ExportVariables, config.ProjectId, fileName, respondantCount, openEnds, selectedLanguage, stripHtml, openEndLenght, openEndDisposition);
				COSIFile.Close();	
			}
            #endregion
            #region QuantumAxix
            if (quantumAxix)
			{
				QuantumAxixExport quantumAxixExport = new QuantumAxixExport(encoder);
				fileName = _sourceFileName.Replace(".xml", ".qax");
				FileStream QuantumAxixFile = new FileStream(fileName, FileMode.Create);
                string fileNameRuleOut = _sourceFileName.Replace(".xml", ".run");
                // Quantum gets two files, the .qax definition and a .run file, both closed after
                // CreateFile.
                FileStream QuantumAxixFileRuleOut = new FileStream(fileNameRuleOut, FileMode.Create);
				quantumAxixExport.CreateFile(QuantumAxixFile,QuantumAxixFileRuleOut, this.ExportTaskConfiguration.ExportVariables, config.ProjectId, fileNameRuleOut, respondantCount, openEnds, selectedLanguage, stripHtml,_config);
				QuantumAxixFile.Close();	
				QuantumAxixFileRuleOut.Close();
			}
            #endregion
            #region StatXP
            if (statXP)
			{
				StatXPExport dataExport = new StatXPExport(encoder);
				fileName = _sourceFileName.Replace(".xml", ".var");
				FileStream statXPFile = new FileStream(fileName, FileMode.Create);
				dataExport.CreateFile(statXPFile, this.ExportTaskConfiguration.ExportVariables, config.ProjectId, fileName, respondantCount, openEnds, selectedLanguage, stripHtml);
				statXPFile.Close();	
			}
            #endregion
            #region ADL
            if (adl) 
			{
				ADLExport adlExport = new ADLExport(encoder);
                fileName = _sourceFileName.Replace(".xml", ".adl");
				// ADLExport receives a file name instead of a stream, so it opens the file itself.
				adlExport.CreateFile(fileName, ExportTaskConfiguration.ExportVariables, config.ProjectId, openEnds, selectedLanguage, maxRecWidth, stripHtml,respondantCount);
			}
            #endregion
		}
		
		private void OnReadRespondent(DtsRespondentXmlReader.DTSXMLRespondent _respondent)
		{
			// Progress shown to the observer follows the reader's position in the source file.
			observer.ProgressPercentage = dtsXmlReader.Progress;
			ExportRespondent(_respondent);
		}

		/// <summary>
		/// Replaces each CR and each LF with a space, so "a\r\nb" becomes "a  b".
		/// </summary>
		private static string CleanUpString(string _value)
		{
			return _value.Replace('\r', ' ').Replace('\n', ' ');
		}

		/// <summary>
		/// Returns the fixed-width text of one variable for one respondent and call. System
		/// variables come from respondent attributes. Questions are laid out as answer codes per
		/// matrix entry and mention slot, followed by in-record open ends.
		/// </summary>
		private string GetFieldValue(DTSExportVariable _varToExport, DTSXMLRespondent _respondent, int _callIndex, bool _isUseCall)
		{	
			
			#region System varaibles
			if (_varToExport is DTSExportSystemInformationVariable)
			{
				if (_respondent.Attributes.ContainsKey(_varToExport.Name))
				{
					string fieldValue = _respondent.Attributes[_varToExport.Name].Value;
					if (_isUseCall)
					{
						// With call history, the per-call value replaces the respondent-level
						// attribute, but only when that attribute exists.
						fieldValue = _respondent.GetValueForCall(_varToExport, _callIndex);
					}

					if (_isUseCall && _varToExport is DTSExportVariableLastCallDate && fieldValue.Length>= 10)
					{
						// Keeps the first 10 characters and drops dashes, so "YYYY-MM-DD..."
						// becomes "YYYYMMDD".
						fieldValue = fieldValue.Substring(0, 10).Replace("-", "");
					}

					if ((_varToExport is DTSExportVariableRecordNo) && reducedQuestionnaireNumber)
					{
						// Keeps the last 5 characters, so "1234567" becomes "34567".
						return FormatField(fieldValue, 5, true);
					}
					else 
					{
						return FormatField(fieldValue, _varToExport.FieldLength);
					}
				}
				else
				{
					return FormatField("", _varToExport.FieldLength);
				}
			}
			#endregion
			
			#region Question
			DBQuestion question = dBQuestionnaire.GetQuestionByAlias(_varToExport.Name );
			if (question == null)
			{
				// An alias missing from the questionnaire stops the export with this exception.
				throw new Exception ("Question '"+_varToExport.Name+"' was not found in the questionnaire.");
			}

			StringBuilder sbFieldValue = new StringBuilder();
			StringBuilder sbOpenEndValue = new StringBuilder();
			MatrixList matrixList = new MatrixList( question );

			DTSXMLQuestionResponse qdTemp = _respondent.GetQuestionResponse(_varToExport.Name, _callIndex); 
			// With no response for this call, the whole field is blank. Its width is CodeWidth ×
			// MaxAnswers, multiplied by the first matrix entry's FullLength for matrix questions:
			// CodeWidth 2, MaxAnswers 3 and FullLength 4 give 24 spaces.
			if (qdTemp == null)
			{
				int fieldLength, openEndFieldLength;
				if (question.MatrixLength > 1 )
				{
					fieldLength = question.CodeWidth * question.MaxAnswers* matrixList[0].FullLength;
                    openEndFieldLength = openEndLenght * question.MaxAnswers * matrixList[0].FullLength;
				}
				else
				{
					fieldLength = question.CodeWidth * question.MaxAnswers;
                    openEndFieldLength = openEndLenght * question.MaxAnswers;
				}

				if (openEnds && this.openEndDisposition == OpenEndDisposition.InTheRecord && question.HasOpenEnds)
				{
					sbFieldValue.Append(' ', openEndFieldLength);
				}
				
				sbFieldValue.Append(' ', fieldLength);
				return sbFieldValue.ToString();
			}

            foreach (MatrixIndex mtxDE in matrixList)
            {
				// A matrix entry with no answers still takes its full width in spaces, which keeps
				// the later columns aligned.
				if (!qdTemp.Matrixs.ContainsKey(mtxDE.Value))
				{
                    sbFieldValue.Append(' ', question.MaxAnswers * question.CodeWidth);
                    if (openEnds && this.openEndDisposition == OpenEndDisposition.InTheRecord && question.HasOpenEnds)
                    {
                        sbOpenEndValue.Append(' ', question.MaxAnswers * openEndLenght);
                    }

                    continue;
				}
				
                DTSXMLMatrix mtx = (DTSXMLMatrix)qdTemp.Matrixs[mtxDE.Value];
				// Mention slots are numbered from 1 to MaxAnswers, and each one takes CodeWidth
				// characters.
				for (int i = 1; i <= question.MaxAnswers; i++)
				{
					#region For the field
                    if (mtx.Mentions.ContainsKey(i))
					{
                        DTSXMLMention mnx = (DTSXMLMention)(mtx.Mentions[i]);
                        if (IsDashSpecial(mnx.RpsContent))
                        {
                            // A "-" answer returns at once, so the variable's whole value becomes
                            // just the dash string, whatever was built before it.
                            return FormatDashSpecial(question.CodeWidth);
                        }
                        if (question.IsNumeric)
                        {
                            if (mnx.RpsContent.Trim().Length > 0)
                            {
                                // A mask containing "$R" right-aligns the value with spaces
                                // instead of zeros.
                                if (question.Mask.Contains("$R"))
                                {
                                    sbFieldValue.Append(FormatFieldLeadingSpaces(mnx.RpsContent, question.CodeWidth));
                                }
                                else
                                {
                                    double temp;
                                    if (double.TryParse(mnx.RpsContent, out temp))
                                    {
                                        // Non-negative numbers are zero-filled on the left, so "7"
                                        // at width 3 gives "007". Negative or unparsable values
                                        // are space-filled, so "-7" gives " -7".
                                        if (temp >= 0)
                                        {
                                            sbFieldValue.Append(FormatFieldNumeric(mnx.RpsContent, question.CodeWidth));
                                        }
                                        else
                                        {
                                            sbFieldValue.Append(FormatFieldLeadingSpaces(mnx.RpsContent, question.CodeWidth));
                                        }
                                    }
                                    else
                                    {
                                        sbFieldValue.Append(FormatFieldLeadingSpaces(mnx.RpsContent, question.CodeWidth));
                                    }
                                }
                            }
                            else
                            {
                                sbFieldValue.Append(FormatField(mnx.RpsContent, question.CodeWidth));
                            }
                        }
                        else if (question.ChoiceCount == 0)
                        {
                            // For questions with no choices, CR becomes a space and LF is removed,
                            // which keeps the record on one line.
                            sbFieldValue.Append(FormatField(mnx.RpsContent.Replace("\r", " ").Replace("\n", ""), question.CodeWidth));
                        }
                        else
                        {
                            sbFieldValue.Append(FormatField(mnx.RpsContent, question.CodeWidth));
                        }
                       
						#endregion

						#region Open end
                        if (openEnds && this.openEndDisposition == OpenEndDisposition.InTheRecord && question.HasOpenEnds)
						{
                            // The open end is cleaned, trimmed and cut to openEndLenght, then
                            // padded. With a length of 5, "hello world" becomes "hello".
                            string oe = mnx.RpsOpenEnd.Replace("\r", " ").Replace("\n", "").Trim();

							if (oe.Length > openEndLenght)
							{
								oe = oe.Substring(0, openEndLenght);
							}

                            sbOpenEndValue.Append(oe.PadRight(openEndLenght));
						}
						#endregion
					}
					else
					{
						sbFieldValue.Append(' ', question.CodeWidth);
						if (openEnds && this.openEndDisposition == OpenEndDisposition.InTheRecord && question.HasOpenEnds)
						{
							sbOpenEndValue.Append(' ', openEndLenght);
						}
					}
				}
			}
			// Open ends are collected separately so that they all follow the answer codes.
			sbFieldValue.Append(sbOpenEndValue);
			return sbFieldValue.ToString();
			#endregion
		}

		/// <summary>
		/// Returns the cleaned open end for one matrix entry and mention. It gives an empty string
		/// when the entry or mention is absent, and a single space when there is no response for
		/// the call.
		/// </summary>
		private static string GetOpenEndValue(DTSExportVariable _varToExport, DTSXMLRespondent _respondent, int _callIndex, MatrixIndex _matrixIndex, int _mentionIndex)
		{
			StringBuilder sbOpenEndValue = new StringBuilder();
			DTSXMLQuestionResponse qdTemp = _respondent.GetQuestionResponse(_varToExport.Name, _callIndex); 
			if (qdTemp != null)
			{
				qdTemp = (DTSXMLQuestionResponse)(_respondent.QuestionResponses[_varToExport.Name]);
				string openEndValue = "";
				if (qdTemp.Matrixs.ContainsKey(_matrixIndex.Value ))
				{
					if ((qdTemp.Matrixs[_matrixIndex.Value ] as DTSXMLMatrix).Mentions.ContainsKey(_mentionIndex))
					{
						openEndValue = (((qdTemp.Matrixs[_matrixIndex.Value] as DTSXMLMatrix)).Mentions[_mentionIndex] as DTSXMLMention).RpsOpenEnd;
						
					}
				}
				sbOpenEndValue.Append(CleanUpString(openEndValue));
			}
			else
			{
				sbOpenEndValue.Append(' ');
			}

			return sbOpenEndValue.ToString();
		}

		private void ExportRespondent(DTSXMLRespondent _respondent)
		{	
			// Without call history, or when there are no calls, one pass is made with call index
			// 1. Otherwise each call gets its own set of lines.
			respondantCount++;
			bool useCall = true;
			int callCount = _respondent.CallCount;
			if (callCount == 0 || !callHistoric)
			{
				callCount = 1;
				useCall = false;
			}
			
			for (int j = 1; j <= callCount ; j++)
			{	
				// Variables at PositionRecord 0 build a prefix that is repeated at the start of
				// every record line of this pass.
				StringBuilder dataLinePrefix = new StringBuilder();
				StringBuilder dataLine = new StringBuilder();
				int recordNumber = 1;
				
				for (int i = 0; i < variablesToExport.Count; i++)
				{
					DTSExportVariable varToExport = (DTSExportVariable) variablesToExport[i];
					string fieldValue;
					
                    if (varToExport is DTSExportVariableRecordLineNumber)
                    {
                        if (varToExport.PositionRecord == 0)
                        {
                            // In the prefix, "#$R" is a placeholder that is later replaced with
                            // the record number, padded right to 3 characters ("1" becomes "1  ").
                            fieldValue = "#$R";
                        }
                        else
                        {
                            fieldValue = "  1";
                        }
                    }
                    else
                    {
                        fieldValue = GetFieldValue(varToExport, _respondent, j, useCall);
                    }
					
					// Fields with a higher PositionRecord than the current one close the current
					// line and start a new one. Fields with a lower or equal record are added to
					// the current line.
					if (varToExport.PositionRecord == 0)
					{
						dataLinePrefix.Append(fieldValue);
					}
					else if (i + 1 == variablesToExport.Count)
					{
						// Columns are 1-based and include the prefix. A 5-character prefix and 10
						// data characters with PositionColumn 21 give 5 spaces, so the field
						// starts at column 21.
						int emptyLen = dataLine.Length + dataLinePrefix.Length;
						if (emptyLen < varToExport.PositionColumn - 1)
						{
							dataLine.Append(' ', (varToExport.PositionColumn - emptyLen - 1));
						}
						if (varToExport.PositionRecord > recordNumber)
						{
							StringBuilder field = new StringBuilder(dataLinePrefix.ToString());
							field.Replace("#$R", FormatField((recordNumber).ToString(), 3));
							WriteLine(field, dataLine);
							dataLine.Length = 0;
						}
						recordNumber = varToExport.PositionRecord;
						dataLine.Append(fieldValue);
						StringBuilder field2 = new StringBuilder(dataLinePrefix.ToString());
						field2.Replace("#$R", FormatField((recordNumber).ToString(), 3));
						WriteLine(field2, dataLine);	
					}
					else if (varToExport.PositionRecord > recordNumber)
					{
						StringBuilder field = new StringBuilder(dataLinePrefix.ToString());
						field.Replace("#$R", FormatField((recordNumber).ToString(), 3));
						WriteLine(field, dataLine);
						recordNumber = varToExport.PositionRecord;
						dataLine.Length = 0;
						int emptyLen = dataLine.Length + dataLinePrefix.Length;
						if (emptyLen < varToExport.PositionColumn - 1)
						{
							dataLine.Append(' ', (varToExport.PositionColumn - emptyLen - 1));
						}
						dataLine.Append(fieldValue);
					}
					else 
					{
						int emptyLen = dataLine.Length + dataLinePrefix.Length;
						if (emptyLen < varToExport.PositionColumn - 1)
						{
							dataLine.Append(' ', (varToExport.PositionColumn - emptyLen - 1));
						}
						dataLine.Append(fieldValue);
					}
				}
				
				
				// Open ends on separate lines are written after all record lines of the current
				// call, skipping system variables.
				if (openEnds && this.openEndDisposition == OpenEndDisposition.OnSeparateLine)
				{
					for (int l = 0; l < variablesToExport.Count ; l++)
					{
						DTSExportVariable varToExport = (DTSExportVariable)variablesToExport[l];
						if (variablesToExport[l] is DTSExportSystemInformationVariable)
						{
							continue;
						}
                        DBQuestion question = dBQuestionnaire.GetQuestionByAlias(varToExport.Name);
                        if (question == null)
                        {
                            throw new Exception("Question '" + varToExport.Name + "' was not found in the questionnaire.");
                        }
						if (question != null && question.HasOpenEnds)
						{
							MatrixList ctMtxTemp = new MatrixList( question );
							foreach (MatrixIndex mtxIndex in ctMtxTemp)
							{
								for (int mtnIdx = 1; mtnIdx <= question.MaxAnswers; mtnIdx++)
								{
									// One line is written for every matrix entry and mention slot,
									// even when its open end is empty.
									string openEndValue = GetOpenEndValue(varToExport, _respondent, j, mtxIndex, mtnIdx).Replace("\r", " ").Replace("\n", "");
									WriteLine(new StringBuilder(), new StringBuilder(openEndValue));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Each line is written with a CR LF ending and flushed at once.
		/// </summary>
		private void WriteLine(StringBuilder _dataLinePrefix, StringBuilder _dataLine)
		{
				StringBuilder sb = new StringBuilder();
				sb.Append(_dataLinePrefix );
				sb.Append( _dataLine);

				byte[] b = strTb( sb.ToString());
				outputStream.Write(b, 0, b.Length);
				byte[] eol = strTb("\r\n");
				outputStream.Write(eol, 0, eol.Length);
				outputStream.Flush();
		}
				
		private void CreateEncoder()
		{
			// Resolves the configured name, or the system default encoding's web name, into the
			// encoder used by every write and definition file.
			encoder = Encoding.GetEncoding(outputEncoding);
		}

		#region IDTSTask Members
		/// <summary>
		/// The supported format.
		/// </summary>
		public override string SupportedFormat
		{
			get	{ return "TXT"; }
		}
		#endregion

		#region IDTSExportTask Members
        /// <summary>
        /// Gets Export task configuration.
        /// </summary>
        public DTSBaseExportTaskConfiguration ExportTaskConfiguration
        {
            // Casts the inherited config; a configuration of another type throws
            // InvalidCastException.
            get { return (DTSBaseExportTaskConfiguration)config; }
        }
        #endregion

        #region Helper methods
        private byte[] strTb(string _str)
		{
			return encoder.GetBytes( _str);
		}


		/// <summary>
		/// Quotes values in CSV style. Null gives an empty string, or "" in quotes when
		/// AlwaysEncloseFields is set. A value containing a comma, quote, CR, LF or fieldDelimitor
		/// is quoted with its inner quotes doubled, so a"b becomes "a""b".
		/// </summary>
		private string formatDataForTXT(string _fieldValue)
		{
			if (_fieldValue == null) 
			{
				if (this.alwaysEncloseFields)
				{
					return "\"\"";
				}
				else
				{
					return "";
				}
			}

			string specialChars = ",\"\n\r" + fieldDelimitor;
				
			if ( _fieldValue.IndexOfAny( specialChars.ToCharArray() ) != -1 )
			{
				return "\"" + _fieldValue.Replace("\"", "\"\"") + "\"";
			}
			else
			{
				if (this.alwaysEncloseFields)
				{
					return "\"" + _fieldValue + "\"";
				}
				return _fieldValue;
			}
		}

		/// <summary>
		/// Accepts only whole numbers within Int32 range, so "1.5" and the empty string return
		/// false.
		/// </summary>
		public static bool IsNumeric(string _inputData)
		{
			int retNum;
			bool isNum = Int32.TryParse(_inputData, out retNum);
			return isNum;
		}

		/// <summary>
		/// Pads with leading zeros up to the given length, so 7 with length 3 gives "007". Longer
		/// numbers are returned unchanged.
		/// </summary>
		public string AddZeroToNumber(int _number, int _numberLength)
		{
			string retVal = _number.ToString();
			while (retVal.Length < _numberLength)
			{
				retVal = "0" + retVal;
			}
			return retVal;
		}

		/// <summary>
		/// With _rightTruncate, an overlong value keeps its last characters, so "123456" at width 5
		/// gives "23456". Otherwise FormatField keeps the first characters.
		/// </summary>
		private static string FormatField(string _value, int _fieldLength, bool _rightTruncate)
		{
			if (_rightTruncate)
			{
				if (_fieldLength > 0 && _value.Length > _fieldLength)
				{
					int start = _value.Length - _fieldLength;
					_value = _value.Substring(start, _fieldLength);
				}
				_value = _value.PadRight(_fieldLength);
			}
			else
			{
				_value = FormatField(_value, _fieldLength);
			}

			return _value;
		}

		/// <summary>
		/// Cuts to the first _fieldLength characters and pads with spaces on the right. "abcdef" at
		/// 4 gives "abcd", and "ab" gives "ab  ". A length of 0 leaves the value unchanged.
		/// </summary>
		private static string FormatField(string _value, int _fieldLength)
		{
			if (_fieldLength > 0 && _value.Length > _fieldLength)
			{
				_value = _value.Substring(0, _fieldLength);
			}

			_value = _value.PadRight(_fieldLength);
			return _value;
		}

		/// <summary>
		/// Right-aligns with leading spaces, so "42" at width 4 gives "  42".
		/// </summary>
		private static string FormatFieldLeadingSpaces(string _value, int _fieldLength)
		{
			if (_fieldLength > 0 && _value.Length > _fieldLength)
			{
				_value = _value.Substring(_fieldLength);	
			}

			_value = _value.PadLeft(_fieldLength);
			return _value;
		}

		/// <summary>
		/// Right-aligns with leading zeros, so "7" at width 3 gives "007".
		/// </summary>
		private static string FormatFieldNumeric(string _value, int _fieldLength)
		{
			if (_fieldLength > 0 && _value.Length > _fieldLength)
			{
				_value = _value.Substring(_fieldLength);
			}

			_value = _value.PadLeft(_fieldLength, '0');
			return _value;
		}

		/// <summary>
		/// Widths above 2 give "---". Smaller widths give dashes to that width, so 2 gives "--",
		/// and 1 or 0 gives "-".
		/// </summary>
		private static string FormatDashSpecial(int _fieldLength)
		{
			if (_fieldLength > 2)
			{
				return "---";
			}
			return "-".PadRight(_fieldLength, '-');
		}

		/// <summary>
		/// Only an answer that is exactly one dash counts; surrounding spaces do not match.
		/// </summary>
		private static bool IsDashSpecial(string _value)
		{
			return _value == "-";
		}
		#endregion
	}
}
