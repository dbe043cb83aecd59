/*
 * Supplies compiled questionnaire JSON by compiling through the injected ISurveyCompiler and
 * storing the result in a DataServiceCache file keyed by client, questionnaire and version.
 * GetJson compiles version 0 fresh on every call and routes any other version through CacheJson,
 * where the compiler runs only when no file exists for the key. Each instance owns its own
 * DataServiceCache and disposes it.
 */
using Evsano.API.SurveyEngine;
using System;
using System.IO;
using System.Text;

namespace Torrira.SAT.BLL.DataServices
{
    public class DataServiceCompiledQuestionnaireCache : ICompiledQuestionnaireCache, IDisposable
    {
        private readonly ISurveyCompiler compiler;
        private readonly DataServiceCache dataServiceCache;
        private bool disposed;

        public DataServiceCompiledQuestionnaireCache(ISurveyCompiler compiler)
        {
            this.compiler = compiler;
            this.dataServiceCache = new DataServiceCache();
        }

        /// <summary>
        /// userId reaches the compiler only on the call that creates the file; it is not part of
        /// the key, so later calls with another userId get the JSON stored by the first.
        /// </summary>
        public string CacheJson(int clientId, int questionnaireId, int version, int userId = 0)
        {
            string key = GetCompiledQuestionnaireKey(clientId, questionnaireId, version);
            using (var stream = dataServiceCache.GetOrAdd(key, s => WriteStream(s, clientId, questionnaireId, version, userId)))
            {
                return ReadStream(stream);
            }
        }

        public string GetJson(int clientId, int questionnaireId, int version)
        {
            // Version 0 bypasses the cache and compiles with userId 0.
            if (version == 0)
            {
                using (var writer = new StringWriter())
                {
                    compiler.Compile(writer, clientId, questionnaireId, version, 0);
                    return writer.ToString();
                }
            }
            else
            {
                return CacheJson(clientId, questionnaireId, version);
            }
        }

        private string GetCompiledQuestionnaireKey(int clientId, int questionnaireId, int questionnaireVersion)
        {
            // Client 3, questionnaire 7, version 2 gives "Json_Client3_Survey7.2".
            return string.Format("Json_Client{0}_Survey{1}.{2}", clientId, questionnaireId, questionnaireVersion);
        }

        private static readonly Encoding encoding = Encoding.UTF8;

        private string ReadStream(Stream stream)
        {
            // Disposing the reader also closes the file stream returned by GetOrAdd.
            using (var streamReader = new StreamReader(stream, encoding))
            {
                return streamReader.ReadToEnd();
            }
        }

        private void WriteStream(Stream stream, int clientId, int questionnaireId, int version, int userId)
        {
            // Disposing the writer flushes the compiled text into the file before GetOrAdd reopens
            // it for reading.
            using (var streamWriter = new StreamWriter(stream, encoding))
            {
                compiler.Compile(streamWriter, clientId, questionnaireId, version, userId);
            }
        }

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                dataServiceCache.Dispose();
            }
        }
    }
}
