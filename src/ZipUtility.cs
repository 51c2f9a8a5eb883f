/*
 * Unpacks the downloaded game archive into the application folder after checking disk space.
 * CheckZip counts the file entries and sums their uncompressed sizes into two static fields. The
 * extraction step uses those fields for its progress percentage and size label, so the check must
 * run first. On success the archive is deleted; any failure returns false after showing a message.
 */
using Patcher.Properties;
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace Patcher
{
	class ZipUtility
	{
		#region 解壓縮操作

		/// <summary>
		/// Set by CheckZip: _totalFileSize holds whole megabytes once the check finishes, and
		/// _totalFileCount counts file entries only.
		/// </summary>
		private static long _totalFileSize = 0;
		private static int _totalFileCount = 0;

		/// <summary>
		/// 解壓縮操作
		/// </summary>
		public static async System.Threading.Tasks.Task<bool> ExtractZip()
		{
			// 1. 檢查檔案和磁碟空間
			var checkZip = CheckZip(Application.StartupPath + "/LuvPlace.zip");
			// Cancel means an invalid drive, too little space (the archive is then deleted) or a
			// read error.
			if (checkZip == DialogResult.Cancel)
				return false;

			// 2. 解壓縮檔案
			var extractZip = System.Threading.Tasks.Task.Run(() => ExtractZip(Application.StartupPath + "/LuvPlace.zip", Application.StartupPath));

			await extractZip;

			return extractZip.Result;
		}

		/// <summary>
		/// 檢查壓縮檔
		/// </summary>
		private static DialogResult CheckZip(string zipPath)
		{
			AppBody.Instance.UpdateStateName(Language.CheckZipFile);

			var result = DialogResult.OK;
			try
			{
				while (true)
				{
					// 檢查是否為硬碟安裝
					if (ProgramUtilty.IsValidDrive() == false)
					{
						result = DialogResult.Cancel;
						break;
					}

					var driveReminingSize = ProgramUtilty.GetDriveFreeSize();

					using (var archive = ZipFile.OpenRead(zipPath))
					{
						_totalFileCount = 0;
						_totalFileSize = 0;

						foreach (var entry in archive.Entries)
						{
							// For archives made on Windows, the low byte of ExternalAttributes
							// holds the DOS attributes, where 0x10 marks a directory; directory
							// entries add nothing to the totals.
							var attributes = (FileAttributes)(entry.ExternalAttributes & 0xFF);

							// 檢查是否有檔案
							if (!attributes.HasFlag(FileAttributes.Directory))
							{
								_totalFileCount++;
								_totalFileSize += entry.Length;
							}
						}

						// Converts bytes to whole megabytes; 3,221,225,472 bytes gives 3072.
						_totalFileSize = _totalFileSize / 1024 / 1024;
						// 判斷儲存空間與要下載的檔案大小
						if (driveReminingSize < _totalFileSize)
						{
							result = CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.CancleAndRetry, string.Format(Language.Error_StorageLack, _totalFileSize));
							if (result == DialogResult.Cancel)
							{
								// 刪除解壓檔案
								if (File.Exists(zipPath))
								{
									File.Delete(zipPath);
								}
							}
							else
							{
								// Retry restarts the loop and rereads both the free space and the
								// archive.
								continue;
							}
						}

						// Leaves with OK when there is enough space, or with Cancel after the
						// archive has been deleted.
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// A missing or unreadable archive lands here and cancels with the exception
				// message.
				result = DialogResult.Cancel;
				CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.Confirm, ex.Message);
			}
			return result;
		}

		/// <summary>
		/// 解壓縮壓縮檔
		/// </summary>
		private static async System.Threading.Tasks.Task<bool> ExtractZip(string zipPath, string destinationPath)
		{
			AppBody.Instance.UpdateStateName(Language.ExtractName);
			AppBody.Instance.UpdateDownloadSpeedLabel(0);
			AppBody.Instance.UpdateDownloadRemainTime(0, 0, 0);

			bool isSuccess = false;

			try
			{
				var currFileCount = 0;
				long currFileSize = 0;

				var destinationFullPath = Path.GetFullPath(destinationPath);
				// The trailing separator keeps the prefix check below exact; without it, C:\Game
				// would also accept C:\GameData\file.
				if (!destinationFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !destinationFullPath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				{
					destinationFullPath += Path.DirectorySeparatorChar;
				}

				using (var zip = ZipFile.OpenRead(zipPath))
				{
					foreach (var entry in zip.Entries)
					{
						// 取得目標路徑
						var filePath = Path.Combine(destinationPath, entry.FullName);
						filePath = filePath.Replace('\\', '/');

						// 目標路徑必須位於解壓縮目錄內
						var entryFullPath = Path.GetFullPath(filePath);
						// An entry whose resolved path leaves the destination, for example through
						// ../, aborts the whole extraction.
						if (!entryFullPath.StartsWith(destinationFullPath, StringComparison.OrdinalIgnoreCase))
						{
							throw new IOException("Zip entry path is outside the destination directory: " + entry.FullName);
						}

						// 確保目錄存在，如果不存在則創建
						var directoryPath = Path.GetDirectoryName(filePath);
						// Runs for every entry, so directory entries and files in nested folders
						// both get their folders.
						if (!Directory.Exists(directoryPath))
						{
							Directory.CreateDirectory(directoryPath);
						}

						var attributes = (FileAttributes)(entry.ExternalAttributes & 0xFF);

						// 檢查是否有檔案
						if (!attributes.HasFlag(FileAttributes.Directory))
						{
							// Existing files are overwritten.
							await System.Threading.Tasks.Task.Run(() => entry.ExtractToFile(filePath, true));

							currFileCount++;
							currFileSize += entry.Length;
							// Progress is counted by files, not bytes; 30 of 120 files gives 25.
							// _totalFileCount is at least 1 here, because this branch runs only
							// for file entries, which CheckZip counted from the same archive.
							var totalPogress = (float)currFileCount / _totalFileCount * 100;

							AppBody.Instance.UpdateProgressbar((int)totalPogress);
							AppBody.Instance.UpdateProgressFileNameLabel(true, string.Format(Language.ExtractFileName, entry.Name));
							// Integer division shows whole megabytes extracted against the total.
							AppBody.Instance.UpdateDownloadFileSizeLabel(currFileSize / 1024 / 1024, _totalFileSize);
						}
					}

					AppBody.Instance.UpdateDownloadFileSizeLabel(0, 0);
					AppBody.Instance.UpdateProgressFileNameLabel(false, string.Empty);
				}

				// 刪除解壓檔案
				if (File.Exists(zipPath))
				{
					// Deleted only after every entry has been extracted without an error.
					File.Delete(zipPath);
				}

				isSuccess = true;
			}
			catch (Exception ex)
			{
				isSuccess = false;

				CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.Confirm, ex.Message);
			}
			return isSuccess;
		}

		#endregion 解壓縮操作
	}
}
