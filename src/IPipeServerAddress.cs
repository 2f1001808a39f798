/*
 * Supplies the pipe name that ShellClient connects to; a null name makes queries return zero.
 */
namespace Welletec.Pilot.ShellExtensions
{
    public interface IPipeServerAddress
    {
        string Address { get; }
    }
}
