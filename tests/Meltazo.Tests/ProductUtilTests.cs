/*
 * These tests check that RunCalnonoPatch launches the patch program only for the product that
 * needs it, and only once for each playback endpoint. The constructor points SHELL_FOLDERS_ROOT at
 * a new temporary folder, where the test later finds the ini file that records each patched
 * endpoint. The constructor also removes the launch log beside the test assembly. Because launches
 * are not awaited, the tests poll that log through WaitForLaunches or sleep before checking it.
 * Dispose clears the variable and deletes the folder.
 */
using System;
using System.IO;
using System.Threading;
using Meltazo;
using Xunit;

namespace Meltazo.Tests
{
    public class ProductUtilTests : IDisposable
    {
        private const String GUIDUoke = "C2576D4A-A62B-452A-A8C8-D735EDA77C17";
        private const String GUIDMars = "5D33F534-CD33-42BD-A875-394DE7396FA0";

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own empty folder.
        /// </summary>
        private String strRoot = Path.Combine(Path.GetTempPath(), "MeltazoShellFolders-" + Guid.NewGuid());
        private String strLogPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CTDM1.log");

        public ProductUtilTests()
        {
            Directory.CreateDirectory(strRoot);
            Environment.SetEnvironmentVariable("SHELL_FOLDERS_ROOT", strRoot);
            // File.Delete does nothing when the file is missing, so every test starts without a
            // log.
            File.Delete(strLogPath);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SHELL_FOLDERS_ROOT", null);
            Directory.Delete(strRoot, true);
        }

        [Fact]
        public void UokePatchRunsOncePerEndpoint()
        {
            ProductFile.Load("[Settings]", ProductFile.KeyLine + GUIDUoke);
            ProductUtil.RunCalnonoPatch("{endpoint-1}");
            Assert.Equal(new String[] { "DM-1" }, WaitForLaunches(1));
            // A repeated endpoint-1 adds no launch and endpoint-2 adds one, so two launches are
            // expected, not three.
            ProductUtil.RunCalnonoPatch("{endpoint-1}");
            ProductUtil.RunCalnonoPatch("{endpoint-2}");
            Assert.Equal(2, WaitForLaunches(2).Length);
            // The wait gives a launch that should not have happened time to reach the log before
            // its lines are counted.
            Thread.Sleep(500);
            Assert.Equal(2, File.ReadAllLines(strLogPath).Length);

            String[] arrIniFiles = Directory.GetFiles(strRoot, "USB_VID_041E_PID_322B.ini", SearchOption.AllDirectories);
            Assert.Single(arrIniFiles);
            byte[] arrBytes = File.ReadAllBytes(arrIniFiles[0]);
            // FF FE followed by '[' and a zero byte is a UTF-16 little-endian file opening with a
            // section header. Both endpoints read back as "1" under DM-1, which shows the second
            // write kept that encoding.
            Assert.Equal(new byte[] { 0xFF, 0xFE, (byte)'[', 0 }, new byte[] { arrBytes[0], arrBytes[1], arrBytes[2], arrBytes[3] });
            Assert.Equal("1", Util.GetIniFileString(arrIniFiles[0], "DM-1", "{endpoint-1}", ""));
            Assert.Equal("1", Util.GetIniFileString(arrIniFiles[0], "DM-1", "{endpoint-2}", ""));
        }

        [Fact]
        public void OtherProductRunsNoPatch()
        {
            ProductFile.Load("[Settings]", ProductFile.KeyLine + GUIDMars);
            ProductUtil.RunCalnonoPatch("{endpoint-1}");
            // Mars must launch nothing: after the wait there is no log and nothing under the
            // shell-folder root.
            Thread.Sleep(500);
            Assert.False(File.Exists(strLogPath));
            Assert.Empty(Directory.GetFileSystemEntries(strRoot));
        }

        /// <summary>
        /// The patch is started without waiting, so its log is read once it holds ACount lines.
        /// </summary>
        private String[] WaitForLaunches(int ACount)
        {
            // The loop polls up to 100 times at 50 ms, about 5 seconds. It then returns whatever
            // the log holds, or an empty array, so a missing launch fails the assertion instead of
            // hanging.
            for (int i = 0; i < 100; i++)
            {
                if (File.Exists(strLogPath) && (File.ReadAllLines(strLogPath).Length >= ACount))
                    break;
                Thread.Sleep(50);
            }
            return File.Exists(strLogPath) ? File.ReadAllLines(strLogPath) : new String[0];
        }
    }
}
