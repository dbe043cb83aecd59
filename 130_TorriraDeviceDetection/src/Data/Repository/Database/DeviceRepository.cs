/*
 * Loads user-agent, device, operating-system and browser rows from a SQL Server database and
 * inserts newly seen user agents back into it. Every query method is a lazy iterator: its
 * connection opens only when enumeration starts, and it stays open until the loop ends or the
 * enumerator is disposed. Rows are mapped by column position, so each SELECT's column order must
 * match its reader code.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Torrira.DeviceDetection.Core.Interfaces;
using Torrira.DeviceDetection.Core.Model;

namespace Torrira.DeviceDetection.Data.Repository.Database
{
	internal class DeviceRepository : IDeviceRepository
	{
        private const string GetUserAgentsSQL = "SELECT [Id], [UserAgent], [OsName], [OsVersion], [BrowserName], [BrowserVersion], [DeviceName], [IsUndetected] FROM [UserAgent]";
        private const string GetDevicesSQL = "SELECT[Id], [Type], [BrandName], [ModelName], [OsName], [OsVersion], [Priority] FROM [Device]";
        private const string GetOperatingSystemsSQL = "SELECT[Name], [Version], [CommonName], [DetectionExpression], [Priority] FROM OperatingSystem";
        private const string GetBrowsersSQL = "SELECT [Name], [Version], [DetectionExpression], [Priority] FROM Browser";
        private const string FlagNotDetectedUserAgentSql = "INSERT INTO [UserAgent] ([UserAgent], [OsName], [OsVersion], [BrowserName], [BrowserVersion], [DeviceName], [IsUndetected]) VALUES ( @userAgent, @osName, @osVersion, @browserName, @browserVersion, @deviceName, @isUndetected)";

        /// <summary>
        /// Set once by the constructor and shared by every method; each call builds its own
        /// connection from it.
        /// </summary>
        private string connectionString;

        public DeviceRepository()
		{
            // If no "DDS" entry exists, the indexer yields null and this line throws, so the
            // repository cannot be built.
            connectionString = ConfigurationManager.ConnectionStrings["DDS"].ConnectionString;
		}

        /// <summary>
        /// Nothing runs until the caller enumerates the result, and every new enumeration runs the
        /// query again on a fresh connection.
        /// </summary>
        public IEnumerable<UserAgent> GetUserAgents()
        {
            using (var connection = new SqlConnection(connectionString))
            {
                using (var command = new SqlCommand(GetUserAgentsSQL, connection))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Ordinal 7 is IsUndetected, so rows with it set become
                            // UndefinedUserAgent and all other rows become plain UserAgent.
                            var userAgent= reader.GetBoolean(7) ? new UndefinedUserAgent() : new UserAgent();
                            userAgent.Id= reader.GetInt32(0);
                            // GetString throws on a DBNull value, so columns 1 to 5 must be
                            // non-null for every row.
                            userAgent.RequestHeader = reader.GetString(1);
                            userAgent.OsName = reader.GetString(2);
                            userAgent.OsVersion = reader.GetString(3);
                            userAgent.BrowserName = reader.GetString(4);
                            userAgent.BrowserVersion = reader.GetString(5);
                            // DeviceName is read by name rather than ordinal, and a DBNull value
                            // becomes an empty string instead of throwing.
                            userAgent.DeviceName = reader["DeviceName"] as string ?? string.Empty;
                            yield return userAgent;
                        }
                    }
                }
            }
        }

        public IEnumerable<Device> GetDevices()
        {
            using (var connection = new SqlConnection(connectionString))
            {
                using (var command = new SqlCommand(GetDevicesSQL, connection))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Id is read as a string while Type and Priority are read as int, so a
                            // column of another type throws InvalidCastException during
                            // enumeration.
                            yield return new Device {Id = reader.GetString(0), Type = reader.GetInt32(1), BrandName = reader.GetString(2), ModelName = reader.GetString(3), OsName = reader.GetString(4), OsVersion = reader.GetString(5), Priority = reader.GetInt32(6) };
                        }
                    }
                }
            }
        }

        public IEnumerable<Os> GetOperatingSystems()
        {
            using (var connection = new SqlConnection(connectionString))
            {
                using (var command = new SqlCommand(GetOperatingSystemsSQL, connection))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Each row compiles its pattern with no RegexOptions, so matching is
                            // case-sensitive, and a malformed pattern throws ArgumentException
                            // partway through the loop.
                            yield return new Os { Name = reader.GetString(0), Version = reader.GetString(1), CommonName = reader.GetString(2), DetectionRegex = new Regex(reader.GetString(3)), Priority = reader.GetInt32(4) };
                        }
                    }
                }
            }
        }

        public IEnumerable<Browser> GetBrowsers()
        {
            using (var connection = new SqlConnection(connectionString))
            {
                using (var command = new SqlCommand(GetBrowsersSQL, connection))
                {
                    connection.Open();
                    using (var reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Browser patterns are compiled per row in the same way, with
                            // case-sensitive matching and a throw on an invalid pattern.
                            yield return new Browser { Name = reader.GetString(0), Version = reader.GetString(1), DetectionRegex = new Regex(reader.GetString(2)), Priority = reader.GetInt32(3) };
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Always inserts a new row, with no check for an existing user agent.
        /// </summary>
        public void AddUserAgent(UserAgent userAgent, bool detected)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                using (var command = new SqlCommand(FlagNotDetectedUserAgentSql, connection))
                {
                    // The parameter names omit "@", which SqlClient still matches to the
                    // @-prefixed placeholders in the INSERT.
                    command.Parameters.AddWithValue("userAgent", userAgent.RequestHeader);
                    command.Parameters.AddWithValue("osName", userAgent.OsName);
                    command.Parameters.AddWithValue("osVersion", userAgent.OsVersion);
                    command.Parameters.AddWithValue("browserName", userAgent.BrowserName);
                    command.Parameters.AddWithValue("browserVersion", userAgent.BrowserVersion);
                    command.Parameters.AddWithValue("deviceName", userAgent.DeviceName);
                    // The flag is stored inverted: detected = true writes IsUndetected = false, so
                    // GetUserAgents later returns that row as a plain UserAgent.
                    command.Parameters.AddWithValue("isUndetected", !detected);

                    // The connection opens only after every parameter is set, which keeps it open
                    // for just the single statement.
                    connection.Open();
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
