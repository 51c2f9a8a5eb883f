/*
 * Runs ProgramUtilty.PlayGame with the LuvPlaceTW.exe that CopyGame places, which writes its
 * arguments to LuvPlaceTW.log. Only -appversion is passed until the main window flags a resolution
 * change; after that, monitor, full-screen and size arguments come first. A missing executable
 * gives an Error_NotFoundExeFile dialog.
 */
using System.IO;
using Patcher.Properties;
using Xunit;

namespace Patcher.Tests
{
    public class PlayGameTests : PatcherTest
    {
        public PlayGameTests(PatchServer server) : base(server) { }

        [Fact]
        public void PlayGame_StartsTheGameWithTheVersionAndTheChangedOptions()
        {
            CopyGame();
            RegstryUtility.SetValue("OptionResolution", "1600 x 900");
            RegstryUtility.SetValue("OptionFullScreen", 1);
            RegstryUtility.SetValue("OptionSelectMonitor", 2);
            DownLoadUtility.VersionInfo = new Patcher.VersionInfo { AppVersion = "1.2.3" };

            new AppBody();
            ProgramUtilty.PlayGame();
            Assert.Equal("-appversion 1.2.3", GameLog());

            // The log is deleted so that GameLog waits for the second run's own file.
            File.Delete(Path.Combine(Dir, "LuvPlaceTW.log"));
            AppBody.Instance.IsOptionValueChangedResolution = true;
            ProgramUtilty.PlayGame();
            // The stored 1600 x 900 becomes -screen-height 900 and -screen-width 1600.
            Assert.Equal("-monitor 2 -screen-fullscreen 1 -screen-height 900 -screen-width 1600 -appversion 1.2.3", GameLog());
        }

        [Fact]
        public void PlayGame_WithoutTheGameFileSaysSo()
        {
            RegstryUtility.CreateOptionRegistryKey();
            DownLoadUtility.VersionInfo = new Patcher.VersionInfo { AppVersion = "1.0.0" };

            new AppBody();
            ProgramUtilty.PlayGame();

            Assert.Equal(new[] { Language.Error_NotFoundExeFile }, Dialogs);
        }
    }
}
