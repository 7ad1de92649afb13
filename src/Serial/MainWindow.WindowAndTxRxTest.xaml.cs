/*
 * Handles the main window's title-bar mouse actions and its terminal, transmit-test and
 * receive-test controls, turning button presses into text commands on the serial port. Selection
 * and text-change handlers only store values in fields (SetChannelSt, Modulation, ContinTX,
 * TxPwrCal, FreqErr, TxMode), and the matching button handler later reads them, so a command
 * always carries the value chosen last. Most commands go through SendCommand, which prefixes
 * ATHEADER, ends the line with CR LF, marks CommChk and shows the message in sbStrip1. If the port
 * is not open, it pops a message instead of writing. SaveData writes the receive-test rows in
 * listView1 to a timestamped file.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Serial
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Channels offered by ChChange and RXChChange: 2.4 GHz 1 to 14, then 5 GHz 36 to 165.
        /// </summary>
        private String[] ChannelList = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14",
                                         "36", "40", "44", "48", "52", "56", "60", "64",
                                         "100", "104", "108", "112", "116", "120", "124", "128", "132", "136", "140", "144",
                                         "149", "153", "157", "161", "165" };

        #region --- Window ---
        /// <summary>
        /// The IsOpen check skips a port that was never opened or is already closed.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            if ( serial.IsOpen )
            {
                serial.Close();
            }
        }

        private void Down(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws InvalidOperationException unless the left button is down, so other
            // buttons are ignored here.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Downzero(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void DownOne(object sender, MouseButtonEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Toggles between maximized and normal; a minimized window goes to maximized, because only
        /// Maximized takes the first branch.
        /// </summary>
        private void Downtwo_(object sender, MouseButtonEventArgs e)
        {
            if (WindowState == WindowState.Maximized)
            {
                WindowState = WindowState.Normal;
            }
            else
            {
                WindowState = WindowState.Maximized;
            }
        }
        #endregion

        #region --- Terminal ---
        private void KeyDown_Enter(object sender, KeyEventArgs e)
        {
            // Enter sends the box the same way the send button does. Other keys pass on unchanged.
            if (e.Key == Key.Return)
            {
                btnSendData_Click(sender, e);
            }
        }

        private void btnSendData_Click(object sender, RoutedEventArgs e)
        {
            // The text is sent as typed, without trimming. An empty box still sends ATHEADER
            // followed by CR LF.
            SendCommand(tbSendData.Text);
        }

        private void btnScreenClear_Click(object sender, RoutedEventArgs e)
        {
            tbRecvData.Clear();
        }

        private void tbRecvData_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every change, Clear included, so the newest received text stays in view.
            tbRecvData.ScrollToEnd();
        }

        private void ScreenSave_Click(object sender, RoutedEventArgs e)
        {
            POPMessage("Screen Save");
            // The file goes to the working directory with no extension. The name has a resolution
            // of one second, so two saves within the same second write to the same name, and the
            // second overwrites the first.
            string tempdate = System.DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
            File.WriteAllText("Screen " + tempdate, tbRecvData.Text);
        }

        /// <summary>
        /// Real-time save on: SetText appends every received text to this file until unchecked.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            string tempdate = System.DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
            // A new name is made at each checking, so every checked period is saved to a separate
            // file.
            RealTimeSave = "RealTime " + tempdate;
        }

        private void Unchecked(object sender, RoutedEventArgs e)
        {
            RealTimeSave = string.Empty;
        }
        #endregion

        #region --- Tx Test ---
        /// <summary>
        /// Shared by the Loaded events of the grids loaded, loaded1 and loaded2, so the lists are
        /// filled only the first time.
        /// </summary>
        private void RX_loaded(object sender, RoutedEventArgs e)
        {
            // Only the first of the three Loaded events fills the lists; later ones find TxMod
            // filled and return, so no entry appears twice.
            if (TxMod.Items.Count != 0)
            {
                return;
            }
            // ModuleCommand is a two-column table: column 0 is the text shown in TxMod, and column
            // 1 is the command that ModulationChange stores for the same row index.
            for (int i = 0; i < ModuleCommand.GetLength(0); i++)
            {
                TxMod.Items.Add(ModuleCommand[i, 0]);
            }
            foreach (String ch in ChannelList)
            {
                // Both channel boxes get the same list and both write SetChannelSt. Whichever box
                // changed last therefore decides the channel that TxChannelSet and RxChannelSet
                // send.
                ChChange.Items.Add(ch);
                RXChChange.Items.Add(ch);
            }
        }

        private void ChannelChange(object sender, SelectionChangedEventArgs e)
        {
            // With no selection, SelectedItem is null and ToString throws NullReferenceException.
            SetChannelSt = ChChange.SelectedItem.ToString();
        }

        private void TxChannelSet(object sender, RoutedEventArgs e)
        {
            // Example: choosing 36 sends ATHEADER + "tool ch 36", then CR LF.
            SendCommand("tool ch " + SetChannelSt);
        }

        private void ModulationChange(object sender, SelectionChangedEventArgs e)
        {
            // Stores the command from column 1 of the selected row, not the text shown in the box.
            Modulation = ModuleCommand[TxMod.SelectedIndex, 1];
        }

        private void NumberOfPSDU_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty box or 0 means continuous transmit: no count is sent.
            ContinTX = (NumberOfPSDU.Text == String.Empty || NumberOfPSDU.Text == "0");
        }

        private void TxModule(object sender, RoutedEventArgs e)
        {
            // Only the exact texts "" and "0" mean continuous transmit. "00" or " 0" is sent as a
            // count, for example Modulation + " 00".
            if (ContinTX)
            {
                SendCommand(Modulation);
            }
            else
            {
                SendCommand(Modulation + " " + NumberOfPSDU.Text);
            }
        }

        private void TXModStart(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Starts the transmit on a property change exactly as the button does; TxModule does
            // not read its event args, so null is fine.
            TxModule(sender, null);
        }

        /// <summary>
        /// Ends the transmit the way serial_DataReceived ends a running counter command.
        /// </summary>
        private void TxModeStop(object sender, RoutedEventArgs e)
        {
            // In AT command style, the stop is sent raw: an ETX byte (0x03), then CR and LF, with
            // no ATHEADER and no status-bar message. Otherwise the stop is an ordinary command
            // through SendCommand.
            if ( ATCommandStyle )
            {
                if (serial.IsOpen)
                {
                    Byte[] ETX = {3} ;
                    serial.Write(ETX,0,1);
                    serial.Write("\r");
                    serial.Write("\n");
                }
                else
                {
                    POPMessage("ComPort did not open.");
                }
            }
            else
            {
                SendCommand("tool tx stop");
            }
        }

        private void TPCal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedItem concatenates as empty. For example, with TPCal_2 unselected and
            // the others set to a, b, d and e, the result is "a b  d e", with a double space.
            TxPwrCal = TPCal.SelectedItem + " " + TPCal_1.SelectedItem + " " + TPCal_2.SelectedItem + " " + TPCal_3.SelectedItem + " " + TPCal_4.SelectedItem;
        }

        private void TPCal_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // The four other combo boxes share this single rebuild by forwarding to it.
            TPCal_SelectionChanged(sender, e);
        }

        private void TPCal_SelectionChanged_2(object sender, SelectionChangedEventArgs e)
        {
            TPCal_SelectionChanged(sender, e);
        }

        private void TPCal_SelectionChanged_3(object sender, SelectionChangedEventArgs e)
        {
            TPCal_SelectionChanged(sender, e);
        }

        private void TPCal_SelectionChanged_4(object sender, SelectionChangedEventArgs e)
        {
            TPCal_SelectionChanged(sender, e);
        }

        private void TxPowerCal(object sender, RoutedEventArgs e)
        {
            // Sends the string built on the last change of any of the five boxes, not the boxes'
            // current state read now.
            SendCommand("tool tx pwrcal " + TxPwrCal);
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Trimmed so that surrounding spaces stay out of the command; otherwise the text is
            // not checked. For example, " -5 " sends "tool tx freqerr -5".
            FreqErr = FreqErrNo.Text.Trim();
        }

        private void FreqError(object sender, RoutedEventArgs e)
        {
            SendCommand("tool tx freqerr " + FreqErr);
        }

        private void TXPG_L_Checked(object sender, RoutedEventArgs e)
        {
            // TxMode is the single letter l or s, set by the two radio buttons and read by
            // TXPG_Click.
            TxMode = "l";
        }

        private void TXPG_S_Checked(object sender, RoutedEventArgs e)
        {
            TxMode = "s";
        }

        private void TXPG_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is bool?, so == true treats unchecked and indeterminate alike. MVWRITE is
            // joined straight after the letter, with no space added here.
            if (MV_Write.IsChecked == true)
            {
                SendCommand("tool tx pg " + TxMode + MVWRITE);
            }
            else
            {
                SendCommand("tool tx pg " + TxMode);
            }
        }
        #endregion

        #region --- Rx Test ---
        private void RXChChange_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Writes the same SetChannelSt as ChChange, so the transmit channel box and this box
            // overwrite each other's choice.
            SetChannelSt = RXChChange.SelectedItem.ToString();
        }

        private void RxChannelSet(object sender, RoutedEventArgs e)
        {
            SendCommand("tool ch " + SetChannelSt);
        }

        /// <summary>
        /// Starts a receive-counter read. serial_DataReceived collects the reply into the selected
        /// row of listView1, and BackGroundColorCh enables the button again.
        /// </summary>
        private void RevPacket(object sender, RoutedEventArgs e)
        {
            // Cleared before the command goes out, so the reply is collected from empty and not
            // mixed with an earlier reading.
            SumResvData = string.Empty;
            RxPacketEnable = true;
            // Disabled so that a second read cannot start while one is running.
            Received_Packet.IsEnabled = false;
            // With ATHEADER this is ATHEADERPR.
            SendCommand("rx cntr");
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // A new row starts with every cell null and becomes the selected row, which is the one
            // the next counter reply fills.
            ListViewTest.ListViewData obj = new ListViewTest.ListViewData();
            listView1.Items.Add(obj);
            listView1.SelectedItem = obj;
        }

        private void Delete(object sender, RoutedEventArgs e)
        {
            listView1.Items.Remove(listView1.SelectedItem);
        }

        private void Remove(object sender, RoutedEventArgs e)
        {
            listView1.Items.Clear();
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex counts from 0, so the first row shows as "Row 1", and no selection
            // (-1) shows as "Row 0".
            sbStrip1.Content = "Row " + (listView1.SelectedIndex + 1);
        }

        private void SaveData(object sender, RoutedEventArgs e)
        {
            POPMessage("RxData Save");
            string tempdate = System.DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
            string str = string.Empty;
            foreach (ListViewTest.ListViewData obj in listView1.Items)
            {
                // Each row becomes 21 comma-separated cells with null cells left empty. Lines end
                // in a bare LF, and the file is written to the working directory with no
                // extension.
                str += String.Join(", ", obj.Col1, obj.Col2, obj.Col3, obj.Col4, obj.Col5, obj.Col6, obj.Col7, obj.Col8, obj.Col9, obj.Col10, obj.Col11, obj.Col12, obj.Col13, obj.Col14, obj.Col15, obj.Col16, obj.Col17, obj.Col18, obj.Col19, obj.Col20, obj.Col21);
                str += "\n";
            }
            File.WriteAllText("RxData " + tempdate, str);
            setDataChanged(false);
        }
        #endregion

        /// <summary>
        /// Sends ATHEADER + command the way the other senders do: one character per Write, then CR
        /// and LF.
        /// </summary>
        private void SendCommand(String command)
        {
            // Example: "tool tx stop" goes out as ATHEADER + "tool tx stop", then CR and LF.
            string SendMessage = ATHEADER + command;
            if (serial.IsOpen)
            {
                System.Windows.Media.Color tempcolor = System.Windows.Media.Colors.Red;
                // Red marks that a command has been sent; this method does not set it back.
                CommChk.Background = new SolidColorBrush(tempcolor);
                CommChk.Content = "Send Command";
                // Each character goes out in its own Write call. SerialPort.Write(string) encodes
                // with the port's Encoding, which is ASCII by default.
                for (int i = 0; i < SendMessage.Length; i++)
                {
                    serial.Write(SendMessage[i].ToString());
                }
                serial.Write("\r");
                serial.Write("\n");
            }
            else
            {
                POPMessage("ComPort did not open.");
            }
            // The status bar shows the message even when the port was closed and nothing was
            // written.
            sbStrip1.Content = "Send Message : " + SendMessage;
        }
    }
}
