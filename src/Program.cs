/*
 * Entry point. If the process is not elevated, it starts a copy of itself with the runas verb and
 * returns. Otherwise it takes a single-instance lock tied to the executable's folder, installs a
 * resolver that loads missing assemblies from embedded resources, and runs Splash and then AppBody
 * as two message loops in turn. The using block holds the lock across both forms and releases it
 * when they finish.
 */
using System;
using Microsoft.Win32;
using Patcher.Bootstrap;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Security.Principal;
using System.Windows.Forms;

namespace Patcher
{
    internal static class Program
    {
        /// <summary>
        /// 해당 애플리케이션의 기본 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //관리자 권한 획득
            if (IsAdministrator() == false)
            {
                // Any failure to start the elevated copy, such as a declined elevation prompt, is
                // shown in a message box. In every case this process then returns.
                try
                {
                    ProcessStartInfo psInfo = new ProcessStartInfo();
                    psInfo.UseShellExecute = true;
                    psInfo.FileName = Application.ExecutablePath; // 응용 프로그램의 경로를 지정
                    psInfo.WorkingDirectory = Environment.CurrentDirectory;
                    psInfo.Verb = "runas"; // 실행 파일 동작
                    Process.Start(psInfo);
                }
                catch (Exception error)
                {
                    MessageBox.Show(error.Message);
                }

                return;
            }

            //중복실행 방지
            string path = Path.GetDirectoryName(Application.ExecutablePath);
            SingleInstanceLock instance;
            try
            {
                string error;
                // The lock is keyed on the executable's directory, so copies in other folders are
                // not blocked. The returned error text is not shown.
                if (SingleInstanceLock.TryAcquire(path, out instance, out error) == false)
                {
                    MessageBox.Show(Properties.Language.Duplicateexecution, "Error", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }

            // instance is always assigned here, because every failing path above returns.
            using (instance)
                try
                {
                    // Registered before any form is created, so assemblies that Splash or AppBody
                    // need first can be resolved.
                    AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;

                    Application.SetCompatibleTextRenderingDefault(false);
                    // The second Run starts only after Splash's message loop has ended.
                    Application.Run(new Splash());
                    //Splash로부터 전환된 메인 폼
                    Application.Run(new AppBody { Text = Application.ProductName });
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
        }

        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            string name = args.Name.Substring(0, args.Name.IndexOf(',')) + ".dll";
            IEnumerable<string> list = thisAssembly.GetManifestResourceNames().Where(s => s.EndsWith(name));
            if (list.Count() > 0)
            {
                string resourceName = list.First();
                using (Stream stream = thisAssembly.GetManifestResourceStream(resourceName))
                {
                    if (stream != null)
                    {
                        // Reads the whole resource into a single buffer sized to the stream
                        // length, then loads the assembly from those bytes.
                        byte[] block = new byte[(int)stream.Length];
                        stream.Read(block, 0, block.Length);
                        Console.WriteLine("Dll file load : " + resourceName);
                        return Assembly.Load(block);
                    }
                }
            }

            return null;
        }

        public static bool IsAdministrator()
        {
            var identity = WindowsIdentity.GetCurrent();
            return identity != null && new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
