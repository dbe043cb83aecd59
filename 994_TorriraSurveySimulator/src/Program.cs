/*
 * Console entry point that configures the simulator, then either runs one simulation described by
 * the command-line arguments or, in debug mode, keeps reading simulation requests from the
 * console. Each run puts an identity built from the client and user ids on the current thread,
 * then creates and executes a SurveySimulator. An exception from a run is printed rather than
 * rethrown.
 */
using System;
using System.Security.Principal;
using System.Threading;
using Evsano.Framework.Security;
using Torrira.SurveyEngine.Web.Rendering;

namespace Torrira.SurveySimulator
{
    class Program
    {
        static void Main(string[] args)
        {
            ProgramArguments arguments = new ProgramArguments(args);

            Console.WriteLine("Configuring the service");
            // Configuration runs before either mode, so both paths start from the same setup.
            SurveySimulatorConfiguration.Configure();

            if (arguments.IsDebug)
                RunInDebugMode();
            else
                Execute(arguments);
        }

        private static void RunInDebugMode()
        {
            // Repeats until the user types exit. Each request is handled independently.
            while (true)
            {
                try
                {
                    Console.Write("Run simulation for (input : clientid,simulationid,userid) : ");
                    var line = Console.ReadLine();
                    if (line.Equals("exit", StringComparison.CurrentCultureIgnoreCase))
                        break;
                    else
                    {
                        // The input must be clientid,simulationid,userid in that order. For
                        // example, "12,345,6" gives clientId 12, simulationId 345 and userId 6. A
                        // missing field or a non-numeric field throws and is reported as invalid
                        // input.
                        var variables = line.Split(new char[] { ',' });
                        int clientId = int.Parse(variables[0]);
                        int simulationId = int.Parse(variables[1]);
                        int userId = int.Parse(variables[2]);
                        // RunSimulation takes the user id before the simulation id, which is not
                        // the order the values are typed in.
                        RunSimulation(clientId, userId, simulationId);
                    }
                }
                catch
                {
                    Console.WriteLine("Invalid input");
                }
            }
        }

        private static void Execute(ProgramArguments arguments)
        {
            RunSimulation(arguments.ClientId, arguments.UserId, arguments.SimulationId);
        }

        private static void RunSimulation(int clientId, int userId, int simulationId)
        {
            Console.WriteLine(String.Format("Running simulation : {0}", simulationId));
            try
            {
                // The principal is set before the simulator is created, so the identity is in
                // place for all the simulator does on this thread.
                Thread.CurrentPrincipal = new GenericPrincipal(new AuthenticatedIdentity(clientId, userId, string.Empty, TimeZoneInfo.Local), null);

                var simulator = new SurveySimulator(clientId, userId, simulationId);

                simulator.Execute();
            }
            catch (Exception e)
            {
                // The full exception text is printed and the error is swallowed, so debug mode
                // goes on to the next prompt.
                Console.WriteLine("Simulation execution failed with error :\n" + e.ToString());
            }
        }
    }
}
