using System;
using System.IO;

namespace Patcher.Bootstrap
{
	/// <summary>
	/// A lock file in the folder, held open and locked for as long as the
	/// instance lives, so a second process started from the same folder is refused.
	/// </summary>
	internal sealed class SingleInstanceLock : IDisposable
	{
		private FileStream _lockFile;

		private SingleInstanceLock(FileStream lockFile)
		{
			_lockFile = lockFile;
		}

		public static bool TryAcquire(string directory, out SingleInstanceLock instance, out string error)
		{
			FileStream lockFile = null;
			try
			{
				lockFile = new FileStream(Path.Combine(directory, "Patcher.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				lockFile.Lock(0, 1);
				instance = new SingleInstanceLock(lockFile);
				error = null;
				return true;
			}
			catch (IOException e)
			{
				lockFile?.Dispose();
				instance = null;
				error = e.Message;
				return false;
			}
		}

		public void Dispose()
		{
			_lockFile?.Dispose();
			_lockFile = null;
		}
	}
}
