/*
 * Builds a borderless dialog with a dark title strip, a centred message and one or two buttons
 * chosen by ButtonType. The static Show helper moves the call onto the main window's UI thread
 * when needed, shows the box modally with that window as owner, and disposes it once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Patcher
{
	/// <summary>
	/// Option畫面風格的訊息視窗
	/// </summary>
	public class CustomMessageBox : Form
	{
		public enum ButtonType
		{
			Confirm,
			CancleAndRetry,
			CancleAndReinstall,
			Close
		}

		Panel titlePanel;
		Label messageLabel;

		public CustomMessageBox(ButtonType buttonType, string message)
		{
			InitializeComponent();
			messageLabel.Text = message;

			// 按鈕: 單一按鈕置中, 兩個按鈕與Option畫面的位置相同
			switch (buttonType)
			{
				case ButtonType.Confirm:
					// A single button is centred: the client area is 495 wide and the button 110,
					// so (495 − 110) / 2 = 192.5, rounded down to 192.
					AddButton(Properties.Language.ConfirmButton, DialogResult.OK, 192);
					break;
				case ButtonType.CancleAndRetry:
					AddButton(Properties.Language.CancelButton, DialogResult.Cancel, 120);
					AddButton(Properties.Language.RetryButton, DialogResult.Retry, 262);
					break;
				case ButtonType.CancleAndReinstall:
					AddButton(Properties.Language.CancelButton, DialogResult.Cancel, 120);
					// The reinstall button returns Retry, so both two-button layouts give the same
					// result for their right-hand button.
					AddButton(Properties.Language.ReinstallButton, DialogResult.Retry, 262);
					break;
				case ButtonType.Close:
					// Close returns No rather than OK, so a caller can tell it apart from Confirm.
					AddButton(Properties.Language.CloseButton, DialogResult.No, 192);
					break;
			}
		}

		private void AddButton(string text, DialogResult result, int x)
		{
			var button = new Button
			{
				BackgroundImage = Properties.Resources.rennozo_patcher_btn_ok_on,
				DialogResult = result,
				FlatStyle = FlatStyle.Flat,
				Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Bold),
				ForeColor = Color.White,
				Location = new Point(x, 180),
				Size = new Size(110, 38),
				Text = text
			};
			button.FlatAppearance.BorderSize = 0;
			Controls.Add(button);
		}

		private void InitializeComponent()
		{
			titlePanel = new Panel();
			messageLabel = new Label();
			SuspendLayout();

			// 
			// titlePanel
			// 
			titlePanel.BackColor = Color.FromArgb(36, 40, 51);
			titlePanel.Dock = DockStyle.Top;
			titlePanel.Size = new Size(495, 32);

			// 
			// messageLabel
			// 
			messageLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
			messageLabel.ForeColor = Color.FromArgb(180, 190, 232);
			messageLabel.Location = new Point(20, 52);
			messageLabel.Size = new Size(455, 110);
			messageLabel.TextAlign = ContentAlignment.MiddleCenter;

			// 
			// CustomMessageBox
			// 
			AutoScaleMode = AutoScaleMode.None;
			BackColor = Color.FromArgb(44, 48, 59);
			ClientSize = new Size(495, 240);
			Controls.Add(messageLabel);
			Controls.Add(titlePanel);
			FormBorderStyle = FormBorderStyle.None;
			Name = "CustomMessageBox";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "CustomMessageBox";
			ResumeLayout(false);
		}
	}

	public static class CustomMessageBoxUtility
	{
		/// <summary>
		/// 顯示訊息視窗; 從下載執行緒呼叫時交由主畫面的UI執行緒顯示
		/// </summary>
		public static DialogResult Show(CustomMessageBox.ButtonType buttonType, string message)
		{
			// With no main window (Instance null), the box is shown unowned on the current thread.
			var owner = AppBody.Instance;
			if (owner != null && owner.InvokeRequired)
			{
				// Invoke blocks the worker thread until the UI thread's recursive Show returns;
				// there InvokeRequired is false, so that call shows the box itself.
				return (DialogResult)owner.Invoke(new Func<DialogResult>(() => Show(buttonType, message)));
			}

			using (var messageBox = new CustomMessageBox(buttonType, message))
			{
				return messageBox.ShowDialog(owner);
			}
		}
	}
}
