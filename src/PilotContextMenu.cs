/*
 * SharpShell context menu registered for directory backgrounds, all files and directories. It is
 * shown only for paths that ShellClientConstants.IsVirtualDrivePath accepts, and the menu itself
 * is built by MenuBuilder from the selected paths and the current folder.
 */
using System.Linq;
using System.Runtime.InteropServices;
using SharpShell.Attributes;
using SharpShell.SharpContextMenu;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(true)]
    [COMServerAssociation(AssociationType.Class, "Directory\\Background")]
    [COMServerAssociation(AssociationType.AllFiles)]
    [COMServerAssociation(AssociationType.Directory)]
    [Guid("0BB4F381-93F7-40B3-BFC2-692A11B5A1FB")]
    public class PilotContextMenu : SharpContextMenu
    {
        protected override bool CanShowMenu()
        {
            // Any() guards the empty case, because All() alone is true when nothing is selected,
            // as with a right-click on a folder background. That case is left to the FolderPath
            // check below.
            if (SelectedItemPaths.Any() && SelectedItemPaths.All(ShellClientConstants.IsVirtualDrivePath))
            {
                return true;
            }

            if (ShellClientConstants.IsVirtualDrivePath(FolderPath))
            {
                return true;
            }

            return false;
        }

        protected override void Log(string message)
        {
        }

        protected override void LogError(string message, System.Exception exception = null)
        {
        }

        protected override System.Windows.Forms.ContextMenuStrip CreateMenu()
        {
            return MenuBuilder.Build(SelectedItemPaths.ToList(), FolderPath);
        }
    }
}
