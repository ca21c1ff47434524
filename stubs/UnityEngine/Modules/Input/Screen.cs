// Stand-in for the Unity engine (device module): Screen, Resolution, SleepTimeout and SystemInfo. The
// screen is a fixed 1920x1080 window that SetResolution changes; the system facts come from this machine.
using System;

namespace UnityEngine
{
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum FullScreenMode { ExclusiveFullScreen = 0, FullScreenWindow = 1, MaximizedWindow = 2, Windowed = 3 }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString() { return string.Format("{0} x {1} @ {2}Hz", width, height, refreshRate); }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class Screen
    {
        private static int width_ = 1920;
        private static int height_ = 1080;
        private static ScreenOrientation orientation_ = ScreenOrientation.LandscapeLeft;

        public static int width { get { return width_; } }
        public static int height { get { return height_; } }
        public static float dpi { get; set; } = 96f;
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static bool showCursor { get; set; } = true;
        public static Rect safeArea { get { return new Rect(0f, 0f, width_, height_); } }

        public static ScreenOrientation orientation
        {
            get { return orientation_; }
            set
            {
                orientation_ = value;
                bool portrait = value == ScreenOrientation.Portrait || value == ScreenOrientation.PortraitUpsideDown;
                bool landscape = value == ScreenOrientation.LandscapeLeft || value == ScreenOrientation.LandscapeRight;
                if ((portrait && width_ > height_) || (landscape && height_ > width_)) { int w = width_; width_ = height_; height_ = w; }
            }
        }

        /// <summary>
        /// refreshRate is always 60 here, whereas Unity reports the display's actual rate.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width_, height = height_, refreshRate = 60 }; } }
        /// <summary>
        /// Lists only the current size, unlike Unity, which returns every mode the monitor
        /// supports.
        /// </summary>
        public static Resolution[] resolutions { get { return new[] { currentResolution }; } }

        /// <summary>
        /// Takes effect at once in this stub, so width and height change immediately; Unity applies
        /// a new resolution only after the current frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            width_ = width;
            height_ = height;
            fullScreen = fullscreen;
        }

        /// <summary>
        /// preferredRefreshRate is ignored here, and in the FullScreenMode overload below too,
        /// while Unity tries to use it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { SetResolution(width, height, fullscreen); }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode, int preferredRefreshRate = 0)
        {
            SetResolution(width, height, fullscreenMode != FullScreenMode.Windowed);
            fullScreenMode = fullscreenMode;
        }
    }

    public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
    public enum OperatingSystemFamily { Other = 0, MacOSX = 1, Windows = 2, Linux = 3 }

    public sealed class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";

        // Stable for this machine: a hash of its name and user.
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName);
                byte[] hash = System.Security.Cryptography.SHA1.HashData(bytes);
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }

        // As Unity gives it on a desktop: "product (maker)" from the machine's DMI data where it can be read.
        public static string deviceModel
        {
            get
            {
                string Read(string f) { try { return System.IO.File.ReadAllText("/sys/class/dmi/id/" + f).Trim(); } catch (Exception) { return null; } }
                return (Read("product_name") ?? "Desktop PC") + " (" + (Read("sys_vendor") ?? "unknown") + ")";
            }
        }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return System.Runtime.InteropServices.RuntimeInformation.OSDescription; } }

        public static OperatingSystemFamily operatingSystemFamily
        {
            get
            {
                if (OperatingSystem.IsWindows()) return OperatingSystemFamily.Windows;
                if (OperatingSystem.IsMacOS()) return OperatingSystemFamily.MacOSX;
                if (OperatingSystem.IsLinux()) return OperatingSystemFamily.Linux;
                return OperatingSystemFamily.Other;
            }
        }

        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// Gives the architecture name, such as X64, where Unity gives the processor's model name.
        /// </summary>
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        /// <summary>
        /// Always 0 here; Unity reports the processor speed in MHz.
        /// </summary>
        public static int processorFrequency { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return "None"; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsDeviceVendorID { get { return 0; } }
        public static int graphicsMemorySize { get { return 0; } }
        public static int graphicsShaderLevel { get { return 50; } }
        public static bool graphicsMultiThreaded { get { return false; } }
        public static int maxTextureSize { get { return 16384; } }
        public static bool supportsShadows { get { return true; } }
        public static bool supportsImageEffects { get { return true; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static bool supportsLocationService { get { return false; } }
        public static float batteryLevel { get { return -1f; } }
        public static BatteryStatus batteryStatus { get { return BatteryStatus.Unknown; } }
    }

    public enum BatteryStatus { Unknown = 0, Charging = 1, Discharging = 2, NotCharging = 3, Full = 4 }
}
