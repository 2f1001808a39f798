/*
 * Checks the visibility, enabled state and caption rules of the three commands, building them
 * directly from a path list and a parallel state list, so no pipe or drive is involved.
 */
using System;
using System.Collections.Generic;
using Welletec.Pilot.Core;
using Xunit;

namespace Welletec.Pilot.ShellExtensions.Tests
{
    public class ShellCommandTests
    {
        /// <summary>
        /// The path is never opened or sent anywhere in these tests, as nothing calls Invoke.
        /// </summary>
        private const string FOLDER = "/drive/docs";

        [Fact]
        public void EachCommandIsVisibleAndEnabledForItsStates()
        {
            var paths = new List<string> { FOLDER + "/a.txt" };
            // Runs once per ProjectFileState value, with one selected item in that state.
            foreach (ProjectFileState state in Enum.GetValues(typeof(ProjectFileState)))
            {
                var states = new List<ProjectFileState> { state };
                var commit = new CommitShellCommand(FOLDER, paths, states);
                var download = new DownloadShellCommand(FOLDER, paths, states);
                var revert = new RevertShellCommand(FOLDER, paths, states);

                var commitVisible = state == ProjectFileState.None || state == ProjectFileState.Loaded || state == ProjectFileState.Edited || state == ProjectFileState.Outdated;
                Assert.Equal(commitVisible, commit.IsVisible);
                Assert.Equal(state == ProjectFileState.Edited || state == ProjectFileState.Outdated, commit.IsEnabled);
                var downloadVisible = state == ProjectFileState.None || state == ProjectFileState.Loaded || state == ProjectFileState.Sending || state == ProjectFileState.Aborted;
                Assert.Equal(downloadVisible, download.IsVisible);
                Assert.Equal(state == ProjectFileState.None, download.IsEnabled);
                Assert.Equal(state == ProjectFileState.Edited, revert.IsVisible);
                // Revert's IsEnabled stays true whatever the state, so only its visibility varies.
                Assert.True(revert.IsEnabled);
            }
        }

        [Fact]
        public void SeveralItemsCountOnlyWhenEveryItemQualifies()
        {
            var paths = new List<string> { FOLDER + "/a.txt", FOLDER + "/b.txt" };
            // Both states show Commit, so it is visible, but Loaded does not enable it; and not
            // every item is Edited, so Revert is hidden.
            var editedAndLoaded = new List<ProjectFileState> { ProjectFileState.Edited, ProjectFileState.Loaded };
            Assert.True(new CommitShellCommand(FOLDER, paths, editedAndLoaded).IsVisible);
            Assert.False(new CommitShellCommand(FOLDER, paths, editedAndLoaded).IsEnabled);
            Assert.False(new RevertShellCommand(FOLDER, paths, editedAndLoaded).IsVisible);

            var outdated = new List<ProjectFileState> { ProjectFileState.Outdated, ProjectFileState.Outdated };
            // The outdated caption needs every item Outdated; one Edited item turns it back to
            // plain Commit.
            Assert.Equal("Commit outdated file", new CommitShellCommand(FOLDER, paths, outdated).Caption);
            var outdatedAndEdited = new List<ProjectFileState> { ProjectFileState.Outdated, ProjectFileState.Edited };
            Assert.Equal("Commit", new CommitShellCommand(FOLDER, paths, outdatedAndEdited).Caption);
        }

        [Fact]
        public void CommitAndDownloadAreHiddenForARootFolder()
        {
            // The root folder "/" hides Commit and Download even in state None, which otherwise
            // shows both.
            var root = new List<string> { "/" };
            var none = new List<ProjectFileState> { ProjectFileState.None };
            Assert.False(new CommitShellCommand("/", root, none).IsVisible);
            Assert.False(new DownloadShellCommand("/", root, none).IsVisible);
        }
    }
}
