// Stands in for SharpShell's interop types: only what the extension uses of them.
using System;

namespace SharpShell.Interop
{
    // The file's attributes as Windows gives them, the same flags as System.IO.FileAttributes.
    [Flags]
    public enum FILE_ATTRIBUTE
    {
    }

    [Flags]
    public enum ISIOI
    {
        /// <summary>
        /// Only ISIOI_ICONFILE here; SharpShell also has ISIOI_ICONINDEX.
        /// </summary>
        ISIOI_ICONFILE = 1
    }

    // What Explorer asks of an overlay handler: S_OK (0) from IsMemberOf when the handler claims the file.
    public interface IShellIconOverlayIdentifier
    {
        int IsMemberOf(string pwszPath, FILE_ATTRIBUTE dwAttrib);

        int GetOverlayInfo(IntPtr pwszIconFile, int cchMax, out int pIndex, out ISIOI pdwFlags);

        int GetPriority(out int pPriority);
    }
}
