/*
 * Builds a settings dialog with owner-drawn combo boxes for resolution, window mode and monitor,
 * and writes each choice to the registry through RegstryUtility as soon as it changes. The
 * constructor lets InitializeComponent create the controls and attach their handlers, then fills
 * each combo box, so a selection set while filling can already fire a change handler. Load
 * replaces the designer text with strings from Properties.Language. Confirm and close only close
 * the form, because no change is held back for a later save. Reinstall asks first and then starts
 * a patcher download, and the four image buttons swap background images on mouse enter, press and
 * leave.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

namespace Patcher
{
    /// <summary>
    /// オプション設定画面
    /// </summary>
    public partial class Option : System.Windows.Forms.Form
    {
        /// <summary>
        /// フルスクリーンセットタイプ
        /// </summary>
        public enum FullScreenType
        {
            /// <summary>
            /// Order matters because a combo box index is cast straight to this enum, so
            /// Option_FullScreen is item 0 and Option_Window is item 1. MAX serves as the item
            /// count and must stay last.
            /// </summary>
            Option_FullScreen,
            Option_Window,
            MAX
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Option()
        {
            // Must run first, because it creates the combo boxes that the three fill methods use
            // and attaches the SelectedIndexChanged handlers that their selections trigger.
            InitializeComponent();
            this.InitializeResolution();
            this.InitializeFullScreen();
            this.InitializeSelectMonitor();
        }

        /// <summary>
        /// 解像度コンボボックスの項目を初期化します
        /// </summary>
        private void InitializeResolution()
        {
            // 解像度コンボボックエリアの初期化
            OptionUtility.InitializeResolution(this.resolutionComboBox);
        }

        /// <summary>
        /// 解像度変更時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SelectedIndexChanged(object sender, EventArgs e)
        {
            // Sets a flag on the shared AppBody instance so code outside this form can tell the
            // resolution was changed; this form never clears it.
            AppBody.Instance.IsOptionValueChangedResolution = true;

            // Stores the selected item's text rather than its index, and the cast assumes every
            // item is a string.
            string resolution = (string)this.resolutionComboBox.SelectedItem;
            RegstryUtility.SetValue("OptionResolution", resolution);
        }

        /// <summary>
        /// ウィンドウ設定用コンボボックスに文字列を設定します
        /// </summary>
        private void InitializeFullScreen()
        {
            // ウィンドウ設定コンボボックスの項目をクリア
            this.fullScreenComboBox.Items.Clear();

            // ウィンドウ設定コンボボックスに文字列を登録
            for (int i = 0; i < (int)FullScreenType.MAX; ++i)
            {
                // Each item's text is looked up by the enum member's name, so the language
                // resources need entries named Option_FullScreen and Option_Window.
                this.fullScreenComboBox.Items.Add(Properties.Language.ResourceManager.GetString(((FullScreenType)i).ToString()));
            }

            // オプションデータを取得
            int FullScreen = (int)RegstryUtility.GetRegistryVale("OptionFullScreen");
            // The registry uses 1 for full screen and 0 for window, the reverse of the enum order,
            // and any other stored value leaves nothing selected. For example, a stored 0 looks up
            // the Option_Window text, which FindString finds at index 1; selecting it fires
            // SelectedIndexChanged_FullScreen, which writes 0 back.
            if (FullScreen == 0)
            {
                string String = FullScreenType.Option_Window.ToString();
                string Message = Properties.Language.ResourceManager.GetString(String);
                // FindString does a case-insensitive prefix search and returns -1 when nothing
                // matches, and that index clears the selection.
                int Result = this.fullScreenComboBox.FindString(Message);
                this.fullScreenComboBox.SelectedIndex = Result;
            }
            else
                if (FullScreen == 1)
            {
                int Result = this.fullScreenComboBox.FindString(Properties.Language.ResourceManager.GetString(FullScreenType.Option_FullScreen.ToString()));
                this.fullScreenComboBox.SelectedIndex = Result;
            }
        }

        /// <summary>
        /// ウィンドウSettingが変更された時呼び出すイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SelectedIndexChanged_FullScreen(object sender, EventArgs e)
        {
            // Maps the index back to the registry flag: index 0 writes 1 and index 1 writes 0.
            // Index -1 matches neither case and writes nothing.
            switch (this.fullScreenComboBox.SelectedIndex)
            {
                // フルスクリーンだったら
                case (int)FullScreenType.Option_FullScreen:
                    RegstryUtility.SetValue("OptionFullScreen", 1);
                    break;

                // ウィンドウだったら
                case (int)FullScreenType.Option_Window:
                    RegstryUtility.SetValue("OptionFullScreen", 0);
                    break;
            }
        }

        /// <summary>
        /// 表示モニターを設定
        /// </summary>
        private void InitializeSelectMonitor()
        {
            // Builds the list from the monitors connected right now, so its length follows the
            // current monitor count.
            Screen[] MonitorArrays = Screen.AllScreens;

            // モニターコンボボックスの項目をクリア
            this.selectMonitorComboBox.Items.Clear();

            // モニターコンボボックスに文字列を登録
            for(int iCount = 0;iCount < MonitorArrays.Length;++iCount)
            {
                // Shows monitor numbers starting at 1: the item at index i displays i + 1 through
                // the Option_SelectMonitor format string.
                string String = string.Format(Properties.Language.Option_SelectMonitor, (iCount + 1).ToString());
                this.selectMonitorComboBox.Items.Add(String);
            }

            // オプションデータを取得
            int SelectMonitor = (int)RegstryUtility.GetRegistryVale("OptionSelectMonitor");
            // The stored value is a 1-based monitor number, formatted the same way so it matches
            // its item's text. For example, a stored 2 with two monitors matches index 1. A number
            // larger than the current monitor count finds no item and leaves nothing selected.
            string Value = string.Format(Properties.Language.Option_SelectMonitor, SelectMonitor.ToString());
            int Result = this.selectMonitorComboBox.FindString(Value);
            this.selectMonitorComboBox.SelectedIndex = Result;
        }

        /// <summary>
        /// 表示モニター設定が変更された時呼ばれる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SelectedIndexChanged_SelectMonitor(object sender, EventArgs e)
        {
            int Index = this.selectMonitorComboBox.SelectedIndex;
            // Converts back to a 1-based number before storing, so index 0 stores 1.
            RegstryUtility.SetValue("OptionSelectMonitor", Index + 1);
        }

        /// <summary>
        /// コンボボックスの項目を描画する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // All three combo boxes share this handler, and each draws with its own font and fore
            // color.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
                return;

            // The background is drawn before the index check so the box still gets painted when
            // the index is -1, which happens when there is no item to draw.
            e.DrawBackground();
            if (e.Index < 0)
                return;

            System.Drawing.StringFormat format = new System.Drawing.StringFormat();
            format.LineAlignment = System.Drawing.StringAlignment.Center;   // 行中央揃え
            format.Alignment = System.Drawing.StringAlignment.Center;       // 列中央揃え
            System.Drawing.Brush brush = new System.Drawing.SolidBrush(comboBox.ForeColor);
            // Item背景塗り潰し
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected || (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
            {
                // Selected rows and the closed box's edit area use the same color as the combo
                // boxes' BackColor, while the other rows in the open list get the lighter fill
                // below.
                using (var fill = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(37, 41, 50))) e.Graphics.FillRectangle(fill, e.Bounds);
            }
            else
            {
                using (var fill = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(65, 71, 87))) e.Graphics.FillRectangle(fill, e.Bounds);
            }
            // Item表示
            e.Graphics.DrawString(comboBox.Items[e.Index].ToString(), comboBox.Font, brush, e.Bounds, format);
            // The brush and format are created anew for each item and released here after drawing.
            brush.Dispose();
            format.Dispose();
        }

        /// <summary>
        /// 確認ボタンを押した時に呼ばれる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void confirmButton_Click(object sender, EventArgs e)
        {
            // Each setting was already written when its selection changed, so confirming only
            // closes the form.
            Close();
        }

        /// <summary>
        /// 閉じるボタンを押したら呼ばれる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 再インストールボタンを押したら呼ばれる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reInstallButton_Click(object sender, EventArgs e)
        {
            // Only a Retry result starts the reinstall. Any other result leaves the options form
            // open.
            DialogResult Result = CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.CancleAndReinstall, Properties.Language.ReinstallDesc);
            if (Result == DialogResult.Retry)
            {
                // ReinstallProc is async void and not awaited, so Close runs as soon as the
                // download reaches its first await that doesn't complete at once, and the download
                // goes on after the form closes.
                this.ReinstallProc();
                Close();
            }
        }

        private async void ReinstallProc()
        {
            //  ダウンロード
            await DownLoadUtility.DownLoadPatcher(true);
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Option_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// 利用規約を押したら呼ばれる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void termsButton_Click(object sender, EventArgs e)
        {
            Process.Start("https://service.example/policy/stipulation");
        }

        /// <summary>
        /// 個人情報処理方針を押したら呼ばれる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoButton_Click(object sender, EventArgs e)
        {
            Process.Start("https://service.example/policy/privacy");
        }

        /// <summary>
        /// 表示文字列を設定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Option_Load(object sender, EventArgs e)
        {
            // Load runs after the constructor, so the combo box items are localized during
            // construction while these labels and buttons get their localized text here.
            this.resolutionLabel.Text = Properties.Language.Option_ResolutionName;
            this.copyrightLabel.Text = Properties.Language.Option_Copyright;
            this.fullScreenLabel.Text = Properties.Language.Option_WindowName;
            this.selectMonitorLabel.Text = Properties.Language.Option_SelectMonitorName;
            this.termsButton.Text = Properties.Language.Option_TermsName;
            this.InfoButton.Text = Properties.Language.Option_PrivateInfoName;
            this.confirmButton.Text = Properties.Language.ConfirmButton;
            this.reInstallButton.Text = Properties.Language.ReinstallButton;
            this.optionTitleName.Text = Properties.Language.Option_TitleName;

        }

        /// <summary>
        /// マウス押した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void termsButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The terms and Info buttons share one set of info images: press on mouse down, over
            // on enter, and the normal on image on leave.
            this.termsButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_info_press;
        }

        /// <summary>
        /// マウス乗ってる時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void termsButton_MouseEnter(object sender, EventArgs e)
        {
            this.termsButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_info_over;
        }

        /// <summary>
        /// マウス離れた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void termsButton_MouseLeave(object sender, EventArgs e)
        {
            this.termsButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_info_on;
        }

        /// <summary>
        /// マウス押した時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.InfoButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_info_press;
        }

        /// <summary>
        /// マウス乗ってる時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoButton_MouseEnter(object sender, EventArgs e)
        {
            this.InfoButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_info_over;
        }

        /// <summary>
        /// マウス離れた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoButton_MouseLeave(object sender, EventArgs e)
        {
            this.InfoButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_info_on;
        }

        /// <summary>
        /// Shows the reinstall press image; together with the enter and leave handlers below, this
        /// cycles the button through its press, over and on images.
        /// </summary>
        private void reInstallButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.reInstallButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_reinstall_press;
        }

        /// <summary>
        /// マウス乗ってる時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reInstallButton_MouseEnter(object sender, EventArgs e)
        {
            this.reInstallButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_reinstall_over;
        }

        /// <summary>
        /// マウス離れた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reInstallButton_MouseLeave(object sender, EventArgs e)
        {
            this.reInstallButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_reinstall_on;
        }

        /// <summary>
        /// Shows the confirm press image, with the enter and leave handlers below switching to the
        /// over and on images.
        /// </summary>
        private void confirmButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.confirmButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_ok_press;
        }

        /// <summary>
        /// マウス乗ってる時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void confirmButton_MouseEnter(object sender, EventArgs e)
        {
            this.confirmButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_ok_over;
        }

        /// <summary>
        /// マウス離れた時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void confirmButton_MouseLeave(object sender, EventArgs e)
        {
            this.confirmButton.BackgroundImage = Properties.Resources.rennozo_patcher_btn_ok_on;
        }
    }
}
