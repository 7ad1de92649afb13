/*
 * Runs xunit tests that drive the POS tool's form against a StandInTerminal on a serial port, then
 * check the form's status text and what the terminal stored and logged. Most tests open a fresh
 * terminal and form, select the terminal's port in drpComList, add a file and press btnCom.
 * Download then waits for the m_threadMonitor worker to end and checks that the port is closed and
 * the controls are enabled again. Private members are read and called by name through the
 * FormDriver helpers Get, Call, AddFile, WaitFor and Status. The tests expect a .bin file to reach
 * internal flash, a .fon file to reach external flash only, and a .txt file to be sent as a serial
 * number.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using serial;
using Xunit;
using static PosTool.Tests.FormDriver;

namespace PosTool.Tests
{
    public class DownloadTests
    {
        static string MakeFile(string name, byte[] content)
        {
            // A fresh directory per call keeps the exact file name the tests depend on and lets
            // two files with the same name exist side by side.
            string dir = Path.Combine(Path.GetTempPath(), "pos-tool-files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        static byte[] RandomBytes(int length)
        {
            byte[] data = new byte[length];
            // Seeded with the length, so the same length gives the same bytes on every run and a
            // failure can be repeated.
            new Random(length).NextBytes(data);
            return data;
        }

        static Form1 FormOn(StandInTerminal terminal)
        {
            // Uses CreateForm rather than new Form1, so on Mono the polling reader thread is
            // started too.
            Form1 form = Program.CreateForm();
            form.Show();
            ComboBox ports = Get<ComboBox>(form, "drpComList");
            ports.SelectedItem = terminal.Port;
            // Confirms the port was selected before any download starts.
            Assert.Equal(terminal.Port, ports.SelectedItem);
            return form;
        }

        // Presses Download and waits until the worker has closed the port and ended.
        static void Download(Form1 form, string path)
        {
            AddFile(form, path);
            Get<Button>(form, "btnCom").PerformClick();
            // The worker field is null until the press creates the thread; this wait must come
            // first, or the IsAlive lambda below would dereference null.
            WaitFor(() => Get<Thread>(form, "m_threadMonitor") != null, "the download thread");
            WaitFor(() => !Get<Thread>(form, "m_threadMonitor").IsAlive, "the download of " + path);
            Assert.False(form.ComDevice.IsOpen);
            Assert.Equal("Download", Get<Button>(form, "btnCom").Text);
            Assert.True(Get<Button>(form, "btnBrowse").Enabled);
            Assert.True(Get<ComboBox>(form, "drpComList").Enabled);
        }

        [Fact]
        public void FirmwareReachesInternalFlash()
        {
            // Two full blocks of 8064 bytes plus a 3872-byte third block; numbered from 0, the
            // last block is logged as "E3 block 2, 3872 bytes".
            byte[] firmware = RandomBytes(8064 * 2 + 3872);
            using (StandInTerminal terminal = new StandInTerminal())
            using (Form1 form = FormOn(terminal))
            {
                Download(form, MakeFile("firmware.bin", firmware));
                Assert.Equal("Update Firmware Finish", Status(form));
                Assert.Equal(firmware, terminal.Stored("intflash.bin"));
                Assert.Contains("E3 block 2, 3872 bytes, LRC ok", terminal.Log);
            }
        }

        [Fact]
        public void FontReachesExternalFlashOnly()
        {
            byte[] font = RandomBytes(9000);
            using (StandInTerminal terminal = new StandInTerminal())
            using (Form1 form = FormOn(terminal))
            {
                Download(form, MakeFile("font.fon", font));
                // The status stops at the copy stage at 100%, and the terminal log has no E6 line,
                // so a font never reaches the internal-flash write.
                Assert.Equal("Copy Firmware....100%", Status(form));
                Assert.Equal(font, terminal.Stored("extflash.bin"));
                Assert.DoesNotContain("E6", terminal.Log);
                Assert.Null(terminal.Stored("intflash.bin"));
            }
        }

        [Fact]
        public void SerialNumberIsStoredAndAWrongLengthRefused()
        {
            using (StandInTerminal terminal = new StandInTerminal())
            using (Form1 form = FormOn(terminal))
            {
                // The content is 11 followed by 11 characters; the assertions show those 11
                // characters stored as the serial number. The same characters after 12 give SN Len
                // Error.
                Download(form, MakeFile("sn.txt", Encoding.ASCII.GetBytes("11SN123456789")));
                Assert.Equal("Update SN Success", Status(form));
                Assert.Equal("SN123456789", Encoding.ASCII.GetString(terminal.Stored("sn.txt")));

                // Cleared so that the second download sends only the bad file and not the first
                // one again.
                Get<myCheckedListBox>(form, "checkedlistboxFileList").Items.Clear();
                Download(form, MakeFile("badsn.txt", Encoding.ASCII.GetBytes("12SN123456789")));
                Assert.Equal("SN Len Error", Status(form));
                // Only one E9 frame appears in the log, so the wrong length was refused by the
                // tool before anything was sent to the terminal.
                Assert.Single(terminal.Log.Split('\n'), line => line.Contains(" E9 "));
            }
        }

        [Fact]
        public void StopClosesThePort()
        {
            using (StandInTerminal terminal = new StandInTerminal())
            using (Form1 form = FormOn(terminal))
            {
                AddFile(form, MakeFile("firmware.bin", RandomBytes(100)));
                // Flow-control index 1 gives the XOnXOff handshake, as the assert after opening
                // checks.
                Get<ComboBox>(form, "drpFlow").SelectedIndex = 1;
                Button button = Get<Button>(form, "btnCom");
                button.PerformClick();
                WaitFor(() => button.Text == "Stop", "the port to open");
                Assert.True(form.ComDevice.IsOpen);
                Assert.Equal(System.IO.Ports.Handshake.XOnXOff, form.ComDevice.Handshake);
                // A press while the button reads Stop closes the port at once; the worker's end is
                // awaited separately below.
                button.PerformClick();
                Assert.False(form.ComDevice.IsOpen);
                Assert.Equal("Download", button.Text);
                Assert.Equal("[" + terminal.Port + "]Ready", Status(form));
                Assert.True(Get<ComboBox>(form, "drpComList").Enabled);
                WaitFor(() => !Get<Thread>(form, "m_threadMonitor").IsAlive, "the download thread to stop");

                // Stop while the worker waits on a terminal that no longer answers: the worker
                // ends before the port closes.
                button.PerformClick();
                // The 50 line in the terminal log shows the tool has started its handshake.
                WaitFor(() => terminal.Log.Contains("50, no answer"), "the handshake");
                terminal.Signal("STOP");
                Thread.Sleep(1000);
                button.PerformClick();
                terminal.Signal("CONT");
                // Checked right after CONT: the worker had already ended and the port was closed
                // during the second press, while the terminal was silent.
                Assert.False(Get<Thread>(form, "m_threadMonitor").IsAlive);
                Assert.False(form.ComDevice.IsOpen);
                Assert.Equal("Download", button.Text);
            }
        }

        [Fact]
        public void ReceiveEventsDuringTheHandshakeLeaveItsRepliesAlone()
        {
            // Uses new Form1 and its own reader without the 10 ms sleep, so the receive handler
            // runs as soon as bytes arrive, on every platform.
            using (StandInTerminal terminal = new StandInTerminal())
            using (Form1 form = new Form1())
            {
                form.Show();
                Get<ComboBox>(form, "drpComList").SelectedItem = terminal.Port;
                // Hands arriving bytes to the receive handler at once, as DataReceived does.
                new Thread(() =>
                {
                    while (!form.IsDisposed)
                    {
                        try
                        {
                            if (form.ComDevice.IsOpen && form.ComDevice.BytesToRead > 0)
                            {
                                form.SerialDataRecv(form.ComDevice, null);
                            }
                        }
                        catch
                        {
                        }
                    }
                }).Start();
                string path = MakeFile("sn.txt", Encoding.ASCII.GetBytes("11SN123456789"));
                for (int i = 1; i <= 3; i++)
                {
                    Get<myCheckedListBox>(form, "checkedlistboxFileList").Items.Clear();
                    Download(form, path);
                    Assert.Equal("Update SN Success", Status(form));
                    // Each download adds two 51 handshake lines, so the counts are 2, 4 and 6.
                    // Every download still ends in success although the receive handler also reads
                    // the port.
                    Assert.Equal(2 * i, terminal.Log.Split('\n').Count(line => line.Contains("51 handshake")));
                }
            }
        }

        [Fact]
        public void BlockFrameArrivesWithItsIndexAndLrc()
        {
            byte[] block = RandomBytes(8064);
            using (StandInTerminal terminal = new StandInTerminal())
            using (Form1 form = FormOn(terminal))
            {
                Assert.Equal(0, form.SerialOpen());
                // 8071 bytes for an 8064-byte block: the terminal reads STX, the command, two
                // length bytes, two index bytes (index 0 here), the data and one LRC byte, which
                // adds 7.
                Assert.Equal(8071, Call(form, "procotol_send", (byte)0xe3, 0, block, block.Length));
                WaitFor(() => Get<bool>(form, "WriteExFlash_OK"), "the block to be stored");
                // SerialOpen was called directly and no worker owns the port, so the test closes
                // it itself.
                form.ComDevice.Close();
                Assert.Contains("E3 block 0, 8064 bytes, LRC ok", terminal.Log);
                Assert.Equal(block, terminal.Stored("extflash.bin"));
            }
        }

        [Fact]
        public void AReplySplitOverTwoReadsIsHandledWhole()
        {
            using (StandInTerminal terminal = new StandInTerminal())
            using (Form1 form = FormOn(terminal))
            using (FileStream line = new FileStream(terminal.Line, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1))
            {
                Assert.Equal(0, form.SerialOpen());
                // The reply 02 E9 00 01 00 (STX, E9, length 1, status 00) is the frame the
                // terminal's UpdateSn sends for a good number. It arrives in two writes 200 ms
                // apart, so success shows the form joined both reads into one frame.
                line.Write(new byte[] { 0x02, 0xe9, 0x00 }, 0, 3);
                line.Flush();
                Thread.Sleep(200);
                line.Write(new byte[] { 0x01, 0x00 }, 0, 2);
                line.Flush();
                WaitFor(() => Get<bool>(form, "WriteSN_OK"), "the SN reply", 5);
                Assert.Equal("Update SN Success", Status(form));
                form.ComDevice.Close();
            }
        }
    }
}
