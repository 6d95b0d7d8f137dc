using System;

namespace Jalrono.Util
{
    public static class SystemInfo
    {
        /// <summary>
        /// Whether the operating system is 64-bit, whatever the bitness of this process.
        /// </summary>
        public static bool Is64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }
    }
}
