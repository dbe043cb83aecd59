/*
 * Reads an OPEN.CSV file as produced by ExportTask. The constructor detects the encoding from the
 * byte order mark, opens the file and skips everything through the data marker and the column
 * header line. Each Read call then parses one data line into a DTSRespondent and updates progress.
 * That respondent holds the id under "$Q" and one response for the line's question. The stream is
 * closed when input ends or a read fails, after which the reader cannot read again.
 */
using System;
using System.IO;
using System.Text;

using Torrira.DTS.Configuration;
using Torrira.Common.String;
using Torrira.Business.Questionnaire;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.OpenEnd
{
	public class Reader : DTSRespondentReader
	{
		#region constants
		
		private const string QuestionSection = "[QUESTION_SECTION]";
		private const string ChoicesSection = "[CHOICES_SECTION]";
		private const string DataSection = "[DATA_SECTION]";
			
		#endregion

        #region fields

        private StreamReader  sourceStream;
		private DTSBaseImportTaskConfiguration config;
		/// <summary>
		/// Delimiter used to split data lines. It comes from the same FieldDelimitor setting the
		/// export uses and defaults to a comma.
		/// </summary>
		private string fieldDelimitor;
		
        #endregion

		
		public Reader()
		{}
		/// <summary>
		/// Positions the stream at the first data row before returning, so a file without the data
		/// marker fails here.
		/// </summary>
		public Reader(string _sourceFileName, DTSBaseImportTaskConfiguration _config)
		{
			this.config = _config;

            Encoding ec = GetEncoding(_sourceFileName);
            sourceStream = new StreamReader(_sourceFileName, (Encoding)ec);
			this.SourceName = _sourceFileName;
			fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");
			this.ReadStreamToDataSection();
		}


        /// <summary>
        /// Checks the first four bytes for the UTF-7, UTF-8, UTF-32 and UTF-16 byte order marks, in
        /// that order. The four-byte UTF-32LE check comes before the two-byte UTF-16LE check
        /// because both start with FF FE. Any other file is read as UTF-8.
        /// </summary>
        public Encoding GetEncoding(string filename)
        {
            // Read the BOM
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }
            
            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            if (bom[0] == 0xff && bom[1] == 0xfe && bom[2] == 0 && bom[3] == 0) return Encoding.UTF32; //UTF-32LE
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return new UTF32Encoding(true, true); //UTF-32BE
            
            return Encoding.UTF8; //not enough bytes to use first four to determine
            // or it didn't match any of the above, so use default
        }

		/// <summary>
		/// Calling Close twice is harmless because the stream is nulled after closing; config is
		/// dropped as well.
		/// </summary>
		public override void Close()
		{
            if (sourceStream != null)
            {
                sourceStream.Close();
                sourceStream = null;
            }
			config = null;
		}

		/// <summary>
		/// Reads lines until one contains the data marker, then reads one more line to pass the
		/// column header row written by ExportTask.
		/// </summary>
		private void ReadStreamToDataSection()
		{
			if (sourceStream == null)
				throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
			
			string strline = sourceStream.ReadLine();

			while(strline != null && strline.IndexOf(DataSection) == -1)
			{
				strline = sourceStream.ReadLine();
			}
			
			//The source is at the beginning of the line following the data section comment
			if (strline == null)
				throw new Exception("Malformed input file " + SourceName + "!  There is no [DATA_SECTION] token");

			strline = sourceStream.ReadLine();

		}
		
		
		/// <summary>
		/// Returns false and closes the stream at end of input. Progress is position divided by
		/// length, times 100. Because StreamReader reads ahead in blocks, the position, and so the
		/// progress, moves in steps.
		/// </summary>
		public override bool Read()
		{
            try
            {
                if (sourceStream == null)
                {
                    throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                }

                string line = sourceStream.ReadLine();

                double length = sourceStream.BaseStream.Length;
                double pos = sourceStream.BaseStream.Position;
                this.progress = (pos / length) * 100;

                if (line == null)
                {
                    this.current = null;

                    sourceStream.Close();
                    sourceStream = null;

                    return false;
                }
                else
                {
                    DTSRespondent respondent = FillRespondent(line);
                    this.current = respondent;

                    return true;
                }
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
                sourceStream.Close();
                sourceStream = null;
                throw ex;
            }
		}
		
		/// <summary>
		/// Splits a line with quote-aware splitting and takes the first six fields in export order.
		/// An empty line, or one with fewer than six fields, returns a respondent with no values.
		/// The question is looked up for every line. An unknown alias gets a MatrixIndex built from
		/// 1 with no lengths, while a known one passes the textual matrix index and the matrix
		/// length of each level, up to four.
		/// </summary>
		private DTSRespondent FillRespondent(string _line)
		{
			DTSRespondent respdt = new DTSRespondent();
		
			if(_line.Length == 0)
				return respdt;
			
			string[] splChunks = Torrira.Common.String.Tools.SplitQuotedEx(_line , fieldDelimitor);

			//The importation file should contain at least 6 fields (question, respondent, openend, matrix index, mention, code)
            if (splChunks.Length < 6)
				return respdt;
			
            string questionAlias = splChunks[0];
            string rowNo = splChunks[1];
            string openend = splChunks[2];
            string matrixIndex = splChunks[3];
            string mentionStr = splChunks[4];
            string code = splChunks[5];

            respdt.SetValue("$Q", 1, 1, rowNo, "");
            
            DBQuestion quest = Torrira.Data.QuestionnaireManager.GetQuestionnaireForProject(this.config.ProjectId).GetQuestionByAlias(questionAlias);

            MatrixIndex index;

            if (quest == null)
            {
                index = new MatrixIndex(1, null);
            }
            else
            {
                //ajouter taille du matrix maximale headercount
                System.Collections.Generic.List<int> matrixLengths = new System.Collections.Generic.List<int>();
                matrixLengths.Add(quest.MatrixLength);
                if (quest.LevelCount >= 2)
                    matrixLengths.Add(quest.GetMatrixLength(2));
                //fCount 
                if (quest.LevelCount >= 3)
                    matrixLengths.Add(quest.GetMatrixLength(3));
                //gCount 
                if (quest.LevelCount >= 4)
                    matrixLengths.Add(quest.GetMatrixLength(4));

                index = new MatrixIndex(matrixIndex, matrixLengths.ToArray());
            }

            int mention;

            // A mention that is not an integer falls back to 1.
            if (!int.TryParse(mentionStr, out mention))
            {
                mention = 1;
            }

            // The code field is stored as the response content, with the open-end text alongside
            // it.
            respdt.SetValue(questionAlias, index.Value, mention, code, openend);

			return respdt;
		}
		
    }
}
