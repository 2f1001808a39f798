// Stands in for Windows Explorer, the host that loads the extension: for each entry of a folder it asks the overlay
// handlers Pilot1..Pilot5 for an overlay, then hands PilotContextMenu the folder and the selected items, prints the
// menu it gets, and clicks the item named after --click.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SharpShell.Interop;
using Welletec.Pilot.ShellExtensions;

namespace Explorer
{
    public static class Program
    {
        private const int S_OK = 0;
        private const int MAX_PATH = 260;

        public static int Main(string[] args)
        {
            var clickAt = Array.IndexOf(args, "--click");
            if (args.Length == 0 || clickAt == 0 || clickAt == args.Length - 1)
            {
                Console.Error.WriteLine("usage: Explorer.exe <folder> [selected item ...] [--click <caption>]");
                return 2;
            }

            var folder = Path.GetFullPath(args[0]);
            var selected = args.Skip(1).Take((clickAt < 0 ? args.Length : clickAt) - 1).Select(x => Path.Combine(folder, x)).ToList();
            var handlers = new IShellIconOverlayIdentifier[] { new Pilot1(), new Pilot2(), new Pilot3(), new Pilot4(), new Pilot5() };
            foreach (var entry in Directory.GetFileSystemEntries(folder).OrderBy(x => x, StringComparer.Ordinal))
            {
                Console.WriteLine(Path.GetFileName(entry) + ": " + GetOverlay(handlers, entry));
            }

            var contextMenu = new PilotContextMenu();
            contextMenu.Initialize(folder, selected);
            var menu = contextMenu.GetMenu();
            if (menu == null)
            {
                Console.WriteLine("no menu is shown");
                return 0;
            }

            var items = menu.Items.OfType<ToolStripMenuItem>().ToList();
            foreach (var item in items)
            {
                Console.WriteLine("menu: " + item.Text + (item.Enabled ? "" : " (disabled)"));
            }

            if (clickAt > 0)
            {
                var caption = args[clickAt + 1];
                var clicked = items.FirstOrDefault(x => x.Text == caption && x.Enabled);
                if (clicked == null)
                {
                    Console.WriteLine("the menu has no enabled item " + caption);
                    return 1;
                }

                clicked.PerformClick();
                Console.WriteLine("clicked " + caption);
            }

            return 0;
        }

        private static string GetOverlay(IShellIconOverlayIdentifier[] handlers, string path)
        {
            var attributes = (FILE_ATTRIBUTE)File.GetAttributes(path);
            // Unlike Windows Explorer, which calls GetOverlayInfo once when it loads the handlers
            // and uses GetPriority to choose among handlers claiming the same item, this asks for
            // the icon per item, never calls GetPriority, and takes the first claimant in list
            // order.
            foreach (var handler in handlers.Where(x => x.IsMemberOf(path, attributes) == S_OK))
            {
                var buffer = Marshal.AllocHGlobal(MAX_PATH * 2);
                Marshal.WriteInt16(buffer, 0);
                try
                {
                    int index;
                    ISIOI flags;
                    handler.GetOverlayInfo(buffer, MAX_PATH, out index, out flags);
                    return Marshal.PtrToStringUni(buffer);
                }
                finally
                {
                    Marshal.FreeHGlobal(buffer);
                }
            }

            return "no overlay";
        }
    }
}
