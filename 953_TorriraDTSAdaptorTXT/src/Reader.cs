/*
 * Reads respondents from a fixed-width text file one line at a time. The constructor opens the
 * file and loads the project's questionnaire. Read turns each line into a DTSRespondent through
 * the configured importation data map and updates progress. Close releases the stream. Each
 * successful Read replaces current, and at end of file Read sets current to null, closes the
 * stream and returns false.
 */
namespace Torrira.DTS.Adaptor.TXT
{
    using System;
    using System.IO;
    using Torrira.Data;

    public class Reader : DTSRespondentReader
    {
        private StreamReader sourceStream;
        private DTSBaseImportTaskConfiguration config;
        bool firstIteration = true;

        private DBQuestionnaire questionnaire;

        public Reader()
        {
        }

        public Reader(String _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            config = _config;
            questionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId); ;
            sourceStream = new StreamReader(_sourceFileName);
            SourceName = _sourceFileName;
        }

        /// <summary>
        /// Safe to call when Read has already closed the stream at end of file, since a null stream
        /// is skipped.
        /// </summary>
        public override void Close()
        {
            if (sourceStream != null)
            {
                sourceStream.Close();
            }
            config = null;
            questionnaire = null;
        }

        /// <summary>
        /// On any exception the stream is closed and set to null before the exception is rethrown,
        /// so the reader cannot continue after a failure.
        /// </summary>
        public override Boolean Read()
        {
            try
            {
                if (sourceStream == null)
                {
                    throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                }
                String line = sourceStream.ReadLine();

                if (line == null)
                {
                    current = null;
                    sourceStream.Close();
                    sourceStream = null;
                    return false;
                }

                // Progress uses the underlying stream's position, which StreamReader advances in
                // buffered blocks, so it can run ahead of the lines parsed; 4000 of 10000 bytes
                // gives 40.
                Double fileLenght = sourceStream.BaseStream.Length;
                Double currentPosition = sourceStream.BaseStream.Position;
                progress = (currentPosition / fileLenght) * 100;

                DTSRespondent tmpRespondent = FillRespondent(line);
                current = tmpRespondent;

                return true;
            }
            catch (OutOfMemoryException of)
            {
                sourceStream.Close();
                sourceStream = null;
                throw of;
            }
            catch (IOException io)
            {
                sourceStream.Close();
                sourceStream = null;
                throw io;
            }
            catch (Exception exc)
            {
                sourceStream.Close();
                sourceStream = null;
                throw exc;
            }
        }

        /// <summary>
        /// An empty line yields a respondent with no values. Otherwise each map entry stores one
        /// value under its field name with matrix index, a second index of 1, and an empty second
        /// string.
        /// </summary>
        private DTSRespondent FillRespondent(string _line)
        {
            DTSRespondent tmpRespondent = new DTSRespondent();
            if (_line.Length == 0)
            {
                return tmpRespondent;
            }

            foreach (DTSImportationDataMap dataMap in config.ImportationDataMap)
            {
                DBQuestion currentQuestion = null;
                if (dataMap.IsQuestion)
                {
                    currentQuestion = questionnaire.GetQuestionByAlias(dataMap.InterviewerFieldName);
                }
                // Fields that are not questions, or whose alias is not found, use matrix index 1.
                long matrixIndex = 1;
                if (currentQuestion != null)
                {
                    matrixIndex = GenerateMatrixIndex(1, currentQuestion.LevelCount);
                }

                string sourceValue = string.Empty;
                int lengthToRead = dataMap.SourceLength;
                // Reads are clipped to the line: with a 20-character line, column 15 and length
                // 10, only 5 characters are read. A column at or past the end gives an empty
                // value; columns are zero-based as for Substring.
                if ((dataMap.SourceColumn + dataMap.SourceLength) > _line.Length)
                {
                    lengthToRead = _line.Length - dataMap.SourceColumn;
                }
                if (lengthToRead > 0)
                {
                    sourceValue = _line.Substring(dataMap.SourceColumn, lengthToRead);
                }
                tmpRespondent.SetValue(dataMap.InterviewerFieldName, matrixIndex, 1, sourceValue, string.Empty);
            }
            return tmpRespondent;
        }
    }
}
