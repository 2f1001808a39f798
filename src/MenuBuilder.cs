/*
 * Builds the context menu for a selection: one pipe query per path fetches its state from the
 * Pilot client, each of three commands judges those states to decide whether it shows and is
 * enabled, and each shown item's click calls that command's Invoke.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    public static class MenuBuilder
    {
        public static ContextMenuStrip Build(List<string> selectedPaths, string folderPath)
        {
            // A right-click on the folder background selects nothing, so the folder becomes the
            // one target.
            var paths = selectedPaths.Any() ? selectedPaths : new List<string> { folderPath };
            var states = paths.Select(x => ShellClient.GetFileState(PipeServerAddress.Build("PilotInfoPipe", x), x)).ToList();
            var commands = new IShellContextMenuCommand[]
            {
                new CommitShellCommand(folderPath, paths, states),
                new DownloadShellCommand(folderPath, paths, states),
                new RevertShellCommand(folderPath, paths, states)
            };

            var menu = new ContextMenuStrip();
            foreach (var command in commands.Where(x => x.IsVisible))
            {
                var item = new ToolStripMenuItem(command.Caption) { Enabled = command.IsEnabled };
                item.Click += (sender, args) => command.Invoke();
                menu.Items.Add(item);
            }

            return menu;
        }
    }
}
