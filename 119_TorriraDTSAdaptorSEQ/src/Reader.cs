/*
 * Reads respondents from a delimited text file, one line per respondent. The constructor opens the
 * file and loads the project questionnaire and the SkipFirstLine and FieldDelimitor parameters.
 * Each Read turns the next line into a DTSRespondent held in current, and Close releases the
 * stream. FillRespondent maps source columns to interviewer fields through the configuration's
 * importation data map and stores every value as mention 1.
 */
using System;
using System.IO;
using Torrira.Data;
using Torrira.DTS.Adaptor;
using Torrira.Common;

namespace Torrira.DTS.Adaptor.SEQ
{
    public class Reader : DTSRespondentReader
    {
        public Reader()
        {

        }

        /// <summary>
        /// The source file is opened at once and held until Read reaches the end, an exception
        /// occurs, or Close is called. FieldDelimitor defaults to a comma and SkipFirstLine to
        /// false.
        /// </summary>
        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            config = _config;
            questionnaire = QuestionnaireManager.GetQuestionnaireForProject(_config.ProjectId);
            sourceStream = new StreamReader(_sourceFileName);
            SourceName = _sourceFileName;
            skipFirstLine = config.GetBoolParameter("SkipFirstLine", false);
            fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");
                
        }

        public override void Close()
        {
            if (sourceStream != null)
                sourceStream.Close();
            config = null;
            questionnaire = null;
        }


        /// <summary>
        /// Returns false at end of file after closing the stream. Any exception closes the stream
        /// and is rethrown, so every later call fails on the null-stream check.
        /// </summary>
        public override bool Read()
        {
            try
            {
                if (sourceStream == null)
                    throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                string line = sourceStream.ReadLine();
                //calculate progress
                long total = sourceStream.BaseStream.Length;
                long i = sourceStream.BaseStream.Position;
                progress = (double)i / total * 100;
                if (line == null)
                {
                    current = null;
                    sourceStream.Close();
                    sourceStream = null;
                    return false;
                }
                // The skip applies only on the first Read: the line just read is discarded and the
                // next line is parsed in its place.
                if(firstIteration && skipFirstLine) {
                    firstIteration = false;
                    line = sourceStream.ReadLine();
                    if (line == null) {
                        current = null;
                        return false;
                    }
                }
                DTSRespondent respondent = FillRespondent(line);
                current = respondent;
                return true;
            }
            catch (OutOfMemoryException _e)
            {
                sourceStream.Close();
                sourceStream = null;
                throw _e;
            }
            catch (IOException _e)
            {
                sourceStream.Close();
                sourceStream = null;
                throw _e;
            }
            catch (Exception _e)
            {
                if (sourceStream != null)
                    sourceStream.Close();
                sourceStream = null;
                throw _e;
            }
        }

        /// <summary>
        /// An empty line yields a respondent with no values. Otherwise every map entry sets one
        /// value at mention 1 with an empty open end.
        /// </summary>
        private DTSRespondent FillRespondent(string _line)
        {
            DTSRespondent	respondent = new DTSRespondent();
            if(_line.Length == 0)
                return respondent;
            DTSImportationDataMapCollection dataMap = config.ImportationDataMap;

            string doubleDelimitor = fieldDelimitor + fieldDelimitor;

            // Replace does not catch overlapping pairs, hence the loop: ",,," becomes ",\"\",,"
            // after one pass and ",\"\",\"\"," after two.
            while(_line.IndexOf(doubleDelimitor) >= 0)
            {
                _line = _line.Replace(doubleDelimitor, fieldDelimitor + @"""""" + fieldDelimitor);
            }

            // A leading delimiter also gets an empty quoted field in front of it, so no field
            // position is left as bare empty text.
            if (_line.StartsWith(fieldDelimitor))
                _line = @"""""" + _line;
            string[] dataLines = Torrira.Common.String.Tools.SplitQuoted(_line, fieldDelimitor);
           
            for (int i = 0; i < dataMap.Count; i++)
            {
                DTSImportationDataMap dataMapField = dataMap[i];
                DBQuestion dbQuestion = null;
                if (dataMapField.IsQuestion)
                {
                    dbQuestion = questionnaire.GetQuestionByAlias(dataMapField.InterviewerFieldName);
                }
                // matrixIndex stays 1 for non-question fields and for aliases not found in the
                // questionnaire.
                long matrixIndex = 1;
                if(dbQuestion != null)
                    matrixIndex = GenerateMatrixIndex(1, dbQuestion.LevelCount);

                string cell;
                // Columns past the end of a short line still set their field, with an empty value.
                if (dataMapField.SourceColumn < dataLines.Length)
                {
                    cell = dataLines[dataMapField.SourceColumn];
                    respondent.SetValue(dataMapField.InterviewerFieldName, matrixIndex, 1, cell, "");
                }
                else
                {
                    cell = String.Empty;
                    respondent.SetValue(dataMapField.InterviewerFieldName, matrixIndex, 1, cell, "");
                }
            }
            return respondent;

        }


        private StreamReader sourceStream;
        private DTSBaseImportTaskConfiguration config;
        private bool skipFirstLine;
        private string fieldDelimitor;
        private bool firstIteration = true;
        private DBQuestionnaire questionnaire;

    }
}
