/*
 * Checks ShellClient's queries and commands against the Pilot client that a TestDrive runs, whose
 * answers come from the states lines given to TestDrive.
 */
using System.IO;
using Welletec.Pilot.Core;
using Xunit;

namespace Welletec.Pilot.ShellExtensions.Tests
{
    public class ShellClientTests
    {
        private static IPipeServerAddress Info(string path)
        {
            return PipeServerAddress.Build("PilotInfoPipe", path);
        }

        [Fact]
        public void QueriesAreAnsweredByThePilotClient()
        {
            // Words after the state and path mark an item as having history and subscribers.
            using (var drive = new TestDrive("Edited a.txt history subscribers", "Loaded b.txt"))
            {
                string a = drive.PathOf("a.txt"), b = drive.PathOf("b.txt");
                Assert.Equal(ProjectFileState.Edited, ShellClient.GetFileState(Info(a), a));
                Assert.Equal(ProjectFileState.Loaded, ShellClient.GetFileState(Info(b), b));
                // c.txt has no line, so the client answers None.
                Assert.Equal(ProjectFileState.None, ShellClient.GetFileState(Info(drive.PathOf("c.txt")), drive.PathOf("c.txt")));
                Assert.True(ShellClient.HasHistory(Info(a), a));
                Assert.False(ShellClient.HasHistory(Info(b), b));
                // True because one path of the list, a, has subscribers, although the address is
                // built from b alone.
                Assert.True(ShellClient.HasSubscribers(Info(b), new[] { b, a }));
                Assert.False(ShellClient.HasSubscribers(Info(b), new[] { b }));
            }
        }

        [Fact]
        public void OffTheDriveTheClientIsNotAsked()
        {
            // The item outside the drive is recorded as Loaded with history, so None and false
            // show that no query reached the client for it.
            using (var drive = new TestDrive("Loaded ../outside.txt history"))
            {
                var outside = Path.Combine(Path.GetDirectoryName(drive.Folder), "outside.txt");
                Assert.Equal(ProjectFileState.None, ShellClient.GetFileState(Info(outside), outside));
                Assert.False(ShellClient.HasHistory(Info(outside), outside));
            }
        }

        [Fact]
        public void InvokedCommandsReachThePilotClientWithTheirPaths()
        {
            using (var drive = new TestDrive())
            {
                string a = drive.PathOf("a.txt"), b = drive.PathOf("b.txt");
                var command = PipeServerAddress.Build("PilotCommandPipe", a);
                ShellClient.InvokeCommand(command, ShellClientCommands.Download, a);
                Assert.Equal("Download " + a, drive.NextReport());
                // The same command-pipe address carries both calls; several paths arrive joined by
                // '>'.
                ShellClient.InvokeCommand(command, ShellClientCommands.Commit, new[] { a, b });
                Assert.Equal("Commit " + a + ">" + b, drive.NextReport());
            }
        }
    }
}
