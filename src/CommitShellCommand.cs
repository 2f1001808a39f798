/*
 * Defines the Commit context-menu entry, which is sent to the command pipe as
 * ShellClientCommands.Commit. Visibility and enablement are checked against two fixed state sets,
 * using the selected items' states held by the base class. The caption changes when every selected
 * item is Outdated.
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
    public sealed class CommitShellCommand : ShellCommandBase
    {
        public CommitShellCommand(string folderPath, List<string> selectedPaths, List<ProjectFileState> selectedStates) : this("PilotCommandPipe", folderPath, selectedPaths, selectedStates)
        {
        }

        public CommitShellCommand(string shellCommandsServerName, string folderPath, List<string> selectedPaths, List<ProjectFileState> selectedStates)
            : base(shellCommandsServerName, string.Empty, folderPath, selectedPaths, selectedStates)
        {
        }

        /// <summary>
        /// These states keep the entry visible. A None or Loaded selection shows it greyed out,
        /// because those states are not in _enabled.
        /// </summary>
        private readonly ProjectFileState[] _visible =
        {
            ProjectFileState.None,
            ProjectFileState.Loaded,
            ProjectFileState.Edited,
            ProjectFileState.Outdated
        };

        private readonly ProjectFileState[] _enabled =
        {
            ProjectFileState.Edited,
            ProjectFileState.Outdated
        };

        protected override ShellClientCommands Command
        {
            get { return ShellClientCommands.Commit; }
        }

        public override string Caption
        {
            // An empty selection gets the plain caption, since Any() is false. For example,
            // [Outdated, Outdated] gives CommitOutdatedProjectFile, while [Outdated, Edited] does
            // not.
            get { return _selectedStates.Any() && _selectedStates.All(x => x == ProjectFileState.Outdated) ? Resources.CommitOutdatedProjectFile : Resources.CommitProjectFile; }
        }

        public override bool IsVisible
        {
            get
            {
                // Path.GetDirectoryName returns null for a root such as C:\, so selecting a drive
                // root hides the entry.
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
