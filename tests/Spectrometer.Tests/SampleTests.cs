/*
 * Runs the sample console program as a child process under mono and checks its exit code and
 * printed text. RunSample sets SPECTROMETER_STUB_COUNT in the child's environment, closes its
 * input, reads all of its output, and then waits up to 30 seconds for it to exit. Each test picks
 * a count and matches the captured text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Spectrometer.Tests
{
    /// <summary>
    /// The console sample run as a process under mono.
    /// </summary>
    public class SampleTests
    {
        private static int RunSample(string spectrometers, out string output)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleAPL.exe");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // Only the child's environment gets this variable, so the test process is left
            // unchanged.
            info.EnvironmentVariables["SPECTROMETER_STUB_COUNT"] = spectrometers;
            using (Process process = Process.Start(info))
            {
                // Closing standard input at once means any read by the sample sees end of input
                // instead of blocking the test.
                process.StandardInput.Close();
                // All output is read before WaitForExit, so the child never stalls on a full
                // output pipe while the test waits for it.
                output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(30000));
                return process.ExitCode;
            }
        }

        [Fact]
        public void Sample_PrintsFiveCapturesOf288Words()
        {
            string output;
            Assert.Equal(0, RunSample("1", out output));
            // With Multiline, ^ and $ anchor each line, so a match is one whole line of exactly
            // 288 four-digit uppercase hex words, each followed by a space.
            Assert.Equal(5, Regex.Matches(output, "^([0-9A-F]{4} ){288}$", RegexOptions.Multiline).Count);
            Assert.Equal(5, Regex.Matches(output, "Stop Capture").Count);
        }

        [Fact]
        public void Sample_WithoutSpectrometer_ReportsInitializeError()
        {
            string output;
            // With "0" as the count, the sample must exit with code 1 and print the initialise
            // error.
            Assert.Equal(1, RunSample("0", out output));
            Assert.Contains("Error code 0x0003: Dll Can not be Initialized.", output);
        }
    }
}
