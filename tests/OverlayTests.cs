/*
 * Checks the five overlay handlers against a TestDrive: Claims asks each handler whether it claims
 * a path, as Explorer does, and reads back the icon file each claimant writes, so an item claimed
 * by none gives an empty string and overlapping claims would show as a list.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SharpShell.Interop;
using Xunit;

namespace Welletec.Pilot.ShellExtensions.Tests
{
    public class OverlayTests
    {
        private const int S_OK = 0;
        private const int MAX_PATH = 260;

        private static readonly IShellIconOverlayIdentifier[] Handlers = { new Pilot1(), new Pilot2(), new Pilot3(), new Pilot4(), new Pilot5() };

        [Fact]
        public void EachHandlerClaimsTheItemsOfItsStatesAndWritesItsIcon()
        {
            // Each state names an item of the same name; NotSend and Sending share Pilot3, and
            // Temp has no handler.
            var states = new[] { "Loaded", "Outdated", "NotSend", "Sending", "Edited", "Aborted", "Temp" };
            using (var drive = new TestDrive(states.Select(x => x + " " + x + ".txt").ToArray()))
            {
                Assert.Equal("Pilot1 complete.ico", Claims(drive.PathOf("Loaded.txt")));
                Assert.Equal("Pilot2 updated.ico", Claims(drive.PathOf("Outdated.txt")));
                Assert.Equal("Pilot3 notsent.ico", Claims(drive.PathOf("NotSend.txt")));
                Assert.Equal("Pilot3 notsent.ico", Claims(drive.PathOf("Sending.txt")));
                Assert.Equal("Pilot4 edited.ico", Claims(drive.PathOf("Edited.txt")));
                Assert.Equal("Pilot5 aborted.ico", Claims(drive.PathOf("Aborted.txt")));
                Assert.Equal(string.Empty, Claims(drive.PathOf("Temp.txt")));
                // None.txt has no line in the states file, so the client answers the default state
                // None.
                Assert.Equal(string.Empty, Claims(drive.PathOf("None.txt")));
            }
        }

        [Fact]
        public void NoHandlerClaimsAPathOffTheDriveNorAnyItemWithoutTheClient()
        {
            using (var drive = new TestDrive("Loaded a.txt", "Loaded ../outside.txt"))
            {
                Assert.Equal(string.Empty, Claims(Path.Combine(Path.GetDirectoryName(drive.Folder), "outside.txt")));
                // With the client stopped, even an item recorded as Loaded gets no overlay, so a
                // failed query must count as no claim.
                drive.StopClient();
                Assert.Equal(string.Empty, Claims(drive.PathOf("a.txt")));
            }
        }

        // The handlers that claim the path, each with the name of the icon file it writes into Explorer's buffer.
        private static string Claims(string path)
        {
            var claims = Handlers.Where(x => x.IsMemberOf(path, 0) == S_OK).Select(x =>
            {
                // Room for MAX_PATH UTF-16 characters at two bytes each; the leading zero makes a
                // buffer the handler never wrote read back as an empty string.
                var buffer = Marshal.AllocHGlobal(MAX_PATH * 2);
                Marshal.WriteInt16(buffer, 0);
                try
                {
                    int index;
                    ISIOI flags;
                    Assert.Equal(S_OK, x.GetOverlayInfo(buffer, MAX_PATH, out index, out flags));
                    // A handler must flag that it filled in an icon file.
                    Assert.Equal(ISIOI.ISIOI_ICONFILE, flags);
                    var iconFile = Marshal.PtrToStringUni(buffer);
                    Assert.True(File.Exists(iconFile), iconFile);
                    return x.GetType().Name + " " + Path.GetFileName(iconFile);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
            });
            return string.Join(", ", claims);
        }
    }
}
