/*
 * Defines the Download context-menu entry, which is sent to the command pipe as
 * ShellClientCommands.Download. It is shown for items in the None, Loaded, Sending or Aborted
 * state, but can be used only when every selected item is None.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;
using Welletec.Pilot.ShellExtensions.Menu;
using Welletec.Pilot.ShellExtensions.Properties;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    public sealed class DownloadShellCommand : ShellCommandBase
    {
        public DownloadShellCommand(string folderPath, List<string> selectedPaths, List<ProjectFileState> selectedStates) : this("PilotCommandPipe", folderPath, selectedPaths, selectedStates)
        {
        }

        public DownloadShellCommand(string shellCommandsServerName, string folderPath, List<string> selectedPaths, List<ProjectFileState> selectedStates)
            : base(shellCommandsServerName, string.Empty, folderPath, selectedPaths, selectedStates)
        {
        }

        private readonly ProjectFileState[] _visible =
        {
            ProjectFileState.None,
            ProjectFileState.Loaded,
            ProjectFileState.Sending,
            ProjectFileState.Aborted
        };

        /// <summary>
        /// Only None enables the entry, so a selection mixing None with Loaded stays visible but
        /// disabled.
        /// </summary>
        private readonly ProjectFileState[] _enabled =
        {
            ProjectFileState.None
        };

        protected override ShellClientCommands Command
        {
            get { return ShellClientCommands.Download; }
        }

        public override string Caption
        {
            get { return Resources.DownloadProjectFile; }
        }

        public override bool IsVisible
        {
            get
            {
                // Hides the entry for a root path, where GetDirectoryName returns null, or when
                // any state is outside _visible. An empty selection passes both checks.
                return _selectedPaths.All(x => Path.GetDirectoryName(x) != null)
                       && _selectedStates.All(x => _visible.Contains(x));
            }
        }

        public override bool IsEnabled
        {
            get
            {
                return _selectedStates.All(x => _enabled.Contains(x));
            }
        }
    }
}
