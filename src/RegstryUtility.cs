/*
 * Stores the patcher's options and the installed game version as values under a per-user registry
 * key, and compares versions with the server data in DownLoadUtility.VersionInfo. Every accessor
 * reopens the key through GetRegistryKey, which creates the key path when it is missing.
 * CreateOptionRegistryKey seeds the option values that PlayGame reads, so a launch can find them.
 * DEVMODE describes the native display-settings structure for interop.
 */
using Microsoft.Win32;
using Patcher.Properties;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Patcher
{
	class RegstryUtility
	{
		/// <summary>
		/// Sequential ANSI layout mirroring the Win32 DEVMODE structure. Both name buffers are
		/// fixed at 32 characters so the managed fields line up with the native offsets.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
		public struct DEVMODE
		{
			// CCHDEVICENAME: 螢幕名稱
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string dmDeviceName;
			public short dmSpecVersion;
			public short dmDriverVersion;
			public short dmSize;
			public short dmDriverExtra;
			public int dmFields;
			public short dmOrientation;
			public short dmPaperSize;
			public short dmPaperLength;
			public short dmPaperWidth;
			public short dmScale;
			public short dmCopies;
			public short dmDefaultSource;
			public short dmPrintQuality;
			public short dmColor;
			public short dmDuplex;
			public short dmYResolution;
			public short dmTTOption;
			public short dmCollate;
			// CCHFORMNAME: 裝置名稱
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string dmFormName;
			public short dmUnusedPadding;
			public short dmBitsPerPel;
			public int dmPelsWidth;
			public int dmPelsHeight;
			public int dmDisplayFlags;
			public int dmDisplayFrequency;
		}

		/// <summary>
		/// Writes a default only where a value is missing, so existing user choices survive
		/// repeated calls: full screen 0, monitor 1, auto start 0, and the resolution through
		/// OptionUtility.
		/// </summary>
		public static void CreateOptionRegistryKey()
		{
			var registryKey = GetRegistryKey();

			if (registryKey == null)
				return;

			// 解析度
			var resolutionKey = registryKey.GetValue("OptionResolution");
			if (resolutionKey == null)
			{
				OptionUtility.InitializeResolution(null);
			}

			// 全螢幕
			var fullScreenKey = registryKey.GetValue("OptionFullScreen");
			if (fullScreenKey == null)
			{
				registryKey.SetValue("OptionFullScreen", 0);
			}

			// 選擇螢幕
			var monitorKey = registryKey.GetValue("OptionSelectMonitor");
			if (monitorKey == null)
			{
				registryKey.SetValue("OptionSelectMonitor", 1);
			}

			// 自動啟動
			var autoGameStartKey = registryKey.GetValue("AutoGameStart");
			if (autoGameStartKey == null)
			{
				registryKey.SetValue("AutoGameStart", 0);
			}
		}

		/// <summary>
		/// 檢查Patcher版本
		/// </summary>
		public static bool CheckPatcherVersion()
		{
			if (String.Compare(Application.ProductVersion, DownLoadUtility.VersionInfo.PatcherVersion) != 0)
				return false;

			return true;
		}

		/// <summary>
		/// 檢查遊戲版本
		/// </summary>
		public static bool CheckAppVersion()
		{
			var registryKey = GetRegistryKey();

			// Without a registry key, the game is treated as up to date.
			if (registryKey == null)
				return true;

			var appVersionRegstryKey = registryKey.GetValue("AppVersion");
			// On a first run with no stored version, the server's version is adopted, so it
			// compares equal below.
			if (appVersionRegstryKey == null)
			{
				registryKey.SetValue("AppVersion", DownLoadUtility.VersionInfo.AppVersion);
				appVersionRegstryKey = registryKey.GetValue("AppVersion");
			}

			// Compares the stored value with the server's AppVersion using object.Equals.
			if (appVersionRegstryKey.Equals(DownLoadUtility.VersionInfo.AppVersion))
				return true;

			return false;
		}

		/// <summary>
		/// 獲得登錄檔裡對應的值
		/// </summary>
		public static object GetRegistryVale(string key)
		{
			var registryKey = GetRegistryKey();
			if (registryKey != null)
			{
				var value = registryKey.GetValue(key);
				if (value != null)
				{
					return value;
				}
			}

			// Application.Exit returns to this method, so execution continues and the caller
			// receives null.
			MessageBox.Show(string.Format(Language.Error_NotFoundRegstry));
			Application.Exit();
			return null;
		}

		/// <summary>
		/// Same lookup without the dialog or the exit; false means the key or the value is absent.
		/// </summary>
		public static bool TryGetRegistryValue(string key, out object value)
		{
			var registryKey = GetRegistryKey();
			if (registryKey != null)
			{
				value = registryKey.GetValue(key);
				if (value != null)
				{
					return true;
				}
			}

			value = null;
			return false;
		}

		/// <summary>
		/// 設置登錄檔裡對應的值
		/// </summary>
		public static void SetValue(string key, object value)
		{
			var registryKey = GetRegistryKey();
			// Does nothing when the key can't be opened.
			if (registryKey == null)
				return;

			registryKey.SetValue(key, value);
		}

		/// <summary>
		/// 讀取登錄檔的SubKey
		/// </summary>
		private static RegistryKey GetRegistryKey()
		{
			// Returns a writable key for the game's settings under HKEY_CURRENT_USER\SOFTWARE. If
			// the intermediate subkey exists, only the last level is created when needed;
			// otherwise the whole chain is created. Null is returned only if SOFTWARE itself can't
			// be opened.
			var registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true);
			if (registryKey != null)
			{
				registryKey = registryKey.OpenSubKey("ZENVOMEX", true);
				if (registryKey != null)
				{
					registryKey = registryKey.CreateSubKey("LuvPlaceTW", true);
					return registryKey;
				}
				else
				{
					registryKey = Registry.CurrentUser.CreateSubKey("SOFTWARE", true).CreateSubKey("ZENVOMEX", true).CreateSubKey("LuvPlaceTW", true);
				}
			}
			return registryKey;
		}
	}
}
