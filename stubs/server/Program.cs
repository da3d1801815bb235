// A plain stand-in for the game's servers: starts the relay and hands it the operator's stdin lines. No game rules.
// Arguments: the port, then `crash` for the crash-game server.
using System;
using System.Threading;

namespace server
{
	public class Program
	{
		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			relay r = relay.Start(port, args.Length > 1 && args[1] == "crash");
			Console.Out.WriteLine("listening on http://127.0.0.1:" + port);
			Console.Out.Flush();
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				r.Command(line);
			}
			// stdin closed: keep serving until killed
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
