/*
 * Keeps values as files in a DataServicesCache folder under the configured temp folder, one file
 * per key, so cached results outlive the instance and the process. Each key gets its own
 * ReaderWriterLockSlim from a shared dictionary: GetOrAdd and Set check for the file, then take
 * the write lock and check again before creating it, while Get reads under a shared read lock.
 * Every public call first gives an hourly background sweep the chance to run, which deletes files
 * not accessed for the configured number of days. Dispose releases all per-key locks, so it must
 * be the last call on an instance.
 */
using Evsano.Framework.Configuration;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Web;
using System.Threading;
using Torrira.Diagnostic;
using System.Threading.Tasks;

namespace Torrira.SAT.BLL.DataServices
{
    public class DataServiceCache : IDisposable
    {
        /// <summary>
        /// Minimum number of hours between sweeps of old files, compared against TotalHours with a
        /// strict greater-than.
        /// </summary>
        private const int FileCleanerExecutionDelay = 1;

         private readonly string cachePath;
        private readonly int numberOfDaysToKeepFiles;
        /// <summary>
        /// One lock per key, created on first use and kept until Dispose; entries are never
        /// removed, so the dictionary grows with the number of distinct keys seen.
        /// </summary>
        private readonly ConcurrentDictionary<string, ReaderWriterLockSlim> readerWriterLocks = new ConcurrentDictionary<string, ReaderWriterLockSlim>();
        private readonly object watcherLock = new object();
        /// <summary>
        /// MinValue makes the first call to any public method start a sweep.
        /// </summary>
        private DateTime watcherLastRunDateTime = DateTime.MinValue;
        private bool disposed;

