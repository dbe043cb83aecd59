/*
 * Scans a text file line by line and raises OnCommandFound for each line starting with "*",
 * splitting it at the first space into a command id and arguments; handlers must subscribe before
 * Execute runs.
 */
namespace Torrira.Lot
{
	using System;
	using System.IO;

	public delegate void LotCommandFoundDelegate(object _sender, string _commandId, string _args);

	public class LotFileReader
	{
		public event LotCommandFoundDelegate OnCommandFound;

		protected void ProcessCommand(string _commandId, string _args)
		{
			// With no subscribers, commands are silently dropped.
			if (OnCommandFound != null)
			{
				OnCommandFound(this, _commandId, _args);
			}
		}

		public LotFileReader()
		{
		}

		public void Execute(string _filename)
		{
			StreamReader reader = new StreamReader(_filename);
			try
			{
				string line = reader.ReadLine();
				while (line != null)
				{
					if (line.StartsWith("*"))
					{
						int argPos = line.IndexOf(' ');
						string commandId;
						string args;
						// For example, "*go north" gives id "*GO" and args "north"; the id keeps
						// its "*".
						if (argPos > 0)
						{
							commandId = line.Substring(0, argPos);
							args = line.Substring(argPos + 1);
						}
						else
						{
							commandId = line;
							args = "";
						}
						ProcessCommand(commandId.Trim().ToUpper(), args);
					}
					line = reader.ReadLine();
				}
			}
			finally
			{
				// Runs even when a handler throws.
				reader.Close();
			}
		}
	}
}
