/*
 * Starts one bash script per instance and blocks until the script prints its ready line, giving
 * each test its own device path, line name and output directory. Tests read what the terminal
 * stored through Log and Stored, pause or resume it with Signal, and Dispose stops the script.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace PosTool.Tests
{
    // Runs stubs/pos-terminal.sh: a pty pair with /dev/ttyUSB<n> for Form1 and the stand-in
    // terminal on the other end, writing what it stores to OutDir.
    sealed class StandInTerminal : IDisposable
    {
        static int next = 40;
        public readonly string Port;
        public readonly string Line;
        public readonly string OutDir;
        readonly Process script;

        public StandInTerminal()
        {
            // Interlocked.Increment on the shared counter makes the first instance use 41, giving
            // /dev/ttyUSB41 and /tmp/pos-terminal-41.
            int n = Interlocked.Increment(ref next);
            Port = "/dev/ttyUSB" + n;
            Line = "/tmp/pos-terminal-" + n;
            OutDir = Path.Combine(Path.GetTempPath(), "pos-terminal-test-" + n);
            // Output and a device path left from an earlier run are removed, so Log and Stored see
            // only this run.
            if (Directory.Exists(OutDir))
            {
                Directory.Delete(OutDir, true);
            }
            File.Delete(Port);
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
            {
                // BaseDirectory ends in a slash, so it is trimmed first; otherwise
                // GetDirectoryName would return the same folder and the walk up would not advance.
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            ProcessStartInfo start = new ProcessStartInfo("bash", root + "/stubs/pos-terminal.sh " + n + " " + OutDir);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            ManualResetEvent ready = new ManualResetEvent(false);
            script = Process.Start(start);
            script.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("POS terminal ready"))
                {
                    ready.Set();
                }
            };
            // Lines are read only from here on, after the handler is attached, so the ready line
            // cannot be missed.
            script.BeginOutputReadLine();
            script.BeginErrorReadLine();
            if (!ready.WaitOne(20000))
            {
                Dispose();
                Assert.Fail("the stand-in terminal did not start on " + Port);
            }
        }

        public string Log
        {
            get { return File.ReadAllText(Path.Combine(OutDir, "terminal.log")); }
        }

        public byte[] Stored(string name)
        {
            string path = Path.Combine(OutDir, name);
            // Null means the terminal has not written that file.
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        // Sends the stand-in terminal a signal: STOP leaves the host unanswered, CONT resumes it.
        public void Signal(string signal)
        {
            // The trailing space after Line keeps the pattern for /tmp/pos-terminal-41 from also
            // matching /tmp/pos-terminal-410.
            Process.Start("pkill", "-" + signal + " -f \"PosTerminal.exe " + Line + " \"").WaitForExit();
        }

        public void Dispose()
        {
            // TERM goes to the bash script, then the test waits up to ten seconds for it to exit.
            Process.Start("kill", "-TERM " + script.Id).WaitForExit();
            script.WaitForExit(10000);
        }
    }
}
