/*
 * Immutable pipe address that can only be created through Build, which asks ShellClientConstants
 * for a name derived from the file path and pipe name.
 */
using System.Runtime.InteropServices;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    public class PipeServerAddress : IPipeServerAddress
    {
        private PipeServerAddress()
        {
        }

        public string Address { get; private set; }

        public static IPipeServerAddress Build(string pipeName, string filePath)
        {
            return new PipeServerAddress
            {
                Address =
                    ShellClientConstants.GetPilotPipeServerAddress(filePath, pipeName)
            };
        }
    }
}
