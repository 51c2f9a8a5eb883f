/*
 * Main patcher window. On load it prepares the option registry key and language data, resets every
 * label, disables the start button, then asynchronously fetches info data, restores the auto-start
 * checkbox from the registry and handles leftover files and a Reinstall argument. The start button
 * branches on Patcher.CurrentUpdateState: App starts a file download whose callback resets the
 * labels, and None launches the game. The public Update methods post each change to the UI thread
 * with BeginInvoke, so any thread can drive the bar, labels and button. On closing, if a restart
 * is flagged, _Patcher.exe is renamed to Patcher.exe and started.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Patcher
{
    public partial class AppBody : Form
    {
        /// <summary>
        /// Set in the constructor right after InitializeComponent. Instance is null until the first
        /// AppBody is built, and a later AppBody replaces it.
        /// </summary>
        private static AppBody _instance;

        /// <summary>
        /// Used with ReleaseCapture by AppTitle_MouseDown so the borderless window can be dragged
        /// by its title panel.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(nint hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        /// <summary>
        /// Message and hit-test codes that make Windows treat a press on the title panel as a press
        /// on a caption bar, which starts a native window move.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        public static AppBody Instance => _instance;

        private bool _isOptionValueChangedResolution = false;

        public bool IsOptionValueChangedResolution
        {
            get => _isOptionValueChangedResolution;
            set => _isOptionValueChangedResolution = value;
        }

        //폼을 실행했을 때 중앙에 위치하도록 한다.
        public Point CurPoint
        {
            // Centre of the form's current bounds. For example, bounds at (100, 50) with size
            // 1280x720 give (740, 410).
            get
            {
                return
                    new Point(Bounds.X + Bounds.Size.Width / 2,
                        Bounds.Y + Bounds.Size.Height / 2); //폼의 중간좌표값을 구해온다.
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // ORs extended style bit 0x02000000 into the base parameters. Windows Forms reads
                // these when it creates the window handle, so the bit is present from creation.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        public AppBody()
        {
            // Runs before InitializeComponent, so any warning box appears before the form is
            // built. It only shows a message and does not stop construction.
            CheckDotNetFramework();
            
            InitializeComponent();
            _instance = this;

            // 폼의 모든 컨트롤들을 더블버퍼링과 같은 이미지를 처리할 대안으로 사용하도록 하자.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // Applies the style flags just set so they take effect on the already created control.
            this.UpdateStyles();
            
            // The offsets of 640 and 360 centre a 1280x720 area on the primary screen; on a
            // 1920x1080 screen this gives (320, 180). The form's real size and other monitors are
            // not used.
            Location = new Point(Screen.PrimaryScreen.Bounds.Size.Width / 2 - 640,
                Screen.PrimaryScreen.Bounds.Size.Height / 2 - 360);
        }

        private void CheckDotNetFramework()
        {
            // Reads from the 32-bit registry view of the local machine. OpenSubKey returns null
            // when the key is absent, and that case goes to the else branch.
            using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if (ndpKey != null && ndpKey.GetValue("Release") != null)
                {
                    // The Release value is cast to int and compared with the threshold. Below it,
                    // the localized install message is shown.
                    if (!CheckFor45PlusVersion((int)ndpKey.GetValue("Release")))
                    {
                        MessageBox.Show(Properties.Language.InstallDotNet);
                        return;
                    }
                }
                else
                {
                    // This branch runs when the key or its Release value is missing. It shows a
                    // fixed English message rather than the localized one.
                    MessageBox.Show(".NET Framework Version 4.5 or later is not detected.");
                }
            }
        }

        // Checking the version using >= enables forward compatibility.
        private bool CheckFor45PlusVersion(int releaseKey)
        {
            // For example, 528040 or higher returns true and 528039 returns false.
            if (releaseKey >= 528040)
                return true;
            return false;
        }

        private void AppBody_Load(object sender, EventArgs e)
        {
            // Registry key setup and language loading run first. Then InitializeUI fills the texts
            // from Properties.Language, and StartPatcher reads AutoGameStart.
            RegstryUtility.CreateOptionRegistryKey();
            ProgramUtilty.SetLanguageData();
            InitializeUI();
            // StartPatcher is async void, so Load returns at its first await and the rest runs
            // later on the UI thread.
            StartPatcher();
        }

        private async Task FormInvalidateShow()
        {
            // Hides the form, waits 10 ms, repaints it with all child controls, then shows it
            // again. AppBody_Activated calls this while the window is still minimized.
            Hide();
            await Task.Delay(10);
            Invalidate(true);
            Show();
        }

        private void InitializeUI()
        {
            // 파일 전송 이름
            progressFileNameLabel.Visible = false;
            // 오른쪽 밑에 나오는 다운로드 받고 있는 이름.
            downloadNameLabel.Visible = false;
            // Reset values are 0 for both sizes, 0 for speed and 00:00:00 for remaining time, each
            // placed into the localized format strings.
            fileSizeLabel.Text = string.Format(Properties.Language.DownloadFileSize, 0, 0);
            downloadSpeedLabel.Text = string.Format(Properties.Language.DownloadSpeed, 0);
            remainTimeLabel.Text = string.Format(Properties.Language.DownloadRemainTime, "00", "00", "00");
            downloadPercentageLabel.Text = $@"0%";
            // The button stays disabled with the off image until UpdateGameButtonUpdate enables
            // it.
            startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_off;
            startButton.Enabled = false;
            autoGameStartCheckBox.Text = Properties.Language.AutoGameStart;
            downloadNameLabel.Text = Properties.Language.DownloadName;
            // Starts the bar empty; UpdateProgressbar later sets its width from a percentage.
            progressBarFore.Width = 0;
            titleNameLabel.Text = Properties.Language.TitleText;
            titleVersionLabel.Text = string.Format(Properties.Language.TitleVersionText, Application.ProductVersion);
            startButton.Text = Properties.Language.App_Install;
        }

        private async void StartPatcher()
        {
            // Awaited first, so the info data download finishes before the checkbox is restored
            // and before CheckReinstall runs.
            await DownLoadUtility.DownLoadInfoData();
            // Any nonzero registry value counts as checked. Setting Checked raises
            // CheckStateChanged whenever the state changes, and that handler writes the same value
            // back to the registry.
            bool isAutoGameStart = (int)RegstryUtility.GetRegistryVale("AutoGameStart") != 0;
            autoGameStartCheckBox.Checked = isAutoGameStart;
            autoGameStartCheckBox.ImageIndex = isAutoGameStart ? 1 : 0;
            CheckReinstall();
        }

        private void CheckReinstall()
        {
            // Each leftover file in the startup folder is deleted, if present, on every start.
            var Zippath = Application.StartupPath + "/RennoZo.zip";
            if (File.Exists(Zippath))
            {
                File.Delete(Zippath);
            }
            
            var Deletepath = Application.StartupPath + "/Delete.exe";
            if (File.Exists(Deletepath))
            {
                File.Delete(Deletepath);
            }
            
            var Patcherpath = Application.StartupPath + "/_Patcher.exe";
            if (File.Exists(Patcherpath))
            {
                File.Delete(Patcherpath);
            }

            // Scans every argument, including the executable path at index 0, for the exact
            // case-sensitive word Reinstall. AppBody_FormClosing passes this word when it restarts
            // with IsReinstall set.
            var commands = Environment.GetCommandLineArgs();
            bool isReinstall = false;
            for (int i = 0; i < commands.Length; i++)
            {
                if (commands[i] == "Reinstall")
                    isReinstall = true;
            }

            if (isReinstall)
            {
                // Forcing the App state makes the direct call below take the download branch. The
                // null sender and args are never read.
                Patcher.CurrentUpdateState = Patcher.UpdateType.App;
                //app 또는 game의 경우 인스톨 버튼과 동일하므로
                startButton_Click(null, null);
            }
        }
        
        private void startButton_Click(object sender, EventArgs e)
        {
            //시작 버튼을 눌렀을 때 생성된 엑스박스 해제
            ActiveControl = null;
            // States other than App and None fall through the switch and do nothing.
            switch (Patcher.CurrentUpdateState)
            {
                case Patcher.UpdateType.App:
                    //다운로드 중일 때 강제로 꺼줬다가 업데이트 할 때 창화 되면 안되니까 살려 놓는다.
                    downloadNameLabel.Visible = true;
                    // Disables the button for the duration of the download. BeginInvoke queues the
                    // change instead of running it inline.
                    startButton.BeginInvoke(() =>
                    {
                        startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_off;
                        startButton.Enabled = false;
                        startButton.Text = Properties.Language.App_Install;
                    });
                    //패치 파일 다운로드
                    DownLoadUtility.DownLoadFile(autoGameStartCheckBox,() =>
                    {
                        downloadNameLabel.BeginInvoke(() =>
                        {
                            downloadNameLabel.Visible = false;
                        });
                        fileSizeLabel.BeginInvoke(() =>
                        {
                            fileSizeLabel.Text = string.Format(Properties.Language.DownloadFileSize, 0, 0);
                        });
                        downloadSpeedLabel.BeginInvoke(() =>
                        {
                            downloadSpeedLabel.Text = string.Format(Properties.Language.DownloadSpeed, 0);
                        });
                        remainTimeLabel.BeginInvoke(() =>
                        {
                            remainTimeLabel.Text = string.Format(Properties.Language.DownloadRemainTime, "00", "00", "00");
                        });
                    });
                    break;
                case Patcher.UpdateType.None:
                    //처음 실행 시 && 업데이트 완료 시
                    //게임 실행
                    ProgramUtilty.PlayGame();
                    break;
            }
        }

        /// <summary>
        /// 메인에서 다운로드 퍼센트를 레이블에 표시
        /// </summary>
        /// <param name="percent">진행 퍼센트</param>
        public void UpdateProgressbar(int percent)
        {
            //프로그래스 바 업데이트
            progressBarFore.BeginInvoke(() =>
            {
                // Uses 8.9 pixels per percent: 50 gives 445 and 100 gives 890. The value is not
                // clamped, so the width follows percent as given.
                progressBarFore.Width = (int)(8.9f * percent);
            });
            downloadPercentageLabel.BeginInvoke(() =>
            {
                downloadPercentageLabel.Text = $@"{percent}%";
            });
        }
        
        /// <summary>
        /// With true, the button shows the update label. With false, it shows the game-start label
        /// and fills the bar to 100 percent. Either way the button becomes enabled with the on
        /// image.
        /// </summary>
        public void UpdateGameButtonUpdate(bool isUpdate)
        {
            if (isUpdate)
            {
                startButton.BeginInvoke(() =>
                {
                    startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_on;
                    startButton.Enabled = true;
                    startButton.Text = Properties.Language.App_Update;
                });
            }
            else
            {
                startButton.BeginInvoke(() =>
                {
                    startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_on;
                    startButton.Enabled = true;
                    startButton.Text = Properties.Language.GameStart;
                    // This runs inside the posted delegate on the UI thread, and UpdateProgressbar
                    // posts its own further updates from there.
                    UpdateProgressbar(100);
                });
            }
        }
        /// <summary>
        /// 파일 전송 중인 파일 이름을 업데이트
        /// </summary>
        /// <param name="active">활성 여부</param>
        /// <param name="value">갱신 파일 이름</param>
        public void UpdateProgressFileNameLabel(bool active, string value)
        {
            //프로그래스 바 업데이트
            progressFileNameLabel.BeginInvoke(() =>
            {
                progressFileNameLabel.Visible = active;
                progressFileNameLabel.Text = value;
            });
        }

        /// <summary>
        /// 메인에서 다운로드한 파일의 크기를 레이블에 표시
        /// </summary>
        /// <param name="downMB">다운 받은 파일 크기</param>
        /// <param name="totalMB">전체 파일 크기</param>
        public void UpdateDownloadFileSizeLabel(double downMB, double totalMB)
        {
            //프로그래스 바 업데이트
            fileSizeLabel.BeginInvoke(() =>
            {
                // Formats with one decimal place, so 12.345 and 250 become 12.3 and 250.0 before
                // going into the localized text.
                string tempDownMB = $@"{downMB:0.0}";
                string tempTotalMB = $@"{totalMB:0.0}";
                fileSizeLabel.Text = string.Format(Properties.Language.DownloadFileSize, tempDownMB, tempTotalMB);
            });
        }

        /// <summary>
        /// 메인에서 다운로드 퍼센트를 레이블에 표시
        /// </summary>
        /// <param name="speed">다운로드 속도</param>
        public void UpdateDownloadSpeedLabel(double speed)
        {
            //프로그래스 바 업데이트
            downloadSpeedLabel.BeginInvoke(() =>
            {
                // Speed is formatted to one decimal place before it is placed in the localized
                // text.
                downloadSpeedLabel.Text = string.Format(Properties.Language.DownloadSpeed, $@"{speed:0.0}");
            });
        }

        /// <summary>
        /// 메인에서 다운로드 남은 시간을 레이블에 표시
        /// </summary>
        /// <param name="hour">시간</param>
        /// <param name="min">분</param>
        /// <param name="sec">초</param>
        public void UpdateDownloadRemainTime(int hour, int min, int sec)
        {
            //프로그래스 바 업데이트
            remainTimeLabel.BeginInvoke(() =>
            {
                // Pads to two digits, so 1 becomes 01. Values of 100 or more keep all their
                // digits.
                string tempHour = $@"{hour:00}";
                string tempMin = $@"{min:00}";
                string tempSec = $@"{sec:00}";
                remainTimeLabel.Text = string.Format(Properties.Language.DownloadRemainTime, tempHour, tempMin, tempSec);
            });
        }
        
        public void UpdateStateName(string text)
        {
            downloadNameLabel.BeginInvoke(() =>
            {
                downloadNameLabel.Text = text;
            });
        }

        public void DownloadPatcher()
        {
            startButton.BeginInvoke(() =>
            {
                // Gives the button the same disabled look that the App branch of startButton_Click
                // sets.
                startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_off;
                startButton.Enabled = false;
                startButton.Text = Properties.Language.App_Install;
            });
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // Ends the message loop, and FormClosing still runs, so a pending restart is carried
            // out.
            Application.Exit();
        }

        private void MinimizeButton_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        private void OptionButton_Click(object sender, EventArgs e)
        {
            // Shows the dialog modally, centred on this form; the call returns only after the
            // dialog closes.
            var options = new Option { StartPosition = FormStartPosition.CenterParent };
            options.ShowDialog(this);
        }
        
        private void AppTitle_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Releases the mouse capture taken by the press, then sends a caption button-down.
                // The system then runs its own move loop until the mouse button is released.
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }

        private void autoGameStartCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The box's state is stored (1 checked, 0 not). The value is also the image index (0
            // off, 1 on).
            int value = autoGameStartCheckBox.Checked ? 1 : 0;
            RegstryUtility.SetValue("AutoGameStart", value);
            autoGameStartCheckBox.ImageIndex = value;
        }

        private void homePageButton_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.game-homepage.example/");
        }

        private void startButton_MouseDown(object sender, MouseEventArgs e)
        {
            // These three handlers swap between the press, hover and on images as the mouse
            // interacts with the button.
            startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_press;
        }

        private void startButton_MouseLeave(object sender, EventArgs e)
        {
            startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_on;
        }

        private void startButton_MouseEnter(object sender, EventArgs e)
        {
            startButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_over;
        }

        private void AppBody_FormClosing(object sender, FormClosingEventArgs e)
        {
            //강제 종료가 필요할 경우
            // Runs on FormClosing: Mono's Application.Exit raises FormClosing but not FormClosed.
            if (DownLoadUtility.IsRestart)
            {
                // The rename puts the new _Patcher.exe under the main name before launch. It then
                // starts with the Reinstall argument when IsReinstall is set, and with an empty
                // argument otherwise.
                var dir = Application.StartupPath;
                var patcherPath = dir + "/Patcher.exe"; //패치 파일 경로

                File.Move(dir + "/_Patcher.exe", patcherPath);
                Process.Start(patcherPath,DownLoadUtility.IsReinstall ? "Reinstall" : "");
            }
        }

        private void AppBody_Resize(object sender, EventArgs e)
        {
            //화면 전체 크기가 화면의 최대 크기를 넘어가지 못하게 한다.
            if (WindowState == FormWindowState.Maximized)
            {
                // Any maximize is undone at once, so the window stays in the normal state.
                WindowState = FormWindowState.Normal;
            }
        }
        
        private void AppBody_Activated(object sender, EventArgs e)
        {
            if (WindowState == FormWindowState.Minimized)
            {
                // The returned task is discarded, so the hide-and-show redraw does not block the
                // Activated handler.
                _ = FormInvalidateShow();
            }
        }
    }
}
