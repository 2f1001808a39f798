/*
 * Base for the context-menu commands: subclasses give the command code, caption and visibility,
 * while the base keeps the selection, and Invoke sends the command with all selected paths over a
 * named pipe.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Welletec.Pilot.Core;

namespace Welletec.Pilot.ShellExtensions.Menu
{
    [ComVisible(false)]
    public abstract class ShellCommandBase : IShellContextMenuCommand
    {
        private readonly string _shellCommandsServerName;
        protected readonly List<string> _selectedPaths;
        /// <summary>
        /// One state per entry of _selectedPaths, in the same order, as MenuBuilder builds both
        /// lists.
        /// </summary>
        protected readonly List<ProjectFileState> _selectedStates;

        protected ShellCommandBase(string shellCommandsServerName, string commandArgument, string folderPath, List<string> selectedPaths, List<ProjectFileState> selectedStates)
        {
            _shellCommandsServerName = shellCommandsServerName;
            _selectedPaths = selectedPaths;
            _selectedStates = selectedStates;
        }

        protected abstract ShellClientCommands Command { get; }

        public abstract string Caption { get; }

        public abstract bool IsVisible { get; }

        public virtual bool IsEnabled
        {
            get { return true; }
        }

        public void Invoke()
        {
            // The pipe address comes from the first path alone; First throws on an empty list,
            // which MenuBuilder avoids by falling back to the folder.
            var pipeServerAddress = PipeServerAddress.Build(_shellCommandsServerName, _selectedPaths.First());
            ShellClient.InvokeCommand(pipeServerAddress, Command, _selectedPaths);
        }
    }
}
