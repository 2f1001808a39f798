/*
 * Test fixture: makes a uniquely named temp folder, writes the given states lines to a sibling
 * .states file and starts PilotClientServer on them, which records the folder as the drive in the
 * registry and queues each command report for NextReport; tests run one at a time because that
 * registry value and the pipe names are shared.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using PilotClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Welletec.Pilot.ShellExtensions.Tests
{
    // A folder that plays the Pilot virtual drive, served by the Pilot client stand-in until disposed.
    internal sealed class TestDrive : IDisposable
    {
        private readonly BlockingCollection<string> _reports = new BlockingCollection<string>();
        private readonly string _statesFile;
        private PilotClientServer _server;

        public TestDrive(params string[] states)
        {
            Folder = Path.Combine(Path.GetTempPath(), "PilotDrive" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            // Beside the folder, not in it, so the file is no item of the drive.
            _statesFile = Folder + ".states";
            File.WriteAllLines(_statesFile, states);
            _server = new PilotClientServer(Folder, _statesFile, _reports.Add);
        }

        public string Folder { get; private set; }

        public string PathOf(string item)
        {
            return Path.Combine(Folder, item);
        }

        public string NextReport()
        {
            string report;
            Assert.True(_reports.TryTake(out report, 5000), "nothing reached the Pilot client");
            return report;
        }

        /// <summary>
        /// Does nothing once the client is stopped, so a test may stop it early and Dispose still
        /// runs.
        /// </summary>
        public void StopClient()
        {
            if (_server != null)
            {
                _server.Dispose();
                _server = null;
            }
        }

        public void Dispose()
        {
            StopClient();
            Directory.Delete(Folder, true);
            File.Delete(_statesFile);
        }
    }
}
