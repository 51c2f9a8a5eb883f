/*
 * Decides which update applies by checking, in order, DownLoadUtility.VersionInfo.IsInspection,
 * the patcher version and the app version. The result is both returned and kept in a static field.
 */
using System;
using System.Management;

namespace Patcher
{
    internal class Patcher
    {
        /// <summary>
        /// Holds None until IsUpdate runs, and every path through IsUpdate sets it to the value
        /// returned.
        /// </summary>
        public static UpdateType CurrentUpdateState;

        [Serializable]
        public class VersionInfo
        {
            public string PatcherVersion { get; set; }
            public string AppVersion { get; set; }
            public bool IsInspection { get; set; }
        }

        public enum UpdateType
        {
            None,
            Patcher,
            App,
            Inspection
        }

        public static UpdateType IsUpdate()
        {
            // Checked first, so Inspection wins even when versions differ;
            // DownLoadUtility.VersionInfo must be set before this call.
            if (DownLoadUtility.VersionInfo.IsInspection)
            {
                CurrentUpdateState = UpdateType.Inspection;
                return UpdateType.Inspection;
            }
            if (!RegstryUtility.CheckPatcherVersion())
            {
                CurrentUpdateState = UpdateType.Patcher;
                return UpdateType.Patcher;
            }
            if (!RegstryUtility.CheckAppVersion())
            {
                CurrentUpdateState = UpdateType.App;
                return UpdateType.App;
            }
            CurrentUpdateState = UpdateType.None;
            return UpdateType.None;
        }
    }
}
