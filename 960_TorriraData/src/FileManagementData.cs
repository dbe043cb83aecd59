/*
 * Stores and retrieves files exchanged with interviewers in SQL Server through stored procedures,
 * keeps CAPI settings as named string values, and offers static helpers that expand and check file
 * path filters. Outgoing files enter through SaveFileToSend, which creates the file row and then
 * has SaveFileToSendData cut the stream into chunks that SaveFileToSendChunk writes, all inside
 * one transaction on one connection. Clients later fetch them one chunk at a time with
 * GetFileToSendChunk. Incoming files work the other way: SaveFileReceived creates the row,
 * SaveFileReceivedChunk stores each chunk separately, and GetFileReceivedChunks joins them back.
 * List-valued settings are stored as one semicolon-joined string.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Torrira.Data
{
    /// <summary>
    /// Each public database method opens its own connection from DataManager, except the protected
    /// chunk writer, which runs on the caller's connection and transaction.
    /// </summary>
    public class FileManagementData
    {
        /// <summary>
        /// Instances come from CreateInstance inside the assembly or from subclasses, and
        /// subclasses can override the virtual members.
        /// </summary>
        protected FileManagementData()
        { }

        internal static FileManagementData CreateInstance()
        {
            return new FileManagementData();
        }

        /// <summary>
        /// Returns the files linked to one interviewer in a context as a table keyed on its Id
        /// column; when _pendingFilesOnly is true the flag is sent as 1, otherwise the parameter is
        /// added with only a type and no value assigned.
        /// </summary>
        public virtual DataTable GetFilesToSendToInterviewer(int _contextId, int _interviewerId, bool _pendingFilesOnly)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                SqlCommand cmd = new SqlCommand("VX_sp_GetCAPIFilesToSendToInterviewer", connection);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add(new SqlParameter("@iContextId", _contextId));
                cmd.Parameters.Add(new SqlParameter("@iInterviewerId", _interviewerId));
                if (_pendingFilesOnly)
                    cmd.Parameters.Add(new SqlParameter("@iPendingFilesOnly", (object)1));
                else
                    cmd.Parameters.Add(new SqlParameter("@iPendingFilesOnly", SqlDbType.BigInt));

                SqlDataAdapter adapter = new SqlDataAdapter(cmd);
                DataTable filesToSendToInterviewerTable = new DataTable("FilesToSendToInterviewer");
                adapter.Fill(filesToSendToInterviewerTable);
                // The key lets callers use Rows.Find by Id; setting it throws if the result holds
                // duplicate Id values.
                filesToSendToInterviewerTable.PrimaryKey = new DataColumn[] { filesToSendToInterviewerTable.Columns["Id"] };
                return filesToSendToInterviewerTable;
            }
            finally
            {
                // Runs in finally so the connection is released even when Open or Fill throws.
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Returns the new file id, or -1 when anything inside the try fails, including an
        /// exception that SaveFileToSendData logs and rethrows. Open and BeginTransaction sit
        /// outside the try, so their exceptions still reach the caller. Example: a 2,500,000 byte
        /// stream makes one file row and three chunk rows, committed together or not at all.
        /// </summary>
        public virtual int SaveFileToSend(int _contextId, string _fileName, int _fileSize, Stream _stream, int _senderId, string _targetPath)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        //	create a filesend row instance
                        SqlCommand createcmd = new SqlCommand("VX_sp_CreateFileToSend", connection)
                        {
                            CommandType = CommandType.StoredProcedure,
                            Transaction = transaction
                        };
                        createcmd.Parameters.AddWithValue("@iContextId", _contextId);
                        createcmd.Parameters.AddWithValue("@iFileName", _fileName);
                        createcmd.Parameters.AddWithValue("@iFileSize", _fileSize);
                        createcmd.Parameters.AddWithValue("@iTargetPath", _targetPath);
                        createcmd.Parameters.AddWithValue("@iModifiedBy", _senderId);
                        // The cast needs the procedure's scalar to be a boxed int; any other type
                        // throws InvalidCastException here, which the catch turns into a rollback
                        // and -1.
                        int fileToSendId = (int)createcmd.ExecuteScalar();

                        //	insert the file data by chunk
                        SaveFileToSendData(connection, transaction, fileToSendId, _stream);

                        // Commit only runs after every chunk has been written, so a failure
                        // partway leaves no file row and no partial chunks.
                        transaction.Commit();
                        return fileToSendId;
                    }
                    catch (Exception)
                    {
                        transaction.Rollback();
                        return -1;
                    }
                    finally
                    {
                        // Runs after Commit or Rollback has already finished, before the using
                        // blocks dispose the transaction and connection.
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes one outgoing file by id without a transaction; errors reach the caller.
        /// </summary>
        public virtual void RemoveFileToSend(int _fileToSendId)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();

                SqlCommand command = new SqlCommand("VX_sp_DeleteFileToSend", connection) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@Id", _fileToSendId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes every id in the list inside one transaction, so either all deletes commit or all
        /// are rolled back. Any exception is swallowed after the rollback, and the method returns
        /// normally either way. An empty list commits an empty transaction.
        /// </summary>
        public virtual void RemoveFileToSendList(List<int> _fileToSendListId)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        foreach (int fileToSendId in _fileToSendListId)
                        {
                            // Each command must carry the transaction, because SqlClient refuses
                            // to run a command on a connection with a pending local transaction
                            // unless that transaction is set.
                            SqlCommand command = new SqlCommand("VX_sp_DeleteFileToSend", connection)
                            {
                                Transaction = transaction,
                                CommandType = CommandType.StoredProcedure
                            };
                            command.Parameters.AddWithValue("@Id", fileToSendId);
                            command.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                    }
                }
            }
        }

        public virtual void RemovePendingFilesToSendToInterviewer(int _fileId)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();

                SqlCommand command = new SqlCommand("VX_sp_RemoveCAPIPendingFilesToSendToInterviewer", connection)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@iId", _fileId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same shape as RemovePendingFilesToSendToInterviewer, but calls the completed-files
        /// removal procedure.
        /// </summary>
        public virtual void RemoveCompletedFilesToSendToInterviewer(int _fileId)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();

                SqlCommand command = new SqlCommand("VX_sp_RemoveCAPICompletedFilesToSendToInterviewer", connection)
                {
                    CommandType = CommandType.StoredProcedure
                };
                command.Parameters.AddWithValue("@iId", _fileId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Links one file to each interviewer in the sequence within a single transaction; any
        /// failure, including one raised while enumerating the sequence, rolls back every link and
        /// is swallowed.
        /// </summary>
        public virtual void AssignFileToSendToInterviewerList(int _fileToSendId, IEnumerable<int> _interviewerIdList)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        foreach (int interviewerId in _interviewerIdList)
                        {
                            SqlCommand command = new SqlCommand("VX_sp_AddXFileToSendToInterviewer", connection)
                            {
                                Transaction = transaction,
                                CommandType = CommandType.StoredProcedure
                            };
                            command.Parameters.AddWithValue("@iInterviewerId", interviewerId);
                            command.Parameters.AddWithValue("@iFileId", _fileToSendId);
                            command.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of AssignFileToSendToInterviewerList that removes the links, with the same
        /// all-or-nothing, exception-swallowing behaviour.
        /// </summary>
        public virtual void DeassignFileToSendToInterviewerList(int _fileToSendId, IEnumerable<int> _interviewerIdList)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();

                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        foreach (int interviewerId in _interviewerIdList)
                        {
                            SqlCommand command = new SqlCommand("VX_sp_DeleteXFileToSendToInterviewer", connection)
                            {
                                Transaction = transaction,
                                CommandType = CommandType.StoredProcedure
                            };
                            command.Parameters.AddWithValue("@iFileId", _fileToSendId);
                            command.Parameters.AddWithValue("@iInterviewerId", interviewerId);
                            command.ExecuteNonQuery();
                        }
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Calls the sent-date procedure for one file and interviewer pair; any timestamp is chosen
        /// inside the procedure, not passed from here.
        /// </summary>
        public virtual void SetFileToSendSentDateToNow(int _fileToSendId, int _interviewerId)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_SetFileToSendSentDateToNow", connection) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@iFileId", _fileToSendId);
                command.Parameters.AddWithValue("@iInterviewerId", _interviewerId);
                command.ExecuteNonQuery();
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Single-interviewer form of AssignFileToSendToInterviewerList; it uses no transaction
        /// and, unlike the list form, lets exceptions reach the caller.
        /// </summary>
        public virtual void AssignFileToSendToInterviewer(int _fileToSendId, int _interviewerId)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_AddXFileToSendToInterviewer", connection) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@iInterviewerId", _interviewerId);
                command.Parameters.AddWithValue("@iFileId", _fileToSendId);
                command.ExecuteNonQuery();
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Single-interviewer form of DeassignFileToSendToInterviewerList; exceptions reach the
        /// caller.
        /// </summary>
        public virtual void DeassignFileToSendToInterviewer(int _fileToSendId, int _interviewerId)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_DeleteXFileToSendToInterviewer", connection) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@iFileId", _fileToSendId);
                command.Parameters.AddWithValue("@iInterviewerId", _interviewerId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Stores a new target path for a file, written so that it ends with exactly one backslash.
        /// </summary>
        public virtual void UpdateFilesToSendTargetPath(int _fileId, string _path)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_UpdateCAPIFilesToSendTargetPath", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@iId", _fileId);
                //	make sure the path ends with a back slash
                _path = _path.TrimEnd('\\') + "\\";
                command.Parameters.AddWithValue("@iTargetPath", _path);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Asks the procedure for a file that clashes with this name and target path and returns
        /// its scalar as an int. The path is sent with all trailing backslashes removed, unlike the
        /// single trailing backslash that UpdateFilesToSendTargetPath stores.
        /// </summary>
        public virtual int FindDuplicatedFilesToSendTargetPath(int _fileId, string _fileName, string _path)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_FindDuplicatedCAPIFilesToSend", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@iId", _fileId);
                command.Parameters.AddWithValue("@iFileName", _fileName);
                command.Parameters.AddWithValue("@iTargetPath", _path.TrimEnd('\\'));
                object o = command.ExecuteScalar();
                // ExecuteScalar gives null when the procedure returns no rows; only that case maps
                // to 0.
                if (o != null)
                {
                    return Convert.ToInt32(o);
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns the FileChunkData bytes of the first row for the given chunk number, or null
        /// when there are no rows. Chunk numbers start at 1, as SaveFileToSendData writes them.
        /// </summary>
        public virtual byte[] GetFileToSendChunk(int _fileId, int _chunkNumber)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_GetCAPIFileToSendChunk", connection)
                {
                    CommandType = CommandType.StoredProcedure,
                    Parameters =
                    {
                        new SqlParameter("@iFileId", _fileId),
                        new SqlParameter("@iChunkNumber", _chunkNumber)
                    }
                };

                SqlDataReader reader = command.ExecuteReader();
                byte[] data = null;
                bool dataFound = false;
                if (reader.HasRows)
                {
                    // Read is evaluated before the flag, so after the first row one more Read is
                    // made before the loop stops. Any later rows are ignored.
                    while (reader.Read() && !dataFound)
                    {
                        data = (byte[])reader["FileChunkData"];
                        dataFound = true;
                    }
                }
                return data;
            }
            finally
            {
                // The reader is not closed on its own; closing the connection here ends it.
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Reads the whole stream from its start in buffers of 1,024,000 bytes and writes each as a
        /// numbered chunk starting at 1. Example: 2,500,000 bytes from a file stream give chunks 1
        /// and 2 of 1,024,000 bytes and chunk 3 of 452,000 bytes.
        /// </summary>
        protected virtual void SaveFileToSendData(SqlConnection _connection, SqlTransaction _transaction, int _fileToSendId, Stream _stream)
        {
            try
            {
                // Seek needs a seekable stream; otherwise it throws NotSupportedException, which
                // the general catch logs and rethrows.
                _stream.Seek(0, SeekOrigin.Begin);
                byte[] fileChunkData = new byte[1024000];
                int numOfBytesRead, fileChunkNumber = 0;
                while ((numOfBytesRead = _stream.Read(fileChunkData, 0, fileChunkData.Length)) > 0)
                {
                    fileChunkNumber += 1;
                    // A short read shrinks the array to the bytes actually read, so the last chunk
                    // is stored without trailing garbage from the previous read.
                    if (fileChunkData.Length > numOfBytesRead)
                        Array.Resize(ref fileChunkData, numOfBytesRead);
                    // The same array is reused for each chunk, which is possible because each
                    // chunk is fully written before the next Read refills it.
                    SaveFileToSendChunk(_connection, _transaction, _fileToSendId, fileChunkNumber, fileChunkData);
                }
            }
            catch (IOException iOEx)
            {
                // IOException is caught before the general Exception, but both branches log the
                // same message; a bare throw keeps the stack trace, so SaveFileToSend's catch can
                // roll back.
                LogManager.GetLogger("Torrira.Framework").ErrorException("Could not read file chunks from file upload content stream", iOEx);
                throw;
            }
            catch (Exception Ex)
            {
                LogManager.GetLogger("Torrira.Framework").ErrorException("Could not read file chunks from file upload content stream", Ex);
                throw;
            }
        }

        /// <summary>
        /// Writes one chunk row on the caller's connection; the caller must pass its transaction
        /// whenever the connection has one open, because SqlClient rejects the command otherwise.
        /// </summary>
        protected virtual void SaveFileToSendChunk(SqlConnection _connection, SqlTransaction _transaction, int _fileToSendId, int _fileChunkIndex, byte[] _fileChunkData)
        {
            SqlCommand createcmd = new SqlCommand("VX_sp_AddFileToSendChunk", _connection);
            if (_transaction != null)
                createcmd.Transaction = _transaction;
            createcmd.CommandType = CommandType.StoredProcedure;

            createcmd.Parameters.AddWithValue("@FileId", _fileToSendId);
            createcmd.Parameters.AddWithValue("@FileChunkNumber", _fileChunkIndex);
            // The VarBinary parameter is sized to the chunk, and the byte count is also sent
            // separately as @FileChunkSize.
            SqlParameter sqlParam = new SqlParameter("@FileChunkData", SqlDbType.VarBinary, _fileChunkData.Length);
            sqlParam.Value = _fileChunkData;
            createcmd.Parameters.Add(sqlParam);
            createcmd.Parameters.AddWithValue("@FileChunkSize", _fileChunkData.Length);
            createcmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Creates a received-file row and returns its id from the scalar, which must be a boxed
        /// int. No transaction is used; chunks are added afterwards with SaveFileReceivedChunk.
        /// </summary>
        public virtual int SaveFileReceived(int _contextId, int _interviewerId, string _fileName, string _filePath, int _fileSize)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                SqlCommand createcmd = new SqlCommand("VX_sp_CreateFileReceived", connection) { CommandType = CommandType.StoredProcedure };
                createcmd.Parameters.AddWithValue("@iContextId", _contextId);
                createcmd.Parameters.AddWithValue("@iInterviewerId", _interviewerId);
                createcmd.Parameters.AddWithValue("@iFileName", _fileName);
                createcmd.Parameters.AddWithValue("@iFilePath", _filePath);
                createcmd.Parameters.AddWithValue("@iFileSize", _fileSize);
                return (int)createcmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns true only when the delete reports exactly one affected row; a procedure that
        /// suppresses row counts makes ExecuteNonQuery return -1, and this returns false.
        /// </summary>
        public virtual bool RemoveFileReceived(int _fileReceivedId)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_DeleteFileReceived", connection) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@iId", _fileReceivedId);
                return command.ExecuteNonQuery() == 1;
            }
        }

        /// <summary>
        /// Deletes each id within one transaction and returns the ids whose delete reported one
        /// affected row. Exceptions are swallowed after the rollback.
        /// </summary>
        public virtual List<int> RemoveFileReceivedList(List<int> _fileReceivedListId)
        {
            List<int> removedFilesList = new List<int>();
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    try
                    {
                        foreach (int fileReceivedId in _fileReceivedListId)
                        {
                            SqlCommand command = new SqlCommand("VX_sp_DeleteFileReceived", connection, transaction) { CommandType = CommandType.StoredProcedure };
                            command.Parameters.AddWithValue("@Id", fileReceivedId);
                            if (command.ExecuteNonQuery() == 1)
                                removedFilesList.Add(fileReceivedId);
                        }
                        transaction.Commit();
                    }
                    catch
                    {
                        transaction.Rollback();
                    }
                }
            }
            return removedFilesList;
        }

        /// <summary>
        /// Joins every FileChunkData row into one array, in the order the procedure returns them.
        /// No rows gives an empty array rather than null, unlike GetFileToSendChunk.
        /// </summary>
        public virtual byte[] GetFileReceivedChunks(int _fileId)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                //	GET THE CHUNK DATA
                SqlCommand command = new SqlCommand("VX_sp_GetCAPIFileReceivedChunks", connection)
                {
                    CommandType = CommandType.StoredProcedure,
                    Parameters =
                    {
                        new SqlParameter("@iFileId", _fileId)
                    }
                };

                SqlDataReader reader = command.ExecuteReader();
                List<byte> bytes = new List<byte>();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        bytes.AddRange((byte[])reader["FileChunkData"]);
                    }
                }
                return bytes.ToArray();
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Stores one chunk of a received file on its own connection with no transaction, so each
        /// chunk is committed independently. The caller supplies the chunk number.
        /// </summary>
        public virtual void SaveFileReceivedChunk(int _fileReceivedId, int _fileChunkIndex, byte[] _fileChunkData)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                SqlCommand createcmd = new SqlCommand("VX_sp_AddFileReceivedChunk", connection) { CommandType = CommandType.StoredProcedure };
                createcmd.Parameters.AddWithValue("@FileId", _fileReceivedId);
                createcmd.Parameters.AddWithValue("@FileChunkNumber", _fileChunkIndex);
                SqlParameter sqlParam = new SqlParameter("@FileChunkData", SqlDbType.VarBinary, _fileChunkData.Length);
                sqlParam.Value = _fileChunkData;
                createcmd.Parameters.Add(sqlParam);
                createcmd.Parameters.AddWithValue("@FileChunkSize", _fileChunkData.Length);
                createcmd.ExecuteNonQuery();
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Reads ChunkCount from the first result row and returns 0 when the procedure returns no
        /// rows; the cast needs the column to hold an int.
        /// </summary>
        public virtual int GetFileReceivedChunkCount(int _fileReceivedId)
        {
            using (SqlConnection connection = DataManager.CreateNewConnection())
            {
                connection.Open();

                SqlCommand command = new SqlCommand("VX_sp_GetFileReceivedChunkCount", connection) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@iFileId", _fileReceivedId);
                SqlDataAdapter adapter = new SqlDataAdapter(command);
                DataTable chunkCountTable = new DataTable("Chunk");
                adapter.Fill(chunkCountTable);
                int chunkCount = 0;
                if (chunkCountTable.Rows.Count > 0)
                {
                    chunkCount = (int)chunkCountTable.Rows[0]["ChunkCount"];
                }
                return chunkCount;
            }
        }

        /// <summary>
        /// Reads a setting through an output parameter. The name is sent as nvarchar(50) and the
        /// value comes back as nvarchar(256).
        /// </summary>
        public string GetCapiConfig(string _configName)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_GetCapiConfig", connection) { CommandType = CommandType.StoredProcedure };
                SqlParameter pName = new SqlParameter("@iName", SqlDbType.NVarChar, 50);
                pName.Value = _configName;
                command.Parameters.Add(pName);

                SqlParameter pValue = new SqlParameter("@oValue", SqlDbType.NVarChar, 256);
                pValue.Direction = ParameterDirection.Output;
                command.Parameters.Add(pValue);

                command.ExecuteNonQuery();
                // A value that is not set comes back as DBNull, whose ToString is an empty string;
                // the overload below relies on that to apply its default.
                return pValue.Value.ToString();
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Returns _defaultValue whenever the stored value is an empty string, including a setting
        /// that does not exist.
        /// </summary>
        public string GetCapiConfig(string _configName, string _defaultValue)
        {
            string value = GetCapiConfig(_configName);
            if (value != string.Empty)
                return value;
            else
                return _defaultValue;
        }

        /// <summary>
        /// Writes a setting. SqlClient cuts input values to the declared size, so names over 50
        /// characters and values over 256 characters are truncated.
        /// </summary>
        public void SetCapiConfig(string _configName, string _value)
        {
            SqlConnection connection = DataManager.CreateNewConnection();

            try
            {
                connection.Open();
                SqlCommand command = new SqlCommand("VX_sp_SetCapiConfig", connection) { CommandType = CommandType.StoredProcedure };
                SqlParameter pName = new SqlParameter("@iName", SqlDbType.NVarChar, 50);
                pName.Value = _configName;
                command.Parameters.Add(pName);

                SqlParameter pValue = new SqlParameter("@iValue", SqlDbType.NVarChar, 256);
                pValue.Value = _value;
                command.Parameters.Add(pValue);
                command.ExecuteNonQuery();
            }
            finally
            {
                DataManager.CloseConnection(connection);
            }
        }

        /// <summary>
        /// Splits the stored filter string on semicolons and drops empty entries, so "a;;b;" gives
        /// ["a","b"], and an unset setting gives an empty list.
        /// </summary>
        public List<string> GetCapiFileReceivedFilters()
        {
            return new List<string>(GetCapiConfig("CAPI_FileReceived_Filters").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Trims each filter and joins them with semicolons; null stores an empty string. A filter
        /// containing a semicolon comes back from GetCapiFileReceivedFilters as separate entries.
        /// </summary>
        public void SetCapiFileReceivedFilters(string[] _filters = null)
        {
            string filters = "";
            if (_filters != null)
            {
                List<string> list = new List<string>(_filters);
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = list[i].Trim();
                }
                filters = string.Join(";", list.ToArray());
            }
            SetCapiConfig("CAPI_FileReceived_Filters", filters);
        }

        /// <summary>
        /// Same semicolon encoding as GetCapiFileReceivedFilters, read from the before-sync
        /// commands setting.
        /// </summary>
        public List<string> GetCapiBeforeSyncDosCommands()
        {
            return new List<string>(GetCapiConfig("CapiBeforeSyncDosCommands").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Same encoding as SetCapiFileReceivedFilters, but the argument has no default, so callers
        /// must pass null on purpose to clear the list.
        /// </summary>
        public void SetCapiBeforeSyncDosCommands(string[] _cmds)
        {
            string cmds = "";
            if (_cmds != null)
            {
                List<string> list = new List<string>(_cmds);
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = list[i].Trim();
                }
                cmds = string.Join(";", list.ToArray());
            }
            SetCapiConfig("CapiBeforeSyncDosCommands", cmds);
        }

        /// <summary>
        /// Same semicolon encoding, read from the after-sync commands setting.
        /// </summary>
        public List<string> GetCapiAfterSyncDosCommands()
        {
            return new List<string>(GetCapiConfig("CapiAfterSyncDosCommands").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Same encoding as SetCapiBeforeSyncDosCommands, written to the after-sync commands
        /// setting.
        /// </summary>
        public void SetCapiAfterSyncDosCommands(string[] _cmds)
        {
            string cmds = "";
            if (_cmds != null)
            {
                List<string> list = new List<string>(_cmds);
                for (int i = 0; i < list.Count; i++)
                {
                    list[i] = list[i].Trim();
                }
                cmds = string.Join(";", list.ToArray());
            }
            SetCapiConfig("CapiAfterSyncDosCommands", cmds);
        }

        /// <summary>
        /// The setting defaults to "False" when unset; Convert.ToBoolean accepts "True" or "False"
        /// in any case, and any other text throws FormatException, which gives false.
        /// </summary>
        public bool GetCapiDeleteFilesOnClientAfterReception()
        {
            try
            {
                return Convert.ToBoolean(GetCapiConfig("DeleteFilesOnClientAfterReception", "False"));
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public void SetCapiDeleteFilesOnClientAfterReception(bool _value)
        {
            // Convert.ToString writes "True" or "False", which the getter parses back.
            SetCapiConfig("DeleteFilesOnClientAfterReception", Convert.ToString(_value));
        }

        /// <summary>
        /// Removes only one trailing backslash: "C:\Temp\" becomes "C:\Temp", while a path ending
        /// in two backslashes keeps one. An empty string is returned unchanged.
        /// </summary>
        public static string TrimBackSlash(string _path)
        {
            if (_path.Length > 0 && _path.LastIndexOf("\\") == _path.Length - 1)
            {
                _path = _path.Substring(0, _path.Length - 1);
            }
            return _path;
        }

        /// <summary>
        /// Expands a filter into file paths. A directory gives all of its top-level files, sorted.
        /// An existing file gives itself. A name with * or ? in an existing directory gives the
        /// sorted matches, for example "C:\Out\*.txt". Anything else, and an empty string, gives an
        /// empty list.
        /// </summary>
        public static List<string> GetFilesFromFilter(string _fileFilter)
        {
            List<string> retVal = new List<string>();
            if (_fileFilter == "")
            {
                return retVal;
            }

            // The trailing backslash is trimmed only for the existence check; GetFiles receives
            // the original text, which names the same directory.
            if (Directory.Exists(TrimBackSlash(_fileFilter)))
            {
                string[] parts = Directory.GetFiles(_fileFilter);
                Array.Sort(parts);
                foreach (string part in parts)
                {
                    retVal.Add(part);
                }
                return retVal;
            }

            // An exact file match is added but the method does not return yet; without wildcards
            // in the name, the next block adds nothing more.
            if (File.Exists(_fileFilter))
            {
                retVal.Add(_fileFilter);
            }

            if (Directory.Exists(Path.GetDirectoryName(_fileFilter)))
            {
                if (Path.GetFileName(_fileFilter).Contains("*") || Path.GetFileName(_fileFilter).Contains("?"))
                {
                    string[] files = Directory.GetFiles(Path.GetDirectoryName(_fileFilter), Path.GetFileName(_fileFilter), SearchOption.TopDirectoryOnly);
                    Array.Sort(files);
                    foreach (string file in files)
                    {
                        retVal.Add(file);
                    }
                    return retVal;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Checks that the directory part passes ValidateFolderName and that the name part is a
        /// valid name, or a valid pattern when * or ? occurs anywhere in the filter. Any exception
        /// counts as invalid. Example: "C:\Out\*.txt" passes because "C:\Out" is directly under the
        /// root and "*.txt" is a valid pattern.
        /// </summary>
        public static bool ValidateFilter(string _filter)
        {
            try
            {
                string file = Path.GetFileName(_filter);
                if (!ValidateFolderName(Path.GetDirectoryName(_filter)))
                    return false;

                int indexOfStar = _filter.IndexOf('*');
                int indexOfQMark = _filter.IndexOf('?');
                if (indexOfStar == -1 && indexOfQMark == -1)
                {
                    // An empty name part, as in a filter ending in a backslash, is accepted
                    // without a name check.
                    if (file != "" && !ValidateFileName(file))
                        return false;
                }
                else
                {
                    if (!ValidateFileNameFilter(file))
                        return false;
                }

            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts a drive root, or a folder whose parent is the root, as long as it has no invalid
        /// path characters. Example: for "C:\Out", the root "C:\" equals the parent "C:\", so it
        /// takes the first branch and passes, while for "C:\Out\Sub" the parent "C:\Out" differs,
        /// and the separator found in the second branch rejects it.
        /// </summary>
        protected static bool ValidateFolderName(string _folderName)
        {
            try
            {
                if (Path.GetPathRoot(_folderName) == Path.GetDirectoryName(_folderName) || Path.GetPathRoot(_folderName) == _folderName)
                {
                    //is root drive
                    if (_folderName.EndsWith(":"))
                        return false;
                    if (_folderName.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                        return false;
                }
                else
                {
                    // This branch sees folder text that is not a root and whose parent is not a
                    // root; with no separators, path-list or volume characters and no leading dot
                    // allowed, such text is rejected when it holds more than one segment.
                    if (_folderName == null || _folderName.Trim().Length == 0)
                        return false;
                    if (_folderName.IndexOfAny(Path.GetInvalidPathChars()) != -1)
                        return false;
                    if (_folderName.IndexOf(Path.AltDirectorySeparatorChar) != -1)
                        return false;
                    if (_folderName.IndexOf(Path.DirectorySeparatorChar) != -1)
                        return false;
                    if (_folderName.IndexOf(Path.PathSeparator) != -1)
                        return false;
                    if (_folderName.IndexOf(Path.VolumeSeparatorChar) != -1)
                        return false;
                    if (_folderName.StartsWith("."))
                        return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts a non-blank name without invalid file name characters that neither starts nor
        /// ends with a dot, so ".config" and "report." are rejected.
        /// </summary>
        protected static bool ValidateFileName(string _fileName)
        {
            try
            {
                if (_fileName == null || _fileName.Trim().Length == 0)
                    return false;
                if (_fileName.IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                    return false;
                if (_fileName.StartsWith("."))
                    return false;
                if (_fileName.EndsWith("."))
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks a wildcard name pattern: it must be non-blank, have no backslash after its last *
        /// or last ?, and contain no invalid file name characters once the wildcards are removed.
        /// </summary>
        protected static bool ValidateFileNameFilter(string _fileNameFilter)
        {
            try
            {
                if (_fileNameFilter == null || _fileNameFilter.Trim().Length == 0)
                    return false;

                //find last star
                string afterLastFileNamePattern = _fileNameFilter.Substring(_fileNameFilter.LastIndexOf("*") + 1);
                // When the character is absent, LastIndexOf gives -1, so the substring starts at 0
                // and the whole pattern is checked; for "*.txt" this tail is "*.txt" and the tail
                // after the star is ".txt".
                string afterLastCharPattern = _fileNameFilter.Substring(_fileNameFilter.LastIndexOf("?") + 1);
                if (afterLastFileNamePattern.Contains("\\"))
                    return false;
                if (afterLastCharPattern.Contains("\\"))
                    return false;
                if (_fileNameFilter.Replace("*", "").Replace("?", "").IndexOfAny(Path.GetInvalidFileNameChars()) != -1)
                    return false;
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
