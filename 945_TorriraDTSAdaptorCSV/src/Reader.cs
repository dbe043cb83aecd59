using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.CSV
{
    /// <summary>
    /// Reads one respondent per CSV line, using the configured column mapping.
    /// </summary>
    public class Reader : DTSRespondentReader
    {
        private TextFieldParser sourceStream = null;
        /// <summary>
        /// Fichier sur lequel pointe SourceStream afin de pouvoir suivre la progression de la lecture sur le fichier
        /// </summary>
        private StreamReader streamReader;

        private double fileSize = 0;

        /// <summary>
        /// Configuration de l'importation
        /// </summary>
        private readonly DTSBaseImportTaskConfiguration config = null;

        /// <summary>
        /// Field delimiter of the csv source file 
        /// </summary>
        private readonly string fieldDelimitor;

        /// <summary>
        /// Questionnaire Database information
        /// </summary>
        private readonly DBQuestionnaire questionnaire;

        /// <summary>
        /// Construit un nouveau lecteur pour un fichier CSV
        /// </summary>
        public Reader() : base() { }

        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            config = _config;

            streamReader = new StreamReader(_sourceFileName);

            // The file length is read once and used as the base for the progress percentage.
            this.fileSize = streamReader.BaseStream.Length;

            sourceStream = new TextFieldParser(streamReader);
            sourceStream.TextFieldType = FieldType.Delimited;
            // The delimiter is read in two places; both must use the same key and default so
            // parsing matches fieldDelimitor.
            sourceStream.SetDelimiters(_config.GetStringParameter("FieldDelimitor", ","));

            this.SourceName = _sourceFileName;

            this.fieldDelimitor = _config.GetStringParameter("FieldDelimitor", ",");

            this.questionnaire = QuestionnaireManager.GetQuestionnaireForProject(this.config.ProjectId);
        }

        /// <summary>
        /// Ferme le lecteur, s'il reste des enregistrements non lu, ils seront perdu.
        /// </summary>
        public override void Close()
        {
            // The reader is only closed when the parser is still open. Once Read has hit the end
            // or an error, the parser is already null and streamReader is not closed here.
            if (sourceStream != null)
            {
                sourceStream.Close();
                streamReader.Close();
            }
        }

        /// <summary>
        /// Avance vers l'enregistrement suivant dans le fichier, si l'enregistrement existe alors 
        /// <see cref="DTSRespondentReader.Current"/> retourne cet enregistrement (true),
        /// sinon il retourne false
        /// </summary>
        public override bool Read()
        {
            try
            {
                if (sourceStream == null)
                {
                    throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                }

                string[] fields = sourceStream.ReadFields();

                // At the end of the file the parser is closed and set to null, so any later Read
                // throws.
                if (fields == null)
                {
                    current = null;
                    sourceStream.Close();
                    sourceStream = null;
                    return false;
                }

                #region Gestion de la progression

                double total = fileSize;

                // This is the raw stream position, which the reader's buffering pushes ahead of
                // the parser, so progress can run early.
                double position = streamReader.BaseStream.Position;

                // An empty file makes total zero, and the division then gives NaN.
                this.progress = ((position / total) * 100d);
                #endregion

                DTSRespondent newRespondent = FillRespondent(fields);
                current = newRespondent;

                return true;
            }
            catch (OutOfMemoryException ex)
            {
                sourceStream.Close();
                sourceStream = null;
                throw ex;
            }
            catch (IOException ex)
            {
                sourceStream.Close();
                sourceStream = null;
                throw ex;
            }
            catch (Exception ex)
            {
                if (sourceStream != null)
                {
                    sourceStream.Close();
                }
                sourceStream = null;
                throw ex;
            }

        }
        private DTSRespondent FillRespondent(string[] _fields)
        {
            DTSRespondent respondent = new DTSRespondent();

            // A row with no fields gives a respondent with no values.
            if (_fields.Length == 0)
            {
                return respondent;
            }
            DTSImportationDataMapCollection idmc = config.ImportationDataMap;

            for (int i = 0; i < idmc.Count; i++)
            {
                DTSImportationDataMap idm = idmc[i];

                DBQuestion question = null;

                if (idm.IsQuestion)
                {
                    question = questionnaire.GetQuestionByAlias(idm.InterviewerFieldName);
                }

                // Setting a default index = 1 in the case the mapping column is a /System field 
                long matrixIndex = 1;
                if (question != null)
                {
                    matrixIndex = GenerateMatrixIndex(1, question.LevelCount);
                }

                // A mapped column past the end of a short row is set to an empty value, so every
                // mapped field is present.
                if (idm.SourceColumn < _fields.Length)
                {
                    if (question != null && question.MaxAnswers > 1)
                    {
                        // Multi-answer values are cut into pieces of CodeWidth, the reverse of the
                        // export padding. For example, "1  12 " with width 3 gives mentions 1 and
                        // 2.
                        string[] listValues = DTSRespondentReader.BreakString(_fields[idm.SourceColumn], question.CodeWidth);
                        int mentionIndex = 0;
                        foreach (string value in listValues)
                        {
                            mentionIndex++;
                            respondent.SetValue(idm.InterviewerFieldName, matrixIndex, mentionIndex, value, "");
                        }
                    }
                    else
                    {
                        // Ajout d'un champ vide dans le cas où la réponse à importer est un champ vide (ex: , , ,)
                        respondent.SetValue(idm.InterviewerFieldName, matrixIndex, 1, _fields[idm.SourceColumn], "");
                    }
                }
                else
                {
                    // Value is truncated at the end of the csv file (associated question ignored)
                    respondent.SetValue(idm.InterviewerFieldName, matrixIndex, 1, "", "");
                }
            }

            return respondent;
        }
    }
}
