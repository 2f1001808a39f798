// Stands in for SharpShell's context menu base class: what the extension uses of it, and the two calls Explorer makes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SharpShell.SharpContextMenu
{
    public abstract class SharpContextMenu
    {
        private IEnumerable<string> _selectedItemPaths = Enumerable.Empty<string>();

        public IEnumerable<string> SelectedItemPaths
        {
            get { return _selectedItemPaths; }
        }

        public string FolderPath { get; private set; }

        // Explorer hands the extension the folder and the items selected in it (none for a right-click on the folder's background).
        public void Initialize(string folderPath, IEnumerable<string> selectedItemPaths)
        {
            FolderPath = folderPath;
            _selectedItemPaths = selectedItemPaths.ToList();
        }

        // Explorer asks for the menu: null when the extension shows none, or fails to make it.
        public ContextMenuStrip GetMenu()
        {
            try
            {
                return CanShowMenu() ? CreateMenu() : null;
            }
            catch (Exception exception)
            {
                LogError("The menu could not be created.", exception);
                return null;
            }
        }

        protected abstract bool CanShowMenu();

        protected abstract ContextMenuStrip CreateMenu();

        /// <summary>
        /// Log and LogError drop their message in this stub, whereas SharpShell writes it to its
        /// log.
        /// </summary>
        protected virtual void Log(string message)
        {
        }

        protected virtual void LogError(string message, Exception exception = null)
        {
        }
    }
}
