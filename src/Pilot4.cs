/*
 * COM-registered overlay handler with a fixed Guid. It draws edited.ico from the shared icon
 * folder on files that the pipe server reports as Edited, asking "PilotInfoPipe" unless another
 * name is given.
 */
using System.IO;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(true)]
    [Guid("F8B5F306-5813-466D-87DF-C9C7C0D2C523")]
    public class Pilot4 : StateOverlayHandler
    {
        public Pilot4() : this("PilotInfoPipe")
        {
        }

        internal Pilot4(string shellServerName) : base(shellServerName)
        {
        }

        protected override string GetIconFilePath()
        {
            return Path.Combine(IconPath, "edited.ico");
        }

        protected override bool CanShowIcon(ProjectFileState state)
        {
            return ProjectFileState.Edited == state;
        }
    }
}
