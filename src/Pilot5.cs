/*
 * COM-registered overlay handler with a fixed Guid. It draws aborted.ico from the shared icon
 * folder on files that the pipe server reports as Aborted, asking "PilotInfoPipe" unless another
 * name is given.
 */
using System.IO;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(true)]
    [Guid("3957EEE2-3061-4BF5-9F1D-CE19F28C78D7")]
    public class Pilot5 : StateOverlayHandler
    {
        public Pilot5() : this("PilotInfoPipe")
        {
        }

        internal Pilot5(string shellServerName) : base(shellServerName)
        {
        }

        protected override string GetIconFilePath()
        {
            return Path.Combine(IconPath, "aborted.ico");
        }

        protected override bool CanShowIcon(ProjectFileState state)
        {
            return ProjectFileState.Aborted == state;
        }
    }
}
