/*
 * Starts the built USBTest.exe as a child process with a fixed argument order (three leading
 * values, source file, device count, name and folder pairs, section, log path) and checks the exit
 * code, the copied files and the log lines. An exit code of 1 means pass and 0 means fail. Each
 * test builds its source and device folders under its own temporary folder. LanguageTests load the
 * shipped Language.xml through CLanguage and compare the texts returned for each language.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace USBTest
{
    /// <summary>
    /// Runs the built USBTest.exe under mono (each run ends the process in Load) and reads its
    /// exit code, log and copies. The display comes from the test command (xvfb-run -a).
    /// </summary>
    public class RunTests : IDisposable
    {
        /// <summary>
        /// Four levels up from the test binary's folder; ExeDir and LanguageTests.Xml are both
        /// built from this path.
        /// </summary>
        internal static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        static readonly string ExeDir = Path.Combine(Root, "src/bin/Debug/net48");
        static readonly string ExeLog = Path.Combine(ExeDir, "log.txt");
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own folder, and
        /// Dispose deletes it with everything inside.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory("usbtest").FullName;

        public void Dispose() => Directory.Delete(dir, true);

        static int Run(params string[] args)
        {
            // Without CAP_DAC_OVERRIDE root meets read-only files and folders as a bench user does.
            var info = new ProcessStartInfo("setpriv") { UseShellExecute = false, ArgumentList = { "--bounding-set=-dac_override", "mono", Path.Combine(ExeDir, "USBTest.exe") } };
            // Each value goes in as its own argv entry after the exe path, so empty strings and
            // paths need no quoting.
            foreach (string a in args) info.ArgumentList.Add(a);
            // Lets mono resolve the backslash in the path returned by Source.
            info.Environment["MONO_IOMAP"] = "all";
            using var p = Process.Start(info);
            // Waits at most 60 seconds; a run that takes longer fails the test instead of blocking
            // it.
            Assert.True(p.WaitForExit(60000), "USBTest did not end");
            return p.ExitCode;
        }

        string Source()
        {
            Directory.CreateDirectory(Path.Combine(dir, "ref"));
            File.WriteAllBytes(Path.Combine(dir, "ref/a.bin"), new byte[] { 1, 2, 3, 250, 0, 7 });
            // Joins the last part with a backslash, e.g. "<dir>/ref\a.bin", so every run that uses
            // this source also passes a mixed-separator path.
            return dir + "/ref\\a.bin";
        }

        string Device(string name) => Directory.CreateDirectory(Path.Combine(dir, name)).FullName;

        string[] Log(string path = null) => File.ReadAllLines(path ?? Path.Combine(dir, "log.txt"));

        [Fact]
        public void TwoDevicesPass()
        {
            string[] args = { "16777215", "English", "60", Source(), "2", "USB1", Device("usb1"), "USB2", Device("usb2"), "Storage", dir + "/log.txt" };
            // Wraps each value as ["value"], e.g. "2" becomes ["2"]; the run must still pass and
            // copy to both folders.
            Assert.Equal(1, Run(Array.ConvertAll(args, a => "[\"" + a + "\"]")));
            byte[] source = File.ReadAllBytes(Path.Combine(dir, "ref/a.bin"));
            Assert.Equal(source, File.ReadAllBytes(Path.Combine(dir, "usb1/a.bin")));
            Assert.Equal(source, File.ReadAllBytes(Path.Combine(dir, "usb2/a.bin")));
            Assert.EndsWith("[Storage] Result: Test pass.", Log()[^1]);
        }

        [Fact]
        public void MissingDeviceFailsAndOthersAreStillCopied()
        {
            // The first device folder does not exist; the log counts devices from 0, so "0 copy
            // exception" is USB1, and USB2 must still get its copy.
            Assert.Equal(0, Run("", "", "", Source(), "2", "USB1", dir + "/gone", "USB2", Device("usb2"), "Storage", dir + "/log.txt"));
            Assert.True(File.Exists(Path.Combine(dir, "usb2/a.bin")));
            Assert.Contains(Log(), l => l.EndsWith("info: 0 copy exception"));
            Assert.DoesNotContain(Log(), l => l.Contains("1 copy exception"));
            Assert.EndsWith("Result: Test fail.", Log()[^1]);
        }

        [Fact]
        public void ReadOnlySourceIsComparedAndReadOnlyDeviceWithEarlierCopyFails()
        {
            string source = Source(), usb1 = Device("usb1");
            File.WriteAllText(Path.Combine(usb1, "a.bin"), "earlier");
            // usb1 becomes read and execute only, so the earlier a.bin cannot be replaced. The
            // source is made read-only so the test also shows it can still be read for the
            // comparison.
            File.SetUnixFileMode(usb1, UnixFileMode.UserRead | UnixFileMode.UserExecute);
            File.SetUnixFileMode(Path.Combine(dir, "ref/a.bin"), UnixFileMode.UserRead);
            Assert.Equal(0, Run("", "", "", source, "2", "USB1", usb1, "USB2", Device("usb2"), "Storage", dir + "/log.txt"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "ref/a.bin")), File.ReadAllBytes(Path.Combine(dir, "usb2/a.bin")));
            Assert.Contains(Log(), l => l.EndsWith("info: 0 copy exception"));
            // USB2 copied correctly, so its comparison must not fail even though the overall
            // result is a fail.
            Assert.DoesNotContain(Log(), l => l.Contains("1 compare fail"));
            Assert.EndsWith("Result: Test fail.", Log()[^1]);
        }

        [Fact]
        public void MissingSourceFails()
        {
            Assert.Equal(0, Run("", "", "", dir + "/none.bin", "1", "USB1", Device("usb1"), "Storage", dir + "/log.txt"));
            // The missing path is written in parentheses at the end of the last log line.
            Assert.EndsWith("Error: Source file not exist.(" + dir + "/none.bin)", Log()[^1]);
        }

        [Fact]
        public void EmptySourceIsLoggedInGivenLog()
        {
            Assert.Equal(0, Run("", "", "", "", "1", "USB1", Device("usb1"), "Section1", dir + "/log.txt"));
            // The log must hold exactly one line, under the section named in the arguments.
            Assert.EndsWith("[Section1] Error: Source file not set.", Assert.Single(Log()));
        }

        [Fact]
        public void NoArgumentsLogBesideExe()
        {
            // The shared log beside the exe is deleted first, so the single-line check sees only
            // this run.
            File.Delete(ExeLog);
            Assert.Equal(0, Run());
            Assert.EndsWith("[Storage] Error: Source file not set.", Assert.Single(Log(ExeLog)));
        }

        [Fact]
        public void TooFewArgumentsLogNothing()
        {
            File.Delete(ExeLog);
            // The log path is left out (ten values instead of eleven), so nothing may be logged
            // beside the exe and nothing copied.
            Assert.Equal(0, Run("", "", "", Source(), "1", "USB1", Device("usb1"), "Storage"));
            Assert.False(File.Exists(ExeLog));
            Assert.False(File.Exists(Path.Combine(dir, "usb1/a.bin")));
        }
    }

    public class LanguageTests
    {
        static readonly string Xml = Path.Combine(RunTests.Root, "src/Language.xml");

        static CLanguage Read(string path, string language)
        {
            var lan = new CLanguage();
            lan.InitLanguage(path, language);
            return lan;
        }

        [Theory]
        [InlineData("English", "Pass", "Fail", "Cancel", "USB Test")]
        [InlineData("", "Pass", "Fail", "Cancel", "USB Test")]
        [InlineData("Chinese", "通过", "失败", "取消", "USB测试")]
        public void ShippedTexts(string language, string pass, string fail, string cancel, string test)
        {
            CLanguage lan = Read(Xml, language);
            Assert.Equal(new[] { pass, fail, cancel, test }, new[] { lan.GetResultPass(), lan.GetResultFail(), lan.GetResultCancel(), lan.GetButtonTest() });
            // Text indices 0 to 8 must all be filled for every language listed above.
            for (int i = 0; i < 9; i++) Assert.False(string.IsNullOrEmpty(lan.GetString(i)));
        }

        [Fact]
        public void UnknownLanguageLeavesTextsUnset()
        {
            // A language that is not in the file leaves the texts null.
            Assert.Null(Read(Xml, "Klingon").GetResultPass());
        }

        [Fact]
        public void MissingFileGivesEmptyTexts()
        {
            // A missing file gives empty strings, not null.
            CLanguage lan = Read(Xml + ".none", "English");
            Assert.Equal("", lan.GetResultPass());
            Assert.Equal("", lan.GetLabelNotice());
        }
    }
}
