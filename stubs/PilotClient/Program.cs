// Stands in for the Pilot client: serves the extension's pipes for a folder that plays the Pilot virtual drive,
// printing each command that reaches it, until it is stopped.
using System;
using System.Threading;

namespace PilotClient
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: PilotClient.exe <drive folder> <states file>");
                return 2;
            }

            new PilotClientServer(args[0], args[1], Console.WriteLine);
            Console.WriteLine("Pilot client stand-in: serving " + args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