        public DataServiceCache()
        {
            // TempFolder defaults to C:\Windows\Temp\Torrira; the folder is created here if
            // missing, so later file writes can assume it exists.
            this.cachePath = string.Format(@"{0}\DataServicesCache\", ConfigManager.ApplicationConfig.GetString("TempFolder", @"C:\Windows\Temp\Torrira"));
            this.numberOfDaysToKeepFiles = ConfigManager.ApplicationConfig.GetInt("NumberOfDaysToKeepFiles", 7);
            if (!Directory.Exists(cachePath))
            {
                Directory.CreateDirectory(cachePath);
            }
        }

        /// <summary>
        /// Keys become file names directly, so a key must hold only characters valid in a Windows
        /// file name; "Json_Client3_Survey7.2" maps to a file named "Json_Client3_Survey7.2.dat" in
        /// the cache folder.
        /// </summary>
        private string GetCachedFilePath(string key)
        {
            return string.Format(@"{0}\{1}.dat", this.cachePath, key);
        }

        private ReaderWriterLockSlim GetReaderWriterLock(string key)
        {
            // Under a race the factory may run more than once, but only one lock is stored and the
            // same one is returned to all callers.
            return this.readerWriterLocks.GetOrAdd(key, CreateReaderWriterLock);
        }

        private ReaderWriterLockSlim CreateReaderWriterLock(string key)
        {
            return new ReaderWriterLockSlim();
        }

        /// <summary>
        /// Returns a read stream over the cached file for key, calling streamWriterFactory to fill
        /// a newly created file only when none exists. The caller owns the returned stream and must
        /// dispose it.
        /// </summary>
        public Stream GetOrAdd(string key, Action<Stream> streamWriterFactory)
        {
            RunOutDatedFileWatcher();

            string filePath = GetCachedFilePath(key);
            var rwl = GetReaderWriterLock(key);

            // Only one thread per key can hold the upgradeable lock, so concurrent GetOrAdd or Set
            // calls on the same key queue here, while Get readers may still proceed until a write
            // lock is requested.
            rwl.EnterUpgradeableReadLock();
            try
            {
                if (!File.Exists(filePath))
                {
                    rwl.EnterWriteLock();
                    try
                    {
                        if (!File.Exists(filePath))
                        {
                            try
                            {
                                using (var fileStream = File.Create(filePath))
                                {
                                    streamWriterFactory(fileStream);
                                }
                            }
                            catch (IOException ioException)
                            {
                                Logger.Error(ioException, $"Could not write file {filePath}");
                                // A failed write deletes the partial file, so the next call sees
                                // no file and runs the factory again instead of serving truncated
                                // data.
                                File.Delete(filePath);
                                throw;
                            }
                            catch (Exception exception)
                            {
                                Logger.Error(exception, $"An error occurred writing file {filePath}. Check streamWriterFactory for errors.");
                                File.Delete(filePath);
                                throw;
                            }
                        }
                    }
                    finally
                    {
                        rwl.ExitWriteLock();
                    }
                }

                // Opened before the upgradeable lock is released, so the file exists at that
                // point; the caller reads the stream after the lock is gone.
                return File.OpenRead(filePath);
            }
            finally
            {
                rwl.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Serializes value to JSON and stores it only if no file exists for key; an existing entry
        /// is left unchanged, so Set never overwrites.
        /// </summary>
        public void Set<T>(string key, T value)
        {
            RunOutDatedFileWatcher();

            string filePath = GetCachedFilePath(key);
            var rwl = GetReaderWriterLock(key);

            rwl.EnterUpgradeableReadLock();
            try
            {
                if (!File.Exists(filePath))
                {
                    rwl.EnterWriteLock();
                    try
                    {
                        if (!File.Exists(filePath))
                        {
                            try
                            {
                                File.WriteAllText(filePath, JsonConvert.SerializeObject(value));
                            }
                            catch (IOException ioException)
                            {
                                Logger.Error(ioException, $"Could not write file {filePath}");
                                File.Delete(filePath);
                                throw;
                            }
                            catch (Exception exception)
                            {
                                Logger.Error(exception, $"An error occurred writing file {filePath}.");
                                File.Delete(filePath);
                                throw;
                            }
                        }
                    }
                    finally
                    {
                        rwl.ExitWriteLock();
                    }
                }
            }
            finally
            {
                rwl.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Returns the JSON-deserialized value, or default(T) (null for reference types, zero for
        /// numbers) when no file exists for key.
        /// </summary>
        public T Get<T>(string key)
        {
            RunOutDatedFileWatcher();

            string filePath = GetCachedFilePath(key);
            var rwl = GetReaderWriterLock(key);

            rwl.EnterReadLock();
            try
            {
                if (File.Exists(filePath))
                {
                    try
                    {
                        return JsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
                    }
                    catch (IOException ioException)
                    {
                        Logger.Error(ioException, $"Could not read file {filePath}");
                        // An unreadable or undeserializable file is removed before rethrowing, so
                        // a later Get returns default(T) rather than failing again.
                        File.Delete(filePath);
                        throw;
                    }
                    catch (Exception exception)
                    {
                        Logger.Error(exception, $"An error occurred deserializing file {filePath}");
                        File.Delete(filePath);
                        throw;
                    }
                }
                else
                {
                    return default(T);
                }
            }
            finally
            {
                rwl.ExitReadLock();
            }
        }

        private void RunOutDatedFileWatcher()
        {
            // The unlocked check lets most calls skip the lock; it is repeated inside the lock so
            // only one thread per interval stamps the time and starts the sweep.
            if ((DateTime.Now - watcherLastRunDateTime).TotalHours > FileCleanerExecutionDelay)
            {
                lock (watcherLock)
                {
                    if ((DateTime.Now - watcherLastRunDateTime).TotalHours > FileCleanerExecutionDelay)
                    {
                        watcherLastRunDateTime = DateTime.Now;

                        // The sweep runs on a background task, so the calling cache operation does
                        // not wait for it; an error on a single file is logged as a warning and
                        // the loop moves on.
                        Task.Factory.StartNew(() =>
                        {
                            foreach (var filePath in Directory.GetFiles(cachePath))
                            {
                                try
                                {
                                    // Age is measured from last access time: with the default of 7
                                    // days, a file last read 8 days ago is deleted and one read 6
                                    // days ago is kept.
                                    if ((DateTime.Now - File.GetLastAccessTime(filePath)).TotalDays > numberOfDaysToKeepFiles)
                                    {
                                        File.Delete(filePath);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Logger.Warning($"Unable to delete file : {filePath} from DataServiceCache. {e.Message}");
                                }
                            }
                        });
                    }
                }
            }
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls harmless.
            if (!disposed)
            {
                disposed = true;

                foreach (var rwl in readerWriterLocks.Values)
                {
                    rwl.Dispose();
                }
            }
        }
    }
}
