namespace Patcher
{
    partial class Option
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.ComboBox resolutionComboBox;
        private System.Windows.Forms.ComboBox fullScreenComboBox;
        private System.Windows.Forms.ComboBox selectMonitorComboBox;
        private System.Windows.Forms.Button termsButton;
        private System.Windows.Forms.Button InfoButton;
        private System.Windows.Forms.Label resolutionLabel;
        private System.Windows.Forms.Label fullScreenLabel;
        private System.Windows.Forms.Label selectMonitorLabel;
        private System.Windows.Forms.Label copyrightLabel;
        private System.Windows.Forms.Button reInstallButton;
        private System.Windows.Forms.Button confirmButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label optionTitleName;
        private System.Windows.Forms.PictureBox optionLine;

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナーのサポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.resolutionComboBox = new System.Windows.Forms.ComboBox();
            this.fullScreenComboBox = new System.Windows.Forms.ComboBox();
            this.selectMonitorComboBox = new System.Windows.Forms.ComboBox();
            this.resolutionLabel = new System.Windows.Forms.Label();
            this.fullScreenLabel = new System.Windows.Forms.Label();
            this.selectMonitorLabel = new System.Windows.Forms.Label();
            this.copyrightLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.optionTitleName = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.confirmButton = new System.Windows.Forms.Button();
            this.reInstallButton = new System.Windows.Forms.Button();
            this.InfoButton = new System.Windows.Forms.Button();
            this.termsButton = new System.Windows.Forms.Button();
            this.optionLine = new System.Windows.Forms.PictureBox();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionLine)).BeginInit();
            this.SuspendLayout();
            // 
            // resolutionComboBox
            // 
            this.resolutionComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(41)))), ((int)(((byte)(50)))));
            this.resolutionComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.resolutionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resolutionComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.resolutionComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.resolutionComboBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(142)))), ((int)(((byte)(173)))));
            this.resolutionComboBox.FormattingEnabled = true;
            this.resolutionComboBox.Location = new System.Drawing.Point(190, 74);
            this.resolutionComboBox.Name = "resolutionComboBox";
            this.resolutionComboBox.Size = new System.Drawing.Size(247, 27);
            this.resolutionComboBox.TabIndex = 0;
            this.resolutionComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            this.resolutionComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged);
            // 
            // fullScreenComboBox
            // 
            this.fullScreenComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(41)))), ((int)(((byte)(50)))));
            this.fullScreenComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.fullScreenComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fullScreenComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fullScreenComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.fullScreenComboBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(142)))), ((int)(((byte)(173)))));
            this.fullScreenComboBox.FormattingEnabled = true;
            this.fullScreenComboBox.Location = new System.Drawing.Point(190, 120);
            this.fullScreenComboBox.Name = "fullScreenComboBox";
            this.fullScreenComboBox.Size = new System.Drawing.Size(247, 27);
            this.fullScreenComboBox.TabIndex = 1;
            this.fullScreenComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            this.fullScreenComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_FullScreen);
            // 
            // selectMonitorComboBox
            // 
            this.selectMonitorComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(41)))), ((int)(((byte)(50)))));
            this.selectMonitorComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.selectMonitorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.selectMonitorComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.selectMonitorComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.selectMonitorComboBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(142)))), ((int)(((byte)(173)))));
            this.selectMonitorComboBox.FormattingEnabled = true;
            this.selectMonitorComboBox.Location = new System.Drawing.Point(190, 170);
            this.selectMonitorComboBox.Name = "selectMonitorComboBox";
            this.selectMonitorComboBox.Size = new System.Drawing.Size(247, 27);
            this.selectMonitorComboBox.TabIndex = 2;
            this.selectMonitorComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.ComboBox_DrawItem);
            this.selectMonitorComboBox.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_SelectMonitor);
            // 
            // resolutionLabel
            // 
            this.resolutionLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.resolutionLabel.AutoSize = true;
            this.resolutionLabel.BackColor = System.Drawing.Color.Transparent;
            this.resolutionLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.resolutionLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(190)))), ((int)(((byte)(232)))));
            this.resolutionLabel.Location = new System.Drawing.Point(107, 76);
            this.resolutionLabel.Name = "resolutionLabel";
            this.resolutionLabel.Size = new System.Drawing.Size(75, 25);
            this.resolutionLabel.TabIndex = 5;
            this.resolutionLabel.Text = "解析度";
            this.resolutionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fullScreenLabel
            // 
            this.fullScreenLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.fullScreenLabel.AutoSize = true;
            this.fullScreenLabel.BackColor = System.Drawing.Color.Transparent;
            this.fullScreenLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.fullScreenLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(190)))), ((int)(((byte)(232)))));
            this.fullScreenLabel.Location = new System.Drawing.Point(44, 122);
            this.fullScreenLabel.Name = "fullScreenLabel";
            this.fullScreenLabel.Size = new System.Drawing.Size(138, 25);
            this.fullScreenLabel.TabIndex = 6;
            this.fullScreenLabel.Text = "遊戲視窗設置";
            this.fullScreenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // selectMonitorLabel
            // 
            this.selectMonitorLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.selectMonitorLabel.AutoSize = true;
            this.selectMonitorLabel.BackColor = System.Drawing.Color.Transparent;
            this.selectMonitorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.selectMonitorLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(190)))), ((int)(((byte)(232)))));
            this.selectMonitorLabel.Location = new System.Drawing.Point(65, 172);
            this.selectMonitorLabel.Name = "selectMonitorLabel";
            this.selectMonitorLabel.Size = new System.Drawing.Size(117, 25);
            this.selectMonitorLabel.TabIndex = 7;
            this.selectMonitorLabel.Text = "標示顯示器";
            this.selectMonitorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.AutoSize = true;
            this.copyrightLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold);
            this.copyrightLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(134)))), ((int)(((byte)(142)))), ((int)(((byte)(173)))));
            this.copyrightLabel.Location = new System.Drawing.Point(139, 352);
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.Size = new System.Drawing.Size(233, 13);
            this.copyrightLabel.TabIndex = 10;
            this.copyrightLabel.Text = "Copyright ZENVOMEX inc. All right reserved";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(36)))), ((int)(((byte)(40)))), ((int)(((byte)(51)))));
            this.panel1.Controls.Add(this.optionTitleName);
            this.panel1.Controls.Add(this.closeButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(495, 32);
            this.panel1.TabIndex = 13;
            // 
            // optionTitleName
            // 
            this.optionTitleName.AutoSize = true;
            this.optionTitleName.Font = new System.Drawing.Font("굴림체", 9F, System.Drawing.FontStyle.Bold);
            this.optionTitleName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(120)))), ((int)(((byte)(125)))), ((int)(((byte)(145)))));
            this.optionTitleName.Location = new System.Drawing.Point(12, 10);
            this.optionTitleName.Name = "optionTitleName";
            this.optionTitleName.Size = new System.Drawing.Size(31, 12);
            this.optionTitleName.TabIndex = 1;
            this.optionTitleName.Text = "설정";
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_close;
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(218)))), ((int)(((byte)(55)))), ((int)(((byte)(55)))));
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Location = new System.Drawing.Point(463, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(32, 32);
            this.closeButton.TabIndex = 0;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // confirmButton
            // 
            this.confirmButton.BackColor = System.Drawing.Color.Transparent;
            this.confirmButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_ok_on;
            this.confirmButton.FlatAppearance.BorderSize = 0;
            this.confirmButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.confirmButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.confirmButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.confirmButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.confirmButton.ForeColor = System.Drawing.Color.White;
            this.confirmButton.Location = new System.Drawing.Point(262, 383);
            this.confirmButton.Name = "confirmButton";
            this.confirmButton.Size = new System.Drawing.Size(110, 38);
            this.confirmButton.TabIndex = 12;
            this.confirmButton.Text = "확인";
            this.confirmButton.UseVisualStyleBackColor = false;
            this.confirmButton.Click += new System.EventHandler(this.confirmButton_Click);
            this.confirmButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.confirmButton_MouseDown);
            this.confirmButton.MouseEnter += new System.EventHandler(this.confirmButton_MouseEnter);
            this.confirmButton.MouseLeave += new System.EventHandler(this.confirmButton_MouseLeave);
            // 
            // reInstallButton
            // 
            this.reInstallButton.BackColor = System.Drawing.Color.Transparent;
            this.reInstallButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_reinstall_on;
            this.reInstallButton.FlatAppearance.BorderSize = 0;
            this.reInstallButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.reInstallButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.reInstallButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.reInstallButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.reInstallButton.ForeColor = System.Drawing.Color.White;
            this.reInstallButton.Location = new System.Drawing.Point(120, 383);
            this.reInstallButton.Name = "reInstallButton";
            this.reInstallButton.Size = new System.Drawing.Size(110, 38);
            this.reInstallButton.TabIndex = 11;
            this.reInstallButton.Text = "재설치";
            this.reInstallButton.UseVisualStyleBackColor = false;
            this.reInstallButton.Click += new System.EventHandler(this.reInstallButton_Click);
            this.reInstallButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.reInstallButton_MouseDown);
            this.reInstallButton.MouseEnter += new System.EventHandler(this.reInstallButton_MouseEnter);
            this.reInstallButton.MouseLeave += new System.EventHandler(this.reInstallButton_MouseLeave);
            // 
            // InfoButton
            // 
            this.InfoButton.BackColor = System.Drawing.Color.Transparent;
            this.InfoButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_info_on;
            this.InfoButton.FlatAppearance.BorderSize = 0;
            this.InfoButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.InfoButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.InfoButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.InfoButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.InfoButton.ForeColor = System.Drawing.Color.White;
            this.InfoButton.Location = new System.Drawing.Point(257, 230);
            this.InfoButton.Name = "InfoButton";
            this.InfoButton.Size = new System.Drawing.Size(180, 48);
            this.InfoButton.TabIndex = 4;
            this.InfoButton.Text = "個人信息處理方針";
            this.InfoButton.UseVisualStyleBackColor = false;
            this.InfoButton.Click += new System.EventHandler(this.InfoButton_Click);
            this.InfoButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.InfoButton_MouseDown);
            this.InfoButton.MouseEnter += new System.EventHandler(this.InfoButton_MouseEnter);
            this.InfoButton.MouseLeave += new System.EventHandler(this.InfoButton_MouseLeave);
            // 
            // termsButton
            // 
            this.termsButton.BackColor = System.Drawing.Color.Transparent;
            this.termsButton.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_btn_info_on;
            this.termsButton.FlatAppearance.BorderSize = 0;
            this.termsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.termsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.termsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.termsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Bold);
            this.termsButton.ForeColor = System.Drawing.Color.White;
            this.termsButton.Location = new System.Drawing.Point(59, 230);
            this.termsButton.Name = "termsButton";
            this.termsButton.Size = new System.Drawing.Size(180, 48);
            this.termsButton.TabIndex = 3;
            this.termsButton.Text = "이용약관";
            this.termsButton.UseVisualStyleBackColor = false;
            this.termsButton.Click += new System.EventHandler(this.termsButton_Click);
            this.termsButton.MouseDown += new System.Windows.Forms.MouseEventHandler(this.termsButton_MouseDown);
            this.termsButton.MouseEnter += new System.EventHandler(this.termsButton_MouseEnter);
            this.termsButton.MouseLeave += new System.EventHandler(this.termsButton_MouseLeave);
            // 
            // optionLine
            // 
            this.optionLine.BackColor = System.Drawing.Color.Transparent;
            this.optionLine.BackgroundImage = global::Patcher.Properties.Resources.rennozo_patcher_line;
            this.optionLine.InitialImage = global::Patcher.Properties.Resources.rennozo_patcher_line;
            this.optionLine.Location = new System.Drawing.Point(14, 314);
            this.optionLine.Name = "optionLine";
            this.optionLine.Size = new System.Drawing.Size(454, 1);
            this.optionLine.TabIndex = 14;
            this.optionLine.TabStop = false;
            // 
            // Option
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(48)))), ((int)(((byte)(59)))));
            this.ClientSize = new System.Drawing.Size(495, 463);
            this.Controls.Add(this.optionLine);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.confirmButton);
            this.Controls.Add(this.reInstallButton);
            this.Controls.Add(this.copyrightLabel);
            this.Controls.Add(this.selectMonitorLabel);
            this.Controls.Add(this.fullScreenLabel);
            this.Controls.Add(this.resolutionLabel);
            this.Controls.Add(this.InfoButton);
            this.Controls.Add(this.termsButton);
            this.Controls.Add(this.selectMonitorComboBox);
            this.Controls.Add(this.fullScreenComboBox);
            this.Controls.Add(this.resolutionComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Option";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Option";
            this.Load += new System.EventHandler(this.Option_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Option_Paint);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionLine)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
