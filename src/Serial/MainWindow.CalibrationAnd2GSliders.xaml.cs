/*
 * Runs the 2.4 GHz and 5 GHz power-calibration start buttons and twenty slider and text-box pairs
 * that adjust a per-rate power value in steps of 0.1. Each start button resets the counters and
 * save-string of its band's power-control object, then sends the first entry of its default-gain
 * table over the serial port. Each slider works only while the port is open and
 * PowerControl_2G.DefaultValue is nonzero at its slot. On each slider event the handler parses its
 * text box, moves the value by 0.1 and writes it back. It then passes the new number and slot
 * index to TG_PowerControl_Cal, whose returned string goes to TG_PowerControl_Print. Every text
 * change copies the raw box text into PowerControl_2G.settingdB at the same slot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.IO.Ports;

namespace Serial
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Starts the 2.4 GHz run. It resets the PowerControl_2G bookkeeping, then writes one
        /// command line made of ATHEADER followed by TG_DefaultDigitalGain[0] and ending in CR LF.
        /// Any exception, from building the string through the serial writes, ends in the catch
        /// below. The catch only replaces the status-bar text.
        /// </summary>
        private void Button_Click_4(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The status-bar line at the end of this method reads this field again. It is
                // rebuilt on every click, so it always joins the current ATHEADER and table entry.
                this.CalibrationInit = this.ATHEADER + this.TG_DefaultDigitalGain[0];
                // These resets run before the port check. A click with the port closed still
                // clears the progress of an earlier run and leaves enable set to true.
                this.PowerControl_2G.count = 0;
                this.PowerControl_2G.enable = true;
                this.PowerControl_2G.GetValueSaveCount = 0;
                this.TG_GetValueSaveString = string.Empty;
                // With the port closed nothing is written, and the user gets a popup instead.
                if (this.serial.IsOpen)
                {
                    // CommChk is set to red with "Send Command" before the first write. This
                    // method never sets it back, so it stays that way until other code changes it.
                    this.CommChk.Background = new SolidColorBrush(System.Windows.Media.Colors.Red);
                    this.CommChk.Content = "Send Command";
                    // Each character goes out as its own one-character Write. A 12-character
                    // command means 12 calls, which put the same characters on the line as one
                    // Write of the whole string.
                    for (int i = 0; i < this.CalibrationInit.Length; i++)
                    {
                        this.serial.Write(this.CalibrationInit[i].ToString());
                    }
                    // The terminator follows the command body as two separate writes: carriage
                    // return first, then line feed.
                    this.serial.Write("\r");
                    this.serial.Write("\n");
                }
                else
                {
                    this.POPMessage("ComPort did not open.");
                }
                // This line runs whether or not the port was open. After the "ComPort did not
                // open." popup, the status bar still shows the command that would have been sent.
                this.sbStrip1.Content = "Send Message : " + this.CalibrationInit;
            }
            catch (System.Exception)
            {
                // Characters already written before a failure stay sent. Only the status text
                // reports the error.
                this.sbStrip1.Content = "Calibration Error";
            }
        }

        /// <summary>
        /// 5 GHz twin of Button_Click_4: resets the 5 GHz power-control counters and sends the
        /// first read. serial_DataReceived then reads the other 15 registers.
        /// </summary>
        private void Button_Cali(object sender, System.Windows.RoutedEventArgs e)
        {
            // These fields belong to the 5 GHz side only. PowerControl_2G and
            // TG_GetValueSaveString keep whatever state they had.
            this.PowerControl_5G.count = 0;
            this.PowerControl_5G.enable = true;
            this.PowerControl_5G.GetValueSaveCount = 0;
            this.FG_GetValueSaveString = string.Empty;
            // Unlike Button_Click_4, this method has no IsOpen check and no try/catch. The
            // ATHEADER prefix, the terminator and the closed-port case are left to SendCommand,
            // and any exception it throws propagates out of this click handler.
            this.SendCommand(this.DefaultDigitalGain[0]);
        }

        /// <summary>
        /// Slider for slot 0, which pairs with the box TG_MCS7_V. Each ValueChanged event moves the
        /// box by exactly 0.1, however far the slider moved. The direction is inverted: a rising
        /// slider lowers the number. Example: box at 15, slider goes from 3 to 5. The box becomes
        /// 14.9, and TG_PowerControl_Cal(14.9, 0) builds the string that TG_PowerControl_Print then
        /// handles for slot 0.
        /// </summary>
        private void TG_MCS7_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // The index picks the same slot in DefaultValue, TG_PowerControl_Cal and
                // TG_PowerControl_Print. Slots run 0 to 19 in this order: MCS7 down to MCS0, then
                // 54, 48, 36, 24, 18, 12, 9 and 6 Mbps, then 11, 5.5, 2 and 1 Mbps.
                int index = 0;
                // With the port closed the event is ignored without a popup. The box keeps its
                // value even though the slider itself has already moved.
                if (this.serial.IsOpen)
                {
                    // A zero default at this slot counts as not initialised. The handler then only
                    // shows the popup and changes nothing.
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        // Only the sign of the change matters. If e.NewValue equals e.OldValue,
                        // the else branch runs and adds 0.1.
                        if (e.NewValue > e.OldValue)
                        {
                            // The base value comes from the text box, not the slider, so a manual
                            // edit in the box becomes the start of the next step. Empty or
                            // non-numeric text makes double.Parse throw, and the catch shows "MCS7
                            // Error".
                            double changeValue = double.Parse(this.TG_MCS7_V.Text.Trim());
                            changeValue -= 0.1;
                            // Setting Text raises the box's TextChanged event. When
                            // TG_MCS7_V_TextChanged is attached to it, the new text is copied into
                            // settingdB[0].
                            this.TG_MCS7_V.Text = changeValue.ToString();
                            // Cal receives the number after the step, so the value passed on
                            // always matches what the box now shows.
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            // Falling slider: 10 in the box becomes 10.1, and that value goes on
                            // with index 0.
                            double changeValue = double.Parse(this.TG_MCS7_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS7_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                // Parse errors and any exception from Cal or Print end here. If the failure came
                // after the Text write, the box keeps the stepped value.
                this.sbStrip1.Content = "MCS7 Error";
            }
        }

        /// <summary>
        /// Slider for slot 1, box TG_MCS6_V. It follows the same guard, step and call order as the
        /// slot 0 handler. A drag that raises several ValueChanged events steps once per event, so
        /// three events moving upward take 15 down to about 14.7.
        /// </summary>
        private void TG_MCS6_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 1;
                if (this.serial.IsOpen)
                {
                    // Only DefaultValue[1] is checked. Other slots may still be zero and this
                    // slider works anyway.
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // The box text is trimmed before parsing, so surrounding spaces are
                            // accepted. Inner characters that are not numeric cause the catch to
                            // show "MCS6 Error".
                            double changeValue = double.Parse(this.TG_MCS6_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_MCS6_V.Text = changeValue.ToString();
                            // The string returned by Cal goes straight to Print with the same
                            // index. Print is never called on its own here.
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_MCS6_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS6_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "MCS6 Error";
            }
        }

        /// <summary>
        /// Slider for slot 2, box TG_MCS5_V. A rising slider takes the box from 8 to 7.9. A falling
        /// one takes it from 5 to 5.1. Either way the new value and index 2 go to Cal, and then to
        /// Print.
        /// </summary>
        private void TG_MCS5_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 2;
                if (this.serial.IsOpen)
                {
                    // The check runs on every event. Moving this slider before its slot is
                    // initialised shows the popup once for each event.
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            double changeValue = double.Parse(this.TG_MCS5_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_MCS5_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            // The downward branch differs from the upward one only in adding 0.1
                            // instead of subtracting it.
                            double changeValue = double.Parse(this.TG_MCS5_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS5_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "MCS5 Error";
            }
        }

        /// <summary>
        /// Slider for slot 3, box TG_MCS4_V. It uses the same step rules: 0.1 per event, inverted
        /// direction, base value read from the box.
        /// </summary>
        private void TG_MCS4_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 3;
                if (this.serial.IsOpen)
                {
                    // With the port open but DefaultValue[3] still zero, the slider moves and the
                    // popup appears, but the box, settingdB[3] and the device path stay unchanged.
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // Parsing uses the current culture's number format, so the decimal
                            // separator in the box must match it.
                            double changeValue = double.Parse(this.TG_MCS4_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_MCS4_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_MCS4_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS4_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "MCS4 Error";
            }
        }

        /// <summary>
        /// Slider for slot 4, box TG_MCS3_V. Example: box at 20, slider lowered. The box becomes
        /// 20.1, which goes to TG_PowerControl_Cal with index 4.
        /// </summary>
        private void TG_MCS3_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 4;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // Rising slider: 20 in the box becomes 19.9.
                            double changeValue = double.Parse(this.TG_MCS3_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_MCS3_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_MCS3_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS3_V.Text = changeValue.ToString();
                            // The Text write comes before the Cal call, so the box already shows
                            // the new value when Cal runs.
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "MCS3 Error";
            }
        }

        /// <summary>
        /// Slider for slot 5, box TG_MCS2_V. The failure text in its catch is "MCS2 Error".
        /// </summary>
        private void TG_MCS2_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 5;
                if (this.serial.IsOpen)
                {
                    // Zero is the only value treated as not initialised. Any nonzero default,
                    // including a negative one, lets the step proceed.
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // No range limit applies. Repeated events can push the value below
                            // zero or as high as the events go.
                            double changeValue = double.Parse(this.TG_MCS2_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_MCS2_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_MCS2_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS2_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "MCS2 Error";
            }
        }

        /// <summary>
        /// Slider for slot 6, box TG_MCS1_V. Its steps and order of calls match the other sliders,
        /// with index 6.
        /// </summary>
        private void TG_MCS1_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 6;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // From 15, one rising event gives 14.9. A second event steps from the
                            // 14.9 now in the box, giving about 14.8.
                            double changeValue = double.Parse(this.TG_MCS1_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_MCS1_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_MCS1_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS1_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "MCS1 Error";
            }
        }

        /// <summary>
        /// Slider for slot 7, which updates the box TG_MCS0_V and reports "MCS0 Error" on failure.
        /// Slot 7 is the last of the eight MCS slots; slot 8 begins the Mbps rates.
        /// </summary>
        private void TG_CS0_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 7;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // This handler reads and writes TG_MCS0_V, whose TextChanged handler
                            // stores into settingdB[7].
                            double changeValue = double.Parse(this.TG_MCS0_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_MCS0_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_MCS0_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_MCS0_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "MCS0 Error";
            }
        }

        /// <summary>
        /// Slider for slot 8, box TG_54Mbps_V. This is the first of the eight slots for 54 down to
        /// 6 Mbps, which occupy indexes 8 to 15.
        /// </summary>
        private void TG_54Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 8;
                if (this.serial.IsOpen)
                {
                    // The slot's default must be nonzero before any step is taken. The whole
                    // handler needs PowerControl_2G.DefaultValue to have at least 9 entries.
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // A rising slider lowers the box by 0.1: 10 would become 9.9.
                            double changeValue = double.Parse(this.TG_54Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_54Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_54Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_54Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "54Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 9, box TG_48Mbps_V. Each event makes one 0.1 step, then calls Cal and
        /// Print with index 9.
        /// </summary>
        private void TG_48Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 9;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // An empty box throws at Parse. The slider has already moved, but the
                            // status bar shows "48Mbps Error" and nothing is sent.
                            double changeValue = double.Parse(this.TG_48Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_48Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_48Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_48Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "48Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 10, box TG_36Mbps_V. Its guard, step and call order match the other
        /// sliders.
        /// </summary>
        private void TG_36Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 10;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // From 5 the box becomes 4.9 on a rising event. From 5 it becomes 5.1
                            // on a falling or unchanged one.
                            double changeValue = double.Parse(this.TG_36Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_36Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_36Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_36Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "36Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 11, box TG_24Mbps_V. The matching text handler is
        /// TG_24Mbps_V_TextChanged_1.
        /// </summary>
        private void TG_24Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 11;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            double changeValue = double.Parse(this.TG_24Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            // The new text is stored in settingdB[11] through the _1 text handler
                            // when that handler is attached.
                            this.TG_24Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_24Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_24Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "24Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 12, box TG_18Mbps_V. It follows the same inverted 0.1 step.
        /// </summary>
        private void TG_18Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 12;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // Each event reads the box fresh, so the value never drifts from what
                            // the box shows.
                            double changeValue = double.Parse(this.TG_18Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_18Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_18Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_18Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "18Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 13, box TG_12Mbps_V. On failure the status bar shows "12Mbps Error".
        /// </summary>
        private void TG_12Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 13;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            double changeValue = double.Parse(this.TG_12Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_12Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            // Falling slider: 8 becomes 8.1, and that value goes to Cal with index
                            // 13.
                            double changeValue = double.Parse(this.TG_12Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_12Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "12Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 14, box TG_9Mbps_V. It is the second-to-last of the 54 to 6 Mbps group.
        /// </summary>
        private void TG_9Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 14;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // Trimmed text such as " 15 " parses as 15 and becomes 14.9 on a
                            // rising event.
                            double changeValue = double.Parse(this.TG_9Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_9Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_9Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_9Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "9Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 15, box TG_6Mbps_V. This is the last slot of the 54 to 6 Mbps group.
        /// </summary>
        private void TG_6Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 15;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // With the port closed nothing here runs, so the box can differ from
                            // the slider position until the port is open again.
                            double changeValue = double.Parse(this.TG_6Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_6Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_6Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_6Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "6Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 16, box TG_11Mbps_V. This is the first of the four slots for 11, 5.5, 2
        /// and 1 Mbps, indexes 16 to 19.
        /// </summary>
        private void TG_11Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 16;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // Rising slider: 15 becomes 14.9, and that value goes on with index
                            // 16.
                            double changeValue = double.Parse(this.TG_11Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_11Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_11Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_11Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "11Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 17, box TG_5_5Mbps_V. On failure the status bar shows "5.5Mbps Error".
        /// </summary>
        private void TG_5_5Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 17;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // The box must hold a plain number. Parse does not accept a unit
                            // suffix such as "dB".
                            double changeValue = double.Parse(this.TG_5_5Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_5_5Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_5_5Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_5_5Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "5.5Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 18, box TG_2Mbps_V. Its guard, step and call order match the other
        /// sliders.
        /// </summary>
        private void TG_2Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 18;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            // From 10 the box becomes 9.9 on a rising event and 10.1 on a falling
                            // or unchanged one.
                            double changeValue = double.Parse(this.TG_2Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_2Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_2Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_2Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "2Mbps Error";
            }
        }

        /// <summary>
        /// Slider for slot 19, box TG_1Mbps_V. It is the last slot, so DefaultValue must have at
        /// least 20 entries for this handler to pass its check.
        /// </summary>
        private void TG_1Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                int index = 19;
                if (this.serial.IsOpen)
                {
                    if (this.PowerControl_2G.DefaultValue[index] == 0)
                    {
                        this.POPMessage("You do not PowerControl init");
                    }
                    else
                    {
                        if (e.NewValue > e.OldValue)
                        {
                            double changeValue = double.Parse(this.TG_1Mbps_V.Text.Trim());
                            changeValue -= 0.1;
                            this.TG_1Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            // Cal and Print receive index 19, the same slot that
                            // TG_1Mbps_V_TextChanged writes in settingdB.
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }
                        else
                        {
                            double changeValue = double.Parse(this.TG_1Mbps_V.Text.Trim());
                            changeValue += 0.1;
                            this.TG_1Mbps_V.Text = changeValue.ToString();
                            String PowerControl_CalMessage = this.TG_PowerControl_Cal(changeValue, index);
                            this.TG_PowerControl_Print(PowerControl_CalMessage, index);
                        }

                    }
                }
            }
            catch (System.Exception)
            {
                this.sbStrip1.Content = "1Mbps Error";
            }
        }

        /// <summary>
        /// Copies the text of TG_MCS7_V into settingdB[0] on every change. That includes each
        /// keystroke and each write from the slot 0 slider. The string is stored unparsed, so
        /// partial input such as "-" or an empty box is stored as it is.
        /// </summary>
        private void TG_MCS7_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            // No port check or DefaultValue check applies here. settingdB follows the box even
            // while the sliders are blocked.
            PowerControl_2G.settingdB[0] = this.TG_MCS7_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 1, box TG_MCS6_V.
        /// </summary>
        private void TG_MCS6_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[1] = this.TG_MCS6_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 2, box TG_MCS5_V.
        /// </summary>
        private void TG_MCS5_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[2] = this.TG_MCS5_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 3, box TG_MCS4_V.
        /// </summary>
        private void TG_MCS4_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[3] = this.TG_MCS4_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 4, box TG_MCS3_V.
        /// </summary>
        private void TG_MCS3_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[4] = this.TG_MCS3_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 5, box TG_MCS2_V.
        /// </summary>
        private void TG_MCS2_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[5] = this.TG_MCS2_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 6, box TG_MCS1_V.
        /// </summary>
        private void TG_MCS1_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[6] = this.TG_MCS1_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 7, box TG_MCS0_V, the box that TG_CS0_S_ValueChanged updates.
        /// </summary>
        private void TG_MCS0_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[7] = this.TG_MCS0_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 8, box TG_54Mbps_V, the first of the 54 to 6 Mbps slots.
        /// </summary>
        private void TG_54Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[8] = this.TG_54Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 9, box TG_48Mbps_V.
        /// </summary>
        private void TG_48Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[9] = this.TG_48Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 10, box TG_36Mbps_V.
        /// </summary>
        private void TG_36Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[10] = this.TG_36Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 11. Its name ends in _1, so any XAML reference to this handler must
        /// use that exact name.
        /// </summary>
        private void TG_24Mbps_V_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[11] = this.TG_24Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 12, box TG_18Mbps_V.
        /// </summary>
        private void TG_18Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[12] = this.TG_18Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 13, box TG_12Mbps_V.
        /// </summary>
        private void TG_12Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[13] = this.TG_12Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 14, box TG_9Mbps_V.
        /// </summary>
        private void TG_9Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[14] = this.TG_9Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 15, box TG_6Mbps_V, the last of the 54 to 6 Mbps slots.
        /// </summary>
        private void TG_6Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[15] = this.TG_6Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 16, box TG_11Mbps_V, the first of the 11 to 1 Mbps slots.
        /// </summary>
        private void TG_11Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[16] = this.TG_11Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 17, box TG_5_5Mbps_V.
        /// </summary>
        private void TG_5_5Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[17] = this.TG_5_5Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 18, box TG_2Mbps_V.
        /// </summary>
        private void TG_2Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[18] = this.TG_2Mbps_V.Text;
        }

        /// <summary>
        /// Text mirror for slot 19, box TG_1Mbps_V, the highest index that settingdB must hold.
        /// </summary>
        private void TG_1Mbps_V_TextChanged(object sender, TextChangedEventArgs e)
        {
            PowerControl_2G.settingdB[19] = this.TG_1Mbps_V.Text;
        }
    }
}
