/*
 * Drives the main window, AppBody, through start-up, version checks, app and self updates, options
 * and window handling. Each test sets the registry and what the shared PatchServer fixture
 * publishes. It then shows the window through ShowAppBody, runs Program.Main, or runs a separate
 * patcher process. Finally it checks the start button's text, stored registry values, files in the
 * output folder and the dialog texts that the base class answered. Private handlers and fields are
 * reached by reflection through Call and Get.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using Patcher.Properties;
using Xunit;

namespace Patcher.Tests
{
    public class AppBodyTests : PatcherTest
    {
        public AppBodyTests(PatchServer server) : base(server) { }

        [Fact]
        public void Start_ShowsTheSplashThenTheMainWindowReadingGameStart()
        {
            bool splashShown = false;
            string title = null;
            // The timer ticks on the message loop that Main runs, so it can inspect forms while
            // Main blocks. It only closes a window that is newer than any AppBody left over from
            // an earlier test.
            var earlier = AppBody.Instance;
            var watcher = new Timer { Interval = 50, Enabled = true };
            watcher.Tick += (s, e) =>
            {
                // The result is OR-ed in, so the flag stays set after the splash has closed and
                // the main window has taken over.
                splashShown |= Application.OpenForms.OfType<Splash>().Any();
                var body = AppBody.Instance;
                if (body != earlier && StartButton(body).Enabled && StartButton(body).Text == Language.GameStart)
                {
                    title = body.Text;
                    body.Close();
                }
            };

            // Main returns only after the tick closes the window that reads GameStart.
            Call(typeof(Program), "Main");
            watcher.Dispose();

            Assert.True(splashShown);
            Assert.Equal("Patcher", title);
            Assert.Empty(Dialogs);
        }

        [Fact]
        public void FirstRun_StoresTheDefaultsAndTheFirstAppVersionSeen()
        {
            // With no registry key at all, opening the window writes the defaults that are checked
            // below.
            Assert.Equal(Language.GameStart, StartButton(ShowAppBody()).Text);

            Assert.Equal("1920 x 1080", Stored("OptionResolution"));
            Assert.Equal(0, Stored("OptionFullScreen"));
            Assert.Equal(1, Stored("OptionSelectMonitor"));
            Assert.Equal(0, Stored("AutoGameStart"));
            Assert.Equal("1.0.0", Stored("AppVersion"));

            // The vendor key is there with another title's key, but not this one's.
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ZENVOMEX\LuvPlaceTW");
            Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ZENVOMEX\OtherTitle").Dispose();
            // The second window must treat the missing title key as a first run, even though its
            // parent key exists.
            Assert.Equal(Language.GameStart, StartButton(ShowAppBody()).Text);
            Assert.Equal("1920 x 1080", Stored("OptionResolution"));
            Assert.Equal(0, Stored("AutoGameStart"));
            Assert.Empty(Dialogs);
        }

        [Fact]
        public void VersionCheck_ReadsGameStartWhenUpToDateAndUpdateWhenTheAppIsNewer()
        {
            RegstryUtility.SetValue("AppVersion", "1.0.0");
            // The stored 1.0.0 matches the published AppVersion, so no update is offered.
            // Publishing 1.0.1 then makes a new window offer App_Update.
            Assert.Equal(Language.GameStart, StartButton(ShowAppBody()).Text);
            Assert.Equal(Patcher.UpdateType.None, Patcher.CurrentUpdateState);

            Server.Publish(appVersion: "1.0.1");
            Assert.Equal(Language.App_Update, StartButton(ShowAppBody()).Text);
            Assert.Equal(Patcher.UpdateType.App, Patcher.CurrentUpdateState);
        }

        [Fact]
        public void AppUpdate_DownloadsAndUnpacksTheGameThenReadsGameStart()
        {
            RegstryUtility.SetValue("AppVersion", "1.0.0");
            Server.Publish(appVersion: "1.0.1");
            var body = ShowAppBody();

            // The click handler is invoked directly. The update then runs in the background, so
            // the test pumps messages until the button is enabled again and reads GameStart.
            Call(body, "startButton_Click", null, null);
            WaitFor(() => StartButton(body).Enabled && StartButton(body).Text == Language.GameStart);

            Assert.True(File.Exists(Path.Combine(Dir, "LuvPlaceTW.exe")));
            Assert.Equal("game data", File.ReadAllText(Path.Combine(Dir, "Data/LuvPlace.dat")).Trim());
            // The downloaded zip is gone after unpacking, and the new AppVersion has been stored.
            Assert.False(File.Exists(Path.Combine(Dir, "LuvPlace.zip")));
            Assert.Equal("1.0.1", Stored("AppVersion"));
            Assert.Empty(Dialogs);
        }

        [Fact]
        public void AppUpdate_RefusesAZipEntryOutsideTheFolderAndChecksAgain()
        {
            var zip = Path.Combine(Server.Patcher, "LuvPlace.zip");
            // The served zip is replaced and then restored in finally, because every test in the
            // collection shares the server folder.
            var served = File.ReadAllBytes(zip);
            try
            {
                File.Delete(zip);
                using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry("../outside.txt").Open()))
                    writer.Write("outside");
                RegstryUtility.SetValue("AppVersion", "1.0.0");
                Server.Publish(appVersion: "1.0.1");
                // Confirm closes the error box. The version check then runs again, so the button
                // returns to App_Update and the stored version stays 1.0.0.
                AnswerWith(text => Language.ConfirmButton);
                var body = ShowAppBody();

                Call(body, "startButton_Click", null, null);
                WaitFor(() => Dialogs.Any() && StartButton(body).Enabled);

                Assert.Contains("outside the destination directory", Dialogs.Single());
                Assert.False(File.Exists(Path.Combine(Dir, "../outside.txt")));
                Assert.False(File.Exists(Path.Combine(Dir, "LuvPlace.zip")));
                Assert.Equal(Language.App_Update, StartButton(body).Text);
                Assert.Equal("1.0.0", Stored("AppVersion"));
            }
            finally
            {
                File.WriteAllBytes(zip, served);
            }
        }

        [Fact]
        public void AppUpdate_CancelledWhenTheDriveLacksSpace()
        {
            var zip = Path.Combine(Server.Patcher, "LuvPlace.zip");
            var served = File.ReadAllBytes(zip);
            try
            {
                using (var sparse = File.Create(zip))
                    sparse.SetLength(1L << 40);
                RegstryUtility.SetValue("AppVersion", "1.0.0");
                Server.Publish(appVersion: "1.0.1");
                AnswerWith(text => Language.CancelButton);
                var body = ShowAppBody();

                Call(body, "startButton_Click", null, null);
                WaitFor(() => Dialogs.Any());
                // Extra DoEvents calls let the work that follows the Cancel answer run before the
                // asserts.
                for (int i = 0; i < 20; i++) Application.DoEvents();

                // 1L << 20 is 1,048,576, which is 2^40 bytes counted in units of 2^20 bytes.
                Assert.Equal(string.Format(Language.Error_StorageLack, 1L << 20), Dialogs.Single());
                Assert.False(File.Exists(Path.Combine(Dir, "LuvPlace.zip")));
                Assert.Equal("1.0.0", Stored("AppVersion"));
            }
            finally
            {
                File.WriteAllBytes(zip, served);
            }
        }

        [Fact]
        public void ExtractZip_CancelledWhenTheDriveLacksSpaceDeletesTheZip()
        {
            // A zip whose central directory (Zip64) says its one entry unpacks to 1 TB.
            var zip = Path.Combine(Dir, "LuvPlace.zip");
            var name = System.Text.Encoding.ASCII.GetBytes("big.dat");
            using (var w = new BinaryWriter(File.Create(zip)))
            {
                // ZIP local file header: version 45 (the Zip64 level), eight zero bytes for flags,
                // method, time and date, eight more for CRC and compressed size, a zero
                // uncompressed size, the name's length, no extra field, then the name.
                w.Write(0x04034b50); w.Write((short)45); w.Write(0L); w.Write(0L); w.Write(0); w.Write((short)name.Length); w.Write((short)0); w.Write(name);
                var directory = (int)w.BaseStream.Position;
                // Central directory header: a 32-bit uncompressed size of -1 (0xFFFFFFFF) tells a
                // reader to take the real size from the Zip64 extra field, which is 12 bytes long.
                w.Write(0x02014b50); w.Write((short)45); w.Write((short)45); w.Write(0L); w.Write(0L); w.Write(-1);
                w.Write((short)name.Length); w.Write((short)12); w.Write(0L); w.Write(0); w.Write((short)0); w.Write(name);
                // Zip64 extra field: tag 1, 8 data bytes, then the uncompressed size of 2^40.
                w.Write((short)1); w.Write((short)8); w.Write(1L << 40);
                var size = (int)w.BaseStream.Position - directory;
                // End-of-central-directory record: one entry on disk 0, followed by the
                // directory's size and offset.
                w.Write(0x06054b50); w.Write(0); w.Write((short)1); w.Write((short)1); w.Write(size); w.Write(directory); w.Write((short)0);
            }
            // A shown window sets AppBody.Instance, which CustomMessageBoxUtility.Show uses as the
            // dialog owner.
            ShowAppBody();
            AnswerWith(text => Language.CancelButton);

            var extract = ZipUtility.ExtractZip();
            // Polling with WaitFor instead of blocking on the task keeps the message loop turning,
            // which the timer that answers the dialog needs.
            WaitFor(() => extract.IsCompleted);

            Assert.False(extract.Result);
            Assert.Equal(string.Format(Language.Error_StorageLack, 1L << 20), Dialogs.Single());
            Assert.False(File.Exists(zip));
        }

        [Fact]
        public void AutoGameStart_StartsTheGameWhenTheUpdateCompletes()
        {
            RegstryUtility.SetValue("AppVersion", "1.0.0");
            RegstryUtility.SetValue("AutoGameStart", 1);
            Server.Publish(appVersion: "1.0.1");

            // Reinstall starts the app update without a click.
            Assert.Equal("-appversion 1.0.1", RunPatcher("Reinstall"));
        }

        [Fact]
        public void AutoGameStartBox_KeepsItsStateAcrossStartsAndStoresClicks()
        {
            RegstryUtility.CreateOptionRegistryKey();
            RegstryUtility.SetValue("AutoGameStart", 1);
            var body = ShowAppBody();
            // On .NET, StartPatcher's Checked = true raises CheckStateChanged; Mono's Checked does not.
            Call(body, "autoGameStartCheckBox_CheckedChanged", null, EventArgs.Empty);
            Assert.Equal(1, Stored("AutoGameStart"));

            // A new window reads AutoGameStart 1 back as checked with image index 1. Setting
            // CheckState then raises the handler that stores 0 and switches the image.
            var box = Get<CheckBox>(ShowAppBody(), "autoGameStartCheckBox");
            Assert.True(box.Checked);
            Assert.Equal(1, box.ImageIndex);
            box.CheckState = CheckState.Unchecked;
            Assert.Equal(0, Stored("AutoGameStart"));
            Assert.Equal(0, box.ImageIndex);
        }

        [Fact]
        public void DownloadProgress_ShowsTheMinutesPastTheFullHours()
        {
            var body = ShowAppBody();
            // The event args have no public constructor, so they are built by reflection: 0
            // percent, no user state, 59 MiB received out of 3759 MiB.
            var progress = typeof(DownloadProgressChangedEventArgs).GetConstructors(All).Single()
                .Invoke(new object[] { 0, null, 59L << 20, 3759L << 20 });
            foreach (var handler in new[] { "client_DownloadProgressChanged", "Patcher_DownloadProgressChanged" })
            {
                // 59 MB in 59 s is 1 MB/s, so the 3700 MB left take about 1:01:40.
                typeof(DownLoadUtility).GetField("_startDt", All).SetValue(null, DateTime.Now.AddSeconds(-59));
                typeof(DownLoadUtility).GetField("_prevDownMB", All).SetValue(null, 0.0);
                Call(typeof(DownLoadUtility), handler, null, progress);
                // The seconds argument is empty, so the prefix check matches only the hours and
                // minutes, 01 and 01.
                WaitFor(() => Get<Label>(body, "remainTimeLabel").Text.StartsWith(string.Format(Language.DownloadRemainTime, "01", "01", "")));
                // Clearing the label makes the next handler's wait prove that this handler wrote
                // it.
                Get<Label>(body, "remainTimeLabel").Text = "";
            }
        }

        [Fact]
        public void SelfUpdate_SwapsAndRestartsThePatcherWhenItsVersionDiffers()
        {
            CopyGame();
            ServeGameAsPatcher();
            // The game executable is served as _Patcher.exe, and version 9.9.9 differs from this
            // build, so the self-update downloads and starts it.
            Server.Publish(patcherVersion: "9.9.9");
            try
            {
                // The game stand-in, served as _Patcher.exe, is what the restart starts.
                Assert.Equal("", RunPatcher(""));
            }
            finally
            {
                // The self-update replaced Patcher.exe here and on the server, so both are put
                // back.
                RestorePatcher();
            }
        }

        [Fact]
        public void NextStart_RemovesTheSelfUpdateLeftovers()
        {
            // Each name is created so that the check below can show that start-up deletes all
            // three.
            foreach (var file in new[] { "Delete.exe", "_Patcher.exe", "RennoZo.zip" })
                File.WriteAllText(Path.Combine(Dir, file), "left over");

            ShowAppBody();

            Assert.DoesNotContain(new[] { "Delete.exe", "_Patcher.exe", "RennoZo.zip" }, file => File.Exists(Path.Combine(Dir, file)));
        }

        [Fact]
        public void Inspection_ShowsItsMessage()
        {
            Server.Publish(inspection: true);

            ShowAppBody();

            // Error_Inspection is the only dialog; the default answer closes it.
            Assert.Equal(new[] { Language.Error_Inspection }, Dialogs);
        }

        [Fact]
        public void Window_MinimizesUndoesMaximizeAndRepaintsAfterRestore()
        {
            var body = ShowAppBody();

            Call(body, "AppTitle_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
            body.WindowState = FormWindowState.Maximized;
            // Waiting a full second lets any pending resize messages arrive before the state is
            // checked.
            var settled = DateTime.Now.AddSeconds(1);
            WaitFor(() => DateTime.Now > settled);
            Assert.Equal(FormWindowState.Normal, body.WindowState);

            Call(body, "MinimizeButton_Click", null, null);
            WaitFor(() => body.WindowState == FormWindowState.Minimized);
            // When the window is activated after minimizing, it must hide first and then become
            // visible again.
            Call(body, "AppBody_Activated", null, null);
            Assert.False(body.Visible);
            WaitFor(() => body.Visible);
        }

        [Fact]
        public void DotNetCheck_WarnsOnAnOldFrameworkAndGoesOn()
        {
            const string ndp = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";
            // The key as AppBody.CheckDotNetFramework opens it: Mono caches each path's values on its own.
            var key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(ndp + "\\", true);
            try
            {
                // A lower Release value than the one restored below, which the check is expected
                // to treat as too old; building the window must warn and still finish.
                key.SetValue("Release", 378389);

                Assert.NotNull(new AppBody());

                Assert.Equal(new[] { Language.InstallDotNet }, Dialogs);
            }
            finally
            {
                // Restoring the value keeps later tests from seeing the warning.
                key.SetValue("Release", 528040);
            }
        }
    }
}
