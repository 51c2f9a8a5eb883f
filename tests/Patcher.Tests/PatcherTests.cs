using System.Windows.Forms;
using Xunit;

namespace Patcher.Tests
{
    public class PatcherTests
    {
        [Fact]
        public void IsUpdate_InspectionWinsOverPendingUpdates()
        {
            DownLoadUtility.VersionInfo = new Patcher.VersionInfo { PatcherVersion = "0.0.1", AppVersion = "9.9.9", IsInspection = true };
            Assert.Equal(Patcher.UpdateType.Inspection, Patcher.IsUpdate());
            System.Console.WriteLine("StartupPath=" + Application.StartupPath + " ProductVersion=" + Application.ProductVersion);
        }
    }
}
