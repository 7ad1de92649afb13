/*
 * Drives a device over a serial port from a WPF window. The user picks a port and a speed, and the
 * speed decides whether commands carry the AT*ICT*SHELL= prefix or go as bare shell text. Replies
 * arrive in serial_DataReceived on the port's event thread, which runs in one of four modes chosen
 * by flags that it only clears. Packet mode gathers text until an OK token, writes the parsed
 * tokens into the selected list row and sends a counter-clear command. The two gain modes send one
 * register-read command per complete reply and finally parse hexadecimal values into the
 * calibration objects; otherwise the handler only watches for OK or initial. UI updates from that
 * thread go through RxParsing, BackGroundColorCh and SetText, and each of them re-invokes itself
 * synchronously on the dispatcher.
 */
namespace Serial
{
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using Microsoft.Shell;

#endregion

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : System.Windows.Window
    {
        /// <summary>
        /// The single port object for the window; the two combo boxes reassign its name and baud
        /// rate, and every command below is written to it.
        /// </summary>
        SerialPort serial = new SerialPort();
        /// <summary>
        /// Text returned by the latest ReadExisting; one event can hold part of a reply or several
        /// replies, which is why each mode below keeps its own running text.
        /// </summary>
        private string g_sRecvData = string.Empty;
        private string g_sRecvDataSave = string.Empty;
        /// <summary>
        /// Number of valid entries in ArraryPar; RxParsing copies only entries below this count.
        /// </summary>
        private int ArraryCount = 0;
        /// <summary>
        /// Selects packet mode in serial_DataReceived; that handler sets it false once a reply
        /// containing an OK token has been parsed.
        /// </summary>
        private bool RxPacketEnable = false;
        // New Packet Read Function
        private bool RxPacketCount = false;
        private int WRxPacketSize = 0;
        /// <summary>
        /// Path of the real-time log; SetText appends every received chunk to it while it is
        /// non-empty.
        /// </summary>
        private String RealTimeSave = string.Empty;
        private int Sectogle = 0;
        private int NA_Toggle = 0;
        private int TG_NGB_Toggle = 0;
        /// <summary>
        /// Both lists run from the highest rate to the lowest, eight entries each.
        /// </summary>
        private String[] FG_MBPS = { "54Mbps", "48Mbps", "36Mbps", "24Mbps", "18Mbps", "12Mbps", "9Mbps ", "6Mbps " };
        private String[] FG_MCS = { "MCS7", "MCS6", "MCS5", "MCS4", "MCS3", "MCS2", "MCS1", "MCS0" };
        /// <summary>
        /// Tokens kept from the last packet reply once header tokens are dropped; more than 512
        /// tokens makes the store throw, and the catch in serial_DataReceived absorbs the
        /// exception.
        /// </summary>
        private String[] ArraryPar = new String[512];
        string SetChannelSt = String.Empty;
        /// <summary>
        /// Prefix put in front of each gain-read command; cbComSpeed_SelectionChanged sets it empty
        /// for 1000000 and 8000000 baud and to the AT form for any other speed, changing
        /// ATCommandStyle at the same time.
        /// </summary>
        private string ATHEADER = "AT*ICT*SHELL=";
        /// <summary>
        /// Counter-clear command sent after a packet reply when ATCommandStyle is false; it carries
        /// its own fixed prefix, so speed changes do not alter it.
        /// </summary>
        private string ATHEADERRC = "AT*ICT*SHELL=rx cntr clr";
        private string ATHEADERPR = "AT*ICT*SHELL=rx cntr";
        // Phy Command
        private char[] ATHEADERC = {'A', 'T', '*', 'I', 'C', 'T', '*', 'S','H', 'E', 'L','L' } ;
        /// <summary>
        /// Twenty rows, each pairing a display label in column 0 with the shell command text for
        /// that rate in column 1.
        /// </summary>
        private string[,] ModuleCommand ={ { "11b, DSSS, DBPSK 1/2 [1Mbps]" 	, "tool tx pxmit 11b 2"   }, 
                                            { "11b, DSSS, DQPSK 1/3 [2Mbps]"   , "tool tx pxmit 11b 4"   },
                                            { "11b, CCK , DBPSK 1/2 [5.5Mbps]" , "tool tx pxmit 11b 11"  },
                                            { "11b, CCK , DQPSK 1/2 [11Mbps]"  , "tool tx pxmit 11b 22"  },
                                            { "Non-ht BPSK 1/2 [6Mbps]"        , "tool tx pxmit 11g 12"  },
                                            { "Non-ht BPSK 3/4 [9Mbps]"        , "tool tx pxmit 11g 18"  },
                                            { "Non-ht QPSK 1/2 [12Mbps]"       , "tool tx pxmit 11g 24"  },
                                            { "Non-ht QPSK 3/4 [18Mbps]"       , "tool tx pxmit 11g 36"  },
                                            { "Non-ht 16QAM 1/2 [24Mbps]"      , "tool tx pxmit 11g 48"  },
                                            { "Non-ht 16QAM 3/4 [36Mbps]"      , "tool tx pxmit 11g 72"  },
                                            { "Non-ht 64QAM 1/2 [48Mbps]"      , "tool tx pxmit 11g 96"  },
                                            { "Non-ht 64QAM 3/4 [54Mbps]"      , "tool tx pxmit 11g 108" },
                                            { "HT BPSK 1/2 [MCS0]"             , "tool tx pxmit 11n 0"   },
                                            { "HT QPSK 1/2 [MCS1]"	           , "tool tx pxmit 11n 1"   },
                                            { "HT QPSK 3/4 [MCS2]"	           , "tool tx pxmit 11n 2"   },
                                            { "HT 16QAM 1/2 [MCS3]"	           , "tool tx pxmit 11n 3"   },
                                            { "HT 16QAM 3/4 [MCS4]"	           , "tool tx pxmit 11n 4"   },
                                            { "HT 64QAM 2/3 [MCS5]"	           , "tool tx pxmit 11n 5"   },
                                            { "HT 64QAM 3/4 [MCS6]"	           , "tool tx pxmit 11n 6"   },
                                            { "HT 64QAM 5/6 [MCS7]"	           , "tool tx pxmit 11n 7"   },
        } ;
        private string TxMode     = String.Empty;
        private string TxPwrCal   = String.Empty;
        private string Modulation = String.Empty;
        private string FreqErr    = String.Empty;
        
        /// <summary>
        /// Packet-mode text gathered across events until an OK token arrives; it is parsed as a
        /// whole and emptied once the reply is handled.
        /// </summary>
        private string SumResvData = String.Empty;

        private Boolean ContinTX = true;

        /// <summary>
        /// When true, a packet reply is closed with a single ETX byte; when false, the AT-style
        /// counter-clear command is sent instead.
        /// </summary>
        private Boolean ATCommandStyle = true;

        #region ---- UI Object ----
            private String MVWRITE = " write";
        #endregion

        public MainWindow()
        {
            InitializeComponent();
            TXPG_S.IsChecked = true;
            // InitSerialPort runs on Loaded, so no DataReceived handler is attached and no port is
            // listed until the window has loaded.
            this.Loaded += new RoutedEventHandler(InitSerialPort);
        }
        public void POPMessage(String MessageValue)
        {
            MessageBoxManager.OK = "OK";
            MessageBoxManager.Cancel = "Noway";
            // Show is modal and blocks until the box is closed, so Unregister runs only after the
            // user has dismissed it.
            MessageBoxManager.Register();
            MessageBox.Show(MessageValue, "Confirm Message", MessageBoxButton.OK);
            MessageBoxManager.Unregister();
        }
        private void InitSerialPort(object sender, EventArgs e)
        {
            // DataReceived is raised on a thread other than the UI thread, which is why the UI
            // helpers below marshal their work through the dispatcher.
            serial.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(serial_DataReceived);

            //Search PC Compoort List 
            foreach ( string port in SerialPort.GetPortNames())
            {
                 // Port names are read only once here, so a port that appears later is not added
                 // to this list.
                 cbComPort.Items.Add(port);
            }
            sbStrip1.Content = "select BaudRate & Port";
        }
        private void cbComPort_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // ComPortOpen clears the selection when a port fails to open; there is no port to take.
            if ( cbComPort.SelectedItem == null ) return;
            // PortName cannot be changed while the port is open, so the old port is closed first;
            // the new port is not opened here, ComPortOpen does that.
            if ( serial.IsOpen )
            {
                serial.Close();
            }

            serial.PortName = cbComPort.SelectedItem.ToString();

            sbStrip1.Content = serial.PortName + " : " + serial.BaudRate + ", 8N1";

        }
        private void ComPortOpen(object sender, RoutedEventArgs e)
        {
            try
            {
                // An open port is closed and reopened so that Open never runs on an open port; in
                // both branches the modal message comes before Open, so the port opens only after
                // the user dismisses it.
                if ( serial.IsOpen )
                {
                    serial.Close();
                    sbStrip1.Content = serial.PortName + "Closed";
                    POPMessage("Open " + serial.PortName);
                    serial.Open();
                    sbStrip1.Content = "Open " +  serial.PortName;
                }
                else
                {
                    POPMessage("Open " + serial.PortName);
                    serial.Open();
                    sbStrip1.Content = "Open " +  serial.PortName;
                }
            }
            catch ( System.Exception )
            {
                // Any exception from Close or Open lands here; the status line and the message
                // name the port that failed.
                sbStrip1.Content = "Can't open " + serial.PortName;
                cbComPort.SelectedItem = "";
                POPMessage("Can't open " + serial.PortName);
            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if ( serial.IsOpen )
            {
                serial.Close();
            }
            // The status line reports the close even when the port was already closed.
            sbStrip1.Content = "Close " + serial.PortName;
        }
        private void cbComSpeed_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Items must render as text with a colon before the speed; a ComboBoxItem holding
            // 115200 renders as 'System.Windows.Controls.ComboBoxItem: 115200', so element 1
            // trimmed parses to 115200. Text without a colon makes splitArry[1] throw here,
            // outside any catch.
            string[] splitArry = cbComSpeed.SelectedItem.ToString().Split(new char[] { ':' });
            // On an open port this changes the live rate; on a closed port it takes effect at the
            // next Open.
            serial.BaudRate = int.Parse(splitArry[1].Trim());
            // Only 1000000 and 8000000 select the bare command style; any other rate, such as
            // 115200, restores the AT prefix.
            if ( serial.BaudRate == 8000000 | serial.BaudRate == 1000000 )
            {
                ATHEADER = "";
                ATCommandStyle = true ;
            }
            else
            {
                ATHEADER = "AT*ICT*SHELL=";
                ATCommandStyle = false ;
            }
            // The status line is refreshed only for an open port; a closed port keeps its previous
            // message.
            if ( serial.IsOpen )
            {
                sbStrip1.Content = serial.PortName + " : " + serial.BaudRate + ", 8N1";
            }

        }
        /// <summary>
        /// Writes the 21 values into Col1 to Col21 of the selected row, in order. With no selection
        /// nothing is written and the title keeps its state; a selected item of another type makes
        /// the cast throw.
        /// </summary>
        private void RefreshListView(String value1 , String value2 , String value3 , String value4, String value5 , String value6,String value7 , String value8, String value9 , String value10, String value11 , String value12,String value13 , String value14, String value15 , String value16, String value17 , String value18,String value19 , String value20, String value21)
        {
            ListViewTest.ListViewData obj = (ListViewTest.ListViewData)this.listView1.SelectedItem;
            if ( obj != null )
            {
                // The title is marked as unsaved before any column changes.
                setDataChanged(true);
                obj.Col1  = value1  ;
                obj.Col2  = value2  ;
                obj.Col3  = value3  ;
                obj.Col4  = value4  ;
                obj.Col5  = value5  ;
                obj.Col6  = value6  ;
                obj.Col7  = value7  ;
                obj.Col8  = value8  ;
                obj.Col9  = value9  ;
                obj.Col10 = value10 ;
                obj.Col11 = value11 ;
                obj.Col12 = value12 ;
                obj.Col13 = value13 ;
                obj.Col14 = value14 ;
                obj.Col15 = value15 ;
                obj.Col16 = value16 ;
                obj.Col17 = value17 ;
                obj.Col18 = value18 ;
                obj.Col19 = value19 ;
                obj.Col20 = value20 ;
                obj.Col21 = value21 ;
                // Items.Refresh rebuilds the view so the new column values appear.
                this.listView1.Items.Refresh();
            }
        }
        private void RxParsing()
        {
            // Called from the serial thread, so it re-invokes itself on the UI thread as
            // BackGroundColorCh does. Columns past the kept tokens get empty text.
            if (listView1.Dispatcher.CheckAccess())
            {
                // With 3 kept tokens, value[0] to value[2] are ArraryPar[0] to ArraryPar[2] and
                // value[3] to value[20] are empty; tokens past the 21st are not shown.
                String[] value = new String[21];
                for (int i = 0; i < 21; i++)
                {
                    value[i] = (i < ArraryCount) ? ArraryPar[i] : String.Empty;
                }
                RefreshListView(value[0], value[1], value[2], value[3], value[4], value[5], value[6], value[7], value[8], value[9], value[10], value[11], value[12], value[13], value[14], value[15], value[16], value[17], value[18], value[19], value[20]);
            }
            else
            {
                BackGround d = new BackGround(RxParsing);
                // Invoke is synchronous, so the serial thread resumes, and sends the counter-clear
                // command, only after the row has been written.
                listView1.Dispatcher.Invoke(d, new object[] { });
            }
        }
        /// <summary>
        /// Marks (" *" at the end of the title) or clears that listView1 holds rows not yet saved.
        /// </summary>
        private void setDataChanged(bool changed)
        {
            if (changed && !this.Title.EndsWith(" *"))
            {
                // The marker is added once; repeated calls leave a single ' *'.
                this.Title = this.Title + " *";
            }
            else if (!changed && this.Title.EndsWith(" *"))
            {
                // Drops the two-character marker, so 'Serial *' becomes 'Serial'.
                this.Title = this.Title.Substring(0, this.Title.Length - 2);
            }
        }
        
