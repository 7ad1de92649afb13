// Stand-in for the POS terminal that POS_Tool (src/PosTool/Form1.cs) downloads firmware, fonts and
// serial numbers to. It runs on one end of a socat pseudo-terminal pair (see stubs/pos-terminal.sh),
// answers the terminal's side of the protocol as Form1 speaks it (E3, E6, E9) and writes
// what it stores to <outdir>: extflash.bin, intflash.bin, sn.txt, and a log in terminal.log.
// Usage: mono PosTerminal.exe <device> <outdir>
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;

namespace PosTerminal
{
    internal static class Program
    {
        private const int STX = 0x02;
        private const int ACK = 0x06;
        private const int SN_LEN = 11;
        private const int TIMEOUT = 3000;

        private static readonly BlockingCollection<int> input = new BlockingCollection<int>();
        private static int pending = -1;
        private static FileStream output;
        private static StreamWriter log;
        private static string outDir;
        private static readonly MemoryStream extFlash = new MemoryStream();

        private static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono PosTerminal.exe <device> <outdir>");
                return 2;
            }
            outDir = args[1];
            Directory.CreateDirectory(outDir);
            log = new StreamWriter(Path.Combine(outDir, "terminal.log"), true);
            log.AutoFlush = true;

            // Separate streams for reading and writing, so that a blocked read never shares a
            // buffer with a write.
            FileStream inStream = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Thread reader = new Thread(() =>
            {
                try
                {
                    int b;
                    while ((b = inStream.ReadByte()) >= 0)
                    {
                        input.Add(b);
                    }
                }
                catch (IOException)
                {
                }
                Log("device closed");
                Environment.Exit(0);
            });
            reader.IsBackground = true;
            reader.Start();
            Log("listening on " + args[0] + ", output in " + outDir);

