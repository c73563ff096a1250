using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lorvolin.Dormenex.Tests
{
    /// <summary>
    /// Writes the device file that the stand-in of Dormenex.dll reads and points DORMENEX_DEVICE at it.
    /// </summary>
    internal static class DeviceFile
    {
        internal static void Use(params string[] lines)
        {
            string path = Path.Combine(Path.GetTempPath(), "dormenex-test-device.txt");
            File.WriteAllLines(path, lines);
            Environment.SetEnvironmentVariable("DORMENEX_DEVICE", path);
        }
    }
}