        #region --- Power Contorl ---
        /// <summary>
        /// State of the 16-register gain read: enable selects the mode in serial_DataReceived,
        /// count is the number of complete replies seen, and DefaultValue and SettingValue receive
        /// the parsed values in the order of DefaultDigitalGain.
        /// </summary>
        calibration PowerControl_5G = new calibration();
        /// <summary>
        /// Token store for the final parse; 16 replies of 8 tokens use 128 of the 400 slots, and
        /// more than 400 tokens would throw inside the catch-guarded handler.
        /// </summary>
        private string[] FG_GetValueSave = new string[400];
        /// <summary>
        /// All reply text of the current read sequence; the handler only appends to it, so it must
        /// start empty for the token positions 5, 13 and onward to line up.
        /// </summary>
        private string FG_GetValueSaveString = string.Empty;
        /// <summary>
        /// Sixteen read commands, one per address, sent in this order with ATHEADER in front; reply
        /// k is expected to fill tokens 8k to 8k+7.
        /// </summary>
        private string[] DefaultDigitalGain ={"mem get 9002011e 16",
                                                "mem get 9002011c 16",
                                                "mem get 9002011a 16",
                                                "mem get 90020118 16",
                                                "mem get 90020116 16",
                                                "mem get 90020114 16",
                                                "mem get 90020112 16",
                                                "mem get 90020110 16",
                                                "mem get 9002010e 16",
                                                "mem get 9002010c 16",
                                                "mem get 9002010a 16",
                                                "mem get 90020108 16",
                                                "mem get 90020106 16",
                                                "mem get 90020104 16",
                                                "mem get 90020102 16",
                                                "mem get 90020100 16"} ;
        
