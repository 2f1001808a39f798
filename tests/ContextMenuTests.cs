/*
 * Drives the extension as Explorer does against a TestDrive and checks, for each selection, which
 * items the menu lists, which are disabled, and what a click sends to the Pilot client's command
 * pipe.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Welletec.Pilot.ShellExtensions.Tests
{
    public class ContextMenuTests
    {
        // Explorer's part: it hands the extension the folder and the selected items, then asks for the menu.
        private static ContextMenuStrip OpenMenu(string folder, params string[] selected)
        {
            var contextMenu = new PilotContextMenu();
            contextMenu.Initialize(folder, selected);
            return contextMenu.GetMenu();
        }

        private static string[] Items(ContextMenuStrip menu)
        {
            // Disabled items get a " (disabled)" suffix, so one array comparison checks captions
            // and enabled state together.
            return menu.Items.Cast<ToolStripItem>().Select(x => x.Text + (x.Enabled ? string.Empty : " (disabled)")).ToArray();
        }

        [Fact]
        public void CommitOfOutdatedItemsSendsTheirPaths()
        {
            using (var drive = new TestDrive("Outdated a.txt", "Outdated b.txt"))
            {
                var menu = OpenMenu(drive.Folder, drive.PathOf("a.txt"), drive.PathOf("b.txt"));
                Assert.Equal(new[] { "Commit outdated file" }, Items(menu));
                menu.Items[0].PerformClick();
                // The report is the command name then the argument string, in which several paths
                // are joined by '>'.
                Assert.Equal("Commit " + drive.PathOf("a.txt") + ">" + drive.PathOf("b.txt"), drive.NextReport());
            }
        }

        [Fact]
        public void DownloadOnTheFolderBackgroundSendsTheFolder()
        {
            using (var drive = new TestDrive())
            {
                var menu = OpenMenu(drive.Folder);
                // With nothing selected the folder itself is queried; it has no line in the states
                // file, so its state is None, which ShellCommandTests expects to show Commit
                // disabled and Download enabled.
                Assert.Equal(new[] { "Commit (disabled)", "Download" }, Items(menu));
                menu.Items[1].PerformClick();
                Assert.Equal("Download " + drive.Folder, drive.NextReport());
            }
        }

        [Fact]
        public void RevertOfAnEditedItemSendsItsPath()
        {
            using (var drive = new TestDrive("Edited a.txt"))
            {
                var menu = OpenMenu(drive.Folder, drive.PathOf("a.txt"));
                Assert.Equal(new[] { "Commit", "Revert" }, Items(menu));
                menu.Items[1].PerformClick();
                Assert.Equal("Revert " + drive.PathOf("a.txt"), drive.NextReport());
            }
        }

        [Fact]
        public void NoMenuIsShownOffTheDrive()
        {
            // The states file gives an item beside the drive folder a state, so a missing menu
            // there comes from the drive check and not from an unknown item.
            using (var drive = new TestDrive("Edited ../outside.txt"))
            {
                var outsideFolder = Path.GetDirectoryName(drive.Folder);
                Assert.Null(OpenMenu(outsideFolder, Path.Combine(outsideFolder, "outside.txt")));
                Assert.Null(OpenMenu(outsideFolder));
            }
        }
    }
}
