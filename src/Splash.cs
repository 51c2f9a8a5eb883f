/*
 * Shows a borderless splash image with per-pixel transparency, centered on the primary screen. The
 * form is made a layered window, and SelectBitmap passes the bitmap to UpdateLayeredWindow through
 * GDI device contexts, which also sets the window's size and position. A two-second timer created
 * in InitializeComponent closes the form, and hit-test handling lets the user drag it from
 * anywhere.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Patcher
{
	public class Splash : Form
	{
		IContainer components;
		System.Windows.Forms.Timer splashTimer;

		public Splash()
		{
			InitializeComponent();
			// Centers by subtracting half the image size from half the screen size; a 1920x1080
			// screen and a 600x400 image give (660, 340). Opacity 255 leaves only the image's own
			// alpha.
			SelectBitmap(Properties.Resources.luvplace_splash, 255, new Point(Screen.PrimaryScreen.Bounds.Size.Width / 2 - Properties.Resources.luvplace_splash.Width / 2,
				Screen.PrimaryScreen.Bounds.Size.Height / 2 - Properties.Resources.luvplace_splash.Height / 2));
		}

		// 關閉啟動畫面
		private void splashTimer_Tick(object sender, EventArgs e)
		{
			// Stopped before closing so the tick can't fire again on the closing form.
			splashTimer.Stop();

			// 結束
			Close();
		}

		#region Form Region

		public const int WS_EX_LAYERED = 0x00080000;

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// UpdateLayeredWindow only accepts a window created with WS_EX_LAYERED.
				createParams.ExStyle |= WS_EX_LAYERED;
				return createParams;
			}
		}

		#endregion Form Region

		#region WndProc

		public const int HTCAPTION = 0x02;
		public const int WM_NCHITTEST = 0x84;

		protected override void WndProc(ref Message m)
		{
			// Answering every hit test with HTCAPTION makes the whole image behave like a title
			// bar, so it can be dragged from any point.
			if (m.Msg == WM_NCHITTEST)
			{
				m.Result = (IntPtr)HTCAPTION;
				return;
			}
			base.WndProc(ref m);
		}

		#endregion WndProc

		#region SelectBitmap

		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern Bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref Point pptDst, ref Size psize, IntPtr hdcSrc, ref Point pprsrc, int crKey, ref BLENDFUNCTION pblend, int dwFlags);

		[DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

		[DllImport("user32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll", ExactSpelling = true)]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern Bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll", ExactSpelling = true)]
		public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

		[DllImport("gdi32.dll", ExactSpelling = true, SetLastError = true)]
		public static extern Bool DeleteObject(IntPtr hObject);

		/// <summary>
		/// Mirrors the Win32 BOOL return values.
		/// </summary>
		public enum Bool
		{
			False = 0,
			True = 1
		}

		/// <summary>
		/// This Point and the Size below shadow the System.Drawing types inside this class and
		/// match the native POINT and SIZE layouts. That is why InitializeComponent names
		/// System.Drawing.Size explicitly.
		/// </summary>
		public struct Point
		{
			public Int32 x;
			public Int32 y;

			public Point(Int32 x, Int32 y)
			{
				this.x = x;
				this.y = y;
			}
		}

		public struct Size
		{
			public Int32 cx;
			public Int32 cy;

			public Size(Int32 cx, Int32 cy)
			{
				this.cx = cx;
				this.cy = cy;
			}
		}

		/// <summary>
		/// The byte order blue, green, red, alpha matches a 32-bit ARGB pixel in little-endian
		/// memory.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		private struct ARGB
		{
			public byte Blue;
			public byte Green;
			public byte Red;
			public byte Alpha;
		}

		public const Byte AC_SRC_OVER = 0x00;
		public const Byte AC_SRC_ALPHA = 0x01;
		public const Int32 ULW_ALPHA = 0x02;

		/// <summary>
		/// Packed to four bytes to match the native BLENDFUNCTION passed to UpdateLayeredWindow.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct BLENDFUNCTION
		{
			public byte BlendOp;
			public byte BlendFlags;
			public byte SourceConstantAlpha;
			public byte AlphaFormat;
		}

		public void SelectBitmap(Bitmap bitmap, Byte opacity, Point newLocation)
		{
			// UpdateLayeredWindow with ULW_ALPHA needs per-pixel alpha, so other pixel formats are
			// refused.
			if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
			{
				throw new ApplicationException("The bitmap must be 32bpp with alpha-channel.");
			}

			var screenDC = GetDC(IntPtr.Zero);
			var memDC = CreateCompatibleDC(screenDC);
			IntPtr hBitmap = IntPtr.Zero;
			IntPtr oldBitmap = IntPtr.Zero;

			try
			{
				// The background color passed here has zero alpha, which keeps the bitmap's
				// transparency in the GDI bitmap.
				hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				oldBitmap = SelectObject(memDC, hBitmap);

				var bitmapSize = new Size(bitmap.Width, bitmap.Height);
				var srcLocation = new Point(0, 0);
				var blend = new BLENDFUNCTION();

				blend.BlendOp = AC_SRC_OVER;
				blend.BlendFlags = 0;
				blend.SourceConstantAlpha = opacity;
				// AC_SRC_ALPHA makes the blend use each pixel's alpha, with SourceConstantAlpha
				// applied on top as an overall opacity.
				blend.AlphaFormat = AC_SRC_ALPHA;

				UpdateLayeredWindow(Handle, screenDC, ref newLocation, ref bitmapSize, memDC, ref srcLocation, 0, ref blend, ULW_ALPHA);
			}
			finally
			{
				// The previous bitmap is selected back into the memory DC before ours is deleted,
				// because a GDI object must not be deleted while it is still selected into a DC.
				ReleaseDC(IntPtr.Zero, screenDC);
				if (hBitmap != IntPtr.Zero)
				{
					SelectObject(memDC, oldBitmap);
					DeleteObject(hBitmap);
				}
				DeleteDC(memDC);
			}
		}

		#endregion SelectBitmap

		protected override void Dispose(bool disposing)
		{
			// The container owns the timer, so disposing it also disposes splashTimer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer starts enabled at 2000 ms, so the splash closes about two seconds after
		/// construction. The 500x500 client size is replaced by the bitmap size once
		/// UpdateLayeredWindow runs.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			splashTimer = new System.Windows.Forms.Timer(components);
			SuspendLayout();

			// 
			// splashTimer
			// 
			splashTimer.Enabled = true;
			splashTimer.Interval = 2000;
			splashTimer.Tick += new EventHandler(splashTimer_Tick);

			// 
			// Splash
			// 
			AutoScaleMode = AutoScaleMode.None;
			BackColor = SystemColors.Control;
			BackgroundImageLayout = ImageLayout.None;
			ClientSize = new System.Drawing.Size(500, 500);
			FormBorderStyle = FormBorderStyle.None;
			Name = "Splash";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Splash";
			TopMost = true;
			ResumeLayout(false);
		}
	}
}
