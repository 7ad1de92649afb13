/*
 * Downloads firmware, font and serial-number files to a POS terminal over a serial port, driven
 * from a Windows Forms dialog. The start button copies the checked files into dicsel and starts
 * DownloadThread. That thread opens the port, runs the byte handshake in DnHandShake, sends each
 * file by its extension, then closes the port. Frames go out through procotol_send and send.
 * Replies arrive on the SerialPort event thread through SerialDataRecv and SerialDealBuf, whose
 * handlers acknowledge them and set the *_OK flags that the worker polls in sleep loops.
 * m_bShouldStop, set by SerialClose, ends those polling loops. Status text and progress pass
 * through Invoke in ShowMsg and ShowProgress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

namespace serial
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills the port list and picks default settings. Selecting the first port updates
        /// labelDnStatus through drpComList_SelectedValueChanged, and selecting the language
        /// switches every caption.
        /// </summary>
        public Form1()
        {
            InitializeComponent();
            // Only ports present at start-up appear here. drpComList_MouseClick rebuilds the list
            // later.
            drpComList.Items.AddRange(SerialPort.GetPortNames());
            if (drpComList.Items.Count > 0)
            {
                drpComList.SelectedIndex = 0;
                btnCom.Enabled = true;
            }
            // These are indexes into the designer lists. Index 11 is "115200", and index 0 gives
            // no parity, 8 data bits, 1 stop bit and no flow control.
            drpBaudRate.SelectedIndex = 11;
            drpParity.SelectedIndex = 0;
            drpDataBits.SelectedIndex = 0;
            drpStopBits.SelectedIndex = 0;
            drpFlow.SelectedIndex = 0;
            // Index 1 is English. Moving from no selection raises SelectedIndexChanged, so
            // change_show rewrites all captions straight away.
            drpLanguage.SelectedIndex = 1;
            // Lets the download and receive threads write to controls directly. SerialOpen,
            // SerialClose, DnLoadFile and the error labels depend on this instead of Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;
        }


        /// <summary>
        /// These are the command bytes of the device protocol. The 0x5x values are single bytes
        /// exchanged in DnHandShake. The 0xEx values go in byte 1 of an STX frame, where
        /// SerialDealBuf also reads them back from replies.
        /// </summary>
        private const int SHAKE_REQUEST = 0x51;
        private const int SHAKE_REPLY = 0x52;
        private const int CMD_POS_NAME = 0x54;
        private const int CMD_POS_NAME_REPLY = 0x10;
        private const int CMD_TRASHY = 0x50;
        private const int ACK = 0x06;
        private const int STX = 0x02;
        private const int CMD_ENQ = 0xe1;
        private const int CMD_DOWNLOAD_MON = 0xe3;
        private const int CMD_RUN_AT_SDRAM = 0xe4;
        private const int CMD_WRITE_TO_FLASH = 0xe6;
        private const int CMD_CLEAR_FAT = 0xe7;
        private const int CMD_ERASE_SEK = 0xe8;
        private const int CMD_UPDATE_SN = 0xe9;
        private const int CMD_UPDATE_EXSN = 0xea;
        private const int CMD_UPDATE_MACADDR = 0xeb;
        private const int CMD_WRITE_CFGFILE_TO_FLASH = 0xed;
        private const int CMD_DOWNLOAD_CFGFILE = 0xec;
        private const int CMD_READ_INFO = 0xee;

        /// <summary>
        /// These are reply status values. Several share 0x01 because each is read only in the
        /// context of its own command byte.
        /// </summary>
        private const int REP_OK = 0x00;
        private const int REP_MON_SIGN_ERR = 0x01;
        private const int REP_MON_LEN_ERR = 0x02;
        private const int REP_SN_ERR = 0x01;
        private const int REP_EXSN_ERR = 0x01;
        private const int REP_GRAY_ERR = 0x01;
        private const int REP_SN_INVALID = 0x02;
        private const int REP_MAC_ERR = 0x01;
        private const int REP_READ_ERR = 0x01;
        private const int REP_READ_NEXT = 0xF0;
        private const int REP_CFGFILE_ERR = 0x01;

        /// <summary>
        /// A message code passed to ShowMsg for handshake progress rather than written to the port.
        /// </summary>
        private const int CMDSELF_HANDSHAKE = 0xD1;

        private const int SN_LEN = 11;
        private const int EXSN_LEN = 19;

        /// <summary>
        /// These flags are set by the reply handlers on the receive thread and polled by the
        /// download thread. Each download step clears the ones it waits for before sending.
        /// </summary>
        private Boolean EraseExFlash_OK = false;
        private Boolean WriteExFlash_OK = false;
        private Boolean EraseInFlash_OK = false;
        private Boolean WriteInFlash_OK = false;
        private Boolean WriteSN_OK = false;

        /// <summary>
        /// When true, DownloadMonitor sends each block through compress.encode instead of raw.
        /// </summary>
        private Boolean bCompress = false;

        /// <summary>
        /// Set to 1 for ".fon" files, so DownloadMonitor skips the internal-flash write that
        /// follows a ".bin" download.
        /// </summary>
        private int g_iIsFont = 0;

        /// <summary>
        /// Maps a file name, as shown in the list, to its full path. btnBrowse_Click keeps names
        /// unique, so a second file with the same name from another folder is ignored.
        /// </summary>
        private Dictionary<string, string> dic = new Dictionary<string, string>();
        /// <summary>
        /// Holds the checked subset of dic for the current run, rebuilt on each start.
        /// </summary>
        private Dictionary<string, string> dicsel = new Dictionary<string, string>();

        public SerialPort ComDevice = new SerialPort();

        /// <summary>
        /// The largest slice handed to one SerialPort.Write call in send.
        /// </summary>
        private int MAXBUFSIZE = 1024;

        private ByteQueue queue = new ByteQueue();

        /// <summary>
        /// The reassembly buffer for SerialDataRecv. iRecvLen counts the bytes gathered so far. A
        /// read that would run past its 8192 bytes throws and is reported as ERROR4.
        /// </summary>
        public byte[] recvbuf = new byte[8192];
        private int iRecvLen = 0;
        private Thread m_threadMonitor;
        /// <summary>
        /// Polled by recv, DnHandShake, the wait loops and DownloadThread. SerialClose sets it to
        /// true, and btnCom_Click clears it before a run.
        /// </summary>
        public bool m_bShouldStop;
        /// <summary>
        /// While true, SerialDataRecv leaves incoming bytes on the port so recv can read the
        /// single-byte handshake replies.
        /// </summary>
        private bool m_bHandShake = false;
        /// <summary>
        /// ShowMsg sets this inside its Invoke: 0 for a success or progress message, -1 otherwise.
        /// WriteIntoIntFlash reads it afterwards to decide on the final message.
        /// </summary>
        private int iResult = 0;


        /// <summary>
        /// Each click on the port box rescans the ports and selects the first one. Clearing the
        /// items drops the old selection, so a port that has disappeared can't stay chosen.
        /// </summary>
        private void drpComList_MouseClick(object sender, MouseEventArgs e)
        {
            drpComList.Items.Clear();
            drpComList.Items.AddRange(SerialPort.GetPortNames());
            if (drpComList.Items.Count > 0)
            {
                drpComList.SelectedIndex = 0;
                btnCom.Enabled = true;
            }
        }



        private void drpLanguage_SelectedChanged(object sender, EventArgs e)
        {
            change_show();
        }
        /// <summary>
        /// Rewrites every caption for the selected language: index 0 is Chinese, any other index is
        /// English. It runs on each language change.
        /// </summary>
        private void change_show()
        {
            this.Text = "POS_Tool 1.0.7";
            if (drpLanguage.SelectedIndex == 0)
            {
                tabPage1.Text = "固件下载";
                label10.Text = "文件列表:";
                DeleteSelItemToolStripMenuItem.Text = "删除选择项";
                DeleteAllItemToolStripMenuItem.Text = "删除所有项";
                btnBrowse.Text = "选择文件";
                btnCom.Text = "开始下载";
                tabPage2.Text = "通讯设置";
                groupBox2.Text = "语言选择";
                groupBox1.Text = "通讯设置";
                label6.Text = "流控位";
                label5.Text = "校验位";
                label4.Text = "停止位";
                label3.Text = "数据位";
                label2.Text = "波特率";
                label1.Text = "选择串口";

                label7.Text = "POS文件下载";
                label8.Text = "[支持多选下载]";

            }
            else
            {
                tabPage1.Text = "Firmware Download";
                label10.Text = "File List:";
                DeleteSelItemToolStripMenuItem.Text = "DeleteSelItem";
                DeleteAllItemToolStripMenuItem.Text = "DeleteAllItem";
                btnBrowse.Text = "Browse";
                btnCom.Text = "Download";
                tabPage2.Text = "Settings";
                groupBox2.Text = "Language";
                groupBox1.Text = "Communication";
                label6.Text = "Flow Control";
                label5.Text = "Parity Bit";
                label4.Text = "Stop Bit";
                label3.Text = "Data Bit";
                label2.Text = "Baud Rate";
                label1.Text = "Serial Port";
                label7.Text = "POS File Download";
                label8.Text = "[Support multiple downloads]";
            }

            // The ready text is only shown when at least one port is listed, since SelectedItem is
            // read here.
            if (drpComList.Items.Count > 0)
            {
                if (drpLanguage.SelectedIndex == 0)
                {
                    labelDnStatus.Text = "[" + drpComList.SelectedItem.ToString() + "]准备就绪";
                }
                else
                {
                    labelDnStatus.Text = "[" + drpComList.SelectedItem.ToString() + "]Ready";
                }
            }


        }


        /// <summary>
        /// Shows the chosen port as ready, or a no-port notice when the list is empty.
        /// </summary>
        private void drpComList_SelectedValueChanged(object sender, EventArgs e)
        {

            if (drpComList.Items.Count > 0)
            {
                if (drpLanguage.SelectedIndex == 0)
                {
                    labelDnStatus.Text = "[" + drpComList.SelectedItem.ToString() + "]准备就绪";
                }
                else
                {
                    labelDnStatus.Text = "[" + drpComList.SelectedItem.ToString() + "]Ready";
                }
            }
            else
            {
                if (drpLanguage.SelectedIndex == 0)
                {
                    labelDnStatus.Text = "[无串口]";
                }
                else
                {
                    labelDnStatus.Text = "[COM is NULL]";
                }
            }
        }

        private void tabPage2_Click(object sender, EventArgs e)
        {

        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The same button starts and stops. With the port closed it starts a download thread, and
        /// with the port open it stops the run. It first clears the highlight and selection left by
        /// an earlier run.
        /// </summary>
        private void btnCom_Click(object sender, EventArgs e)
        {

            checkedlistboxFileList.highlightIndex = -1;
            checkedlistboxFileList.SelectedIndex = -1;
            checkedlistboxFileList.Invalidate();
            if (!ComDevice.IsOpen)
            {

                // Nothing starts unless at least one file is checked.
                if (checkedlistboxFileList.CheckedIndices.Count < 1)
                {
                    if (drpLanguage.SelectedIndex == 0)
                    {
                        labelDnStatus.Text = "请选择1个下载项";
                    }
                    else
                    {
                        labelDnStatus.Text = "Please select file";
                    }

                    return;
                }

                // dicsel follows the order of CheckedIndices, which is list order, so files
                // download top to bottom. Each checked entry is looked up by its text in dic.
                dicsel.Clear();
                for (int i = 0; i < checkedlistboxFileList.CheckedIndices.Count; i++)
                {
                    string txt = checkedlistboxFileList.Items[checkedlistboxFileList.CheckedIndices[i]].ToString();

                    for (int j = 0; j < dic.Count; j++)
                    {
                        KeyValuePair<string, string> kv = dic.ElementAt(j);
                        if (kv.Key == txt)
                        {
                            dicsel.Add(kv.Key, kv.Value);
                        }
                    }

                }


                // The flag is cleared before the thread starts, because SerialClose left it set at
                // the end of the previous run.
                m_bShouldStop = false;
                m_threadMonitor = new Thread(new ThreadStart(DownloadThread));

                // A background thread does not keep the process alive if the form closes
                // mid-download.
                m_threadMonitor.IsBackground = true;

                m_threadMonitor.Start();

            }
            else
            {
                // The port being open means a run is active. SerialClose sets m_bShouldStop and
                // waits for the thread before closing the port.
                try
                {
                    btnCom.Enabled = false;
                    SerialClose();
                    if (drpLanguage.SelectedIndex == 0)
                    {
                        labelDnStatus.Text = "[" + drpComList.Text + "]准备就绪";
                    }
                    else
                    {
                        labelDnStatus.Text = "[" + drpComList.Text + "]Ready";
                    }

                }
                catch (Exception ee)
                {
                    labelDnStatus.Text = "ERROR1:" + ee.Message;
                }
                btnCom.Enabled = true;
            }
        }

        /// <summary>
        /// Locks or unlocks the port settings, the file list and the browse button during a run.
        /// btnCom and drpLanguage stay usable, so the user can stop a run or change the language.
        /// </summary>
        public void EnableCtrl(bool bEnable)
        {
            drpComList.Enabled = bEnable;
            drpBaudRate.Enabled = bEnable;
            drpParity.Enabled = bEnable;
            drpDataBits.Enabled = bEnable;
            drpStopBits.Enabled = bEnable;
            drpFlow.Enabled = bEnable;
            checkedlistboxFileList.Enabled = bEnable;
            btnBrowse.Enabled = bEnable;
        }

        /// <summary>
        /// Opens the port with the settings from the second tab and returns 0, or shows the error
        /// and returns -1. It runs on the download thread from DownloadThread. On success it locks
        /// the settings and turns the button into a stop button.
        /// </summary>
        public int SerialOpen()
        {
            // A port that is already open counts as success, and the settings are left unchanged.
            if (ComDevice.IsOpen)
            {
                return 0;
            }
            if (drpComList.Items.Count == 0)
            {
                if (drpLanguage.SelectedIndex == 0)
                {
                    labelDnStatus.Text = "[无串口]";
                }
                else
                {
                    labelDnStatus.Text = "[COM is NULL]";
                }

                return -1;
            }

            try
            {
                // The text of each list entry is parsed, so "115200" becomes a baud rate of
                // 115200.
                ComDevice.PortName = drpComList.SelectedItem.ToString();
                ComDevice.BaudRate = Convert.ToInt32(drpBaudRate.SelectedItem.ToString());
                // The parity list order None, Odd, Even, Mark, Space matches the Parity enum
                // values 0 to 4.
                ComDevice.Parity = (Parity)drpParity.SelectedIndex;
                ComDevice.DataBits = Convert.ToInt32(drpDataBits.SelectedItem.ToString());
                // The stop-bit text is parsed as an integer and cast, so "1" gives StopBits.One
                // and "2" gives StopBits.Two.
                ComDevice.StopBits = (StopBits)Convert.ToInt32(drpStopBits.SelectedItem.ToString());
                // The flow list order matches the Handshake enum values 0-2.
                ComDevice.Handshake = (Handshake)drpFlow.SelectedIndex;
                // Detaching first keeps one handler however often the port is opened, also after
                // an open that failed.
                ComDevice.DataReceived -= new SerialDataReceivedEventHandler(SerialDataRecv);
                ComDevice.DataReceived += new SerialDataReceivedEventHandler(SerialDataRecv);
                // With this timeout, a Write blocked for 500 ms throws, and send turns that into a
                // return of 0.
                ComDevice.WriteTimeout = 500;
                ComDevice.Open();
                // Reassembly starts empty for each opened port, so no partial frame carries over
                // from an earlier session.
                iRecvLen = 0;
            }
            catch (Exception ee)
            {
                labelDnStatus.Text = "ERROR2:" + ee.Message;
                return -1;
            }

            if (drpLanguage.SelectedIndex == 0)
            {
                labelDnStatus.Text = "[" + drpComList.Text + "]准备就绪";
                btnCom.Text = "停止";
            }
            else
            {
                labelDnStatus.Text = "[" + drpComList.Text + "]Ready";
                btnCom.Text = "Stop";
            }
            // Locks the settings only after the port is open. The error returns above leave the
            // controls enabled.
            EnableCtrl(false);

            return 0;
        }

        /// <summary>
        /// Ends a run: stops the download thread, closes the port and restores the idle UI.
        /// btnCom_Click calls it from the UI thread, and DownloadThread calls it from the download
        /// thread in its Done stage. It returns 0 in every case.
        /// </summary>
        public int SerialClose()
        {

            if (ComDevice.IsOpen)
            {
                // Setting this first makes recv, DnHandShake and the *_OK wait loops return, so
                // the thread can reach its end.
                m_bShouldStop = true;

                // This waits for the download thread to end, unless that thread itself calls
                // SerialClose through DownLoadDone. Stopping relies on m_bShouldStop being polled
                // by recv and the wait loops. The wait pumps messages, so that a worker or receive
                // handler blocked in Invoke can finish before the port closes.
                while (Thread.CurrentThread != m_threadMonitor && m_threadMonitor.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }



                try
                {
                    if (ComDevice.IsOpen)
                    {
                        ComDevice.Dispose();
                        ComDevice.Close();

                    }
                }
                catch (Exception ee)
                {
                    labelDnStatus.Text = "ERROR3:" + ee.Message;
                }
            }
            // The half-second pause comes before the controls unlock, so a new run can't reopen
            // the port immediately after it closed.
            Thread.Sleep(500);
            EnableCtrl(true);
            progressbarDown.Value = 0;

            if (drpLanguage.SelectedIndex == 0)
            {
                btnCom.Text = "开始下载";
            }
            else
            {
                btnCom.Text = "Download";
            }

            return 0;
        }

        /// <summary>
        /// Collects bytes from the port into recvbuf until a whole frame is present, then passes a
        /// copy to SerialDealBuf.
        /// </summary>
        public void SerialDataRecv(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // This runs on the SerialPort event thread, not the UI thread, so the handlers
                // below must marshal through Invoke or rely on CheckForIllegalCrossThreadCalls
                // being off. The handshake replies are left to recv, which polls for them.
                if (m_bHandShake)
                {
                    return;
                }
                // Every byte waiting now is read in one call and appended after the iRecvLen bytes
                // already held.
                int bytesCount = ComDevice.BytesToRead;
                if (bytesCount > 0)
                {
                    // A frame may arrive over several reads, so the bytes gather in recvbuf until
                    // its length field is covered. Once a stop is requested, nothing more is
                    // handled.
                    ComDevice.Read(recvbuf, iRecvLen, bytesCount);
                    if (!ComDevice.IsOpen || m_bShouldStop)
                    {
                        return;
                    }
                    iRecvLen += bytesCount;
                    // A reply may start with an ACK byte before its STX. In that case the frame
                    // header begins at index 1.
                    int iStx = recvbuf[0] == ACK ? 1 : 0;
                    // Waits while the buffer starts with STX but doesn't yet hold the 4-byte
                    // header plus the payload named by the big-endian length in bytes 2-3.
                    // Example: ACK, STX, 0xE3, 0x00, 0x02 gives iStx 1 and length 2, so 1 + 4 + 2
                    // = 7 bytes are needed. Data not starting with STX is passed on at once.
                    if (iRecvLen > iStx && recvbuf[iStx] == STX && (iRecvLen < iStx + 4 || iRecvLen < iStx + 4 + ((recvbuf[iStx + 2] << 8) | recvbuf[iStx + 3])))
                    {
                        return;
                    }
                    // The copy lets recvbuf be refilled from index 0 while the handlers work on
                    // this frame.
                    byte[] buf = new byte[iRecvLen];
                    Array.Copy(recvbuf, buf, iRecvLen);
                    iRecvLen = 0;
                    SerialDealBuf(buf, buf.Length);
                }
            }
            catch (Exception ee)
            {
                labelDnStatus.Text = "ERROR4:" + ee.Message;
            }
        }

        /// <summary>
        /// Strips an optional leading ACK and sends the frame to its handler by command byte. It
        /// returns 0 when handled, -1 for an unknown command or a missing STX, and -2 for a lone
        /// ACK.
        /// </summary>
        public int SerialDealBuf(byte[] bufin, int len)
        {
            // A single ACK carries no frame. It is checked first so that bufin[1] is never read on
            // a one-byte buffer.
            if (bufin[0] == ACK && len == 1)
            {
                Thread.Sleep(10);
                return -2;
            }

            byte[] buf;

            if (bufin[0] == ACK && bufin[1] == STX)
            {
                buf = new byte[len - 1];
                Array.Copy(bufin, 1, buf, 0, len - 1);

            }
            else if (bufin[0] == STX)
            {
                buf = bufin;

            }
            else
            {
                return -1;
            }

            // buf[1] is the command byte that the device echoes from the request it answers.
            switch (buf[1])
            {
                case CMD_DOWNLOAD_MON:
                    CmdDealDownMon(buf);
                    break;
                case CMD_WRITE_TO_FLASH:
                    CmdDealWriteIntoFlash(buf);
                    break;
                case CMD_UPDATE_SN:
                    CmdDealUpdateSn(buf);
                    break;


                default:
                    return -1;
            }

            return 0;
        }

        /// <summary>
        /// Shows a status message for a command, a status and a value, in the current language. It
        /// returns 0 in every case; the outcome goes to iResult instead.
        /// </summary>
        public int ShowMsg(byte cmd, byte sta, byte value)
        {
            // Invoke runs the delegate on the UI thread and blocks the calling thread until it
            // finishes. So iResult is set before ShowMsg returns, and SerialClose must pump
            // messages while it waits.
            labelDnStatus.Invoke(new EventHandler(delegate
         {
             // Starts at -1, so only the branches that assign 0 count as success. Any unknown
             // command or status leaves -1.
             iResult = -1;
             switch (cmd)
             {
                 case CMDSELF_HANDSHAKE:
                     switch (sta)
                     {
                         case 1:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "正在握手...";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Handshake...";
                             }
                             break;
                         case 2:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "握手成功";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Handshake ok";
                             }
                             iResult = 0;
                             break;

                     }
                     break;
                 case CMD_DOWNLOAD_MON:

                     switch (sta)
                     {
                         case 1:


                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "擦除外部flash...." + value + "%";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Erase ExtFlash...." + value + "%";
                             }
                             break;
                         case 2:
                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "拷贝固件...." + value + "%";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Copy Firmware...." + value + "%";
                             }
                             break;

                     }

                     break;
                 case CMD_WRITE_TO_FLASH:
                     switch (sta)
                     {
                         case 1:
                             // For status 1, the value is the device's verdict on the firmware:
                             // REP_OK, a signature error, a length error, or any other code.
                             switch (value)
                             {
                                 case REP_OK:
                                     if (drpLanguage.SelectedIndex == 0)
                                     {
                                         labelDnStatus.Text = "固件验签成功";
                                     }
                                     else
                                     {
                                         labelDnStatus.Text = "Firmware Verification Successful";
                                     }
                                     iResult = 0;
                                     break;
                                 case REP_MON_SIGN_ERR:

                                     if (drpLanguage.SelectedIndex == 0)
                                     {
                                         labelDnStatus.Text = "固件未签名";
                                     }
                                     else
                                     {
                                         labelDnStatus.Text = "Firmware Verification Failed";
                                     }
                                     break;
                                 case REP_MON_LEN_ERR:

                                     if (drpLanguage.SelectedIndex == 0)
                                     {
                                         labelDnStatus.Text = "固件长度错误";
                                     }
                                     else
                                     {
                                         labelDnStatus.Text = "Firmware Len Error";
                                     }
                                     break;
                                 default:

                                     if (drpLanguage.SelectedIndex == 0)
                                     {
                                         labelDnStatus.Text = "其它错误";
                                     }
                                     else
                                     {
                                         labelDnStatus.Text = "Other Error";
                                     }
                                     break;
                             }
                             break;
                         case 2:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "擦除内部flash...." + value + "%";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Erase Flash...." + value + "%";
                             }
                             break;
                         case 3:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "写到内部flash...." + value + "%";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Write Firmware...." + value + "%";
                             }
                             iResult = 0;
                             break;
                         case 4:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "固件下载完成";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Update Firmware Finish";
                             }
                             iResult = 0;
                             break;
                     }
                     break;
                 case CMD_UPDATE_SN:
                     switch (sta)
                     {
                         // Here the status itself is the verdict. REP_SN_INVALID has no case of
                         // its own, so it shows the "other error" text.
                         case REP_OK:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "SN下载完成";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Update SN Success";
                             }
                             iResult = 0;
                             break;
                         case REP_SN_ERR:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "更新序列号失败";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Update SN Failed";
                             }
                             break;
                         default:

                             if (drpLanguage.SelectedIndex == 0)
                             {
                                 labelDnStatus.Text = "其它错误";
                             }
                             else
                             {
                                 labelDnStatus.Text = "Other Error";
                             }
                             break;
                     }
                     break;
                 default:
                     break;
             }

         }));
            return 0;
        }

        /// <summary>
        /// Handles CMD_DOWNLOAD_MON replies while blocks go to external flash. A zero-length reply
        /// confirms the block was written. Status 1 carries the erase percentage in buf[5]. Each
        /// handled reply is acknowledged with a single ACK.
        /// </summary>
        public int CmdDealDownMon(byte[] buf)
        {
            byte[] Ack_Buf = new byte[] {
                ACK
            };

            int uLen = (buf[2] << 8) | buf[3];

            // The zero-length reply releases DownloadMonitor's WriteExFlash_OK wait for the
            // current block.
            if (uLen == 0)
            {
                send(Ack_Buf, 1);
                Thread.Sleep(10);

                WriteExFlash_OK = true;
                return 0;
            }
            byte sta = buf[4];
            // Other status values are neither acknowledged nor shown.
            if (1 == sta)
            {
                ShowProgress(buf[1], buf[5]);
                ShowMsg(buf[1], buf[4], buf[5]);
                send(Ack_Buf, 1);
                Thread.Sleep(10);

                // Erase completion is reported once per file. DownloadMonitor clears
                // EraseExFlash_OK only at the start, so later blocks pass the erase wait at once.
                if (buf[5] >= 100)
                {
                    EraseExFlash_OK = true;
                }

            }

            return 0;
        }

        /// <summary>
        /// Handles CMD_WRITE_TO_FLASH replies after WriteIntoIntFlash. Status 1 is the firmware
        /// check, status 2 the erase percentage and status 3 the write percentage. Each is shown
        /// and acknowledged, and the flags it sets release the waits in WriteIntoIntFlash.
        /// </summary>
        public int CmdDealWriteIntoFlash(byte[] buf)
        {
            byte[] Ack_Buf = new byte[] {
                ACK
            };

            int uLen = (buf[2] << 8) | buf[3];

            if (uLen == 0)
            {
                return 0;
            }
            switch (buf[4])
            {
                case 0x01:
                    ShowMsg(buf[1], buf[4], buf[5]);
                    send(Ack_Buf, 1);

                    Thread.Sleep(10);
                    // A non-zero verdict is a failure code. Setting both flags ends both waits at
                    // once, and iResult stays -1, so no "finished" message follows.
                    if (buf[5] != 0)
                    {
                        EraseInFlash_OK = true;
                        WriteInFlash_OK = true;
                    }
                    break;
                // At 100 % the erase wait ends. The write wait then continues until status 3
                // reaches 100.
                case 0x02:
                    ShowProgress(buf[1], buf[5]);
                    ShowMsg(buf[1], buf[4], buf[5]);
                    send(Ack_Buf, 1);
                    Thread.Sleep(10);
                    if (buf[5] >= 100)
                    {
                        EraseInFlash_OK = true;
                    }

                    break;
                // ShowMsg sets iResult to 0 for this status, so the final check in
                // WriteIntoIntFlash shows the "finished" text.
                case 0x03:
                    ShowProgress(buf[1], buf[5]);
                    ShowMsg(buf[1], buf[4], buf[5]);
                    send(Ack_Buf, 1);
                    Thread.Sleep(10);
                    if (buf[5] >= 100)
                    {
                        Thread.Sleep(10);
                        WriteInFlash_OK = true;
                    }

                    break;

                default:
                    break;
            }

            return 0;
        }
        /// <summary>
        /// Handles the CMD_UPDATE_SN reply sent after DownloadTxt. Any reply with a payload ends
        /// the wait in DownloadTxt, whatever its status.
        /// </summary>
        public int CmdDealUpdateSn(byte[] buf)
        {
            byte[] Ack_Buf = new byte[] { ACK }
            ;

            int uLen = (buf[2] << 8) | buf[3];

            if (uLen == 0)
            {
                return 0;
            }
            // Only the three known statuses are shown and acknowledged. Any other status still
            // sets WriteSN_OK below.
            switch (buf[4])
            {
                case REP_OK:
                    ShowMsg(buf[1], buf[4], 0x00);
                    send(Ack_Buf, 1);

                    break;
                case REP_SN_INVALID:
                    ShowMsg(buf[1], buf[4], 0x00);
                    send(Ack_Buf, 1);

                    break;
                case REP_SN_ERR:
                    ShowMsg(buf[1], buf[4], 0x00);
                    send(Ack_Buf, 1);

                    break;
                default:
                    break;
            }
            Thread.Sleep(10);

            WriteSN_OK = true;

            return 0;
        }

        /// <summary>
        /// Compares len bytes from each offset. It returns 0 when they match, otherwise the
        /// difference at the first mismatch, for example 0x35 - 0x33 = 2.
        /// </summary>
        public int MemoryCompare(byte[] b1, int b1offset, byte[] b2,
     int b2offset, int len)
        {
            int rst = 0;
            // A length that overruns either array gives -1 without comparing.
            if ((b1.Length - b1offset < len) ||
                (b2.Length - b2offset < len))
                return -1;
            for (int i = 0; i < len; i++)
            {
                if (b1[i + b1offset] != b2[i + b2offset])
                {
                    rst = b1[i + b1offset] - b2[i + b2offset];
                    break;
                }
            }
            return rst;
        }

        /// <summary>
        /// Reads four bytes as a little-endian int, so 0x78, 0x56, 0x34, 0x12 gives 0x12345678.
        /// </summary>
        public static int bytesToInt(byte[] src, int offset)
        {
            return (src[offset] & 0xFF)
                    | ((src[offset + 1] & 0xFF) << 8)
                    | ((src[offset + 2] & 0xFF) << 16)
                    | ((src[offset + 3] & 0xFF) << 24);
        }

        /// <summary>
        /// The frame checksum: the XOR of length bytes from offset. For example, 0x54, 0x00, 0x02
        /// gives 0x56.
        /// </summary>
        private byte calcLrc(byte[] data, int offset, int length)
        {
            int lrc = 0;
            for (int i = 0; i < length; i++)
            {
                lrc ^= data[i + offset];
            }
            return (byte)lrc;
        }

        /// <summary>
        /// Gives the same XOR as calcLrc. A length of 1 or less returns the single byte at offset.
        /// </summary>
        public static byte GetXOR(byte[] Cmd, int offset, int length)
        {
            // Folds the length bytes from offset.
            if (length > 1)
            {
                byte result = (byte)(Cmd[offset] ^ Cmd[1 + offset]);
                for (int i = 2; i < length; i++)
                {
                    result ^= Cmd[i + offset];
                }
                return result;
            }
            else
            {
                return Cmd[offset];
            }
        }



        /// <summary>
        /// Sets the progress bar on the UI thread. Values above 100 are ignored, since they would
        /// be outside the bar's default range of 0 to 100.
        /// </summary>
        private void ShowProgress(int status, int value)
        {

            progressbarDown.Invoke(new EventHandler(delegate
            {
                if (value > 100)
                {
                    return;
                }
                progressbarDown.Value = value;

            }));
        }

        /// <summary>
        /// Writes the first len bytes in 1024-byte slices, pausing 10 ms before each write. It
        /// returns len, or 0 for empty data or when a write throws, for example on the 500 ms write
        /// timeout. Callers treat 0 as failure.
        /// </summary>
        private int send(byte[] data, int len)
        {

            if (data == null || data.Length == 0)
            {
                return 0;
            }

            // For example, len 8071 gives 7 full slices of 1024 bytes and a last write of 903
            // bytes. When len is an exact multiple, the last write has a count of 0.
            int iTotal = len / MAXBUFSIZE;
            int ilast = len % MAXBUFSIZE;

            try
            {
                int i = 0;
                for (i = 0; i < iTotal; i++)
                {
                    Thread.Sleep(10);
                    ComDevice.Write(data, i * MAXBUFSIZE, MAXBUFSIZE);

                }
                Thread.Sleep(10);
                ComDevice.Write(data, i * MAXBUFSIZE, ilast);

            }
            catch
            {
                return 0;
            }

            return len;
        }

        /// <summary>
        /// Waits until outlen bytes are buffered on the port and reads them into outdata. It
        /// returns the count read, -1 after timeout milliseconds, or 0 if a stop is requested or a
        /// read throws. Callers see zeros in outdata whenever nothing was read.
        /// </summary>
        private int recv(byte[] outdata, int outlen, int timeout)
        {
            int recvlen = 0;
            // The buffer is cleared first, so a stale byte can't pass as a reply after a timeout.
            for (int i = 0; i < outlen; i++)
            {
                outdata[i] = 0;
            }
            try
            {

                int start = Environment.TickCount;
                while (!m_bShouldStop)
                {
                    int stop = Environment.TickCount;

                    // TickCount wraps, but the subtraction still gives the elapsed time as long as
                    // the wait is shorter than about 24 days.
                    if (stop - start >= timeout)
                    {
                        return -1;
                    }
                    // The loop polls without sleeping, so it keeps a core busy while it waits.
                    if (ComDevice.BytesToRead >= outlen)
                    {
                        recvlen = ComDevice.Read(outdata, 0, outlen);
                        return recvlen;
                    }

                }
            }
            catch
            {


            }

            // This return is reached on a stop request or an exception.
            return 0;
        }

        /// <summary>
        /// Runs the byte-level handshake: request 0x51 and expect 0x52, request 0x54 and expect
        /// 0x10, request 0x51 again and expect 0x52, then send 0x50. Any wrong reply or a timeout
        /// of 1 s restarts the sequence from the first request. It returns 0 once the sequence
        /// completes, or -1 when a stop ends it.
        /// </summary>
        private int DnHandShake()
        {
            int recvlen = 0;
            byte[] recvbuf = new byte[5];
            recvbuf[0] = 0x00;
            ShowProgress(0x01, 0);
            ShowMsg(CMDSELF_HANDSHAKE, 0x01, 0x00);
            byte[] buf = new byte[2];
            // Keeps SerialDataRecv from consuming the replies that recv must read here. Both
            // return paths clear it again.
            m_bHandShake = true;

            while (!m_bShouldStop)
            {
                /********************握手************************/
                buf[0] = SHAKE_REQUEST;
                send(buf, 1);

                recvlen = recv(recvbuf, 1, 1000);
                // Both the byte value and a count of exactly 1 must match. A timeout gives -1 and
                // a zeroed byte.
                if (recvbuf[0] != SHAKE_REPLY || recvlen != 1)
                {
                    continue;
                }
                /********************获取pos机型号************************/
                buf[0] = CMD_POS_NAME;
                send(buf, 1);
                recvbuf[0] = 0x00;
                recvlen = recv(recvbuf, 1, 1000);

                if (recvbuf[0] != CMD_POS_NAME_REPLY || recvlen != 1)
                {
                    continue;
                }

                /********************握手,接着传输文件************************/
                buf[0] = SHAKE_REQUEST;
                send(buf, 1);

                recvlen = recv(recvbuf, 1, 1000);
                if (recvbuf[0] != SHAKE_REPLY || recvlen != 1)
                {
                    continue;
                }
                // The final byte is sent without waiting for a reply. File frames follow from
                // DnLoadFile.
                buf[0] = CMD_TRASHY;
                send(buf, 1);

                ShowMsg(CMDSELF_HANDSHAKE, 0x02, 0x00);

                m_bHandShake = false;
                return 0;
            }

            m_bHandShake = false;
            return -1;
        }

        /// <summary>
        /// Builds and sends one data frame: STX, command, a 2-byte big-endian length covering the
        /// index and the data, a 2-byte big-endian block index, the data, then the LRC. It returns
        /// the byte count from send, where 0 means the write failed.
        /// </summary>
        private int procotol_send(byte status_code, int index, byte[] data, int data_length)
        {
            byte[] buf = new byte[11 + data_length];
            buf[0] = STX;
            buf[1] = status_code;
            // The length field counts data_length + 2 because the block index is part of the
            // payload. For 8064 data bytes that is 8066, sent as 0x1F 0x82.
            buf[2] = (byte)(((data_length + 2) >> 8) & 0xff);
            buf[3] = (byte)((data_length + 2) & 0xff);
            buf[4] = (byte)((index >> 8) & 0xff);
            buf[5] = (byte)((index) & 0xff);
            for (int i = 0; i < data_length; i++)
            {
                buf[6 + i] = data[i];
            }

            // The LRC covers the command, length, index and data bytes, data_length + 5 bytes from
            // index 1, but not STX.
            buf[6 + data_length] = calcLrc(buf, 1, data_length + 5);

            // Only data_length + 7 bytes are sent: 6 header bytes, the data and the LRC.
            int rslen = send(buf, data_length + 7);
            // The fixed half-second pause follows every frame, before the caller starts waiting
            // for the reply flags.
            Thread.Sleep(500);

            return rslen;
        }

        /// <summary>
        /// Builds the serial-number frame: STX, command, a 2-byte big-endian length of the data
        /// alone, the data, then the LRC. There is no block index.
        /// </summary>
        private void procotol_send_sn(byte status_code, byte[] data, int data_length)
        {

            byte[] buf = new byte[5 + data_length];
            buf[0] = STX;
            buf[1] = status_code;
            buf[2] = (byte)((data_length >> 8) & 0xff);
            buf[3] = (byte)(data_length & 0xff);
            for (int i = 0; i < data_length; i++)
            {
                buf[4 + i] = data[i];
            }

            // The LRC covers the command, the two length bytes and the data, data_length + 3 bytes
            // from index 1.
            buf[4 + data_length] = calcLrc(buf, 1, data_length + 3);

            send(buf, data_length + 5);
            Thread.Sleep(100);
            return;
        }

        /// <summary>
        /// Sends a serial number read from a text file and waits for the device's reply. It returns
        /// 0 when the reply arrives, or -1 on a bad length or a stop. A file that can't be opened
        /// throws to DnLoadFile, which reports it.
        /// </summary>
        public int DownloadTxt(string path)
        {

            WriteSN_OK = false;
            byte[] buf = new byte[128];
            FileStream fs = new FileStream(path, FileMode.Open);
            int Len = fs.Read(buf, 0, buf.Length);
            fs.Close();

            byte[] SN;
            // The first two characters are the decimal count of the bytes that follow. Example:
            // "11ABCDEFGHIJK" reads 13 bytes, and 11 == 13 - 2, so the 11 bytes after the prefix
            // are sent. A trailing newline adds bytes and fails this check. Only the first 128
            // bytes are read.
            int iLen = (buf[0] - '0') * 10 + (buf[1] - '0');
            if (iLen != (Len - 2))
            {
                if (drpLanguage.SelectedIndex == 0)
                {
                    labelDnStatus.Text = "SN号长度错误";
                }
                else
                {
                    labelDnStatus.Text = "SN Len Error";
                }
                return -1;
            }
            SN = new byte[Len - 2];
            Array.Copy(buf, 2, SN, 0, Len - 2);

            // WriteSN_OK was cleared at the top, so the wait below ends only on a reply to this
            // frame.
            procotol_send_sn(CMD_UPDATE_SN, SN, Len - 2);

            // The wait ends when an SN reply sets WriteSN_OK, or on a stop request.
            while (!WriteSN_OK && !m_bShouldStop)
            {
                Thread.Sleep(10);
            }
            if (m_bShouldStop)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Sends a ".bin" or ".fon" file to the device's external flash in numbered blocks and
        /// waits for each to be confirmed. For ".bin" files it then asks for the copy to internal
        /// flash. It returns 0, or -1 when a write fails or a stop is requested.
        /// </summary>
        public int DownloadMonitor(string path)
        {
            int iLoop = 0;
            int i = 0;
            // The block size of 8064 bytes keeps one frame, at 8064 + 7 bytes, within the
            // 8192-byte send_buf.
            int downloadlen = 8064;
            int iret;
            EraseExFlash_OK = false;
            ShowProgress(CMD_DOWNLOAD_MON, 0x00);

            // Files are read up to 8 MiB. Anything beyond that is not read.
            byte[] file_buf = new byte[8388608];
            byte[] send_buf = new byte[8192];
            compress compressor = new compress();
            for (i = 0; i < 1048576; i++)
            {
                file_buf[i] = 0x00;
            }
            for (i = 0; i < 8192; i++)
            {
                send_buf[i] = 0x00;
            }
            FileStream fs = new FileStream(path, FileMode.Open);
            int Len = fs.Read(file_buf, 0, file_buf.Length);
            fs.Close();

            // For example, a 20000-byte file gives 2 full blocks, numbered 0 and 1, and a final
            // block numbered 2 of 20000 - 16128 = 3872 bytes.
            int iTotal = Len / downloadlen;
            int ilast = Len % downloadlen;

            byte tmp = 0x00;
            for (iLoop = 0; iLoop < iTotal; iLoop++)
            {
                // Cleared before each send, so only the zero-length reply to this block ends the
                // write wait.
                WriteExFlash_OK = false;
                if (bCompress)
                {
                    // The encoded length replaces the raw length, so send_buf.Length sets the
                    // frame size in this branch.
                    send_buf = compressor.encode(file_buf, iLoop * downloadlen, downloadlen);
                    iret = procotol_send(CMD_DOWNLOAD_MON, iLoop, send_buf, send_buf.Length);
                    if (iret == 0)
                    {
                        return -1;
                    }
                }
                else
                {
                    Array.Copy(file_buf, iLoop * downloadlen, send_buf, 0, downloadlen);
                    Console.WriteLine("send1:{0:d}", iLoop * downloadlen);
                    // procotol_send returns 0 only when send failed, which ends the download.
                    iret = procotol_send(CMD_DOWNLOAD_MON, iLoop, send_buf, downloadlen);
                    if (iret == 0)
                    {
                        return -1;
                    }
                }
                // These waits end when the receive handler sets the flags, or on a stop request,
                // which ends the download.
                while (!EraseExFlash_OK && !m_bShouldStop)
                {
                    Thread.Sleep(10);
                }
                while (!WriteExFlash_OK && !m_bShouldStop)
                {
                    Thread.Sleep(10);
                }
                if (m_bShouldStop)
                {
                    return -1;
                }

                // Progress is the share of full blocks finished when this block was sent, so 2
                // blocks show 0 % and then 50 %. The value 100 is shown after the loop.
                tmp = (byte)(((iLoop * 100) / iTotal) & 0xff);
                ShowProgress(CMD_DOWNLOAD_MON, tmp);
                ShowMsg(CMD_DOWNLOAD_MON, 0x02, tmp);
            }

            // The final short block uses the next index, iLoop, which equals iTotal after the
            // loop.
            if (ilast != 0)
            {
                WriteExFlash_OK = false;

                if (bCompress)
                {
                    send_buf = compressor.encode(file_buf, iLoop * downloadlen, ilast);
                    iret = procotol_send(CMD_DOWNLOAD_MON, iLoop, send_buf, send_buf.Length);
                    if (iret == 0)
                    {
                        return -1;
                    }
                }
                else
                {
                    Array.Copy(file_buf, iLoop * downloadlen, send_buf, 0, ilast);
                    Console.WriteLine("send2:{0:d}", iLoop * downloadlen);
                    iret = procotol_send(CMD_DOWNLOAD_MON, iLoop, send_buf, ilast);
                    if (iret == 0)
                    {
                        return -1;
                    }
                }

                while (!EraseExFlash_OK && !m_bShouldStop)
                {
                    Thread.Sleep(10);
                }
                while (!WriteExFlash_OK && !m_bShouldStop)
                {
                    Thread.Sleep(10);
                }
                if (m_bShouldStop)
                {
                    return -1;
                }
            }

            tmp = 100;
            ShowProgress(CMD_DOWNLOAD_MON, tmp);
            ShowMsg(CMD_DOWNLOAD_MON, 0x02, tmp);

            // Only ".bin" files go on to the internal-flash step. DnLoadFile sets g_iIsFont to 1
            // for ".fon" files.
            if (g_iIsFont == 0)
            {
                WriteIntoIntFlash(Len);
            }


            return 0;
        }

        /// <summary>
        /// Sends CMD_WRITE_TO_FLASH with the image length, then waits for CmdDealWriteIntoFlash to
        /// report that the erase and the write are finished. It returns -1 on a stop and 0
        /// otherwise.
        /// </summary>
        private int WriteIntoIntFlash(int vos_length)
        {
            WriteInFlash_OK = false;
            EraseInFlash_OK = false;
            byte[] send_buf = new byte[9];
            send_buf[0] = STX;
            send_buf[1] = CMD_WRITE_TO_FLASH;
            send_buf[2] = 0;
            send_buf[3] = 0x04;
            // The length goes big-endian into bytes 4-7, so 0x012345 is sent as 00 01 23 45 after
            // the length field 0x0004.
            send_buf[4] = (byte)(vos_length >> 24);
            send_buf[5] = (byte)(vos_length >> 16);
            send_buf[6] = (byte)(vos_length >> 8);
            send_buf[7] = (byte)(vos_length);
            // The LRC covers the 7 bytes after STX: the command, the length field and the 4 length
            // bytes.
            send_buf[8] = calcLrc(send_buf, 1, 7);
            send(send_buf, 9);


            while (!EraseInFlash_OK && !m_bShouldStop)
            {
                Thread.Sleep(10);
            }
            while (!WriteInFlash_OK && !m_bShouldStop)
            {
                Thread.Sleep(10);
            }
            if (m_bShouldStop)
            {
                return -1;
            }
            //委托中已经判断烧写情况
            if (iResult == 0)
            {
                ShowMsg(CMD_WRITE_TO_FLASH, 0x04, 0x00);
            }
            return 0;
        }

        public int Download_SN(string path)
        {
            return 0;
        }

        /// <summary>
        /// Downloads each file in dicsel in order, highlighting its list entry. The first failing
        /// file ends the run with its result. Any exception is reported as ERROR5 and gives -1.
        /// </summary>
        private int DnLoadFile()
        {
            int result = 0;
            try
            {
                foreach (KeyValuePair<string, string> param in dicsel)
                {
                    string extension = Path.GetExtension(param.Value);

                    int iindex = 0;
                    // dicsel is keyed by the list entry's text, so the entry that equals the key is
                    // the one highlighted.
                    foreach (Object value in checkedlistboxFileList.Items)
                    {
                        if (param.Key == value.ToString())
                        {
                            checkedlistboxFileList.highlightIndex = iindex;
                            checkedlistboxFileList.Invalidate();
                            break;
                        }
                        iindex++;
                    }


                    // Reset for each file, so a ".fon" file doesn't affect a ".bin" file that
                    // follows it.
                    g_iIsFont = 0;
                    // The switch compares exact strings, so an upper-case extension such as ".BIN"
                    // falls to default and is skipped.
                    switch (extension)
                    {
                        // ".ini" files can be listed and checked, but nothing is sent for them.
                        case ".ini":
                            break;
                        case ".bin":
                            result = DownloadMonitor(param.Value);
                            if (result != 0)
                            {
                                return result;
                            }
                            break;
                        case ".txt":
                            result = DownloadTxt(param.Value);
                            if (result != 0)
                            {
                                return result;
                            }

                            break;
                        // Fonts take the same block path as firmware but stop before the
                        // internal-flash step.
                        case ".fon":
                            g_iIsFont = 1;
                            result = DownloadMonitor(param.Value);
                            if (result != 0)
                            {
                                return result;
                            }

                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ee)
            {
                labelDnStatus.Text = "ERROR5:" + ee.Message;
                return -1;
            }

            return result;
        }

        /// <summary>
        /// Runs one download as a state machine: open the port, handshake, send the files, close
        /// the port. Any failure goes straight to the Done stage so the port is closed. A stop
        /// request ends the loop in whatever stage it is in.
        /// </summary>
        private void DownloadThread()
        {
            int iret = 0;
            DownLoadStage iStage = DownLoadStage.DownLoadInit;
            while (!m_bShouldStop && iStage != DownLoadStage.DownLoadExit)
            {
                switch (iStage)
                {
                    // SerialOpen runs on this thread and writes to controls, which is allowed
                    // because cross-thread checks are off.
                    case DownLoadStage.DownLoadInit:
                        iret = SerialOpen();
                        if (iret == 0)
                        {
                            iStage = DownLoadStage.DownLoadShake;
                        }
                        else
                        {
                            iStage = DownLoadStage.DownLoadDone;
                        }
                        break;
                    case DownLoadStage.DownLoadShake:
                        iret = DnHandShake();
                        if (iret == 0)
                        {
                            iStage = DownLoadStage.DownLoadRequest;
                        }
                        else
                        {
                            iStage = DownLoadStage.DownLoadDone;
                        }
                        break;
                    // Success and failure both move on to Done. The result only decides what
                    // DnLoadFile already showed in the status label.
                    case DownLoadStage.DownLoadRequest:
                        iret = DnLoadFile();
                        if (iret == 0)
                        {
                            iStage = DownLoadStage.DownLoadDone;
                        }
                        else
                        {
                            iStage = DownLoadStage.DownLoadDone;
                        }
                        break;
                    // SerialClose called from this thread skips its wait, since the thread can't
                    // wait for itself to end. It also sets m_bShouldStop, which is harmless
                    // because the stage moves to Exit.
                    case DownLoadStage.DownLoadDone:
                        SerialClose();
                        iStage = DownLoadStage.DownLoadExit;
                        break;
                }
            }

            // Clears the highlight of the last file however the run ended.
            checkedlistboxFileList.highlightIndex = -1;
            checkedlistboxFileList.Invalidate();

            return;
        }
        /// <summary>
        /// Adds the chosen files to dic and to the list, checked. A file whose name is already
        /// listed is skipped, even if it is in another folder.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();

            fileDialog.Filter = "All Files|*.bin;*.fon;*.ini;*.txt";
            fileDialog.ValidateNames = true;
            fileDialog.CheckPathExists = true;
            fileDialog.CheckFileExists = true;
            fileDialog.Multiselect = true;

            if (fileDialog.ShowDialog() == DialogResult.OK)
            {

                string[] Files = fileDialog.FileNames;

                for (int i = 0; i < Files.Length; i++)
                {
                    string txt = Path.GetFileName(Files[i]);
                    if (!dic.ContainsKey(txt))
                    {
                        dic[txt] = Files[i];
                        checkedlistboxFileList.Items.Add(txt, true);
                    }
                }

            }
        }
        /// <summary>
        /// Removes the list entry under the point where the context menu opened, from both the list
        /// and dic. It does nothing when that point is not over an entry.
        /// </summary>
        private void DeleteSelItem(object sender, MouseEventArgs e)
        {
            // The handler is attached to MouseDown, so the button is tested to act on a left click
            // only.
            if (e.Button == MouseButtons.Left)
            {
                // The menu opened where the list was right-clicked.
                Point point = checkedlistboxFileList.PointToClient(contextMenuStrip1.Location);
                int index = checkedlistboxFileList.IndexFromPoint(point);
                if (index < 0)
                {
                    return;
                }
                checkedlistboxFileList.SelectedIndex = index;
                string value = checkedlistboxFileList.Items[index].ToString();

                checkedlistboxFileList.Items.RemoveAt(index);
                // Removing the key from dic as well lets the same file name be added again later.
                dic.Remove(value);

            }
        }

        /// <summary>
        /// Clears the list and dic together, one entry at a time.
        /// </summary>
        private void DeleteAllItem(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int count = checkedlistboxFileList.Items.Count;
                int i = 0;

                for (i = 0; i < count; i++)
                {
                    // Index 0 is always taken because each removal shifts the rest up. The count
                    // was fixed before the loop, so it makes exactly that many passes.
                    string value = checkedlistboxFileList.Items[0].ToString();
                    dic.Remove(value);
                    checkedlistboxFileList.Items.RemoveAt(0);
                }

            }
        }




    }

}
