/*
 * Parses command-line arguments of the form name:value, matching each name case-insensitively as a
 * substring of the argument. In debug mode only the debug flag is read. Otherwise the client,
 * simulation and user values must parse as integers and a connection string argument must be
 * present, or the constructor throws ArgumentException.
 */
using System;
using System.Linq;

namespace Torrira.SurveySimulator
{
    public class ProgramArguments
    {
        private const string IsDebugArgument = "debug";
        private const string ClientIdArgument = "clientid";
        private const string SimulationIdArgument = "simulationid";
        private const string UserIdArgument = "userid";
        private const string ConnectionStringArgument = "connectionstring";

        public bool IsDebug { get; private set; }
        public int ClientId { get; private set; }
        public int SimulationId { get; private set; }
        public int UserId { get; private set; }
        public string ConnectionString { get; private set; }

        public ProgramArguments(string[] args)
        {
            // Any argument whose text contains "debug" anywhere turns on debug mode.
            IsDebug = ContainArgument(args, IsDebugArgument);

            if (!IsDebug)
            {
                ClientId = GetArgumentValueInt(GetArgument(args, ClientIdArgument));
                SimulationId = GetArgumentValueInt(GetArgument(args, SimulationIdArgument));
                UserId = GetArgumentValueInt(GetArgument(args, UserIdArgument));
                // All double quotes are removed from the connection string value.
                ConnectionString = RemoveDoubleQuote(GetArgumentValue(GetArgument(args, ConnectionStringArgument)));
            }
        }

        private string GetArgument(string[] args, string name)
        {
            // Returns the first argument whose lowercase form contains the name, or null if there
            // is none. For example, "ClientId:12" matches "clientid".
            return args.FirstOrDefault(a => a.ToLower().Contains(name));
        }

        private bool ContainArgument(string[] args, string name)
        {
            return GetArgument(args, name) != null;
        }

        private string GetArgumentValue(string argument)
        {
            try
            {
                // Exactly one colon is accepted: "clientid:12" yields "12". An argument with more
                // than one colon throws the ArgumentException below, and so does a null argument,
                // because the NullReferenceException from Split is caught.
                var splitedInfo = argument.Split(':');
                if (splitedInfo.Length == 2)
                    return splitedInfo[1];
            }
            catch
            { }

            throw new ArgumentException("Invalid argument format", argument);
        }

        private int GetArgumentValueInt(string argument)
        {
            try
            {
                // A missing value, a malformed value and a non-integer value all end in the same
                // ArgumentException.
                return int.Parse(GetArgumentValue(argument));
            }
            catch
            { }

            throw new ArgumentException("Invalid argument format", argument);
        }

        private string RemoveDoubleQuote(string argument)
        {
            return argument.Replace("\"", "");
        }
    }
}
