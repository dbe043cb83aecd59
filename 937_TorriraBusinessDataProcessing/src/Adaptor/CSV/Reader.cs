/*
 * Reads a delimited text file one line at a time and turns each line into a DTSRespondent whose
 * fields come from the configured column map. The constructor counts the non-empty lines into
 * nbRespondent and then rewinds the stream, so Read starts again from the first line. Each Read
 * sets current and progress, and the stream is closed once the end is reached or any error occurs.
 */
using System;
using System.IO;

using Torrira.Common.String;
using Torrira.Common.EncodingTools.Utils;

namespace Torrira.Business.DataProcessing.Adaptor.CSV
{
    public class Reader : DTSRespondentReader
    {
        private StreamReader sourceStream;
        private DTSBaseImportTaskConfiguration config;
        private string fieldDelimitor;

        public Reader()
        {
        }

        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            AssertSourceFilePathIsValide(_sourceFileName);
            config = _config;

            SourceName = _sourceFileName;
            // The delimiter falls back to a comma when the configuration has no FieldDelimitor
            // parameter.
            fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");

            sourceStream = EncodingTools.OpenTextFile(_config.SourceFileName);
            if (sourceStream != null)
            {
                string line = null;

                do
                {
                    line = sourceStream.ReadLine();
                    if (!string.IsNullOrEmpty(line))
                    {
                        nbRespondent++;
                    }
                }
                while (line != null);

                // The counting loop stops only after ReadLine returns null, so the reader's buffer
                // is used up and the next read refills it from byte 0.
                sourceStream.BaseStream.Position = 0;
            }
        }

        public override void Close()
        {
            if (sourceStream != null)
            {
                sourceStream.Close();
                sourceStream = null;
            }
        }

        public override bool Read()
        {
            try
            {
                if (sourceStream == null)
                {
                    throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                }

                string line = sourceStream.ReadLine();
                double totalLength = sourceStream.BaseStream.Length;
                double actualPosition = sourceStream.BaseStream.Position;

                // Progress is the share of bytes taken from the base stream, so 512 of 2048 bytes
                // gives 25.
                progress = actualPosition / totalLength * 100d;

                if (line == null)
                {
                    current = null;
                    sourceStream.Close();
                    sourceStream = null;

                    return false;
                }
                else
                {
                    // An empty line still yields a respondent, with no fields, and Read returns
                    // true.
                    DTSRespondent resp = FillRespondent(line);
                    current = resp;
                }

                return true;
            }
            catch (OutOfMemoryException)
            {
                sourceStream.Close();
                sourceStream = null;

                throw;
            }
            catch (IOException)
            {
                sourceStream.Close();
                sourceStream = null;

                throw;
            }
            catch (Exception)
            {
                sourceStream?.Close();
                sourceStream = null;

                throw;
            }
        }

        private DTSRespondent FillRespondent(string _line)
        {
            DTSRespondent resp = new DTSRespondent();
            if (_line.Length == 0)
            {
                return resp;
            }

            DTSImportationDataMapCollection ipMap = config.ImportationDataMap;

            string[] results = Torrira.Common.String.Tools.SplitQuotedEx(_line, fieldDelimitor);

            // A mapped column past the split fields gets an empty string. For "a,b", column 2
            // gives "".
            for (int i = 0; i < ipMap.Count; i++)
            {
                DTSImportationDataMap map = ipMap[i];
                if (map.SourceColumn < results.Length)
                {
                    resp.Add(map.InterviewerFieldName, results[map.SourceColumn]);
                }
                else
                {
                    resp.Add(map.InterviewerFieldName, "");
                }
            }

            return resp;
        }
    }
}
