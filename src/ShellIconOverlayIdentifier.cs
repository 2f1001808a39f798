/*
 * Base for overlay handlers that implements the SharpShell IShellIconOverlayIdentifier interface
 * explicitly. IsMemberOf forwards each path to the subclass's CanShowOverlay. GetOverlayInfo
 * copies the subclass's icon path into the shell's buffer. Every exception is turned into a return
 * code, so none crosses into the shell.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using SharpShell.Interop;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    [Guid("BED9B92A-9019-458E-B524-907786A6E8D6")]
    public abstract class ShellIconOverlayIdentifier : IShellIconOverlayIdentifier
    {
        private const int S_OK = 0;
        private const int E_FAIL = unchecked((int)0x80004005);

        int IShellIconOverlayIdentifier.IsMemberOf(string pwszPath, FILE_ATTRIBUTE dwAttrib)
        {
            try
            {
                // 0 (S_OK) tells the shell to draw the overlay. 1 (S_FALSE) leaves the item
                // unmarked and is also returned when the check throws.
                return CanShowOverlay(pwszPath, dwAttrib) ? S_OK : 1;
            }
            catch (Exception)
            {
                return 1;
            }
        }

        int IShellIconOverlayIdentifier.GetOverlayInfo(IntPtr pwszIconFile, int cchMax, out int pIndex, out ISIOI pdwFlags)
        {
            pdwFlags = 0;
            pIndex = 0;

            try
            {
                var iconPath = GetIconFilePath();
                if (string.IsNullOrEmpty(iconPath))
                {
                    return E_FAIL;
                }

                // The path is encoded as UTF-16, two bytes per character. For example, "C:\a.ico"
                // gives 16 bytes, so bytes 16 and 17 are zeroed to terminate the string.
                byte[] iconPathBytes = Encoding.Unicode.GetBytes(iconPath);
                if (iconPathBytes.Length + 2 < cchMax)
                {
                    for (int i = 0; i < iconPathBytes.Length; i++)
                    {
                        Marshal.WriteByte(pwszIconFile, i, iconPathBytes[i]);
                    }

                    Marshal.WriteByte(pwszIconFile, iconPathBytes.Length, 0);
                    Marshal.WriteByte(pwszIconFile, iconPathBytes.Length + 1, 0);
                }

                // Only the icon file is flagged as filled in, so the zero index is not signalled
                // as meaningful.
                pdwFlags = ISIOI.ISIOI_ICONFILE;
                return S_OK;
            }
            catch (Exception)
            {
                return E_FAIL;
            }
        }

        int IShellIconOverlayIdentifier.GetPriority(out int pPriority)
        {
            pPriority = 0;
            return S_OK;
        }

        protected abstract string GetIconFilePath();
        public abstract bool CanShowOverlay(string path, FILE_ATTRIBUTE attributes);
    }
}
