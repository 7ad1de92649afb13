/*
 * Handles Enter in four per-rate power text boxes, two select-all checkboxes and a test-mode
 * toggle sent over the serial port. Each power handler checks that a default is stored at its own
 * slot of PowerControl_5G.DefaultValue, validates and parses its box, then passes the number and
 * that same slot to PowerControl_Cal and the resulting string, with the slot again, to
 * PowerControl_Print. The select-all handlers copy one master checkbox's state onto a fixed group
 * of rate checkboxes. The toggle builds a command prefixed with ATHEADER, writes it to the shared
 * serial port and reports the outcome on the status bar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO.Ports;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Shell; //Taskbar Progress
using System.ComponentModel;
using System.Timers;


namespace Serial
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Acts only on the Return key; any other key leaves the handler with no effect. The 18
        /// Mbps box maps to slot 12, and the four handlers here use consecutive slots 12 to 15,
        /// going from 18 Mbps down to 6 Mbps.
        /// </summary>
        void F_G_18M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // A zero default at the slot is treated as not yet initialised, so nothing is
                // computed or printed until a nonzero value is stored there.
                if (PowerControl_5G.DefaultValue[12] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                // Empty or non-numeric text is refused with a message before double.Parse, which
                // follows the current culture's decimal separator.
                if (!CheckValue(FG_18Mbps_V)) return;
                double power18 = double.Parse(FG_18Mbps_V.Text.Trim());
                // The same index goes to both calls, which keeps calculation and printing tied to
                // the 18 Mbps entry; changing the index in only one call would mix two rates.
                string power = PowerControl_Cal(power18, 12);
                PowerControl_Print(power, 12);
             }

        }
        /// <summary>
        /// Same flow as the 18 Mbps handler, bound to slot 13 and the 12 Mbps box.
        /// </summary>
        void F_G_12M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[13] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                if (!CheckValue(FG_12Mbps_V)) return;
                double power12 = double.Parse(FG_12Mbps_V.Text.Trim());
                string power = PowerControl_Cal(power12, 13);
                PowerControl_Print(power, 13);
            }

        }
        /// <summary>
        /// Same flow again, bound to slot 14 and the 9 Mbps box.
        /// </summary>
        void F_G_9M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[14] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                if (!CheckValue(FG_9Mbps_V)) return;
                double power9 = double.Parse(FG_9Mbps_V.Text.Trim());
                string power = PowerControl_Cal(power9, 14);
                PowerControl_Print(power, 14);
            }

        }
        /// <summary>
        /// Last of the four rate handlers, on slot 15. A further rate would need its own handler,
        /// box and slot, with that slot used in the guard and in both calls.
        /// </summary>
        void F_G_6M_Enter(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (e.Key == Key.Return)
            {
                if (PowerControl_5G.DefaultValue[15] == 0)
                {
                    POPMessage("You do not PowerControl init");
                    return;
                }
                if (!CheckValue(FG_6Mbps_V)) return;
                double power6 = double.Parse(FG_6Mbps_V.Text.Trim());
                string power = PowerControl_Cal(power6, 15);
                PowerControl_Print(power, 15);
            }

        }

        private void CheckBox_Checked_1(object sender, RoutedEventArgs e)
        {
        }
        
        private void FG_MCS0_CheckBox_Checked(object sender, RoutedEventArgs e)
        {
        
        
        }
        /// <summary>
        /// Mirrors the master checkbox onto sixteen rate checkboxes: MCS0 to MCS7 and the eight
        /// rates from 54 down to 6 Mbps.
        /// </summary>
        private void FG_CLICK(object sender, RoutedEventArgs e)
        {
            // Only a true state selects all. False and a null state both take the else branch and
            // clear every box, so a master reporting null unchecks all sixteen.
            if (FG_ALL_CLICK.IsChecked == true)
            {
                FG_MCS0_CheckBox.IsChecked = true;
                FG_MCS1_CheckBox.IsChecked = true;
                FG_MCS2_CheckBox.IsChecked = true;
                FG_MCS3_CheckBox.IsChecked = true;
                FG_MCS4_CheckBox.IsChecked = true;
                FG_MCS5_CheckBox.IsChecked = true;
                FG_MCS6_CheckBox.IsChecked = true;
                FG_MCS7_CheckBox.IsChecked = true;
                FG_54Mbps_CheckBox.IsChecked = true;
                FG_48Mbps_CheckBox.IsChecked = true;
                FG_36Mbps_CheckBox.IsChecked = true;
                FG_24Mbps_CheckBox.IsChecked = true;
                FG_18Mbps_CheckBox.IsChecked = true;
                FG_12Mbps_CheckBox.IsChecked = true;
                FG_9Mbps_CheckBox.IsChecked = true;
                FG_6Mbps_CheckBox.IsChecked = true;
            }
            else
            {
                FG_MCS0_CheckBox.IsChecked = false;
                FG_MCS1_CheckBox.IsChecked = false;
                FG_MCS2_CheckBox.IsChecked = false;
                FG_MCS3_CheckBox.IsChecked = false;
                FG_MCS4_CheckBox.IsChecked = false;
                FG_MCS5_CheckBox.IsChecked = false;
                FG_MCS6_CheckBox.IsChecked = false;
                FG_MCS7_CheckBox.IsChecked = false;
                FG_54Mbps_CheckBox.IsChecked = false;
                FG_48Mbps_CheckBox.IsChecked = false;
                FG_36Mbps_CheckBox.IsChecked = false;
                FG_24Mbps_CheckBox.IsChecked = false;
                FG_18Mbps_CheckBox.IsChecked = false;
                FG_12Mbps_CheckBox.IsChecked = false;
                FG_9Mbps_CheckBox.IsChecked = false;
                FG_6Mbps_CheckBox.IsChecked = false;
            }
        }
        /// <summary>
        /// Same pattern as FG_CLICK over twenty checkboxes: the sixteen of that group plus 11, 5.5,
        /// 2 and 1 Mbps.
        /// </summary>
        private void TG_CLICK(object sender, RoutedEventArgs e)
        {
            // As in FG_CLICK, a null state clears the group rather than selecting it.
            if (TG_ALL_CLICK.IsChecked == true)
            {
                TG_MCS0_CheckBox.IsChecked = true;
                TG_MCS1_CheckBox.IsChecked = true;
                TG_MCS2_CheckBox.IsChecked = true;
                TG_MCS3_CheckBox.IsChecked = true;
                TG_MCS4_CheckBox.IsChecked = true;
                TG_MCS5_CheckBox.IsChecked = true;
                TG_MCS6_CheckBox.IsChecked = true;
                TG_MCS7_CheckBox.IsChecked = true;
                TG_54Mbps_CheckBox.IsChecked = true;
                TG_48Mbps_CheckBox.IsChecked = true;
                TG_36Mbps_CheckBox.IsChecked = true;
                TG_24Mbps_CheckBox.IsChecked = true;
                TG_18Mbps_CheckBox.IsChecked = true;
                TG_12Mbps_CheckBox.IsChecked = true;
                TG_9Mbps_CheckBox.IsChecked = true;
                TG_6Mbps_CheckBox.IsChecked = true;
                TG_11Mbps_CheckBox.IsChecked = true;
                TG_5_5Mbps_CheckBox.IsChecked = true;
                TG_2Mbps_CheckBox.IsChecked = true;
                TG_1Mbps_CheckBox.IsChecked = true;
            }
            else
            {
                TG_MCS0_CheckBox.IsChecked = false;
                TG_MCS1_CheckBox.IsChecked = false;
                TG_MCS2_CheckBox.IsChecked = false;
                TG_MCS3_CheckBox.IsChecked = false;
                TG_MCS4_CheckBox.IsChecked = false;
                TG_MCS5_CheckBox.IsChecked = false;
                TG_MCS6_CheckBox.IsChecked = false;
                TG_MCS7_CheckBox.IsChecked = false;
                TG_54Mbps_CheckBox.IsChecked = false;
                TG_48Mbps_CheckBox.IsChecked = false;
                TG_36Mbps_CheckBox.IsChecked = false;
                TG_24Mbps_CheckBox.IsChecked = false;
                TG_18Mbps_CheckBox.IsChecked = false;
                TG_12Mbps_CheckBox.IsChecked = false;
                TG_9Mbps_CheckBox.IsChecked = false;
                TG_6Mbps_CheckBox.IsChecked = false;
                TG_11Mbps_CheckBox.IsChecked = false;
                TG_5_5Mbps_CheckBox.IsChecked = false;
                TG_2Mbps_CheckBox.IsChecked = false;
                TG_1Mbps_CheckBox.IsChecked = false;
            }
        }
        /// <summary>
        /// Sends the test-mode toggle to the chip. The checkbox state picks the command: checked
        /// sends "on", anything else (false or null) sends "off". An exception raised while
        /// building or writing is reported only as "PHY MODE Error" on the status bar.
        /// </summary>
        private void PHY_MODE_START_Click(object sender, RoutedEventArgs e)
        {
            string SendMessage=string.Empty;
            try
            {

                if (PHY_MODE_START_CHECK.IsChecked == true)
                {

                    string msg = "tool test phymode on";
                    // The command is ATHEADER followed directly by the text, with no separator
                    // added here; the on case sends the prefix and then "tool test phymode on".
                    SendMessage = ATHEADER + msg;
                    if (serial.IsOpen)
                    {
                        // Each character is written as its own one-character string, so the
                        // command goes out in order one write at a time. The terminator follows as
                        // separate writes of \r and then \n, giving a CRLF line ending.
                        for (int i = 0; i < SendMessage.Length; ++i)
                        {
                            serial.Write(SendMessage[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    else
                    {
                        // With the port closed nothing is sent, yet the status line below still
                        // shows the command as sent.
                        POPMessage("ComPort did not open.");
                    }
                    sbStrip1.Content = "Send Message : " + SendMessage;

                }
                else
                {
                    // The off branch repeats the on branch except for the command text, so any
                    // change to the send loop or the terminator has to be made in both branches.
                    string msg = "tool test phymode off";
                    SendMessage = ATHEADER + msg;
                    if (serial.IsOpen)
                    {
                        for (int i = 0; i < SendMessage.Length; ++i)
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
                    sbStrip1.Content = "Send Message : " + SendMessage;
                }
            }
            catch (Exception)
            {
                // The exception itself is discarded and only this status text remains; characters
                // already written before the failure are not taken back.
                sbStrip1.Content = "PHY MODE Error";
            }
            
        
        }
    }
}
