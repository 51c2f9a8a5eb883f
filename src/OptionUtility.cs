/*
 * Builds the list of resolutions shown in an options combo box and makes sure a chosen resolution
 * is stored in the registry under "OptionResolution". InitializeResolution resets the static
 * candidate list, then probes display device indexes until EnumDisplayDevices fails. For each
 * primary device it calls EnumModes. EnumModes reads that device's current mode through
 * GetDevmode, which gets the name from GetDeviceName and calls EnumDisplaySettings. It keeps the
 * candidates whose height fits, then restores the saved choice or seeds a default. EnumModes
 * relies on _resolutionDataList being filled first.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Contexts;
using System.Windows;
using System.Windows.Forms;

namespace Patcher
{
    /// <summary>
    /// オプションユーティリティクラス
    /// </summary>
    class OptionUtility
    {
        /// <summary>
        /// 表示解像度を格納しておくリスト
        /// </summary>
        static List<string> _resolutionDataList = new List<string>();
        /// <summary>
        /// 定数内包の構造体
        /// </summary>
        public struct DISPLAY_DEVICE
        {
            /// <summary>
            /// The call reads cb to learn the structure's byte size, so it must be set before every
            /// call; the constructor does this.
            /// </summary>
            public int cb;
            /// <summary>
            /// ByValTStr with SizeConst marshals the field as a fixed inline character buffer, so
            /// these sizes must match the native layout or every later field shifts.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string DeviceName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceString;
            public int StateFlags;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceID;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string DeviceKey;
            /// <summary>
            /// 初期化処理
            /// </summary>
            /// <param name="flags">フラグ</param>
            public DISPLAY_DEVICE(int flags)
            {
                // A struct constructor must assign every field before `this` can be handed to
                // Marshal.SizeOf at the end, so cb gets a temporary zero here.
                cb = 0;
                StateFlags = flags;
                DeviceName = new string(' ', 32);
                DeviceString = new string(' ', 128);
                DeviceID = new string(' ', 128);
                DeviceKey = new string(' ', 128);
                // Measured after all fields are assigned, this is the unmanaged size of the whole
                // structure, which EnumDisplayDevices reads from cb.
                cb = Marshal.SizeOf(this);
            }
        }
        /// <summary>
        /// 定数内包の構造体
        /// </summary>
        public struct DEVMODE
        {
            /// <summary>
            /// Fields follow the native order one for one because EnumDisplaySettings fills them by
            /// position; this code reads only dmPelsHeight.
            /// </summary>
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
        /// 端末内で取得できる物理ディスプレイデバイスの情報を取得する
        /// </summary>
        /// <param name="lpDevice">ディスプレイデバイスの名前[いらないらしい]</param>
        /// <param name="iDevNum">サーチ対象の物理ディスプレイの番号</param>
        /// <param name="lpDisplayDevice">メモリ確保用の構造体[いらないらしい]</param>
        /// <param name="dwFlags">フラグ</param>
        /// <returns>渡した番号の物理ディスプレイが検索できるかどうか</returns>
        [DllImport("User32.dll", EntryPoint = "EnumDisplayDevices")]
        private static extern bool EnumDisplayDevices(IntPtr lpDevice, int iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, int dwFlags);

        /// <summary>
        /// 渡した番号の物理ディスプレイの取りうる値のリストを取得する
        /// </summary>
        /// <param name="devName">ディスプレイデバイスの名前</param>
        /// <param name="modeNum">取得するディスプレイ値の番号</param>
        /// <param name="devMode">メモリ確保用の構造体</param>
        /// <returns>渡した番号のディスプレイ情報が検索出来たか</returns>
        [DllImport("User32.dll", EntryPoint = "EnumDisplaySettings")]
        private static extern bool EnumDisplaySettings(string devName, int modeNum, ref DEVMODE devMode);

        /// <summary>
        /// オプションに表示項目を追記する処理
        /// </summary>
        /// <param name="resolutionComboBox">表示項目のコンポーネント</param>
        public static void InitializeResolution(ComboBox resolutionComboBox)
        {
            // Cleared first so a second call does not append duplicates; the largest-to-smallest
            // order here sets the combo box order and decides which entry becomes the default.
            _resolutionDataList.Clear();
            _resolutionDataList.AddRange(new string[]
            {
                "3840 x 2160",
                "2560 x 1440",
                "1920 x 1080",
                "1600 x 900",
                "1280 x 720",
            });

            // One structure is reused for every index; each call overwrites its fields while cb
            // keeps its size.
            DISPLAY_DEVICE d = new DISPLAY_DEVICE(0);
            int devNum = 0;
            bool result = true;

            // Indexes are probed from 0 upward, and the loop stops at the first index
            // EnumDisplayDevices rejects.
            while (result)
            {
                result = EnumDisplayDevices(IntPtr.Zero, devNum, ref d, 0);
                if (result)
                {
                    // IsMainDevice queries the same index again with a fresh structure; each
                    // primary device that reaches EnumModes clears and refills the combo box.
                    if (IsMainDevice(devNum))
                    {
                        EnumModes(devNum, resolutionComboBox);  // 表示可能解像度を一覧で表示
                    }
                }
                devNum++;
            }
        }

        /// <summary>
        /// 指定したディスプレイ機器が出力できる解像度一覧を渡した項目に追記する処理
        /// </summary>
        /// <param name="devNum">指定する物理ディスプレイ機器番号</param>
        /// <param name="resolutionComboBox">表示項目のコンポーネント</param>
        static void EnumModes(int devNum, ComboBox resolutionComboBox)
        {
            // A null combo box is allowed, and then the method only seeds the saved registry
            // value.
            if (resolutionComboBox != null)
            {
                resolutionComboBox.Items.Clear();
            }

            // 対応解像度格納用のリスト
            List<string> resolutionList = new List<string>();

            // MODE_CURRENT asks for the display's current mode, not the modes it supports, so a
            // monitor running at 1920 x 1080 counts as 1080 tall even if it can show more.
            DEVMODE d = GetDevmode(devNum, MODE_CURRENT);   // 指定した物理ディスプレイがもつ

            foreach (var resolution in _resolutionDataList)
            {
                // Splitting "1920 x 1080" on 'x' gives "1920 " and " 1080", and int.Parse accepts
                // the surrounding spaces.
                string[] list = resolution.Split('x');
                // Only height is compared. At a current height of 1080, 3840 x 2160 and 2560 x
                // 1440 are dropped, while 1920 x 1080, 1600 x 900 and 1280 x 720 are kept. A
                // failed mode query leaves height zero, so nothing is kept.
                if (d.dmPelsHeight >= int.Parse(list[1]))
                {
                    resolutionList.Add(resolution);
                    if (resolutionComboBox != null)
                    {
                        resolutionComboBox.Items.Add(resolution);
                    }
                }
            }

            if (resolutionComboBox != null)
            {
                // With no items there is nothing to select, and the registry is left unchanged.
                if (resolutionComboBox.Items.Count > 0)
                {
                    int index = -1;
                    // A missing or empty saved value means no choice is stored yet, so a default
                    // is picked and written.
                    if (!RegstryUtility.TryGetRegistryValue("OptionResolution", out object value) || string.IsNullOrEmpty((string)value))
                    {
                        // Every entry in resolutionList already passed the height test, so the
                        // first one is saved and selected; it is the largest that fits, which is
                        // "1920 x 1080" for a 1080-tall display.
                        foreach (var resolution in resolutionList)
                        {
                            string[] list = resolution.Replace(" ", "").Split('x');
                            if (d.dmPelsHeight >= int.Parse(list[1]))
                            {
                                // The spaces removed before splitting are put back so the saved
                                // text matches the item format that FindString searches for.
                                string resolutionStr = list[0] + " x " + list[1];
                                RegstryUtility.SetValue("OptionResolution", resolutionStr);
                                index = resolutionComboBox.FindString(resolutionStr);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // FindString does a case-insensitive prefix match and returns -1 when
                        // nothing matches, for example a saved "3840 x 2160" on a 1080-tall
                        // display.
                        index = resolutionComboBox.FindString((string)value);
                    }
                    // On -1 the current selection stays as it is, and the saved value is not
                    // replaced.
                    if (index >= 0)
                    {
                        resolutionComboBox.SelectedIndex = index;
                    }
                }
            }
            else
            {
                // This repeats the default seeding without any control, so a value is stored even
                // when no combo box was given.
                if (!RegstryUtility.TryGetRegistryValue("OptionResolution", out object value) || string.IsNullOrEmpty((string)value))
                {
                    foreach (var resolution in resolutionList)
                    {
                        string[] list = resolution.Replace(" ", "").Split('x');
                        if (d.dmPelsHeight >= int.Parse(list[1]))
                        {
                            string resolutionStr = list[0] + " x " + list[1];
                            RegstryUtility.SetValue("OptionResolution", resolutionStr);
                            break;

                        }
                    }
                }
            }
        }

        /// <summary>
        /// 物理ディスプレイの対応値検索に置ける現在の値の番号
        /// </summary>
        const int MODE_CURRENT = -1;

        /// <summary>
        /// 指定したモニタが指定した番号の値を渡してくるメソッドの呼び出し部分
        /// </summary>
        /// <param name="devNum">新奇するディスプレイ機器の番号</param>
        /// <param name="modeNum">取得するディスプレイ値の番号</param>
        /// <returns>指定したモニタが指定した番号の値</returns>
        private static DEVMODE GetDevmode(int devNum, int modeNum)
        {
            // EnumDisplaySettings needs dmSize set to the structure's size.
            DEVMODE d = new DEVMODE { dmSize = (short)Marshal.SizeOf(typeof(DEVMODE)) };
            // The return value is ignored; on failure the structure is returned with height zero.
            EnumDisplaySettings(GetDeviceName(devNum), modeNum, ref d); // デバイス名,取得するモニタ値の番号,取得したモニタ値を格納する構造体
            return d;
        }
        /// <summary>
        /// 指定した物理ディスプレイのデバイス名を取得するメソッド
        /// </summary>
        /// <param name="devNum">指定する物理ディスプレイの番号</param>
        /// <returns>指定した物理ディスプレイのデバイス名</returns>
        private static string GetDeviceName(int devNum)
        {
            // A fresh structure guarantees cb holds the structure's size for this call.
            DISPLAY_DEVICE d = new DISPLAY_DEVICE(0);
            // The placeholder name makes EnumDisplaySettings fail, so GetDevmode returns a
            // DEVMODE with height zero and no resolution passes the height test.
            if (!EnumDisplayDevices(IntPtr.Zero, devNum, ref d, 0)) return "#error#";
            // Trim strips surrounding whitespace before the name is passed to EnumDisplaySettings.
            return d.DeviceName.Trim();
        }

        /// <summary>
        /// 渡した番号の物理ディスプレイが[プライマリ]ディスプレイか
        /// </summary> 
        /// <param name="devNum">物理ディスプレイの番号</param>
        /// <returns>渡したディスプレイがプライマリか</returns>
        private static bool IsMainDevice(int devNum)
        {
            DISPLAY_DEVICE d = new DISPLAY_DEVICE(0);
            // 0x04 is the StateFlags bit the Win32 API sets on the primary display device; a
            // failed call counts as not primary.
            return EnumDisplayDevices(IntPtr.Zero, devNum, ref d, 0) && (d.StateFlags & 0x04) != 0;
        }
    }
}
