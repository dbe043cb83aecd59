/*
 * Runs an import by handing the source file, a new InterviewerRespondentImporter, the
 * configuration and the task observer to the import adaptor that CreateTask builds from the
 * adaptor name. Separately, VerifyFileForInvalidChar scans the source file byte by byte for
 * control codes. It counts them and writes each one to a log file named after the source, which is
 * created only when the first invalid byte is found. The constructor that takes only a file name
 * sets nothing but the source path, for callers that need the scan alone.
 */
using Torrira.DTS.Adaptor;
using Torrira.DTS.Configuration;
using Torrira.DTS.Importation;
using System;
using System.IO;

namespace Torrira.DTS
{
    /// <summary>
    /// This class implements the DTSTask interface.
    /// It provides a remote implementation of the DTS Import Task
    /// </summary>
    [Serializable]
    public class DTSRemoteImportTask : DTSRemoteTask
    {
        private IDTSImportTask task;
        private string sourceFileName;

        #region Constructors
        public DTSRemoteImportTask(Guid taskId, string _adaptorName, string _sourceFileName, DTSTaskConfiguration _config, string _taskName, bool _isWebApi = false)
            : base(taskId, _adaptorName, _config, _taskName ,_isWebApi)
        {
            this.sourceFileName = _sourceFileName;
        }

        public DTSRemoteImportTask(string _adaptorName, string _sourceFileName, DTSTaskConfiguration _config, string _taskName, bool _isWebApi = false)
            : base(_adaptorName, _config, _taskName, _isWebApi)
        {
            this.sourceFileName = _sourceFileName;
        }

        /// <summary>
        /// This constructor is specially for testing with Full verify plugin 
        /// there is no use of task or config
        /// </summary>
        /// <param name="_sourceFileName"></param>
        public DTSRemoteImportTask(string _sourceFileName)
        {
            this.sourceFileName = _sourceFileName;
        }

        #endregion

        #region Override methods
        protected override void CreateTask()
        {
            base.CreateTask();
            // An empty adaptor name leaves no task, and ExecuteTask then does nothing.
            if (this.adaptorName.Length == 0)
            {
                this.task = null;
                return;
            }
            this.task = DTSTaskFactory.CreateImportTask(adaptorName);
        }

        protected override void ExecuteTask()
        {
            if (this.task != null)
            {
                InterviewerRespondentImporter respondentImporter = new InterviewerRespondentImporter();
                // The task is cleared after one run, so running it again needs CreateTask first;
                // an exception here is handled by the caller of ExecuteTask.
                this.task.Execute(this.sourceFileName, respondentImporter, (DTSBaseImportTaskConfiguration)(object)this.config, this.taskObserver);
                this.task = null;
            }
        }
        #endregion

        public string SourceFileName
        {
            get
            {
                return sourceFileName;
            }
        }

        public int VerifyFileForInvalidChar()
        {
            int totalInvalidCharCount = 0;

            var importedFilename = this.SourceFileName;
            string log = importedFilename + ".ImportInvalidChar.log";
            byte[] chunk = new byte[2048];
            DateTime start_time = DateTime.Now;
            BinaryReader targetBR = new BinaryReader(File.OpenRead(this.SourceFileName));


            // initialize counters
            Int64 lineNumber = 1;
            Int64 charNumber = 0;
            Int64 fileByteNumber = 0;

            // Reads in chunks of at most 2048 bytes, and the last chunk holds the remainder; for
            // example, a 5000-byte file is read as 2048, 2048 and 904 bytes.
            while (targetBR.BaseStream.Position < targetBR.BaseStream.Length)
            {
                int thisChunkSize;
                if ((targetBR.BaseStream.Length - targetBR.BaseStream.Position) > 2048)
                {
                    thisChunkSize = 2048;
                }
                else
                {
                    thisChunkSize = (int)(targetBR.BaseStream.Length - targetBR.BaseStream.Position);
                }
                if (thisChunkSize < 2048)
                {
                    chunk = new byte[thisChunkSize];
                }
                chunk = targetBR.ReadBytes(thisChunkSize);
                // Each byte advances the column. An LF takes that step back so it takes no column,
                // and a CR starts a new line at column 0; a CR LF pair therefore counts as one
                // line break, and lines are counted on CR bytes only.
                for (int i = 0; i < thisChunkSize; i++)
                {
                    charNumber++;
                    fileByteNumber++;
                    int byteNum = chunk[i];
                    if (byteNum == 10) // line feed
                    {
                        --charNumber;
                    }
                    else if (byteNum == 13) // carriage return
                    {
                        ++lineNumber;
                        charNumber = 0;
                    }

                    else if (!IsValidChar(byteNum))
                    {
                        // Every invalid byte is counted and logged with its numeric value, line
                        // and column.
                        totalInvalidCharCount++;
                        LogInvalideChar(log, "Illegal  Char ASCII(" + byteNum + ")  find on line: " + lineNumber + " at position: " + charNumber);

                    }
                }
            }

            TimeSpan time_spent = (DateTime.Now - start_time);
            // The writer exists only if at least one invalid byte was logged, so the size and
            // timing line is written only when a log file already exists.
            if (importFileLogWriter != null)
            {
                LogInvalideChar(log, "File Size: " + fileByteNumber + "bits   Scanned in " + time_spent.TotalSeconds + " sec");
            }

            if (importFileLogWriter != null)
            {
                importFileLogWriter.Flush();
                importFileLogWriter.Close();
                importFileLogWriter = null;
            }

            targetBR.Close();
         // Returns the number of invalid bytes; 0 means no log file was created or written by this
         // call.
         return totalInvalidCharCount;
        }
        System.IO.TextWriter importFileLogWriter = null;
        /// <summary>
        /// Invalid values are 0 to 8, 11, 12, 14 to 31 and 127; tab, LF, CR, printable ASCII and
        /// every byte from 128 to 255 pass.
        /// </summary>
        private static bool IsValidChar(int _char)
        {
            //Allowed White space TAB 9, Change Line 10/13

            if ((_char >= 0 && _char < 9)
                || (_char > 10 && _char < 13) || (_char > 13 && _char < 32) || _char == 127)
                return false;



            return true;
        }
        /// <summary>
        /// The writer opens on the first message with append false, so a log from an earlier scan
        /// of the same file is replaced, and each message is flushed right away.
        /// </summary>
        private void LogInvalideChar(string _fileName, string _message)
        {
            if (importFileLogWriter == null)
                importFileLogWriter = new StreamWriter(_fileName, false);

            importFileLogWriter.WriteLine(_message);
            importFileLogWriter.Flush();
        }
    }
}
