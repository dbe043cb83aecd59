/*
 * Reads the data rows of an open-end CSV such as ExportTask writes. The constructor opens the
 * source file, takes the field delimiter and moves the stream past the data section marker and the
 * column header line, so Read starts at the first data line. Each Read turns one line into a
 * DTSRespondent carrying the respondent id under $Q and one response built from the first six
 * fields, and it updates progress from the stream position. The stream is closed and set to null
 * at end of file or on any error.
 */
using System;
using System.IO;
using Torrira.Common.String;

namespace Torrira.Business.DataProcessing.Adaptor.OpenEnd
{
    public class Reader : DTSRespondentReader
    {
        private const string DataSection = "[DATA_SECTION]";

        private StreamReader sourceStream;

        private DTSBaseImportTaskConfiguration config;
        
        private string fieldDelimitor;

        public Reader()
        {
        }

        public Reader(DTSBaseImportTaskConfiguration _config)
        {
            this.AssertSourceFilePathIsValide(_config.SourceFileName);

            this.config = _config;

            this.sourceStream = Torrira.Common.EncodingTools.Utils.EncodingTools.OpenTextFile(_config.SourceFileName);
            this.SourceName = _config.SourceFileName;
                      
            this.fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");

            // Must run before the first Read; otherwise the section lines and the header would be
            // parsed as data.
            ReadStreamToDataSection();
        }

        public override void Close()
        {
            if (sourceStream != null)
            {
                sourceStream.Close();
            }
        }

        private void ReadStreamToDataSection()
        {
            if (sourceStream == null)
            {
                throw new System.Exception("Null reference to the source stream, check if you have an open source stream to the reader");
            }
            string currentLine = sourceStream.ReadLine();
            // IndexOf matches the marker anywhere in a line, so a quoted marker, as ExportTask
            // writes with AlwaysEncloseFields, still counts.
            while (currentLine != null && currentLine.IndexOf(DataSection) == -1)
            {
                //discard the line
                currentLine = sourceStream.ReadLine();
            }

            // A file with no marker fails construction instead of yielding no rows.
            if (currentLine == null)
            {
                throw new Exception(string.Concat("Malformed input file ", base.SourceName, "!  There is no [DATA_SECTION] token"));
            }

            //discard the keyword line
            currentLine = sourceStream.ReadLine();
        }
       
        public override bool Read()
        {
            try
            {
                if (sourceStream == null)
                {
                    throw new System.Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                }

                string currentLine = this.sourceStream.ReadLine();

                // BaseStream.Position counts the bytes the StreamReader has already buffered, not
                // the lines returned, so progress runs ahead; a file that fits in one buffer
                // reports 100 on the first Read.
                double length = sourceStream.BaseStream.Length;
                double position = sourceStream.BaseStream.Position;
                progress = (position / length) * 100;

                // At end of file the stream is closed and set to null, so a later Close does
                // nothing.
                if (currentLine == null)
                {
                    this.current = null;
                    sourceStream.Close();
                    sourceStream = null;
                    return false;
                }

                DTSRespondent respondent = this.FillRespondent(currentLine);

                this.current = respondent;

                return true;
            }
            catch (OutOfMemoryException ooex)
            {
                sourceStream.Close();
                sourceStream = null;
                throw ooex;
            }
            catch (IOException ioex)
            {
                sourceStream.Close();
                sourceStream = null;
                throw ioex;
            }
            catch (Exception ex)
            {
                sourceStream.Close();
                sourceStream = null;
                throw ex;
            }
        }

        private DTSRespondent FillRespondent(string _line)
        {
            DTSRespondent respondent = new DTSRespondent();

            // An empty line gives a respondent with no $Q value and no responses.
            if (_line.Length == 0) return respondent;

            #region Building the field record

            string[] fields = Torrira.Common.String.Tools.SplitQuotedEx(_line, fieldDelimitor);

            #endregion

            // Lines with fewer than six fields give an empty respondent; fields after the sixth,
            // such as the Mention columns ExportTask writes, are ignored.
            if (fields.Length < 6)
            {
                return respondent;
            }

            string DTSVarName = fields[0];
            string Resp_ID = fields[1];
            string OpenEndText = fields[2];
            string RosterRow = fields[3];
            string MentionIndex = fields[4];
            string OpenEndCode = fields[5];
            
            // The field order matches ExportTask's data columns. AddResponse takes alias, roster
            // row, mention index, code and open-end text, the same order ExportTask uses when
            // filling a DTSXMLRespondent.
            respondent.Add("$Q", Resp_ID);
            respondent.AddResponse(DTSVarName, RosterRow, MentionIndex, OpenEndCode, OpenEndText);

            return respondent;
        }
              
    }
}
