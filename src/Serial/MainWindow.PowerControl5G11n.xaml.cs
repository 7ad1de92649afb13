/*
 * Converts dB offsets typed for each 5 GHz rate into digital gain codes relative to a stored
 * default. Each code is checked against per-rate limits, sent as a text command over the serial
 * port and kept in PowerControl_5G for saving. Button_Set passes each checked rate of the group
 * chosen by NA_Toggle through CheckValue, PowerControl_Cal and PowerControl_Print, while the
 * MCS0–MCS7 spinner handlers repeat the same conversion inline in 0.1 dB steps. All of them share
 * serial, CalibrationInit, the sbStrip1 status bar, the CommChk indicator and the per-rate tables
 * SettDigitalGain, SettDigitalGainMAXMIN and PowerControl_5G, indexed 0–7 for MCS0–MCS7 and 8–15
 * for 54 down to 6 Mbps. The spinner handlers act only once DefaultValue holds a nonzero entry for
 * their rate and the port is open, and Button_Click_2 writes entries 0–7 to a text file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

//SerialPort사용에 필요한것
using System.IO.Ports;

//Method회피
//StartInfo


namespace Serial
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Method
        /// <summary>
        /// Turns a dB offset for the rate at index into a gain code relative to
        /// PowerControl_5G.DefaultValue[index] and returns that code as uppercase hex digits with
        /// no prefix. The default is mapped to dB as 20·log10(default/64), so a default of 64 is 0
        /// dB. The offset is added to that, and the sum is turned back into a linear factor times
        /// 64. Example: default 64 and Value 6 give 0 + 6 = 6 dB, 10^(6/20) ≈ 1.995, times 64 ≈
        /// 127.7, rounded to 128 and returned as "80".
        /// </summary>
        private string PowerControl_Cal(double Value, int index)
        {
            double SaveValue = 0;
            int TargetValue = 0;
            // A default of 0 makes Log10 return negative infinity, and 10 to that power is 0, so
            // the code becomes 0 whatever Value is and the range check decides what follows. A
            // negative default gives NaN, and Convert.ToInt32 of NaN throws OverflowException.
            SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[index] / 64);
            SaveValue *= 20;
            SaveValue += Value;
            // Math.Round rounds half to even by default, so an exact 126.5 becomes 126 and 127.5
            // becomes 128. Convert.ToInt32 throws OverflowException once the product passes
            // int.MaxValue. With a default of 64 that happens for an offset above about 150.5 dB,
            // and the exception leaves both this method and Button_Set.
            TargetValue = Convert.ToInt32(Math.Round(Math.Pow(10, SaveValue / 20) * 64));
            string stringHex = string.Empty;
            int intHex;
            // The gain is never negative when this line is reached, so ToString("X") gives plain
            // hex digits rather than two's-complement ones. Parsing them straight back means
            // intHex always equals TargetValue.
            stringHex = TargetValue.ToString("X");
            intHex = Convert.ToInt32(stringHex, 16);
            // Shows the decimal code in the status bar. PowerControl_Print replaces it with the
            // sent command whenever the code is in range, so this number stays visible only when
            // Print rejects the code.
            sbStrip1.Content = intHex.ToString();

            //calibraion Data save
            // Only a gain within the limits that PowerControl_Print checks is stored, so a gain
            // it rejects does not reach the saved file.
            if (TargetValue <= SettDigitalGainMAXMIN[index, 0] && TargetValue >= SettDigitalGainMAXMIN[index, 1])
            {
                // SettingValue and settingdB for the same index change together, so Button_Click_2
                // always writes a matching pair of gain code and dB text.
                PowerControl_5G.SettingValue[index] = TargetValue; //DigitalGain
                // Keeps the requested offset rounded to two decimals in current-culture text, for
                // example 3.14159 is stored as "3.14". The code itself is computed from the
                // unrounded Value.
                PowerControl_5G.settingdB[index] = Math.Round(Value, 2).ToString();
            }
            // The hex is returned even when it is out of range; the limit message comes from
            // PowerControl_Print, which repeats the check.
            return stringHex;
        }

        /// <summary>
        /// Sends the gain code in myHex for the rate at index as one text command. It first checks
        /// the code against SettDigitalGainMAXMIN[index, 0] as the upper and [index, 1] as the
        /// lower bound, both inclusive, so a code equal to either bound is sent. An out-of-range
        /// code shows a message and sends nothing, leaving CalibrationInit and the status bar
        /// untouched. The command is ATHEADER, then SettDigitalGain[index], the hex and " 16",
        /// closed by CR and LF.
        /// </summary>
        private void PowerControl_Print(string myHex, int index)
        {
            int MAXhex = SettDigitalGainMAXMIN[index, 0];
            int MINhex = SettDigitalGainMAXMIN[index, 1];

            // myHex must be hex digits, otherwise Convert.ToInt32 with base 16 throws
            // FormatException. PowerControl_Cal only ever passes its own ToString("X") output
            // here.
            if (Convert.ToInt32(myHex, 16) > MAXhex)
            {
                POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                return;
            }
            if (Convert.ToInt32(myHex, 16) < MINhex)
            {
                POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                return;
            }

            //전송데이터 조합
            string name = SettDigitalGain[index] + myHex+ " 16";	
            // CalibrationInit is a shared field that every send path in this file overwrites with
            // its latest command. It is set before the port test so the status line below can show
            // the command even when nothing is written.
            CalibrationInit = ATHEADER + name;
            // With the port closed only the message appears, although PowerControl_Cal has already
            // stored the code in SettingValue, so the saved file can hold values that never
            // reached the device.
            if (serial.IsOpen == true)
            {
                //색지정
                //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                System.Windows.Media.Color tempcolor;

                tempcolor = System.Windows.Media.Colors.Red;
                // Marks CommChk red with "Send Command" before writing; none of the methods here
                // set it back to another colour.
                CommChk.Background = new SolidColorBrush(tempcolor);
                CommChk.Content = "Send Command";
                // The command goes out one single-character Write at a time.
                // SerialPort.Write(string) encodes each piece with the port's Encoding, so the
                // bytes match one Write of the whole string. CR then LF close the line.
                for (int i = 0; i < CalibrationInit.Length; i++)
                {
                    serial.Write(CalibrationInit[i].ToString());
                }
                serial.Write("\r");
                serial.Write("\n");
            }
            else
            {
                POPMessage("ComPort did not open.");
            }
            // Runs whether or not the port was open, so the status bar shows the command text in
            // both cases.
            sbStrip1.Content = "Send Message : " + CalibrationInit;
        }

        /// <summary>
        /// True when the box holds a number that double.Parse reads. Otherwise a message names the
        /// box and the caller sends nothing for that rate.
        /// </summary>
        private bool CheckValue(TextBox box)
        {
            double value;
            // Trim strips surrounding whitespace, and Button_Set parses the same trimmed text, so
            // anything accepted here also passes double.Parse there. Empty or whitespace-only text
            // fails.
            if (double.TryParse(box.Text.Trim(), out value))
                return true;
            // box.Name is the control's Name property, for example FG_MCS0_V, so the message names
            // the control rather than its on-screen label.
            POPMessage("Check Value [" + box.Name + " is not a number]!!");
            return false;
        }
        #endregion Method
        /// <summary>
        /// Sends every checked rate of one group in index order. NA_Toggle 0 selects MCS0–MCS7 at
        /// indices 0–7, NA_Toggle 1 selects 54 down to 6 Mbps at indices 8–15, and any other value
        /// sends nothing. CheckValue sits last in each &amp;&amp; chain, so its message appears
        /// only for a box whose rate is checked and in the active group. Each sent rate overwrites
        /// CalibrationInit and the status bar, so after one click they show only the last command.
        /// There is no try block, so an exception in one rate leaves the later rates unsent.
        /// </summary>
        private void Button_Set(object sender, RoutedEventArgs e)
        {
            //5G
            //11n
            //MCS0
            if (FG_MCS0_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS0_V))
            {
                // CheckValue has already refused empty or non-numeric text with a message, so a
                // bad entry skips only its own rate and the rates after it are still sent.
                double GetValue = double.Parse(FG_MCS0_V.Text.Trim());
                // Index 0 selects DefaultValue[0], the limits in SettDigitalGainMAXMIN row 0 and
                // SettDigitalGain[0]. Both calls must get the same index so that the code is
                // checked and sent against the rate it was computed for.
                string ProcessValue = PowerControl_Cal(GetValue, 0);
                PowerControl_Print(ProcessValue, 0);
            }
            //MCS1
            if (FG_MCS1_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS1_V))
            {
                // Index 1 for MCS1; the 11n block keeps the MCS number as its index, up to 7.
                double GetValue = double.Parse(FG_MCS1_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 1);
                PowerControl_Print(ProcessValue, 1);
            }
            //MCS2
            if (FG_MCS2_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS2_V))
            {
                double GetValue = double.Parse(FG_MCS2_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 2);
                PowerControl_Print(ProcessValue, 2);
            }
            //MCS3
            if (FG_MCS3_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS3_V))
            {
                double GetValue = double.Parse(FG_MCS3_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 3);
                PowerControl_Print(ProcessValue, 3);
            }
            //MCS4
            if (FG_MCS4_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS4_V))
            {
                double GetValue = double.Parse(FG_MCS4_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 4);
                PowerControl_Print(ProcessValue, 4);
            }
            //MCS5
            if (FG_MCS5_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS5_V))
            {
                double GetValue = double.Parse(FG_MCS5_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 5);
                PowerControl_Print(ProcessValue, 5);
            }
            //MCS6
            if (FG_MCS6_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS6_V))
            {
                double GetValue = double.Parse(FG_MCS6_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 6);
                PowerControl_Print(ProcessValue, 6);
            }
            //MCS7
            if (FG_MCS7_CheckBox.IsChecked == true && NA_Toggle == 0 && CheckValue(FG_MCS7_V))
            {
                double GetValue = double.Parse(FG_MCS7_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 7);
                PowerControl_Print(ProcessValue, 7);
            }
            /**********************************/
            //11AC
            //54Mbps
            if (FG_54Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_54Mbps_V))
            {
                // The 11AC block starts at index 8, right after MCS7, so 54Mbps through 6Mbps map
                // to 8 through 15 in falling rate order. These entries need NA_Toggle 1.
                double GetValue = double.Parse(FG_54Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 8);
                PowerControl_Print(ProcessValue, 8);
            }
            //48Mbps
            if (FG_48Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_48Mbps_V))
            {
                double GetValue = double.Parse(FG_48Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 9);
                PowerControl_Print(ProcessValue, 9);
            }
            //36Mbps
            if (FG_36Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_36Mbps_V))
            {
                double GetValue = double.Parse(FG_36Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 10);
                PowerControl_Print(ProcessValue, 10);
            }
            //24Mbps
            if (FG_24Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_24Mbps_V))
            {
                double GetValue = double.Parse(FG_24Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 11);
                PowerControl_Print(ProcessValue, 11);
            }
            //18Mbps
            if (FG_18Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_18Mbps_V))
            {
                double GetValue = double.Parse(FG_18Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 12);
                PowerControl_Print(ProcessValue, 12);
            }
            //12Mbps
            if (FG_12Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_12Mbps_V))
            {
                double GetValue = double.Parse(FG_12Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 13);
                PowerControl_Print(ProcessValue, 13);
            }
            //9Mbps
            if (FG_9Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_9Mbps_V))
            {
                double GetValue = double.Parse(FG_9Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 14);
                PowerControl_Print(ProcessValue, 14);
            }
            //6Mbps
            if (FG_6Mbps_CheckBox.IsChecked == true && NA_Toggle == 1 && CheckValue(FG_6Mbps_V))
            {
                double GetValue = double.Parse(FG_6Mbps_V.Text.Trim());
                string ProcessValue = PowerControl_Cal(GetValue, 15);
                // The last rate uses index 15, so every per-rate array read here needs at least 16
                // entries.
                PowerControl_Print(ProcessValue, 15);
            }
        }
        //ValueChanged를 활용해서 Power조절 11N Get
        private void MCS0_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Steps the MCS0 offset in FG_MCS0_V by 0.1 dB each time the spinner value changes,
            // then recomputes the gain code from DefaultValue[0] as PowerControl_Cal does. The
            // code is checked against SettDigitalGainMAXMIN row 0, stored and sent. Unlike
            // Button_Set, it ignores the checkbox and NA_Toggle and does nothing while the port is
            // closed. Any exception, such as non-numeric box text or a gain beyond int range, is
            // caught and shown only as "MCS0 Error".
            try
            {
                if (serial.IsOpen == true)
                {
                    // A DefaultValue of 0 counts as not initialised. Without this stop, Log10(0)
                    // would give negative infinity and the code would collapse to 0.
                    if (PowerControl_5G.DefaultValue[0] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    // The spinner value only picks the direction, and each event moves the box by
                    // exactly 0.1 dB however far the spinner jumped. An increase subtracts 0.1 in
                    // this branch; any other change, including equal values, adds 0.1 in the else
                    // branch.
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS0_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[0] / 64);
                        SaveValue *= 20;
                        // Example: box 2.0 and default 64 give a 0 dB base. Subtracting makes 1.9,
                        // and 10^(1.9/20) ≈ 1.2445, times 64 ≈ 79.6, which rounds to 80 and is
                        // sent as hex 50.
                        Value -= 0.1;
                        // The box is rewritten before the range check below, so its text moves
                        // even when the new code is then rejected.
                        FG_MCS0_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS0_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[0] / 64);
                        SaveValue *= 20;
                        // Example: box 2.0 and default 128 give a base of 20·log10(2) ≈ 6.02 dB.
                        // Adding makes 2.1, for a total of about 8.12 dB, and 10^(8.12/20) ≈
                        // 2.547, times 64 ≈ 163.0, which rounds to 163 and is sent as hex A3.
                        Value += 0.1;
                        FG_MCS0_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    // Rounds half to even and throws OverflowException past the int range; the
                    // catch below turns that into the status text.
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    // intHex always equals TargetValue here, so the checks below and the stored
                    // SettingValue refer to the same number.
                    intHex = Convert.ToInt32(stringHex, 16);

                    // Both bounds are inclusive and are tested before anything is stored, so a
                    // rejected step leaves SettingValue[0] and settingdB[0] as they were.
                    if (intHex > SettDigitalGainMAXMIN[0,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }

                    if (intHex < SettDigitalGainMAXMIN[0,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    // Replaced by the "Send Message" text at the end of this block, as in
                    // PowerControl_Print.
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[0] = TargetValue; //DigitalGain
                    // Stores the box text as written above, not rounded to two decimals as
                    // PowerControl_Cal does, so the saved file shows the offset exactly as the box
                    // formats it.
                    PowerControl_5G.settingdB[0] = FG_MCS0_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[0] + stringHex + " 16";
                    // Same layout as PowerControl_Print: ATHEADER, SettDigitalGain[0], the hex
                    // code and " 16", written into the shared CalibrationInit.
                    CalibrationInit = ATHEADER + name;

                    // The outer block already requires an open port, so this repeats that test.
                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        // Sends one character per Write followed by CR and LF, the same framing
                        // PowerControl_Print uses.
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                // ex is not used; the status text names the rate but not the cause, and no popup
                // appears.
                sbStrip1.Content = "MCS0 Error";
            }
        }
        /// <summary>
        /// Runs the MCS0 handler's steps for index 1 with FG_MCS1_V: direction from the spinner,
        /// ±0.1 dB on the box, gain from DefaultValue[1], an inclusive check against
        /// SettDigitalGainMAXMIN[1, 0] and [1, 1], then store and send. Only the index and control
        /// names differ among the eight handlers, so a change to one must be copied into all of
        /// them.
        /// </summary>
        private void MCS1_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (serial.IsOpen == true)
                {
                    if (PowerControl_5G.DefaultValue[1] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    //NewValue가 OldValue보다 크다면 버튼 Up
                    //NewValue가 OldValue보다 작다면 버튼 Down
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS1_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[1] / 64);
                        // Example: a default of 90 gives a base of 20·log10(90/64) ≈ 2.96 dB, and
                        // the box offset is added on top of that.
                        SaveValue *= 20;
                        Value -= 0.1;
                        FG_MCS1_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS1_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[1] / 64);
                        SaveValue *= 20;
                        Value += 0.1;
                        FG_MCS1_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    intHex = Convert.ToInt32(stringHex, 16);

                    // The row index must match the one used for DefaultValue and SettDigitalGain
                    // in this handler, or MCS1 would be checked against another rate's limits.
                    if (intHex > SettDigitalGainMAXMIN[1,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }

                    if (intHex < SettDigitalGainMAXMIN[1,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[1] = TargetValue; //DigitalGain
                    // Holds the box text after the 0.1 dB step, matching the code just stored in
                    // SettingValue[1].
                    PowerControl_5G.settingdB[1] = FG_MCS1_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[1] + stringHex + " 16";
                    CalibrationInit = ATHEADER + name;

                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                // Any exception in this handler ends here, including FormatException from
                // double.Parse on the box text.
                sbStrip1.Content = "MCS1 Error";
            }
        }
        /// <summary>
        /// Index 2 version of the spinner handler, driving FG_MCS2_V with DefaultValue[2],
        /// SettDigitalGainMAXMIN row 2 and SettDigitalGain[2].
        /// </summary>
        private void MCS2_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (serial.IsOpen == true)
                {
                    // Without an initialised default for MCS2, the handler pops a message and
                    // leaves the box text unchanged.
                    if (PowerControl_5G.DefaultValue[2] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    //NewValue가 OldValue보다 크다면 버튼 Up
                    //NewValue가 OldValue보다 작다면 버튼 Down
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS2_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[2] / 64);
                        SaveValue *= 20;
                        // Example: default 64 and box -3.0. An increase makes -3.1, and
                        // 10^(-3.1/20) ≈ 0.700, times 64 ≈ 44.8, which rounds to 45 and is sent as
                        // hex 2D.
                        Value -= 0.1;
                        FG_MCS2_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS2_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[2] / 64);
                        SaveValue *= 20;
                        Value += 0.1;
                        FG_MCS2_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    intHex = Convert.ToInt32(stringHex, 16);

                    // A code equal to the row 2 maximum still passes; only a strictly larger one
                    // is rejected.
                    if (intHex > SettDigitalGainMAXMIN[2,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }

                    if (intHex < SettDigitalGainMAXMIN[2,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[2] = TargetValue; //DigitalGain
                    PowerControl_5G.settingdB[2] = FG_MCS2_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[2] + stringHex + " 16";
                    CalibrationInit = ATHEADER + name;

                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                // The status text is the only trace of a failed MCS2 step.
                sbStrip1.Content = "MCS2 Error";
            }
        }
        /// <summary>
        /// Index 3 version of the spinner handler, driving FG_MCS3_V with DefaultValue[3],
        /// SettDigitalGainMAXMIN row 3 and SettDigitalGain[3].
        /// </summary>
        private void MCS3_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (serial.IsOpen == true)
                {
                    if (PowerControl_5G.DefaultValue[3] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    //NewValue가 OldValue보다 크다면 버튼 Up
                    //NewValue가 OldValue보다 작다면 버튼 Down
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS3_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[3] / 64);
                        SaveValue *= 20;
                        // Example: default 64 and box 0.1. An increase makes 0.0 dB, which gives
                        // exactly 64 and is sent as hex 40.
                        Value -= 0.1;
                        FG_MCS3_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS3_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[3] / 64);
                        SaveValue *= 20;
                        Value += 0.1;
                        FG_MCS3_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    intHex = Convert.ToInt32(stringHex, 16);

                    if (intHex > SettDigitalGainMAXMIN[3,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }

                    // A code equal to the row 3 minimum still passes; only a strictly smaller one
                    // is rejected.
                    if (intHex < SettDigitalGainMAXMIN[3,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[3] = TargetValue; //DigitalGain
                    PowerControl_5G.settingdB[3] = FG_MCS3_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[3] + stringHex + " 16";
                    // The MCS3 command replaces whatever command CalibrationInit held before,
                    // including one from Button_Set.
                    CalibrationInit = ATHEADER + name;

                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                sbStrip1.Content = "MCS3 Error";
            }
        }
        /// <summary>
        /// Index 4 version of the spinner handler, driving FG_MCS4_V with DefaultValue[4],
        /// SettDigitalGainMAXMIN row 4 and SettDigitalGain[4].
        /// </summary>
        private void MCS4_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (serial.IsOpen == true)
                {
                    // An uninitialised MCS4 default stops the handler before the box is parsed or
                    // changed.
                    if (PowerControl_5G.DefaultValue[4] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    //NewValue가 OldValue보다 크다면 버튼 Up
                    //NewValue가 OldValue보다 작다면 버튼 Down
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS4_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[4] / 64);
                        SaveValue *= 20;
                        Value -= 0.1;
                        FG_MCS4_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS4_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[4] / 64);
                        SaveValue *= 20;
                        Value += 0.1;
                        FG_MCS4_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    // Rounding here matches PowerControl_Cal, so a step and a Set with the same
                    // box value give the same code.
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    intHex = Convert.ToInt32(stringHex, 16);

                    if (intHex > SettDigitalGainMAXMIN[4,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }

                    if (intHex < SettDigitalGainMAXMIN[4,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[4] = TargetValue; //DigitalGain
                    // SettingValue[4] and settingdB[4] change together only after both range
                    // checks pass.
                    PowerControl_5G.settingdB[4] = FG_MCS4_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[4] + stringHex + " 16";
                    CalibrationInit = ATHEADER + name;

                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                sbStrip1.Content = "MCS4 Error";
            }
        }
        /// <summary>
        /// Index 5 version of the spinner handler, driving FG_MCS5_V with DefaultValue[5],
        /// SettDigitalGainMAXMIN row 5 and SettDigitalGain[5].
        /// </summary>
        private void MCS5_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (serial.IsOpen == true)
                {
                    if (PowerControl_5G.DefaultValue[5] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    //NewValue가 OldValue보다 크다면 버튼 Up
                    //NewValue가 OldValue보다 작다면 버튼 Down
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS5_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[5] / 64);
                        SaveValue *= 20;
                        Value -= 0.1;
                        FG_MCS5_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS5_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[5] / 64);
                        SaveValue *= 20;

                        // Any change that is not an increase lands here and raises the box by 0.1
                        // dB.
                        Value += 0.1;
                        FG_MCS5_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    intHex = Convert.ToInt32(stringHex, 16);

                    // Checked against row 5 limits; a rejected step returns after the box text has
                    // already moved.
                    if (intHex > SettDigitalGainMAXMIN[5,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }
                    if (intHex < SettDigitalGainMAXMIN[5,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[5] = TargetValue; //DigitalGain
                    PowerControl_5G.settingdB[5] = FG_MCS5_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[5] + stringHex + " 16";
                    // The MCS5 command uses SettDigitalGain[5] as its prefix after ATHEADER.
                    CalibrationInit = ATHEADER + name;

                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                sbStrip1.Content = "MCS5 Error";
            }
        }
        /// <summary>
        /// Index 6 version of the spinner handler, driving FG_MCS6_V with DefaultValue[6],
        /// SettDigitalGainMAXMIN row 6 and SettDigitalGain[6].
        /// </summary>
        private void MCS6_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (serial.IsOpen == true)
                {
                    if (PowerControl_5G.DefaultValue[6] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    //NewValue가 OldValue보다 크다면 버튼 Up
                    //NewValue가 OldValue보다 작다면 버튼 Down
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS6_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[6] / 64);
                        // Example: a default of 32 gives a base of 20·log10(0.5) ≈ -6.02 dB, so a
                        // box of 6.02 lands back near code 64.
                        SaveValue *= 20;
                        Value -= 0.1;
                        FG_MCS6_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS6_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[6] / 64);
                        SaveValue *= 20;
                        Value += 0.1;
                        FG_MCS6_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    intHex = Convert.ToInt32(stringHex, 16);

                    if (intHex > SettDigitalGainMAXMIN[6,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }

                    if (intHex < SettDigitalGainMAXMIN[6,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[6] = TargetValue; //DigitalGain
                    // settingdB[6] keeps the same text the user now sees in FG_MCS6_V.
                    PowerControl_5G.settingdB[6] = FG_MCS6_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[6] + stringHex + " 16";
                    CalibrationInit = ATHEADER + name;

                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                // The status text is the only trace of a failed MCS6 step.
                sbStrip1.Content = "MCS6 Error";
            }
        }
        /// <summary>
        /// Index 7 version of the spinner handler and the last of the eight, driving FG_MCS7_V with
        /// DefaultValue[7], SettDigitalGainMAXMIN row 7 and SettDigitalGain[7].
        /// </summary>
        private void MCS7_S_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (serial.IsOpen == true)
                {
                    if (PowerControl_5G.DefaultValue[7] == 0)
                    {
                        POPMessage("You do not PowerControl init");
                        return;
                    }

                    double SaveValue = 0;
                    double DoubleValue = 0;
                    int TargetValue = 0;

                    //NewValue가 OldValue보다 크다면 버튼 Up
                    //NewValue가 OldValue보다 작다면 버튼 Down
                    if (e.NewValue > e.OldValue)
                    {
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS7_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[7] / 64);
                        SaveValue *= 20;
                        Value -= 0.1;
                        FG_MCS7_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    else
                    {
                        //리모트.디스플레이.수정왼쪽3.파워콘트롤.POWERCONTROL_MCS0 파워콘트롤 및 해당값 변경시 계산과 전송이 이루어지도록 함
                        //현재 Text에 있는 Data 가져오기
                        double Value = double.Parse(FG_MCS7_V.Text.Trim());

                        //잘못손대면바로바로변경위한코드 - Default,Setting비율에 따라서 작아지는것보다 커지도록
                        SaveValue = Math.Log10((double)PowerControl_5G.DefaultValue[7] / 64);
                        SaveValue *= 20;
                        Value += 0.1;
                        FG_MCS7_V.Text = Value.ToString();

                        //Value에서 1을몇번클릭하던간에1만증가해야하니까 SaveValue에 Value만 추가해서 계산하도록
                        SaveValue += Value;
                        DoubleValue = Math.Pow(10, SaveValue / 20);
                        DoubleValue *= 64;
                    }
                    // Convert.ToInt32 throws OverflowException for a gain past the int range,
                    // which the catch below reports as "MCS7 Error".
                    TargetValue = Convert.ToInt32(Math.Round(DoubleValue));
                    string stringHex = string.Empty;
                    int intHex;
                    stringHex = TargetValue.ToString("X");
                    intHex = Convert.ToInt32(stringHex, 16);

                    if (intHex > SettDigitalGainMAXMIN[7,0])
                    {
                        POPMessage("Check Value Range [It is bigger than the maximum value]!!");
                        return;
                    }

                    if (intHex < SettDigitalGainMAXMIN[7,1])
                    {
                        POPMessage("Check Value Range [It is smaller than the minimum value]!!");
                        return;
                    }
                    sbStrip1.Content = intHex.ToString();

                    //calibraion Data save
                    PowerControl_5G.SettingValue[7] = TargetValue; //DigitalGain
                    // After this line, Button_Click_2 writes the new MCS7 pair on its next save.
                    PowerControl_5G.settingdB[7] = FG_MCS7_V.Text;

                    //전송데이터 조합
                    string name = SettDigitalGain[7] + stringHex + " 16";
                    CalibrationInit = ATHEADER + name;

                    if (serial.IsOpen == true)
                    {
                        //색지정
                        //색상 정의는 http://download.microsoft.com/download/8/7/0/8709039b-c265-4691-8b8c-b1a64009db7b/Colors.png 참조
                        System.Windows.Media.Color tempcolor;

                        tempcolor = System.Windows.Media.Colors.Red;
                        CommChk.Background = new SolidColorBrush(tempcolor);
                        CommChk.Content = "Send Command";
                        for (int i = 0; i < CalibrationInit.Length; i++)
                        {
                            serial.Write(CalibrationInit[i].ToString());
                        }
                        serial.Write("\r");
                        serial.Write("\n");
                    }
                    // Runs only inside the open-port block, so with the port closed this handler
                    // leaves the status bar untouched.
                    sbStrip1.Content = "Send Message : " + CalibrationInit;
                }
            }
            catch (Exception ex)
            {
                sbStrip1.Content = "MCS7 Error";
            }
        }

        /// <summary>
        /// Writes DefaultValue, SettingValue and settingdB for indices 0–7, the MCS0–MCS7 entries,
        /// to a new text file. Each rate gets one line of the form "name : DV : default, SV :
        /// setting, SD : dB," with a trailing comma. The popup appears before the file is written,
        /// and an I/O failure in WriteAllText leaves this handler as an exception.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            //파일 저장 날짜 구하기
            POPMessage("[5G]_11N_SettingValue Save");

            // MMM gives the current culture's abbreviated month name, so the file name depends on
            // the system language. Names differ per second, so a second save within the same
            // second replaces the first file.
            string tempdate = System.DateTime.Now.ToString("yyyy_MMM_dd_HH_mm_ss");

            string SaveSettingValue = string.Empty;
            // Stops at 8, so the 11AC entries at indices 8–15 are not written.
            for (int index = 0; index < 8; index++)
            {
                // FG_MCS[index] supplies the rate name, so it and every PowerControl_5G array need
                // at least 8 entries.
                SaveSettingValue = SaveSettingValue + FG_MCS[index] + " : DV : " + PowerControl_5G.DefaultValue[index].ToString() + ", SV : " + PowerControl_5G.SettingValue[index].ToString() + ", SD : " + PowerControl_5G.settingdB[index] + ",";
                // Lines end with a line feed only, with no carriage return.
                SaveSettingValue += "\n";
            }
            // The name has no extension and no directory, so the file lands in the process's
            // current directory. WriteAllText creates or overwrites it as UTF-8 text.
            System.IO.File.WriteAllText("[5G]_11N_SettingValue " + tempdate, SaveSettingValue);
        }

    }
}
