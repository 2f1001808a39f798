// Stands in for the Pilot client, the desktop program that mounts the Pilot virtual drive: it records a folder as
// the drive, answers the extension's queries on "PilotInfoPipe" from a states file, and reports each command that
// arrives on "PilotCommandPipe".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Welletec.Pilot.Core;
using Welletec.Pilot.ShellExtensions;

namespace PilotClient
{
    public sealed class PilotClientServer : IDisposable
    {
        private const string INFO_PIPE = "PilotInfoPipe";
        private const string COMMAND_PIPE = "PilotCommandPipe";

        private readonly Dictionary<string, ProjectFileState> _states = new Dictionary<string, ProjectFileState>();
        private readonly Dictionary<string, string[]> _words = new Dictionary<string, string[]>();
        private readonly List<Thread> _threads = new List<Thread>();
        private readonly Action<string> _report;
        private volatile bool _stopped;

        // The states file holds a line for each item: its state, its path relative to the drive folder,
        // and optionally the words history and subscribers.
        public PilotClientServer(string driveFolder, string statesFile, Action<string> report)
        {
            _report = report;
            foreach (var line in File.ReadAllLines(statesFile))
            {
                var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length > 1)
                {
                    var path = Normalize(Path.Combine(driveFolder, words[1]));
                    _states[path] = (ProjectFileState)Enum.Parse(typeof(ProjectFileState), words[0]);
                    _words[path] = words.Skip(2).ToArray();
                }
            }

            using (var key = Registry.CurrentUser.CreateSubKey(ShellClientConstants.REGISTRY_KEY))
            {
                key.SetValue(ShellClientConstants.VIRTUAL_DRIVE_PATH_VALUE, Path.GetFullPath(driveFolder));
            }

            Serve(INFO_PIPE, PipeDirection.InOut, Answer);
            Serve(COMMAND_PIPE, PipeDirection.In, Report);
        }

        public void Dispose()
        {
            _stopped = true;
            // A connection of its own wakes each pipe's server, which then sees it is stopped.
            foreach (var pipe in new[] { INFO_PIPE, COMMAND_PIPE })
            {
                using (var stream = new NamedPipeClientStream(".", pipe, PipeDirection.Out))
                {
                    stream.Connect(1000);
                }
            }

            _threads.ForEach(x => x.Join());
        }

        private void Serve(string pipe, PipeDirection direction, Action<NamedPipeServerStream> handle)
        {
            var next = new NamedPipeServerStream(pipe, direction, NamedPipeServerStream.MaxAllowedServerInstances);
            var thread = new Thread(() =>
            {
                while (true)
                {
                    var current = next;
                    current.WaitForConnection();
                    if (_stopped)
                    {
                        current.Dispose();
                        return;
                    }

                    next = new NamedPipeServerStream(pipe, direction, NamedPipeServerStream.MaxAllowedServerInstances);
                    using (current)
                    {
                        try
                        {
                            handle(current);
                        }
                        catch (IOException exception)
                        {
                            _report(pipe + ": " + exception.Message);
                        }
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            _threads.Add(thread);
        }

        private void Answer(NamedPipeServerStream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8, true);
            var command = (ShellClientCommands)reader.ReadByte();
            var paths = reader.ReadString().Split('>');
            byte answer = 0;
            switch (command)
            {
                case ShellClientCommands.GetIconState:
                    ProjectFileState state;
                    _states.TryGetValue(Normalize(paths[0]), out state);
                    answer = (byte)state;
                    break;
                case ShellClientCommands.GetHistory:
                    answer = (byte)(HasWord(paths[0], "history") ? 1 : 0);
                    break;
                case ShellClientCommands.GetSubscribers:
                    answer = (byte)(paths.Any(x => HasWord(x, "subscribers")) ? 1 : 0);
                    break;
            }

            stream.WriteByte(answer);
            stream.Flush();
        }

        private void Report(NamedPipeServerStream stream)
        {
            var reader = new BinaryReader(stream, Encoding.UTF8, true);
            var command = (ShellClientCommands)reader.ReadByte();
            _report(command + " " + reader.ReadString());
        }

        private bool HasWord(string path, string word)
        {
            string[] words;
            return _words.TryGetValue(Normalize(path), out words) && words.Contains(word);
        }

        private static string Normalize(string path)
        {
            return Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
