/*
 * Reads a delimited text file one line per Read call and turns each line into a DTSRespondent
 * using the configuration's data map. The constructor checks the path, opens the file and reads
 * SkipFirstLine (default false) and FieldDelimitor (default ","). Each Read updates progress and
 * exposes the respondent through current. At end of file, or when Read throws, the stream is
 * closed and set to null, so any later Read fails on the null check.
 */
using System;
using System.IO;

namespace Torrira.Business.DataProcessing.Adaptor.SAV
{
	public class Reader : DTSRespondentReader
	{
		StreamReader sourceStream;
		DTSBaseImportTaskConfiguration config;
		/// <summary>
		/// Cleared only inside the skip branch, so when skipFirstLine is false it stays true
		/// without effect.
		/// </summary>
		bool firstIteration = true;
		bool skipFirstLine;
		string fieldDelimitor = null;

		public Reader()
		{
		}

		public Reader(DTSBaseImportTaskConfiguration _config)
		{
			this.AssertSourceFilePathIsValide(_config.SourceFileName);

			this.config = _config;
			this.sourceStream = new StreamReader(_config.SourceFileName);
			this.SourceName = _config.SourceFileName;   

			this.skipFirstLine = config.GetBoolParameter("SkipFirstLine", false);
			// Each character of this string is a separate delimiter in FillRespondent, e.g. ",;"
			// splits on both commas and semicolons.
			this.fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");		
		}

		public override bool Read()
		{
			try
			{
				if (sourceStream == null)
					throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");

				string currentLine = sourceStream.ReadLine();
				double length = sourceStream.BaseStream.Length;
				// Position comes from the underlying stream, which StreamReader reads ahead in
				// buffers, so progress can jump; e.g. 512 of 2048 bytes gives 25.
				double position = sourceStream.BaseStream.Position;
				this.progress = position / length * 100d;
				
				if (currentLine == null)
				{
					this.current = null;    // no more data to read
					this.sourceStream.Close();
					this.sourceStream = null;
					return false;
				}
 
				// skip first line
				if (firstIteration && skipFirstLine)
				{
					firstIteration = false;
					// The line read above is discarded and the next one used, so a file holding
					// only that line makes Read return false.
					currentLine = sourceStream.ReadLine();
 
					if (currentLine == null)
					{
						this.current = null;
						return false;
					}
				}
 
				DTSRespondent respondent = FillRespondent(currentLine);
				this.current = respondent;
				return true;
			}
			catch (OutOfMemoryException ex)
			{
				this.sourceStream.Close();
				this.sourceStream = null;
				throw ex;
			}
			catch (IOException ex)
			{
				this.sourceStream.Close();
				this.sourceStream = null;
				throw ex;
			}
			catch (Exception ex)
			{
				// The stream may already be null here when the failure is the null-stream
				// exception thrown above.
				if (this.sourceStream != null)
					this.sourceStream.Close();
				this.sourceStream = null;
				throw ex;
			}
		}
 
		DTSRespondent FillRespondent(string _line)
		{
			DTSRespondent respondent = new DTSRespondent();
			// An empty line yields a respondent with no fields.
			if(_line.Length == 0)
				return respondent;
 
			DTSImportationDataMapCollection dataMaps = config.ImportationDataMap;
			string[] source = _line.Split(this.fieldDelimitor.ToCharArray());
 
			for(int i =0; i<dataMaps.Count; i++)
			{
				DTSImportationDataMap dataMap = dataMaps[i];
				// SourceColumn is a zero-based index into the split fields; e.g. "a,b,c" with
				// SourceColumn 2 gives "c".
				string value = source[dataMap.SourceColumn];

				respondent.Add(dataMap.InterviewerFieldName, value);
			}
 
			return respondent;
		}
	}
}
