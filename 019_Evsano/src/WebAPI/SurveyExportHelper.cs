/*
 * Produces questionnaire exports as streams: JSON from a SurveyCompiler, and CSV for
 * questionnaire, theme and translation data. Each public method picks a version and builds a
 * delegate that writes into a stream. For deployed surveys it passes a cache key and that delegate
 * to the shared dataServiceCache. Otherwise it runs the delegate into a new MemoryStream.
 * WriteJSON puts a UTF-8 byte order mark in front of the JSON, and GetJSON steps past that mark
 * when it finds it.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Data;
using Evsano.Framework.Utilities;
using Torrira.A4Panel.Services;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System;
using Torrira.SAT.BLL;
using Torrira.SAT.BLL.DataServices;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;

namespace Evsano.WebAPI
{
    /// <summary>
    /// Helper for WebAPI calls related to Questionnaire related Imports and Exports by providing 
    /// methods for synchronous operations
    /// </summary>
    public class SurveyExportHelper
    {
        /// <summary>
        /// This one static instance serves every call in the process, so each export kind is kept
        /// apart only by its key prefix: Json_, Quest_, Theme_ or Translation_.
        /// </summary>
        private static DataServiceCache dataServiceCache = new DataServiceCache();
        /// <summary>
        /// UTF-8 without a byte order mark, so writers built on it add none; WriteJSON writes the
        /// mark itself.
        /// </summary>
        private static UTF8Encoding encoding = new UTF8Encoding(false);

        /// <summary>
        /// Gets the json for a Questionnaire
        /// </summary>
        /// <param name="clientId"></param>
        /// <param name="userId"></param>
        /// <param name="surveyId"></param>
        /// <param name="deployed">If set to true the deployed version of the Questionnaire is returned</param>
        /// <returns></returns>
        public static Stream GetQuestionnaireJson(int clientId, int userId, int surveyId, bool deployed = false, bool forEdit = false)
        {
            int version;
            if (deployed)
            {
                // The context is only needed to read the published version number, so it is
                // disposed straight away.
                using (var context = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId))
                {
                    version = context.Questionnaire.GetPublishedVersion().Version;
                }
            }
            else
            {
                version = 0;
            }

            var options = new QuestionnaireJsonOptions();
            if (forEdit)
            {
                // Only edit exports read this client setting; otherwise the option keeps the value
                // that new QuestionnaireJsonOptions gave it.
                options.ExportExecQuestionActions = DataContext.Get(clientId).Configuration.GetClientSetting<bool>("ExportExecQuestionActions");
            }

            // Example: client 5, survey 12 and published version 3 give Json_Client5_Survey12.3,
            // or Json_Client5_Survey12.3_exec when exec actions are exported.
            var cacheKey = $"Json_Client{clientId}_Survey{surveyId}.{version}";
            if (options.ExportExecQuestionActions) { cacheKey += "_exec"; }
            Action<Stream> generateStream = (Stream s) => WriteJSON(s, options, clientId, surveyId, version, userId);
            if (deployed)
            {
                return GetJSON(dataServiceCache.GetOrAdd(cacheKey, generateStream));
            }
            else
            {
                // Starts with a capacity of 2 × 1024 × 1024 bytes, and a MemoryStream still grows
                // beyond that if needed.
                var genStream = new MemoryStream(2_097_152);
                generateStream(genStream);
                // GetJSON reads the mark from the current position, so the stream must first be
                // rewound to the start.
                genStream.Position = 0L;
                return GetJSON(genStream);
            }
        }

        public static Stream GetQuestionnaire(int clientId, int userId, int surveyId, bool parseLogic = false, bool deployed = false)
        {
            var context = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId);
            var version = GetQuestionnaireVersion(context, deployed);
            Action<Stream> generateStream = (Stream s) => CreateCSVFile(s, new QuestionnaireDataService(context, userId).Export(version, parseLogic));
            // Example: client 5, survey 12 and version 3 with parseLogic give
            // Quest_Client5_Survey12.3_lp, and without it Quest_Client5_Survey12.3.
            var cacheKey = $"Quest_Client{clientId}_Survey{surveyId}.{version.Version}{(parseLogic ? "_lp" : string.Empty)}";
            if (deployed)
            {
                return dataServiceCache.GetOrAdd(cacheKey, generateStream);
            }
            else
            {
                var genStream = new MemoryStream(2_097_152); 
                generateStream(genStream);
                return genStream;
            }
        }

        public static Stream GetTheme(int clientId, int userId, int surveyId, bool deployed = false)
        {
            var context = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId);
            var version = GetQuestionnaireVersion(context, deployed);
            Action<Stream> generateStream = (Stream s) => CreateCSVFile(s, new ThemeDataService(context).Export(version));
            var cacheKey = $"Theme_Client{clientId}_Survey{surveyId}.{version.Version}";
            if (deployed)
            {
                return dataServiceCache.GetOrAdd(cacheKey, generateStream);
            }
            else
            {
                var genStream = new MemoryStream(2_097_152);
                generateStream(genStream);
                return genStream;
            }
        }

        public static Stream GetTranslation(int clientId, int userId, int surveyId, bool deployed = false)
        {
            var context = ContextProvider.GetQuestionnaireContext(clientId, surveyId, userId);
            var version = GetQuestionnaireVersion(context, deployed);
            Action<Stream> generateStream = (Stream s) => CreateCSVFile(s, new TranslationDataService(context).Export(version));
            var cacheKey = $"Translation_Client{clientId}_Survey{surveyId}.{version.Version}";
            if (deployed)
            {
                return dataServiceCache.GetOrAdd(cacheKey, generateStream);
            }
            else
            {
                var genStream = new MemoryStream(2_097_152);
                generateStream(genStream);
                return genStream;
            }
        }

        private static IQuestionnaireVersion GetQuestionnaireVersion(IQuestionnaireContext context, bool deployed)
        {
            if (!deployed)
            {
                return context.QuestionnaireVersion;
            }

            // For deployed exports this is the version with the latest PublishedDate;
            // FirstOrDefault gives null when there are no versions.
            return context.Questionnaire.Versions.OrderByDescending(v => v.PublishedDate).FirstOrDefault();
        }

        public static void CreateCSVFile(Stream stream, DataTable data)
        {
            // leaveOpen is true, so disposing the writer flushes it but keeps the stream open for
            // the caller.
            using (var writer = new StreamWriter(stream, encoding, 1024, true))
            {
                CsvHelper.GenerateCSV(data, writer);
                stream.Position = 0L;
            }
        }

        private static void WriteJSON(Stream stream, QuestionnaireJsonOptions options, int clientId, int surveyId, int version, int userId)
        {
            // GetPreamble on a UTF8Encoding created with true returns the three-byte UTF-8 mark EF
            // BB BF, which is written before any JSON.
            var preamble = new UTF8Encoding(true, true).GetPreamble();
            stream.Write(preamble, 0, preamble.Length);
            //Writting the json
            var surveyCompiler = new SurveyCompiler(options);
            // The mark is already on the stream and this encoding emits none, so the output
            // carries exactly one mark.
            using (var writer = new StreamWriter(stream, encoding, 1024, true))
            {
                surveyCompiler.Compile(writer, clientId, surveyId, version, userId);
            }
        }

        private static Stream GetJSON(Stream stream)
        {
            var preamble = new UTF8Encoding(true, true).GetPreamble();
            var bytes = new byte[preamble.Length];
            // Reads as many bytes as the mark has; when they match it, the position stays just
            // past the mark, so readers start at the JSON text.
            stream.Read(bytes, 0, preamble.Length);
            if (!bytes.SequenceEqual(preamble))
            {
                // No mark was found, so the stream is rewound and the bytes just read are not
                // skipped.
                stream.Position = 0L;
            }
            return stream;
        }
    }
}
