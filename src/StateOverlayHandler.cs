/*
 * Overlay base that decides per path: it asks the pipe server for the file's ProjectFileState and
 * passes that state to the subclass's CanShowIcon.
 */
using System;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;
using SharpShell.Interop;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    [Guid("e30a995d-1578-46f1-80ca-d11e5372be4d")]
    public abstract class StateOverlayHandler : ShellIconOverlayIdentifier
    {
        /// <summary>
        /// Resolved once, when the type is initialised, and shared by every handler subclass.
        /// </summary>
        protected static readonly string IconPath = DirectoryHelper.GetIconFolder();

        private readonly string _shellServerName;

        protected StateOverlayHandler(string shellServerName)
        {
            _shellServerName = shellServerName;
        }

        public override bool CanShowOverlay(string path, FILE_ATTRIBUTE attributes)
        {
            try
            {
                // A new address is built for each path. Any failure, such as a second failed pipe
                // connect, hides the overlay.
                return CanShowIcon(ShellClient.GetFileState(PipeServerAddress.Build(_shellServerName, path), path));
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected abstract bool CanShowIcon(ProjectFileState state);
    }
}
