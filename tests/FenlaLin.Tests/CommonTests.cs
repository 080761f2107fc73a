/*
 * Unit tests for helpers that need no database: splitting a block text, float parsing, the most
 * recent data source kept per key, and EgLog's message filtering. The configuration and log tests
 * point their environment variables at a fresh temporary folder, so each run starts with nothing
 * saved, and they delete that folder afterwards.
 */
using System;
using System.IO;
using EgDbMgrCommon;
using EgDbMgrCommon.EgUtility;
using Xunit;

namespace FenlaLin.Tests
{
    public class CommonTests
    {
        [Fact]
        public void SplitBlkExt_SeparatesBlockNumberFromExtension()
        {
            EgOOSA_IO io = new EgOOSA_IO();
            int nBlock = 0;
            string szExt = null;
            io.SplitBlkExt("123A   ", ref nBlock, ref szExt);
            Assert.Equal(123, nBlock);
            Assert.Equal("A", szExt);

            // The text is trimmed first, so "  45   " becomes "45": both characters are digits,
            // the block becomes 45 and the extension is what follows them, the empty string.
            io.SplitBlkExt("  45   ", ref nBlock, ref szExt);
            Assert.Equal(45, nBlock);
            Assert.Equal("", szExt);
        }

        [Fact]
        public void ConvertStringToFloat_ParsesQuotedNumbersAndRejectsText()
        {
            cUtility utility = new cUtility();
            float f = -1;
            Assert.True(utility.ConvertStringToFloat(" \"12.5\" ", ref f));
            Assert.Equal(12.5f, f);
            // A text with no number gives false, and the output is expected to be reset to 0
            // rather than keep the 12.5 from before.
            Assert.False(utility.ConvertStringToFloat("Miocene", ref f));
            Assert.Equal(0f, f);
        }

        [Fact]
        public void MruDataSource_IsKeptBetweenInstances()
        {
            string szFolder = Path.Combine(Path.GetTempPath(), "FenlaLinCfg" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("EG_CONFIG_DIR", szFolder);
            try
            {
                cUtility first = new cUtility { CFG_Filename = "PALEO.ini" };
                first.Set_MRU_DataSource("PALEO", "/data/paleo");
                first.Set_MRU_DataSource("OWNERSHIP", "/data/own");

                // A second instance reads what the first one saved under the same file name, and a
                // key that was never set gives the empty string.
                cUtility second = new cUtility { CFG_Filename = "PALEO.ini" };
                Assert.Equal("/data/paleo", second.Get_MRU_DataSource("PALEO"));
                Assert.Equal("/data/own", second.Get_MRU_DataSource("OWNERSHIP"));
                Assert.Equal("", second.Get_MRU_DataSource("LEASE"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("EG_CONFIG_DIR", null);
                Directory.Delete(szFolder, true);
            }
        }

        [Fact]
        public void EgLog_WritesOnlyWhileDiagnosticsOnAndNotSuspended()
        {
            string szFolder = Path.Combine(Path.GetTempPath(), "FenlaLinLog" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("EG_LOG_DIR", szFolder);
            EgLog log = new EgLog(true, "Import", "Test");
            // The variable is cleared right after construction, yet the log still lands in that
            // folder, so the folder is fixed when the log is made.
            Environment.SetEnvironmentVariable("EG_LOG_DIR", null);
            log.LogMsg("hidden");
            log.Diagnostics = true;
            log.LogMsg("first message");
            log.LogMsg("stamped", 1);
            log.isSuspended = true;
            log.LogMsg("suspended");

            // Only two lines are expected: the message sent before Diagnostics was on and the one
            // sent while suspended are dropped, and the second argument 1 puts a date and time in
            // front.
            string[] lines = File.ReadAllLines(Path.Combine(szFolder, "Import.log"));
            Directory.Delete(szFolder, true);
            Assert.Equal(2, lines.Length);
            Assert.Equal("Test: first message", lines[0]);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d Test: stamped$", lines[1]);
        }
    }
}
