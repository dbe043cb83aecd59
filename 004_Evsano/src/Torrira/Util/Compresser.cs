/*
 * Provides static compression helpers in several formats. It offers GZip round trips for byte
 * arrays and UTF-16 strings, and ZIP archives built from disk files, respondent files, streams or
 * in-memory files using SharpZipLib. It can extract a ZIP archive to a directory while rejecting
 * entries that resolve outside it. It can also write a password-encrypted OpenPGP file from a
 * compressed literal-data packet. The methods keep no state between calls. The ZIP writers log any
 * exception and rethrow it unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ICSharpCode.SharpZipLib.Zip;
using Evsano.API.Responses;
using Evsano.API.Enums;
using Org.BouncyCastle.Bcpg.OpenPgp;
using Org.BouncyCastle.Security;

using Torrira.Diagnostic;
using Org.BouncyCastle.Bcpg;

namespace Torrira.Util
{
    /// <summary>
    /// Holds only static members, so no instance state is shared between calls.
    /// </summary>
    public class Compresser
    {
        /// <summary>
        /// Pairs with Compress(string): both sides use UTF-16 little-endian (Encoding.Unicode), so
        /// "ab" is compressed from 4 bytes and comes back as "ab". Bytes compressed from another
        /// encoding decode as different text.
        /// </summary>
        public static string DecompressToString(byte[] _contents)
        {
            byte[] str = Decompress(_contents);
            return System.Text.Encoding.Unicode.GetString(str);
        }
        public static byte[] Compress(string _contents)
        {
            return Compress(System.Text.Encoding.Unicode.GetBytes(_contents));
        }

        /// <summary>
        /// Null input returns null. Otherwise it returns a complete GZip stream (header, deflate
        /// data and footer) that Decompress can read back.
        /// </summary>
        public static byte[] Compress(byte[] contents)
        {
            byte[] obj;
            if (contents != null)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // leaveOpen true keeps ms usable after the GZip stream is disposed. Disposing
                    // it at the end of this block flushes the last compressed block and the
                    // footer, so ms must be read only after the block ends.
                    using (GZipStream gzip = new GZipStream(ms, CompressionMode.Compress, true))
                    {
                        gzip.Write(contents, 0, contents.Length);
                    }
                    // Rewinds so ToByteArray reads the compressed data from its first byte.
                    ms.Position = 0;
                    obj = ToByteArray(ms);
                }
            }
            else
            {
                return contents;
            }
            return obj;
        }
        /// <summary>
        /// Decompresses GZip data and falls back to the input unchanged when decompression fails.
        /// </summary>
        public static byte[] Decompress(byte[] contents)
        {
            byte[] rst = null;
            if (contents != null)
            {
                using (MemoryStream outBuffer = new MemoryStream())
                {
                    outBuffer.Write(contents, 0, contents.Length);
                    // The GZip stream reads from its own MemoryStream over contents, so its
                    // position starts at zero.
                    using (GZipStream gzip = new GZipStream(new MemoryStream(contents), CompressionMode.Decompress, true))
                    {
                        outBuffer.Position = 0;
                        rst = ToByteArray(gzip);
                    }
                }
            }
            // If ToByteArray failed, for example because the bytes are not GZip data, rst is still
            // null and the original bytes are returned unchanged. This lets callers pass data that
            // may or may not be compressed. Null input also returns null.
            return rst == null ? contents : rst;
        }
        /// <summary>
        /// Reads until Read returns 0, in chunks of 128 KiB (131072 = 128 × 1024), copying each
        /// byte into a list. Any exception while reading returns null instead of propagating, and
        /// Decompress relies on that to detect input it cannot decompress.
        /// </summary>
        static byte[] ToByteArray(Stream stream)
        {
            int length = 0;
            List<byte> result = new List<byte>();
            try
            {

                byte[] buffer = new byte[131072];

                int read;
                while ((read = stream.Read(buffer, 0, 131072)) > 0)
                {
                    length += read;
                    for (int index = 0; index < read; index++)
                        result.Add(buffer[index]);
                }
            }
            catch (Exception)
            {
                return null;
            }
            return result.ToArray();
        }
        /// <summary>
        /// Same as the three-argument overload with no file name prefix.
        /// </summary>
        public static List<string> DecompressFiles(string _archiveFileName, string _outputDirectory)
        {
            return DecompressFiles(_archiveFileName, _outputDirectory, string.Empty);
        }

        /// <summary>
        /// Lists entry names in archive order, as stored (directory entries included), by walking
        /// entry headers without extracting anything. Null input yields an empty list. With
        /// SharpZipLib's default stream ownership, disposing the ZipInputStream also closes the
        /// stream that was passed in.
        /// </summary>
        public static List<string> GetArchiveContentFileNames(Stream _archiveInputStream)
        {
            List<string> outputFileNames = new List<string>();
            if (_archiveInputStream == null)
            {
                return outputFileNames;
            }


            using (ZipInputStream s = new ZipInputStream(_archiveInputStream))
            {
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    outputFileNames.Add(theEntry.Name);

                }
            }

            return outputFileNames;
        }

        /// <summary>
        /// Extracts every entry and returns the full paths of the files written, in archive order.
        /// A missing archive returns an empty list without creating anything.
        /// </summary>
        public static List<String> DecompressFiles(string _archiveFileName, string _outputDirectory, string _outputFileNamePrefix)
        {
            List<string> outputFileNames = new List<string>();
            if (!File.Exists(_archiveFileName))
            {
                return outputFileNames;
            }

#pragma warning disable CA3003 // All paths tainted
            // Creates the output directory, including any missing parents, when one is given; an
            // existing directory is left as it is.
            if (_outputDirectory.Length > 0)
            {
                Directory.CreateDirectory(_outputDirectory);
            }

            if (_outputFileNamePrefix == null)
            {
                _outputFileNamePrefix = string.Empty;
            }

            using (ZipInputStream s = new ZipInputStream(File.OpenRead(_archiveFileName)))
            {
                ZipEntry theEntry;

                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string fileName;
                    if (_outputDirectory.Length > 0)
                    {
                        // With output directory "C:\out", prefix "x_" and entry "a.txt", this
                        // gives "C:\out\x_a.txt". The prefix goes in front of the whole entry
                        // name.
                        fileName = _outputDirectory + @"\" + _outputFileNamePrefix + theEntry.Name;
                    }
                    else
                    {
                        // With no output directory, the path starts from the entry's own directory
                        // part and is resolved against the current directory by GetFullPath.
                        fileName = Path.GetDirectoryName(theEntry.Name) + @"\" + _outputFileNamePrefix + theEntry.Name;
                    }
                    // Resolves "." and ".." segments so the following check compares real
                    // locations.
                    fileName = Path.GetFullPath(fileName);
                    // The resolved path must lie under the output directory. For example, entry
                    // "..\evil.txt" with "C:\out" resolves to "C:\evil.txt" and throws before
                    // anything is written. Files extracted from earlier entries stay on disk.
                    if (!fileName.StartsWith(Path.GetFullPath(_outputDirectory + Path.DirectorySeparatorChar)))
                    {
                        throw new ApplicationException(string.Format(Torrira.Resources.ErrorMessages.ZIPSlipError, _outputDirectory));
                    }
                    // Replaces an existing file of the same name; File.Delete does nothing when
                    // the file does not exist.
                    File.Delete(fileName);
                    using (FileStream streamWriter = File.Create(fileName))
                    {
                        int size = 2048;
                        byte[] data = new byte[2048];
                        int bytesRead = 0;

                        // Entries whose header reports a size of zero or less are created as empty
                        // files without reading any data.
                        if (theEntry.Size > 0)
                        {

                            while (true)
                            {
                                try
                                {
                                    // Read returns data of the current entry only and returns 0 at
                                    // that entry's end, which ends the loop.
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                        bytesRead += size;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                catch(System.ArgumentOutOfRangeException argEx)
                                {
                                    // An ArgumentOutOfRangeException before any byte was read
                                    // leaves an empty file and goes on to the next entry. Once
                                    // data has been written, the exception is rethrown.
                                    if(bytesRead == 0)
                                    {
                                        break;
                                    }
                                    throw argEx;
                                }
                                catch (Exception err)
                                {
                                    throw err;
                                }
                            }
                        }
                    }
#pragma warning restore CA3003 // All paths tainted
                    // A path is recorded only after its file stream has been closed.
                    outputFileNames.Add(fileName);
                }
            }

            return outputFileNames;
        }

        /// <summary>
        /// Zips the listed files into one archive in the output directory, flat and in list order.
        /// Names that end in neither ".zip" nor ".voa" (checked case-insensitively) get ".zip"
        /// appended, so "report" becomes "report.zip" and "a.ZIP" stays as it is. An existing
        /// archive is an error unless overwriteExistingFile is true.
        /// </summary>
        public static void CompressFiles(string _zipFileName, string _outputDirectory, List<string> _inputFilePaths, bool overwriteExistingFile = false)
        {
            int bufferSize = 131072;
            try
            {
                if (!_zipFileName.ToLower().EndsWith(".zip") && !_zipFileName.ToLower().EndsWith(".voa"))
                {
                    _zipFileName += ".zip";
                }
                // Adds a trailing backslash so the plain concatenation below forms a valid path:
                // "C:\out" plus "a.zip" gives "C:\out\a.zip".
                if (!_outputDirectory.EndsWith(@"\"))
                {
                    _outputDirectory = _outputDirectory + @"\";
                }
                var destFile = _outputDirectory + _zipFileName;
                if (!overwriteExistingFile && File.Exists(destFile))
                {
                    throw new Exception("Output file already exists.");
                }

                using (var output = new ZipOutputStream(File.Create(destFile)))
                {
                    foreach (var file in _inputFilePaths)
                    {
                        var fileName = Path.GetFileName(file);
                        // Strips everything up to and including the last "_vxf_" (5 characters),
                        // so "123_vxf_data.csv" becomes the entry "data.csv". Two inputs can
                        // therefore map to the same entry name.
                        if (fileName.IndexOf("_vxf_") != -1)
                        {
                            fileName = fileName.Substring(fileName.LastIndexOf("_vxf_") + 5);
                        }
                        var entry = new ZipEntry(fileName);
                        output.PutNextEntry(entry);

                        using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            byte[] buffer = new byte[bufferSize];
                            int read = 0;
                            // The last pass reads 0 bytes and writes nothing, so the loop ends
                            // after the whole file has been copied.
                            do
                            {
                                read = fileStream.Read(buffer, 0, bufferSize);
                                output.Write(buffer, 0, read);
                            }
                            while (read > 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Logs, then rethrows with "throw;", which keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Builds a ZIP of respondent files from baseFolder. Each entry is grouped into a folder
        /// named either after the variable or after the respondent, depending on
        /// extractionStructureType.
        /// </summary>
        public static void CompressRespondentFiles(string baseFolder, string zipFilePath, IEnumerable<RespondentFileDTO> respondentFiles, RespondentFileExtractionStructureType extractionStructureType)
        {
            // 52428800 bytes is a 50 MiB copy buffer, allocated again for each file.
            var bufferSize = 52428800;
            try
            {
                // Any existing archive at zipFilePath is deleted first, so the result always holds
                // only this call's files.
                if (File.Exists(zipFilePath))
                {
                    File.Delete(zipFilePath);
                }
                using (var output = new ZipOutputStream(File.Create(zipFilePath)))
                {
                    foreach (var file in respondentFiles)
                    {
                        // Variable "Q1", Matrix 3 and RespondentId 42 give the source path
                        // baseFolder\Q1\3_42.
                        var fileName = string.Format("{0}\\{1}_{2}", file.Variable, file.Matrix, file.RespondentId);
                        var filePath = Path.Combine(baseFolder, fileName);

                        string folderName = string.Empty;
                        // Any structure type other than Respondent groups entries by variable.
                        switch (extractionStructureType)
                        {
                            case RespondentFileExtractionStructureType.Variable:
                                folderName = file.Variable;
                                break;
                            case RespondentFileExtractionStructureType.Respondent:
                                folderName = file.RespondentId.ToString();
                                break;
                            default:
                                folderName = file.Variable;
                                break;
                        }

                        using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            // With the values above and FileName "a.jpg", the entry is
                            // "Q1\Q1_R3_42_a.jpg" when grouped by variable and "42\Q1_R3_42_a.jpg"
                            // when grouped by respondent.
                            var entry = new ZipEntry(string.Format(@"{0}\{1}_R{2}_{3}_{4}", folderName, file.Variable, file.Matrix, file.RespondentId, file.FileName));
                            output.PutNextEntry(entry);
                            entry.Size = fileStream.Length;
                            byte[] buffer = new byte[bufferSize];
                            int read = 0;
                            do
                            {
                                read = fileStream.Read(buffer, 0, buffer.Length);
                                output.Write(buffer, 0, read);
                            }
                            while (read > 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Writes one ZIP archive to outputStream containing a single entry named inputFileName,
        /// copied from inputStream's current position to its end.
        /// </summary>
        public static void CompressStream(string inputFileName, Stream inputStream, Stream outputStream)
        {
            try
            {

                // Disposing the ZipOutputStream writes the central directory. With SharpZipLib's
                // default ownership it also closes outputStream, so the caller cannot keep writing
                // to it afterwards.
                using (var output = new ZipOutputStream(outputStream))
                {
                    var entry = new ZipEntry(inputFileName);
                    output.PutNextEntry(entry);
                    inputStream.CopyTo(output);

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }
        /// <summary>
        /// Zips each dictionary pair into an entry named by its key. Disposing the zip stream
        /// closes outputStream by default, and the caller can still read the result with
        /// MemoryStream.ToArray.
        /// </summary>
        public static void CompressStreams(MemoryStream outputStream, Dictionary<string, MemoryStream> memoryFiles)
        {
            try
            {
                using (var output = new ZipOutputStream(outputStream))
                {
                    foreach(var file in memoryFiles)
                    {
                        // ToArray copies the whole buffer whatever the stream's Position is, so
                        // file streams that have not been rewound are still zipped in full.
                        byte[] fileData = file.Value.ToArray();
                        var entry = new ZipEntry(file.Key);
                        output.PutNextEntry(entry);
                        output.Write(fileData, 0, fileData.Length);
                        output.CloseEntry();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }

        /// <summary>
        /// Wraps the file as a binary OpenPGP literal-data packet inside a compressed-data packet
        /// and returns the packet bytes. EncryptFile uses these bytes as its plaintext.
        /// </summary>
        private static byte[] CompressPGPFile(string fileName, CompressionAlgorithmTag algorithm)
        {
            MemoryStream bOut = new MemoryStream();

            PgpCompressedDataGenerator comData = new PgpCompressedDataGenerator(algorithm);
            PgpUtilities.WriteFileToLiteralData(comData.Open(bOut), PgpLiteralData.Binary, new FileInfo(fileName));

            // Closing the generator flushes the compressed packet into bOut; without it ToArray
            // would return incomplete data.
            comData.Close();

            return bOut.ToArray();
        }


        /// <summary>
        /// Writes outputFileName as a password-encrypted OpenPGP message holding the compressed
        /// input file. The whole compressed file is held in memory first.
        /// </summary>
        public static void EncryptFile(string inputFileName, string outputFileName, string password)
        {
            using (Stream outputStream = File.Create(outputFileName))
            {
                try
                {
                    var compressedData = CompressPGPFile(inputFileName, CompressionAlgorithmTag.Zip);

                    // Uses CAST5 with an integrity-protection packet (the true argument) and a
                    // fresh SecureRandom for the session key.
                    PgpEncryptedDataGenerator encrptedGenerator = new PgpEncryptedDataGenerator(SymmetricKeyAlgorithmTag.Cast5, true, new SecureRandom());
                    // Derives the key from the password through an S2K specifier using SHA-1.
                    encrptedGenerator.AddMethod(password.ToCharArray(), HashAlgorithmTag.Sha1);
                    // Opening with a fixed length requires exactly compressedData.Length bytes to
                    // be written before the stream is closed, which the next two lines do.
                    Stream oStream = encrptedGenerator.Open(outputStream, compressedData.Length);

                    oStream.Write(compressedData, 0, compressedData.Length);
                    oStream.Close();
                }
                catch (PgpException ex)
                {
                    Logger.Error(ex);
                    throw;
                }                
            }
        }
    }
}
