/*
 * Decides whether a path lies on the Pilot virtual drive, whose root is read from a per-user
 * registry value on every call, and gives a pipe name only for such paths.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    public static class ShellClientConstants
    {
        public const string REGISTRY_KEY = @"Software\Welletec\Pilot";
        public const string VIRTUAL_DRIVE_PATH_VALUE = "VirtualDrivePath";

        public static bool IsVirtualDrivePath(string path)
        {
            string drivePath;
            using (var key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY))
            {
                // A missing key or a non-string value gives null, so nothing counts as on the
                // drive.
                drivePath = key == null ? null : key.GetValue(VIRTUAL_DRIVE_PATH_VALUE) as string;
            }

            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(drivePath))
            {
                return false;
            }

            // Both sides lose trailing separators and the prefix gets one back: with root
            // C:\Drive, both C:\Drive\ and C:\Drive\a.txt match, but C:\Drive2 does not.
            var root = drivePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var trimmedPath = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return string.Equals(trimmedPath, root, StringComparison.OrdinalIgnoreCase)
                   || trimmedPath.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        public static string GetPilotPipeServerAddress(string filePath, string pipeName)
        {
            return IsVirtualDrivePath(filePath) ? pipeName : null;
        }
    }
}
