/*
 * Command codes sent as the first byte on the pipe. Values follow declaration order, from
 * GetIconState = 0 to ShowDocument = 15, so reordering the members changes what servers receive.
 */
using System.Runtime.InteropServices;

namespace Welletec.Pilot.ShellExtensions
{
    [ComVisible(false)]
    public enum ShellClientCommands : byte
    {
        GetIconState,
        GetHistory,
        Commit,
        GetLatestVersion,
        Discard,
        Download,
        Revert,
        ShowSharingSettings,
        ShowHistory,
        Unmount,
        ShowRecycleBin,
        GetSubscribers,
        Subscribe,
        Unsubscribe,
        ShowProjectsExplorer,
        ShowDocument
    }
}
