/*
 * Reads a delimited text file line by line and turns each line into a DTSRespondent through the
 * configured column map. The constructor opens the file and reads the SkipFirstLine (default
 * false) and FieldDelimitor (default comma) parameters. Each Read updates progress and, when
 * asked, skips the first line once. The stream is closed at end of file and when reading fails.
 */
using System.IO;
using System;
using Torrira.Business.DataProcessing.DTS.Adaptor;

namespace Torrira.Business.DataProcessing.Adaptor.MarketSight
{
    public class Reader : DTSRespondentReader
    {
        #region Variable
        private StreamReader sourceStream;
        private DTSBaseImportTaskConfiguration config;
        private bool skipFirstLine;
        private string fieldDelimitor;
        /// <summary>
        /// Makes the first-line skip happen at most once.
        /// </summary>
        private bool firstIteration = true;
        #endregion

        #region Constructor
        public Reader()
        {
        }

        public Reader(DTSBaseImportTaskConfiguration _config)
        {
            AssertSourceFilePathIsValide(_config.SourceFileName);
            config = _config;
            sourceStream = new StreamReader(_config.SourceFileName);

            SourceName = _config.SourceFileName;

            skipFirstLine = config.GetBoolParameter("SkipFirstLine", false);
            fieldDelimitor = config.GetStringParameter("FieldDelimitor", ",");
        }
        #endregion

        #region Methods
        public override bool Read()
        {
            try
            {
                if (sourceStream == null)
                {
                    throw new Exception("Null reference to the source stream, check if you have an open source stream to the reader");
                }
                // on lit la ligne
                var line = sourceStream.ReadLine();

                // calcul du pourcentage & maj de la progression
                double length = sourceStream.BaseStream.Length;
                double position = sourceStream.BaseStream.Position;
                // Position belongs to the underlying stream, which the StreamReader reads ahead in
                // buffered blocks, so progress can run ahead of the lines returned; an empty file
                // gives 0/0, which as doubles is NaN rather than an exception.
                progress = (position / length) * 100;

                // remplit data en testant d'abord la fin de fichier
                if (line == null)
                {
                    // End of file: current is cleared and the stream closed and dropped.
                    current = null;
                    sourceStream.Close();
                    sourceStream = null;
                    return false;
                }
                else
                {
                    // si 1er tour et parametre pour sauter le 1er tour alors on relit
                    if (firstIteration && skipFirstLine)
                    {
                        firstIteration = false;
                        line = sourceStream.ReadLine();
                        // If the file holds only the skipped line, Read returns false with current
                        // null.
                        if (line == null)
                        {
                            current = null;
                            return false;
                        }
                    }

                    // A blank line still yields a respondent, with no fields.
                    var respondent = FillRespondent(line);

                    current = respondent;
                    return true;
                }// fin si ligne lue
            }
            catch (OutOfMemoryException exc)
            {
                sourceStream.Close();
                sourceStream = null;
                throw exc;
            }
            catch (IOException exc)
            {
                sourceStream.Close();
                sourceStream = null;
                throw exc;
            }
            catch (Exception exc)
            {
                sourceStream.Close();
                sourceStream = null;
                throw exc;
            }
        }// fin read

        // private methods
        private DTSRespondent FillRespondent(string _line)
        {
            var Respondent = new DTSRespondent();

            // si pas de ligne on s'en va
            if (_line.Length == 0) { return Respondent; }

            // on recupere le tableau des parametres
            DTSImportationDataMapCollection maps = config.ImportationDataMap;
            // on recupere dans la ligne csv
            var splittedLine = _line.Split(fieldDelimitor.ToCharArray());

            // Split treats each character of the delimiter as a separator, so ";," splits on
            // either, and quotes are not honoured: a,"b,c" gives three fields. A map column past
            // the last field throws IndexOutOfRangeException, and Read closes the stream and
            // rethrows it.
            for (var i = 0; i < maps.Count; i++)
            {
                DTSImportationDataMap map = maps[i];
                string source = splittedLine[map.SourceColumn];               
                Respondent.Add(map.InterviewerFieldName, source);
            }

            return Respondent;
        }

        #endregion
    }
}
