using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Patcher.Tests
{
    /// <summary>The patch server stand-in (stubs/server.sh) on 127.0.0.1:8481, as Patcher.Tests.dll.config names it.</summary>
    public sealed class PatchServer : IDisposable
    {
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Application.StartupPath, "../../../../.."));
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "patch-server-" + Guid.NewGuid().ToString("N"));
        public string Patcher => Path.Combine(Folder, "Taiwan/PATCHER");
        private readonly Process _server;

        public PatchServer()
        {
            _server = Process.Start(new ProcessStartInfo("bash", $"\"{Repo}/stubs/server.sh\" \"{Folder}\" 8481") { UseShellExecute = false });
            var until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                try { new WebClient().DownloadString("http://127.0.0.1:8481/Taiwan/PATCHER/PatcherInfo.ini"); return; }
                catch (WebException) when (DateTime.Now < until && !_server.HasExited) { Thread.Sleep(200); }
            }
        }

        /// <summary>Patcher's own version: Application.ProductVersion read from Patcher's code.</summary>
        public static readonly string PatcherVersion = FileVersionInfo.GetVersionInfo(typeof(AppBody).Assembly.Location).ProductVersion;

        public void Publish(string appVersion = "1.0.0", string patcherVersion = null, bool inspection = false)
        {
            File.WriteAllText(Path.Combine(Patcher, "PatcherInfo.ini"),
                $"{{\"PatcherVersion\":\"{patcherVersion ?? PatcherVersion}\",\"AppVersion\":\"{appVersion}\",\"IsInspection\":{inspection.ToString().ToLowerInvariant()}}}");
        }

        public void Dispose()
        {
            _server.Kill();
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition("Patcher")]
    public class PatcherCollection : ICollectionFixture<PatchServer> { }

    /// <summary>
    /// Each test starts with no ZENVOMEX registry key (a first run), a server that announces AppVersion 1.0.0
    /// and this build's patcher version, and no game files in the output folder.
    /// </summary>
    [Collection("Patcher")]
    public abstract class PatcherTest : IDisposable
    {
        protected const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        protected static readonly string Dir = Application.StartupPath;
        protected readonly PatchServer Server;
        /// <summary>The texts of the dialogs that the test answered.</summary>
        protected readonly List<string> Dialogs = new List<string>();
        private readonly System.Windows.Forms.Timer _answerer = new System.Windows.Forms.Timer { Interval = 50 };
        private Func<string, string> _answer = text => null;

        protected PatcherTest(PatchServer server)
        {
            Server = server;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\ZENVOMEX", false);
            server.Publish();
            DownLoadUtility.IsRestart = DownLoadUtility.IsReinstall = false;
            foreach (var file in new[] { "LuvPlaceTW.exe", "LuvPlaceTW.log", "LuvPlace.zip", "_Patcher.exe", "Delete.exe", "RennoZo.zip" })
                File.Delete(Path.Combine(Dir, file));
            if (Directory.Exists(Path.Combine(Dir, "Data")))
                Directory.Delete(Path.Combine(Dir, "Data"), true);
            // A quit message that an earlier test's Application.Exit left would end the next dialog at once.
            Application.DoEvents();
            _answerer.Tick += (s, e) => AnswerDialogs();
            _answerer.Start();
        }

        /// <summary>Answers each open message box with the button that answer(text) names (null: closes it).</summary>
        protected void AnswerWith(Func<string, string> answer) => _answer = answer;

        private readonly DateTime _deadline = DateTime.Now.AddSeconds(60);

        private void AnswerDialogs()
        {
            // A message loop that the test cannot end otherwise (Program.Main) ends at the deadline.
            if (DateTime.Now > _deadline)
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                    form.Close();

            foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f is CustomMessageBox || f.GetType().Name == "MessageBoxForm").ToList())
            {
                var text = dialog.GetType().GetField("msgbox_text", All)?.GetValue(dialog) as string ?? dialog.Controls.OfType<Label>().First().Text;
                Dialogs.Add(text);
                var button = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text == _answer(text));
                if (button != null) button.PerformClick(); else dialog.Close();
            }
        }

        /// <summary>Runs the message loop until condition holds, for 30 seconds at most; once an
        /// Application.Exit has closed every form, it only waits.</summary>
        protected static void WaitFor(Func<bool> condition)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                Assert.True(DateTime.Now < until, "timed out");
                if (Application.OpenForms.Count > 0)
                    Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static T Get<T>(object target, string name) =>
            (T)((target as Type ?? target.GetType()).GetField(name, All) ?? throw new MissingFieldException(name)).GetValue(target is Type ? null : target);

        protected static object Call(object target, string name, params object[] args) =>
            (target as Type ?? target.GetType()).GetMethod(name, All).Invoke(target is Type ? null : target, args);

        protected static object Stored(string name) => Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZENVOMEX\LuvPlaceTW")?.GetValue(name);

        /// <summary>Shows a main window and waits until PatcherInfo.ini is in and the start button is enabled.</summary>
        protected static AppBody ShowAppBody()
        {
            var body = new AppBody();
            body.Show();
            WaitFor(() => StartButton(body).Enabled);
            return body;
        }

        /// <summary>Serves the game stand-in as _Patcher.exe, so that the patcher's restart runs it and its log shows the arguments.</summary>
        protected void ServeGameAsPatcher() => File.Copy(Path.Combine(Dir, "LuvPlaceTW.exe"), Path.Combine(Server.Patcher, "_Patcher.exe"), true);

        /// <summary>Puts Patcher.exe back, here and on the server, after a patcher download replaced it.</summary>
        protected void RestorePatcher()
        {
            var built = Path.Combine(PatchServer.Repo, "src/bin/Debug/net48/Patcher.exe");
            File.Copy(built, Path.Combine(Dir, "Patcher.exe"), true);
            File.Copy(built, Path.Combine(Server.Patcher, "_Patcher.exe"), true);
        }

        /// <summary>
        /// Starts Patcher.exe with mono in a folder of its own, pointed at the test server, for the jobs
        /// that end in Application.Exit on a worker thread, and waits for the game stand-in's log there.
        /// </summary>
        protected static string RunPatcher(string arguments)
        {
            var folder = Path.Combine(Path.GetTempPath(), "patcher-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var file in new[] { "Patcher.exe", "Patcher.exe.config", "System.Management.dll", "libuser32.so", "libUser32.so", "libgdi32.so" })
                File.Copy(Path.Combine(Dir, file), Path.Combine(folder, file));
            var config = Path.Combine(folder, "Patcher.exe.config");
            File.WriteAllText(config, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(config), "(PatchServerUrl\" value=\")[^\"]*", "$1http://127.0.0.1:8481/Taiwan/PATCHER/"));
            Registry.CurrentUser.OpenSubKey(@"SOFTWARE\ZENVOMEX\LuvPlaceTW")?.Flush();
            var patcher = Process.Start(new ProcessStartInfo("mono", "Patcher.exe " + arguments) { WorkingDirectory = folder, UseShellExecute = false });
            try
            {
                return GameLog(folder);
            }
            finally
            {
                // The patcher may exit between the check and the kill.
                try { if (!patcher.HasExited) patcher.Kill(); } catch (InvalidOperationException) { }
                Directory.Delete(folder, true);
            }
        }

        protected static Button StartButton(AppBody body) => Get<Button>(body, "startButton");

        protected static void CopyGame() =>
            File.Copy(Path.Combine(PatchServer.Repo, "stubs/LuvPlaceTW/bin/Debug/net48/LuvPlaceTW.exe"), Path.Combine(Dir, "LuvPlaceTW.exe"), true);

        /// <summary>Waits for the game stand-in's log in folder (default: the tests' own) and reads it.</summary>
        protected static string GameLog(string folder = null)
        {
            var log = Path.Combine(folder ?? Dir, "LuvPlaceTW.log");
            WaitFor(() => File.Exists(log) && new FileInfo(log).Length > 0);
            return File.ReadAllText(log).Trim();
        }

        public virtual void Dispose()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            _answerer.Dispose();
            Application.DoEvents();
        }
    }
}
