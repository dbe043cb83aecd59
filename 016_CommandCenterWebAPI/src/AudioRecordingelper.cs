/*
 * Reads one recording row by id from the project database, asks the directory server for the
 * computer name of the telephony server that holds it, and returns a read-only stream over a local
 * copy of the audio file. The file is fetched over FTP only when no file of that name exists yet
 * in the configured audio directory, so later calls read from disk.
 */
using Torrira.Common.DataAccessLayer;
using Torrira.Data;
using Torrira.Service.DirectoryServer;

namespace CommandCenter.WebAPI
{
    public static class AudioRecordingelper
    {
        public static System.IO.FileStream GetAudioRecordingFile(int projectId, int recordId)
        {
            string sqlQuery = "SELECT * FROM Recording WITH(NOLOCK) WHERE recordId = @recordId";

            // Rows[0] throws when no row matches recordId, and the direct casts below throw when a
            // column is DBNull.
            var dataRow = BaseBusinessClass.CreateProjectDbClient(projectId, false, true).ExecuteQuery(sqlQuery, new VxDbParameter[] {
                         new VxDbParameter(VxDbType.Int32,"@recordId", recordId)
             }).Tables[0].Rows[0];

            int TelephonyId = (int)dataRow["TelephonyId"];
            string RecordedDate = (string)dataRow["TelephonyDatePath"];
            string RecordedContextName = (string)dataRow["RecordedContextName"];
            string TelephonyModuleName = (string)dataRow["TelephonyModuleName"];
            int TelephonyModuleId = (int)dataRow["TelephonyModuleId"];
            string RealFileaName = (string)dataRow["RealFileName"];

            string serverAdress = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetStringItemPageField((uint)TelephonyId, 10003u, "System.ComputerName", "");
            string destinationURL = FileHelper.GetPathFiles(projectId, "audioRecordingDir");

            // Date path D, context C, module name M and module id 7 give the remote folder
            // Recording/D/C/M-7; the file keeps its RealFileName remotely and locally.
            string FTPFolderPath = string.Format("Recording/{0}/{1}/{2}-{3}", RecordedDate, RecordedContextName, TelephonyModuleName, TelephonyModuleId);

            string filePath = System.IO.Path.Combine(destinationURL, RealFileaName);

            if (!System.IO.File.Exists(filePath))
            {
                FTPHelper.DownloadFTPFile(serverAdress, "", "", FTPFolderPath, RealFileaName, filePath, false);
            }

            return new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

        }
    }
}
