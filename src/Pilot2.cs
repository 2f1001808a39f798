/*
 * COM-registered overlay handler with a fixed Guid. It draws updated.ico from the shared icon
 * folder on files that the pipe server reports as Outdated, asking "PilotInfoPipe" unless another
 * name is given.
 */
using System.IO;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(true)]
    [Guid("63192AC9-CDF5-4054-BB83-8EB934C20C4E")]
    public class Pilot2 : StateOverlayHandler
    {
        public Pilot2() : this("PilotInfoPipe")
        {
        }

        internal Pilot2(string shellServerName) : base(shellServerName)
        {
        }

        protected override string GetIconFilePath()
        {
            return Path.Combine(IconPath, "updated.ico");
        }

        protected override bool CanShowIcon(ProjectFileState state)
        {
            return ProjectFileState.Outdated == state;
        }
    }
}