            while (true)
            {
                int b = ReadByte(Timeout.Infinite);
                switch (b)
                {
                    case 0x51:
                        Write(0x52);
                        Log("51 handshake, answered 52");
                        break;
                    case 0x54:
                        Write(0x10);
                        Log("54 model query, answered 10");
                        break;
                    case 0x50:
                        Log("50, no answer");
                        break;
                    case ACK:
                        break;
                    case STX:
                        ReadFrame();
                        break;
                    default:
                        Log(string.Format("unexpected byte {0:X2}, ignored", b));
                        break;
                }
            }
        }

        // Returns the next byte from the host, or -1 when none comes within timeout milliseconds.
        private static int ReadByte(int timeout)
        {
            int b = pending;
            if (b >= 0)
            {
                pending = -1;
                return b;
            }
            return input.TryTake(out b, timeout) ? b : -1;
        }

        // Reads the rest of a host frame after STX: command, 2-byte length, data, LRC.
        private static void ReadFrame()
        {
            int cmd = ReadByte(TIMEOUT);
            int hi = ReadByte(TIMEOUT);
            int lo = ReadByte(TIMEOUT);
            if (cmd < 0 || hi < 0 || lo < 0)
            {
                Log("frame header incomplete, dropped");
                return;
            }
            byte[] data = new byte[(hi << 8) | lo];
            int lrc = cmd ^ hi ^ lo;
            for (int i = 0; i < data.Length; i++)
            {
                int b = ReadByte(TIMEOUT);
                if (b < 0)
                {
                    Log(string.Format("{0:X2} frame incomplete ({1} of {2} bytes), dropped", cmd, i, data.Length));
                    return;
                }
                data[i] = (byte)b;
                lrc ^= b;
            }
            int got = ReadByte(TIMEOUT);
            bool lrcOk = got == lrc;
            switch (cmd)
            {
                case 0xE3:
                    Block(data, lrcOk);
                    break;
                case 0xE6:
                    WriteIntFlash(data, lrcOk);
                    break;
                case 0xE9:
                    UpdateSn(data, lrcOk);
                    break;
                default:
                    Log(string.Format("{0:X2} unknown command, {1} bytes, dropped", cmd, data.Length));
                    break;
            }
        }

        // The protocol has no reply for a bad E3 or E6 frame, so such a frame is logged and dropped
        // (the host then waits); nothing is stored.
        private static void Block(byte[] data, bool lrcOk)
        {
            if (!lrcOk || data.Length < 2)
            {
                Log(string.Format("E3 block, {0} bytes, LRC {1}, dropped", data.Length - 2, lrcOk ? "ok" : "wrong"));
                return;
            }
            int index = (data[0] << 8) | data[1];
            if (index == 0)
            {
                extFlash.SetLength(0);
                SendProgress(0xE3, 0x01);
            }
            extFlash.Write(data, 2, data.Length - 2);
            File.WriteAllBytes(Path.Combine(outDir, "extflash.bin"), extFlash.ToArray());
            Log(string.Format("E3 block {0}, {1} bytes, LRC ok, {2} bytes stored since block 0", index, data.Length - 2, extFlash.Length));
            SendFrame(0xE3);
        }

        private static void WriteIntFlash(byte[] data, bool lrcOk)
        {
            if (!lrcOk || data.Length != 4)
            {
                Log(string.Format("E6, {0} bytes, LRC {1}, dropped", data.Length, lrcOk ? "ok" : "wrong"));
                return;
            }
            long n = ((long)data[0] << 24) | ((long)data[1] << 16) | ((long)data[2] << 8) | data[3];
            if (n != extFlash.Length)
            {
                Log(string.Format("E6 length {0}, LRC ok, {1} bytes stored, verification 02", n, extFlash.Length));
                SendFrame(0xE6, 0x01, 0x02);
                return;
            }
            Log(string.Format("E6 length {0}, LRC ok, verification 00", n));
            SendFrame(0xE6, 0x01, 0x00);
            SendProgress(0xE6, 0x02);
            SendProgress(0xE6, 0x03);
            File.WriteAllBytes(Path.Combine(outDir, "intflash.bin"), extFlash.ToArray());
            Log(string.Format("internal flash written, {0} bytes", n));
        }

        private static void UpdateSn(byte[] data, bool lrcOk)
        {
            byte status = (byte)(!lrcOk ? 0x01 : data.Length != SN_LEN ? 0x02 : 0x00);
            if (status == 0x00)
            {
                File.WriteAllBytes(Path.Combine(outDir, "sn.txt"), data);
            }
            Log(string.Format("E9 SN \"{0}\", {1} bytes, LRC {2}, answered {3:X2}", Encoding.ASCII.GetString(data), data.Length, lrcOk ? "ok" : "wrong", status));
            SendFrame(0xE9, status);
        }

        // Reports a stage's progress, 0 to 100 in steps of 25, one frame a step.
        private static void SendProgress(byte cmd, byte stage)
        {
            for (int pp = 0; pp <= 100; pp += 25)
            {
                SendFrame(cmd, stage, (byte)pp);
            }
        }

        // Sends 02 cmd LL LL data and waits for the host's ACK before anything else is sent.
        private static void SendFrame(byte cmd, params byte[] data)
        {
            byte[] frame = new byte[4 + data.Length];
            frame[0] = STX;
            frame[1] = cmd;
            frame[2] = (byte)(data.Length >> 8);
            frame[3] = (byte)data.Length;
            Array.Copy(data, 0, frame, 4, data.Length);
            Write(frame);

            int b = ReadByte(TIMEOUT);
            if (b != ACK)
            {
                Log(b < 0 ? "no ACK from the host, going on" : string.Format("expected ACK, got {0:X2}", b));
                pending = b;
            }
        }

        private static void Write(params byte[] bytes)
        {
            output.Write(bytes, 0, bytes.Length);
            output.Flush();
        }

        private static void Log(string line)
        {
            line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + line;
            lock (log)
            {
                Console.WriteLine(line);
                log.WriteLine(line);
            }
        }
    }
}