        /// <summary>
        /// Write commands for the same sixteen addresses in the same order as DefaultDigitalGain;
        /// each ends in a space, ready for text to follow.
        /// </summary>
        private string[] SettDigitalGain = {"mem set 9002011e ",
                                            "mem set 9002011c ",
                                            "mem set 9002011a ",
                                            "mem set 90020118 ",
                                            "mem set 90020116 ",
                                            "mem set 90020114 ",
                                            "mem set 90020112 ",
                                            "mem set 90020110 ",
                                            "mem set 9002010e ",
                                            "mem set 9002010c ",
                                            "mem set 9002010a ",
                                            "mem set 90020108 ",
                                            "mem set 90020106 ",
                                            "mem set 90020104 ",
                                            "mem set 90020102 ",
                                            "mem set 90020100 " } ;
        /// <summary>
        /// One row per entry of SettDigitalGain, in the same order; in every row the first number
        /// is larger than the second.
        /// </summary>
        private int[,] SettDigitalGainMAXMIN = { { 98  , 42} ,
                                                 { 106 , 42} ,
                                                 { 122 , 42} ,
                                                 { 126 , 42} ,
                                                 { 136 , 42} ,
                                                 { 136 , 42} ,
                                                 { 136 , 42} ,
                                                 { 136 , 42} ,
                                                 { 117 , 42} ,
                                                 { 131 , 42} ,
                                                 { 133 , 42} ,
                                                 { 136 , 42} ,
                                                 { 136 , 42} ,
                                                 { 136 , 42} ,
                                                 { 136 , 42} ,
                                                 { 136 , 42} } ;
        /// <summary>
        /// The last command text built for a gain read, which is then written one character at a
        /// time.
        /// </summary>
        private string CalibrationInit  = String.Empty;
        #endregion
        #region --- Tx Gain ---

