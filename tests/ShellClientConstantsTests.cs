/*
 * Checks the drive test against a TestDrive's recorded root and against a missing registry key.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Welletec.Pilot.ShellExtensions.Tests
{
    public class ShellClientConstantsTests
    {
        [Fact]
        public void TheDriveIsItsRootFolderAndWhatIsUnderIt()
        {
            using (var drive = new TestDrive())
            {
                Assert.True(ShellClientConstants.IsVirtualDrivePath(drive.Folder));
                Assert.True(ShellClientConstants.IsVirtualDrivePath(drive.Folder + Path.DirectorySeparatorChar));
                Assert.True(ShellClientConstants.IsVirtualDrivePath(drive.PathOf(Path.Combine("docs", "a.txt"))));
                // Shares the root's text but is a sibling folder, which the separator-suffixed
                // prefix rejects.
                Assert.False(ShellClientConstants.IsVirtualDrivePath(drive.Folder + "2"));
                Assert.False(ShellClientConstants.IsVirtualDrivePath(Path.GetTempPath()));
                Assert.False(ShellClientConstants.IsVirtualDrivePath(null));
                Assert.False(ShellClientConstants.IsVirtualDrivePath(string.Empty));
            }
        }

        [Fact]
        public void NothingIsOnTheDriveWhenNoneIsRecorded()
        {
            // Removes the whole key without throwing if it is absent; no TestDrive is open here,
            // and the next one writes the key again.
            Registry.CurrentUser.DeleteSubKeyTree(ShellClientConstants.REGISTRY_KEY, false);
            Assert.False(ShellClientConstants.IsVirtualDrivePath(Path.GetTempPath()));
        }
    }
}
