/*
 * Handles the patcher's network work. It fetches the server's version data, checks disk space,
 * downloads the game archive or a replacement patcher executable, and reports progress to the
 * AppBody form. Server addresses are built by appending file names to the PatchServerUrl setting.
 * Parsed version data goes into the static VersionInfo, which later steps and other utilities
 * read. DownLoadFile chains the space check, the download, extraction by ZipUtility, the registry
 * version write and the update-state check. Both progress handlers share the same timing fields,
 * so overlapping downloads would mix their speed figures.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Patcher.Properties;
using System.Text.Json;
using System.ComponentModel;
using System.Configuration;
using static Patcher.Patcher;

namespace Patcher
{
	class DownLoadUtility
	{
		#region 取得資料

		/// <summary>
		/// Filled by DownLoadVersionData from the server's response and read for version
		/// comparisons and game launch arguments; it stays null until that call succeeds.
		/// </summary>
		public static VersionInfo VersionInfo;

		/// <summary>
		/// Base address for every server file; file names are appended directly, so the configured
		/// value needs its trailing separator.
		/// </summary>
		private static readonly string PatchServerUrl = ConfigurationManager.AppSettings["PatchServerUrl"];

		/// <summary>
		/// Set just before Application.Exit, together with IsReinstall, once a new patcher
		/// executable is in place.
		/// </summary>
		public static bool IsRestart = false;

		public static bool IsReinstall = false;

		/// <summary>
		/// 下載版本資訊
		/// </summary>
		public static async Task DownLoadInfoData()
		{
			await DownLoadVersionData(PatchServerUrl + "PatcherInfo.ini", Application.StartupPath + "/PatcherInfo.ini");
			// Runs the update-state check only after the version data has been fetched.
			await DownLoadDataComplete();
		}

		/// <summary>
		/// 檢查下載檔案
		/// </summary>
		public static async Task<DialogResult> CheckDownloadFile(string downloadUri)
		{
			AppBody.Instance.UpdateStateName(Language.CheckDownLoadFile);

			var result = DialogResult.OK;
			// The loop exists only for retries after freeing space. Retry requests the file again
			// to reread its size; enough space, Cancel, an invalid drive or any exception leaves
			// the loop.
			while (true)
			{
				try
				{
					WebClient client = new WebClient();
					// The body is never read; opening the stream fills ResponseHeaders so
					// Content-Length is available.
					using (var stream = await client.OpenReadTaskAsync(downloadUri))
					{
						//1.檢查是否為硬碟安裝
						if (ProgramUtilty.IsValidDrive() == false)
						{
							result = DialogResult.Cancel;
							break;
						}

						//2.判斷要下載的檔案多大
						var driveReminingSize = ProgramUtilty.GetDriveFreeSize();
						// Converts bytes to whole megabytes by integer division, the same unit
						// GetDriveFreeSize returns; 1,572,864,000 bytes gives 1500. A missing
						// header converts to 0, which always passes the comparison below.
						var fileSize = Convert.ToInt64(client.ResponseHeaders["Content-Length"]) / 1024 / 1024;

						//3.儲存空間不足跳出視窗
						if (driveReminingSize < fileSize)
						{
							// Any answer other than Cancel repeats the check on the next pass.
							result = CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.CancleAndRetry, string.Format(Language.Error_StorageLack, fileSize));
							if (result == DialogResult.Cancel)
							{
								break;
							}
						}
						else
						{
							break;
						}
					}
				}
				catch (Exception)
				{
					// Any network or header failure is shown once and treated as a cancel, so the
					// caller stops before downloading.
					CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.Confirm, Language.Error_DownloadFile);

					result = DialogResult.Cancel;
					break;
				}
			}

			return result;
		}

		/// <summary>
		/// Timing state shared by both progress handlers: the start of the current measuring window
		/// and the megabytes received when that window began.
		/// </summary>
		private static DateTime _startDt;
		private static DateTime _endDt;
		private static double _prevDownMB;

		private static async Task<bool> DownloadFile(string downloadUri, string localSaveFile)
		{
			// set timestamp
			_startDt = DateTime.Now;
			// Resets the speed window so the first rate is measured from the start of this
			// download.
			_prevDownMB = 0;

			AppBody.Instance.UpdateStateName(Language.DownloadName);

			try
			{
				var client = new WebClient();
				client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
				client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
				// Completes once the file is written, while the handlers wired above update the
				// UI; true is returned only when no exception was raised.
				await client.DownloadFileTaskAsync(new Uri(downloadUri), localSaveFile);
				return true;
			}
			catch (Exception)
			{
				CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.Confirm, Language.Error_DownloadFile);
				return false;
			}
		}

		private static void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Hides the file-name label when the transfer ends, whether it finished, failed or was
			// cancelled.
			AppBody.Instance.UpdateProgressFileNameLabel(false, string.Empty);
		}

		private static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			// Progress arrives in bytes and is converted to fractional megabytes for the size
			// label and the speed math.
			double clientDownLoadedMB = e.BytesReceived / 1024.0 / 1024.0;
			double clientTotalMB = e.TotalBytesToReceive / 1024.0 / 1024.0;

			AppBody.Instance.UpdateProgressbar(e.ProgressPercentage);
			AppBody.Instance.UpdateProgressFileNameLabel(true, string.Format(Language.DownloadFileName, "LuvPlace.zip"));
			AppBody.Instance.UpdateDownloadFileSizeLabel(clientDownLoadedMB, clientTotalMB);

			_endDt = DateTime.Now;
			// Seconds is the whole-second part of the span, so speed and remaining time are
			// recomputed about every two seconds rather than on every progress event.
			if ((_endDt - _startDt).Seconds > 1)
			{
				double seconds = (_endDt - _startDt).TotalSeconds;
				_startDt = DateTime.Now;

				// Megabytes gained in this window divided by its length; for example, 5 MB over
				// 2.5 s gives 2 MB/s.
				double downloadSpeed = (clientDownLoadedMB - _prevDownMB) / seconds;
				_prevDownMB = clientDownLoadedMB;

				AppBody.Instance.UpdateDownloadSpeedLabel(downloadSpeed);

				// Remaining megabytes divided by the current speed. Continuing the example, 96 MB
				// left at 2 MB/s is 48 s, which splits below into 0 h, 0 min, 48 s.
				var surplusSecond = (clientTotalMB - clientDownLoadedMB) / downloadSpeed;

				int hours = (int)(surplusSecond / 60 / 60);
				int min = (int)(surplusSecond / 60 % 60);
				int sec = (int)(surplusSecond % 60);
				AppBody.Instance.UpdateDownloadRemainTime(hours, min, sec);
			}
		}

		/// <summary>
		/// 下載版本資訊ini檔
		/// </summary>
		public static async Task DownLoadVersionData(string downloadUri, string localSaveFile)
		{
			try
			{
				WebClient client = new WebClient();
				// The download runs as a thread-pool task, and awaiting it brings any failure into
				// the catch below.
				var stringConnect = Task.Run(() => client.DownloadStringTaskAsync(new Uri(downloadUri)));
				await stringConnect;

				// Despite the .ini name, the response body is parsed as JSON.
				VersionInfo = JsonSerializer.Deserialize<VersionInfo>(stringConnect.Result);
			}
			catch (Exception)
			{
				MessageBox.Show(Language.Error_DownloadPatcherInfo);
				// Any download or parse failure ends the process right after the message.
				Environment.Exit(0);
			}
		}

		/// <summary>
		/// 資料下載完成
		/// </summary>
		private static async Task DownLoadDataComplete()
		{
			var updateState = Patcher.IsUpdate();
			// True for every update type except None and Patcher, so Inspection also marks the
			// game button as needing an update.
			bool isUpdateState = updateState != UpdateType.None && updateState != UpdateType.Patcher;

			if (updateState == UpdateType.Patcher)
			{
				// A patcher update replaces the patcher first; on success the application exits
				// from inside DownLoadPatcher.
				await Task.Run(() => DownLoadPatcher(false));
			}
			// 產品審查
			else if (updateState == UpdateType.Inspection)
			{
				// Answering No ends the process; any other answer continues to the button update.
				if (CustomMessageBoxUtility.Show(CustomMessageBox.ButtonType.Close, Language.Error_Inspection) == DialogResult.No)
				{
					Environment.Exit(0);
				}
			}

			AppBody.Instance.UpdateGameButtonUpdate(isUpdateState);
		}

		#endregion 取得資料

		#region 下載外網

		/// <summary>
		/// 下載Patcher
		/// </summary>
		public static async Task DownLoadPatcher(bool isReinstall)
		{
			AppBody.Instance.DownloadPatcher();
			_startDt = DateTime.Now;
			_prevDownMB = 0;

			try
			{
				var Path = Application.StartupPath;
				var FilePath = PatchServerUrl + "_Patcher.exe";
				var PatcherFile = Path + "/_Patcher.exe";
				var client = new WebClient();
				client.DownloadFileCompleted += new AsyncCompletedEventHandler(Patcher_DownloadFileCompleted);
				client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(Patcher_DownloadProgressChanged);
				// The file is saved as _Patcher.exe beside the running executable, and the swap
				// below happens only if that file exists.
				await client.DownloadFileTaskAsync(new Uri(FilePath), PatcherFile);

				string rootPath = Application.StartupPath;
				var sourcePath = rootPath + "/_Patcher.exe";
				if (File.Exists(sourcePath))
				{
					string delFile = rootPath + "/Patcher.exe";
					if (File.Exists(delFile))
					{
						// The running Patcher.exe is renamed to Delete.exe. An older Delete.exe is
						// removed first because File.Move throws when the destination exists.
						string deleteExeFile = rootPath + "/Delete.exe";
						if (File.Exists(deleteExeFile))
						{
							File.Delete(deleteExeFile);
						}
						File.Move(delFile, deleteExeFile);
					}

					var patcher = new FileInfo(sourcePath);
					if (patcher != null && patcher.Exists == true)
					{
						// The flags are set before Application.Exit, so code that runs after the
						// message loop ends can see that a restart was requested and in which
						// mode.
						IsRestart = true;
						IsReinstall = isReinstall;
						Application.Exit();
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are reported with the exception text, and the method returns without
				// exiting.
				MessageBox.Show(Language.Error_DownloadPatcher + "\n" + ex.Message);
			}
		}

		private static void Patcher_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			AppBody.Instance.UpdateProgressFileNameLabel(false, string.Empty);
		}

		/// <summary>
		/// Uses the same speed and remaining-time measurement as client_DownloadProgressChanged,
		/// but labels the progress with the patcher's file name.
		/// </summary>
		private static void Patcher_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			double clientDownLoadedMB = e.BytesReceived / 1024.0 / 1024.0;
			double clientTotalMB = e.TotalBytesToReceive / 1024.0 / 1024.0;

			AppBody.Instance.UpdateProgressbar(e.ProgressPercentage);
			AppBody.Instance.UpdateProgressFileNameLabel(true, string.Format(Language.DownloadFileName, "_Patcher.exe"));
			AppBody.Instance.UpdateDownloadFileSizeLabel(clientDownLoadedMB, clientTotalMB);

			_endDt = DateTime.Now;
			if ((_endDt - _startDt).Seconds > 1)
			{
				double seconds = (_endDt - _startDt).TotalSeconds;
				_startDt = DateTime.Now;

				double downloadSpeed = (clientDownLoadedMB - _prevDownMB) / seconds;
				_prevDownMB = clientDownLoadedMB;

				AppBody.Instance.UpdateDownloadSpeedLabel(downloadSpeed);

				var surplusSecond = (clientTotalMB - clientDownLoadedMB) / downloadSpeed;

				int hours = (int)(surplusSecond / 60 / 60);
				int min = (int)(surplusSecond / 60 % 60);
				int sec = (int)(surplusSecond % 60);
				AppBody.Instance.UpdateDownloadRemainTime(hours, min, sec);
			}
		}

		/// <summary>
		/// 下載外網檔案
		/// </summary>
		public static async void DownLoadFile(CheckBox autoGameStart, Action downloadComplete)
		{
			// 1. 檢查Download的檔案
			var checkTask = Task.Run(() => CheckDownloadFile(PatchServerUrl + "LuvPlace.zip"));
			// This method is async void, so callers can't await it; completion is signalled only
			// through downloadComplete.
			await checkTask;

			// Cancel covers an invalid or removable drive, too little space, or a failed size
			// check.
			if (checkTask.Result == DialogResult.Cancel)
				return;

			// 2. 下載外網檔案
			var downTask = Task.Run(() => DownloadFile(PatchServerUrl + "LuvPlace.zip", Application.StartupPath + "/LuvPlace.zip"));
			// Because of ConfigureAwait(false), everything after this point may run on a
			// thread-pool thread rather than the UI thread.
			await downTask.ConfigureAwait(false);

			// After a failed download the callback runs first, then the version data is fetched
			// again so the update button state is recomputed.
			if (!downTask.Result)
			{
				downloadComplete();

				await DownLoadInfoData();

				return;
			}

			// 3. 解壓縮檔案
			var zipTask = Task.Run(() => ZipUtility.ExtractZip());

			await zipTask;

			// A failed space check or extraction removes the archive, then restores the UI the
			// same way a failed download does.
			if (!zipTask.Result)
			{
				// 刪除解壓檔案
				if (File.Exists(Application.StartupPath + "/LuvPlace.zip"))
				{
					File.Delete(Application.StartupPath + "/LuvPlace.zip");
				}

				downloadComplete();
				
				await DownLoadInfoData();
				
				return;
			}

			// 4.資料下載完成
			RegstryUtility.SetValue("AppVersion", VersionInfo.AppVersion);

			// Runs after the registry holds the server's AppVersion, so CheckAppVersion finds a
			// match from here on.
			await DownLoadDataComplete();

			downloadComplete();

			// Launching the game exits the patcher if the game executable exists.
			if (autoGameStart.Checked)
			{
				ProgramUtilty.PlayGame();
			}
		}

		#endregion 下載外網
	}
}