        /// <summary>
        /// Same role as PowerControl_5G, for the 20-entry table TG_DefaultDigitalGain.
        /// </summary>
        calibration PowerControl_2G = new calibration();
        /// <summary>
        /// 20 replies of 8 tokens use 160 of the 400 slots.
        /// </summary>
        private String[] TG_GetValueSave = new String[400];

        /// <summary>
        /// Append-only text for the 20-register sequence; it must start empty for positions 5 to
        /// 157 to line up.
        /// </summary>
        private String TG_GetValueSaveString = String.Empty;
        /// <summary>
        /// The first sixteen entries match DefaultDigitalGain; four more addresses follow, again
        /// descending by 2.
        /// </summary>
        private string[] TG_DefaultDigitalGain ={"mem get 9002011e 16",
                                                 "mem get 9002011c 16",
                                                 "mem get 9002011a 16",
                                                 "mem get 90020118 16",
                                                 "mem get 90020116 16",
                                                 "mem get 90020114 16",
                                                 "mem get 90020112 16",
                                                 "mem get 90020110 16",
                                                 "mem get 9002010e 16",
                                                 "mem get 9002010c 16",
                                                 "mem get 9002010a 16",
                                                 "mem get 90020108 16",
                                                 "mem get 90020106 16",
                                                 "mem get 90020104 16",
                                                 "mem get 90020102 16",
                                                 "mem get 90020100 16",
                                                 "mem get 90020126 16",
                                                 "mem get 90020124 16",
                                                 "mem get 90020122 16",
                                                 "mem get 90020120 16"} ;

