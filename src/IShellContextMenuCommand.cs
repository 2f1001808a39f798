/*
 * Contract for one context-menu entry: its caption, visibility, enablement and action.
 */
namespace Welletec.Pilot.ShellExtensions
{
    public interface IShellContextMenuCommand
    {
        string Caption { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        void Invoke();
    }
}
