/*
 * COM-registered overlay handler with a fixed Guid. It draws complete.ico from the shared icon
 * folder on files that the pipe server reports as Loaded, asking "PilotInfoPipe" unless another
 * name is given.
 */
using System.IO;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(true)]
    [Guid("FCCE44D3-25F8-4C39-A9B4-CD5A6FD0A788")]
    public class Pilot1 : StateOverlayHandler
    {
        public Pilot1() : this("PilotInfoPipe")
        {
        }

        internal Pilot1(string shellServerName) : base(shellServerName)
        {
        }

        protected override string GetIconFilePath()
        {
            return Path.Combine(IconPath, "complete.ico");
        }

        protected override bool CanShowIcon(ProjectFileState state)
        {
            return ProjectFileState.Loaded == state;
        }
    }
}
