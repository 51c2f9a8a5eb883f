namespace Patcher
{
    partial class AppBody
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppBody));
            this.progressFileNameLabel = new System.Windows.Forms.Label();
            this.process1 = new System.Diagnostics.Process();
            this.startButton = new System.Windows.Forms.Button();
            this.titleNameLabel = new System.Windows.Forms.Label();
            this.AppTitle = new System.Windows.Forms.Panel();
            this.homePageButton = new System.Windows.Forms.Button();
            this.optionButton = new System.Windows.Forms.Button();
            this.minimizeButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.titleVersionLabel = new System.Windows.Forms.Label();
            this.downloadNameLabel = new System.Windows.Forms.Label();
            this.fileSizeLabel = new System.Windows.Forms.Label();
            this.downloadSpeedLabel = new System.Windows.Forms.Label();
            this.remainTimeLabel = new System.Windows.Forms.Label();
            this.downloadPercentageLabel = new System.Windows.Forms.Label();
            this.autoGameStartCheckBox = new System.Windows.Forms.CheckBox();
            this.autoCheckimageList = new System.Windows.Forms.ImageList(this.components);
            this.progressBarBack = new System.Windows.Forms.Panel();
            this.progressBarFore = new System.Windows.Forms.Panel();
            this.AppTitle.SuspendLayout();
            this.progressBarBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressFileNameLabel
            // 
            this.progressFileNameLabel.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.progressFileNameLabel, "progressFileNameLabel");
            this.progressFileNameLabel.ForeColor = System.Drawing.Color.FromArgb(134, 142, 173);
            this.progressFileNameLabel.Name = "progressFileNameLabel";
            // 
            // process1
            // 
            this.process1.StartInfo.Domain = "";
            this.process1.StartInfo.LoadUserProfile = false;
            this.process1.StartInfo.Password = null;
            this.process1.StartInfo.StandardErrorEncoding = null;
            this.process1.StartInfo.StandardOutputEncoding = null;
            this.process1.StartInfo.UserName = "";
            this.process1.SynchronizingObject = this;
            // 
            // startButton
            // 
            this.startButton.BackColor = System.Drawing.Color.Transparent;
            this.startButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_on;
            resources.ApplyResources(this.startButton, "startButton");
            this.startButton.FlatAppearance.BorderSize = 0;
            this.startButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.startButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.startButton.ForeColor = System.Drawing.Color.Transparent;
            this.startButton.Name = "startButton";
            this.startButton.TabStop = false;
            this.startButton.UseVisualStyleBackColor = false;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            this.startButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.startButton_MouseDown);
            this.startButton.MouseEnter += new System.EventHandler(this.startButton_MouseEnter);
            this.startButton.MouseLeave += new System.EventHandler(this.startButton_MouseLeave);
            // 
            // titleNameLabel
            // 
            resources.ApplyResources(this.titleNameLabel, "titleNameLabel");
            this.titleNameLabel.ForeColor = System.Drawing.Color.FromArgb(180, 190, 232);
            this.titleNameLabel.Name = "titleNameLabel";
            // 
            // AppTitle
            // 
            this.AppTitle.BackColor = System.Drawing.Color.Transparent;
            this.AppTitle.Controls.Add(this.homePageButton);
            this.AppTitle.Controls.Add(this.optionButton);
            this.AppTitle.Controls.Add(this.minimizeButton);
            this.AppTitle.Controls.Add(this.closeButton);
            this.AppTitle.Controls.Add(this.titleVersionLabel);
            this.AppTitle.Controls.Add(this.titleNameLabel);
            resources.ApplyResources(this.AppTitle, "AppTitle");
            this.AppTitle.Name = "AppTitle";
            this.AppTitle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AppTitle_MouseDown);
            // 
            // homePageButton
            // 
            this.homePageButton.BackColor = System.Drawing.Color.Transparent;
            this.homePageButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_home;
            resources.ApplyResources(this.homePageButton, "homePageButton");
            this.homePageButton.FlatAppearance.BorderSize = 0;
            this.homePageButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(80, 81, 97);
            this.homePageButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(67, 67, 67);
            this.homePageButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.homePageButton.Name = "homePageButton";
            this.homePageButton.TabStop = false;
            this.homePageButton.UseVisualStyleBackColor = false;
            this.homePageButton.Click += new System.EventHandler(this.homePageButton_Click);
            // 
            // optionButton
            // 
            this.optionButton.BackColor = System.Drawing.Color.Transparent;
            this.optionButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_set;
            resources.ApplyResources(this.optionButton, "optionButton");
            this.optionButton.FlatAppearance.BorderSize = 0;
            this.optionButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(80, 81, 97);
            this.optionButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(67, 67, 67);
            this.optionButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optionButton.Name = "optionButton";
            this.optionButton.TabStop = false;
            this.optionButton.UseVisualStyleBackColor = false;
            this.optionButton.Click += new System.EventHandler(this.OptionButton_Click);
            // 
            // minimizeButton
            // 
            this.minimizeButton.BackColor = System.Drawing.Color.Transparent;
            this.minimizeButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_mini;
            resources.ApplyResources(this.minimizeButton, "minimizeButton");
            this.minimizeButton.FlatAppearance.BorderSize = 0;
            this.minimizeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(80, 81, 97);
            this.minimizeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(67, 67, 67);
            this.minimizeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.minimizeButton.Name = "minimizeButton";
            this.minimizeButton.TabStop = false;
            this.minimizeButton.UseVisualStyleBackColor = false;
            this.minimizeButton.Click += new System.EventHandler(this.MinimizeButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_close;
            resources.ApplyResources(this.closeButton, "closeButton");
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(255, 117, 117);
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(218, 55, 55);
            this.closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.closeButton.Name = "closeButton";
            this.closeButton.TabStop = false;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // titleVersionLabel
            // 
            resources.ApplyResources(this.titleVersionLabel, "titleVersionLabel");
            this.titleVersionLabel.ForeColor = System.Drawing.Color.FromArgb(120, 125, 145);
            this.titleVersionLabel.Name = "titleVersionLabel";
            // 
            // downloadNameLabel
            // 
            resources.ApplyResources(this.downloadNameLabel, "downloadNameLabel");
            this.downloadNameLabel.BackColor = System.Drawing.Color.Transparent;
            this.downloadNameLabel.ForeColor = System.Drawing.Color.FromArgb(219, 236, 255);
            this.downloadNameLabel.Name = "downloadNameLabel";
            // 
            // fileSizeLabel
            // 
            resources.ApplyResources(this.fileSizeLabel, "fileSizeLabel");
            this.fileSizeLabel.BackColor = System.Drawing.Color.Transparent;
            this.fileSizeLabel.ForeColor = System.Drawing.Color.FromArgb(219, 236, 255);
            this.fileSizeLabel.Name = "fileSizeLabel";
            // 
            // downloadSpeedLabel
            // 
            resources.ApplyResources(this.downloadSpeedLabel, "downloadSpeedLabel");
            this.downloadSpeedLabel.BackColor = System.Drawing.Color.Transparent;
            this.downloadSpeedLabel.ForeColor = System.Drawing.Color.FromArgb(219, 236, 255);
            this.downloadSpeedLabel.Name = "downloadSpeedLabel";
            // 
            // remainTimeLabel
            // 
            resources.ApplyResources(this.remainTimeLabel, "remainTimeLabel");
            this.remainTimeLabel.BackColor = System.Drawing.Color.Transparent;
            this.remainTimeLabel.ForeColor = System.Drawing.Color.FromArgb(219, 236, 255);
            this.remainTimeLabel.Name = "remainTimeLabel";
            // 
            // downloadPercentageLabel
            // 
            resources.ApplyResources(this.downloadPercentageLabel, "downloadPercentageLabel");
            this.downloadPercentageLabel.BackColor = System.Drawing.Color.Transparent;
            this.downloadPercentageLabel.ForeColor = System.Drawing.Color.White;
            this.downloadPercentageLabel.Name = "downloadPercentageLabel";
            // 
            // autoGameStartCheckBox
            // 
            resources.ApplyResources(this.autoGameStartCheckBox, "autoGameStartCheckBox");
            this.autoGameStartCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.autoGameStartCheckBox.FlatAppearance.BorderSize = 0;
            this.autoGameStartCheckBox.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.autoGameStartCheckBox.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.autoGameStartCheckBox.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.autoGameStartCheckBox.ForeColor = System.Drawing.Color.FromArgb(180, 190, 232);
            this.autoGameStartCheckBox.ImageList = this.autoCheckimageList;
            this.autoGameStartCheckBox.Name = "autoGameStartCheckBox";
            this.autoGameStartCheckBox.TabStop = false;
            this.autoGameStartCheckBox.UseVisualStyleBackColor = false;
            this.autoGameStartCheckBox.CheckStateChanged += new System.EventHandler(this.autoGameStartCheckBox_CheckedChanged);
            // 
            // autoCheckimageList
            // 
            this.autoCheckimageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("autoCheckimageList.ImageStream")));
            this.autoCheckimageList.TransparentColor = System.Drawing.Color.White;
            this.autoCheckimageList.Images.SetKeyName(0, "rennozo_patcher_check_off.png");
            this.autoCheckimageList.Images.SetKeyName(1, "rennozo_patcher_check_on.png");
            // 
            // progressBarBack
            // 
            this.progressBarBack.BackColor = System.Drawing.Color.FromArgb(28, 31, 96);
            this.progressBarBack.Controls.Add(this.progressBarFore);
            resources.ApplyResources(this.progressBarBack, "progressBarBack");
            this.progressBarBack.Name = "progressBarBack";
            // 
            // progressBarFore
            // 
            this.progressBarFore.BackColor = System.Drawing.Color.FromArgb(115, 78, 255);
            resources.ApplyResources(this.progressBarFore, "progressBarFore");
            this.progressBarFore.Name = "progressBarFore";
            // 
            // AppBody
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_bg;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.progressBarBack);
            this.Controls.Add(this.autoGameStartCheckBox);
            this.Controls.Add(this.downloadPercentageLabel);
            this.Controls.Add(this.remainTimeLabel);
            this.Controls.Add(this.downloadSpeedLabel);
            this.Controls.Add(this.fileSizeLabel);
            this.Controls.Add(this.downloadNameLabel);
            this.Controls.Add(this.AppTitle);
            this.Controls.Add(this.progressFileNameLabel);
            this.Controls.Add(this.startButton);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "AppBody";
            this.Activated += new System.EventHandler(this.AppBody_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppBody_FormClosing);
            this.Load += new System.EventHandler(this.AppBody_Load);
            this.Resize += new System.EventHandler(this.AppBody_Resize);
            this.AppTitle.ResumeLayout(false);
            this.AppTitle.PerformLayout();
            this.progressBarBack.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Label progressFileNameLabel;
        private System.Diagnostics.Process process1;
        private System.Windows.Forms.Panel AppTitle;
        private System.Windows.Forms.Label titleNameLabel;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button minimizeButton;
        private System.Windows.Forms.Button optionButton;
        private System.Windows.Forms.Label fileSizeLabel;
        private System.Windows.Forms.Label downloadNameLabel;
        private System.Windows.Forms.Label downloadPercentageLabel;
        private System.Windows.Forms.Label remainTimeLabel;
        private System.Windows.Forms.Label downloadSpeedLabel;
        private System.Windows.Forms.CheckBox autoGameStartCheckBox;
        private System.Windows.Forms.ImageList autoCheckimageList;
        private System.Windows.Forms.Button homePageButton;
        private System.Windows.Forms.Panel progressBarBack;
        private System.Windows.Forms.Panel progressBarFore;
        private System.Windows.Forms.Label titleVersionLabel;
    }
}
