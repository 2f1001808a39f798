/*
 * Synchronous client for the local named-pipe servers that answer file queries and accept
 * commands. Each call opens a fresh connection to the pipe named by the address, writes one
 * command byte followed by a string of paths joined with '>', and disposes the stream when done.
 * Queries read back one byte, which the public wrappers turn into a ProjectFileState or a boolean.
 * Commands use an output-only pipe and expect no reply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using Welletec.Pilot.Core;

namespace Welletec.Pilot.ShellExtensions
{
    public static class ShellClient
    {
        /// <summary>
        /// Milliseconds allowed per Connect attempt. With one retry, a missing server costs about
        /// 20 ms before the exception escapes.
        /// </summary>
        private const int CONNECT_TIMEOUT = 10;

        public static ProjectFileState GetFileState(IPipeServerAddress pipeServerAddress, string filePath)
        {
            // The reply byte is cast directly, so 0 reads as ProjectFileState.None; this includes
            // the null-address and closed-pipe cases.
            return (ProjectFileState)GetFileInfo(pipeServerAddress, ShellClientCommands.GetIconState, filePath);
        }

        public static bool HasHistory(IPipeServerAddress pipeServerAddress, string filePath)
        {
            return Convert.ToBoolean(GetFileInfo(pipeServerAddress, ShellClientCommands.GetHistory, filePath));
        }

        public static bool HasSubscribers(IPipeServerAddress pipeServerAddress, string[] filePaths)
        {
            return Convert.ToBoolean(GetFileInfo(pipeServerAddress, ShellClientCommands.GetSubscribers, filePaths));
        }

        private static byte GetFileInfo(IPipeServerAddress pipeServerAddress, ShellClientCommands command, string filePath)
        {
            return GetFileInfo(pipeServerAddress, command, new[] { filePath });
        }

        private static byte GetFileInfo(IPipeServerAddress pipeServerAddress, ShellClientCommands command, string[] filePaths)
        {
            if (pipeServerAddress.Address == null)
            {
                return 0;
            }

            using (var stream = new NamedPipeClientStream(".", pipeServerAddress.Address, PipeDirection.InOut))
            {
                try
                {
                    // A timeout or IO error triggers exactly one more attempt. If that attempt
                    // also fails, its exception propagates to the caller.
                    stream.Connect(CONNECT_TIMEOUT);
                }
                catch (TimeoutException)
                {
                    stream.Connect(CONNECT_TIMEOUT);
                }
                catch (IOException)
                {
                    stream.Connect(CONNECT_TIMEOUT);
                }

                stream.WriteByte((byte)command);
                // For example, ["a", "b"] is sent as "a>b", while a single path is sent unchanged.
                var arg = filePaths.Length == 1 ? filePaths[0] : string.Join(">", filePaths);
                stream.WriteString(arg);

                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // Blocks until the server has read the whole request, and only then waits for
                    // the reply byte.
                    stream.WaitForPipeDrain();
                }

                var result = stream.ReadByte();
                // -1 means the server closed the pipe without replying, which is treated as 0.
                if (result == -1)
                {
                    return 0;
                }
                return (byte)result;
            }
        }

        public static void InvokeCommand(IPipeServerAddress pipeServerAddress, ShellClientCommands command, IEnumerable<string> filePaths)
        {
            using (var stream = new NamedPipeClientStream(".", pipeServerAddress.Address, PipeDirection.Out))
            {
                try
                {
                    stream.Connect(CONNECT_TIMEOUT);
                }
                catch (TimeoutException)
                {
                    stream.Connect(CONNECT_TIMEOUT);
                }
                catch (IOException)
                {
                    stream.Connect(CONNECT_TIMEOUT);
                }

                stream.WriteByte((byte)command);
                stream.WriteString(String.Join(">", filePaths));
            }
        }

        public static void InvokeCommand(IPipeServerAddress pipeServerAddress, ShellClientCommands command, string filePath)
        {
            InvokeCommand(pipeServerAddress, command, new[] {filePath});
        }
    }
}