        private string[] TG_SetDigitalGain = {  "mem set 9002011e ",
                                                "mem set 9002011c ",
                                                "mem set 9002011a ",
                                                "mem set 90020118 ",
                                                "mem set 90020116 ",
                                                "mem set 90020114 ",
                                                "mem set 90020112 ",
                                                "mem set 90020110 ",
                                                "mem set 9002010e ",
                                                "mem set 9002010c ",
                                                "mem set 9002010a ",
                                                "mem set 90020108 ",
                                                "mem set 90020106 ",
                                                "mem set 90020104 ",
                                                "mem set 90020102 ",
                                                "mem set 90020100 ",
                                                "mem set 90020126 ",
                                                "mem set 90020124 ",
                                                "mem set 90020122 ",
                                                "mem set 90020120 " } ;
        /// <summary>
        /// Rows align with TG_SetDigitalGain; as in the 16-row table, in each row the first number
        /// exceeds the second.
        /// </summary>
        private int[,] TG_SettDigitalGainMAXMIN = { { 110 , 42} ,
                                                    { 124 , 42} ,
                                                    { 137 , 42} ,
                                                    { 150 , 42} ,
                                                    { 156 , 42} ,
                                                    { 156 , 42} ,
                                                    { 156 , 42} ,
                                                    { 156 , 42} ,
                                                    { 124 , 29} ,
                                                    { 131 , 29} ,
                                                    { 142 , 29} ,
                                                    { 156 , 29} ,
                                                    { 156 , 29} ,
                                                    { 156 , 29} ,
                                                    { 156 , 29} ,
                                                    { 156 , 29} ,
                                                    {  87 , 29} ,
                                                    {  87 , 29} ,
                                                    {  87 , 29} ,
                                                    {  87 , 29} } ;

        /// <summary>
        /// Eight MCS labels and eight 11g rate labels, highest first, followed by the four 11b
        /// rates, highest first.
        /// </summary>
        private String[] TG_MCS =  { "MCS7", "MCS6", "MCS5", "MCS4", "MCS3", "MCS2", "MCS1", "MCS0" } ;

        private String[] TG_MBPS_G = { "54Mbps", "48Mbps", "36Mbps", "24Mbps", "18Mbps", "12Mbps", "9Mbps ", "6Mbps " } ;
        private String[] TG_MBPS_B = { "11Mbps", "5.5Mbps", "2Mbps", "1Mbps"  };
        #endregion

        /// <summary>
        /// Parses token RxDataIndex as hexadecimal (for example '2a' gives 42) into DefaultValue,
        /// and SettingValue starts at the same value. A token that is not hex throws
        /// FormatException, and a null token gives 0.
        /// </summary>
        private void FG_DefaultValueSave(int Valueindex,String[] RxData ,int RxDataIndex) // Tx Gain
        {
            PowerControl_5G.DefaultValue[Valueindex] = System.Convert.ToInt32(RxData[RxDataIndex],16) ;
            PowerControl_5G.SettingValue[Valueindex] = PowerControl_5G.DefaultValue[Valueindex];
        }
        /// <summary>
        /// Same as FG_DefaultValueSave, but for PowerControl_2G.
        /// </summary>
        private void TG_DefaultValueSave(int Valueindex,String[] RxData ,int RxDataIndex) // Tx Gain
        {
            PowerControl_2G.DefaultValue[Valueindex] = System.Convert.ToInt32(RxData[RxDataIndex],16) ;
            PowerControl_2G.SettingValue[Valueindex] = PowerControl_2G.DefaultValue[Valueindex];
        }

