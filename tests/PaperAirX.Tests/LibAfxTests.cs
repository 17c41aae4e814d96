using System.IO;
using System.Linq;
using LibAfx;
using LibMappingData;
using LibMyType;
using Xunit;
using static LibMyType.MyType;

namespace PaperAirX.Tests
{
    // The LogWriter test changes the process-wide LogWriter, which other tests write to.
    [Collection("PaperAirX start")]
    public class LibAfxTests
    {
        [Fact]
        public void Ini_WriteThenRead_ReturnsLatestValueOrDefault()
        {
            string ini = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            Afx.AfxWriteIni("Scan", "Resolution", "300", ini);
            Afx.AfxWriteIni("Other", "Resolution", "100", ini);
            // Section and key names match regardless of case, so this overwrites the 300 rather
            // than adding a new entry.
            Afx.AfxWriteIni("scan", "resolution", "600", ini);

            Assert.Equal("600", Afx.AfxReadIni("Scan", "Resolution", "x", ini));
            Assert.Equal("100", Afx.AfxReadIni("Other", "Resolution", "x", ini));
            // A missing key returns the default that was passed in.
            Assert.Equal("none", Afx.AfxReadIni("Scan", "Missing", "none", ini));
        }

        [Fact]
        public void Memory_And64Bit_AreThisMachines()
        {
            long total = Afx.GetTotalMemoryInMiB();
            long available = Afx.GetPhysicalAvailableMemoryInMiB();
            Assert.True(total > 0);
            // Free memory must be at least 1 MiB and no more than the total.
            Assert.InRange(available, 1, total);
            // The test machine is expected to run a 64-bit OS.
            Assert.True(Afx.Is64BitOperatingSystem());
        }

        [Fact]
        public void ShareMemory_TwoInstancesSeeTheSameBlock()
        {
            using (MyMappingData writer = new MyMappingData())
            using (MyMappingData reader = new MyMappingData())
            {
                Assert.True(writer.InitShareMemory("PaperAirX.Tests.SMD"));
                // Both instances open the block by the same name; a different name would give a
                // separate block.
                Assert.True(reader.InitShareMemory("PaperAirX.Tests.SMD"));
                // Written through one instance and read through the other, which proves the memory
                // is shared.
                Assert.True(writer.SetShareMemory(new PaperAirSMD { ModelName = "AV50F", Procressbar1 = "40" }));

                PaperAirSMD smd = (PaperAirSMD)reader.GetShareMemory(typeof(PaperAirSMD));
                Assert.Equal("AV50F", smd.ModelName);
                Assert.Equal("40", smd.Procressbar1);
            }
        }

        [Fact]
        public void MappingFile_ReturnsTheFileBytes_AndRefusesEmptyOrMissingFiles()
        {
            string file = Path.GetTempFileName();
            // 10000 bytes counting 0 to 255 over and over, so a shifted or truncated copy fails
            // the comparison.
            byte[] data = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(file, data);
            using (MyMappingData map = new MyMappingData())
            {
                Assert.True(map.InitMappingFile(file));
                MemoryStream copy = new MemoryStream();
                map.GetMappingFileStream().CopyTo(copy);
                Assert.Equal(data, copy.ToArray());
            }

            // A running program's file can be read but not written.
            string program = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            using (MyMappingData map = new MyMappingData())
            {
                Assert.True(map.InitMappingFile(program));
                // The mapped stream covers the whole file.
                Assert.Equal(new FileInfo(program).Length, map.GetMappingFileStream().Length);
            }

            File.WriteAllBytes(file, new byte[0]);
            // An empty file cannot be mapped, so it is refused rather than mapped as zero bytes.
            Assert.False(new MyMappingData().InitMappingFile(file));
            Assert.False(new MyMappingData().InitMappingFile(file + ".missing"));
        }

        [Fact]
        public void LogWriter_AppendsOnlyWhenEnabled()
        {
            LogWriter.m_LogFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".log");
            try
            {
                // Written while logging is off, so it must not reach the file.
                LogWriter.LogWrite("dropped");
                LogWriter.m_Enable = true;
                LogWriter.LogWrite("first");
                LogWriter.LogWrite("second");
            }
            finally
            {
                // Reset in finally because LogWriter is shared with every other test in the
                // process.
                LogWriter.m_Enable = false;
            }

            string[] lines = File.ReadAllLines(LogWriter.m_LogFilePath);
            Assert.Equal(2, lines.Length);
            // Each line has a prefix and ends with ": " followed by the message.
            Assert.EndsWith(": first", lines[0]);
            Assert.EndsWith(": second", lines[1]);
        }
    }
}
