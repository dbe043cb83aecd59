/*
 * Reads respondents from a fixed-width text file, one line per respondent. The constructor opens
 * the configured file, counts its non-blank lines into nbRespondent, and rewinds. Read returns one
 * respondent per line, slicing each field by column and length from the config's data map, and
 * updates progress from the stream position. The stream is closed and nulled at end of file and on
 * any error, after which further Read calls throw.
 */
#region

using System;
using System.IO;
using Torrira.Common.EncodingTools.Utils;

#endregion

namespace Torrira.Business.DataProcessing.Adaptor.TXT
{
    /// <inheritdoc />
    public class Reader : DTSRespondentReader
    {
        /// <summary>
        /// Source Stream reader.
        /// </summary>
        private StreamReader sourceStream;

        /// <summary>
        /// The config.
        /// </summary>
        private DTSBaseImportTaskConfiguration config;

        /// <summary>
        /// Initializes a new instance of the <see cref="Reader"/> class.
        /// </summary>
        public Reader()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Reader"/> class.
        /// </summary>
        /// <param name="_sourceFileName">
        /// Source file name.
        /// </param>
        /// <param name="_config">
        /// The import configuration.
        /// </param>
        public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
        {
            // The path validated and opened is _config.SourceFileName. _sourceFileName only sets
            // SourceName.
            this.AssertSourceFilePathIsValide(_config.SourceFileName);

            this.config = _config;
            this.SourceName = _sourceFileName;

            sourceStream = EncodingTools.OpenTextFile(_config.SourceFileName);

            if (sourceStream != null)
            {
                string line = null;

                // Blank and whitespace-only lines are not counted here, yet Read still returns a
                // respondent for each of them.
                do
                {
                    line = sourceStream.ReadLine();
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        this.nbRespondent++;
                    }
                }
                while (line != null);

                // rewind
                sourceStream.BaseStream.Position = 0;
            }
        }

        /// <inheritdoc />
        public override void Close()
        {
            if (sourceStream != null)
            {
                sourceStream.Close();
                sourceStream = null;
            }
        }

        /// <inheritdoc />
        public override bool Read()
        {
            try
            {
                if (this.sourceStream == null)
                {
                    throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                }

                string line = this.sourceStream.ReadLine();

                double length = this.sourceStream.BaseStream.Length;
                double position = this.sourceStream.BaseStream.Position;
                // Progress follows the underlying stream position, which moves in buffered blocks
                // rather than per line. For an empty file this computes 0/0, which gives NaN in
                // double arithmetic.
                this.progress = position / length * 100;

                // At end of file the reader closes itself. A later Read hits the null-stream check
                // and throws.
                if (line == null)
                {
                    this.current = null;
                    this.sourceStream.Close();
                    this.sourceStream = null;
                    return false;
                }

                DTSRespondent result = FillRespondent(line);

                this.current = result;
                return true;
            }
            catch (OutOfMemoryException outOfMemoryException)
            {
                // Every catch block closes and nulls the stream before rethrowing, so a failed
                // reader cannot be resumed.
                sourceStream.Close();
                sourceStream = null;
                throw outOfMemoryException;
            }
            catch (IOException ioException)
            {
                sourceStream.Close();
                sourceStream = null;

                throw ioException;
            }
            catch (Exception exception)
            {
                sourceStream?.Close();
                sourceStream = null;

                throw exception;
            }
        }

        /// <summary>
        /// The fill respondant.
        /// </summary>
        /// <param name="_line">
        /// The line.
        /// </param>
        /// <returns>
        /// The <see cref="DTSRespondent"/>.
        /// </returns>
        private DTSRespondent FillRespondent(string _line)
        {
            DTSRespondent result = new DTSRespondent();

            // An empty line yields a respondent with no fields at all.
            if (_line.Length == 0)
            {
                return result;
            }

            foreach (DTSImportationDataMap dataMap in this.config.ImportationDataMap)
            {
                string val = string.Empty;
                int length = dataMap.SourceLength;
                // The slice is clipped to the line end. For a line of length 20 with column 15 and
                // length 10, the length becomes 5. A column at or past the line end gives length 0
                // or less, and the field is left as "".
                if (dataMap.SourceColumn + dataMap.SourceLength > _line.Length)
                {
                    length = _line.Length - dataMap.SourceColumn;
                }

                if (_line.Length > 0)
                {
                    // remove encoding specific characters
                    if (_line[0] == '\uFEFF' || _line[0] == '\uFFFE')
                    {
                        _line = _line.Substring(1);
                    }
                }
                if (length > 0)
                {
                    val = _line.Substring(dataMap.SourceColumn, length);
                }

                // Every map entry adds a field, empty when nothing could be sliced.
                result.Add(dataMap.InterviewerFieldName, val);
            }

            return result;
        }
    }
}