        /// <summary>
        /// The mode is chosen once per event in a fixed priority: packet mode first, then the
        /// 16-register read, then the 20-register read, then the plain OK watch.
        /// </summary>
        private void serial_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e) // 수신되면 호출되는 함수는  여기에 작성.
        {
            try
            {
                // ReadExisting returns whatever is buffered, so one reply may be split across
                // events, or several replies may arrive in one.
                g_sRecvData = serial.ReadExisting();

                if(g_sRecvData != string.Empty)
                {
                    if ( RxPacketEnable )
                    {
                        SetText(g_sRecvData) ;

                        // This first split only looks for OK in the new chunk; ':' and '\r' are
                        // not delimiters here, so a token counts only when it is exactly OK
                        // between the listed characters.
                        Char[] charDelim = { ' ', ',', '\t', '\n', '=','?'};    // 구분자 역할을하는 Char 배열
                        String[] splitArry = g_sRecvData.Split(charDelim,StringSplitOptions.RemoveEmptyEntries);   //데이터를 구분자를 통해 잘라 배열에 넣음
                        ArraryCount = 0;
                        
                        // The chunk joins the text gathered since the last reply, so a reply split
                        // over several events is parsed whole.
                        SumResvData = SumResvData + g_sRecvData ;

                        foreach (String item in splitArry)
                        {
                           if  (item.Equals("OK"))
                           {
                               BackGroundColorCh();
                               // The whole gathered text is split again with ':' and '\r' added,
                               // so header tokens come out on their own.
                               Char[] charDelimAll = { ' ', ',', '\t', '\n', ':', '\r','=','?'};    // 구분자 역할을하는 Char 배열
                               String[] splitArryAll = SumResvData.Split(charDelimAll,StringSplitOptions.RemoveEmptyEntries);   //데이터를 구분자를 통해 잘라 배열에 넣음
                               // ArraryCount is reset, so a second OK in the same chunk reparses
                               // from the start and yields the same tokens.
                               ArraryCount = 0;
                               String ShellHeader = "*ICT*SHELL";
                               String ShellIndHeader = "*ICT*SHELL_IND" ;
                               // Counter holds how many tokens are still to drop after a header.
                               // Example: '*ICT*SHELL a b c 5 OK' drops the header and a, b, c and
                               // keeps 5 and OK; '*ICT*SHELL_IND x 7' drops the header and x and
                               // keeps 7.
                               int Counter = 0 ;
                               foreach (String item1 in splitArryAll)
                               {
                                    if (Counter == 0 && item1.Equals(ShellHeader))
                                    {
                                        Counter = 3 ;
                                    }
                                    else if (Counter == 0 && item1.Equals(ShellIndHeader))
                                    {
                                        Counter = 1 ;
                                    }
                                    else if (Counter == 0)
                                    {
                                        ArraryPar[ArraryCount++] = item1;
                                    }
                                    else
                                    {
                                        Counter-- ;
                                    }
                               }
                               RxPacketCount = true;
                            }
                        }

                        // Without an OK, the text stays in SumResvData and packet mode stays on
                        // for the next event.
                        if ( RxPacketCount)
                        {    
                            RxParsing();             // RxParsing() Function ;
                            RxPacketEnable = false ;
                            RxPacketCount = false;

                            // When ATCommandStyle is true, a single byte of value 3 (ETX) is sent;
                            // otherwise the counter-clear text is written one character at a time.
                            // Either way CR and LF follow.
                            if ( ATCommandStyle )
                            {
                                Byte[] ETX = {3} ;
                                serial.Write(ETX,0,1);
                            }
                            else
                            {
                                for(int i = 0 ;  i < ATHEADERRC.Length ; i++)
                                {
                                    serial.Write( ATHEADERRC[i].ToString() );
                                }
                            }
                            serial.Write("\r");
                            serial.Write("\n");

                            // Cleared last, so the next packet reply starts from an empty buffer.
                            SumResvData = string.Empty ;
                        }
                    }
                    else if (PowerControl_5G.enable)
                    {
                        //Digital Gain
                        SetText(g_sRecvData) ;
                        // A reply may arrive over several DataReceived events. The count advances,
                        // and the next read goes out, only once the collected text holds the 8
                        // tokens of the current reply that the parse below expects.
                        FG_GetValueSaveString = FG_GetValueSaveString + g_sRecvData ;
                        // With count 2, the text needs at least 24 tokens (three replies) before
                        // count becomes 3 and entry 3 is sent. This split uses the same delimiters
                        // as the final parse, so these counts match the later token positions.
                        if (FG_GetValueSaveString.Split(new Char[] { ' ', ';', ',', '.', '\t', '\n', '=', '?' }, StringSplitOptions.RemoveEmptyEntries).Length < 8 * (PowerControl_5G.count + 1)) return;
                        PowerControl_5G.count++ ;
                        
                        // Entry 0 is never sent here, because count is raised before indexing; the
                        // first command must already be out when the mode starts.
                        if (PowerControl_5G.count < DefaultDigitalGain.Length)
                        {
                            CalibrationInit = ATHEADER + DefaultDigitalGain[PowerControl_5G.count] ;
                            // Each character is written separately, and the command is then ended
                            // with CR and LF.
                            for(int i = 0 ;  i < CalibrationInit.Length ; i++)
                            {
                                serial.Write( CalibrationInit[i].ToString() );
                            }
                            serial.Write("\r");
                            serial.Write("\n");
                        }
                        
                        // After the sixteenth complete reply the mode ends; enable is cleared
                        // before parsing, so later events fall through to the other modes.
                        if (PowerControl_5G.count >= DefaultDigitalGain.Length)
                        {
                            PowerControl_5G.enable = false ;
                            BackGroundColorCh();
                            Char[] charDelim = { ' ', ';', ',', '.', '\t', '\n', '=','?'};    // 구분자 역할을하는 Char 배열
                            String[] splitArry = FG_GetValueSaveString.Split(charDelim,StringSplitOptions.RemoveEmptyEntries);   //데이터를 구분자를 통해 잘라 배열에 넣음
                            int refine_index =0;
                            foreach (String item in splitArry)
                            {
                                FG_GetValueSave[refine_index] = item ;
                                refine_index++ ;
                            }
                            // Register k's value is token 5 + 8k, the sixth token of its reply: k
                            // = 0 gives 5 and k = 15 gives 125.
                            FG_DefaultValueSave( 0,FG_GetValueSave,5)  ;
                            FG_DefaultValueSave( 1,FG_GetValueSave,13) ;
                            FG_DefaultValueSave( 2,FG_GetValueSave,21) ;
                            FG_DefaultValueSave( 3,FG_GetValueSave,29) ;
                            FG_DefaultValueSave( 4,FG_GetValueSave,37) ;
                            FG_DefaultValueSave( 5,FG_GetValueSave,45) ;
                            FG_DefaultValueSave( 6,FG_GetValueSave,53) ;
                            FG_DefaultValueSave( 7,FG_GetValueSave,61) ;
                            FG_DefaultValueSave( 8,FG_GetValueSave,69) ;
                            FG_DefaultValueSave( 9,FG_GetValueSave,77) ;
                            FG_DefaultValueSave(10,FG_GetValueSave,85) ;
                            FG_DefaultValueSave(11,FG_GetValueSave,93) ;
                            FG_DefaultValueSave(12,FG_GetValueSave,101) ;
                            FG_DefaultValueSave(13,FG_GetValueSave,109) ;
                            FG_DefaultValueSave(14,FG_GetValueSave,117) ;
                            FG_DefaultValueSave(15,FG_GetValueSave,125) ;
                        }
                    }
                    else if (PowerControl_2G.enable)
                    {
                        //Digital Gain
                        SetText(g_sRecvData) ;
                        // Same gather-then-count scheme as the 16-register mode, here with 20
                        // replies.
                        TG_GetValueSaveString = TG_GetValueSaveString + g_sRecvData ;
                        if (TG_GetValueSaveString.Split(new Char[] { ' ', ';', ',', '.', '\t', '\n', '=', '?' }, StringSplitOptions.RemoveEmptyEntries).Length < 8 * (PowerControl_2G.count + 1)) return;
                        PowerControl_2G.count++ ;
                        
                        if (PowerControl_2G.count < TG_DefaultDigitalGain.Length)
                        {
                            CalibrationInit = ATHEADER + TG_DefaultDigitalGain[PowerControl_2G.count] ;
                            for(int i = 0 ;  i < CalibrationInit.Length ; i++)
                            {
                                serial.Write( CalibrationInit[i].ToString() );
                            }
                            serial.Write("\r");
                            serial.Write("\n");
                        }
                        
                        if (PowerControl_2G.count >= TG_DefaultDigitalGain.Length)
                        {
                            PowerControl_2G.enable = false ;
                            BackGroundColorCh();
                            Char[] charDelim = { ' ', ';', ',', '.', '\t', '\n', '=','?'};    // 구분자 역할을하는 Char 배열
                            String[] splitArry = TG_GetValueSaveString.Split(charDelim,StringSplitOptions.RemoveEmptyEntries);   //데이터를 구분자를 통해 잘라 배열에 넣음
                            int refine_index =0;
                            foreach (String item in splitArry)
                            {
                                TG_GetValueSave[refine_index] = item ;
                                refine_index++ ;
                            }
                            // Again token 5 + 8k, now for k = 0 to 19, ending at 157.
                            TG_DefaultValueSave( 0,TG_GetValueSave,5)  ;
                            TG_DefaultValueSave( 1,TG_GetValueSave,13) ;
                            TG_DefaultValueSave( 2,TG_GetValueSave,21) ;
                            TG_DefaultValueSave( 3,TG_GetValueSave,29) ;
                            TG_DefaultValueSave( 4,TG_GetValueSave,37) ;
                            TG_DefaultValueSave( 5,TG_GetValueSave,45) ;
                            TG_DefaultValueSave( 6,TG_GetValueSave,53) ;
                            TG_DefaultValueSave( 7,TG_GetValueSave,61) ;
                            TG_DefaultValueSave( 8,TG_GetValueSave,69) ;
                            TG_DefaultValueSave( 9,TG_GetValueSave,77) ;
                            TG_DefaultValueSave(10,TG_GetValueSave,85) ;
                            TG_DefaultValueSave(11,TG_GetValueSave,93) ;
                            TG_DefaultValueSave(12,TG_GetValueSave,101) ;
                            TG_DefaultValueSave(13,TG_GetValueSave,109) ;
                            TG_DefaultValueSave(14,TG_GetValueSave,117) ;
                            TG_DefaultValueSave(15,TG_GetValueSave,125) ;
                            TG_DefaultValueSave(16,TG_GetValueSave,133) ;
                            TG_DefaultValueSave(17,TG_GetValueSave,141) ;
                            TG_DefaultValueSave(18,TG_GetValueSave,149) ;
                            TG_DefaultValueSave(19,TG_GetValueSave,157) ;
                        }
                    }
                    else
                    {
                        SetText(g_sRecvData) ;
                        // Plain mode gathers nothing across events, so OK or initial must appear
                        // whole in this one chunk to mark completion.
                        Char[] charDelim = { ' ', ',','.','\t', '\n', '=','?'};    // 구분자 역할을하는 Char 배열
                        String[] splitArry = g_sRecvData.Split(charDelim,StringSplitOptions.RemoveEmptyEntries);   //데이터를 구분자를 통해 잘라 배열에 넣음
                        ArraryCount = 0;

                        foreach (String item in splitArry)
                        {
                            if (item.Equals("OK") | item.Equals("initial"))
                            { 
                                BackGroundColorCh();
                            }
                        }

                    }
                }
            }
            catch (Exception)
            {
                // Any exception in the modes above ends the event here, such as a write to a
                // closed port, a bad hex token or a full token store. Only g_sRecvData is cleared,
                // so the gathered text and the mode flags keep their values.
                g_sRecvData = string.Empty;
            }
        }

        /// <summary>
        /// Turns the status control blue with the completion text and enables Received_Packet. Off
        /// the UI thread it wraps itself in a parameterless BackGround delegate and runs through
        /// Invoke, which waits until it is done.
        /// </summary>
        private void BackGroundColorCh() // 화면 갱신
        {
            if (CommChk.Dispatcher.CheckAccess())
            {
                System.Windows.Media.Color color = Colors.Blue;
                CommChk.Background = new SolidColorBrush(color);
                CommChk.Content = "Send Command Complete";
                Received_Packet.IsEnabled = true ;
            }
            else
            {
                BackGround d = new BackGround(BackGroundColorCh);
                CommChk.Dispatcher.Invoke(d, new object[] { });
            }
        }

        private void SetText(string text)
        {
            // Same dispatcher pattern as BackGroundColorCh. While real-time save is on, the text
            // is also appended to that file.
            if (tbRecvData.Dispatcher.CheckAccess())
            {
                tbRecvData.AppendText(text);
                if (RealTimeSave != string.Empty)
                {
                    // AppendAllText opens, writes and closes the file for each chunk, and creates
                    // the file if it does not exist.
                    System.IO.File.AppendAllText(RealTimeSave, text);
                }
            }
            else
            {
                Action<string> d = new Action<string>(SetText);
                // The chunk is passed through Invoke, so the call on the UI thread appends that
                // same text.
                tbRecvData.Dispatcher.Invoke(d, new object[] { text });
            }
        }
    }

}
