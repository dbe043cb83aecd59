using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic.FileIO;
using Torrira.DeviceDetection.Core.Interfaces;
using Torrira.DeviceDetection.Core.Model;

namespace Torrira.DeviceDetection.Data.Repository.Internal
{
    /// <summary>
    /// Standalone repository that reads reference data from CSV files in a zip bundle embedded in
    /// this assembly. It never records user agents.
    /// </summary>
    public class DeviceRepository : IDeviceRepository
    {
        private object syncData = new object();

        public DeviceRepository()
        {
                
        }

        /// <summary>
        ///     Creates user agents from data in a file and returns them as an enumerable
        /// </summary>
        /// <returns>an enumerable list of user agents created from data in a file</returns>
        public IEnumerable<UserAgent> GetUserAgents()
        {
            return RetrieveDataFromFile("dds_user_agent.csv", CreateUserAgent);
        }

        /// <summary>
        ///     Creates devices from data in a file and returns them as an enumerable
        /// </summary>
        /// <returns>an enumerable list of devices created from data in a file</returns>
        public IEnumerable<Device> GetDevices()
        {
            return RetrieveDataFromFile("dds_device.csv", CreateDevice);
        }

        /// <summary>
        ///     Creates device operating system versions from data in a file and returns them as an enumerable
        /// </summary>
        /// <returns>an enumerable list of device operating system versions created from data in a file</returns>
        public IEnumerable<Os> GetOperatingSystems()
        {
            return RetrieveDataFromFile("dds_os_version_family.csv", CreateOsVersion);
        }

        /// <summary>
        ///     Creates device browser versions from data in a file and returns them as an enumerable
        /// </summary>
        /// <returns>an enumerable list of device browser versions created from data in a file</returns>
        public IEnumerable<Browser> GetBrowsers()
        {
            return RetrieveDataFromFile("dds_browser_version_family.csv", CreateBrowser);
        }

        /// <summary>
        /// Lazy: the embedded archive is opened again on each enumeration. Entries match on file
        /// name alone, ignoring case and folder, so every matching entry is read in turn. If none
        /// matches, nothing is yielded.
        /// </summary>
        public IEnumerable<T> RetrieveDataFromFile<T>(string fileName, Func<string[], T> action)
        {
            var archive =
                new ZipArchive(
                    Assembly.GetExecutingAssembly()
                        .GetManifestResourceStream("Torrira.DeviceDetection.Data.Internal.dds.zip"));

            foreach (var entry in archive.Entries)
            {
                if (entry.Name.Equals(fileName, StringComparison.InvariantCultureIgnoreCase))
                {
                    foreach (var item in ExecuteLoadAction(action, entry))
                    {
                        yield return item;
                    }
                }
            }
        }

        private IEnumerable<T> ExecuteLoadAction<T>(Func<string[], T> createAction, ZipArchiveEntry entry)
        {
            var streamReader = entry.Open();
            try
            {
                using (var parser = new TextFieldParser(streamReader))
                {
                    parser.HasFieldsEnclosedInQuotes = true;
                    parser.SetDelimiters(new[] { "," });

                    // The first row is a header and is skipped. A file holding only a header
                    // yields no items.
                    var extractedFields = parser.ReadFields();
                    while (!parser.EndOfData)
                    {
                        extractedFields = parser.ReadFields();

                        // Rows are parsed only as the caller enumerates, so a malformed row throws
                        // at that point rather than up front.
                        yield return createAction.Invoke(extractedFields);
                    }
                }
            }
            finally {  streamReader.Close();}
        }

        /// <summary>
        /// Columns are Id, Type, BrandName, ModelName, OsName, OsVersion, Priority. Type and
        /// Priority must parse as integers, or a FormatException is thrown.
        /// </summary>
        private Device CreateDevice(string[] deviceData)
        {
            return new Device
            {
                Id = deviceData[0],
                Type = int.Parse(deviceData[1]),
                BrandName = deviceData[2],
                ModelName = deviceData[3],
                OsName = deviceData[4],
                OsVersion = deviceData[5],
                Priority = int.Parse(deviceData[6])
            };
        }

        private UserAgent CreateUserAgent(string[] userAgentData)
        {
            return new UserAgent
            {
                RequestHeader = userAgentData[0],
                OsName = userAgentData[1],
                OsVersion = userAgentData[2],
                BrowserName = userAgentData[3],
                BrowserVersion = userAgentData[4],
                DeviceName = userAgentData[5]
            };
        }


        private Browser CreateBrowser(string[] browserData)
        {
            return new Browser
            {
                Name = browserData[0],
                Version = browserData[1],
                DetectionRegex = new Regex(browserData[2], RegexOptions.IgnoreCase),
                Priority = int.Parse(browserData[3])
            };
        }

        /// <summary>
        /// This file lists Version before Name, which is the reverse of the database column order.
        /// </summary>
        private Os CreateOsVersion(string[] osVersionData)
        {
            return new Os
            {
                Version = osVersionData[0],
                Name = osVersionData[1],
                CommonName = osVersionData[2],
                DetectionRegex = new Regex(osVersionData[3], RegexOptions.IgnoreCase),
                Priority = int.Parse(osVersionData[4])
            };
        }

        /// <summary>
        /// Does nothing in standalone mode, so detected and undetected agents alike are discarded.
        /// </summary>
        public void AddUserAgent(UserAgent userAgent, bool detected)
        {

        }
    }
}
