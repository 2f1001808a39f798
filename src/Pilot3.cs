/*
 * COM-registered overlay handler with a fixed Guid. It draws notsent.ico from the shared icon
 * folder on files reported as either NotSend or Sending, so both states share one icon. It asks
 * "PilotInfoPipe" unless another name is given.
 */
using System.IO;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(true)]
    [Guid("F033CF0D-975B-43B1-94BB-6273255994B0")]
    public class Pilot3 : StateOverlayHandler
    {
        public Pilot3() : this("PilotInfoPipe")
        {
        }

        internal Pilot3(string shellServerName) : base(shellServerName)
        {
        }

        protected override string GetIconFilePath()
        {
            return Path.Combine(IconPath, "notsent.ico");
        }

        protected override bool CanShowIcon(ProjectFileState state)
        {
            return ProjectFileState.NotSend == state || ProjectFileState.Sending == state;
        }
    }
}
