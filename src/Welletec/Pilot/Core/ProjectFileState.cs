/*
 * File states that the pipe server sends as one reply byte, from None = 0 through Sending = 7.
 */
namespace Welletec.Pilot.Core
{
    public enum ProjectFileState : byte
    {
        None,
        Loaded,
        Outdated,
        NotSend,
        Edited,
        Aborted,
        Temp,
        Sending
    }
}
