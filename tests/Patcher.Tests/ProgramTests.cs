/*
 * Covers Program's start-up guards and SingleInstanceLock. The tests check that Main refuses a
 * second copy, and that the lock is refused to another patcher process and within this process but
 * granted again after Dispose. They also check ResolveAssembly's lookup of bundled libraries.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Patcher.Bootstrap;
using Patcher.Properties;
using Xunit;

namespace Patcher.Tests
{
    public class ProgramTests : PatcherTest
    {
        public ProgramTests(PatchServer server) : base(server) { }

        [Fact]
        public void SecondCopy_InTheSameFolderIsRefused()
        {
            Assert.True(SingleInstanceLock.TryAcquire(Dir, out var first, out _));
            // Because the lock is already held, Main shows Duplicateexecution instead of opening
            // the window.
            using (first)
                Call(typeof(Program), "Main");

            Assert.Equal(new[] { Language.Duplicateexecution }, Dialogs);
        }

        [Fact]
        public void SingleInstanceLock_RefusesWhileHeldByAPatcherOrThisProcessAndGrantsAfterDispose()
        {
            // A patcher started with mono in Dir holds the lock from another process.
            var patcher = Process.Start(new ProcessStartInfo("mono", "Patcher.exe") { WorkingDirectory = Dir, UseShellExecute = false });
            string error;
            try
            {
                // Linux lists the patcher's lock in /proc/locks once it holds it.
                WaitFor(() => File.ReadAllText("/proc/locks").Contains($" {patcher.Id} "));
                Assert.False(SingleInstanceLock.TryAcquire(Dir, out _, out error));
            }
            finally
            {
                patcher.Kill();
                patcher.WaitForExit();
            }
            Assert.NotNull(error);

            Assert.True(SingleInstanceLock.TryAcquire(Dir, out var held, out _));
            // A second acquire in this process fails too, because FileShare.None refuses a second
            // open of the file.
            Assert.False(SingleInstanceLock.TryAcquire(Dir, out var second, out error));
            Assert.Null(second);
            Assert.NotNull(error);
            // Dispose closes the file and so releases the lock, after which acquiring succeeds
            // again.
            held.Dispose();
            Assert.True(SingleInstanceLock.TryAcquire(Dir, out var again, out _));
            again.Dispose();
        }

        [Fact]
        public void ResolveAssembly_LoadsBundledLibrariesFromPatcherExe()
        {
            var json = (Assembly)Call(typeof(Program), "ResolveAssembly", null, new ResolveEventArgs("System.Text.Json, Version=8.0.0.5, Culture=neutral, PublicKeyToken=cc7b13ffcd2ddd51"));
            Assert.Equal("System.Text.Json", json.GetName().Name);
            // An empty Location shows the assembly was loaded from bytes rather than from a file.
            Assert.Equal("", json.Location);

            Assert.Null(Call(typeof(Program), "ResolveAssembly", null, new ResolveEventArgs("Missing.Library, Version=1.0.0.0")));
        }
    }
}
