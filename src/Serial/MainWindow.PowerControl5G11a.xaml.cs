/*
 * Turns slider steps and typed dB offsets for the eight 5 GHz 11a rates into digital gain commands
 * written to the serial port, and saves and reloads those offsets as text. Each rate handler reads
 * its text box and steps the offset by 0.1 dB. It then scales that rate's default gain by the
 * offset, checks the result against per-rate limits and writes a command built from ATHEADER, the
 * rate's command text and the hex gain. The 11a rates use slots 8 to 15 of the shared
 * PowerControl_5G arrays, while the MCS boxes use slots 0 to 7. Two 2.4 GHz helpers do the same
 * conversion and sending, with the calculation split from the send so they are called in that
 * order.
 */
namespace Serial {
    using System;
    using System.IO;
    using System.IO.Ports;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using Microsoft.Win32;



   public partial class MainWindow : Window {


        // Event handler for wr_digital_gain_11a slider
        private void FG_54Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Handles slot 8 of the shared 5 GHz tables. The state that moves is the dB offset
            // shown in FG_54Mbps_V. Moving the slider up lowers it by 0.1 and moving it down
            // raises it by 0.1, and only the direction of the move counts, not its size. The new
            // offset is applied to DefaultValue[8], checked against row 8 of
            // SettDigitalGainMAXMIN, stored, and sent as one command line.
            try {
                // With the port closed the handler returns without a message and without touching
                // the text box, so slider moves made while disconnected leave the offset as it
                // was.
                if (serial.IsOpen == false) return;
                // A zero default is refused with a message. Without this guard, Log10(0) gives
                // negative infinity, the gain works out to 0 and a zero gain would be sent.
                if (PowerControl_5G.DefaultValue[8] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                // An upward slider move takes this branch and lowers the offset. The else branch
                // raises it. Both run the same conversion and differ only in the sign of the step.
                if (e.NewValue > e.OldValue) {
                    // Double.Parse uses the current culture and throws on empty or non-numeric
                    // text. The catch below turns that into a status message, leaving the stored
                    // values unchanged.
                    oldrxgain_gdBTarget = Double.Parse(FG_54Mbps_V.Text.Trim());
                    // The default gain is turned into dB relative to 64, the offset is added, and
                    // the sum is turned back into a gain relative to 64. This amounts to
                    // DefaultValue times 10^(offset/20). For DefaultValue 64 and an offset going
                    // from 0 to -0.1: 20*log10(1) = 0, then 0 + (-0.1) = -0.1, then 10^(-0.005) *
                    // 64 = 63.27.
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[8] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    // The box is updated before the range check. A step that the check rejects
                    // still leaves the box showing the new offset, while SettingValue keeps the
                    // last accepted gain.
                    FG_54Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_54Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[8] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_54Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                // Math.Round sends an exact half to the even neighbour, so 64.5 becomes 64 and
                // 65.5 becomes 66. In the example above, 63.27 becomes 63. Convert.ToInt32 throws
                // for NaN or for values beyond the int range, and the catch reports that.
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                // Uppercase hex without padding: 63 gives "3F", 65 gives "41", and values of 256
                // or more give three digits.
                String myHex = iDec.ToString("X");
                // For these non-negative gains, parsing the hex back yields the same number as
                // iDec, so the range check tests exactly the value that will be sent.
                int Dec = Convert.ToInt32(myHex, 16);
                // Column 0 of the row is the upper limit and column 1 the lower, both inclusive. A
                // value outside them shows a message and returns before anything is stored or
                // sent.
                if (Dec > SettDigitalGainMAXMIN[8, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[8, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                // SettingValue and settingdB for slot 8 are written only after both checks pass.
                // Button_Click_3 saves these two along with DefaultValue.
                PowerControl_5G.SettingValue[8] = iDec;
                PowerControl_5G.settingdB[8] = FG_54Mbps_V.Text;

                // The command is the rate's SettDigitalGain entry, followed directly by the hex
                // digits and then " 16". For hex "3F" the tail reads "3F 16".
                String digitalGainwithhex = SettDigitalGain[8] + myHex + " 16";

                // CalibrationInit is a member of the window, so it holds the last command built by
                // any of these handlers or by TG_PowerControl_Print.
                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    // CommChk turns red and reads "Send Command" each time a command goes out from
                    // one of these handlers.
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    // Each character is written as its own one-character string, then carriage
                    // return and line feed are written separately, so the port receives the
                    // command followed by CR LF.
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                // Any exception from parsing, conversion or the port write ends here. The status
                // strip shows a fixed text and the exception is neither displayed nor rethrown.
                sbStrip1.Content = "MCS1 Error";
            }
        }


        // Event handler for wr_digital_gain_11a slider
        private void FG_48Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Same steps as the 54 Mbps handler, on FG_48Mbps_V and slot 9 of DefaultValue,
            // SettingValue, settingdB, SettDigitalGainMAXMIN and SettDigitalGain. With
            // DefaultValue[9] at 100 and the offset stepped to -0.5: 100 * 10^(-0.025) = 94.41,
            // which rounds to 94 and is sent as "5E".
            try {
                if (serial.IsOpen == false) return;
                if (PowerControl_5G.DefaultValue[9] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                if (e.NewValue > e.OldValue) {
                    oldrxgain_gdBTarget = Double.Parse(FG_48Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[9] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    FG_48Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_48Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[9] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_48Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                String myHex = iDec.ToString("X");
                int Dec = Convert.ToInt32(myHex, 16);
                // In the example, 94 is sent only if it lies between SettDigitalGainMAXMIN[9,1]
                // and SettDigitalGainMAXMIN[9,0], inclusive.
                if (Dec > SettDigitalGainMAXMIN[9, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[9, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                PowerControl_5G.SettingValue[9] = iDec;
                PowerControl_5G.settingdB[9] = FG_48Mbps_V.Text;

                String digitalGainwithhex = SettDigitalGain[9] + myHex + " 16";

                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                sbStrip1.Content = "48Mbps Error";
            }
        }


        // Event handler for wr_digital_gain_11a slider
        private void FG_36Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Same steps on FG_36Mbps_V and slot 10. With DefaultValue[10] at 50 and the offset
            // stepped to +1.0: 50 * 10^(0.05) = 56.10, which rounds to 56 and is sent as "38".
            try {
                if (serial.IsOpen == false) return;
                // Slot 10 needs a non-zero default before any step is converted, as every rate
                // here does.
                if (PowerControl_5G.DefaultValue[10] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                if (e.NewValue > e.OldValue) {
                    oldrxgain_gdBTarget = Double.Parse(FG_36Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[10] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    FG_36Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_36Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[10] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_36Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                String myHex = iDec.ToString("X");
                int Dec = Convert.ToInt32(myHex, 16);
                if (Dec > SettDigitalGainMAXMIN[10, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[10, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                PowerControl_5G.SettingValue[10] = iDec;
                PowerControl_5G.settingdB[10] = FG_36Mbps_V.Text;

                String digitalGainwithhex = SettDigitalGain[10] + myHex + " 16";

                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                sbStrip1.Content = "36Mbps Error";
            }
        }


        // Event handler for wr_digital_gain_11a slider
        private void FG_24Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Same steps on FG_24Mbps_V and slot 11. With DefaultValue[11] at 128 and the offset
            // at -6.0: 128 * 10^(-0.3) = 64.15, which rounds to 64 and is sent as "40". A -6 dB
            // offset roughly halves the gain.
            try {
                if (serial.IsOpen == false) return;
                if (PowerControl_5G.DefaultValue[11] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                if (e.NewValue > e.OldValue) {
                    oldrxgain_gdBTarget = Double.Parse(FG_24Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[11] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    FG_24Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_24Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[11] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_24Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                String myHex = iDec.ToString("X");
                int Dec = Convert.ToInt32(myHex, 16);
                if (Dec > SettDigitalGainMAXMIN[11, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[11, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                PowerControl_5G.SettingValue[11] = iDec;
                PowerControl_5G.settingdB[11] = FG_24Mbps_V.Text;

                String digitalGainwithhex = SettDigitalGain[11] + myHex + " 16";

                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                sbStrip1.Content = "24Mbps Error";
            }
        }


        // Event handler for wr_digital_gain_11a slider
        private void FG_18Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Same steps on FG_18Mbps_V and slot 12. With DefaultValue[12] at 64 and the offset at
            // +6.0: 64 * 10^(0.3) = 127.70, which rounds to 128 and is sent as "80". A +6 dB
            // offset roughly doubles the gain.
            try {
                if (serial.IsOpen == false) return;
                if (PowerControl_5G.DefaultValue[12] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                if (e.NewValue > e.OldValue) {
                    oldrxgain_gdBTarget = Double.Parse(FG_18Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[12] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    FG_18Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_18Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[12] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_18Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                String myHex = iDec.ToString("X");
                int Dec = Convert.ToInt32(myHex, 16);
                if (Dec > SettDigitalGainMAXMIN[12, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[12, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                PowerControl_5G.SettingValue[12] = iDec;
                PowerControl_5G.settingdB[12] = FG_18Mbps_V.Text;

                String digitalGainwithhex = SettDigitalGain[12] + myHex + " 16";

                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                sbStrip1.Content = "18Mbps Error";
            }
        }



        // Event handler for wr_digital_gain_11a slider
        private void FG_12Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Same steps on FG_12Mbps_V and slot 13. With DefaultValue[13] at 200 and the offset
            // at -1.0: 200 * 10^(-0.05) = 178.25, which rounds to 178 and is sent as "B2".
            try {
                if (serial.IsOpen == false) return;
                if (PowerControl_5G.DefaultValue[13] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                if (e.NewValue > e.OldValue) {
                    oldrxgain_gdBTarget = Double.Parse(FG_12Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[13] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    FG_12Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_12Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[13] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_12Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                String myHex = iDec.ToString("X");
                int Dec = Convert.ToInt32(myHex, 16);
                if (Dec > SettDigitalGainMAXMIN[13, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[13, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                // Slot 13 is the same index that FG_12Mbps_V_TextChanged writes, so typed and
                // stepped offsets land in the same settingdB entry.
                PowerControl_5G.SettingValue[13] = iDec;
                PowerControl_5G.settingdB[13] = FG_12Mbps_V.Text;

                String digitalGainwithhex = SettDigitalGain[13] + myHex + " 16";

                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                sbStrip1.Content = "12Mbps Error";
            }
        }


        // Event handler for wr_digital_gain_11a slider
        private void FG_9Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Same steps on FG_9Mbps_V and slot 14. With DefaultValue[14] at 32 and the offset at
            // +3.0: 32 * 10^(0.15) = 45.20, which rounds to 45 and is sent as "2D".
            try {
                if (serial.IsOpen == false) return;
                if (PowerControl_5G.DefaultValue[14] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                if (e.NewValue > e.OldValue) {
                    oldrxgain_gdBTarget = Double.Parse(FG_9Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[14] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    FG_9Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_9Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[14] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_9Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                String myHex = iDec.ToString("X");
                int Dec = Convert.ToInt32(myHex, 16);
                if (Dec > SettDigitalGainMAXMIN[14, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[14, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                PowerControl_5G.SettingValue[14] = iDec;
                PowerControl_5G.settingdB[14] = FG_9Mbps_V.Text;

                String digitalGainwithhex = SettDigitalGain[14] + myHex + " 16";

                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                sbStrip1.Content = "9Mbps Error";
            }
        }


        // Event handler for wr_digital_gain_11a slider
        private void FG_6Mbps_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e) {
            // Same steps on FG_6Mbps_V and slot 15, the last 11a slot. With DefaultValue[15] at
            // 255 and the offset at +0.2: 255 * 10^(0.01) = 260.94, which rounds to 261 and is
            // sent as "105".
            try {
                if (serial.IsOpen == false) return;
                if (PowerControl_5G.DefaultValue[15] == 0) {
                    POPMessage("You do not PowerControl init");
                    return;
                }

                double dBvalueTarget = 0;
                double dBgainTarget = 0;
                int iDec = 0;
                double oldrxgain_gdBTarget;
                if (e.NewValue > e.OldValue) {
                    oldrxgain_gdBTarget = Double.Parse(FG_6Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[15] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget -= 0.1;
                    FG_6Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                else {
                    oldrxgain_gdBTarget = Double.Parse(FG_6Mbps_V.Text.Trim());
                    dBvalueTarget = Math.Log10(PowerControl_5G.DefaultValue[15] / 64.0);
                    dBvalueTarget *= 20;
                    oldrxgain_gdBTarget += 0.1;
                    FG_6Mbps_V.Text = oldrxgain_gdBTarget.ToString();
                    dBvalueTarget += oldrxgain_gdBTarget;
                    dBgainTarget = Math.Pow(10, (dBvalueTarget / 20));
                    dBgainTarget *= 64.0;
                }
                iDec = Convert.ToInt32(Math.Round(dBgainTarget));
                String myHex = iDec.ToString("X");
                int Dec = Convert.ToInt32(myHex, 16);
                if (Dec > SettDigitalGainMAXMIN[15, 0]) {
                    POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                    return;
                } else if (Dec < SettDigitalGainMAXMIN[15, 1]) {
                    POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                    return;
                }
                sbStrip1.Content = Dec.ToString();          // it is decimal
                PowerControl_5G.SettingValue[15] = iDec;
                PowerControl_5G.settingdB[15] = FG_6Mbps_V.Text;

                // The hex has no fixed width, so the command length follows the gain: 45 gives
                // "2D" and 261 gives "105".
                String digitalGainwithhex = SettDigitalGain[15] + myHex + " 16";

                CalibrationInit = ATHEADER + digitalGainwithhex;

                if (serial.IsOpen) {
                    Color color = new Color();
                    color = Colors.Red;
                    CommChk.Background = new SolidColorBrush(color);
                    CommChk.Content = "Send Command";
                    for (int i = 0; i < CalibrationInit.Length; i++)
                        serial.Write(Convert.ToString(CalibrationInit[i]));
                    serial.Write("\r");
                    serial.Write("\n");
                }
                sbStrip1.Content = "Send Message : " + CalibrationInit;
            } catch (Exception ex) {
                sbStrip1.Content = "6Mbps Error";
            }
        }



        /// <summary>
        /// Writes one line per 11a rate, slots 8 to 15, each ending in a comma. The file is named
        /// from a fixed prefix and the local time, with no extension, and is written to the current
        /// working directory. The MMM part is the culture's abbreviated month name.
        /// File.WriteAllText replaces a file of the same name. POPMessage is called before the file
        /// is written.
        /// </summary>
        private void Button_Click_3(object sender, RoutedEventArgs e) {
            POPMessage("[5G]_11A_SettingValue Save");
            String CurrentDate = DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");
            String SaveSettingValue = string.Empty;
            for (int i = 8; i < 16; i++) {
                // FG_MBPS[i - 8] maps slot 8 to FG_MBPS[0] through slot 15 to FG_MBPS[7]. With
                // DefaultValue 64, SettingValue 63 and settingdB "-0.1", a line reads: name : DV :
                // 64, SV : 63, SD : -0.1,
                SaveSettingValue += FG_MBPS[i - 8] + " : DV : " + PowerControl_5G.DefaultValue[i].ToString() +
                    ", SV : " + PowerControl_5G.SettingValue[i].ToString() + ", SD : " + PowerControl_5G.settingdB[i] + ",";
                SaveSettingValue += "\n";
            }
            File.WriteAllText("[5G]_11A_SettingValue " + CurrentDate, SaveSettingValue);
        }

        /// <summary>
        /// Reads a file in the layout Button_Click_3 writes and puts its SD offsets into the eight
        /// 11a text boxes. The method itself sends nothing and does not write SettingValue or
        /// DefaultValue.
        /// </summary>
        private void Button_Click_Load(object sender, RoutedEventArgs e) {
            // Create OpenFileDialog 
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Get the selected file name 
            if (result == true) {
                // Open document 
                Console.WriteLine("OK      " + dlg.FileName + " " + dlg.SafeFileName);
                string str = string.Empty;
                // ReadAllLines drops the line breaks, so the lines are joined directly. The
                // trailing comma of each saved line keeps its last value apart from the next
                // line's name.
                foreach (string line in File.ReadAllLines(dlg.FileName)) {
                    Console.WriteLine("{0}", line);
                    str += line;
                }
                char[] delimiterChars = { ' ', ',', '\t', '\n', '=', ':' };

                // RemoveEmptyEntries drops the empty strings between adjacent delimiters such as
                // ", " and " : ", so only names and values remain.
                string[] words = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                int i = 0;
                // If a rate name splits into one token, each saved line gives seven tokens: name,
                // DV, default, SV, setting, SD, offset. Counting from 1, positions 7, 14 through
                // 56 are then the SD offsets of lines one to eight. A name holding a space or
                // colon would shift every later position. Tokens past 56 are ignored, and a
                // shorter file leaves the remaining boxes unchanged.
                foreach (string s in words) {
                    i++;
                    switch (i) {
                        case 7:
                            // The token is copied as text without parsing. A non-numeric value
                            // only fails later, when a slider handler parses the box.
                            FG_54Mbps_V.Text = s;
                            break;
                        case 14:
                            FG_48Mbps_V.Text = s;
                            break;
                        case 21:
                            FG_36Mbps_V.Text = s;
                            break;
                        case 28:
                            FG_24Mbps_V.Text = s;
                            break;
                        case 35:
                            FG_18Mbps_V.Text = s;
                            break;
                        case 42:
                            FG_12Mbps_V.Text = s;
                            break;
                        case 49:
                            FG_9Mbps_V.Text = s;
                            break;
                        case 56:
                            FG_6Mbps_V.Text = s;
                            break;
                        default:
                            break;
                    }
                }
                // Loading a file selects all eight 11a checkboxes, so the next Set sends the values
                // just loaded.
                FG_54Mbps_CheckBox.IsChecked = true;
                FG_48Mbps_CheckBox.IsChecked = true;
                FG_36Mbps_CheckBox.IsChecked = true;
                FG_24Mbps_CheckBox.IsChecked = true;
                FG_18Mbps_CheckBox.IsChecked = true;
                FG_12Mbps_CheckBox.IsChecked = true;
                FG_9Mbps_CheckBox.IsChecked = true;
                FG_6Mbps_CheckBox.IsChecked = true;
            }
        }

        /// <summary>
        /// Same token layout and counting as the 11a loader. The seventh-position values go to the
        /// MCS0 to MCS7 boxes, and the MCS checkboxes are set.
        /// </summary>
        private void Button_Click_Load_11n(object sender, RoutedEventArgs e) {
            // Create OpenFileDialog 
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Get the selected file name 
            if (result == true) {
                // Open document 
                Console.WriteLine("OK      " + dlg.FileName + " " + dlg.SafeFileName);
                string str = string.Empty;
                foreach (string line in File.ReadAllLines(dlg.FileName)) {
                    Console.WriteLine("{0}", line);
                    str += line;
                }
                char[] delimiterChars = { ' ', ',', '\t', '\n', '=', ':' };

                string[] words = str.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);

                int i = 0;
                foreach (string s in words) {
                    i++;
                    switch (i) {
                        case 7:
                            // Position 7 is the SD value of the file's first line, so the lines
                            // must run in MCS0 to MCS7 order.
                            FG_MCS0_V.Text = s;
                            break;
                        case 14:
                            FG_MCS1_V.Text = s;
                            break;
                        case 21:
                            FG_MCS2_V.Text = s;
                            break;
                        case 28:
                            FG_MCS3_V.Text = s;
                            break;
                        case 35:
                            FG_MCS4_V.Text = s;
                            break;
                        case 42:
                            FG_MCS5_V.Text = s;
                            break;
                        case 49:
                            FG_MCS6_V.Text = s;
                            break;
                        case 56:
                            FG_MCS7_V.Text = s;
                            break;
                        default:
                            break;
                    }
                }
                // As with the 11a load, every checkbox of the loaded group is selected.
                FG_MCS0_CheckBox.IsChecked = true;
                FG_MCS1_CheckBox.IsChecked = true;
                FG_MCS2_CheckBox.IsChecked = true;
                FG_MCS3_CheckBox.IsChecked = true;
                FG_MCS4_CheckBox.IsChecked = true;
                FG_MCS5_CheckBox.IsChecked = true;
                FG_MCS6_CheckBox.IsChecked = true;
                FG_MCS7_CheckBox.IsChecked = true;
            }
        }//end of Button_Click_Load_11n()
//-------------------------
        private void FG_54Mbps_V_TextChanged(object sender, TextChangedEventArgs e) {
            // Copies the box text, unparsed, into settingdB[8], the slot the 54 Mbps slider
            // handler uses. Whatever text is there, numeric or not, is what Button_Click_3 saves
            // as SD.
            PowerControl_5G.settingdB[8] = FG_54Mbps_V.Text;
        }

        private void FG_48Mbps_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[9] = FG_48Mbps_V.Text;
        }

        private void FG_36Mbps_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[10] = FG_36Mbps_V.Text;
        }

        private void FG_24Mbps_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[11] = FG_24Mbps_V.Text;
        }

        private void FG_18Mbps_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[12] = FG_18Mbps_V.Text;
        }

        private void FG_12Mbps_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[13] = FG_12Mbps_V.Text;
        }

        private void FG_6Mbps_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[15] = FG_6Mbps_V.Text;
        }


        private void FG_MCS0_V_TextChanged(object sender, TextChangedEventArgs e) {
            // The MCS boxes use slots 0 to 7, below the 11a slots 8 to 15, so both groups share
            // one settingdB array without overlap.
            PowerControl_5G.settingdB[0] = FG_MCS0_V.Text;
        }

        private void FG_MCS1_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[1] = FG_MCS1_V.Text;
        }

        private void FG_MCS2_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[2] = FG_MCS2_V.Text;
        }

        private void FG_MCS3_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[3] = FG_MCS3_V.Text;
        }

        private void FG_MCS4_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[4] = FG_MCS4_V.Text;
        }

        private void FG_MCS5_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[5] = FG_MCS5_V.Text;
        }

        private void FG_MCS6_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[6] = FG_MCS6_V.Text;
        }

        private void FG_MCS7_V_TextChanged(object sender, TextChangedEventArgs e) {
            PowerControl_5G.settingdB[7] = FG_MCS7_V.Text;
        }
//-------------------------
        /// <summary>
        /// Power Control switch to 11n value setting
        /// </summary>
        private void eleven_N_LeftButtonup(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // 0 is the same value TabControl_SelectionChanged sets when tab_eleven_N is selected.
            NA_Toggle = 0;
        }//end of eleven_N_LeftButtonup()

        /// <summary>
        /// Power Control switch to 11a rate value setting
        /// </summary>
        private void eleven_A_LeftButtonup(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            // 1 is the same value TabControl_SelectionChanged sets when tab_eleven_A is selected.
            NA_Toggle = 1;
        }//end of eleven_A_LeftButtonup()

        /// <summary>
        /// Sets NA_Toggle as the two mouse-up handlers do when the 5G tab selection changes.
        /// SelectionChanged also bubbles up from the controls inside, so only the TabControl's own
        /// change counts.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            if (e.OriginalSource == sender) {
                // A selected item other than these two tabs leaves NA_Toggle as it was.
                if (((TabControl)sender).SelectedItem == tab_eleven_N) {
                    NA_Toggle = 0;
                } else if (((TabControl)sender).SelectedItem == tab_eleven_A) {
                    NA_Toggle = 1;
                }
            }
        }//end of TabControl_SelectionChanged()

        /// <summary>
        /// 2.4G Power Control: converts a dB offset to the digital gain value and stores it
        /// </summary>
        private string TG_PowerControl_Cal(double Value, int index) {
            // Same conversion as the 5 GHz handlers, but the offset arrives as a parameter instead
            // of being stepped from a text box. With DefaultValue[index] 80 and Value 0.5: 80 *
            // 10^(0.025) = 84.74, which rounds to 85 and is returned as "55".
            double dBvalueTarget = 0;
            int iDec = 0;
            dBvalueTarget = Math.Log10(PowerControl_2G.DefaultValue[index] / 64.0);
            dBvalueTarget *= 20;
            dBvalueTarget += Value;
            // Math.Round rounds half to even here as well. A zero DefaultValue[index] gives Log10
            // of 0, which is negative infinity, and so a gain of 0.
            iDec = Convert.ToInt32(Math.Round(Math.Pow(10, (dBvalueTarget / 20)) * 64.0));
            String myHex = iDec.ToString("X");
            // The decimal gain is shown before the range check, so it also appears for a value
            // that is then rejected. TG_PowerControl_Print replaces it when it composes the
            // command.
            sbStrip1.Content = iDec.ToString();          // it is decimal
            // Only a value within the limits that TG_PowerControl_Print checks is stored, so a
            // value it rejects does not reach the saved file.
            if (iDec <= TG_SettDigitalGainMAXMIN[index, 0] && iDec >= TG_SettDigitalGainMAXMIN[index, 1]) {
                PowerControl_2G.SettingValue[index] = iDec;
                // The offset is stored rounded to two places, so 0.499999 is saved as "0.5".
                PowerControl_2G.settingdB[index] = Math.Round(Value, 2).ToString();
            }
            // The hex is returned even when it lies outside the limits. TG_PowerControl_Print then
            // rejects it with a message.
            return myHex;
        }//end of TG_PowerControl_Cal()

        /// <summary>
        /// 2.4G Power Control: checks the range and sends the digital gain command
        /// </summary>
        private void TG_PowerControl_Print(string myHex, int index) {
            // Expects the hex from TG_PowerControl_Cal for the same index. It parses the hex back
            // and repeats the limit check, so an out-of-range value ends at a message and nothing
            // is written to the port.
            int Dec = Convert.ToInt32(myHex, 16);
            if (Dec > TG_SettDigitalGainMAXMIN[index, 0]) {
                POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                return;
            } else if (Dec < TG_SettDigitalGainMAXMIN[index, 1]) {
                POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                return;
            }

            // The command comes from TG_SetDigitalGain, the 2.4 GHz table, not SettDigitalGain. It
            // keeps the same hex-then-" 16" tail.
            String digitalGainwithhex = TG_SetDigitalGain[index] + myHex + " 16";

            CalibrationInit = ATHEADER + digitalGainwithhex;

            // A closed port is reported here by a message. The composed command is still kept in
            // CalibrationInit and shown in the status strip.
            if (serial.IsOpen) {
                Color color = new Color();
                color = Colors.Red;
                CommChk.Background = new SolidColorBrush(color);
                CommChk.Content = "Send Command";
                for (int i = 0; i < CalibrationInit.Length; i++)
                    serial.Write(Convert.ToString(CalibrationInit[i]));
                serial.Write("\r");
                serial.Write("\n");
            } else {
                POPMessage("ComPort did not open.");
            }
            sbStrip1.Content = "Send Message : " + CalibrationInit;
        }//end of TG_PowerControl_Print()
    }//end of MainWindow

}//end of namespace
