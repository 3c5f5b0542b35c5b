/*
 * These xUnit tests run the built InstallHelper.exe as a child process under mono and check only
 * the text it writes to standard output. Each test calls Run with command-line arguments and
 * asserts that an expected message appears in the captured output, covering usage, argument errors
 * and directory checks.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace InstallHelper {
    public class ProgramTests {
        // Runs InstallHelper.exe under mono as an installer does, with standard input closed.
        private static string Run(params string[] args) {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstallHelper.exe");
            // The exe path is quoted so a base directory with spaces stays one argument.
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args)) {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(startInfo)) {
                // With input closed, any read of standard input by the program sees end of stream
                // instead of blocking.
                process.StandardInput.Close();
                // Output is read to the end before WaitForExit so a full output pipe cannot stall
                // the child while the test waits.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void NoParameterListsSupportedActionParameters() {
            string output = Run();
            Assert.Contains("You must specify at least one Action Parameter", output);
            Assert.Contains("\t/grantfullaccess" + Environment.NewLine, output);
            Assert.Contains("\t/grantfullaccessDataMeasureCommonAppData" + Environment.NewLine, output);
        }

        [Fact]
        public void UnrecognizedParameterIsNamedLowerCased() {
            // "/Unknown" comes back as "/unknown", so the program lower-cases parameters before
            // matching.
            Assert.Contains("InstallHelper Error: The Parameter '/unknown' is not a recognized parameter.", Run("/Unknown"));
        }

        [Fact]
        public void GrantFullAccessWithoutPathShowsFormat() {
            Assert.Contains("GrantAccess option must be in format:  '/grantfullaccess {path}'", Run("/grantfullaccess"));
        }

        [Fact]
        public void GrantFullAccessToMissingDirectoryFails() {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Assert.Contains(string.Format("The Directory [{0}] does not exist.", dir), Run("/grantfullaccess", dir));
        }

        [Fact]
        public void GrantFullAccessToExistingDirectoryReachesItsAcl() {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            try {
                // Mixed-case "/GrantFullAccess" still reaches the ACL step, past the existence
                // check, where mono reports the platform error.
                Assert.Contains(string.Format("Error granting full permissions to directory: {0}:  Operation is not supported on this platform.", dir), Run("/GrantFullAccess", dir));
            } finally {
                // In finally, so the temporary directory is removed even when the assertion fails.
                Directory.Delete(dir);
            }
        }

        [Fact]
        public void GrantFullAccessCommonAppDataTargetsProgramSubFolder() {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"AlraLio\eXact DataMeasure");
            Assert.Contains(string.Format("The Directory [{0}] does not exist.", dir), Run("/grantfullaccessDataMeasureCommonAppData"));
        }
    }
}
