/*
 * Provides helpers for the local machine: the UI culture, launching the game with options read
 * from the registry, and judging the install folder's drive. IsValidDrive combines the standard
 * drive list with a WMI walk from physical disks to drive letters, and rejects removable and
 * external media. Free space is reported in whole megabytes to match the download and extraction
 * size checks.
 */
using Patcher.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace Patcher
{
	class ProgramUtilty
	{
		/// <summary>
		/// 設置語系資訊
		/// </summary>
		public static void SetLanguageData()
		{
			// Forcing the invariant UI culture makes resource lookups use the neutral resources
			// whatever the system language is.
			Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(System.Globalization.CultureInfo.InvariantCulture.Name);
		}

		public static void PlayGame()
		{
			var exePath = Application.StartupPath + "/LuvPlaceTW.exe";
			// The value is stored as width x height; "1920x1080" splits into res[0] 1920 for width
			// and res[1] 1080 for height.
			var res = ((string)RegstryUtility.GetRegistryVale("OptionResolution")).Split('x');
			var fullScreen = (int)RegstryUtility.GetRegistryVale("OptionFullScreen");
			var fullScreenTip = string.Empty;
			if (fullScreen == 0)
			{
				fullScreenTip = "-screen-fullscreen 0";
			}
			else
			{
				fullScreenTip = "-screen-fullscreen 1";
			}

			var monitorIndex = (int)RegstryUtility.GetRegistryVale("OptionSelectMonitor");

			var version = DownLoadUtility.VersionInfo.AppVersion;

			if (File.Exists(exePath))
			{
				// Monitor, full-screen and size arguments are passed only when the resolution
				// option changed; otherwise the game receives just the version.
				var text = AppBody.Instance.IsOptionValueChangedResolution ? string.Format("-monitor {0} {1} -screen-height {2} -screen-width {3} -appversion {4}", monitorIndex, fullScreenTip, res[1], res[0], version) : "-appversion " + version;
				System.Diagnostics.Process.Start(exePath, text);
			}
			else
			{
				MessageBox.Show(string.Format(Language.Error_NotFoundExeFile));
				return;
			}
			// Reached only after a launch; a missing executable returns above and leaves the
			// patcher open.
			Application.Exit();
		}

		/// <summary>
		/// 判斷是否為有效磁碟機
		/// </summary>
		public static bool IsValidDrive()
		{
			var drives = DriveInfo.GetDrives();
			var externalDrives = GetExternalDrives();
			foreach (var driveInfo in drives)
			{
				// The install folder's root, such as C:\, is matched against each drive name so
				// that only the install drive is judged.
				string root = Path.GetPathRoot(Application.StartupPath).ToUpper();

				if (driveInfo.Name.ToUpper().Contains(root))
				{
					// A fixed drive can still be an external disk, so it is checked against the
					// WMI list; removable drives are rejected outright.
					if (driveInfo.DriveType == DriveType.Fixed)
					{
						// 未安裝到隨身碟info
						// 未安裝到移動硬碟info
						if (IsExternalDrive(externalDrives, driveInfo))
						{
							CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.Confirm, string.Format(Language.Error_InstallRemovableDrive));
							return false;
						}
					}
					else if (driveInfo.DriveType == DriveType.Removable)
					{
						// 未安裝到隨身碟info
						// 未安裝到移動硬碟info
						CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.Confirm, string.Format(Language.Error_InstallRemovableDrive));
						return false;
					}
				}
			}
			// Also returned when no drive matches the install root.
			return true;
		}

		public static long GetDriveFreeSize()
		{
			var drives = DriveInfo.GetDrives();
			foreach (var driveInfo in drives)
			{
				if (driveInfo.DriveType == DriveType.Fixed)
				{
					string root = Path.GetPathRoot(Application.StartupPath).ToUpper();
					if (driveInfo.Name.ToUpper().Contains(root))
					{
						// Converts bytes to whole megabytes; 53,687,091,200 free bytes gives
						// 51200.
						return driveInfo.AvailableFreeSpace / 1024 / 1024;
					}
				}
			}
			// An unmatched or non-fixed drive reports 0 MB, so any nonzero size check then prompts
			// the user.
			return 0;
		}

		/// <summary>
		/// 檢查是否是移動硬碟
		/// </summary>
		public static bool IsExternalDrive(List<DriveInfo> externalDrives, DriveInfo driveInfo)
		{
			foreach (var externalDrive in externalDrives)
			{
				if (externalDrive.Name.ToUpper().Contains(driveInfo.RootDirectory.Name.ToUpper()))
				{
					return true;
				}
			}
			return false;
		}

		public static List<DriveInfo> GetExternalDrives()
		{
			var drives = DriveInfo.GetDrives();
			var externalDrives = new List<DriveInfo>();
			// Walks Win32_DiskDrive to its partitions and then to logical disks, so each drive
			// letter can be tied to its physical disk's MediaType.
			foreach (var diskDrive in new ManagementObjectSearcher("select MediaType, DeviceID from Win32_DiskDrive").Get())
			{
				foreach (var partition in new ManagementObjectSearcher($"associators of" + $" {{Win32_DiskDrive.DeviceID='{diskDrive["DeviceID"]}'}} where AssocClass = Win32_DiskDriveToDiskPartition").Get())
				{
					if (partition == null) continue;

					foreach (var logicalDisk in new ManagementObjectSearcher($"associators of" + $" {{Win32_DiskPartition.DeviceID='{partition["DeviceID"]}'}} where AssocClass = Win32_LogicalDiskToPartition").Get())
					{
						if (logicalDisk == null) continue;
						// Maps the WMI logical disk name, such as E:, to the DriveInfo whose name
						// starts with it, ignoring case.
						var drive = drives.Where(x => x.Name.StartsWith(logicalDisk["Name"] as string, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

						// MediaType is lowercased and checked for the substrings external or
						// removable; a missing value becomes empty and matches neither.
						var type = (diskDrive["MediaType"] as string ?? string.Empty).ToLowerInvariant();

						if (type.Contains("external") || type.Contains("removable"))
						{
							// 隨身碟
							// 移動硬碟
							externalDrives.Add(drive);
						}
					}

				}
			}
			return externalDrives;
		}
	}
}
