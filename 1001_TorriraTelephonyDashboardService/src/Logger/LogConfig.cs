/*
 * Loads logging settings from an XML file at construction and falls back to defaults for anything
 * missing or unusable. Values are read as text from elements under root/VxP_DashboardLog/options.
 * They are mapped onto log levels, numbers and a periodicity by exact, case-sensitive string
 * matches. Any exception while loading or reading is swallowed, and FillEmptyProperties then fills
 * whatever is still empty or below one.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Xml;

namespace Torrira.Telephony.Dashboard.Services.Logger
{
    /// <summary>
    /// Options for controlling logging to a file for an application.
    /// </summary>
    public class LogConfig
    {
        /// <summary>
        /// Gets or sets the log directory.
        /// </summary>
        public string LogDirectory { get; set; }

        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of files to retain.
        /// </summary>
        public int RetainedFileCountLimit { get; set; }

        /// <summary>
        /// Gets or sets the maximum log file size in bytes.
        /// </summary>
        public int FileSizeLimit { get; set; }

        /// <summary>
        /// Level of periodicity.
        /// </summary>
        public PeriodicityOptions PeriodicityOptions { get; set; }

        /// <summary>
        /// Gets or sets list of allowed log levels.
        /// </summary>
        public LogLevel[] LogLevels { get; set; }

        /// <summary>
        /// Read config from xml file.
        /// </summary>
        /// <param name="docPath">Xml document path.</param>
        public LogConfig(string docPath)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(docPath);

                // An absent element yields "", which splits into one empty entry, so LogLevels
                // still gets one slot. Entries are not trimmed: "debug, error" splits into "debug"
                // and " error".
                string[] strLogLevels = GetXmlElement(doc, "root/VxP_DashboardLog/options/logLevels").Split(",");
                LogLevels = new LogLevel[strLogLevels.Length];
                for (var j = 0; j < LogLevels.Length; j++)
                {
                    // An unmatched entry leaves its slot at default(LogLevel), which is Trace.
                    // "debug, error" therefore gives Debug and Trace, not Debug and Error.
                    switch (strLogLevels[j])
                    {
                        case "trace":
                            LogLevels[j] = LogLevel.Trace;
                            break;
                        case "debug":
                            LogLevels[j] = LogLevel.Debug;
                            break;
                        case "information":
                            LogLevels[j] = LogLevel.Information;
                            break;
                        case "warning":
                            LogLevels[j] = LogLevel.Warning;
                            break;
                        case "error":
                            LogLevels[j] = LogLevel.Error;
                            break;
                        case "critical":
                            LogLevels[j] = LogLevel.Critical;
                            break;
                        default:
                            break;
                    }
                }

                FileName = GetXmlElement(doc, "root/VxP_DashboardLog/options/fileName");
                Extension = GetXmlElement(doc, "root/VxP_DashboardLog/options/extension");
                LogDirectory = GetXmlElement(doc, "root/VxP_DashboardLog/options/logDirectory");
                // A missing or non-numeric value leaves 0, which FillEmptyProperties later
                // replaces.
                _ = int.TryParse(GetXmlElement(doc, "root/VxP_DashboardLog/options/rollingFileLimit"), out var intLimit);
                _ = int.TryParse(GetXmlElement(doc, "root/VxP_DashboardLog/options/fileSizeLimit"), out var maxFileSizeInBytes);

                RetainedFileCountLimit = intLimit;
                FileSizeLimit = maxFileSizeInBytes;

                string configInput = GetXmlElement(doc, "root/VxP_DashboardLog/options/periodicity");
                // An unmatched or absent value leaves PeriodicityOptions at its default, Daily,
                // and FillEmptyProperties does not change it.
                if (!string.IsNullOrEmpty(configInput))
                {
                    switch (configInput)
                    {
                        case "minutely":
                            PeriodicityOptions = PeriodicityOptions.Minutely;
                            break;
                        case "hourly":
                            PeriodicityOptions = PeriodicityOptions.Hourly;
                            break;
                        case "daily":
                            PeriodicityOptions = PeriodicityOptions.Daily;
                            break;
                        case "monthly":
                            PeriodicityOptions = PeriodicityOptions.Monthly;
                            break;
                        default:
                            break;
                    }
                }
                doc = null;
            }
            catch
            {
            }
            // Runs whether or not loading threw, so values read before an exception are kept and
            // only the rest get defaults.
            FillEmptyProperties();
        }

        private string GetXmlElement(XmlDocument doc, string xmlPath)
        {
            // Paths are resolved from the document root. A missing node gives an empty string
            // rather than null, so callers can Split or compare without null checks.
            return doc.SelectSingleNode(xmlPath) != null ? doc.SelectSingleNode(xmlPath).InnerText : "";
        }

        /// <summary>
        /// Initialize and fill props.
        /// </summary>
        private void FillEmptyProperties()
        {
            if (string.IsNullOrEmpty(LogDirectory))
            {
                // Replaces null with an empty string, so LogDirectory is never null after
                // construction.
                LogDirectory = ""; // Empty
            }

            if (string.IsNullOrEmpty(FileName))
            {
                FileName = "Telephony_Dashboard";
            }

            if (string.IsNullOrEmpty(Extension))
            {
                Extension = "log";
            }

            // Zero or negative limits, including failed parses, become 7 files.
            if (RetainedFileCountLimit < 1)
            {
                RetainedFileCountLimit = 7;
            }

            if (FileSizeLimit < 1)
            {
                // 104857600 is 100 × 1024 × 1024 bytes.
                FileSizeLimit = 104857600; //100MB
            }

            // Null here only when an exception occurred before LogLevels was assigned, since any
            // text read from the file yields an array.
            if (LogLevels == null)
            {
                LogLevels = new[]
                {
                    LogLevel.Debug,
                    LogLevel.Information,
                    LogLevel.Warning,
                    LogLevel.Error
                };
            }
        }
    }
}
