/*
 * Checks the order of Patcher.IsUpdate's decisions: inspection first, then a patcher version
 * unlike this build, then an app version unlike the stored one, and otherwise None, which also
 * ends up in CurrentUpdateState.
 */
using Xunit;

namespace Patcher.Tests
{
    public class PatcherTests : PatcherTest
    {
        public PatcherTests(PatchServer server) : base(server) { }

        [Fact]
        public void IsUpdate_ChecksInspectionThenThePatcherThenTheApp()
        {
            RegstryUtility.SetValue("AppVersion", "1.0.0");
            var info = DownLoadUtility.VersionInfo = new Patcher.VersionInfo { PatcherVersion = "0.0.1", AppVersion = "9.9.9", IsInspection = true };
            Assert.Equal(Patcher.UpdateType.Inspection, Patcher.IsUpdate());

            info.IsInspection = false;
            // 0.0.1 is older than this build, yet it still counts as a patcher update.
            Assert.Equal(Patcher.UpdateType.Patcher, Patcher.IsUpdate());

            info.PatcherVersion = PatchServer.PatcherVersion;
            Assert.Equal(Patcher.UpdateType.App, Patcher.IsUpdate());

            info.AppVersion = "1.0.0";
            Assert.Equal(Patcher.UpdateType.None, Patcher.IsUpdate());
            Assert.Equal(Patcher.UpdateType.None, Patcher.CurrentUpdateState);
        }
    }
}
