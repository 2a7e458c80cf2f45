/*
 * Tests the cabinet extractor against a real cabinet built by running the gcab tool, which must be
 * on the path. MakeCabinet returns a fresh folder holding only package.cab, and each test deletes
 * that folder at its end. The tests cover extracting one named file, extracting every file, and
 * getting false for a file missing from the cabinet or a file that is no cabinet.
 */
using System.Diagnostics;
using System.IO;
using VelmeTro.Utils;
using Xunit;

namespace VelmeTro.Tests
{
    public class Part008Tests
    {
        // A cabinet made with gcab in a fresh folder: firmware.dld (a firmware package description) and readme.txt.
        private static string MakeCabinet()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "firmware.dld"), "<package version=\"2.1\"/>");
            File.WriteAllText(Path.Combine(dir, "readme.txt"), "read me");
            // "-c" creates package.cab from the two files in the working directory.
            ProcessStartInfo info = new ProcessStartInfo("gcab", "-c package.cab firmware.dld readme.txt");
            info.WorkingDirectory = dir;
            info.UseShellExecute = false;
            using (Process gcab = Process.Start(info))
                gcab.WaitForExit();
            // With the sources gone, any extracted file can only have come from the cabinet.
            File.Delete(Path.Combine(dir, "firmware.dld"));
            File.Delete(Path.Combine(dir, "readme.txt"));
            return dir;
        }

        [Fact]
        public void DecompressSingleFileExtractsOnlyTheNamedFileFromTheFirmwarePackage()
        {
            // The temp target folder does not exist beforehand; the test expects the extraction to
            // create it.
            string dir = MakeCabinet();
            // the firmware update joins its paths with backslashes
            Assert.True(new DecompressCAB().DecompressSingleFile(dir + "\\package.cab", dir + "\\temp", "firmware.dld"));
            Assert.Equal("<package version=\"2.1\"/>", File.ReadAllText(Path.Combine(dir, "temp", "firmware.dld")));
            // Only the named file is extracted, so readme.txt must be absent.
            Assert.False(File.Exists(Path.Combine(dir, "temp", "readme.txt")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DecompressAllFilesExtractsEveryFile()
        {
            string dir = MakeCabinet();
            Assert.True(new DecompressCAB().DecompressAllFiles(Path.Combine(dir, "package.cab"), Path.Combine(dir, "all")));
            Assert.Equal("read me", File.ReadAllText(Path.Combine(dir, "all", "readme.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "all", "firmware.dld")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DecompressIsFalseForAFileNotInTheCabinetAndForAFileThatIsNoCabinet()
        {
            string dir = MakeCabinet();
            DecompressCAB cab = new DecompressCAB();
            // A name that is not in the cabinet gives false rather than an exception.
            Assert.False(cab.DecompressSingleFile(Path.Combine(dir, "package.cab"), dir, "missing.dld"));
            File.WriteAllText(Path.Combine(dir, "plain.cab"), "not a cabinet");
            // A text file with a .cab name is rejected with false as well.
            Assert.False(cab.DecompressAllFiles(Path.Combine(dir, "plain.cab"), dir));
            Directory.Delete(dir, true);
        }
    }
}
