/*
 * Tests the Option dialog: the resolutions it lists, how its choices reach the registry and the
 * main window's resolution flag, and whether the reinstall confirmation goes ahead or is
 * cancelled. A main window is created first so that AppBody.Instance exists for the dialog and for
 * message-box ownership.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Patcher.Properties;
using Xunit;

namespace Patcher.Tests
{
    public class OptionTests : PatcherTest
    {
        public OptionTests(PatchServer server) : base(server) { }

        /// <summary>
        /// Shows the dialog without blocking, so the test can set its controls and call its
        /// handlers.
        /// </summary>
        private static Option ShowOption()
        {
            var option = new Option();
            option.Show();
            return option;
        }

        [Fact]
        public void Options_ListTheResolutionsThatFitAndSaveEachChoice()
        {
            new AppBody();
            RegstryUtility.CreateOptionRegistryKey();
            var option = ShowOption();
            var resolution = Get<ComboBox>(option, "resolutionComboBox");
            // The three 16:9 sizes, largest first; the selected one is the first-run default.
            Assert.Equal(new[] { "1920 x 1080", "1600 x 900", "1280 x 720" }, resolution.Items.Cast<string>());
            Assert.Equal("1920 x 1080", resolution.SelectedItem);
            Assert.Equal(Language.Option_Window, Get<ComboBox>(option, "fullScreenComboBox").SelectedItem);

            resolution.SelectedIndex = 2;
            Get<ComboBox>(option, "fullScreenComboBox").SelectedIndex = 0;
            Get<ComboBox>(option, "selectMonitorComboBox").SelectedIndex = 0;
            Call(option, "confirmButton_Click", null, null);

            Assert.False(option.Visible);
            // Index 0 in the full-screen box is stored as 1, and monitor index 0 as monitor 1, so
            // the stored values are not the raw indices.
            Assert.Equal("1280 x 720", Stored("OptionResolution"));
            Assert.Equal(1, Stored("OptionFullScreen"));
            Assert.Equal(1, Stored("OptionSelectMonitor"));
            // Confirming also sets this flag, which makes PlayGame add the screen arguments.
            Assert.True(AppBody.Instance.IsOptionValueChangedResolution);
            // A fresh dialog reads the saved resolution back.
            Assert.Equal("1280 x 720", Get<ComboBox>(ShowOption(), "resolutionComboBox").SelectedItem);
        }

        [Fact]
        public void Reinstall_DownloadsThePatcherAndRestartsItWithReinstall()
        {
            CopyGame();
            ServeGameAsPatcher();
            ShowAppBody();
            var option = ShowOption();
            AnswerWith(text => Language.ReinstallButton);
            try
            {
                Call(option, "reInstallButton_Click", null, null);

                // The downloaded _Patcher.exe is the game executable, so a log reading Reinstall
                // shows the patcher restarted with that argument.
                Assert.Equal("Reinstall", GameLog());
                Assert.Equal(new[] { Language.ReinstallDesc }, Dialogs);
                Assert.True(DownLoadUtility.IsRestart && DownLoadUtility.IsReinstall);
            }
            finally
            {
                RestorePatcher();
            }
        }

        [Fact]
        public void Reinstall_CancelledLeavesThePatcherAlone()
        {
            ShowAppBody();
            var option = ShowOption();
            AnswerWith(text => Language.CancelButton);

            Call(option, "reInstallButton_Click", null, null);

            // Cancel keeps the dialog open, sets no restart, and downloads nothing.
            Assert.True(option.Visible);
            Assert.False(DownLoadUtility.IsRestart);
            Assert.False(File.Exists(Path.Combine(Dir, "_Patcher.exe")));
        }
    }
}
