/*
 * Defines the Revert context-menu entry, which is sent to the command pipe as
 * ShellClientCommands.Revert. It is shown only when every selected item is in the Edited state.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;
using Welletec.Pilot.ShellExtensions.Menu;
using Welletec.Pilot.ShellExtensions.Properties;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    public sealed class RevertShellCommand : ShellCommandBase
    {
        public RevertShellCommand(string folderPath, List<string> selectedPaths, List<ProjectFileState> selectedStates)
            : this("PilotCommandPipe", folderPath, selectedPaths, selectedStates)
        {
        }

        public RevertShellCommand(string shellCommandsServerName, string folderPath, List<string> selectedPaths, List<ProjectFileState> selectedStates)
            : base(shellCommandsServerName, string.Empty, folderPath, selectedPaths, selectedStates)
        {
            
        }

        /// <summary>
        /// Only Edited makes the entry visible. Unlike Commit and Download, this class declares no
        /// root-path check and no enabled set.
        /// </summary>
        private readonly ProjectFileState[] _visible =
        {
            ProjectFileState.Edited
        };

        protected override ShellClientCommands Command
        {
            get { return ShellClientCommands.Revert; }
        }

        public override string Caption
        {
            get { return Resources.RevertProjectFile; }
        }

        public override bool IsVisible
        {
            get
            {
                // All() is true for an empty state list, so a selection with no states keeps the
                // entry visible.
                return _selectedStates.All(x => _visible.Contains(x));
            }
        }
    }
}
